/*
 * A UI item with an info text, a preview image, three material images with counts, and an id; its
 * cike delegate receives the id on click.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemContorl : MonoBehaviour {
	public Text info;
	public Image showImage;
	public Button button;
	public Image mat1;
	public Text number1;
	public Image mat2;
	public Text number2;
	public Image mat3;
	public Text number3;
	public int id;
	public NDelegate.cike cike;
	// Use this for initialization
	void Start () {
	
	}
	void buttonChicke(int id){
		// cike must be assigned first; invoking a null delegate throws.
		cike(id);
	}
	public void init1(string info,Image showImage){
		this.info.text = info;
		// This replaces the field reference rather than the shown sprite.
		this.showImage = showImage;
	}
	public void init(string info,Image showImage = null,Image mat1 = null,Image mat2 = null,Image mat3 = null,
	                 int number1 = 0,int number2 = 0,int number3 = 0,int id=0
	                 ){
	}
}
