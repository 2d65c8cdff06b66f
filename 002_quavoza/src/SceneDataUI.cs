/*
 * Manages a scene's UI screens by index. UISP_INDEX holds up to 26 screen objects, and uispIndex
 * is the active one. uiIndex and uiIndexState form a back stack of earlier screens and how each
 * was left. setUiTo switches screens immediately, at the end of the frame through a coroutine, or
 * as a step change that changeOver completes later. Registered SceneDataUIInterFace objects are
 * asked in order, and the first to return true stops the chain. paint draws the active screen and
 * the shared GameUi in allGuiLayerOrder order, and the Unity update calls go to the active screen.
 */
using System.Collections;
using System.Collections.Generic ;
using UnityEngine;
using System;
using quavoza;

public class SceneDataUI {
	
	public static bool drawNow ;//UI暂时不用。载入。惯例。
	public YXLoadUI yxloadUI;//载入界面controller
	public bool canShow =true ;
	
	public GameUi gui ;//GameUi

	public int newspIndex =-1 ;//要切换到的方式
	public static SendNewsData newsData ;//要传送的参数
	
	public bool oldtrans = true;//切换状态时记录旧的trans。
	/// <summary>
	/// Each entry is one of the GUI_LAYER constants; paint1 draws layers in array order, so
	/// reordering this array changes which layer covers which.
	/// </summary>
	public int[] allGuiLayerOrder = new int[] {
					GUI_LAYER_BACK_0,
					GUI_LAYER_UserCustom_paintBefore_1,
					GUI_LAYER_gui_paint_2,
					GUI_LAYER_UserCustom_RES_INDEX_START_LAER_3,
					GUI_LAYER_UserCustom_paint_4,
					GUI_LAYER_UserCustom_RES_INDEX_CENTER_LAER_5,
					GUI_LAYER_UserCustom_RES_INDEX_END_LAER_6,
					GUI_LAYER_UserCustom_FONT_7,
					GUI_LAYER_UserCustom_paintEnd_8,
					};//ui绘制层
	public System.Action loadOver;

	private SelectUITest selectUItest;
	public int UISP_MAX_INDEX ;//UI界面总数量。
	public YXbaseInterFace[] UISP_INDEX ;
	
	
	public Scene scen;
	public SceneData sd;

	public int uispIndex;//当前UI索引。
	public int olduispIndex;
	
	public List<int> uiIndex= new List<int>();//所有添加的界面。
	/// <summary>
	/// Parallel to uiIndex: entry i is the clearCurUI value recorded when the screen at uiIndex[i]
	/// was left, and setUiTo trims both lists together.
	/// </summary>
	public List<int> uiIndexState= new List<int>();//所有添加的界面。方式，比如是否要释放界面等。
	
