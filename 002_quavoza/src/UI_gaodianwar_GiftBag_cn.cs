using UnityEngine;

public class UI_gaodianwar_GiftBag_cn : MonoBehaviour {
	public UI_gaodianwar_GiftBag giftbag;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void clickStore(){
		// Opens screen 13, with the same call pattern as the achievement page.
		giftbag.setUITo(13,2,false,true,null,true,false);
	}
	public void back(){
		// Opens screen 8 with the same flags as clickStore.
		giftbag.setUITo(8,2,false,true,null,true,false);
	}
}
