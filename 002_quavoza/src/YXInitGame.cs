/*
 * Sets up the game when its scene starts. Awake stores the singleton and asks the Android activity
 * for info. It then runs init, which copies inspector settings into static globals in yxpublic,
 * Debuger, SceneDataUI and MathC, computes aspect ratios, adds per-project components by
 * reflection, and either adds a resdown component or enables the paint canvas, depending on
 * isConnectMode. Start subscribes handlers to the static download outcome actions; those handlers
 * enable the canvas, destroy the loading-scene object and unsubscribe themselves. Static helpers
 * route ad and payment calls by adcolumnType and buyType, which intAdAndPay fills from YXLoadNewUI
 * when they are left at None, and FreeEdition switches both off.
 */
using UnityEngine;
using System.Collections;
using quavoza;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using System;
using System.Reflection;

/// <summary>
/// 这是个游戏启动脚本.
/// </summary>
[Obfuscation(Exclude = true)]
public class YXInitGame : MonoBehaviour {

	/// <summary>
	/// The numeric values matter: intAdAndPay casts the integer YXLoadNewUI.ggqd straight to this
	/// enum, so the integer 3 selects the member whose value is 3.
	/// </summary>
	public enum ADColumnType {
		None = 0,
		GoogleAdmob = 1,
		AnZiFeiWar = 2,
		BaiTong = 3,
		WanPu = 4,
	}
	
	public ADColumnType adcolumnType;
	
	
	/// <summary>
	/// Also filled by a cast, here from YXLoadNewUI.zfqd, so the integer values must match the
	/// channel numbers sent to setQDInfo.
	/// </summary>
	public enum BuyType {
		None = 0,
		Bmob = 1,
		BaiDu = 2,
	}
	
	public BuyType buyType;

	//是否已经创建预制件
	public static bool prefabLoad;
	//共享访问入口
	public static YXInitGame instance;
	//用来显示加载的图片
	public static bool showInitLoadUI;
	
	//是否锁定yx2dcamera的正交模式
	public static bool lockYX2dCameraOrthographic;
	
	//<spaceCodeBegin:releaseMode>//<spaceCodeEnd>
	//是否只显示fps
	private bool onlyShowFps;
	//测试FPS脚本
	private YXTestFPS testfps;
	//显示调试按钮
	private bool showDebug;
	//(release)是否启动后清除游戏存档
	public bool clearPlayerPrefs;
	
	//是否使用真实路径
	public bool useTruePath;
	
	//(release)是否为编辑状态下创建UI
	public bool userInitUIEditor;
	//是否为编辑状态下创建UI
	public static bool userInitUI;
	
	//(release)编辑状态下，默认跳转ui的索引
	public int initToUiIndex;
	//(release)ui系统的菜单 0:xt 1劲舞 2角斗
	public int uixt;
	
	
	//(release)用户文件的目录索引
	public int userFolderIndex;
	//(release)hotbody资源文件的目录索引
	public int hotBodyIndex;
	//(release)hothead资源文件的目录索引
	public int hotHeadIndex;
	//(release)user资源文件的目录索引
	public int userResFolderIndex;
	public int expResFolderIndex;
	//<spaceCodeBegin:!releaseMode>//<spaceCodeEnd>
	//资源更新的服务器地址//ResUpdateAddress
	public string ResUpdateHttpURL = "http://10.0.3.105/unityRes/";
	//服务器地址
	public string ServerAddress = "10.0.2.117:9001";
	//启用 unity 调试日志
	public bool EnableLog = true;
	//资源更新失败进入游戏(编辑器测试版为开启,上线正式版为关闭)
	public bool updatedFailToGame = true;
	//内置皮肤
	public int guiSkinIndex =1;

    //测试帧率的值
    public int fps = 40;
    //引擎设计的宽度
    public int screenWidth = 640;
    //引擎设计的高度
    public int screenHeight = 1136;
    //========================release========================
    //是否允许显示debug
    public bool showDebugButton = true;

	//(release) 是否使用push message
	public bool usePushMessage;

    //是否是游戏过程中的init脚本
    public bool inGameInit;

