/*
 * Gathers utility code for a Unity client. YXString and YXSystem wrap byte/string conversion, deep
 * copies between jagged arrays and lists, clock reads and forced collection. YXCanvas is the
 * MonoBehaviour base that ties Unity callbacks to virtual hooks: Awake sets shared globals, the
 * resource manager and the cameras, then calls init0; Start calls init1; Update calls run; OnGUI
 * calls drawSelect in state 0 and paint in state 1. LateUpdate turns touch, mouse and keyboard
 * input into pointer state, press and drag coordinates and a flag array of virtual keys, which
 * Button, pointerMove, GUIPointDown and getKeyState read later. It also detects screen-size
 * changes and reports them through the ChangeScreenOrientation delegate.
 */
using System;
using UnityEngine;

using System.Text;
using System.Collections.Generic;

using com.connection.ralvoNoServer.server;

namespace quavoza
{
	public class YXString
	{
		public static String hc=System.Text.Encoding.UTF8.GetString(new byte[]{13 , 10});
		public static byte[] getBytes(String str)
		{
			return YXConversion.stringToBytes(str);
		}
		public static String getString(byte[] cc)
		{
			return YXConversion.bytesToString(cc);
		}
	}

	public class YXSystem
	{
		public static DateTime d2=new DateTime(1970,1,1,0,0,0);
		/// <summary>
		/// Thin wrapper over Array.Copy; each jagged-array overload below calls it to copy one row
		/// at a time.
		/// </summary>
		public static void arraycopy(System.Array src,int src_position,System.Array dst,int dst_position,int length)
		{	//copy 对象
			Array.Copy(src,src_position, dst,dst_position, length);
		}

		/// <summary>
		/// Deep-copies three levels into a newly allocated des, so later writes to either side do
		/// not affect the other; a null src sets des to null, and null rows or cells stay null in
		/// the copy.
		/// </summary>
		public static void arraycopy(int[][][] src, ref int[][][] des)
		{//copy
			if (src == null){
				des = null;
				return;
			}
			des = new int[src.Length][][];
			for (int a = 0; a < src.Length; a++){
				if (src[a] == null){
					continue;
				}
				des[a] = new int[src[a].Length][];
				for (int b = 0; b < src[a].Length; b++){
					if (src[a][b] == null){
						continue;
					}
					des[a][b] = new int[src[a][b].Length];
					arraycopy(src[a][b], 0, des[a][b], 0, src[a][b].Length);
				}
			}
		}

		/// <summary>
		/// Same row-by-row copy at two levels, e.g. {{1,2},null} becomes a new {{1,2},null} that
		/// shares no row arrays with src.
		/// </summary>
		public static void arraycopy(int[][] src, ref int[][] des){//copy
			if (src == null){
				des = null;
				return;
			}
			des = new int[src.Length][];
			for (int a = 0; a < src.Length; a++){
				if (src[a] == null){
					continue;
				}
				des[a] = new int[src[a].Length];
				arraycopy(src[a], 0, des[a], 0, src[a].Length);
			}
		}

		/// <summary>
		/// Short counterpart of the int[][] copy; des is always replaced, never reused.
		/// </summary>
		public static void arraycopy(short[][] src, ref short[][] des){//copy
			if (src == null){
				des = null;
				return;
			}
			des= new short[src.Length][];
			for (int a = 0; a < src.Length; a++){
				if (src[a] == null){
					continue;
				}
				des[a] = new short[src[a].Length];
				arraycopy(src[a], 0, des[a], 0, src[a].Length);
			}
		}
		/// <summary>
		/// Copies the row arrays but not the strings themselves, which are immutable in .NET.
		/// </summary>
		public static void arraycopy(string[][] src, ref string[][] des)
		{//copy
			if (src == null){
				des = null;
				return;
			}
			des = new string[src.Length][];
			for (int a = 0; a < src.Length; a++){
				if (src[a] == null){
					continue;
				}
				des[a] = new string[src[a].Length];
				arraycopy(src[a], 0, des[a], 0, src[a].Length);
			}
		}

		/// <summary>
		/// Unlike the array overloads, an existing des list is cleared and refilled instead of
		/// replaced, so other holders of that list see the new contents; a null src leaves des
		/// exactly as it was.
		/// </summary>
		public static void arraycopy(List<List<int>> src, ref List<List<int>> des)
		{//copy
			if (src != null){
				if (des == null){
					des = new List<List<int>>();
				}else{
					des.Clear();
				}
				for (int a = 0; a < src.Count; a++){
					if (src[a] != null){
						List<int> b = new List<int>();
						for (int c = 0; c < src[a].Count; c++){
							b.Add(src[a][c]);
						}
						des.Add(b);
					}else{
						des.Add(null);
					}
				}
			}
		}

		/// <summary>
		/// addNull decides how a null row appears: with src {{1},null}, false gives {{1},{}} and
		/// true gives {{1},null}; a null src leaves des untouched.
		/// </summary>
		public static void arraycopy(int[][]  src, ref List<List<int>> des, bool addNull = false)
		{//copy
			if (src != null)
			{
				if (des == null){
					des = new List<List<int>>();
				}else{
					des.Clear();
				}
				for (int a = 0; a < src.Length; a++){
					if (src[a] != null)
					{
						List<int> b = new List<int>();
						for (int c = 0; c < src[a].Length; c++){
							b.Add(src[a][c]);
						}
						des.Add(b);
					}else{
						if (addNull) {
							des.Add(null);
						} else {
							des.Add(new List<int>());
						}

					}
				}
			}
		}