	public SceneDataUIInterFace[] uiInterFace;

	
	public SceneDataUI(SceneData sd1){
		if(yxloadUI==null){
			yxloadUI = new YXLoadUI(this);
		}
		this.sd = sd1;
		this.scen = sd.scen;
		gui =new GameUi(scen);

		// -1 means no screen yet. run and the update methods check for a negative index, but
		// paint1 does not, so a screen must be selected before paint.
		uispIndex=olduispIndex=-1;
		UISP_MAX_INDEX = 26 ;//UI界面总数量。
		UISP_INDEX = new YXbaseInterFace[UISP_MAX_INDEX] ;
		
		PublicInterfaceBase.SceneDataUI_initSceneDataUIInterFace(this, ref uiInterFace);
	}
	public static int initToUiIndex = 2;
	public void init() {
		gui.init();
		// Opens the screen given by the static initToUiIndex (2 unless changed) immediately, with
		// clearCurUI 0.
		setUiTo(initToUiIndex, 0 , false, true, null);



		// Registered interfaces and the test selector are set up only when YXInitGame.userInitUI
		// is false.
		if(!YXInitGame.userInitUI){
			if(uiInterFace!=null){
				for (int i = 0; i < uiInterFace.Length; i++) {
					if(uiInterFace[i]!=null){
						uiInterFace[i].init();
					}
				}
			}
			if(selectUItest==null){
				selectUItest = new SelectUITest(sd) ;
			}
		}
	}
	/**释放资源*/
	public void dispose(){
		if(gui!=null) {
			gui.dispose();
			gui =null;
		}
		//释放界面资源
		for(int i=0;i<UISP_MAX_INDEX;i++){
			if(UISP_INDEX[i]!=null){
				UISP_INDEX[i].dispose();
				UISP_INDEX[i] =null;
			}
		}

		if(uiInterFace!=null){
			for (int i = 0; i < uiInterFace.Length; i++) {
				if(uiInterFace[i]!=null){
					uiInterFace[i].dispose();
				}
			}
		}
		uiIndex.Clear();
		uiIndexState.Clear();
		if(yxloadUI!=null){
			yxloadUI.dispose();
			yxloadUI=null;
		}
	}
	/**设置界面层的顺序*/
	public void setGuiLayerOrder(int[] order){
		// A null order is ignored. The array is kept by reference, and the next completed setUiTo
		// restores the default through initGuiLayerOrder.
		if(order==null){
			return;
		}
		allGuiLayerOrder = null;
		allGuiLayerOrder = order;
	}
	public void initGuiLayerOrder(){
		allGuiLayerOrder = null;
		allGuiLayerOrder = new int[] {
					GUI_LAYER_BACK_0, 
					GUI_LAYER_UserCustom_paintBefore_1,
					GUI_LAYER_gui_paint_2,
					GUI_LAYER_UserCustom_RES_INDEX_START_LAER_3,
					GUI_LAYER_UserCustom_paint_4,
					GUI_LAYER_UserCustom_RES_INDEX_CENTER_LAER_5,
					GUI_LAYER_UserCustom_RES_INDEX_END_LAER_6,
					GUI_LAYER_UserCustom_FONT_7,
					GUI_LAYER_UserCustom_paintEnd_8,
					};
	}
			/**绘制的界面*/
	public bool paintUserCustom(YXGraphics g,int uispIndex,int drawType){
		// -2 means the screen on top of the back stack; an empty stack or another negative index
		// returns false. Returns true only when the screen handles paintUserDefined for drawType,
		// after which its version is painted as well.
		if(uispIndex==-2){
			if(uiIndex.Count>0){
				uispIndex = uiIndex[uiIndex.Count-1];
			}else{
				return false;
			}
		}

		if(uispIndex<0)
		{
			return false;
		}
		if(UISP_INDEX[uispIndex]!=null)
		{
			if(UISP_INDEX[uispIndex].paintUserDefined(g,drawType))
			{
				UISP_INDEX[uispIndex].paintVersion(g);
				return true;
			}
		}
		return false;
	}

