/*
 * When fired, shows a half-transparent mask, then after two seconds destroys it and reports
 * completion through runCallBack.
 */
using UnityEngine;

public class YXTValue_playTalks : YXBaseTriggerValue {

	public int talkID;//对话ID

	private GameObject maskImg;//mask

	public YXTValue_playTalks()
	{

	}

	public override void setTrigger ()
	{
		base.setTrigger ();
		runTalk();
	}

	//执行对话
	public void runTalk()
	{
		maskImg = (GameObject)YXNewUIExtendAttribute.createItem (YXNewUIExtendAttribute.ITEM_TYPE.YXMaskImage, null,true);
		YXNewUIYXMaskImageControl maskImgControl = maskImg.GetComponent<YXNewUIYXMaskImageControl> ();
		maskImgControl.alpha = 0.5f;	//提高mask透明度，更方便查看3D内容

		//2秒后结束对话
		this.Invoke ("endTalk", 2f);
	}

	//endTalk
	[System.Reflection.ObfuscationAttribute(Exclude = true)]
	public void endTalk()
	{
		//销毁mask
		if (maskImg != null) {
			quavoza.yxpublic.Destroy(maskImg, false);
		}

		//对话结束,通知回调
		runCallBack ();
	}
}