		/// <summary>
		/// Empty input maps to null here: a null or zero-length src sets des to null, and a null or
		/// empty row is left as a null entry, e.g. {{1,2},{}} becomes {{1,2},null}.
		/// </summary>
		public static void arraycopy(List<List<int>> src, ref int[][] des)
		{//copy
			if (src != null && src.Count > 0 ){
				des = new int[src.Count][];
				for (int i = 0; i < src.Count; i++) {
					if (src [i] != null && src [i].Count > 0) {
						des[i]=src [i].ToArray();
					}
				}
			}else{
				des = null;
			}
		}

		/// <summary>
		/// ToArray makes an independent copy; an empty list yields null rather than an empty array.
		/// </summary>
		public static void arraycopy(List<int> src, ref int[] des)
		{
			if (src != null && src.Count >0) {
				des = src.ToArray();
			}else{
				des = null;
			}
		}

		/// <summary>
		/// Allocates a new list whenever src has items and discards any des passed in; an empty or
		/// null array gives null.
		/// </summary>
		public static void arraycopy(int[] src,ref List<int> des){
			if (src != null && src.Length >0) {
				des = new List<int>();
				for (int i = 0; i < src.Length; i++) {
					des.Add(src[i]);
				}
			}else{
				des = null;
			}
		}

		/// <summary>
		/// Refills des in place and leaves it untouched for a null src; if src and des are the same
		/// list, Clear runs before the loop and the list ends up empty.
		/// </summary>
		public static void arraycopy(List<int> src,ref List<int> des){
			if (src != null ) {
				if (des == null) {
					des = new List<int>();
				} else {
					des.Clear ();
				}
				for (int i = 0; i < src.Count; i++) {
					des.Add(src[i]);
				}
			}
		}

		/// <summary>
		/// Milliseconds since the Unix epoch, taken from UTC ticks; one tick is 100 ns, so a
		/// 10,000-tick difference is 1 ms, and the cast drops any fraction.
		/// </summary>
		public static long currentTimeMillis(){
			return (long)new TimeSpan(DateTime.UtcNow.Ticks-d2.Ticks).TotalMilliseconds;
		}
		/// <summary>
		/// Uses local time in the current culture's format, unlike currentTimeMillis, which counts
		/// from UTC ticks.
		/// </summary>
		public static String getTime(){
			String s=System.DateTime.Now.ToShortTimeString();
			return s;
		}
		public static String getDataAndTime(){
			String s=System.DateTime.Now.ToString();
			return s;
		}
		/// <summary>
		/// GC.Collect forces a full collection that blocks the calling thread, so this is costly if
		/// called every frame.
		/// </summary>
		public static void gc(){//手动gc
			MathS.DestroyUnload();//释放unity组件内存
			GC.Collect();
		}
	}

	public class YXThread:MonoBehaviour
	{
		void Start () {
			
		}
		
		void Update () {
		}
		/// <summary>
		/// Sleep(0) gives up the rest of the current thread's time slice to other ready threads; it
		/// does not wait for a Unity frame.
		/// </summary>
		public static void yield(){
			System.Threading.Thread.Sleep(0);
		}
	}

	public class YXCanvas:MonoBehaviour
	{
		/// <summary>
		/// Length of keyIsDown; every index written by LateUpdate, expkey or setKeyDown has to stay
		/// below 24.
		/// </summary>
		public const int _keyIsDown_Len_ = 24;

		public static bool quitAppIng = false;

		/// <summary>
		/// pointerState falls back to this on the frame after a release when no new pointer event
		/// arrives.
		/// </summary>
		public const int POINTER_STATE_NULL = -1;
		/** Pointer action code: first finger (or first mouse button) pressed. */
		public const int POINTER_STATE_FIRST_DOWN = 0;
		/** Pointer action code: any finger (or mouse) moving after first finger pressed. */
		public const int POINTER_STATE_MOVEING = 1;
		/**
		 * Pointer action code: first finger (or first mouse button) released. This is always the last
		 * pointer event.
		 */
		public const int POINTER_STATE_FIRST_UP = 2;
		public const int POINTER_STATE_STOP = 3;//移动停止
		/** Pointer action code: last finger (or mouse button) cancelled. */
		public const int POINTER_STATE_CANCEL = 4;

		/// <summary>
		/// LateUpdate invokes it whenever screen width or height differs from the last recorded
		/// size, not only on a rotation.
		/// </summary>
		public delegate void ChangeScreenOrientation1();//当是android横竖屏竖转横时会调用这个方法
		public ChangeScreenOrientation1 ChangeScreenOrientation;

		/// <summary>
		/// Receives every pointer transition found in LateUpdate, with y measured from the top of
		/// the screen.
		/// </summary>
		public  delegate void PointerState1(int state,float px,float py);//触屏信息
		public PointerState1 PointerState;

		/// <summary>
		/// pivotPoint and ScreenScale are evaluated once, at type initialization; ScreenScale is
		/// the per-axis ratio of pwidth(true) to pwidth(false), and nothing in this class
		/// recomputes it, while LateUpdate does refresh DeviceScale.
		/// </summary>
		public static Vector2 pivotPoint =new Vector2(yxpublic.AlignOff,yxpublic.AlignOff);
		public static Vector2 ScreenScale = new Vector2((float)yxpublic.pwidth(true)/(float)yxpublic.pwidth(false),(float)yxpublic.pheight(true)/(float)yxpublic.pheight(false));
		public static Vector2 DeviceScale=Vector2.one;

		public static Vector2 autoFitGUIVector=Vector2.one;

		public static int FPS=30;

