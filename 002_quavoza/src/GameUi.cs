/*
 * Keeps one active pair of UI sprites for a scene. The layout sprite (uisp) shows its current
 * frame as the visible screen. The resource sprite (uispres) draws its frames 0, 1 and 2 as start,
 * center and end layers. Sprites are cached by name in allUisp and allUispres, so init builds a
 * sprite only the first time a name is requested and reuses it afterwards. setUispFrameTo changes
 * the current frame and can capture the screen first for paintBeforeScreenImage. getFrameRect
 * reads a frame region into a buffer, optionally scaled by the mesh zoom rate.
 */
using System;
using System.Collections.Generic;
using quavoza;
using UnityEngine;

public class GameUi {
	public int groupIndex ;//对应哪组ui
	
	public YXScene scen ;//场景
	
	public YXGameUISprite uisp ;//UI资源
	public YXGameUISprite uispres ;//UI的动作资源。
	public int uispactionFrameIndex ;//当前UI的帧。
	public int olduispactionFrameIndex ;
	/// <summary>
	/// Set only by the array overload of setUispFrameTo; while set, paint draws each listed frame
	/// at the matching selectFramesPos entry instead of the single current frame, and the
	/// single-frame overload resets it to null.
	/// </summary>
	public int[] selectFrames;
	public float[][] selectFramesPos;
	
	public Dictionary<String, YXGameUISprite> allUisp = new Dictionary<string,YXGameUISprite>();//以uispname做为key
	public Dictionary<String, YXGameUISprite> allUispres = new Dictionary<string,YXGameUISprite>();
	
	private Image screenImage ;//截的不是全屏。是截画布的大小，如果是1024768不会变化，否则会按320480为准根据画布大小变化。
	private bool showScreenImage ;//是否要挡住前面的ui
	
	/// <summary>
	/// Four positions: entry 0 places the uisp frame for paint and drawFrame, entries 1 to 3 place
	/// uispres frames 0 to 2 for paintStart, paintCenter, paintEnd and drawImmediately.
	/// </summary>
	public float[][] drawPos ;
	
	/// <summary>
	/// Default output of getFrameRect when the caller passes no array, so every such call
	/// overwrites it and the values must be read before the next call.
	/// </summary>
	public float[] uipos = new float[4] ;/** 缓存用，方便操作。加快速度。*/
	public long[] uprestime = new long[1] ;/**用来计算是否显示动作部分ui的时间计数*/

