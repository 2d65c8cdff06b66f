/*
 * Plays a dialogue script from mvs table 259 as chat bubbles. getTalk must pick a script before
 * changeText runs. Each line holds a name, head id and side, then the text after "]:". Each line
 * clones the left or right template into the panel. A click or five seconds advances; after the
 * last line the object is destroyed and endTalk runs. The panel scrolls up while its content
 * overflows the frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using quavoza;
public class YXTalkControl : MonoBehaviour {
	public System.Action endTalk;
	public static string[] talkStr;
	public int curIndex=0;
	public Text talkText;
	public Transform topItemObj;
	public Transform leftItemObj;
	public Transform rrightItemObj;
	public Transform RectObj;
	public Transform PanelObj;
	float curTime=0;
	public bool startPlay=false;
	public void Awake () {
		RectObj = transform.FindChild("list/Rect");
		PanelObj = RectObj.FindChild("Panel");
		leftItemObj = PanelObj.FindChild("Left");
		rrightItemObj = PanelObj.FindChild("Right");
		// Templates leave the panel and are hidden, so only clones appear in it.
		leftItemObj.SetParent(RectObj);
		rrightItemObj.SetParent(RectObj);
		topItemObj = PanelObj.Find("topItemObj");
		leftItemObj.gameObject.SetActive(false);
		rrightItemObj.gameObject.SetActive(false);
		EventTriggerListener.Get (gameObject).onClick = OnButtonClick;
	}

	public void next(){
		if(talkStr==null) return;
		if(curIndex<talkStr.Length-1){
			curIndex++;
			changeText ();
		}else{
			quavoza.yxpublic.Destroy(gameObject);
			if(endTalk!=null){
				endTalk();
			}
		}
	}

	public void Update(){
		if(!startPlay) return;
		// The timer runs only after changeText sets startPlay, and each new line resets it to
		// zero.
		if(curTime<5){
			curTime+=Time.deltaTime;
		}else{
			curTime=0;
			next();
		}
		RectTransform r1 = RectObj.GetComponent<RectTransform>();
		RectTransform r2 = PanelObj.GetComponent<RectTransform>();
		float x = r2.sizeDelta.y - r2.anchoredPosition.y;
		// With panel height 500 and a frame of 300, the panel moves up 20 units per frame until
		// its anchored y reaches 200.
		if(x>r1.sizeDelta.y){
			Vector2 v = r2.anchoredPosition;
			v.y+=20;
			r2.anchoredPosition = v;
		}
	}

	void OnButtonClick(GameObject go){
		next ();
	}

	public void changeText(){
		string str = talkStr[curIndex];
		string str2 = (string)MathC.clipString (str,"[","]");
		string[] str3 = MathC.clipString (str2, ",");
		// Split fields: 0 is the shown name, 1 the head sprite id, 2 the side; 0 means left,
		// anything else right.
		int id = Integer.parseInt(str3[1]);
		int state = Integer.parseInt(str3[2]);
		GameObject obj = cloneItem(state==0);
		Text name = obj.transform.FindChild("GameObject/Text_Name").GetComponent<Text>();
		name.text = str3[0]+":";
		Text info = obj.transform.FindChild("GameObject/Text_Info").GetComponent<Text>();
		// Without "]:" IndexOf returns -1, so the text starts at index 1.
		info.text = str.Substring(str.IndexOf("]:")+2);
		Image image_Head = obj.transform.FindChild("GameObject/Image_Head").GetComponent<Image>();
		image_Head.sprite = GDW_PublicDefine.getItemSprite(id,"gaodianwar/dynamicLoad/HeadImg/");
		startPlay=true;
		curTime = 0;
	}

	GameObject cloneItem(bool isLeft){
		Transform tran = isLeft?leftItemObj:rrightItemObj;
		GameObject obj = GameObject.Instantiate(tran.gameObject) as GameObject;
		obj.SetActive(true);
		obj.transform.SetParent(PanelObj);
		// The clone copies the template's scale and anchored position after being placed in the
		// panel.
		obj.transform.localScale = tran.localScale;
		RectTransform r = obj.GetComponent<RectTransform>();
		r.anchoredPosition = tran.GetComponent<RectTransform>().anchoredPosition;
		return obj;
	}

	public static void getTalk(int index){
		// talkStr is static, so every instance shares the script chosen here.
		talkStr = ((string[][])quavoza.mvs.getYXVar (259))[index];
	}
}
