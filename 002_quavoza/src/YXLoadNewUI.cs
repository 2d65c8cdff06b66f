/*
 * Stores channel data sent in as strings in static fields. setQDInfo fills zfqd and ggqd, which
 * YXInitGame.intAdAndPay casts to its payment and ad enums. Awake keeps this object only when its
 * first child Canvas is paintCanvas canvas 0, and gives that canvas the YX2DGUI camera when it has
 * none.
 */
using UnityEngine;
using quavoza;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class YXLoadNewUI : MonoBehaviour {
	//支付渠道
	public static int zfqd;
	//广告渠道
	public static int ggqd;
	//执行完全面后获取到支付和广告渠道
	public static bool getQDTypeMessage = false;
	public static float version = 1;
    public static bool useNewGuid = true;
	public static string platFormName = "none";
	// Use this for initialization
	public void Awake()
	{
		//判断是否有Canvas了 没有就跳出
		Canvas cavas = paintCanvas.getCanvas(0);
		
		//如果不一样那么就删除
		Canvas  cs= this.transform.GetComponentInChildren<Canvas>();
		
		if(cs!=cavas)
		{
			DestroyImmediate(this.gameObject);
		}
		
		
		if(cavas.worldCamera==null) cavas.worldCamera=MathC.getCamera("YX2DGUI");
		
	}
	
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
	
	
	//渠道传过来的值
	public  void setQDInfo(string info)
	{
		// Expects at least two comma-separated integers, payment first: "1,3" gives payment 1 and
		// ad 3.
		string[] svalues = MathC.clipString(info, ",");
		zfqd = int.Parse(svalues[0]);
		ggqd = int.Parse(svalues[1]);
	}

	//是否使用新的guid
	public void setNewGuid(string info)
	{
		useNewGuid = int.Parse(info) == 1?true:false;
	}

	
	//外面传进来的值
	public void setEditionCallBack(string EditionType)
	{
		if (EditionType.Equals("0"))
		{
			YXInitGame.FreeEdition = true;
		}
		else if (EditionType.Equals("1"))
		{
			YXInitGame.FreeEdition = false;
		}
	}
	//获取渠道的字符串
	public  void setQDTypeCallBack(string qdName)
	{
		platFormName = qdName.Trim();
		getQDTypeMessage = true;
	}
}
