/*
 * Sets this object to the named layer at Start, and again via Invoke half a second later.
 */
using UnityEngine;
using quavoza;
public class YXSetLayer : MonoBehaviour {
	public string LayerName = "2dGUI";
	void Start(){
		MathC.setLayer (gameObject, MathC.getNameToLayer (LayerName), true);
		Invoke ("SetLayer", 0.5f);
	}
	void SetLayer(){
		MathC.setLayer (gameObject, MathC.getNameToLayer (LayerName), true);
	}
}
