/*
 * Snaps this object, in edit mode too, to a grid sized by LTObject's sprite bounds and anchored at
 * LTObject's position.
 */
using UnityEngine;

[ExecuteInEditMode]
public class YXSetChessPos : MonoBehaviour {
	public Transform LTObject;
	[HideInInspector]
	public Vector3 size;
	[HideInInspector]
	public Vector3 center;
	// Use this for initialization
	void Awake () {
		init();
		Update();
	}
	void Start () {

	}
	public void init(){
		if(LTObject==null) return;
		SpriteRenderer spri = LTObject.GetComponent<SpriteRenderer>();
		center = spri.bounds.center;
		size = spri.bounds.size;
	}
	// Update is called once per frame
	void Update () {
		if(LTObject==null) return;
		if(LTObject == transform) return;
		init();
		Vector3 oldPos = LTObject.transform.position;
		Vector3 newPos = transform.position;
		// With size 2 and offset 3.4, Ceil gives 4, and 4/2 = 2 cells, so x = old + 4; y uses
		// Floor instead.
		newPos.x = oldPos.x+ (int)(Mathf.Ceil(newPos.x-oldPos.x)/size.x)*size.x;
		newPos.y = oldPos.y+ (int)(Mathf.Floor(newPos.y-oldPos.y)/size.y)*size.y;
		transform.position = newPos;
	}
}
