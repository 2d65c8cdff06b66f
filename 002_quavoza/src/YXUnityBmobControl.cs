/*
 * Android bridge for Bmob-based payment. The component removes itself in Awake unless the game's
 * buy type is Bmob. Otherwise Start creates the Java control object once on Android, pay calls
 * that object's static pay method, and OnDestroy disposes it. Results come back as strings through
 * YXUnityBmobControlCallBack and are passed unchanged to userCallBack.
 */
using UnityEngine;
using System. Collections. Generic;
using System;


//云信升级控制
public class YXUnityBmobControl : MonoBehaviour
{
    /// <summary>
    /// Stays null off Android or before Start has run, so on Android pay must not be called before
    /// Start.
    /// </summary>
    private AndroidJavaObject yXBmobControl;
    //回调函数open：0无广告，1有广告
    public Action<string> userCallBack;
    // Use this for initialization
    void Awake()
    {
        // Removing the component here keeps other purchase modes from also loading this Java
        // bridge.
        if (YXInitGame.getInstance().buyType != YXInitGame.BuyType.Bmob)
        {
            Destroy(this);
            return;
        }
    }
    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            //实例化java对象
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The null check keeps a second Start call from creating and leaking another
                    // Java object.
                    if (yXBmobControl == null)
                    {
                        yXBmobControl = new AndroidJavaObject("com.yx.bmob.YXBmobControl");
                    }

                }
            }
        }
    }
		//物体销毁的是偶尔会调用，执行回调
		public void YXUnityBmobControlCallBack(string message = "10")
    {

        if (userCallBack != null)
        {
            userCallBack(message);
        }
    }
    //参数1：是否使用支付类,true使用支付宝进行支付，false本通道关闭
    //参数2：金额
    //参数3：商品名
    public void pay(bool alipay, float money, string goodsName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    yXBmobControl.CallStatic("pay", alipay, money, goodsName);
                }
            }
            return;
        }


    }

    /// <summary>
    /// Disposing releases the Java-side reference held by this wrapper. The null check covers Start
    /// not having run.
    /// </summary>
    public void OnDestroy()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (yXBmobControl != null)
            {
                yXBmobControl.Dispose();
            }
        }
    }


}