	public GameUi(YXScene scen1){
		scen= scen1;

		this.uisp = null ;
		this.uispres = null ;
		uispactionFrameIndex = olduispactionFrameIndex =0;
		
		// paint, drawFrame and the layer methods index drawPos without a null check, so it must
		// exist from construction on.
		setDrawPos();
	}
	public void setDrawPos(){
		// The first call allocates four entries; later calls only rewrite x and y in place, so
		// arrays already returned by getPos keep reflecting the current values.
		if(drawPos==null){
			drawPos = new float[4][] ;
			//需要根据UI编辑器里的ui摆放位置调整相应位置。编辑器内编辑的坐标只有一半。
			for(int i=0;i<drawPos.Length;i++){
				drawPos[i] = new float[]{yxpublic.pwidth2(false) ,yxpublic.pheight(false)} ;
			}
		}else{
			for(int i=0;i<drawPos.Length;i++){
				if(drawPos[i]!=null){
					drawPos[i][0]=yxpublic.pwidth2(false);
					drawPos[i][1]=yxpublic.pheight(false);
				}
			}
		}
	}
	/// <summary>
	/// Disposes every cached sprite of both kinds, not only the current pair, then empties both
	/// caches.
	/// </summary>
	public void dispose(){
		if(screenImage!=null){
			screenImage.dispose() ;
			screenImage = null;
		}
		if(allUisp!=null){
			foreach(KeyValuePair<string, YXGameUISprite> kvp in allUisp){
				YXGameUISprite ui1 = kvp.Value;
				ui1.dispose();
			}
			allUisp.Clear();
		}
		if(allUispres!=null){
			foreach(KeyValuePair<string, YXGameUISprite> kvp in allUispres){
				YXGameUISprite ui1 = kvp.Value;
				ui1.dispose();
			}
			allUispres.Clear();
		}
	}
	//select正常0地图。切换为1。
	public void  setUI(int uiIndex=0) {
		groupIndex = uiIndex;
		if(uiIndex==0){
			setUispAndUispres("uisp", "uispres",  null, -1);
		}else{
			setUispAndUispres("uisp"+uiIndex, "uispres"+uiIndex, null, -1);
		}
	}
	/**清除指定UI */
	public void clearUI (int uiIndex=0) {
		groupIndex =uiIndex;
		if (uiIndex==0) {
			clearUI( "uisp",  "uispres");
		} else {
			clearUI( "uisp"+uiIndex,  "uispres"+uiIndex);
		}
	}
	/// <summary>
	/// A missing name is ignored. If the removed sprite is the current uisp or uispres, the field
	/// is set to null so the next init loads it again.
	/// </summary>
	public void clearUI (string  uispname,  string  uispresname) {
		if (allUisp.ContainsKey(uispname)) {
			YXGameUISprite  uisp1 = allUisp[uispname];
			uisp1.dispose();
			allUisp.Remove(uispname);
			if (uisp == uisp1) {
				uisp = null;
			}
		}
		if (allUispres.ContainsKey(uispresname)) {
			YXGameUISprite  uispres1 = allUispres[uispresname];
			uispres1.dispose();
			allUispres.Remove(uispresname);
			if (uispres == uispres1) {
				uispres = null;
			}
		}
	}
	/**切换皮肤*/
	public void setUispAndUispres(string uispName="uisp", string uispresName="uispres", string rootFolderName=null, int frameIndex=-1) {
		// Because initui is false here, switching skins keeps the frame index and does not clear
		// resource frames; a frameIndex other than -1 then sets both the current and the old
		// index.
		init(true,uispName,uispresName,rootFolderName,false);
		if(frameIndex!=-1){
			uispactionFrameIndex = olduispactionFrameIndex = frameIndex ;
		}
	}
	
	
	/**init UIsp UISPRES*/
	public void init(bool trans=true,string uispName="uisp", string uispresName="uispres",  string rootFolderName=null, bool initui=true){
		// The same value is passed to every sprite built below.
		int tempmeshcountint = 5;

	if (uispName != null) {
		// A sprite is replaced only when none is set or its data file name differs from the
		// requested name; a cached name is reused instead of built again, so each name maps to at
		// most one sprite.
		if (uisp == null) {
			if(initui){
				uispactionFrameIndex = olduispactionFrameIndex = 0 ;
			}
			if (!allUisp.ContainsKey(uispName)) {
				uisp = new YXGameUISprite(uispName, trans, rootFolderName, tempmeshcountint);
				allUisp.Add(uispName, uisp);
			} else {
				uisp = allUisp[uispName];
			}
		} else {
			if (!uisp.yxd.dataFileName .Equals(uispName)) {
				if(initui){
					uispactionFrameIndex = olduispactionFrameIndex = 0 ;
				}
				if (!allUisp.ContainsKey(uispName)) {
					uisp = new YXGameUISprite(uispName, trans, rootFolderName, tempmeshcountint);
					allUisp.Add(uispName, uisp);
				} else {
					uisp = allUisp[uispName];
				}
			}
		}
	}
	if (uispresName != null) {
		if (uispres == null) {
			if (!allUispres.ContainsKey(uispresName)) {
				uispres = new YXGameUISprite(uispresName, trans, rootFolderName, tempmeshcountint);
				allUispres.Add(uispresName, uispres);
			} else {
				uispres = allUispres[uispresName];
			}
			// Resource frames are cleared only when the resource sprite actually changes and
			// initui is true.
			if(initui){
				clearFrame();
			}
		} else {
			if (uispres.yxd.dataFileName != uispresName) {
				if (!allUispres.ContainsKey(uispresName)) {
					uispres = new YXGameUISprite(uispresName, trans, rootFolderName, tempmeshcountint);
					allUispres.Add(uispresName, uispres);
				} else {
					uispres = allUispres[uispresName];
				}
				if(initui){
					clearFrame();
				}
			}
		}
	}
		}
/// <summary>
/// Callback for paintCanvas.CaptureScreenToImage; the stored image is what paintBeforeScreenImage
/// draws.
/// </summary>
private void captureImageBack(System.Object screenImage1,System.Object obj){
		screenImage = (Image)screenImage1;
	}
	public void setUispFrameTo(string selectIndexName ,bool trans =true ,bool showBeforeScreenImage= false,bool useFirstFreeRectToCollides =false){
		// A name the frame table does not know returns -1 and leaves all state unchanged.
		int selectIndex = uisp.yxd.getFrameIndex(selectIndexName);
		if(selectIndex!=-1){
			setUispFrameTo(selectIndex,trans ,showBeforeScreenImage,useFirstFreeRectToCollides);
		}
	}
	public void setUispFrameTo(int selectIndex,bool trans =true ,bool showBeforeScreenImage= false,bool useFirstFreeRectToCollides =false){
		// A capture starts only when the frame really changes, and the previous capture is
		// disposed first, so paintBeforeScreenImage draws nothing until the callback delivers the
		// new image.
		if (showBeforeScreenImage) {
			if(uispactionFrameIndex!=selectIndex){
				if(screenImage!=null){
					screenImage.dispose();
					screenImage =null;
				}
				paintCanvas.CaptureScreenToImage(new paintCanvas.CaptureScreenToImageBack(captureImageBack),null);
			}
			showScreenImage = true;
		} else {
			showScreenImage = false;
		}
		this.olduispactionFrameIndex = uispactionFrameIndex;
		this.uispactionFrameIndex = selectIndex;
		selectFrames=null;

		if(trans&&selectIndex!=-1){
			YXGameUISprite.transPos(uisp,selectIndex,false,useFirstFreeRectToCollides);
		}
		

	}
	/// <summary>
	/// The first entry becomes the current frame, and paint draws every entry with a non-negative
	/// index. Without pos, each frame gets the same default position that drawPos uses.
	/// </summary>
	public void setUispFrameTo(int[] selectIndex,bool trans =true ,float[][] pos=null,bool useFirstFreeRectToCollides =false){
		showScreenImage = false;
		this.olduispactionFrameIndex = uispactionFrameIndex;
		this.uispactionFrameIndex = selectIndex[0];
		selectFrames=selectIndex;
		if(selectFrames!=null){
			selectFramesPos =pos;
			if(selectFramesPos==null){
				selectFramesPos = new float[selectFrames.Length][] ;
				for(int i=0;i<selectFrames.Length;i++){
					selectFramesPos[i] = new float[]{yxpublic.pwidth2(false) ,yxpublic.pheight(false)} ;
				}
			}
		}
		if(trans&&selectIndex!=null){
			for(int i=0;i<selectIndex.Length;i++){
				YXGameUISprite.transPos(uisp,selectIndex[i],true,useFirstFreeRectToCollides);
			}
		}
	}
	/// <summary>
	/// Scales a rectangle {x, y, width, height} around the sprite origin by the mesh zoom rate.
	/// Example: sprite x 100, pos x 140 and zoom 1.5 give 100 + 40 * 1.5 = 160, and width 20
	/// becomes 30.
	/// </summary>
	public static void normalUiPos (BrewGameSprite uisp,float[]  pos) {
		Vector2 zoomRate = ((YXMeshArray)uisp.yxd.yxmesharray).getZoomRate() ;
		pos[0] = uisp.getX() + (pos[0] - uisp.getX()) * zoomRate.x;
		pos[1] = uisp.getY() + (pos[1] - uisp.getY()) * zoomRate.y;
		pos[2] = pos[2] * zoomRate.x;
		pos[3] = pos[3] * zoomRate.y;
	}
	/// <summary>
	/// Same scaling for integer rectangles; each result is truncated by the int cast, e.g. 160.6
	/// becomes 160.
	/// </summary>
	public static void normalUiPos (BrewGameSprite uisp,int[]  pos) {
		Vector2 zoomRate = ((YXMeshArray)uisp.yxd.yxmesharray).getZoomRate() ;
		pos[0] = (int) (uisp.getX() + (pos[0] - uisp.getX()) * zoomRate.x);
		pos[1] = (int) (uisp.getY() + (pos[1] - uisp.getY()) * zoomRate.y);
		pos[2] = (int) (pos[2] * zoomRate.x);
		pos[3] = (int) (pos[3] * zoomRate.y);
	}
	/**根据指定的ui和帧，获取序号的ui范围。*/
	public bool getFrameRect(YXSpriteExtendAttribute indexAttribute, bool normal1=false, float[] uipos2=null) {
		int selectFrame = indexAttribute.frameIndex;
		int cutIndex = indexAttribute.cutIndex;
		if (uisp == null) {
			return false;
		}
		if (uipos2 == null) {
			uipos2 = uipos;
		}
		if (selectFrame == -1) {
			selectFrame = uispactionFrameIndex;
		}
		if (normal1) {
			if(indexAttribute.itemLocalPos!=null){
				// Copies uipos2.Length values, so itemLocalPos must hold at least as many values
				// as the buffer (four for uipos).
				YXSystem.arraycopy(indexAttribute.itemLocalPos, 0, uipos2, 0, uipos2.Length);
				normalUiPos (uisp,uipos2);
				return true;
			}else if (uisp.getFrameFreeRect( uipos2, cutIndex, selectFrame)) {
				normalUiPos(uisp, uipos2);
				return true;
			}
		} else {
			float[] tem = null ;
			if(indexAttribute.itemLocalPos!=null){
				tem = (float[])indexAttribute.itemLocalPos.Clone();
			}else{
				tem =this.uisp.getFrameFreeRectCopy(cutIndex, selectFrame);
			}
			if (tem != null) {
				YXSystem.arraycopy(tem, 0, uipos2, 0, uipos2.Length);
				return true;
			}
		}
		return false;
	}
	/**根据指定的ui和帧，获取序号的ui范围。*/
	public bool getFrameRect(int index, bool normal1=false,int actionIndex=-1, float[] uipos2=null) {
		if (uisp == null) {
			return false;
		}
		if (uipos2 == null) {
			uipos2 = uipos;
		}
		if (actionIndex == -1) {
			actionIndex = uispactionFrameIndex;
		}
		if (normal1) {
			if (uisp.getFrameFreeRect( uipos2, index, actionIndex)) {
				GameUi.normalUiPos(uisp, uipos2);
				return true;
			}
		} else {
			float[] tem =this.uisp.getFrameFreeRectCopy(index, actionIndex);
			if (tem != null) {
				YXSystem.arraycopy(tem, 0, uipos2, 0, uipos2.Length);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Same lookup by cut name; a null name returns false without touching the buffer.
	/// </summary>
	public bool getFrameRect(String indexName, bool normal1=false,int actionIndex=-1, float[] uipos2=null) {
		if (uisp == null||indexName==null) {
			return false;
		}
		if (uipos2 == null) {
			uipos2 = uipos;
		}
		if (actionIndex == -1) {
			actionIndex = uispactionFrameIndex;
		}
		if (normal1) {
			if (uisp.getFrameFreeRect( uipos2, indexName, actionIndex)) {
				normalUiPos(uisp, uipos2);
				return true;
			}
		} else {
			float[] tem =this.uisp.getFrameFreeRectCopy(indexName, actionIndex);
			if (tem != null) {
				YXSystem.arraycopy(tem, 0, uipos2, 0, uipos2.Length);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Draws only when the last single-frame setUispFrameTo asked for the background and a captured
	/// image has already arrived.
	/// </summary>
	public bool paintBeforeScreenImage(YXGraphics g){
		if(!showScreenImage){
			return false;
		}
		if(screenImage!=null){
			g.drawImage(screenImage, 0, 0,0,true,false,999,true);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Whichever current sprite is passed, every cached sprite of that kind is drawn with the same
	/// frame and position; a sprite that is neither current one draws nothing.
	/// </summary>
	public void drawUIFame(YXGameUISprite ui, YXGraphics camera, int selectFrame, float x, float y,  int transform, float z=0, bool drawNow=false, bool onlyChange=true, bool clearMesh=false, bool updataLast=false, int selectAction=-1, int selectActionFame=-1, bool createObject=false, string objectsName=null){
		if(ui==uisp){
				foreach(KeyValuePair<string, YXGameUISprite> kvp in allUisp){
					YXGameUISprite ui1 = kvp.Value;
					ui1.drawFrame(camera, selectFrame, x, y, transform, new Vector3(), z, drawNow, onlyChange, clearMesh, updataLast, selectAction, selectActionFame, createObject, objectsName, 0);
				}
		}else if(ui==uispres){
				foreach(KeyValuePair<string, YXGameUISprite> kvp in allUispres){
					YXGameUISprite ui1 = kvp.Value;
					ui1.drawFrame(camera, selectFrame, x, y, transform, new Vector3(), z, drawNow, onlyChange, clearMesh, updataLast, selectAction, selectActionFame, createObject, objectsName, 0);
				}
		}
	}
	public void paint(YXGraphics g) {
		if (YXCanvas.isRun(SceneDataUI.drawNow?1:0)) {
			if(selectFrames!=null){
				for(int i=0 ;i<selectFrames.Length;i++){
					// Negative entries are skipped, so a slot can be hidden by setting it to -1.
					if(selectFrames[i]>=0){
						drawUIFame(uisp, g,selectFrames[i], selectFramesPos[i][0], selectFramesPos[i][1], 0,-9,false,true,false,false,-1,-1,false,null);
					}
				}
			}else if(uispactionFrameIndex>=0){
				drawUIFame(uisp, g,uispactionFrameIndex, drawPos[0][0], drawPos[0][1], 0,-9,false,true,false,false,-1,-1,false,null);
			}
		}
	}

	/** 清除指定层的ui
	 * 清除指定帧的ui*/
	public void clearFrame (int index=-1,bool clearMesh=false,bool allUI=false) {
		if(allUI){
			YXGameUISprite tempUspres = uispres ;
			foreach(KeyValuePair<string, YXGameUISprite> kvp in allUispres){
				YXGameUISprite ui1 = kvp.Value;
				uispres = ui1 ;
				clearFrame(index,clearMesh,false);
			}
			uispres = tempUspres;
		}else{
			if (index == -1) {
				uispres.clearFrame(0,true,clearMesh);
				uispres.clearFrame(1,true,clearMesh);
				uispres.clearFrame(2,true,clearMesh);
			} else {
				uispres.clearFrame(index,true,clearMesh);
			}
		}
	}
	public void drawFrame (YXGraphics g,int selectFrame, int offx=0,int offy=0) {
		uisp.drawFrame(g, selectFrame, drawPos[0][0]+offx, drawPos[0][1]+offy, 0, new Vector3(), -9, false, true, false, false, -1, -1, false, null, 0);
	}
	public void drawImmediately (YXGraphics g,int selectFrame, Vector3 addAngles, int offx=0,int offy=0, bool clearMesh=false, float z=-9, bool createObject=false) {
		// Resource frame n is placed at drawPos[n + 1], so selectFrame must be 0 to 2.
		uispres.drawFrame(g, selectFrame, drawPos[1+selectFrame][0]+offx, drawPos[1+selectFrame][1]+offy, 0, addAngles, z, false, true, clearMesh, createObject, -1, -1, createObject, null);
	}
	/** 
	 * 绘制资源0/结束动作*/
	public void paintStart (YXGraphics g) {
		if (YXCanvas.isRun(SceneDataUI.drawNow?1:0)) {
			// After frame 0 is drawn, frames 0 to 2 of every cached resource sprite are cleared,
			// keeping their meshes.
			drawUIFame(uispres, g, 0, drawPos[1][0], drawPos[1][1],0,-9,SceneDataUI.drawNow);
			clearFrame(-1,false,true);
		}
	}

	/**绘制资源2/死亡或过关动作*/
	public void paintCenter (YXGraphics g) {
		if (YXCanvas.isRun(SceneDataUI.drawNow?1:0)) {
			drawUIFame(uispres, g, 1, drawPos[2][0], drawPos[2][1],0,-9,SceneDataUI.drawNow);
		}
	}

	/**绘制资源3/血量与分数部分的动作*/
	public void paintEnd (YXGraphics g) {
		if (YXCanvas.isRun(SceneDataUI.drawNow?1:0)) {
			drawUIFame(uispres, g, 2, drawPos[3][0], drawPos[3][1],0,-9,SceneDataUI.drawNow);
		}
	}
	/// <summary>
	/// Picks the drawPos entry (0 to 3) or, with setSelectFramesPos, the selectFramesPos entry;
	/// nothing happens when the chosen array is null.
	/// </summary>
	public void setPos(int layerIndex, float x, float y,bool setSelectFramesPos=false){
		if(setSelectFramesPos){
			if(selectFramesPos!=null){
				selectFramesPos[layerIndex][0] = x;
				selectFramesPos[layerIndex][1] = y;
			}
		}else{
			if(drawPos!=null){
				drawPos[layerIndex][0] = x;
				drawPos[layerIndex][1] = y;
			}
		}
	}
	/// <summary>
	/// Returns the stored array itself, so writing to it moves the layer; returns null when the
	/// chosen array does not exist.
	/// </summary>
	public float[] getPos(int layerIndex,bool setSelectFramesPos=false){
		if(setSelectFramesPos){
			if(selectFramesPos!=null){
				return selectFramesPos[layerIndex];
			}
		}else{
			if(drawPos!=null){
				return drawPos[layerIndex];
			}
		}
		return null;
	}
	/**
	 * 后添加的，可以修改已经存在的图片的大小，替换掉存在的图层。
	 * frameIndex 帧
	 * frameCutName 图层名
	 * referencePosName 参考名，不同分辨率下参考的位置。
	 */
	public void modifyFrame(int frameIndex, string frameCutName, string referencePosName=null, int type=0,bool resetMesh=true){
		// Does nothing for a null cut name or a cut missing from the frame. With referencePosName,
		// the rectangle of that cut in the same frame is passed to fillBack as a reference.
		if(frameCutName==null){
			return;
		}
		int frameRectIndex = uisp.getFrameRectIndex(frameCutName , frameIndex );
		if (frameRectIndex== -1) {
			return ;
		}
		float[] frameFreeRect=null;
		if(referencePosName!=null){
			frameFreeRect = uisp.getFrameFreeRectCopy(referencePosName , frameIndex  );
		}
		uisp.yxd.fillBack(frameIndex, frameRectIndex , resetMesh , type, frameFreeRect );
	}
	/** UI的z坐标*/
	public void setZPos (ref float z, int cutIndex) {
	}
}