		/// <summary>
		/// One flag per virtual key: indices 0 to 9 come from the digit keys, and 10 to 16 from A,
		/// D, W, S, Space, Z and X in that order.
		/// </summary>
		public bool[] keyIsDown = new bool[_keyIsDown_Len_];
		public int pointerState = POINTER_STATE_NULL;
		/// <summary>
		/// pointerMove's result buffer holding x drag, y drag and hold time in seconds; the same
		/// instance is returned every time, so callers must copy it to keep earlier values.
		/// </summary>
		private float[] pointers = new float[3];
		/// <summary>
		/// Becomes 1 while pointerMove is timing a press and returns to 0 once the release has been
		/// reported.
		/// </summary>
		private int jhPointerCheck;
		private float pointerMoveTimes;
		/// <summary>
		/// The base run resets it to 0 on every Update; isRun compares against it.
		/// </summary>
		public static int isRunIndex=0;
		/// <summary>
		/// Set in Awake; when several canvases exist, the last one awakened is the one stored here.
		/// </summary>
		public static YXCanvas canvas;
		/// <summary>
		/// In OnGUI, 0 runs drawSelect and 1 runs paint; the base drawSelect switches to 1 on the
		/// first GUI pass.
		/// </summary>
		public int state = 0;// 当前场景状态
		

		public Camera camera2d;
		public Camera camera3d;
		public Camera camera2dBuffer;
		/// <summary>
		/// Screen position of the latest press, with y from the top; dragX/dragY follow the current
		/// pointer, and -1000 marks a consumed or cleared point.
		/// </summary>
		public float px;
		public float py;
		public float dragX;
		public float dragY;

		public int pressKey;//当前按下按键值
		public bool isKeyDown = false;//任意按键按下标志

		public bool pointDown;//屏幕按下状态
		
		public Image sceneRenderImg;
		/// <summary>
		/// Captured at the start of each state-1 OnGUI pass, before any scaling, and reinstated by
		/// OnGUI, saveGUIMatrix and autoFitLoadGUI.
		/// </summary>
		public static Matrix4x4 defaultGUIMatrix=new Matrix4x4();//默认坐标系
		public static Matrix4x4 tempdefaultGUIMatrix;//保存的当前坐标系
		private static Matrix4x4 guitempdefaultGUIMatrix2;//这个在缩放操作中用于还原用

		/// <summary>
		/// Hold alignWidth/alignHeight while autoFitSaveGUI has replaced them, so that
		/// autoFitLoadGUI can restore them.
		/// </summary>
		private static int guipwidth;
		private static int guipheight;

		public static bool autoFitGUI = false;
		
		// 2d相机在GUI画布下的偏移值
		public static float camera2dGUIX;
		public static float camera2dGUIY;
		
		public static YXResourceManager yrm;
		public YXLoadEffect yeff;
		
		public int oldScreenWidth;
		public int oldScreenHeight;
		public Image camer2dBufferImg;//处理3d渲染下的2d层buffer的图
		/// <summary>
		/// Disposes the shared resource manager and clears the static reference, so the next
		/// canvas's Awake creates a fresh one; it also unloads assets and clears the playing flag.
		/// </summary>
		public virtual void OnDestroy(){
			if (yrm != null) {
				yrm.dispose ();
				yrm = null;
			}
			yxpublic.UnloadAsset (true);
			yxpublic.isPlaying = false;
		}
		/// <summary>
		/// init0 runs only after the cameras, DeviceScale and yeff are set, so overrides can use
		/// them; the screen size recorded at the end is the baseline LateUpdate compares against.
		/// </summary>
		public void Awake(){
			yxpublic.Application_persistentDataPath=Application.persistentDataPath;
			yxpublic.Application_dataPath=Application.dataPath;
			yxpublic.setAlignOff();
			pvs.initPvs();
			mvs.initYxVarSize();
			canvas = this;
            yrm = new YXResourceManager ();
			YXGraphics.g.camera2d = camera2d;//调试用的unity camera
			YXGraphics.g.camera3d = camera3d;
			YXGraphics.g.camera2dBuffer = camera2dBuffer;
			DeviceScale = yxpublic.getDeviceRate ();

			yeff = new YXLoadEffect (0);
			if (yxpublic.isPcPlatform ()) {
				MathC.setFps(FPS);
			} else {
				MathC.setFps(FPS);
			}
			init0 ();
			oldScreenWidth = yxpublic.pwidth (true);
			oldScreenHeight = yxpublic.pheight (true);
		}
		/// <summary>
		/// 自动拉伸GUI。临时调用，调用后需调用autoFitLoadGUI方法变为原来的大小
		/// </summary>
		/// <param name="pwidth1">自动拉伸后的目标分辨率宽度</param>
		/// <param name="pheight1">自动拉伸后的目标分辨率高度</param>
		public static void autoFitSaveGUI(int pwidth1,int pheight1){
			// Does nothing when autoGUIfitScreen is on, because OnGUI already applies ScreenScale
			// to the whole GUI in that mode.
			if (yxpublic.autoGUIfitScreen) {
				return;
			}
			guipwidth=yxpublic.alignWidth;//目标分辨率宽
			guipheight=yxpublic.alignHeight;//目标分辨率高

			yxpublic.alignWidth=pwidth1;//保存原始分辨率宽
			yxpublic.alignHeight=pheight1;//保存原始分辨率高
			
			guitempdefaultGUIMatrix2=GUI.matrix;//保存当前GUI坐标系
			// Per-axis ratio computed after alignWidth/alignHeight were replaced; for example,
			// 1920 against 1280 gives a scale of 1.5 around pivotPoint.
			autoFitGUIVector = new Vector2((float)yxpublic.pwidth(true)/(float)yxpublic.pwidth(false),(float)yxpublic.pheight(true)/(float)yxpublic.pheight(false));
			GUIUtility.ScaleAroundPivot(autoFitGUIVector, pivotPoint);
			autoFitGUI=true;
		}
		/// <summary>
		/// 自动还原GUI
		/// </summary>
		public static void autoFitLoadGUI(){
			if (yxpublic.autoGUIfitScreen) {
				return;
			}
			// Must follow an earlier autoFitSaveGUI; otherwise guipwidth/guipheight still hold
			// their previous values, which start at zero.
			GUI.matrix=defaultGUIMatrix;//还原为之前的坐标系
			yxpublic.alignWidth=guipwidth;//还原分辨率宽
			yxpublic.alignHeight=guipheight;//还原分辨率高
			autoFitGUI=false;
			autoFitGUIVector=Vector2.one;
		}
		/// <summary>
		/// 像素位置坐标拉伸方式0：拉伸到全屏；1：保持一个坐标轴像素统一拉伸；2：保持目标分辨率大小缋居中显示（超过屏幕部分无法显示） 默认为0
		/// </summary>
		public static void openAutoPosFit(){
			// Sets the alignment resolution to the real screen size so pixel positions map one to
			// one; LateUpdate keeps them equal after later resizes.
			yxpublic.autoPosFit = true;
			if (yxpublic.autoPosFit) {
				yxpublic.alignWidth = yxpublic.pwidth (true);
				yxpublic.alignHeight = yxpublic.pheight (true);
			}
		}
		