	//想用正式用此模式
	public bool releaseMode;
	//显示版本号用这个
	public bool showVersion;

	//联网模式还是单机模式,
	//连接外网服务器还行有注册 和 局域服务器(不用注册)等模式
	public int isConnectMode;
	//链接到服务器的位置,0为外网,1为局域网,2为局域网,自动识别ip.
	public int LinkAddress;

	//debug的时候的user
	public Debuger.USER debugerUser;
	//游戏是否开启3d环境
	public static bool active3dCamera = true;

	/// <summary>
	/// (appStore)是否开启支付
	/// </summary>
	public static bool FreeEdition = true;
	
	//是否用新的创建guid
	public bool userNewGuid = true;
	/// <summary>
	/// (release)是否开启2d编辑模式 
	/// </summary>
	public bool uni2dEditorMode;
	
	/// <summary>
	/// 屏幕宽高比
	/// </summary>
	public static float aspectRatio =1;
	
	/// <summary>
	/// 屏幕宽高比 2
	/// </summary>
	public static float aspectRatio2 =1;
	
	/// <summary>
	/// 游戏需要更新资源的地址的获取
	/// </summary>
	public static void setResUpdateHttpURL(ref string URL)
	{
		YXInitGame yg=YXInitGame.getInstance();
		
		// The caller's URL is left untouched when no YXInitGame exists in the scene or the field
		// is null, so the caller's default survives.
		if(yg!=null&&yg.ResUpdateHttpURL!=null)
		{
			URL =yg.ResUpdateHttpURL;
		}
	}
	
	//获取安卓的基本信息
	public static void getInfo(int type)
	{
		// Type 0 always reaches the Android call. Any other type is dropped when noPay() is true;
		// for example, getInfo(1) does nothing in the free edition.
		if(type!=0 && noPay ()) return;
		
		// On other platforms this does nothing. On Android it calls a Java method named getInfo on
		// the current Unity activity, and the using blocks dispose the JNI wrappers afterwards.
		if (Application.platform == RuntimePlatform.Android) {
		    using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		    {
				jo.Call("getInfo",new object[]{type});
		    }
		}
	}
	
    /// <summary>
    /// 是否需要支付.
    /// </summary>
    /// <returns></returns>
    public static bool noPay()
    {
        // True when FreeEdition is set or the instance has no payment channel. With no instance
        // and FreeEdition false it returns false, so payment counts as on.
        return FreeEdition || (instance!=null && instance.buyType ==BuyType.None);
    }
	
    /// <summary>
    /// 广告是否存在
    /// </summary>
    /// <returns></returns>
    public static bool noAd()
    {
        return FreeEdition || (instance != null && instance.adcolumnType == ADColumnType.None);
    }
	/// <summary>
    /// 初始化渠道 
    /// </summary>
    public void initAdColumn(int newguidIndex)
    {
        switch (adcolumnType)
        {
            case ADColumnType.GoogleAdmob:
                // For this channel only newguidIndex -1 goes on to attach the ad component,
                // reusing one that is already present; any other index returns at once.
                if (newguidIndex != -1)
                    return;
                GoogleMobileAdsDemoScript gmad = this.gameObject.GetComponent<GoogleMobileAdsDemoScript>();
                if (gmad == null)
                    gmad = this.gameObject.AddComponent<GoogleMobileAdsDemoScript>();
                break;
            case ADColumnType.AnZiFeiWar:
                break;
            case ADColumnType.BaiTong:
                break;
            case ADColumnType.WanPu:
                break;
            default:
                break;
        }
    }
	
    /// <summary>
    /// 广告展示
    /// </summary>
    public static void showAdColumn(int type, bool show = true)
    {   
        // This reads the static instance directly, so it needs Awake to have run. Channel None
        // shows nothing, and every other branch also skips display whenever noAd() is true.
        switch (instance.adcolumnType)
        {
            case ADColumnType.None:
                break;
            case ADColumnType.GoogleAdmob:
                if (noAd()) break;
                GoogleMobileAdsDemoScript.show(type, show);
                break;
            case ADColumnType.AnZiFeiWar:
                if (noAd()) break;
                AnZiFeiwWarControl.show(type, show);
                break;
            case ADColumnType.BaiTong:
                if (noAd()) break;
                BaiTongControl.show(type, show);
                break;
		// Value 4 falls into the default branch, so it and any value not listed go through
		// YXDefaultAD.show.
		case ADColumnType.WanPu:
            default:
                if (noAd()) break;
                YXDefaultAD.show(type, show);
                break;
        }
    }
    

