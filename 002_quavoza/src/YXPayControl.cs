/*
 * Bridges Android payment calls with the game's points balance. pay forwards a request to the
 * current Android activity and does nothing on other platforms. Replies come back as strings
 * through YXPayControlCallBack, which may update the shared static JF, notify upDataJFCall, and
 * rewrite the message code before passing it on to userCallBack.
 */
using System;
using UnityEngine;

public class YXPayControl : MonoBehaviour
{
	//回调函数
	public Action<string> userCallBack;
	/// <summary>
	/// Static, so the points value and its listener are shared by every instance.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt JF=0;
	public static Action upDataJFCall;
	void Awake()
	{

	}
	void Start()
	{

	}
	void Update()
	{

	}
		//物体销毁的是偶尔会调用，执行回调
		public void YXPayControlCallBack(string message = "10")
	{
		// For example, "积分:150" sets JF to 150, fires upDataJFCall and hands "21" to userCallBack.
		// A non-numeric value after the colon makes int.Parse throw.
		if (message.StartsWith("积分:"))
		{
			string[] temp = quavoza.MathC.clipString(message, ":");
			JF = int.Parse(temp[1]);
			if (upDataJFCall != null)
			{
				upDataJFCall();
			}
			message = "21";
		}else if (message.StartsWith("积分更新失败"))
		{
			// Any message matching neither prefix reaches userCallBack unchanged.
			message = "101";
		}
		if (userCallBack != null)
		{
			userCallBack(message);
		}
	}
	//参数1：支付类型
	//参数2：金额
	//参数3：商品名
	public void pay(int userPayType, float money, string goodsName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("pay", userPayType, money, goodsName);
                }
            }
            return;
        }


    }

}