	/**绘制上下左右的组装图片*/
	public void paint(YXGraphics g){
		if(!canShow){
			return ;
		}

		paint1(g);
		yxloadUI.paint(g);
	}
	/**绘制上下左右的组装图片*/
	private void paint1(YXGraphics g){
		// A screen whose paintUserDefined returns true for type 0 replaces the whole layered
		// drawing below.
		if(UISP_INDEX[uispIndex]!=null)
		{
			if(UISP_INDEX[uispIndex].paintUserDefined(g,0))
			{
				UISP_INDEX[uispIndex].paintVersion(g);
				
				return;
			}
		}


		for(int i=0;i<allGuiLayerOrder.Length;i++){
			if(gui!=null && allGuiLayerOrder[i] == GUI_LAYER_BACK_0){
				gui.paintBeforeScreenImage(g);
			}
			else if(UISP_INDEX[uispIndex]!=null && allGuiLayerOrder[i] == GUI_LAYER_UserCustom_paintBefore_1){
				UISP_INDEX[uispIndex].paintBefore(g);
			}
			else if(gui!=null && allGuiLayerOrder[i] == GUI_LAYER_gui_paint_2){
				gui.paint(g);
			}
			else if(gui!=null && allGuiLayerOrder[i] == GUI_LAYER_UserCustom_RES_INDEX_START_LAER_3){
				gui.paintStart(g);
			}
			else if(UISP_INDEX[uispIndex]!=null && allGuiLayerOrder[i] == GUI_LAYER_UserCustom_paint_4){
				UISP_INDEX[uispIndex].paint(g);
			}
			else if(gui!=null && allGuiLayerOrder[i] == GUI_LAYER_UserCustom_RES_INDEX_CENTER_LAER_5){
				gui.paintCenter(g);
			}
			else if(gui!=null && allGuiLayerOrder[i] == GUI_LAYER_UserCustom_RES_INDEX_END_LAER_6){
				gui.paintEnd(g);
			}else{
				// The font layer draws the 2D camera buffer only when labels may show and the
				// canvas runs; otherwise it falls through to the paintEnd check.
				if(YXLabel.canShowLabel){
					if(YXCanvas.isRun(drawNow?1:0) && allGuiLayerOrder[i] == GUI_LAYER_UserCustom_FONT_7){
						g.drawImage(YXCanvas.canvas.camer2dBufferImg, 0, 0 ,0 ,true, drawNow, -10, false);
						continue;
					}
				}
				if(UISP_INDEX[uispIndex]!=null && allGuiLayerOrder[i] == GUI_LAYER_UserCustom_paintEnd_8){
					UISP_INDEX[uispIndex].paintEnd(g);
				}
			}
		}
	}
	public void run() {
		if (uispIndex >= 0 && UISP_INDEX[uispIndex] != null) {
			UISP_INDEX[uispIndex].run();
		}
		// When the canvas runs in mode 0, temporary meshes of the current resource sprite are
		// cleared on every run.
		if (YXCanvas.isRun(0) && gui.uispres!=null) {
			gui.uispres.clearTempMeshList();
		}
	}
	public delegate object SendNewsData (object obj);

	
	/**
	 * 当uiTo发生切换的时候调用，这个函数可用来改变切换状态。
	 */
	public void changeOver(){
		
		// Screen 25 is switched directly here. The interfaces are then asked in order until one
		// returns true, and stepChage(false) ends the change when none did.
		bool done = false;//是否已经处理
		
		switch(newspIndex)
		{
		case 25 :
			setUiTo(25, 2, false, oldtrans, newsData);
			scen.stepChage(false);
			break;
		}
		
		if (!done && uiInterFace != null) {
			for (int i = 0; i < uiInterFace.Length; i++) {
				done = uiInterFace[i].changeOver();
				if (done) {
					break;
				}
			}
		}
		
		
		if(!done){
			scen.stepChage(false);
		}
		
		
	}
	/**
	 * 切换过程中
	 */
	public void changOvering(){
		// Uses the same first-true-wins chain as changeOver; when no interface handles the ongoing
		// change, it is ended.
		bool done =false ;

		if(!done && uiInterFace!=null){
			for(int i=0;i<uiInterFace.Length;i++){
				done = uiInterFace[i].changOvering();
				if(done){
					break;
				}
			}
		}
		

		
		
		if(!done){
			scen.stepChage(false);
		}
	}
	
	
	
	/// <summary>
	/// -1 means the active screen. There is no bounds check, so the index must lie within 0 to 25.
	/// </summary>
	public YXbaseInterFace getUi(int uispIndex1=-1){
		if(uispIndex1==-1){
			uispIndex1 = uispIndex;
		}
		return UISP_INDEX[uispIndex1];
	}

	
	
	
	public static string oldBackMusics ;
	/**
	 * 当ui切换的时候调用的函数
	 * */
	public static void playShot(string soundName,GameObject obj=null){
		if(!yxpublic.canuseSound){
			return ;
		}
		Camera cam = YXCanvas.canvas.getCamera(true);
		if(obj!=null){
			Sound.playShot(cam.gameObject, "Resources/sounds/"+soundName);
		}else{
			Sound.playShot(cam.gameObject, "Resources/sounds/"+soundName);
		}
	}