    //外面传进来的值
    public  void setEditionCallBack(String EditionType)
    {
        // Only the exact strings "0" and "1" change FreeEdition; any other string leaves it as it
        // was. This is the same logic as YXLoadNewUI.setEditionCallBack.
        if (EditionType.Equals("0"))
        {
            YXInitGame.FreeEdition = true;
        }
        else if (EditionType.Equals("1"))
        {
            YXInitGame.FreeEdition = false;
        }
    }


    /// <summary>
    /// 调用支付
    /// </summary>
    public void pay(int payType,float money,string goodsName,Action<string> userCallBack)
    {
        // Pay type 2 with ad channel value 4 bypasses buyType entirely and scales money by 100, so
        // 6 becomes 600. The buyType value 2 branch below passes money unscaled.
        if (payType == 2 &&adcolumnType == ADColumnType.WanPu)
        {
            YXPayControl payControl = this.gameObject.GetComponent<YXPayControl>();
            payControl.userCallBack = userCallBack;
            payControl.pay(payType, money * 100, goodsName);
            return;
        }

        switch (buyType)
        {
            case BuyType.None:
                // With no payment channel the callback gets "10" at once. The default branch does
                // the same when noPay() is false.
                if (userCallBack != null)
                    userCallBack("10");
                break;
            case BuyType.Bmob:
                if (noPay()) break;
                YXUnityBmobControl ybmobControl = this.gameObject.GetComponent<YXUnityBmobControl>();
                ybmobControl.userCallBack = userCallBack;
                // This channel takes a bool instead of the pay type, and it is true only for
                // payType 0.
                ybmobControl.pay(payType == 0, money, goodsName);
                break;
            case BuyType.BaiDu:
                if (noPay()) break;
                YXPayControl payControl = this.gameObject.GetComponent<YXPayControl>();
                payControl.userCallBack = userCallBack;
                payControl.pay(payType, money, goodsName);
                break;
            default:
                if (noPay()) break;
                if (userCallBack != null)
                    userCallBack("10");
                break;
        }
    }

    /// <summary>
    /// 带回调函数
    /// </summary>
    public void setPayCallBack(Action<string> userCallBack)
    {
        // This only updates a component that is already attached and never adds one. Any buyType
        // other than value 1 targets YXPayControl.
        if (buyType == BuyType.Bmob)
        {
            YXUnityBmobControl ybmobControl = this.gameObject.GetComponent<YXUnityBmobControl>();
            if (ybmobControl != null)
                ybmobControl.userCallBack = userCallBack;
        }
        else
        {
            YXPayControl payControl = this.gameObject.GetComponent<YXPayControl>();
            if (payControl != null)
                payControl.userCallBack = userCallBack;
        }
    }

    //渠道没有初始化给定一个值
    public void intAdAndPay()
    {
        // Inspector values take priority; only None is replaced by the channel numbers YXLoadNewUI
        // received. init calls this last, so values set by setQDInfo after init take effect only
        // if this runs again.
        if (adcolumnType == ADColumnType.None)
        {
            adcolumnType = (ADColumnType)YXLoadNewUI.ggqd;
        }
        if (buyType == BuyType.None)
        {
            buyType = (BuyType)YXLoadNewUI.zfqd;
        }
    }
    
    /// <summary>
    /// 获取宽高比例. (宽高是否等比，如果不等则修正)
    /// </summary>
    /// <returns></returns>
    public float getWHScale()
    {
        float seWidth = (float)screenWidth;
        float seHeight = (float)screenHeight;
        float theight = (float)Screen.height;
        float twidth = (float)Screen.width;
        // Computes (designHeight × screenWidth) / (designWidth × screenHeight). It is 1 when the
        // screen matches the design shape; a 1080x1920 screen against 640x1136 gives
        // 1226880/1228800 ≈ 0.998, the same value init stores in aspectRatio.
        float nowScale = (seHeight * twidth) / (seWidth * theight);
        return nowScale;
    }
    
