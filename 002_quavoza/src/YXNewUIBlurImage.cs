/*
 * Drives two blur materials, one on this Image and one on the Image of its first child. Awake
 * gives each Image its own instantiated copy of a loaded material. Update sends value and
 * modifyValue to _blurSizeXY whenever they differ from the last value sent. Before sending, it
 * clamps value to 0–10 and modifyValue to 0–20.
 */
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
public class YXNewUIBlurImage : MonoBehaviour {
    private float oldvalue;
    public float value = 10;
    private float oldmodifyValue;
    public float modifyValue = 20;
    private void Awake() {
        Image img = GetComponent<Image>();
        img.material = (Material)GameObject.Instantiate((UnityEngine.Object)quavoza.yxpublic.Resources_Load("yxMeshMaterial/blurMaterial/Blur.mat",true,typeof(Material)));
        img.material.SetFloat("_blurSizeXY", value);
        img = transform.GetChild(0).GetComponent<Image>();
        img.material = (Material)GameObject.Instantiate((UnityEngine.Object)quavoza.yxpublic.Resources_Load("yxMeshMaterial/blurMaterial/Blur2.mat", true, typeof(Material)));
        img.material.SetFloat("_blurSizeXY", modifyValue);
    }
	void Start () {
        
	}
	void Update () {
        if (oldvalue != value)
        {
            // The clamped value is written back to the field, so an out-of-range value set in the
            // inspector snaps to the limit.
            value = Mathf.Clamp(value,0,10);
            transform.GetComponent<Image>().material.SetFloat("_blurSizeXY", value);
            oldvalue = value;
        }
        if (oldmodifyValue != modifyValue) {
            modifyValue = Mathf.Clamp(modifyValue, 0, 20);
            transform.GetChild(0).GetComponent<Image>().material.SetFloat("_blurSizeXY", modifyValue);
            oldmodifyValue = modifyValue;
        }
	}
}
