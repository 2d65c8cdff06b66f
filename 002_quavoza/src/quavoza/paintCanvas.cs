/*
 * Drives the game's frame loop and its loading state machine on top of YXCanvas, and also offers
 * static helpers that find the Unity UI canvases and cameras, capture the screen and turn touches
 * into world points. Each paint call runs loadGame, which switches on type (written through
 * setType) and on the step counter loadIndex[0]. When loadGame returns true the frame belongs to
 * loading; only when it returns false do runGame and paintGame run the menu and scene. The
 * transition states wait on yeff's isChangeIng and isLoadOver before moving on, and
 * pcType_LoadSceneIng advances loadIndex[0] by one step per frame until 100, then sets it to -1.
 * Scene run, update and paint happen only while loadIndex[0] is -1, menu.state is 2 and a Scene
 * exists. init0 must run first: it sets pcanvas, the first type and loadIndex, then creates the
 * Menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using yxprotobuf;
namespace quavoza
{
    public class paintCanvas : YXCanvas
    {

        /// <summary>
        /// 预加载
        /// </summary>
        public const int pcType_setMusic = -2;//声音设置
        public const int pcType_readyInGame = -1;
        public const int pcType_loadOver = 0;
        public const int pcType_MenuToScene = 1;//主菜单进入二级菜单场景
        public const int pcType_SceneToMenu = 2;//返回主菜单
        public const int pcType_changScene = 3;//场景切换
        public const int pcType_startActionToMenu = 4;//开场动画过度到角色列表界面
        public const int pcType_startActionToMenuNoClear = 5;//开场动画过度到角色选择界面，渐隐，不闪白光
        public const int pcType_LoadIng = 6;//渐隐，加载，进入游戏
        public const int pcType_LoadSceneIng = 7;//特殊用途的进入场景
        public const int pcType_changScene2 = 8;//瞬切场景
        public const int pcType_skipMainMenu = 9;//直接跳过进入游戏
        public const bool paintCanvas_MAINACTION_ALIGN_ = false;
        public const bool paintCanvas_GAME_HAVE_BIGMAP = true;
        public const int paintCanvas_GAME_TYPE_BIGMAP = 0;
        public const int paintCanvas_GAME_TYPE_ATTACKSCENE = 1;

        /// <summary>
        /// When set, getMouseDownPosition checks a detected press against this rect through
        /// MathC.pointAndRectisCollide, using a y that is measured from the top of the screen, and
        /// reports 2 when the press falls outside.
        /// </summary>
        public static float[] pointScreenRect;
        /// <summary>
        /// Written only by getMouseMovePosition and getMouseDownPosition on a matching single-touch
        /// event, so it keeps the last such touch until the next one.
        /// </summary>
        public static Vector2 downPos;//>当前触摸位置<//
        /// <summary>
        /// Cache filled by getCanvasRoot from the root of canvas 0.
        /// </summary>
        public static Transform unityCanvasRoot;
        /// <summary>
        /// Cache filled on first use by getDefaultCamera.
        /// </summary>
        public static Camera defaultCamera;
        /// <summary>
        /// Lazily filled by getCanvas or getCanvasTransform for index 0; the fallback search can
        /// return any Canvas in the scene.
        /// </summary>
        public static Canvas unityCanvas;
        /// <summary>
        /// Same lazy lookup for index 1; if "NewUI2/Canvas" is absent, the fallback may give the
        /// same Canvas object as unityCanvas.
        /// </summary>
        public static Canvas unityCanvas2;

        /// <summary>
        /// 游戏UI
        /// </summary>
        public static paintCanvas pcanvas;//主类
        /// <summary>
        /// Invoked by exitGameKey when Escape is pressed or a forced quit is asked; its return
        /// value does not change what happens next.
        /// </summary>
        public HomeKey homeKey;//home建回调
        /// <summary>
        /// Called at the end of paint, after everything else has been drawn, and only on frames
        /// where loadGame returned false.
        /// </summary>
        public ShowLoadString showLoadString;//show加载进度回调
        /// <summary>
        /// 1x1 image created on first use by drawLoadStr and used to fill the loading background;
        /// released in dispose.
        /// </summary>
        private Image backLoadImage;
        /// <summary>
        /// Called on every frame that type is pcType_loadOver while yeff.isLoadOver(true) holds, so
        /// it can run on many frames, not once.
        /// </summary>
        public SwitchScreen yeffLoadOver;
        public AndroidTools adt;//安卓工具类
        public saveData sda;
        public Menu menu;
        public Scene scene;
        /// <summary>
        /// Current state of loadGame; written only through setType.
        /// </summary>
        public int type;
        /// <summary>
        /// init0 sets 9999; in step 0 of pcType_LoadSceneIng the values -3, -4 and -5 choose
        /// menu.autoLoad, and the field is then reset to 9999.
        /// </summary>
        public int loadType;//动画类型
        /// <summary>
        /// Pending scene type from setSceneType; it becomes curSceneType when MenuToScene
        /// completes, on each pcType_LoadSceneIng frame, or in changeScene.
        /// </summary>
        sbyte newSceneType;//场景类型
        /// <summary>
        /// Committed scene type returned by getSceneType.
        /// </summary>
        sbyte curSceneType;
        /// <summary>
        /// Single-element array; init0 writes -1 into its slot.
        /// </summary>
        public long[] waitConnectTime = new long[1];//网路连接等待时间
        /// <summary>
        /// Single-element array holding the load step; -1 means no load is running, 0 to 2 are
        /// fixed steps, 3 to 99 are scene.init steps and 100 starts the final transition. Because
        /// it is an array, scene.init receives the same storage and can move the step itself.
        /// </summary>
        public int[] loadIndex = new int[1];// 用于标记信息：
        /// <summary>
        /// Result of loadGame for the latest paint call.
        /// </summary>
        public bool isLoading;
        /// <summary>
        /// Read by drawConnectIng: 1 shows the connecting overlay, 3 shows the failure text and
        /// turns into 4, and 4 keeps the failure text until the coroutine sets 0 after one second.
        /// </summary>
        public int connectIng;
        /// <summary>
        /// Used by only one capture: CaptureScreenToImage_2 sets it back to null after each
        /// capture, so it must be set again before every clipped capture.
        /// </summary>
        public static float[] clipRect;//上，下左，右
        /// <summary>
        /// Created by whichever drawClip overload runs first and then shared by both, so that first
        /// call decides the last argument passed to createColorImage (4 or 6).
        /// </summary>
        private Image colorBackImage;//引擎用的渐隐材质
        /// <summary>
        /// Found once in init0 with FindObjectOfType.
        /// </summary>
        public yxscenegameobjects defaultObject;
        /// <summary>
        /// 0 means no prompt, 1 means sendPrompt asked for one, and 2 means drawPrompt is showing
        /// it; endDrawPrompt returns it to 0 after one second.
        /// </summary>
        public int showPrompt;
        public paintCanvas()
        {
        }
        /// <summary>
        /// Copied onto g.camera2d.orthographicSize on every loadGame call while type is
        /// pcType_changScene2.
        /// </summary>
        public static float orthographicSize = 1f;

        /// <summary>
        /// Uses type 0, the path that writes a screenshot file and loads it back.
        /// </summary>
        public static void CaptureScreenToImage(CaptureScreenToImageBack captureScreenToImageBack, object obj)
        {
            CaptureScreenToImage(captureScreenToImageBack, 0, obj);
        }
        /// <summary>
        /// 截图 
        /// </summary>
        /// <param name="captureScreenToImageBack"></param>
        public static void CaptureScreenToImage(CaptureScreenToImageBack captureScreenToImageBack, int type, object obj)
        {
            // Runs the capture as a coroutine on canvas, so this method returns before any image
            // exists; the caller gets the result only through the callback.
            canvas.StartCoroutine(CaptureScreenToImage_2(captureScreenToImageBack, type, obj));
        }
        private static IEnumerator CaptureScreenToImage_2(CaptureScreenToImageBack captureScreenToImageBack, int type, object obj)
        {
            // Waits for the end of the frame so the frame is fully rendered before it is read.
            yield return new WaitForEndOfFrame();
            Image img = null;
            if (type == 0)
            {
                string cfile = "capturescreenshot.png";
                string path = string.Empty;
                // The flag is set only for this file round trip and cleared right after
                // Image.createImage, so other image loads keep the normal path rules.
                yxpublic.onlyPersistentDataPathRoot = true;
                Application.CaptureScreenshot(cfile);
                path = "persistentDataPath/" + cfile;
                // The screenshot file is written asynchronously, so reading it at once could find
                // no file; the half-second wait gives the write time to finish.
                yield return new WaitForSeconds(0.5f);//这里是为了确保截屏截成功的要延迟截图的时间
                img = Image.createImage(path, true);
                yxpublic.onlyPersistentDataPathRoot = false;
            }
            else
            {
                // With no clipRect all four rect values passed are zero; otherwise clipRect's four
                // values go in the order they are stored.
                if (clipRect == null)
                {
                    img = Image.getScreenImage(true, 0f, 0f, 0f, 0f);
                }
                else
                {
                    img = Image.getScreenImage(true, clipRect[0], clipRect[1], clipRect[2], clipRect[3]);
                }
            }

            // obj is passed back unchanged, so the caller can match a result to its own request.
            captureScreenToImageBack(img, obj);

            clipRect = null;
        }
        /// <summary>
        /// Whatever is pressed, state ends as 1 and YXCanvas.openAutoPosFit runs at the end; the
        /// buttons only add their own effects before that, for example the second one clears
        /// autoGUIfitScreen and autoExtrudeMesh first.
        /// </summary>
        public override void drawSelect(YXGraphics g)
        {
            g.setColor(0, 255);
            g.fillRect(0, 0, yxpublic.pwidth(true), yxpublic.pheight(true),Vector3.zero,0,false,true,0.0f,true,false);
            g.setColor(0xff0000, 255);
            // The click result of this top button is not read.
            GUI.Button(new Rect(0, 0, yxpublic.pwidth(true), 80), mvs.getPublicChar(77));
            if (GUI.Button(new Rect(0, yxpublic.pheight(true) / 2 - 80, yxpublic.pwidth(true), 80),mvs.getPublicChar(75)))
            {
                state = 1;
                YXCanvas.openAutoPosFit();
            }
            else if (GUI.Button(new Rect(0, yxpublic.pheight(true) / 2, yxpublic.pwidth(true), 80),mvs.getPublicChar(76)))
            {
                yxpublic.autoGUIfitScreen = false;
                yxpublic.autoExtrudeMesh = false;
                state = 1;
            }
            state = 1;
            YXCanvas.openAutoPosFit();
        }
        /// <summary>
        /// Looks up and caches canvas 0 or 1, first by scene path and then by any Canvas in the
        /// scene; any other index returns null.
        /// </summary>
        public static Canvas getCanvas(int canvasIndex = 0)
        {
            Canvas canvas = null;
            switch (canvasIndex)
            {
                case 0:
                    if (unityCanvas == null)
                    {
                        GameObject go = GameObject.Find("NewUI/Canvas");
                        if (go != null)
                        {
                            unityCanvas = go.GetComponent<Canvas>();
                        }
                        if (unityCanvas == null)
                        {
                            unityCanvas = FindObjectOfType<Canvas>();
                        }
                    }
                    canvas = unityCanvas;
                    break;
                case 1:
                    if (unityCanvas2 == null)
                    {
                        GameObject go = GameObject.Find("NewUI2/Canvas");
                        if (go != null)
                        {
                            unityCanvas2 = go.GetComponent<Canvas>();
                        }
                        if (unityCanvas2 == null)
                        {
                            unityCanvas2 = FindObjectOfType<Canvas>();
                        }
                    }
                    canvas = unityCanvas2;
                    break;
            }
            return canvas;
        }

        /// <summary>
        /// Same lookup as getCanvas, but it reads .transform at once, so a Canvas must exist for
        /// index 0 or 1. A non-zero sonRoot selects the child "YXUI" + sonRoot, creating it if
        /// missing; for example, 2 yields "YXUI2".
        /// </summary>
        public static Transform getCanvasTransform(int canvasIndex = 0,int sonRoot = 0)
        {
            Transform canvasTransform = null;
            switch (canvasIndex)
            {
                case 0:
                    if (unityCanvas == null)
                    {
                        GameObject go = GameObject.Find("NewUI/Canvas");
                        if (go != null)
                        {
                            unityCanvas = go.GetComponent<Canvas>();
                        }
                        if (unityCanvas == null)
                        {
                            unityCanvas = FindObjectOfType<Canvas>();
                        }
                    }
                    canvasTransform = unityCanvas.transform;
                    break;
                case 1:
                    if (unityCanvas2 == null)
                    {
                        GameObject go = GameObject.Find("NewUI2/Canvas");
                        if (go != null)
                        {
                            unityCanvas2 = go.GetComponent<Canvas>();
                        }
                        if (unityCanvas2 == null)
                        {
                            unityCanvas2 = FindObjectOfType<Canvas>();
                        }
                    }
                    canvasTransform = unityCanvas2.transform;
                    break;
            }
            if (canvasTransform != null)
            {
                if (sonRoot != 0)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("YXUI");
                    sb.Append(sonRoot);
                    string sonRootName = sb.ToString();
                    Transform sonTran = canvasTransform.FindChild(sonRootName);
                    if (sonTran == null)
                    {
                        // Children made here keep whatever components createItem adds;
                        // createCanvasSonTransform strips them instead.
                        GameObject go2 = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.NULL);
                        go2.transform.parent = canvasTransform;
                        go2.name = sonRootName;
                        sonTran = go2.transform;
                    }
                    canvasTransform = sonTran;
                }
            }
            return canvasTransform;
        }
        /// <summary>
        /// Makes sure children YXUI1 to YXUI4 exist under canvas 0; only children created in this
        /// call lose their attribute, Image and CanvasRenderer components, and existing children
        /// are left as they are.
        /// </summary>
        public static void createCanvasSonTransform()
        {
            Transform ct = getCanvasTransform();
            for (int i = 1; i < 5; i++)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("YXUI");
                sb.Append(i);
                string sonRootName = sb.ToString();
                Transform sonTran = ct.FindChild(sonRootName);
                if (sonTran == null)
                {
                    GameObject go2 = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.NULL);
                    go2.transform.SetParent(ct);
                    go2.name = sonRootName;
                    sonTran = go2.transform;
                    YXNewUIExtendAttribute yxea = sonTran.GetComponent<YXNewUIExtendAttribute>();
                    if (yxea != null)
                    {
                        yxpublic.Destroy(yxea, false, 0);
                    }
                    // The Image is removed before the CanvasRenderer, because the UI Image
                    // component depends on having a CanvasRenderer.
                    UnityEngine.UI.Image image = sonTran.GetComponent<UnityEngine.UI.Image>();
                    if (image != null)
                    {
                        yxpublic.Destroy(image, false, 0);
                    }
                    CanvasRenderer cr = sonTran.GetComponent<CanvasRenderer>();
                    if (cr != null)
                    {
                        yxpublic.Destroy(cr, false, 0);
                    }
                }
            }
        }
        /// <summary>
        /// Caches the root transform of canvas 0; if no canvas is found it stays null and the
        /// lookup is tried again on the next call.
        /// </summary>
        public static Transform getCanvasRoot()
        {
            if (unityCanvasRoot == null)
            {
                if (getCanvas(0) != null)
                {
                    unityCanvasRoot = unityCanvas.transform.root;
                }
            }
            return unityCanvasRoot;
        }
        /// <summary>
        /// Order matters: pcanvas and the canvas cache are set first, then state starts at the
        /// sound-setting type with loadIndex[0] -1 and both scene types 0, and the Menu is created
        /// last through initGame.
        /// </summary>
        public override void init0()
        {
            YXInput.enabled = true;
            pcanvas = this;
            getCanvas(0);
            defaultObject = FindObjectOfType<yxscenegameobjects>();
            yxpublicClass.init();

            adt = new AndroidTools();

            //主菜单////////
            menu = null;
            scene = null;
            setType(-2);
            loadType = 9999;
            // Recreates the array if it is missing or empty, so the write to index 0 below cannot
            // go out of range.
            if (loadIndex == null || loadIndex.Length == 0)
            {
                loadIndex = new int[1];
            }
            loadIndex[0] = -1;
            sda = new saveData();
            waitConnectTime[0] = -1;
            setSceneType((sbyte)0, true);
            initGame();
        }
        public override void init1()
        {
        }

        public void initGame()
        {
            // The Menu gets this instance; loadGame later calls menu.init with 0, 1 or 2 as states
            // change.
            menu = new Menu(this);
            menu.init1(0);//主菜单类
        }

        public override void OnDestroy()
        {
            // quitAppIng is set before teardown; AndroidTools is released only after
            // base.OnDestroy.
            quitAppIng = true;
            dispose();
            base.OnDestroy();
            if (adt != null)
            {
                adt.dispose();
                adt = null;
            }
        }
        /// <summary>
        /// 游戏结束，切换//////////
        /// </summary>
        public void dispose()
        {
            // Clears pvs.quitapping, the flag that makes loadGame and paintGame return early and
            // runGame skip the menu.
            pvs.quitapping = false;
            // Each owned object is disposed and its field nulled, so a second dispose call skips
            // objects that were already released.
            if (menu != null)
            {
                menu.dispose();
                menu = null;
            }
            if (scene != null)
            {
                scene.dispose();
                scene = null;
            }
            if (sda != null)
            {
                sda.dispose();
                sda = null;
            }
            // Nulling the buffer makes runGame create a new render image the next time it runs.
            if (camer2dBufferImg != null)
            {
                camer2dBufferImg.dispose();
                camer2dBufferImg = null;
            }
            if (colorBackImage != null)
            {
                colorBackImage.dispose();
                colorBackImage = null;
            }
            if (backLoadImage != null)
            {
                backLoadImage.dispose();
                backLoadImage = null;
            }
            YXLabel.clear();
            YXGraphics.endClipCamera();
            Image.clearImagePackerDictionary();
            YXbaseUIInterFace.removeFrameObjects(null);
        }
        /// <summary>
        /// 播放按钮声音
        /// </summary>
        public override void playButtonSound()
        {
        }

        public void loadMusic(bool open, bool setVolume)
        {
            if (open)
            {
                if (menu.state == 1)
                {
                }
                else
                {
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Returns true when loading owns the frame, so paint skips runGame and paintGame.
        /// pcType_loadOver, MenuToScene, SceneToMenu, changScene, changScene2, LoadIng and any
        /// unlisted type return false, so the game keeps running during those states.
        /// </summary>
        public bool loadGame(YXGraphics g)
        {
            if (pvs.quitapping)
            { //在退出过程中//
                return false;
            }
            switch (type)
            {
                /// <summary>
                /// 预处理界面///
                /// </summary>
                case pcType_setMusic://声音设置
                    // When sound can't be used, the choice screen is skipped and the state moves
                    // on at once.
                    if (pvs.canuseSound)
                    {
                        g.setColor(0, 255);
                        g.fillRect(0, 0, yxpublic.pwidth(false), yxpublic.pheight(false),Vector3.zero,0,false,true,0.0f,true,false);
                        g.setColor(0xffffff, 255);
                        g.drawString(mvs.getPublicChar(70), yxpublic.pwidth2(false), yxpublic.pheight2(false), YXGraphics.HCENTER | YXGraphics.BOTTOM);
                        g.drawString(mvs.getPublicChar(71), 0, yxpublic.pheight(false), YXGraphics.LEFT | YXGraphics.BOTTOM);
                        g.drawString(mvs.getPublicChar(72), yxpublic.pwidth(false), yxpublic.pheight(false),YXGraphics.RIGHT | YXGraphics.BOTTOM);
                        // Registers 40x40 hit areas 15 and 16 at the bottom-left and bottom-right
                        // corners, under the two option strings; getKeyState(14) also counts as
                        // choosing "on".
                        pointerPressed(15, 0, yxpublic.pheight(false),40, 40, YXGraphics.LEFT | YXGraphics.BOTTOM, true);
                        pointerPressed(16, yxpublic.pwidth(false), yxpublic.pheight(false), 40, 40, YXGraphics.RIGHT | YXGraphics.BOTTOM, true);

                        if (getKeyState(15) || getKeyState(14))
                        {//点击开启
                            pvs.soundOpening = true;
                            setType(pcType_readyInGame);
                            // Clears the key state so the press does not carry over into the next
                            // state.
                            ReleaseKey();
                        }
                        else if (getKeyState(16))
                        {//点击关闭
                            pvs.soundOpening = false;
                            setType(pcType_readyInGame);
                            ReleaseKey();
                        }
                    }
                    else
                    {
                        setType(pcType_readyInGame);
                    }
                    return true;//处理声音问题
                case pcType_readyInGame://看是否需要出开场动画
                    // menu.init gets 0 when pvs.useStartAction is set and 1 otherwise; a saved
                    // record moves the menu selection to 1.
                    menu.init((pvs.useStartAction ? 0 : 1), true);
                    menu.createStartAction(false,false);
                    if (saveData.havaRecord())
                    {
                        menu.menuSelectIndex = 1;
                    }
                    yeff.setState(1, false, 1000);//对准主菜单//
                    loadMusic(true, true);
                    if (yxpublic.skipMainMenu)
                    {
                        setType(pcType_skipMainMenu);
                    }
                    else
                    {
                        setType(pcType_loadOver);
                    }
                    return true;
                // Returns false, so menu and scene run and paint while this state lasts.
                case pcType_loadOver:
                    if (yeff != null && yeff.isLoadOver(true))
                    {
                        if (yeffLoadOver != null)
                        {
                            yeffLoadOver();
                        }
                    }
                    break;
                // menu.enterGame(true) is called on every frame yeff.isLoadOver(false) holds; this
                // case does not change type itself.
                case pcType_skipMainMenu:
                    if (yeff.isLoadOver(false))
                    {
                        menu.enterGame(true);
                    }
                    return true;
                /// <summary>
                /// yx内置渐隐，新建二级菜单场景,从开场动画渐隐取角色列表界面
                /// </summary>
                case pcType_startActionToMenu:
                    // Once yeff reports done, the menu is rebuilt at level 1 and a new yeff
                    // transition is started with setState(0, true, 1000).
                    if (yeff.isLoadOver(false))
                    {
                        menu.init(1, true);
                        setType(pcType_loadOver);
                        yeff.setState(0, true, 1000);
                    }
                    return true;
                /// <summary>
                /// 渐隐，新建二级菜单场景,从开场动画渐隐取角色选择界面
                /// </summary>
                case pcType_startActionToMenuNoClear:
                    // Same as the case above, except menu.init gets false and yeff is ended with
                    // setToOver instead of starting a new transition.
                    if (yeff.isLoadOver(false))
                    {
                        menu.init(1, false);
                        setType(pcType_loadOver);
                        yeff.setToOver();
                    }
                    return true;
                /// <summary>
                /// 主菜单进入二级菜单/////
                /// </summary>
                case pcType_MenuToScene://主菜单进入二级菜单，卸载主菜单，加载二级菜单
                    // Two phases: while yeff is not changing, a transition is started; once
                    // yeff.isLoadOver(true) holds, the scene type is committed, menu level 2 is
                    // built and loading begins at step 1, which skips the loadType autoLoad step.
                    if (!yeff.isChangeIng())
                    {
                        set2dCameraPos(0, 0, true);
                        loadMusic(false, false);
                        yeff.setState(0, true, 1000);
                    }
                    else
                    {
                        if (yeff.isLoadOver(true))
                        {
                            curSceneType = newSceneType;
                            set2dCameraPos(0, 0, true);
                            menu.init(2, true);
                            setType(pcType_LoadSceneIng);
                            loadIndex[0] = 1;//设置加载进度////
                        }
                    }
                    break;
                case pcType_SceneToMenu://取消音乐，设置场景//返回到主菜单,有界面跳转，就是渐隐
                    // Same two phases: when the transition finishes, menu level 1 is rebuilt, the
                    // scene is disposed, memory is collected, the camera is reset and state
                    // returns to pcType_loadOver.
                    if (!yeff.isChangeIng())
                    {
                        loadMusic(false, false);
                        yeff.setState(0, false, 1000);
                    }
                    else
                    {
                        if (yeff.isLoadOver(true))
                        {
                            menu.init(1, true);//关闭，刷新列表
                            menu.createStartAction(true, false);
                            if (scene != null)
                            {
                                scene.dispose();
                                scene = null;
                            }
                            yeff.setState(1, true, 1000);
                            loadMusic(true, false);
                            setType(pcType_loadOver);
                            YXSystem.gc();
                            set2dCameraPos(0, 0, true);
                        }
                    }
                    break;
                /// <summary>
                /// yx内置渐隐，场景切换
                /// </summary>
                case pcType_changScene:
                    // When the transition finishes, changeScene restarts loading at step 2 and
                    // yeff is ended with setToOver.
                    if (!yeff.isChangeIng())
                    {
                        loadMusic(false, false);
                        yeff.setState(0, false, 1000);
                    }
                    else
                    {
                        if (yeff.isLoadOver(true))
                        {
                            changeScene();
                            yeff.setToOver();
                        }
                    }
                    break;
                //////不渐隐，即时显示
                case pcType_changScene2:
                    // No waiting: the camera size is applied and changeScene runs in the same
                    // call.
                    g.camera2d.orthographicSize = orthographicSize;
                    changeScene();
                    break;
                // When the transition finishes, loading starts at step 0, so the loadType autoLoad
                // step runs.
                case pcType_LoadIng:
                    if (!yeff.isChangeIng())
                    {
                        loadMusic(false, false);
                        yeff.setState(0, false, 1000);
                    }
                    else
                    {
                        if (yeff.isLoadOver(true))
                        {
                            setType(pcType_LoadSceneIng);//进入场景
                            loadIndex[0] = 0;
                        }
                    }
                    break;
                // Runs one step per frame and returns true, so the game is not run or painted. For
                // example, after LoadIng: 0 runs autoLoad, 1 runs menu.init(2), 2 creates the
                // Scene, 3 and up go to initScene until 100, then 100 starts the closing
                // transition and sets -1.
                case pcType_LoadSceneIng:
                    curSceneType = newSceneType;
                    switch (loadIndex[0])
                    {
                        case 0://加载目标壳
                            switch (loadType)
                            {
                                case -3:
                                    menu.autoLoad(-3);
                                    break;
                                case -4:
                                    menu.autoLoad(-4);
                                    break;
                                case -5:
                                    menu.autoLoad(-5);
                                    break;
                            }
                            loadType = 9999;
                            loadIndex[0] += 1;
                            break;
                        case 1://创建二级菜单，初始化背景
                            menu.init(2, true);
                            loadIndex[0] += 1;
                            break;
                        case 2://加载场景
                            // A Scene is created only when the menu is at level 2 and none exists;
                            // the step moves on either way.
                            if (menu.state == 2 && scene == null)
                            {
                                scene = new Scene(this);
                            }
                            loadIndex[0] += 1;
                            break;
                        // Reached when initScene clamps the step to 100; loading ends here, and
                        // setting -1 lets the scene run and paint.
                        case 100://渐隐进入
                            loadMusic(true, false);
                            yeff.setState(1, true, 1000);
                            setType(pcType_loadOver);
                            loadIndex[0] = -1;
                            break;
                        default:
                            initScene();
                            break;
                    }
                    // loadGame passes 0 as the index, but that value is shown only when
                    // loadIndex[0] is -1.
                    drawLoadStr(g, null, 0);
                    return true;
            }
            return false;
        }
        void initScene()
        {
            // scene.init gets the shared array and a sub-step counted from 0; loadIndex[0] 3 gives
            // sub-step 0. A result of 0 jumps 10 steps, 1 moves one step, and 2 leaves the step as
            // it is, so the same sub-step runs again next frame unless scene.init moved it.
            int val = scene.init(loadIndex, loadIndex[0] - 3);
            switch (val)
            {
                case 0://战斗
                    loadIndex[0] += 10;
                    break;
                case 1://未完成
                    loadIndex[0]++;
                    break;
                case 2://完成
                    break;
            }
            // Clamps overshoot, for example 95 + 10 = 105 becomes 100, so the next frame runs the
            // closing case 100.
            if (loadIndex[0] > 100)
            {
                loadIndex[0] = 100;
            }
        }
        /// <summary>
        /// 切换场景
        /// </summary>
        public void changeScene()
        {
            // Commits the pending scene type, drops the old Scene and restarts loading at step 2,
            // which skips autoLoad and menu.init(2) and goes straight to building the new Scene.
            curSceneType = newSceneType;
            if (scene != null)
            {
                scene.dispose();
                scene = null;
            }
            menu.changeSceneTo();
            setType(pcType_LoadSceneIng);
            loadIndex[0] = 2;
            YXSystem.gc();
            set2dCameraPos(0, 0, true);
        }
        public void paintGame(YXGraphics g)
        {
            if (pvs.quitapping)
            {
                return;
            }
            // The scene is drawn first and the menu after it, so the menu appears on top; the
            // scene is drawn only once loading is finished.
            if (loadIndex[0] == -1 && menu.state == 2 && scene != null)
            {
                //////最先绘制//////
                drawRenderSceneImg();
                scene.paint(g);
            }
            menu.paint(g);
        }
        public void FixedUpdate()
        {
            // Unlike run, LateUpdate and paintGame, this forwards whenever a Scene exists, even
            // while loading is in progress.
            if (scene != null)
            {
                scene.FixedUpdate();
            }
        }
        public void runGame()
        {
            // Creates the full-screen render image once and sets it as camera2dBuffer's target
            // texture; it is rebuilt after dispose nulls it.
            if (camer2dBufferImg == null)
            {
                camer2dBufferImg = Image.createImage(yxpublic.pwidth(false), yxpublic.pheight(false), true, 2);
                camer2dBufferImg.changeToRenderImage();
                camera2dBuffer.targetTexture = camer2dBufferImg.rtimg;
            }
            if (!pvs.quitapping)
            {
                menu.run();
                if (loadIndex[0] == -1 && menu.state == 2 && scene != null)
                {
                    scene.run();
                }
            }
        }
        /// <summary>
        /// Returns to the menu without waiting: type is set to SceneToMenu and then overwritten
        /// with pcType_loadOver in the same call, so the SceneToMenu case never runs from here.
        /// </summary>
        public void gotoMain()
        {
            setType(pcType_SceneToMenu);
            menu.init(1, true);
            if (scene != null)
            {
                scene.dispose();
                scene = null;
            }
            loadMusic(false, false);
            loadMusic(true, false);
            yeff.setState(1, true, 1000);
            setType(pcType_loadOver);
        }
        public void LateUpdate()
        {
            // Same gate as run and paintGame, with an added null check on menu.
            if (loadIndex[0] == -1 && menu != null && menu.state == 2 && scene != null)
            {
                scene.LateUpdate();
            }
            base.LateUpdate();
        }
        /// <summary>
        /// Does nothing unless YXInitGame.showInitLoadUI is set; it draws a full-screen background,
        /// the text (a default string when str is null) and a percentage under it.
        /// </summary>
        public void drawLoadStr(YXGraphics g, string str, int index)
        {
            if (!YXInitGame.showInitLoadUI)
            {
                return;
            }
            if (backLoadImage == null)
            {
                backLoadImage = Image.createImage(1, 1,false,0);
                Color color = new Color(0, 0, 0);
                backLoadImage.setARGB(color, 0, 0);
            }
            g.setFontSize(20);
            g.setColor(0, 255);
            g.fillRect(0, 0, yxpublic.pwidth(false), yxpublic.pheight(false),Vector3.zero,0,false,true,0.0f,true,false,backLoadImage);
            g.setColor(0xffffff, 255);
            g.drawString(str == null ? mvs.getPublicChar(73) : str, yxpublic.pwidth2(false), yxpublic.pheight2(false), YXGraphics.HCENTER | YXGraphics.BOTTOM);
            // During loading the step is shown capped at 99, so step 100 shows "99%"; when no load
            // is running, the index argument is shown instead.
            if (loadIndex[0] != -1)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append((loadIndex[0] > 99 ? 99 : loadIndex[0]));
                sb.Append("%");
                string info = sb.ToString();
                g.drawString(info, yxpublic.pwidth2(false), yxpublic.pheight2(false), YXGraphics.HCENTER | YXGraphics.TOP);
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(index);
                sb.Append("%");
                string info = sb.ToString();
                g.drawString(info, yxpublic.pwidth2(false), yxpublic.pheight2(false), YXGraphics.HCENTER | YXGraphics.TOP);
            }
        }
        public void setType(int typeIndex)
        {
            type = typeIndex;
        }

        /// <summary>
        /// When qiangzi is true the type takes effect at once; otherwise getSceneType keeps the old
        /// value until a loading path commits newSceneType.
        /// </summary>
        public void setSceneType(sbyte sceneType1, bool qiangzi)
        {
            newSceneType = sceneType1;
            if (qiangzi)
            {
                curSceneType = sceneType1;
            }
        }
        public sbyte getSceneType()
        {
            return curSceneType;
        }


        public override void paint(YXGraphics g)
        {
            g.setFontSize(20);
            g.setFontType(0);
            // loadGame draws with the static YXGraphics.g, while the rest of this method uses the
            // g it was given.
            isLoading = loadGame(YXGraphics.g);
            if (isLoading == false)
            {
                /////只有进入游戏，或者游戏内进入新场景时才能执行
                runGame();
                paintGame(g);
                drawPrompt(g);
            }
            // yeff advances and draws only on repaint events; isRunIndex is incremented on every
            // call.
            if(isEventType_Repaint())
            {
                yeff.run();

                if (YXInitGame.showInitLoadUI)
                {
                    yeff.paint(g);
                }
                else
                {
                    // With the load UI hidden, yeff is not painted, but its quiting counter is
                    // still reset to -1 once MathC.updataTime reports true for a period of 100.
                    if (yeff.quiting[0] != -1)
                    {
                        if (MathC.updataTime(yeff.quiting, 100))
                        {
                            yeff.quiting[0] = -1;
                        }
                    }
                }
            }
            isRunIndex++;
            //////加载进度条，放最后，在最顶层////
            if(!isLoading && showLoadString != null)
            {
                showLoadString(g);
            }
        }

        /// <summary>
        /// Draws one clip region through the shared colorBackImage, which is created on first use.
        /// </summary>
        public void drawClip(YXGraphics g,float[] clips,float clipAlpha,float otherAlpha,float z)
        {
            if(colorBackImage == null)
            {
                colorBackImage = Image.createColorImage(1, 1, 0xff000000, true, 4);
            }
            g.drawClipImage(colorBackImage,clips,true,clipAlpha,otherAlpha,0.1f,z,false);
        }

        /// <summary>
        /// Overload taking several clip regions, each with its own alpha.
        /// </summary>
        public void drawClip(YXGraphics g, float[][] clips, float[] clipAlpha, float otherAlpha, float z)
        {
            if (colorBackImage == null)
            {
                colorBackImage = Image.createColorImage(1, 1, 0xff000000, true, 6);
            }
            g.drawClipImage(colorBackImage, clips, true, clipAlpha, otherAlpha, 0.1f, z, false);
        }

        /// <summary>
        /// Labels from publicLabelIndex onward were not claimed this frame and are hidden; with 5
        /// labels and an index of 3, labels 3 and 4 are deactivated. The index then resets to 0 so
        /// the next frame starts claiming from the first label.
        /// </summary>
        public override void run()
        {
            base.run();
            //////最后删除未赋值的标签。///////
            for (int i = YXLabel.publicLabelIndex; i < YXLabel.publicLabel.Count; i++)
            {
                if (YXLabel.publicLabel[i] != null && YXLabel.publicLabel[i].label.active)
                {
                    YXLabel.publicLabel[i].label.SetActive(false);
                }
            }
            YXLabel.publicLabelIndex = 0;
            YXLabel.canShowLabel = false;
            if (loadIndex[0] == -1 && menu != null && menu.state == 2 && scene != null)
            {
                scene.Update();
            }
        }
        /// <summary>
        /// Moving from 3 to 4 starts the reset coroutine only once, while state 4 keeps the failure
        /// message on screen until newSetConnectIng sets 0.
        /// </summary>
        public void drawConnectIng(YXGraphics g)
        {
            if (connectIng == 1)
            {
                g.setColor(0, 204);
                g.fillRect(0, 0, yxpublic.pwidth(false), yxpublic.pheight(false),Vector3.zero,0,true,true);
                g.setColor(0xff0000, 255);
                g.drawString(new GUIContent("正在连接中...."), yxpublic.pwidth2(false), yxpublic.pheight2(false), YXGraphics.HCENTER | YXGraphics.VCENTER);
            }
            else if (connectIng == 3 || connectIng == 4)
            {
                g.setColor(0, 204);
                g.fillRect(0, 0, yxpublic.pwidth(false), yxpublic.pheight(false),Vector3.zero,0,true,true);
                g.setColor(0xff0000, 255);
                g.drawString(new GUIContent("连接失败，请稍后重试"), yxpublic.pwidth2(false), yxpublic.pheight2(false), YXGraphics.HCENTER | YXGraphics.VCENTER);
                if (connectIng == 3)
                {
                    connectIng = 4;
                    StartCoroutine(newSetConnectIng());
                }
            }
        }

        public void drawPrompt(YXGraphics g)
        {
            // endDrawPrompt sets 2 before its first wait, so the prompt text appears from the next
            // draw and disappears after one second; drawPrompt is called only from paint when
            // loadGame returned false.
            if (showPrompt == 1)
            {
                StartCoroutine(endDrawPrompt());
            }
            else if (showPrompt == 2)
            {
                g.setColor(0xff0000, 255);

                g.setFontType(1);
                g.setFontSize(20);
                g.drawString(new GUIContent(yxpublicClass.systemPrompt), yxpublic.pwidth2(false), yxpublic.pheight2(false), YXGraphics.HCENTER | YXGraphics.VCENTER);
            }
        }
        IEnumerator endDrawPrompt()
        {
            showPrompt = 2;
            yield return new WaitForSeconds(1);
            showPrompt = 0;
        }
        IEnumerator newSetConnectIng()
        {
            yield return new WaitForSeconds(1.0f);
            connectIng = 0;
            yield return 0;
        }

        public void sendPrompt(int type,string arg_str)
        {
            // Type 1 replaces the single current prompt and shows it; type 2 appends to the
            // announcement list; any other type is ignored.
            if (type == 1)
            {
                yxpublicClass.systemPrompt = arg_str;
                showPrompt = 1;
            }
            else if (type == 2)
            {
                yxpublicClass.systemAnnouncement.Add(arg_str);
            }
        }
        static public void setParticleSystemSize(GameObject spobj, float size)
        {
            // Reuses an existing ParticleScaler so repeated calls do not stack several scalers on
            // one object.
            ParticleScaler ps = spobj.GetComponent<ParticleScaler>();
            if (ps == null)
            {
                ps = spobj.AddComponent<ParticleScaler>();
            }
            ps.setSize(size);
        }
        public void OnApplicationPause()
        {
            // Saves only when the whole scene.sod.sdu chain exists.
            if (scene != null && scene.sod != null && scene.sod.sdu != null)
            {
                YXInitGame.save();
            }
        }

        /**
         * 退出游戏//
         */
        public override void exitGameKey(bool forceQuit)
        {
            // Runs when forceQuit is set or Escape was pressed this frame; homeKey, if assigned,
            // is invoked in both branches, and the in-scene branch returns early.
            if (forceQuit || Input.GetKeyDown(KeyCode.Escape))
            {
                if (scene != null && scene.sod != null && scene.sod.sdu != null)
                {
                    int uispxz = scene.sod.sdu.uispIndex;
                    if (homeKey != null)
                    {
                        if (homeKey())
                        {
                        }
                    }
                    else
                    {
                    }
                    return;
                }
                else if (homeKey != null)
                {
                    if (homeKey())
                    {
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
        }

        public void okCallBack(object ob)
        {
            // The argument is ignored; the app quits.
            YXCanvas.quitApp();
        }


        /**
         * SDK消息的接收函数
         */
        public void YXSDKMessage(string message)
        {
            // Messages have the form "type:body" and are split at the first colon, so "[0]:abc"
            // gives head "[0]" and body "abc"; a message with no colon is ignored.
            int fNum = message.IndexOf(":");
            if (fNum == -1)
            {
                return;
            }
            YXSDK y2Sdk = GetComponent<YXSDK>();
            string s1 = message.Substring(0, fNum);
            // The body length is taken from the unclipped head, so s2 is everything after the
            // first colon, even if it contains more colons.
            string s2 = message.Substring(fNum + 1, message.Length - s1.Length - 1);
            s1 = (string)MathC.clipString(s1, "[", "]", false);
            // int.Parse throws if the clipped head is not an integer, in which case the switch and
            // the log line are not reached.
            int mType = int.Parse(s1);
            switch (mType)
            {
                case 0:    /**返回设备ID**/
                    {
                        // Message type 0 stores the body as the device id, but only when a YXSDK
                        // component sits on this GameObject.
                        if (y2Sdk != null)
                        {
                            YXSDK.umengDeviceId = s2;
                        }
                        break;
                    }
            }
            Debuger.Log("消息id:" + mType + ",消息体:" + s2, Debuger.USER.Eric);
        }
        /// <summary>
        /// 获取场景中的默认摄像机
        /// </summary>
        /// <returns></returns>
        public static Camera getDefaultCamera()
        {
            // Looks for a child named "YX2DCamera" under YXInitGame's instance, falls back to any
            // Camera, and caches the result for later calls.
            if (defaultCamera == null)
            {
                //设置唯一摄像头
                GameObject camera2dGo = YXInitGame.getInstance().transform.FindChild("YX2DCamera").gameObject;
                if (camera2dGo != null)
                {
                    defaultCamera = camera2dGo.GetComponent<Camera>();
                }
                else
                {
                    defaultCamera = FindObjectOfType<Camera>();
                }
            }
            return defaultCamera;
        }

        /// <summary>
        /// 主相机会有移位，UI不想被移位影响，需要再复制个普通相机给UI用
        /// </summary>
        /// <param name="activeYX2DCamera">是否交给复制的UI相机作为主相机</param>
        public static void createNewUICamera(bool activeYX2DCamera = false)
        {
            // Reuses an existing sibling named "YX2DCameraUI"; otherwise it clones camera2d next
            // to it at the same position.
            Transform dupCamera = canvas.camera2d.transform.parent.FindChild("YX2DCameraUI");
            Camera dupC = null;
            if (dupCamera == null)
            {
                GameObject go = Instantiate(canvas.camera2d.gameObject);
                go.transform.parent = canvas.camera2d.transform.parent;
                go.transform.position = canvas.camera2d.transform.position;
                go.name = "YX2DCameraUI";
                dupC = go.GetComponent<Camera>();
                dupC.orthographicSize = 10;//不需要移位 所以去掉移位相机的矫正
                // Removes the clone's AudioListener, because Unity expects only one active
                // AudioListener in a scene.
                AudioListener al = go.GetComponent<AudioListener>();
                if (al != null)
                {
                    DestroyImmediate(al);
                }
            }
            else
            {
                dupC = dupCamera.GetComponent<Camera>();
            }
            // Unless activeYX2DCamera is true, the main 2D camera is disabled; canvas 0 then
            // renders in ScreenSpaceCamera mode through the clone.
            canvas.camera2d.enabled = activeYX2DCamera;
            Canvas c = getCanvas(0);
            c.renderMode = RenderMode.ScreenSpaceCamera;
            c.worldCamera = dupC.GetComponent<Camera>();
        }
        public static void destroyNewUICamera()
        {
            // Undoes createNewUICamera: camera2d is re-enabled only if a clone existed, but canvas
            // 0 is set to overlay mode and given camera2d in every case.
            Transform dupCamera = canvas.camera2d.transform.parent.FindChild("YX2DCameraUI");
            if (dupCamera != null)
            {
                DestroyImmediate(dupCamera.gameObject);
                canvas.camera2d.enabled = true;
            }
            Canvas c = getCanvas(0);
            c.renderMode = RenderMode.ScreenSpaceOverlay;
            c.worldCamera = canvas.camera2d;
        }
        /// <summary>
        /// 获取鼠标在场景中的世界坐标
        /// </summary>
        /// <param name="pointIsDown"></param>
        /// <param name="camera">别乱传，有默认的相机，主场景用GetComponent<YXCanvasUI>().Get2dCamera().GetComponent<Camera>()，界面用GetComponent<YXCanvasUI>().getSuperModuleCamera().GetComponent<Camera>()</param>
        /// <returns></returns>
        public static Vector3 getMouseMovePosition(ref bool pointIsDown,Camera camera = null)
        {
            Vector2 newPos = Vector2.zero;
            // Only a single-touch move updates downPos and newPos. Otherwise newPos stays zero,
            // so the returned point is the world point of the screen origin.
            if (YXInput.touchCount == 1)
            {
                // pointIsDown is only ever set to true here, never cleared, so the caller must
                // reset it between calls.
                if (YXInput.GetTouch(0).phase == TouchPhase.Moved)
                {
                    downPos = YXInput.GetTouch(0).position;
                    newPos = downPos;
                    pointIsDown = true;
                }
            }
            // A null camera falls back to getDefaultCamera; the Vector2 is converted with z 0.
            if(camera == null)
            {
                camera = getDefaultCamera();
            }
            Vector3 newP = camera.ScreenToWorldPoint(newPos);
            return newP;
        }
        /// <summary>
        /// 获取鼠标在场景中的世界坐标
        /// </summary>
        /// <param name="pointIsDown"></param>
        ///0:为 UNITY中的鼠标按下 Input.GetMouseButtonDown 1 :为 鼠标弹起 Input.GetMouseButtonUp 2为 超出区域
        /// <param name="camera">别乱传，有默认的相机，主场景用GetComponent<YXCanvasUI>().Get2dCamera().GetComponent<Camera>()，界面用GetComponent<YXCanvasUI>().getSuperModuleCamera().GetComponent<Camera>()</param>
        /// <returns></returns>
        public static Vector3 getMouseDownPosition(ref int pointIsDown, Camera camera = null, int type = 0)
        {
            Vector2 newPos = Vector2.zero;
            // Reset on every call: it ends as 0 for no match, 1 for a press inside the area and 2
            // for a press outside pointScreenRect.
            pointIsDown = 0;
            if (YXInput.touchCount == 1)
            {
                // Type 0 matches a touch that ended and type 1 a touch that began; other type
                // values never match.
                if ((type == 0 && YXInput.GetTouch(0).phase == TouchPhase.Ended) 
                    || (type == 1 && YXInput.GetTouch(0).phase == TouchPhase.Began))
                {
                    downPos = YXInput.GetTouch(0).position;
                    newPos = downPos;
                    pointIsDown = 1;
                }
            }
            if (pointIsDown == 1 && pointScreenRect != null)
            {
                float newX = YXInput.mousePosition.x;
                // Flips the mouse y to count from the top, so with a height of 720 a mouse y of
                // 700 becomes 20; downPos keeps the touch even when the press turns out to be
                // outside the rect.
                float newY = yxpublic.pheight(true) - YXInput.mousePosition.y;
                if (!MathC.pointAndRectisCollide(newX, newY, pointScreenRect))
                {
                    newPos = Vector2.zero;
                    pointIsDown = 2;
                }
            }
            if (camera == null)
            {
                camera = getDefaultCamera();
            }
            Vector3 newP = camera.ScreenToWorldPoint(newPos);
            return newP;
        }

        /// <summary>
        /// Callback for CaptureScreenToImage, given the captured image and the caller's obj.
        /// </summary>
        public delegate void CaptureScreenToImageBack(object screenImage, object obj);
        public delegate bool HomeKey();
        public delegate void ShowLoadString(YXGraphics g);
        public delegate void SwitchScreen();
    }
}