    /// <summary>
    /// 游戏需要链接的地址
    /// </summary>
    public static void setServerAddress(ref string serverAddress)
    {
        YXInitGame yg = YXInitGame.getInstance();

        // As with the URL, the caller's address is kept when no instance exists or the field is
        // null.
        if (yg != null && yg.ServerAddress != null)
        {
            serverAddress = yg.ServerAddress;
        }
    }
    		
	/// <summary>
	/// 获取共享访问入口.
	/// </summary>
    public static YXInitGame getInstance()
    {
		if(instance == null)
		{
			instance = UnityEngine.Object.FindObjectOfType(typeof(YXInitGame)) as YXInitGame;
		}
		return instance;
	}
	
	//启动App
    public void Awake() {
        // instance is assigned before init, so static helpers such as noPay and getInstance that
        // run during init see this object.
        yxpublic.useTruePath = useTruePath;
        instance = this;
        getInfo(0);
       
        init();
    }

    public void Start()
    {
        Messenger.initMessenger(gameObject);

        // Each handler removes only itself when it runs. After a success, the failure handler
        // stays subscribed.
        YXInitGame.resdownSuccessedAction += new Action(resdownSuccessed);
        YXInitGame.resdownFailAction += new Action(resdownFail);
        Messenger.AddListener("resdownSuccessed", resdownSuccessed1);
        Messenger.AddListener("resdownFail", resdownFail1);
    }

    private void resdownSuccessed1()
    {
       
    }

    private void resdownFail1()
    { 
        
    }

    private void resdownFail()
    {
        // On failure the canvas is enabled only when updatedFailToGame and inGameInit are both
        // set, which lets the game continue without updated resources. The loading object is
        // destroyed either way.
        if (updatedFailToGame && inGameInit)
        {
            paintCanvas pc = this.gameObject.GetComponent<paintCanvas>();
            if (pc != null)
            {
                pc.enabled = true;
            }
        }
        destroyYXLoadSceneInstance();
        YXInitGame.resdownFailAction -= resdownFail;
    }

    private void destroyYXLoadSceneInstance()
    {
        if (YXLoadScene.instance != null)
        {
            // The loading object goes away after a 2-second delay. The static reference is cleared
            // at once, so a second call does nothing.
            Destroy(YXLoadScene.instance.gameObject, 2);
            YXLoadScene.instance = null;
        }
    }
	
    private void resdownSuccessed()
    {
		// On success the canvas is enabled whenever inGameInit is set, with no further flag.
		if(inGameInit)
		{
			paintCanvas pc = this.gameObject.GetComponent<paintCanvas>();
			if(pc!=null)
			{
				pc.enabled = true;
			}
				
		}
        destroyYXLoadSceneInstance();
        YXInitGame.resdownSuccessedAction -= resdownSuccessed;
    }
    