		public void Start(){
			init1 ();
		}
		
		public void Update(){
			run();
		}
		
		public virtual void OnGUI(){
			// The whole GUI pass runs under this lock, so other code locking the same yxpublic
			// object cannot interleave with drawing.
			lock (yxpublic.lock_removeClients) {
				try {
					YXGraphics g = YXGraphics.g;

					switch (this.state) {
					case 0:
						drawSelect (g);// 绘制菜单画面
						break;
					case 1:
						yxpublic.initZ();
						// Captured before any scaling so the unscaled matrix can be put back once
						// paint returns.
						defaultGUIMatrix = GUI.matrix;
					if(yxpublic.autoGUIfitScreen){
						GUIUtility.ScaleAroundPivot (ScreenScale,pivotPoint);	//保证屏幕分辨率与设定的分辨率大小一致。 通过修改这个坐标轴扩大屏幕的显示。
					}
					

						paint (g);
						GUI.matrix = defaultGUIMatrix;

						g.endClip ();//防止出现截取错误的情况
					// When neither fit mode is on, fills the strip to the right of pwidth(false)
					// and the strip below pheight(false) with a fixed colour, covering the screen
					// outside that region.
					if(yxpublic.autoGUIfitScreen==false && yxpublic.autoPosFit==false){
						g.setColor(0x314d79,255);
							g.fillRect((float)yxpublic.pwidth(false),0,(float)(yxpublic.pwidth(true)-yxpublic.pwidth(false)),(float)yxpublic.pheight(true),Vector3.zero,0,false,true,0,true,false,null);
							g.fillRect(0,(float)yxpublic.pheight(false),(float)yxpublic.pwidth(false),(float)(yxpublic.pheight(true)-yxpublic.pheight(false)),Vector3.zero,0,false,true,0,true,false,null);
					}
					
							// Created only once: the render texture takes the full screen size at
							// that moment and becomes camera2d's target, so the 2D camera renders
							// into sceneRenderImg instead of the screen.
							if(yxpublic.useSceneRenderImg && sceneRenderImg==null){
							int renderw=2;
							int renderh=2;
							renderw=yxpublic.pwidth(true);
							renderh=yxpublic.pheight(true);
							RenderTexture renderTexture = new RenderTexture(renderw, renderh, 0, RenderTextureFormat.ARGB32,RenderTextureReadWrite.Default);
							renderTexture.filterMode=FilterMode.Bilinear;
							renderTexture.wrapMode=TextureWrapMode.Repeat;
							sceneRenderImg=Image.createRenderImage(renderTexture);
							camera2d.targetTexture=renderTexture;
							}
						break;
					}
				} catch (Exception e) {
					// Exceptions are logged and swallowed, so a failing frame does not stop later
					// OnGUI passes; the lock statement still releases the lock.
					Debuger.Log(e.ToString(), Debuger.USER.ALL);
				}
			}
		}
		/// <summary>
		/// 保存当前GUI坐标系
		/// </summary>
		public static void saveGUIMatrix(){
			// Stores the current matrix and switches to the unscaled one; loadGUIMatrix brings the
			// stored matrix back.
			tempdefaultGUIMatrix=GUI.matrix;
			GUI.matrix=defaultGUIMatrix;
		}
		/// <summary>
		/// 载入上次保存的GUI坐标系
		/// </summary>
		public static void loadGUIMatrix(){
			GUI.matrix=tempdefaultGUIMatrix;
		}
		
		public void drawRenderSceneImg(){
			// Draws the captured scene texture across the whole screen; it needs OnGUI to have
			// created sceneRenderImg first.
			if(yxpublic.useSceneRenderImg) YXGraphics.g.drawRegion(sceneRenderImg,0,0,yxpublic.pwidth(true),yxpublic.pheight(true),0,0,0,0,Vector3.zero, -1,-1,true,0,true,0,false);
		}
		
		/// <summary>
		/// The base version takes effect on the first GUI pass: it moves to state 1 and aligns to
		/// the screen size; an override that leaves state at 0 means paint never runs.
		/// </summary>
		public virtual void drawSelect(YXGraphics g){
			state=1 ;// 画布模式
			openAutoPosFit();
		}
		public virtual void init0(){}
		public virtual void init1(){}
		
		public virtual void paint(YXGraphics g){}
		
		/// <summary>
		/// Called on every Update; resetting isRunIndex makes isRun() with the default type false
		/// until something sets it to 1.
		/// </summary>
		public virtual void run(){
			isRunIndex = 0;
		}
		