	public void dispose(int index){
		// -2 disposes the screen on top of the back stack without removing it from the stack.
		if(index==-2){
			if(uiIndex.Count>0){
				index = uiIndex[uiIndex.Count-1];
				//释放界面资源
				if(UISP_INDEX[index]!=null){
					UISP_INDEX[index].dispose();
					UISP_INDEX[index] =null;
				}
			}
		}else{
			//释放界面资源
			if(UISP_INDEX[index]!=null){
				UISP_INDEX[index].dispose();
				UISP_INDEX[index] =null;
			}
		}
	}

	/// <summary>
	/// Waits for the end of the frame before switching, then clears the pointer position and sets
	/// its state to -1.
	/// </summary>
	private IEnumerator setUiToIEnumerator(int selectIndex, int clearCurUI, bool setpChangeIng=false, bool trans=true, System.Delegate sendNews1=null){
		yield return new WaitForEndOfFrame();
		setUiTo(selectIndex,clearCurUI,setpChangeIng,trans,sendNews1 );
		scen.pc.clearPointerPos();
		scen.pc.pointerState = -1;
		yield return 0;
	}
	
	/// <summary>
	/// Returns false without change when the target is already active, is -1, or is -2 with an
	/// empty stack. With setpChangeIng, nothing switches yet: the target, data and trans are
	/// recorded, a step change starts, and changeOver finishes it. This path is refused while
	/// scen.changeState is 1.
	/// </summary>
	public bool setUiTo(int selectIndex, int clearCurUI ,bool setpChangeIng =false ,bool trans =true ,System.Delegate sendNews1 =null,bool useStartCoroutine=false ){
		if(useStartCoroutine){
			scen.pc.StartCoroutine(setUiToIEnumerator(selectIndex, clearCurUI, setpChangeIng, trans, sendNews1));
			return false;
		}
		if(selectIndex ==-2){
			if(uiIndex.Count>0){
				selectIndex = uiIndex[uiIndex.Count-1];
			}else{
				return false;
			}
		}

		if(uispIndex == selectIndex){
			return false;
		}

		//报错拦截
		if(selectIndex ==-1){
			return false;
		}


		if(setpChangeIng){
			if(scen.changeState == 1){
				return false;
			}

			scen.stepChage(true);
			newspIndex = selectIndex ;
			newsData = (SceneDataUI.SendNewsData)sendNews1;
			oldtrans = trans ;
			return true;
		}
		
		int toclearCurUItype = 2;
		bool newui =true;
		
		
		// Returning to a screen already in the stack pops it and everything above it, and its
		// recorded state 0 or 1 replaces the default 2 passed to its init. Example: with stack [2,
		// 5, 7] and target 5, entries 5 and 7 are removed, leaving [2].
		if(uiIndex.Count>0){
			//清除上级
			for (int i=uiIndex.Count-1;i>-1;i--){
				if(uiIndex[i]==selectIndex){
					if(UISP_INDEX[selectIndex]!=null){
						if(uiIndexState[i]==0
						   ||uiIndexState[i]==1){
							toclearCurUItype = uiIndexState[i] ;
						}
					}

					newui =false ;
					uiIndexState.RemoveRange(i, uiIndex.Count-i);
					uiIndex.RemoveRange(i, uiIndex.Count-i);
					break;
				}
			}
		}
		// A new target pushes the screen being left, with how it was left, so it can be returned
		// to later.
		if(newui){
			uiIndex.Add (uispIndex);
			uiIndexState.Add ( clearCurUI);
		}

		// Row selectIndex of variable 153 names the uisp sprite, the uispres sprite and a root
		// folder, where the text "null" means none; screen 0 never reloads sprites here.
		string[][] viewDataUIs = (string[][])mvs.getYXVar(153, true);
		if (viewDataUIs != null && selectIndex > 0) {
			string rootFolderName = viewDataUIs [selectIndex] [2];
			if (viewDataUIs [selectIndex] [2].Equals ("null")) {
				rootFolderName = null;
			}
			gui.init (trans, viewDataUIs [selectIndex] [0], viewDataUIs [selectIndex] [1], rootFolderName, true);
		}

		switch(selectIndex)
		{

			// Screen 25 returns before the old screen is released and before uispIndex changes.
			case 25:
			scen.pc.setType(2);
			scen.pc.setSceneType(0,false);
			yxloadUI.setIsLoadingType(0);
			return true;
		}
		
		//释放上一个界面资源
		if(uispIndex>=0&&UISP_INDEX[uispIndex]!=null){
			// clearCurUI 1 only calls exit on the old screen, 2 disposes it and empties its slot,
			// and 0 leaves it as it is.
			if(clearCurUI==1){
				UISP_INDEX[uispIndex].exit();
			}else if(clearCurUI==2){
				//释放界面资源
				UISP_INDEX[uispIndex].dispose();
				UISP_INDEX[uispIndex] =null;
			}
		}
		
		initGuiLayerOrder();
		olduispIndex = uispIndex ;
		uispIndex = selectIndex ;
		
		bool done = false ;// 是否已经处理。
		if(!done && uiInterFace!=null){
			for(int i=0;i<uiInterFace.Length;i++){
				done = uiInterFace[i].setUiTo(selectIndex, clearCurUI, setpChangeIng, sendNews1);
				if(done){
					break;
				}
			}
		}
		
		// The new screen's init runs only when an interface handled the switch and the screen
		// object exists.
		if(done && UISP_INDEX[selectIndex]!=null){
			UISP_INDEX[selectIndex].init(toclearCurUItype, sendNews1);
		}

		if(loadOver==null){
			yxloadUI.setIsLoadingType( 0);
		}

		return done ;
	}