	private void init()
    {
        paintCanvas.createCanvasSonTransform();

        // Screen aspect divided by design aspect: for 1080x1920 against 640x1136, 0.5625 / 0.5634
        // ≈ 0.998, and aspectRatio2 is 1/0.998. These feed autoSetObject.
        aspectRatio = (float)Screen.width / (float)Screen.height / ((float)screenWidth / (float)screenHeight);
        aspectRatio2 = 1 / aspectRatio;
		

		// Saved data is wiped only outside releaseMode.
		if(!releaseMode && clearPlayerPrefs)
		{
			PlayerPrefs.DeleteAll();
		}
	
		yxpublic.isPlaying = true;
		
		userInitUI = userInitUIEditor;
		SceneDataUI.initToUiIndex = initToUiIndex;


        
		
        if (usePushMessage && this.gameObject.GetComponent<PushMessage_h>() == null)
        {
            this.gameObject.AddComponent<PushMessage_h>();
        }

		// releaseMode forces logging and the version label off, whatever the inspector values are.
		Debuger.EnableLog = releaseMode?false:EnableLog;
		Debuger.setUserLog(debugerUser,true);
		 
		yxpublic.GUISKININDEX = guiSkinIndex;
		yxpublic.showVersion = releaseMode?false:showVersion;
		
		MathC.setFps (fps);


		
		//这个一定要在InitGame,如果项目客户需要做特殊的处理
		initUserGame();
		
		// Mode 0 adds resdown and sets the global connect flag. Mode 1 enables the canvas directly
		// and drops the loading object. Any other value also adds resdown like mode 0, but leaves
		// yxpublic.isConnectMode false.
		yxpublic.isConnectMode = isConnectMode ==0;
		
		
		
		if(yxpublic.isConnectMode){
			resdown rd = this.gameObject.GetComponent<resdown>();
			if(rd == null){
				rd = this.gameObject.AddComponent<resdown> ();
			}
			if(inGameInit)
			{
				rd.inGameInit = true;
				paintCanvas pc = this.gameObject.GetComponent<paintCanvas>();
				if(pc!=null)
				{ 
					//这个开始要在"正确位置初始化"即：
					//在所有prefab下的评估师（prefab下的awake）都不出现丢失引用的时候，
					//请在这个下方开始新特性的初始化(因为在initUserGame会加载资源,不确定的因素有很多)
				}
				
			}
			else
			{
				// Outside inGameInit the resdown component is disabled and the loading object is
				// removed at once, so no download result reaches the Start handlers from here.
				rd.enabled = false;
				rd.inGameInit = false;
				destroyYXLoadSceneInstance();
			}
		
		}
		else if(isConnectMode==1)
		{
			paintCanvas pc = this.gameObject.GetComponent<paintCanvas>();
			if(pc!=null)
			{ 
				pc.enabled = true;
			}
            destroyYXLoadSceneInstance();
		}
		else{
			resdown rd = this.gameObject.GetComponent<resdown>();
			if(rd == null){
				rd = this.gameObject.AddComponent<resdown> ();
			}
			if(inGameInit)
			{
				rd.inGameInit = true;
				paintCanvas pc = this.gameObject.GetComponent<paintCanvas>();
				if(pc!=null)
				{ 
					//这个开始要在"正确位置初始化"即：	
					//在所有prefab下的评估师（prefab下的awake）都不出现丢失引用的时候，
					//请在这个下方开始新特性的初始化
				}
				
			}
			else
			{
				rd.enabled = false;
				rd.inGameInit = false;
				destroyYXLoadSceneInstance();
			}
			
		}
		
		// Applies the frame rate a second time, one second later, through Invoke by method name.
		base.Invoke ("setFps",1);
		
		//这个一定要放在最后调用
		if(!active3dCamera && yxpublic.isPlaying)
		{
			// This check comes after every mode branch, so the 3D camera is hidden whenever
			// active3dCamera is false.
			paintCanvas pc = this.gameObject.GetComponent<paintCanvas>();
			if(pc!=null)
			{
				pc.camera3d.gameObject.SetActive(false);
			}
		}
		
		
		
		// CaptureScreenToImage activates the camera this creates, so captures can only be
		// requested after init has run.
		createCaptureBuffrCamera();
		
		//让服务器决定用哪个设备或者让玩家决定使用用哪个设备,
		intAdAndPay(); 
    }
	/// <summary>
	/// Invoke in init finds this method by the string "setFps", so renaming it silently stops the
	/// delayed call.
	/// </summary>
	[Obfuscation(Exclude = true)]
	void setFps()
	{
		MathC.setFps (fps);
	}
	
	//初始化用户想要的game对象
	void initUserGame()
	{
		// Each string is a prefix: prefix + "InitGame" is looked up in the assembly containing
		// paintCanvas, and a matching type is added as a component, so "Foo" adds FooInitGame.
		// Prefixes with no matching type are skipped.
		string[] cls = (string[])mvs.getYXVar(208, true);
		Assembly[] ass = new Assembly[]
			{
				Assembly.GetAssembly (typeof(quavoza.paintCanvas))
			};
		
		for(int i=0;i<cls.Length;i++)
		{
			Type iguType = MathS.GetType (cls [i]+ "InitGame",ass);
			if(iguType!=null)
			{
				this.gameObject.AddComponent (iguType);	
			}
			
		}
		
	}
		