		public void LateUpdate(){
			// On a resize, the alignment follows the new size when autoPosFit is on, DeviceScale
			// is refreshed and the delegate fires once per change.
			if(oldScreenWidth != yxpublic.pwidth(true) || oldScreenHeight != yxpublic.pheight(true)){
				if(yxpublic.autoPosFit){
					yxpublic.alignWidth = yxpublic.pwidth(true);
					yxpublic.alignHeight = yxpublic.pheight(true);
				}
				DeviceScale=yxpublic.getDeviceRate();
				if(ChangeScreenOrientation != null){
					ChangeScreenOrientation ();
				}
				oldScreenWidth = yxpublic.pwidth(true);
				oldScreenHeight = yxpublic.pheight(true);
			}
			if(!yeff.isChangeIng()){//过场动画状态不能接受输入
				
				// Touch takes priority over mouse: only the first touch is read, and mouse buttons
				// are checked only when no finger is down.
				if(Input.touchCount> 0){
					Vector2 pointerPos =Input.GetTouch(0).position;
					if(Input.GetTouch(0).phase == TouchPhase.Began){
						// px/py keep the press point while dragX/dragY follow the finger;
						// pointerMove reports the difference between them.
						dragX = px = pointerPos.x;
						// Unity reports y from the bottom, so subtracting it from the full height
						// gives y from the top, e.g. height 1080 and touch y 80 give 1000.
						dragY = py = yxpublic.pheight(true)-pointerPos.y;
						pointerState = POINTER_STATE_FIRST_DOWN;
						pointDown = true;
						if(PointerState != null){
							PointerState(pointerState,px,py);
						}
					}else if(Input.GetTouch(0).phase == TouchPhase.Moved){
						dragX = pointerPos.x;
						dragY = yxpublic.pheight(true)-pointerPos.y;
						pointerState = POINTER_STATE_MOVEING;
						if(PointerState != null){
							PointerState(pointerState,dragX,dragY);
						}
					}else if(Input.GetTouch(0).phase == TouchPhase.Ended ){
						dragX = pointerPos.x;
						dragY = yxpublic.pheight(true)-pointerPos.y;
						pointerState = POINTER_STATE_FIRST_UP;
						if(PointerState != null){
							PointerState(pointerState,dragX,dragY);
						}
						pointDown = false;
						// Lifting the pointer also clears every virtual key flag through
						// ReleaseKey, including flags set by pointerPressed.
						pointerReleased (0,0);
					}else if(Input.GetTouch(0).phase == TouchPhase.Stationary){
						pointerState = POINTER_STATE_STOP;
						if(PointerState != null){
							PointerState(pointerState,dragX,dragY);
						}
					}else if(Input.GetTouch(0).phase == TouchPhase.Canceled){
						pointerState = POINTER_STATE_CANCEL;
						if(PointerState != null){
							PointerState(pointerState,dragX,dragY);
						}
						pointDown = false;
					}else if(pointerState == POINTER_STATE_FIRST_UP){
						pointerState = POINTER_STATE_NULL;
					}
					
				}
				else if(Input.GetMouseButtonDown (0)){
					dragX = px = Input.mousePosition.x;
					dragY = py = yxpublic.pheight(true)-Input.mousePosition.y;
					pointerState = POINTER_STATE_FIRST_DOWN;
					if(PointerState != null){
						PointerState(pointerState,dragX,dragY);
					}
					pointDown = true;
				}
				else if(Input.GetMouseButton(0)){
					dragX = Input.mousePosition.x;
					dragY = yxpublic.pheight(true)-Input.mousePosition.y;
					pointerState = POINTER_STATE_MOVEING;
					if(PointerState != null){
						PointerState(pointerState,dragX,dragY);
					}
				}
				else if(Input.GetMouseButtonUp(0)){
					dragX = Input.mousePosition.x;
					dragY = yxpublic.pheight(true)-Input.mousePosition.y;
					pointerState = POINTER_STATE_FIRST_UP;
					if(PointerState != null){
						PointerState(pointerState,dragX,dragY);
					}
					pointDown = false;
					pointerReleased (0,0);
				}
				else if(pointerState == POINTER_STATE_FIRST_UP){
					pointerState = POINTER_STATE_NULL;
				}
				
				
				// Because of the else-if chain, only one of these letter or Space transitions is
				// handled per frame, whereas the loop below checks every digit key.
				if(Input.GetKeyDown(KeyCode.A)){
					keyIsDown[10] = true;
					pressKey = 10;
					isKeyDown = true;
				}else if(Input.GetKeyUp(KeyCode.A)){
					keyIsDown[10] = false;
					pressKey = 10;
					isKeyDown = false;
				}else if(Input.GetKeyDown(KeyCode.D)){
					keyIsDown[11] = true;
					pressKey = 11;
					isKeyDown = true;
				}else if(Input.GetKeyUp(KeyCode.D)){
					keyIsDown[11] = false;
					pressKey = 11;
					isKeyDown = false;
				}
				else if(Input.GetKeyDown(KeyCode.W)){
					keyIsDown[12] = true;
					pressKey = 12;
					isKeyDown = true;
				}else if(Input.GetKeyUp(KeyCode.S)){
					keyIsDown[13] = false;
					pressKey = 13;
					isKeyDown = false;
				}
				else if(Input.GetKeyDown(KeyCode.S)){
					keyIsDown[13] = true;
					pressKey = 13;
					isKeyDown = true;
				}else if(Input.GetKeyUp(KeyCode.W)){
					keyIsDown[12] = false;
					pressKey = 12;
					isKeyDown = false;
				}else if(Input.GetKeyDown(KeyCode.Space)){
					keyIsDown[14] = true;
					pressKey = 14;
					isKeyDown = true;
				}else if(Input.GetKeyDown(KeyCode.Z)){
					keyIsDown[15] = true;
					pressKey = 15;
					isKeyDown = true;
				}else if(Input.GetKeyDown(KeyCode.X)){
					keyIsDown[16] = true;
					pressKey = 16;
					isKeyDown = true;
				}else if(Input.GetKeyUp(KeyCode.Space)){
					keyIsDown[14] = false;
					pressKey = 14;
					isKeyDown = false;
				}else if(Input.GetKeyUp(KeyCode.Z)){
					keyIsDown[15] = false;
					pressKey = 15;
					isKeyDown = false;
				}else if(Input.GetKeyUp(KeyCode.X)){
					keyIsDown[16] = false;
					pressKey = 16;
					isKeyDown = false;
				}
				for(KeyCode key=KeyCode.Alpha0; key<= KeyCode.Alpha9; key++){
					if(Input.GetKeyDown(key)){
						// KeyCode.Alpha0 is 48, so subtracting 48 maps the digit keys to indices 0
						// to 9, e.g. Alpha3 maps to 3.
						keyIsDown[(int)key-48] = true;
						pressKey = (int)key-48;
						isKeyDown = true;
					}else if(Input.GetKeyUp(key)){
						keyIsDown[(int)key-48] = false;
						pressKey = (int)key-48;
						isKeyDown = false;
					}
				}
				exitGameKey(false);
			}
		}
		
