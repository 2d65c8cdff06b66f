using UnityEngine;

public class UI_gaodianwar_Achievement_cn : MonoBehaviour {
	public UI_gaodianwar_Achievement achievement;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void clickStore(){
		// Opens screen 13. The other arguments are the same as in back.
		achievement.setUITo(13,2,false,true,null,true,false);
	}
	public void back(){
		// Opens screen 8 with the same flags as clickStore.
		achievement.setUITo(8,2,false,true,null,true,false);
	}
}