	public void FixedUpdate()//物理模拟 一帧调用一次 在Update之前
	{
		if (uispIndex < 0)
		{
			return;
		}
		YXbaseInterFace ui = getUi(uispIndex);
		if (ui != null)
		{
			ui.FixedUpdate();
		}
	}
	public void Update()//一帧调用一次 主要设置数据
	{
		if(uispIndex <0)
		{
			return ;
		}
		YXbaseInterFace ui = getUi(uispIndex);
		if(ui!=null)
		{
			ui.Update();
		}
	}
	public void LateUpdate()//在Update之后 一帧一次 所有的Update之后执行
	{
		if(uispIndex <0)
		{
			return ;
		}
		YXbaseInterFace ui = getUi(uispIndex);
		if(ui!=null)
		{
			ui.LateUpdate();
		}
	}
	public void clearSprite(BrewGameSprite bs){
	}
	/// <summary>
	/// The first interface that sets useTrans to false decides the result. Otherwise scene type 0
	/// returns false with showMap untouched. In all other cases the map shows only for screen 4,
	/// and scen.showMap is set to match.
	/// </summary>
	public bool canShowScenMap(){
		if(uiInterFace!=null){
			for(int i=0;i<uiInterFace.Length;i++){
				if(uiInterFace[i]!=null){
					bool useTrans = true;
					bool show = uiInterFace[i].canShowScenMap(ref useTrans);
					if(!useTrans){
						return show;
					}
				}
			}
		}
		if(scen.pc.getSceneType()==0){
			return false;
		}
		if(uispIndex==4){
			scen.showMap = true;
			return true;
		}
		scen.showMap = false;
		return false;
	}
	public const int GUI_LAYER_BACK_0 = 0; 
	public const int GUI_LAYER_UserCustom_paintBefore_1 = 1; 
	public const int GUI_LAYER_gui_paint_2 = 2; 
	public const int GUI_LAYER_UserCustom_RES_INDEX_START_LAER_3 = 3; 
	public const int GUI_LAYER_UserCustom_paint_4 = 4; 
	public const int GUI_LAYER_UserCustom_RES_INDEX_CENTER_LAER_5 = 5; 
	public const int GUI_LAYER_UserCustom_RES_INDEX_END_LAER_6 = 6; 
	public const int GUI_LAYER_UserCustom_FONT_7 = 7; 
	public const int GUI_LAYER_UserCustom_paintEnd_8 = 8; 
}