		/// <summary>
		/// Quits the application when Escape went down this frame; subclasses override this to
		/// change that behaviour.
		/// </summary>
		public virtual void exitGameKey(bool forceQuit){
			if(Input.GetKeyDown(KeyCode.Escape)){
				quitApp();
			}
		}

		/// <summary>
		/// 获取Editor的mousePosition
		/// </summary>
		/// <returns>The mouse position.</returns>
		public static Vector2 getMousePosition(){
			// Reads Event.current, so call it from within an OnGUI pass.
			Vector2 mPos = Event.current.mousePosition;
			return mPos;
		}
		/// <summary>
		/// 转换坐标点从屏幕坐标到GUI坐标
		/// </summary>
		/// <returns>The to GUIPoint.</returns>
		/// <param name="screenPos">Screen position.</param>
		public static Vector2 ScreenToGUIPoint(Vector2 screenPos){
			Vector2 buiPos = GUIUtility.ScreenToGUIPoint(screenPos);
			return buiPos;
		}
		/// <summary>
		/// 转换坐标点从GUI坐标到屏幕坐标
		/// </summary>
		/// <returns>The to screen point.</returns>
		/// <param name="guiPos">Gui position.</param>
		public static Vector2 GUIToScreenPoint(Vector2 guiPos){
			Vector2 screenPos = GUIUtility.GUIToScreenPoint(guiPos);
			return screenPos;
		}
		/// <summary>
		/// 通过mono调用find方法查找其子对象
		/// </summary>
		/// <returns>The find.</returns>
		/// <param name="father">Object.</param>
		/// <param name="sonObjectName">String.</param>
		public static GameObject yxfind(GameObject father,string sonObjectName){
			GameObject go=null;
			// Returns null when no matching child exists, instead of dereferencing a missing
			// transform.
			Transform tr=father.transform.FindChild(sonObjectName);
			if(tr!=null){
				go=tr.gameObject;
			}
			return go;
		}
		public static GameObject yxfind(string objName){
			return GameObject.Find(objName);
		}
		public static GameObject yxfindTag(string tagName){
			return GameObject.FindGameObjectWithTag(tagName);
		}
		public static GameObject[] yxfindTags(string tagName){
			return GameObject.FindGameObjectsWithTag(tagName);
		}
		/// <summary>
		/// 调用USF脚本的方法及传入参数
		/// </summary>
		/// <param name="messageName">要调用USF脚本的方法名</param>
		/// <param name="obj2">参数对象</param>
		public static void yxsendMessage(GameObject obj, string messageName,object obj2,int type){
			// type 0 sends to this object only, 1 broadcasts to it and its children, and 2 sends
			// to it and its ancestors; other values and a null object do nothing.
			if (obj == null)
			{
				return;
			}
			switch (type)
			{
			case 0:
				obj.SendMessage(messageName, obj2);
				break;
			case 1:
				obj.BroadcastMessage(messageName, obj2);
				break;
			case 2:
				obj.SendMessageUpwards(messageName, obj2);
				break;
			}
		}
		/// <summary>
		/// Instance form of the same dispatch, aimed at this canvas's own GameObject.
		/// </summary>
		public void yxsendMessage(string messageName,object obj2,int type){
			switch (type)
			{
			case 0:
				this.gameObject.SendMessage(messageName, obj2);
				break;
			case 1:
				this.gameObject.BroadcastMessage(messageName, obj2);
				break;
			case 2:
				this.gameObject.SendMessageUpwards(messageName, obj2);
				break;
			}
		}
		/// <summary>
		/// 处理事件(貌似不用)
		/// </summary>
		/// <param name="g">YXGraphics Obj</param>
		public void events(YXGraphics g){
			Event e = Event.current;
		}
		
		/// <summary>
		/// rect holds {x, y, width, height}; a null rect counts as not clicked.
		/// </summary>
		public bool Button(float[] rect, int anchor=0, string str=""
		                   , bool playSound=true, bool force=false) {
			if (rect == null) {
				return false;
			}else{
				return Button (rect[0], rect[1] , rect[2] , rect[3]
				               , anchor , str , playSound , force );
			}
		}