    /// <summary>
    /// In release mode nothing happens. Otherwise the FPS counter advances once per frame while the
    /// debug panel is shown.
    /// </summary>
    void Update()
    {
       
		//<spaceCodeBegin:releaseMode>
		if(releaseMode)return;
		//<spaceCodeEnd>
		
		if(showDebug)
		{
			if(testfps!=null)testfps.run();
		}
    }
	//激活显示调试信息按钮
	void activeShowDebug()
	{

		//<spaceCodeBegin:!releaseMode>
		if(showDebug)
		{
			// Showing debug forces the version label on and creates the FPS counter once. Hiding
			// it restores the inspector's showVersion.
			yxpublic.showVersion=true;
			if(testfps ==null)
			{
				testfps=new YXTestFPS();
			}
		}
		else
		{
			yxpublic.showVersion = showVersion;
		}
		
		//<spaceCodeEnd> 
	
	}

	//这个函数用来生成可以隐藏显示的调试按钮
	//<spaceCodeBegin:!releaseMode>
	void OnGUI()
    {
        if (releaseMode) return;
        if (!showDebugButton) return;
        if (!onlyShowFps)
        {
            // The toggle sits centred at the top and is hidden while onlyShowFps is set. Clicking
            // the FPS row then brings the full panel back.
            if (GUI.Button(new Rect(Screen.width / 2 - 50, 0, 100, 20), showDebug ? "隐藏调试信息" : "显示调试信息"))
            {
                showDebug =!showDebug;
                activeShowDebug();
            }
        }
        if (showDebug) {
            //显示按钮状态
            int top = 0; int wight = 20;
			//修改GUI的文本颜色 和 字体颜色
			GUI.color = Color.red;
			GUI.contentColor = Color.red;
            // top grows by one 20-pixel row for each button drawn, so rows stack down the left
            // edge; the storage-path row is three rows tall.
            if (!onlyShowFps)
            {
                top = wight;
                if (GUI.Button(new Rect(0, top, 200, wight), !onlyShowFps ? "(仅显示fps)" : "(显示所有)"))
                {
                    onlyShowFps = !onlyShowFps;
                    if (onlyShowFps)
                    {
                        yxpublic.showVersion = false;
                    }
                }
                top +=wight;
            }
            if(testfps !=null)
            {
                if (GUI.Button(new Rect(0, top, 200, wight), testfps.getFPS()))
                {
                    if (onlyShowFps)
                    {
                        onlyShowFps = false;
                        activeShowDebug();
                    }
                }
                top += wight;
            }
            if (!onlyShowFps)
            {
                // The save-clearing and mode rows only display state; their clicks are ignored.
                GUI.Button(new Rect(0, top, 200, wight), clearPlayerPrefs ? "启动游戏清除存档(开启)" : "启动游戏清除存档(关闭)");
                top += wight;
                // 启动unity调试日志
                if (GUI.Button(new Rect(0, top, 200, wight), Debuger.EnableLog ? "打印调试(开启)" : "打印调试(关闭)"))
                {
                    Debuger.EnableLog = !Debuger.EnableLog;
                }
                top += wight;
                GUI.Button(new Rect(0, top, 200, wight), isConnectMode == 0 ? "联网模式" : "单机模式");
                top += wight;
                GUI.Button(new Rect(0, top, 200, wight), "屏幕分辨率:(宽" + Screen.width + ",高" + Screen.height + ")");
                top += wight;
                // An empty button draws the background behind the word-wrapped path label, which
                // is placed over the same rectangle.
                GUI.Button(new Rect(0, top , 200, wight * 3), "");
                GUIStyle GSty = new GUIStyle();
                GSty.wordWrap = true;
                GSty.normal.textColor = Color.red;

                GUI.Label(new Rect(0, top, 200, wight * 3), "储存路径:" + Application.persistentDataPath, GSty);
                top += wight * 3;
            }
        }
    }
	//<spaceCodeEnd>
    //ToDebugButton
    public IEnumerator ShowDebugButton(GameObject curFrameObj)
    {

        // Outside release mode this waits one second, then adds a small button at alpha 0.2 to
        // curFrameObj. Clicking it toggles showDebugButton, which hides or shows the whole OnGUI
        // panel.
        if (!releaseMode)
        {  
            yield return new WaitForSeconds(1);
            GameObject gos = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.B, new float[] { 0, 0, 10, 10 }, true);
            gos.transform.SetParent(curFrameObj.transform);
            gos.transform.localScale = Vector3.one;
            RectTransform rtf = gos.GetComponent<RectTransform>();
            rtf.anchoredPosition = new Vector2(0, -yxpublic.pheight(true) / curFrameObj.transform.localScale.y + 10);
            EventTriggerListener.Get(gos).onClick = TestButtonOnButtonClick;
            Image im = gos.GetComponent<Image>();
            Color cr = im.color;
            cr.a = 0.2f;
            im.color = cr;
        }
        yield return 0;
    }
    //	Button
    void TestButtonOnButtonClick(GameObject go)
    {
        showDebugButton =!showDebugButton;
    }
	
	/// <summary>
	/// 调整节点移动到某个地方 会自动适配aspectRatio2
	/// </summary>
	public static void autoSetObject(GameObject gos,Vector3 screenPos,Camera camera)
	{
		// Both the object's scale and the screen position are multiplied by aspectRatio before
		// conversion to world space. At ratio 1 nothing changes, and repeated calls on one object
		// multiply its scale again.
		Transform trans =gos.transform;
		
		//调整显示的宽高比例
		trans.localScale *=aspectRatio;
		screenPos *=aspectRatio;

		Vector3 toWorldpos = YXMeshArray.GUIToWorldPoint(camera,screenPos);
		
		trans.position = toWorldpos;
		
	}
	
	
	
	
    //use quit.
    void OnDestroy()
    {
        save();
    }
	
	
	/// <summary>
	/// (IOS需要)保储存数据. 当应用按下主页键， 时将执行此函数, 的同时也被销毁了
	/// </summary>
	public static void save()
	{
		// Runs from OnDestroy. Every subscriber of the delegate is called, and nothing happens
		// when there are none.
		if(SaveRecords!=null)SaveRecords();
	}
	
	public static Action SaveRecords;
	
	public static Action resdownSuccessedAction;
	public static Action resdownFailAction;
	//----------------------------------------捕获屏幕到纹理并返回--------------------------------
	static GameObject CaptureScreenToImageCamera;
	public void createCaptureBuffrCamera()
	{
		Camera cma = paintCanvas.getDefaultCamera();
		
		// The default camera is cloned at depth 3 as a sibling. The clone's AudioListener is
		// removed so the scene keeps a single listener.
		Camera cmarenter = GameObject.Instantiate(cma);
		cmarenter.transform.position =cma.transform.position;
		cmarenter.depth = 3;
		cmarenter.name = "captureBuffrCamera";
		cmarenter.transform.parent = cma.transform.parent;

        YXBufferCameraImg bci = cmarenter.gameObject.AddComponent<YXBufferCameraImg>();
		//删除双份的AudioListener
		AudioListener al = cmarenter.GetComponent<AudioListener>();
		
		if(al!=null)
			yxpublic.Destroy(al);
		
		// Rendered frames come back through CaptureTexture, which forwards them with the object
		// stored by the latest CaptureScreenToImage call.
		bci.RenderImageCallBack =CaptureTexture;
		
		CaptureScreenToImageCamera =cmarenter.gameObject;
		
		
	}
	static Action<object,object> CaptureScreenToImageBack;
    static object CaptureScreenToImage_obj;
    private void CaptureTexture(Texture texture)
    {
		if(CaptureScreenToImageBack!=null)
			CaptureScreenToImageBack(texture,CaptureScreenToImage_obj);
    }
    public static void CaptureScreenToImage(Action<System.Object, System.Object> captureScreenToImageBack, System.Object obj)
    {
		// Only one request is held, so a second call before the texture arrives replaces the
		// callback and object. The capture camera is then activated.
		CaptureScreenToImageBack = captureScreenToImageBack;
        CaptureScreenToImage_obj = obj;

		CaptureScreenToImageCamera.SetActive(true);
    }
}