		public bool Button(float x, float y, float width, float height, int anchor=0, string str=""
		                   , bool playSound=true, bool force=false)
		{//锚点是绘制的位置基于的位置不是图片的偏移位置
			// During a transition the button ignores clicks unless force is set; with force, a
			// click also ends the transition at once through setToOver.
			if (!force && yeff.isChangeIng()) {
				return false;
			}
			x = MathC.getAnchorX(x, width, anchor);
			y = MathC.getAnchorY(y, height, anchor);
			if (GUI.Button (new Rect( x, y, width, height), str)) {
				if (force && yeff.isChangeIng()) {
					yeff.setToOver ();
				}
				if (playSound) {
					playButtonSound ();
				}
				return true;
			}
			return false;
		}
		public virtual void playButtonSound(){
		}
		/// <summary>
		/// key must be below 24; the global down flag is set as well, so getKeyState can report it.
		/// </summary>
		public void setKeyDown(int key){
			isKeyDown=true;
			keyIsDown[key]=true;
			pressKey=key ;
		}
		/// <summary>
		/// A virtualKey of -1 makes this a plain button; otherwise a click marks that key down
		/// until the next pointer release or ReleaseKey.
		/// </summary>
		public bool pointerPressed(int virtualKey,int x,int y,int width,int height,int anchor,bool oneTouch = true){
			if(Button(x, y, width, height,anchor)){
				if (virtualKey != -1) {
					setKeyDown(virtualKey);
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Maps external codes to the indices the keyboard uses, e.g. 2 to 12 (W) and 8 to 13 (S);
		/// any other code is used directly as the index and must be below 24. isKeyDown is not
		/// changed here.
		/// </summary>
		public void expkey(int keyCode){
			switch(keyCode){
			case 1:
				keyIsDown[15] = true;
				pressKey = 15;
				break;
			case 2:
				keyIsDown[12] = true;
				pressKey = 12;
				break;
			case 3:
				keyIsDown[16] = true;
				pressKey = 16;
				break;
			case 4:
				keyIsDown[10] = true;
				pressKey = 10;
				break;
			case 5:
				keyIsDown[14] = true;
				pressKey = 14;
				break;
			case 6:
				keyIsDown[11] = true;
				pressKey = 11;
				break;
			case 8:
				keyIsDown[13] = true;
				pressKey = 13;
				break;
			case 17:
				keyIsDown[16] = true;
				pressKey = 16;
				break;
			default:
				keyIsDown[keyCode] = true;
				pressKey = keyCode;
				break;
			}
		}
		
		/// <summary>
		/// Returns false whenever isKeyDown is false, whatever keyIsDown holds; releasing any
		/// single key clears isKeyDown.
		/// </summary>
		public bool getKeyState(int virKey){
			if(isKeyDown==false)
				return false;
			return keyIsDown[virKey];
		}
		
		public void ReleaseKey(){
			isKeyDown = false;
			for(int i = 0; i < _keyIsDown_Len_;i++){
				keyIsDown[i] = false;
			}
		}
		/// <summary>
		/// 触屏抬起调用
		/// </summary>
		/// <param name="x">X.</param>
		/// <param name="y">Y.</param>
		public void pointerReleased(int x,int y){
			ReleaseKey();
		}
		public void clearPointerPos(){
			// -1000 places every point off screen, so hit tests such as GUIPointDown fail until
			// the next press.
			px = py = dragX = dragY = -1000;
		}
		/// <summary>
		/// 退出按键
		/// </summary>
		public static void quitApp(){
			Application.Quit();
		}
		
		/// <summary>
		/// unity特有方法
		/// </summary>
		/// <param name="x">X.</param>
		/// <param name="y">Y.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		/// <param name="anchor">Anchor.</param>
		public void setGUIPoint(int x,int y,int width,int height,int anchor=0 ){
			// Simulates a press at the centre of the anchored rectangle using integer division,
			// e.g. a left edge of 100 and width of 51 give px 125.
			x = (int)MathC.getAnchorX(x,width,anchor);
			y = (int)MathC.getAnchorY(y,height,anchor);
			px = x+width/2;
			py = y+height/2;
		}
		public bool GUIPointDown(int x,int y,int width,int height,int anchor=0){
			x = (int)MathC.getAnchorX(x,width,anchor);
			y = (int)MathC.getAnchorY(y,height,anchor);
			// A hit consumes the press by moving px/py to -1000, so the same press matches only
			// one check.
			if(MathC.pointAndRectisCollide(px, py, x, y, width, height)){
				px = py = -1000;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// 获取主相机
		/// </summary>
		/// <returns>The main camera.</returns>
		/// <param name="is2d">If set to <c>true</c> is2d.</param>
		/// <param name="type">类型,0主相机1：buffer相机</param>
		public Camera getCamera(bool is2d,int type=0){
			// type 1 returns the buffer camera regardless of is2d.
			if (type == 1) {
				return camera2dBuffer;
			}
			return is2d ? camera2d : camera3d;
		}
		/// <summary>
		/// 设置相机的位置
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="force">If set to <c>true</c> force.</param>
		public static bool set2dCameraPos(float x, float y, bool force=false){
			// Without force, the camera moves only while isRun() holds, meaning isRunIndex is
			// exactly 1.
			if (!force && !isRun ()) {
				return false;
			}
			camera2dGUIX = x;
			camera2dGUIY = y;

			// camera2dGUIX/Y keep the unshifted offset; the shifted point goes through getWorldPos
			// to find the world position for the camera.
			x += yxpublic.pwidth2 (false);
			y += yxpublic.pheight2(false);
			Vector3 pos =  YXMeshArray.getWorldPos(YXGraphics.g.camera2d,x,y,0,0);

			YXGraphics.g.camera2d.transform.position =  pos;

			return true;
		}
		
		/// <summary>
		/// Is the Event is ui type
		/// </summary>
		/// <returns></returns>
		public static bool isEventType_Repaint(){
			return Event.current.type.Equals(EventType.Repaint);
		}
		/// <summary>
		/// 对象的运行状态
		/// </summary>
		/// <param name="type">Type.</param>
		public static bool isRun(int type=0){
			// Thresholds on isRunIndex: with a value of 3, for example, types 0 and 1 are false
			// and type 2 is true; unknown types are false.
			switch (type) {
			case 0:
				return isRunIndex == 1;
			case 1:
				return isRunIndex < 2;
			case 2:
				return isRunIndex < 4;
			}
			return false;
		}
		/// <summary>
		/// 判断屏幕是否有滑动
		/// </summary>
		/// <returns>null表示屏幕没有滑动，不为null表示有滑动</returns>
		public float[] pointerMove(){
			// While pressed, times the hold by adding Time.deltaTime on each frame after the
			// first, and returns null until release.
			if(pointDown){
				if(jhPointerCheck == 0){
					pointerMoveTimes = 0;
				}else{
					pointerMoveTimes+=Time.deltaTime;
				}
				jhPointerCheck=1;
				return null;										
			}else if(jhPointerCheck !=0){
				// On the first frame after release, reports the drag from press to last position
				// plus the hold time, e.g. a press at x 100 and release at 160 give 60; a zero
				// drag returns null.
				pointers[0]=dragX-px;
				pointers[1]=dragY-py;
				pointers[2]=pointerMoveTimes;
				jhPointerCheck=0;
				pointerMoveTimes = 0;
				if(pointers[0] == 0 && pointers[1] == 0){
					return null;					
				}				
				return pointers;
			}
			return null;
		}
		
		public float[] getPointerStates(){
			return pointers;
		}
		
		
		/// <summary>
		/// 从相机发射一条射线穿过选定的点
		/// </summary>
		/// <returns>The across ray.</returns>
		/// <param name="origin">Origin.</param>
		/// <param name="acrossPointer">AcrossPointer.</param>
		/// <param name="rayLength">射线长度.</param>
		/// <param name="showRay">是否绘出射线</param>
		public Ray getAcrossRay(Vector3 origin,Vector3 acrossPointer,float rayLength = float.PositiveInfinity,bool showRay = false){
			// The direction is normalized, so rayLength affects only drawing; if origin equals
			// acrossPointer, the direction is the zero vector.
			Vector3 dir = acrossPointer - origin;
			Ray retRay = new Ray(origin,dir.normalized);
			
			if (showRay) {
				// Infinite lengths become ±1000 only for Debug.DrawRay, which needs a finite
				// vector; the returned ray is unchanged.
				if (rayLength == float.PositiveInfinity) {
					rayLength = 1000f;
				} else if(rayLength == float.NegativeInfinity){
					rayLength = -1000f;
				}
				Debug.DrawRay (retRay.origin, retRay.direction * rayLength, Color.yellow);
			}
			return retRay;
		}
		/// <summary>
		/// 返回一条射线穿过选定渲染相机的位置
		/// </summary>
		/// <returns>The pos on camera.</returns>
		/// <param name="camera">Camera.</param>
		/// <param name="rayLength">射线长度.</param>
		/// <param name="showRay">是否绘出射线</param>
		public Ray getPointerRay(Camera camera,float rayLength = float.PositiveInfinity,bool showRay = false){
			// Converts py back to a bottom-up screen y for ScreenPointToRay, subtracting from
			// pheight(false).
			Ray retRay = camera.ScreenPointToRay (new Vector3(px , yxpublic.pheight(false) - py ,0));
			if (showRay) {
				if (rayLength == float.PositiveInfinity) {
					rayLength = 1000f;
				} else if(rayLength == float.NegativeInfinity){
					rayLength = -1000f;
				}
				Debug.DrawRay (retRay.origin, retRay.direction * rayLength, Color.yellow);
			}
			return retRay;
		}
		/// <summary>
		/// 得到射线碰撞的所有对像
		/// </summary>
		/// <returns>The hit.</returns>
		/// <param name="ray">射线.</param>
		/// <param name="rayLength">射线长度.</param>
		/// <param name="drawType">Draw type.</param>
		/// <param name="layerMask">可接受碰撞的层名称</param>
		public RaycastHit[] RaycastAll(Ray ray,float rayLength=float.PositiveInfinity,int drawType = 0,string[] layerMask=null){
			RaycastHit[] hits = null;
			if (layerMask != null) {
				// MathC.getLayerMask combines the layer names into one bit mask; a null list uses
				// the default mask of Physics.
				int layerCode = MathC.getLayerMask(layerMask);
				hits = Physics.RaycastAll (ray, rayLength,layerCode);
			} else {
				hits = Physics.RaycastAll (ray, rayLength);
			}
			if (hits != null && drawType > 0) {
				if (rayLength == float.PositiveInfinity) {
					rayLength = 1000f;
				} else if(rayLength == float.NegativeInfinity){
					rayLength = -1000f;
				}
				// drawType 1 draws each hit normal in red; other positive values draw nothing.
				for (int i = 0; i < hits.Length; i++) {//testPoint位置进行标记。
					switch (drawType) {
					case 1:
						Debug.DrawRay (hits[i].point, hits[i].normal * rayLength, Color.red);
						break;
					}
				}
			}
			return hits;
		}
		/// <summary>
		/// 判断碰撞
		/// </summary>
		/// <returns>The cast.</returns>
		/// <param name="ray">射线.</param>
		/// <param name="hit">碰撞信息.</param>
		/// <param name="rayLength">射线长度.</param>
		/// <param name="drawType">画射线类型.</param>
		/// <param name="layerMask">可接受的碰撞层名称</param>
		public bool Raycast(Ray ray, out RaycastHit hit, float rayLength=float.PositiveInfinity,int drawType = 0,string[] layerMask=null){			
			bool isHit = false;
			// Both branches assign hit through Physics.Raycast, which satisfies the out parameter
			// on every path.
			if (layerMask != null) {
				int layerCode = MathC.getLayerMask(layerMask);
				isHit = Physics.Raycast (ray,out hit, rayLength, layerCode);
			}else{
				isHit = Physics.Raycast (ray,out hit, rayLength);
			}
			if (isHit) {//testPoint位置进行标记。
				if(drawType > 0){
					if (rayLength == float.PositiveInfinity) {
						rayLength = 1000f;
					} else if(rayLength == float.NegativeInfinity){
						rayLength = -1000f;
					}
					switch (drawType) {
					case 1:
						Debug.DrawRay (hit.point, hit.normal * rayLength, Color.red);
						break;
					}
				}
				return true;
			}
			return false;
		}
	}
}
