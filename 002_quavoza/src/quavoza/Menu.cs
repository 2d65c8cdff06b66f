/*
 * Runs every menu screen of the game: the start animation, the main menu, the in-scene overlay and
 * the pause menu, plus modal prompts that can sit on top of any of them. The host canvas calls run
 * for input and paint for drawing each frame, and both switch on state; while tisiIndex is
 * nonzero, run sends all input to runPrompt instead. Entries of mainMenuOrder and pauseMenuOrder
 * act as open/closed switches: negating the selected entry opens its sub-screen (settings, help,
 * rankings, login) and negating it again closes it. init1 must fill the menu tables before init or
 * any drawing, and scene progress is read and written through pc.sda.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;

namespace quavoza
{
    [Obfuscation(Exclude = true)]
    public class Menu
    {

        //静态变量从这里起

        public const string _MENUMAINMENUACTIONFILENAME_="mainaction";

        public const int menuSelectSignType = 1;//菜单标志项类型 1,0

        #region menuSortid
        /// <summary>
        /// Values of state, on which paint and run switch: 0 start animation, 1 main menu, 2
        /// in-scene menu, 3 pause menu.
        /// </summary>
        public const int menuState_StartAction = 0;
        public const int menuState_MainMenu = 1;
        public const int menuState_SceneMenu = 2;
        public const int menuState_PauseMenu = 3;
        #endregion
       
        public const int gameSet_saveTotal = 1;//游戏记录数目 gameSet

        public const int suzi_SetMenuSelectTotal = 1;//游戏菜单里可以选择的菜单总数 suzi
        public const int suzi_MainMenuShowImageXoff = 0;//开始菜单显示偏移x suzi
        public const int suzi_MainMenuShowImageYoff = 0;//开始菜单显示偏移y suzi
        public const int suzi_MainMenuTitleImageXoff = 0;//开始菜单显示标题偏移x suzi
        public const int suzi_MainMenuTitleImageYoff = 259;//开始菜单显示标题偏移y suzi

        public const int suzi_MainMenuButtonYOff = 4;//主菜单按钮y方向偏移 suzi
        /// <summary>
        /// Top margin of the pause list; drawPauseMenu passes y 48 as the list start and pheight
        /// minus suzi_pauseMenuBottomYOff as its end.
        /// </summary>
        public const int suzi_pauseMenuYOff = 48;//暂停菜单按钮y方向偏移 suzi

        public const int suzi_pauseMenuBottomYOff = 48;//暂停底部 菜单按钮y方向偏移 suzi

        /// <summary>
        /// Besides its layout name, 15 is used as the confirm key code: runPrompt, runMainMenu,
        /// runPauseMenu, runTopRated and runSceneMenu read getKeyState(suzi_setMenuXOff), and
        /// actionScene and actionPause switch on case 15.
        /// </summary>
        public const int suzi_setMenuXOff = 15;//设置菜单按钮偏移 suzi

        public const int suzi_LeftRightButtonBackOffY = 0;//左右向菜单按钮y方向偏移 suzi
        /// <summary>
        /// Added to the label y of every corner button in drawButton, so the text sits 10 pixels
        /// above the bottom edge of its background; drawSceneMenu also passes it as an x offset.
        /// </summary>
        public const int suzi_LeftRightButtonCharOffY = -10;//左右向菜单按钮文字y方向偏移 suzi

        public const int suzi_LeftRightButtonCharOffX = 10;//左右向菜单按钮文字 x方向偏移 suzi

        public const int suzi_LeftRightButtonBackOffX = 0;//左右向菜单按钮背景x方向偏移 suzi

        /// <summary>
        /// Height of the prompt box drawn by drawBackType type 1: 150 normally, 120 when the screen
        /// is under 250 pixels tall.
        /// </summary>
        public const int suzi_TiSiHeight240 = 150;//显示提示信息 显示高度 suzi
        public const int suzi_TiSiHeight208 = 120;//显示提示信息 显示高度2 suzi
        public const int suzi_TiSiBackColorXOff = 6;//显示提示信息 底色偏移x值 suzi
        public const int suzi_TiSiBackColorYOff = 6;//显示提示信息 底色偏移y值 suzi

        public const int suzi_gameTitleCharXOff = 0;//游戏顶部标志偏移x值 suzi
        /// <summary>
        /// Top margin of the title row drawn by drawGameTitle.
        /// </summary>
        public const int suzi_gameTitleCharYOff = 3;//游戏顶部标志偏移y值 suzi

        public const int suzi_backCharYOff = 5;//左右返回按钮文字y方向偏移 suzi

        public const int suzi_gameTitleBackYOff = 0;//游戏顶部背景偏移y值 suzi
        /// <summary>
        /// Besides the title bar height, 40 is the side of the corner button hit boxes and is
        /// passed as the anchor argument wherever the right-hand corner button sits at (pwidth,
        /// pheight).
        /// </summary>
        public const int suzi_gameTitleBackHeight = 40;//游戏顶部背景高度 suzi

        public const int suzi_help_cutW = 160;//帮助图片宽度
        /// <summary>
        /// drawHelpAndAbout subtracts this from the screen width when it builds the width of the
        /// help text rectangle.
        /// </summary>
        public const int suzi_help_viewStartY = 60;//帮助图片 游戏里显示的起始y

        #region buttonSortid
        /// <summary>
        /// These values are used as rows of the charset strip in drawButton (button_ok,
        /// button_back) and as key codes (button_skip 14, button_skipScene 16); button_help is also
        /// passed as an anchor argument in drawSelect and pointerPressed calls.
        /// </summary>
        public const int button_back = 4;
        public const int button_ok = 0;
        public const int button_menu = 90;
        public const int button_buy = 2;
        public const int button_skip = 14;
        public const int button_skipScene = 16;
        public const int button_help = 17;
        public const int button_cancel = 8;
        public const int button_updata = 7;
        public const int button_change = 6;
        public const int button_del = 81;
        public const int button_quit = 71;
        public const int button_select = 3;
        public const int button_continue = 1;
        public const int button_next = 9;
        public const int button_cz = 10;
        #endregion

        #region sortid标记和
        /// <summary>
        /// Row indices into title strip 20 for drawGameTitle; three pairs share a value (7, 8 and 4
        /// each appear twice).
        /// </summary>
        public const int sort_gameTitleCharset = 7;
        public const int sort_gameTitleCharHelp = 8;
        public const int sort_gameTitleCharAbout = 9;
        public const int sort_gameTitleCharTopRated = 6;
        public const int sort_gameTitleCharSceneDown = 4;
        public const int sort_gameTitleCharConnect = 10;
        public const int sort_gameTitleCharShowOther = 11;
        public const int sort_gameTitleStartCHAR = 0;
        public const int sort_gameTitleCharDownRes = 7;
        public const int sort_gameTitleMenu = 8;
        public const int sort_gameTitleMOSI = 1;
        public const int sort_gameTitleHero = 2;
        public const int sort_gameTitleYB = 3;
        public const int sort_gameTitleYXXL = 5;
        public const int sort_gameTitleShop = 4;
        #endregion

        //静态变量到这里结束

        int offhTisi = 0;//提示时的偏移

        /// <summary>
        /// Step into the arrow offset tables; actionMainMenuButton sets it to 0 on each move and
        /// runMainMenu advances it by one per frame until it rests on 4, whose offset is 0.
        /// </summary>
        int menuArrowOffRIndex = 4;
        int menuArrowOffLIndex = 4;
        /// <summary>
        /// The constructor rewrites both tables, leaving menuArrowLOff as {-2,-1,1,2,0} and
        /// menuArrowROff as {2,1,-1,-2,0}.
        /// </summary>
        int[] menuArrowLOff = new int[] { 2, 1, -1, -2, 0};
        int[] menuArrowROff = new int[] { -2, -1, 1, 2, 0 };

        /// <summary>
        /// Prompt text fetched by setTisi from mvs.getPublicChar; it is null while no prompt is
        /// open, and drawTisi then draws no text.
        /// </summary>
        string showTisichar = null;//显示提示信息

        /// <summary>
        /// Checked by runSceneMenu together with canShowButton before the confirm key may open the
        /// pause menu from a running scene.
        /// </summary>
        public bool canShowMenuButton=true;

		/// <summary>
		/// Scene remembered when a download is started without the network prompt; autoLoad(2)
		/// later marks scenexist[downselect] and selects that scene.
		/// </summary>
		public int downselect=0;

        /// <summary>
        /// Colours copied by init1 from the colour table (mb_setp[1]) in this order; drawBackType,
        /// drawPauseMenu and drawHelpAndAbout fill and draw with them.
        /// </summary>
        public int color_MainMenuBackColor;
        public int color_GameBackColor;
        public int color_GameBeforeColor;
        public int color_GameTileBackColor;
        public int color_TiSiBackColor;
        public int color_TiSiBeforeColor;
        public int color_IntroductionCorner2;

        /// <summary>
        /// -1 means the gameSet table did not set a count; the scene block of init1 then uses the
        /// length of object 55, and the select total copies the scene total.
        /// </summary>
        public short menuAllSceneTotal = -1;//游戏场景总数 menu
        public short menuAllSceneSelectTotal = -1;//游戏可选择动作场景总数 menu

        /// <summary>
        /// 0 not decided yet, 1 subtitle image showing, 2 finished or skipped; runSceneMenu decides
        /// it for a new game and showzimuOver ends it.
        /// </summary>
        public int showzimu = 0;//是否显示 游戏开始时的字幕
        /// <summary>
        /// Subtitle image that runSceneMenu loads from resImages plus zimu; showzimuOver drops the
        /// reference and cleanImageAddress disposes it.
        /// </summary>
        public Image zimuimg=null;
        /// <summary>
        /// Paired with pc.sda.isNewGame so runSceneMenu makes the subtitle decision once per new
        /// game; newGameInit sets both again.
        /// </summary>
        public bool newgamestart = false;

        public Image linkimg = null;
        /// <summary>
        /// Shared sprite slot: the start animation, or on the main menu the star1 sprite that
        /// drawMainMenu2 creates on demand; dispose releases it and init with clear drops the
        /// reference.
        /// </summary>
        public BrewGameSprite startAction = null;

        /// <summary>
        /// When false, runSceneMenu ignores the confirm key during play and drawSceneMenu hides the
        /// result button.
        /// </summary>
        public bool canShowButton = true;//是否可以显示按钮

        /// <summary>
        /// Host canvas that supplies input (getKeyState, pointerPressed, Button), screen type
        /// changes (setType), the running scene and the save data pc.sda.
        /// </summary>
        public paintCanvas pc;

		/// <summary>
		/// Both counts are set in init1 to one more than the largest order key below 100, so they
		/// bound the selectable slots, not the array length.
		/// </summary>
		public sbyte suzi_PauseMenuButtonTotal;//暂停菜单按钮总数 suzi
		public sbyte suzi_MainMenuSelectTotal;// 参与主菜单选择的按钮总数 suzi

        /// <summary>
        /// Layout codes read from gameSet[2] and gameSet[3]; drawStartAction uses maindq to place
        /// the ui image and drawList uses pauseSelectdq to place the selection highlight.
        /// </summary>
        public sbyte maindq = 0, pauseSelectdq = 0;//开始菜单的 0 居中 1左上 2下边中间

		/// <summary>
		/// Per slot, the row of the menusample strip shown as that button's label, copied in init1
		/// through the sort index array.
		/// </summary>
		public sbyte[] pauseMenuSelect=null;//暂停菜单按钮 项目顺序 比如设置项,音效项等 每个字节代表一个弹出菜单的按钮
		public sbyte[] mainMeunSelect=null;//主菜单按钮 项目顺序 比如开始项,音效项等 每个字节代表一个弹出菜单的按钮

		/// <summary>
		/// Sort keys per slot; a negative value means the slot's sub-screen is open, and a value of
		/// 99 or more makes actionMainMenuButton step over the slot.
		/// </summary>
		public sbyte[] mainMenuOrder;
        /// <summary>
        /// Per slot, the action code the switch statements test: 0 new game, 1 continue, 3
        /// settings, 4 help, 5 about, 6 scene select, 7 quit, 8 product suggestion, 9 rankings, 14
        /// login.
        /// </summary>
        public int[] mainMenuOrderIndex = null;

        /// <summary>
        /// Pause counterparts; pauseMenuOrderIndex codes are 0 resume, 1 settings, 2 help, 4 canvas
        /// type 3, 5 back to main menu, and 3 and 8 hand drawing and input to the scene's own UI.
        /// </summary>
        public sbyte[] pauseMenuOrder;
        public int[] pauseMenuOrderIndex = null;

        /// <summary>
        /// One-element arrays so drawList, runList and actionScene can change the selection and the
        /// visible window in place; start and end are the first and last rows drawn in the last
        /// frame.
        /// </summary>
        public int[] pauseMenuSelectIndex = new int[] { 0 };//暂停菜单弹出菜单在二维数组中的y方向位置
        public int[] pauseMenuStartIndex = new int[] { 0 };//暂停菜单开始位置
        public int[] pauseMenuEndIndex = new int[] { 0 };//暂停菜单结束位置

        /// <summary>
        /// Nonzero while a modal prompt is open; run then routes input only to runPrompt, and paint
        /// draws drawTisi over the current screen.
        /// </summary>
        public int tisiIndex = 0;//是否显示提示提示的类型
        /// <summary>
        /// Reset to 0 together with offhTisi whenever setTisi opens or closes a prompt.
        /// </summary>
        long[] offtisitime = new long[]{0};
        //0.不提示 1. 提示退出选择关,返回到主菜单 2. 提示退回主菜单 3. 游戏以完成,打开关卡选择
        //30.提示添加记录 31.提示删除记录 32.点击文件提示 38.是否将游戏写入存储卡  
        //50..提示游戏结束(自动存储返回) 51.询问初次进入游戏是否重新开始 52.提示返回到主菜单是否保存

        int[] tisiButton = new int[2];//提示时左右按钮

        /// <summary>
        /// Chosen by init, by actionPause and actionScene (2 and 3), and by actionHelpAndAbout and
        /// changeSceneTo when they return to the scene menu.
        /// </summary>
        public int state = 0;//处于要运行方式 0是显示游戏开始动作 1.刚起动的菜单 2.选择场景的界面 3.暂停运行
        

        /// <summary>
        /// Set by runMainMenu and cleared by runPauseMenu every frame; the settings and help
        /// handlers use it to decide whether closing flips the main entry or the pause entry.
        /// </summary>
        bool ismainMenu = true;//标记是否在主菜单状态

        /// <summary>
        /// Snapshot of selectSceneIndex and passSceneMax taken by the autosave pass of
        /// gameOverSaveAndGoNext and restored by its confirm pass, so the advance starts again from
        /// the same values.
        /// </summary>
        int[] yctemp = new int[]{0,0};//临时存储

        /// <summary>
        /// Slot index into the main menu arrays, not an action code; goMainMenuSelectIndex turns a
        /// code into a slot.
        /// </summary>
        public int menuSelectIndex = 0;//已经选择到主菜单位置
        public int setSelectIndex = 0;//设置菜单选择

        //开始运行菜单处理传递变量
        public bool changeScene = false;
        /// <summary>
        /// changeScene stops changeToScene and the confirm pass of gameOverSaveAndGoNext from
        /// acting twice; continueChangeScene marks a continue that waits for a download to finish.
        /// </summary>
        public bool continueChangeScene = false;

        /// <summary>
        /// Set when help is opened straight from a scene; closing help then returns to state 2, and
        /// drawHelpAndAbout shows OK in place of back.
        /// </summary>
        public bool helpgotogame = false;

        //场景选择传递变量
        int scenDownSelectIndexSelct = 0;
        /// <summary>
        /// Selected scene and the visible window of the scene selection list, moved by
        /// actionDownScene and also set when a download for a later scene is started.
        /// </summary>
        int scenDownSelectIndex = 0;
        int scenDownStartIndex = 0;
        int scenDownEndIndex = 0;
        //场景选择传递变量
        bool[] scenexist = null;
        
        //产品推荐传递变量
        int productSelectIndex = 0;
        int productStartIndex = 0;
        int productEndIndex = 0;
        //
        int titleX = -99999, titleY = -99999;
        //view帮助传递变量
        sbyte viewHelpImgExist1 = 1;
        /// <summary>
        /// The constructor sets viewHelpInt to {1,0,0} and both images to null.
        /// </summary>
        Image[] viewHelpImg = new Image[2];
        int[] viewHelpInt = new int[3];
        
        string viewstr = null;
        string linkstr = null;
        bool canShowViewHelp = false;
        /// <summary>
        /// Bound to the two text fields of drawLogIn, which write back whatever the player types
        /// each frame.
        /// </summary>
        string logName = "player", password = "PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Resets all menu state and registers ChangeScreenOrientation as the canvas orientation
        /// callback, which enterGame later removes.
        /// </summary>
        public Menu(paintCanvas pc)
        {
            viewstr = null;
            linkstr = null;
            this.viewHelpImg[0] = null;
            this.viewHelpImg[1] = null;
            this.viewHelpInt[2] = 0;
            this.viewHelpInt[1] = 0;
            this.viewHelpInt[0] = 1;
            this.viewHelpImgExist1 = 1;
            canShowViewHelp = false;
            // canShowViewHelp hides main entry code 11 and pause entry code 7 when the ini file is
            // absent.
            if (MathS.isExists("yxresview.ini", (string)null))
            {
                canShowViewHelp = true;
            }
            newgamestart = true;
            linkimg = null;
            startAction = null;
            helpgotogame = false;
            changeScene = false;
            continueChangeScene = false;
            canShowButton = true;
            this.pc = pc;
            this.tisiIndex = 0;
            // -1 on both sides means the prompt has no buttons.
            this.tisiButton[0] = this.tisiButton[1] = -1;
            this.menuArrowLOff[3] = this.menuArrowROff[0] = 2;
            this.menuArrowLOff[2] = this.menuArrowROff[1] = 1;
            this.menuArrowLOff[1] = this.menuArrowROff[2] = -1;
            this.menuArrowLOff[0] = this.menuArrowROff[3] = -2;
            this.menuArrowLOff[4] = this.menuArrowROff[4] = 0;
            // Both indices start at 4, the resting step whose offset is 0.
            this.menuArrowOffLIndex = this.menuArrowOffRIndex = this.menuArrowLOff.Length - 1;
            this.offtisitime[0] = 0;
            this.pauseMenuSelectIndex[0] = 0;
            this.pauseMenuStartIndex[0] = 0;
            this.pauseMenuEndIndex[0] = 0;
            this.offhTisi = 0;
            ismainMenu = true;
            setSelectIndex = 0;
            scenDownSelectIndexSelct = 0;
            scenDownSelectIndex = 0;
            scenDownStartIndex = 0;
            scenDownEndIndex = 0;
            productSelectIndex = 0;
            productStartIndex = 0;
            productEndIndex = 0;
            zimuimg = null;
            showzimu = 0;
            // The canvas keeps this delegate to this instance until enterGame sets it to null.
            pc.ChangeScreenOrientation = ChangeScreenOrientation;
        }

        /// <summary>
        /// Orientation callback from the canvas: besides logging, it re-applies the 640×960
        /// reference size and top-centre position to startAction, the same values drawMainMenu2
        /// uses when it creates the star1 sprite.
        /// </summary>
        public void ChangeScreenOrientation()
        {
            Debuger.Log("菜单屏幕变化");
            if (Screen.orientation == ScreenOrientation.LandscapeLeft)
            {
                Debuger.Log("横屏");
            }
            else if (Screen.orientation == ScreenOrientation.Portrait)
            {
                Debuger.Log("竖屏");
            }
            // Nothing is moved when no sprite exists; the next drawMainMenu2 call creates one at
            // the right place.
            if (startAction != null)
            {
                startAction.setReferSizeAndZoomRate(new Vector2(640f, 960f));
                startAction.setpos(new Vector2((float)yxpublic.pwidth2(false), 0f), 0, 0);
            }
        }

        /// <summary>
        /// 初始化菜单控制信息 
        /// </summary>
        /// <param name="checkType">0.表示菜单的主要内容 1.表示动画场景菜单是否有效 2.表示场景菜单是否能无地图文件即通过下载方式重新进入游戏 3.菜单的书写方式</param>
        public void init1(int checkType)
        {
            // Only type 0 reads the configuration tables; every checkType, 0 included, then runs
            // the scene count block below.
            if (checkType == 0)
            {
                // Object ids to load; mb_setp receives them in the same order, so mb_setp[0] is id
                // 3 (gameSet), [1] id 4 (colours), [2] id 9 (not read here), and [3] to [6] ids 5
                // to 8 (main keys, main labels, pause keys, pause labels).
                int[] sortid = new int[] { 3, 4, 9, 5, 6, 7, 8 };
                object[] mb_setp = new object[sortid.Length];
                for (int i = 0; i < sortid.Length; i++)
                {
                    mb_setp[i] = null;
                }
                int tcp = sortid.Length;
                int[] temp = null;
                int[] temp1 = null;
                // When loadObject returns false the whole configuration block is skipped, the
                // tables stay null and the scene counts keep their -1 defaults, so the fallback
                // below sets them.
                if (mvs.loadObject(sortid, tcp, mb_setp,ref temp,ref temp1))
                {
                    int[] gameSet = (int[])mb_setp[0];
                    int[] ismainmenu = (int[])mb_setp[3];
                    int[] showmain = (int[])mb_setp[4];
                    int[] ispause = (int[])mb_setp[5];
                    int[] showpause = (int[])mb_setp[6];
                    int mainTotal = ((int[])mb_setp[3]).Length;
                    // Starts as the identity 0..n-1; MathC.sort receives these indices with the
                    // ismainmenu keys, and the index values it leaves are the action codes the
                    // menu switches test.
                    mainMenuOrderIndex = new int[mainTotal];
                    for (int i = 0; i < mainTotal; i++)
                    {
                        mainMenuOrderIndex[i] = i;
                    }
                    MathC.sort(mainMenuOrderIndex, ismainmenu, mainTotal, true);
                    mainMenuOrder = new sbyte[mainTotal];
                    mainMeunSelect = new sbyte[mainTotal];
                    // mainMenuOrder copies the keys slot by slot while mainMeunSelect picks each
                    // label through the index array, which keeps a slot's label with its action
                    // code.
                    for (int i = 0; i < mainTotal; i++)
                    {
                        mainMenuOrder[i] = (sbyte)ismainmenu[i];
                        mainMeunSelect[i] = (sbyte)showmain[mainMenuOrderIndex[i]];
                    }
                    // Counts slots by the largest key below 100: keys {0,1,2,100,3} give 4,
                    // because 3 + 1 is the largest and 100 is left out.
                    suzi_MainMenuSelectTotal = 0;
                    for (int i = 0; i < ((int[])mb_setp[3]).Length; i++)
                    {
                        if (ismainmenu[i] < 100)
                        {
                            if (ismainmenu[i] + 1 > suzi_MainMenuSelectTotal)
                            {
                                suzi_MainMenuSelectTotal = (sbyte)(ismainmenu[i] + 1);
                            }
                        }
                    }
                    // Same construction for the pause menu: identity indices sorted with the
                    // ispause keys, labels picked through them, and the count taken from keys
                    // below 100.
                    int pauseTotal = ((int[])mb_setp[5]).Length;
                    pauseMenuOrderIndex = new int[pauseTotal];
                    for (int i = 0; i < pauseTotal; i++)
                    {
                        pauseMenuOrderIndex[i] = i;
                    }
                    MathC.sort(pauseMenuOrderIndex, ispause, pauseTotal, true);
                    pauseMenuOrder = new sbyte[pauseTotal];
                    pauseMenuSelect = new sbyte[pauseTotal];
                    for (int i = 0; i < pauseTotal; i++)
                    {
                        pauseMenuOrder[i] = (sbyte)ispause[i];
                        pauseMenuSelect[i] = (sbyte)showpause[pauseMenuOrderIndex[i]];
                    }
                    suzi_PauseMenuButtonTotal = 0;
                    for (int i = 0; i < ((int[])mb_setp[5]).Length; i++)
                    {
                        if (ispause[i] < 100)
                        {
                            if (ispause[i] + 1 > suzi_PauseMenuButtonTotal)
                            {
                                suzi_PauseMenuButtonTotal = (sbyte)(ispause[i] + 1);
                            }
                        }
                    }
                    menuAllSceneTotal = (short)gameSet[0];//游戏场景总数 gameset
                    menuAllSceneSelectTotal = (short)gameSet[1];//游戏可选择动作场景总数 gameset

                    maindq = (sbyte)gameSet[2];
                    pauseSelectdq = (sbyte)gameSet[3];

                    //GDS颜色设置
                    int[] gdsSet = (int[])mb_setp[1];
                    this.color_MainMenuBackColor = gdsSet[0];//主菜单背景色
                    this.color_GameBackColor = gdsSet[1];//游戏背景色
                    this.color_GameBeforeColor = gdsSet[2];//游戏点前景色
                    this.color_GameTileBackColor = gdsSet[3];//游戏标题栏背景色
                    this.color_TiSiBackColor = gdsSet[4];//游戏提示信息背景色
                    this.color_TiSiBeforeColor = gdsSet[5];//游戏提示信息前景色
                    this.color_IntroductionCorner2 = gdsSet[6];//游戏底色颜色

                    // Replacing 9 with -1 means the id list passed to mvs.delObject holds -1 where
                    // id 9 stood; the other six ids are passed as loaded.
                    sortid[2] = -1;
                    mvs.delObject(sortid, tcp);
                }
            }
            {//游戏关卡总数处理

                // Object 55 is a per-scene table; its length is the fallback scene count when
                // gameSet gave none.
                sbyte[] sg = (sbyte[])mvs.loadObject(55);
                if (menuAllSceneTotal == -1)
                {
                    menuAllSceneTotal = (short)sg.Length;
                }
                if (menuAllSceneSelectTotal == -1)
                {
                    menuAllSceneSelectTotal = menuAllSceneTotal;
                }
                // Allocated only on the first call; later calls only refresh the flags, which is
                // how init1(1) rebuilds them for scene select.
                if (scenexist == null)
                {
                    scenexist = new bool[menuAllSceneTotal];
                }
                // Flags each scene whose map file exists; scene 2, for example, checks resImages
                // plus yxmap2.data. autoLoad, actionDownScene and connect read these flags to
                // choose between loading a scene and downloading it.
                for (int i = 0; i < menuAllSceneTotal; i++)
                {
                    string filename = yxpublic.resImages(false) + "yxmap";
                    filename += i;
                    filename += ".data";
                    if (MathS.isExists(filename, true))
                    {
                        scenexist[i] = true;
                    }
                    else
                    {
                        scenexist[i] = false;
                    }
                }
            }
        }

        /// <summary>
        /// 彻底释放资源 游戏结束时
        /// </summary>
        public void dispose()
        {
            // Disposes the start sprite and all images, then drops every menu table; init1 must
            // run again before the menu can be drawn or run.
            if (startAction != null)
            {
                startAction.dispose();
                startAction = null;
            }
            cleanImageAddress();
            this.scenexist = null;
            this.pauseMenuSelect = null;
            this.mainMeunSelect = null;
            this.mainMenuOrder=null;
            this.mainMenuOrderIndex=null;
            this.pauseMenuOrder=null;
            this.pauseMenuOrderIndex=null;
		}

        /// <summary>
        /// Draws frame index of a vertically stacked strip: the source rectangle starts at y =
        /// fh*index, so with fh 30, frame 2 is cut from y 60.
        /// </summary>
        public void drawSelect(YXGraphics g, Image img, int index, int x, int y, int fw, int fh, int anchor)
        {
			g.drawRegion(img, 0f, fh*index, fw,fh,
						 0, x, y, anchor, Vector3.zero, -1f, -1f, true, 0f, true, 0f);
		}

        /// <summary>
        /// Forwards to the static YXGraphics.drawNumber; g, suziwidth and suziheight are not passed
        /// on.
        /// </summary>
        private float drawNumber(YXGraphics g, Image img, int number, int suziwidth, int suziheight, float x, float y, int px, int total) {
            return YXGraphics.drawNumber(img, number, x, y, 0, px, total, null, true, false);
		}

		/// <summary>
        /// 绘制界面按钮背景
		/// </summary>
		public void paintButtonBack(int imgIndex,YXGraphics g,int leftIndex, int rightIndex, int centerIndex, int[] pos, bool all1 = false, bool isMeshimg = false){
            // Makes sure image imgIndex is created before its bitmap and cut count are handed to
            // drawBackButton.
            YXCanvas.yrm.createImage(imgIndex, isMeshimg);
            g.drawBackButton(YXCanvas.yrm.resImg[imgIndex], YXCanvas.yrm.getImageCutTotal(imgIndex), leftIndex, rightIndex, centerIndex, pos, all1);
		}


        /// <summary>
        /// Draws a scrolling button list and reports through one-element arrays: selectIndex
        /// changes when a row is tapped, endIndex receives the last row drawn, and arrowUpSelect or
        /// arrowDownSelect turn true when an arrow zone is tapped. Rows start at startIndex and
        /// stop once drawStartY passes drawEndY.
        /// </summary>
        private void drawList(YXGraphics g, int drawStartX, int drawStartY, int drawEndY, sbyte[] selectList, int totalIndex,
                                int[] selectIndex, int[] startIndex, int[] endIndex, 
                                Image buttonBackImage, Image buttonCharImage, int buttonCharImageCutHeight, 
                                Image arrowImage, bool[] arrowUpSelect, bool[] arrowDownSelect, bool anchorCenter, bool isMeshimg)
        {
            // The arrow strip holds four frames stacked vertically; frames 2 and 3 are drawn here
            // as the up and down arrows.
            int arrowWidth = arrowImage.getWidth(false);
            int arrowHeight = arrowImage.getHeight(false) / 4;
            int ButtonWidth = 0;
            int ButtonHeight = 0;
            int ButtonCutWidth = 0;
            // Without a background strip the row height is the label height plus 8; with one it is
            // half the background image, which holds a normal and a selected frame.
            if (buttonBackImage == null)
            {
                ButtonWidth = ButtonCutWidth = buttonCharImage.getWidth(false);
                ButtonHeight = buttonCharImageCutHeight + 8;
            }
            else
            {
                ButtonWidth = buttonBackImage.getWidth(false);
                ButtonHeight = buttonBackImage.getHeight(false) / 2;
                ButtonCutWidth = buttonCharImage.getWidth(false);
            }
            // Centres a list that fits: an area of 300 with 40-pixel rows gives 7 lines, so with 5
            // entries drawing starts (300 - 200) / 2 = 50 pixels lower.
            if (anchorCenter)
            {
                int drawLines = (drawEndY - drawStartY) / ButtonHeight;
                if (drawLines > totalIndex)
                {
                    drawStartY += ((drawEndY - drawStartY) - ButtonHeight * totalIndex) / 2;
                }
            }
			Image arrowLight=null;
            arrowLight = YXCanvas.yrm.getImage((int)listpic.knight, true, isMeshimg);
            // The up arrow appears only when there is a row above the selection and no prompt is
            // open.
            if (tisiIndex == 0 && selectIndex[0] > 0)
            {
				drawSelect(g,arrowImage,2,drawStartX,drawStartY,
							arrowWidth,arrowHeight,(int)(yxAlign.yxBottom | yxAlign.yxCenter));
			}
            // Hit box for both arrows; pvs.addPointerArea enlarges it to 100 by 80.
            int[] p = new int[] { arrowWidth + 10, arrowHeight + 5 };
            if(pvs.addPointerArea)
            {
                p[0] = 100;
                p[1] = 80;
            }
            // The up arrow zone is tested at the list top even when the arrow itself is not drawn,
            // and the press is released as soon as it is used.
            if (tisiIndex == 0 && pc.pointerPressed(-1, drawStartX, drawStartY, p[0], p[1], (int)(yxAlign.yxBottom | yxAlign.yxCenter)) == true)
            {
                arrowUpSelect[0] = true;
				pc.pointerReleased(0,0);
			}
			// The loop index is a slot and the skip tests read pauseMenuOrderIndex, which ties
			// this list to the pause menu: code 1 is hidden without sound and code 7 without view
			// help, and hidden rows take no space.
			for(int i = startIndex[0]; i < totalIndex; i++){
				if (!pvs.canuseSound && this.pauseMenuOrderIndex[i] == 1)
                {
					continue;
				}
                if (this.canShowViewHelp == false && this.pauseMenuOrderIndex[i] == 7)
                {
					continue;
				}
                // The highlight image sits left of the row when pauseSelectdq is 0 and on the row
                // centre when it is 1; other values draw no highlight.
                if (arrowLight != null && selectIndex[0] == i)
                {
                    if (this.pauseSelectdq == 0)
                    {
                        g.drawImage(arrowLight, (float)(drawStartX - ButtonWidth / 2), (float)(drawStartY + ButtonHeight / 2),
                        (int)(yxAlign.yxMiddle | yxAlign.yxRight), true, true, 0f, false);
                    }
                    else if (this.pauseSelectdq == 1)
                    {
                        g.drawImage(arrowLight, (float)(drawStartX), (float)(drawStartY + ButtonHeight / 2),
                        (int)(yxAlign.yxMiddle | yxAlign.yxCenter), true, true, 0f, false);
                    }
				}
				// Frame 1 of the background marks the selected row and frame 0 every other row.
				if (buttonBackImage != null)
                {
					drawSelect(g,buttonBackImage,selectIndex[0]==i?1:0,drawStartX,
										drawStartY,ButtonWidth,ButtonHeight,button_help);
				}
				// The label frame is selectList[i], the label row chosen for that slot in init1,
				// centred vertically in the row.
				drawSelect(g,buttonCharImage,selectList[i],drawStartX,
						drawStartY+(ButtonHeight-buttonCharImageCutHeight)/2,
						ButtonCutWidth,buttonCharImageCutHeight,button_help);
				// A tap anywhere on a row only selects it; opening the entry still needs the
				// confirm key or the left corner button.
				if(tisiIndex==0&&pc.pointerPressed(-1,drawStartX
						,drawStartY+ButtonHeight/2,ButtonWidth,
						ButtonHeight, (int)(yxAlign.yxMiddle | yxAlign.yxCenter))==true){
					selectIndex[0]=i;
					pc.pointerReleased(0,0);
				} 
				// endIndex is the last drawn row, either the one that crossed drawEndY or the
				// final entry; runList compares the selection with it to decide when to scroll.
				drawStartY+=ButtonHeight;
				if(drawStartY>drawEndY)
				{
					endIndex[0]=i;
					break;
				}
				if(i==totalIndex-1)
				{
					endIndex[0]=i;
				}
			}
			// The down arrow sits just below the last drawn row while a later entry exists, and
			// its zone is tested at that same spot.
			if(tisiIndex==0&&selectIndex[0]<totalIndex-1)
			{
				drawSelect(g,arrowImage,3,drawStartX,
							drawStartY,arrowWidth,arrowHeight,button_help);
			}
			if(tisiIndex==0&&pc.pointerPressed(-1,drawStartX,
						drawStartY,p[0],p[1],button_help)==true)
			{
				arrowDownSelect[0]=true;
				pc.pointerReleased(0,0);
			}
			
		}
		/// <summary>
		/// Moves the selection one row down (browselist true) or up, steps once more past a hidden
		/// entry (code 1 without sound, code 7 without view help), and shifts startIndex by one
		/// when the selection leaves the window drawList drew last. With start 0 and end 4, moving
		/// down from 4 gives 5, which is past 4, so start becomes 1.
		/// </summary>
		private void runList(int totalIndex, int[] selectIndex, int[] startIndex, int[] endIndex, bool browselist)
        {
			if(browselist == true)
            {
				if (selectIndex[0] < totalIndex - 1)
                {
					selectIndex[0] += 1;
				}
				if (!pvs.canuseSound && this.pauseMenuOrderIndex[selectIndex[0]] == 1)
                {
					selectIndex[0]+=1;
				}
                if (this.canShowViewHelp == false && this.pauseMenuOrderIndex[selectIndex[0]] == 7)
                {
					selectIndex[0]+=1;
				}
				if (selectIndex[0] > endIndex[0])
                {
					startIndex[0]++;
				}
			}
            else
            {
				if (selectIndex[0] > 0)
                {
					selectIndex[0] -= 1;
				}
				if (!pvs.canuseSound && this.pauseMenuOrderIndex[selectIndex[0]] == 1)
                {
					selectIndex[0]-=1;
				}
                if (this.canShowViewHelp == false && this.pauseMenuOrderIndex[selectIndex[0]] == 7)
                {
					selectIndex[0]-=1;
				}
				if (selectIndex[0] < startIndex[0])
                {
					startIndex[0]--;
				}
			}
		}

		/// <summary>
		/// Short form: a bottom-left or bottom-right button with its background and no offsets.
		/// </summary>
		public void drawButton(YXGraphics g,int buttonIndex,bool isLeft, bool isMeshimg){
			drawButton(g,buttonIndex,isLeft,false,true,0,0,false,0,isMeshimg);
		}
        /// <summary>
        /// Draws one corner button: the arrowlefr background and, on top, row buttonIndex of the
        /// charset strip, each row getImageCutHeight pixels high. isCenter places it at the bottom
        /// centre, isLeft at the bottom left, or at (xoff, yoff) with anchor absPosTrans when
        /// absPos is set, and otherwise at the bottom right.
        /// </summary>
        public void drawButton(YXGraphics g, int buttonIndex, bool isLeft, bool isCenter, bool drawBack, int xoff, int yoff, bool absPos, int absPosTrans, bool isMeshimg)
        {
            Image imgcharset = YXCanvas.yrm.getImage((int)titlepic.charset, true, isMeshimg);
            int imgcharsetW = imgcharset.getWidth(false);
            int imgcharsetH = YXCanvas.yrm.getImageCutHeight((int)titlepic.charset, isMeshimg);

            Image arrowlefr = YXCanvas.yrm.getImage((int)titlepic.arrowlefr, true, isMeshimg);
            int arrowlefrW = arrowlefr.getWidth(false);
            int arrowlefrH = YXCanvas.yrm.getImageCutHeight((int)titlepic.arrowlefr, isMeshimg);
            int arrowlefrTotal = YXCanvas.yrm.getImageCutTotal((int)titlepic.arrowlefr);

            if (isCenter)
            {
                if (drawBack)
                {
                    g.drawRegion(arrowlefr,
								 0f, 0f, arrowlefrW, arrowlefrH,
								 0, yxpublic.pwidth2(false) + xoff, 
								 yxpublic.pheight(false)+yoff,(int)(yxAlign.yxBottom | yxAlign.yxCenter), Vector3.zero, -1f, -1f, true, 0f, true, 0f);
                }
				
				g.drawRegion(imgcharset,
								0f, buttonIndex*imgcharsetH, imgcharsetW, imgcharsetH,
								0, yxpublic.pwidth2(false) + xoff, 
								yxpublic.pheight(false)+suzi_LeftRightButtonCharOffY+yoff,(int)(yxAlign.yxBottom | yxAlign.yxCenter), Vector3.zero, -1f, -1f, true, 0f, true, 0f);
				
            }
			else if(isLeft)
			{
                // With absPos the label is drawn at the same point and anchor as the background,
                // with no inset or lift.
                if (absPos)
                {
                    if (drawBack)
                    {
                        g.drawRegion(arrowlefr,
									 0f, 0f, arrowlefrW, arrowlefrH,
									 0, xoff, yoff, absPosTrans, Vector3.zero, -1f, -1f, true, 0f, true, 0f);

                    }
					
					g.drawRegion(imgcharset,
									0f, buttonIndex*imgcharsetH, imgcharsetW, imgcharsetH,
									0, xoff, yoff, absPosTrans, Vector3.zero, -1f, -1f, true, 0f, true, 0f);
					
                }
                else
                {
                    if (drawBack)
                    {
                        g.drawRegion(arrowlefr,
									 0f, 0f, arrowlefrW, arrowlefrH,
									 0, xoff, yxpublic.pheight(false)+yoff,
									(int)(yxAlign.yxBottom | yxAlign.yxLeft), Vector3.zero, -1f, -1f, true, 0f, true, 0f);

                    }
					
					// The label is inset 10 pixels from the left edge and lifted by
					// suzi_LeftRightButtonCharOffY.
					g.drawRegion(imgcharset,
                                    0f, buttonIndex * imgcharsetH, imgcharsetW, imgcharsetH,
									0, 10+xoff, yxpublic.pheight(false)+suzi_LeftRightButtonCharOffY+yoff,
									(int)(yxAlign.yxBottom | yxAlign.yxLeft), Vector3.zero, -1f, -1f, true, 0f, true, 0f);
					
                }
			}
            else
            {
                // The right button uses the background's second frame when the strip has more than
                // one frame, otherwise the first.
                if (drawBack)
                {
                    g.drawRegion(arrowlefr,
								 0f, arrowlefrTotal > 1 ? arrowlefrH:0, arrowlefrW, arrowlefrH,
								 0, yxpublic.pwidth(false) - xoff, yxpublic.pheight(false)+yoff,
								suzi_gameTitleBackHeight, Vector3.zero, -1f, -1f, true, 0f, true, 0f);

                }

                g.drawRegion(imgcharset,
                                0f, buttonIndex * imgcharsetH, imgcharsetW, imgcharsetH,
								0, yxpublic.pwidth(false) - 10 - xoff, yxpublic.pheight(false)+suzi_LeftRightButtonCharOffY+yoff,
								suzi_gameTitleBackHeight, Vector3.zero, -1f, -1f, true, 0f, true, 0f);
				
            }
		}

        /// <summary>
        /// Disposes the link and subtitle images this menu holds and calls dispose on the shared
        /// YXCanvas.yrm; init with clear, changeSceneTo and dispose all go through here.
        /// </summary>
        private void cleanImageAddress()
        {
            if (linkimg != null)
            {
                linkimg.dispose();
                linkimg = null;
            }
            if (zimuimg != null)
            {
                zimuimg.dispose();
                zimuimg = null;
            }
            if (YXCanvas.yrm != null)
            {
                YXCanvas.yrm.dispose();
            }
        }

        /// <summary>
        /// Switches to screen mstate; with clear the start sprite reference is dropped and images
        /// are released. Reads mainMenuOrder, so init1 must have run first.
        /// </summary>
        public void init(int mstate, bool clear)
        {
            state = mstate;
            if (clear == true)
            {
                if (startAction != null)
                {
                    startAction = null;
                }
                cleanImageAddress();
            }
            changeScene = false;
            // An entry left open (negative) is flipped back, so the main menu shows its list
            // rather than the last sub-screen.
            if (this.mainMenuOrder[menuSelectIndex] < 0)
            {
                this.mainMenuOrder[menuSelectIndex] = (sbyte)(-this.mainMenuOrder[menuSelectIndex]);
            }
        }

        /// <summary>
        /// Draws the screen for the current state and then the prompt overlay, so the overlay is
        /// always on top.
        /// </summary>
        public void paint(YXGraphics g)
        {
            switch (state)
            {
                case menuState_StartAction:
                    drawStartAction(g);
                    break;
                case menuState_MainMenu:
                    drawMainMenu(g);
                    break;
                case menuState_SceneMenu:
                    drawSceneMenu(g);
                    break;
                case menuState_PauseMenu:
                    drawPauseMenu(g);
                    break;
            }
            // Drawn after every state screen; it returns at once when no prompt is open.
            drawTisi(g);
        }

        /// <summary>
        /// While a prompt is open only its buttons respond, and none of the state screens receive
        /// input.
        /// </summary>
        public void run()
        {
            if (tisiIndex != 0)
            {
                runPrompt();
                return;
            }
            switch (state)
            {
                case menuState_StartAction:
                    runStartAction();
                    break;
                case menuState_MainMenu:
                    runMainMenu();
                    break;
                case menuState_SceneMenu:
                    runSceneMenu();
                    break;
                case menuState_PauseMenu:
                    runPauseMenu();
                    break;
            }
        }

        /// <summary>
        /// Draws the prompt box with drawBackType type 1, the prompt text centred on the screen,
        /// and any left and right buttons set by setTisi.
        /// </summary>
        public void drawTisi(YXGraphics g)
        {
            if (tisiIndex == 0)
                return;
            int[] r = new int[4];
            drawBackType(g, 1, r , false);

            // The text is clipped to the screen and centred at its middle.
            if (showTisichar != null)
            {
                g.setClip(0f, 0f,
						yxpublic.pwidth(false),
						yxpublic.pheight(false), 0, 0, 0);
                g.drawString(showTisichar, (float)yxpublic.pwidth2(false),
						(float)yxpublic.pheight2(false), (int) (yxAlign.yxMiddle | yxAlign.yxCenter), false, false);
                g.endClip();
            }

            // Each side is drawn only when setTisi gave it a button row, matching the checks in
            // runPrompt.
            if (this.tisiButton[0] != -1)
            {
                drawButton(g, this.tisiButton[0], true, false);
            }
            if (this.tisiButton[1] != -1)
            {
                drawButton(g, this.tisiButton[1], false, false);
            }
            return;

        }
        //自动加载字幕界面
        public void autoLoad(int type)
        {
            // Runs a load or transition step chosen by type; cases 3 to 5 only store -type in
            // pc.loadType and switch the canvas to type 6, and cases -4 and -5 handle those
            // negative values.
            switch (type)
            {
                // Fresh start after the confirm prompt: closes the prompt, switches the canvas to
                // type 1, resets the save with passSceneMax 0 and saves it, then flags a new game
                // so the subtitle step runs.
                case 0:
                    setTisi(0);
                    this.pc.setType(1);
                    this.pc.sda.init();
                    this.pc.sda.passSceneMax = 0;
                    this.pc.sda.save(false, true, true);
                    newGameInit();
                    break;
                // Scene picked in scene select: load it when its map exists, otherwise save and
                // start a download. With pvs.showNetTiSi the wait counter becomes -3 and download
                // type 1 is requested; without it the counter is 0 and the scene is kept in
                // downselect for case 2.
                case 1:
                    {
                        if (scenexist[scenDownSelectIndex])
                        {
                            this.pc.setType(1);
                            this.pc.sda.init();
                            this.pc.sda.load();
                            this.pc.sda.isNewGame = false;
                            this.pc.sda.selectSceneIndex = scenDownSelectIndex;
                            this.pc.sda.save(false, true, false);
                        }
                        else
                        {
                            this.pc.sda.init();
                            this.pc.sda.load();
                            this.pc.sda.save(false, true, false);
                            if (pvs.showNetTiSi == true)
                            {
                                this.pc.waitConnectTime[0] = -3;
                                pvs.isConnectDownType = 1;
                                pvs.isConnectSuccess = false;
                            }
                            else
                            {
                                this.pc.waitConnectTime[0] = 0;
                                downselect = scenDownSelectIndex;
                            }
                        }
                        setTisi(0);
                        break;
                    }
                // Run by connect(2) after a download finishes while state is 1; the branch depends
                // on the open main entry (6 scene select, 9 rankings) or on a pending continue.
                case 2:
                    {
                        if (mainMenuOrderIndex[this.menuSelectIndex] == 6
                            && this.mainMenuOrder[menuSelectIndex] < 0)
                        {
                            scenexist[downselect] = true;
                            this.pc.setType(1);
                            this.pc.sda.init();
                            this.pc.sda.load();
                            this.pc.sda.isNewGame = false;
                            this.pc.sda.selectSceneIndex = downselect;
                        }
                        else if (mainMenuOrderIndex[this.menuSelectIndex] == 9
                            && this.mainMenuOrder[menuSelectIndex] < 0)
                        {
                            this.pc.sda.init();
                            this.pc.sda.load();
                            this.pc.sda.save(false, false, false);
                        }
                        else if (this.changeScene == true && this.continueChangeScene == true)
                        {
                            // A continue that waited for its download: marks the scene present,
                            // saves, starts it with canvas type 1 and clears the pending flag.
                            scenexist[(int)this.pc.sda.selectSceneIndex] = true;
                            this.pc.sda.save(false, true, false);
                            this.pc.setType(1);
                            this.pc.sda.isNewGame = false;
                            this.continueChangeScene = false;
                        }
                        break;
                    }
                // Enters the scene picked in scene select as a loaded, not new, game without
                // saving.
                case -3:
                    {
                        this.pc.sda.init();
                        this.pc.sda.load();
                        this.pc.sda.isNewGame = false;
                        this.pc.sda.selectSceneIndex = scenDownSelectIndex;
                        break;
                    }
                // New game from loadType -4: closes any open main entry, selects the slot with
                // code 0, resets the save and flags a new game.
                case -4:
                    {
                        if (mainMenuOrder[menuSelectIndex] < 0)
                        {
                            mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                        }
                        goMainMenuSelectIndex(0, false);
                        this.pc.sda.init();
                        newGameInit();
                        break;
                    }
                // enterGame maps continue to 5 and a new game to 4, so loadType ends up as -5 or
                // -4.
                case 3:
                case 4:
                case 5:
                    {
                        this.pc.loadType = -type;
                        this.pc.setType(6);
                        break;
                    }
                // Continue from loadType -5: closes any open entry, selects the slot with code 1,
                // loads the save and checks the saved scene's map file.
                case -5: {
                    if (mainMenuOrder[menuSelectIndex] < 0)
                    {
                        mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                    }
                    goMainMenuSelectIndex(1, false);
                    this.pc.sda.init();
                    this.pc.sda.load();
                    string mapname1 = yxpublic.resImages(false) + "yxmap";
                    mapname1 += this.pc.sda.selectSceneIndex;
                    mapname1 += ".data";
                    // A missing map below the scene total starts a download, and changeScene and
                    // continueChangeScene are raised so connect and autoLoad(2) can finish the
                    // continue; an existing map just proceeds as a loaded game.
                    if (!MathS.isExists(mapname1, true))
                    {
                        if (this.pc.sda.selectSceneIndex < menuAllSceneTotal)
                        {
                            if (pvs.showNetTiSi == true)
                            {
                                this.pc.waitConnectTime[0] = -3;
                                pvs.isConnectDownType = 1;
                                pvs.isConnectSuccess = false;
                                scenDownSelectIndex = this.pc.sda.selectSceneIndex;
                                scenDownSelectIndexSelct = getscenDownSelectIndexSelct(scenDownSelectIndex);
                            }
                            else
                            {
                                this.pc.waitConnectTime[0] = 0;
                            }
                        }
                        changeScene = true;
                        continueChangeScene = true;
                    }
                    else
                    {
                        this.pc.sda.isNewGame = false;
                        continueChangeScene = false;
                    }
                    break;
                    }
            }
        }

        //提示的运行
        private void runPrompt()
        {
            // The tap test for the bottom-left button is passed 15 as its first argument, and the
            // result is then read as key 15 or 14, the same codes the keyboard confirm uses.
            if (this.tisiButton[0] != -1)
            {
                pc.pointerPressed(suzi_setMenuXOff, 0,
                                    yxpublic.pheight(false),
                                    suzi_gameTitleBackHeight, suzi_gameTitleBackHeight, (int)(yxAlign.yxBottom | yxAlign.yxLeft));
                if (this.pc.getKeyState(suzi_setMenuXOff) || this.pc.getKeyState(button_skip))
                {
                    switch (tisiIndex)
                    {
                        case 0:
                            break;
                        // Confirming the new-game prompt resets the save through autoLoad(0).
                        case (int)setpicIndex.TiSiBackMainMenu://返回游戏选择菜单
                            {
                                autoLoad(0);
                                break;
                            }
                        // Closes the prompt, then goMainMenu(true) saves and switches the canvas
                        // to type 2.
                        case (int)setpicIndex.TiSiGoBackToMain://返回主菜单
                            {
                                setTisi(0);
                                goMainMenu(true);
                                break;
                            }
                        case (int)setpicIndex.TiSiExitGame://退出游戏
                            {
                                YXCanvas.quitApp();
                                break;
                            }
                        // Both branches call actionSet(10), which flips pvs.soundOpening, and then
                        // close the prompt.
                        case (int)setpicIndex.TiSiIsSetYinxiao://是否关闭音效
                            {
                                if (!pvs.soundOpening)
                                {
                                    pvs.soundOpening = false;
                                    actionSet(10, true);//进入设置界面以后
                                }
                                else
                                {
                                    pvs.soundOpening = true;
                                    actionSet(10, true);
                                }
                                setTisi(0);
                                break;
                            }
                        case (int)setpicIndex.TiSiToSavezi://如果虚拟内存和存储卡都没找到那么提示用于存储到sd卡上
                            {
                                autoLoad(1);
                                break;
                            }
                        // Prompt codes not handled here belong to the running scene and go to its
                        // runTisiButton with true for the left button; without a scene the prompt
                        // is just closed.
                        default:
                            if (pc.scene != null && pc.scene.sod != null)
                            {
                                pc.scene.sod.runTisiButton(tisiIndex, true);
                            }
                            else
                            {
                                setTisi(0);
                            }
                            break;
                    }
                    // Clears the handled key and pointer so the press is acted on only once.
                    pc.ReleaseKey();
                    pc.pointerReleased(-1, -1);
                }
            }
            // The right button is read as key 16 (button_skipScene) in the bottom-right corner.
            if (this.tisiButton[1] != -1)
            {
                pc.pointerPressed(button_skipScene, yxpublic.pwidth(false),
                                     yxpublic.pheight(false),
                                    suzi_gameTitleBackHeight, suzi_gameTitleBackHeight, suzi_gameTitleBackHeight);
                if (this.pc.getKeyState(button_skipScene))
                {
                    switch (tisiIndex)
                    {
                        case (int)setpicIndex.TiSiContinueDie:
                            {
                                break;
                            }
                        // Next level: closes the prompt and switches the canvas to type 2.
                        case (int)setpicIndex.TiSiIfEnterAndScene://继续下一关
                            {
                                setTisi(0);
                                pc.setType(2);
                                break;
                            }
                        default:
                            if (pc.scene != null && pc.scene.sod != null)
                            {
                                pc.scene.sod.runTisiButton(tisiIndex, false);
                            }
                            else
                            {
                                setTisi(0);
                            }
                            break;
                    }
                    pc.ReleaseKey();
                    pc.pointerReleased(-1, -1);
                }
            }
            return;
        }


        /// <summary>
        /// Opens prompt tisiIndexs (0 closes it) with the given left and right button rows; -1
        /// leaves a side without a button. Yes/no prompts pass 0 and 4, the rows of button_ok and
        /// button_back.
        /// </summary>
        public void setTisi(int tisiIndexs, int leftButton= -1, int rightButton = -1)
        {
            tisiIndex = tisiIndexs;
            // The text is looked up by the prompt code itself, so each code has a matching public
            // string.
            showTisichar = tisiIndexs == 0 ? null : mvs.getPublicChar(tisiIndexs);

            tisiButton[0] = leftButton;
            tisiButton[1] = rightButton;
            offhTisi = 0;
            offtisitime[0] = 0;
        }
        //设置界面
        private void drawSet(YXGraphics g)
        {
			// Settings screen: two frames of the diagonal strip stacked around the screen centre,
			// with the knight highlight beside the upper one when sound is on and the lower one
			// when it is off.
			Image arrowLight=null;
			drawBackType(g, 0, null, false);
			drawGameTitle(g,sort_gameTitleCharset);
            Image diagonal;
            int diagonalWidth;
            int diagonalHeight;
            int xp = 0;
            int yp = 0;
            diagonal = YXCanvas.yrm.getImage((int)titlepic.diagonal, true, false);
            diagonalWidth = diagonal.getWidth(false);
            diagonalHeight = diagonal.getHeight(false) / 2;
            // With a 40-pixel frame the highlight y is pheight2 - 30 when sound is on and pheight2
            // + 30 when it is off.
            if (pvs.soundOpening)
            {
                xp = yxpublic.pwidth2(false) - diagonalWidth / 2;
                yp = yxpublic.pheight2(false) - 10 - diagonalHeight / 2;
            }
            else
            {
                xp = yxpublic.pwidth2(false) - diagonalWidth / 2;
                yp = yxpublic.pheight2(false) + 10 + diagonalHeight / 2;
            }
            arrowLight = YXCanvas.yrm.getImage((int)listpic.knight, true, false);
			g.drawImage(arrowLight, (float)(yxpublic.pwidth2(false) + 4), (float)yp,
                (int)(yxAlign.yxMiddle | yxAlign.yxCenter), true, true, 0f, false);

            //初始游戏光标
			drawSelect(g,diagonal,0,yxpublic.pwidth2(false),
						yxpublic.pheight2(false)-10,
						diagonalWidth,diagonalHeight,
						(int)(yxAlign.yxBottom | yxAlign.yxCenter));
            //退出游戏
			drawSelect(g,diagonal,1,yxpublic.pwidth2(false),
						yxpublic.pheight2(false)+10,
						diagonalWidth,diagonalHeight,
						button_help);
			//音量

            Image suzi = YXCanvas.yrm.getImage((int)titlepic.suzi, true, false);
            if (suzi != null)
            {
				int suziWidth=suzi.getWidth(false);
				int suziHeight=suzi.getHeight(false)/5;
				// pvs.volumeshow of 1 shows the voiceprompt image instead of the bar; at 0 or
				// below, with sound on and no prompt, the adjustable bar appears.
				if(pvs.volumeshow>0)
				{
					if (pvs.volumeshow < 2)
					{
						Image Voiceprompt=null;
						Voiceprompt = YXCanvas.yrm.getImage((int)titlepic.voiceprompt, true, false);
						if (Voiceprompt != null)
						{
							g.drawImage(Voiceprompt, (float)yxpublic.pwidth2(false), (float)(yxpublic.pheight(false)-50), 
										(int)(yxAlign.yxBottom | yxAlign.yxCenter), true, true, 0f, false);
						}
					}
				}
				else if(pvs.soundOpening&&tisiIndex == 0)
				{
					g.setColor(0x000000,255);
					g.fillRoundRect(yxpublic.pwidth2(false) - 50, yxpublic.pheight(false) - 60, 100, 20, 8, 8, 0, false, true);
					g.setColor(0x00ff00,255);
					// Bar width follows volumeIndex 0 to 2: 100*(i+1)/3 gives 33, 66 and 100
					// pixels.
					g.fillRoundRect(yxpublic.pwidth2(false) - 50,
							yxpublic.pheight(false) - 60,100*(pvs.volumeIndex+1)/3,20, 8, 8, 0, false, true);
				    //减按钮
				    drawSelect(g, suzi, (int)suzi_pt.del, yxpublic.pwidth2(false) - 50, yxpublic.pheight(false) - 60, suziWidth,
							    suziHeight, (int)(yxAlign.yxTop | yxAlign.yxRight));
				    //增按钮
				    drawSelect(g, suzi, (int)suzi_pt.add, yxpublic.pwidth2(false) + 50, yxpublic.pheight(false) - 60, suziWidth,
							    suziHeight, (int)(yxAlign.yxTop | yxAlign.yxLeft));
					// Taps on the minus and plus icons map to actionSet 12 and 13, volume down and
					// up.
					if(pc.pointerPressed(-1, yxpublic.pwidth2(false) - 50, yxpublic.pheight(false) - 60, 
					   suziWidth, suziHeight, (int)(yxAlign.yxTop | yxAlign.yxRight)))
				    {
						actionSet(12, true);
				    }
				    else if(pc.pointerPressed(-1, yxpublic.pwidth2(false) + 50, yxpublic.pheight(false) - 60, suziWidth,
							    suziHeight, (int)(yxAlign.yxTop | yxAlign.yxLeft)))
				    {
						actionSet(13, true);
				    }
				}
                
            }
			// Tapping the row that does not match the current sound state asks for confirmation,
			// and the prompt's left button then toggles sound in runPrompt.
			if(tisiIndex == 0)
            {
				// The bottom-right back button closes settings through actionSet(16).
				if(pc.pointerPressed(-1,yxpublic.pwidth(false),yxpublic.pheight(false)
							,suzi_gameTitleBackHeight,suzi_gameTitleBackHeight,suzi_gameTitleBackHeight) == true)
                {
					actionSet(button_skipScene,true);
				}
				if(pc.pointerPressed(-1,yxpublic.pwidth2(false),yxpublic.pheight2(false) - 10
						,diagonalWidth,diagonalHeight,(int)(yxAlign.yxBottom | yxAlign.yxCenter)) == true)
                {
					if(!pvs.soundOpening)
					{
						setTisi((int)setpicIndex.TiSiIsSetYinxiao,0,4);
					}
				}
				else if(pc.pointerPressed(-1,
						yxpublic.pwidth2(false),yxpublic.pheight2(false) + 10
						,diagonalWidth,diagonalHeight,button_help) == true)
                {
					if (pvs.soundOpening )
					{
						setTisi((int)setpicIndex.TiSiIsSetYinxiao,0,4);
					}
				}
			}
            drawButton(g, button_back, false, false);
        }

        //设置界面的运行
        private void runSet()
        {
            // Keys 12/2 and 13/8 both toggle sound, since actionSet 10 and 11 do the same thing;
            // keys 10/4 and 11/6 step the volume down and up.
            if (this.pc.getKeyState(12) || this.pc.getKeyState(2))
            {
                actionSet(10, true);
                pc.ReleaseKey();
            }
            else if (this.pc.getKeyState(13) || this.pc.getKeyState(8))
            {
                actionSet(11, true);
                pc.ReleaseKey();
            }
            else if (this.pc.getKeyState(10) || this.pc.getKeyState(4))
            {
                actionSet(12, true);
                pc.ReleaseKey();
            }
            else if (this.pc.getKeyState(11) || this.pc.getKeyState(6))
            {
                actionSet(13, true);
                pc.ReleaseKey();
            }
            // Key 16 is checked apart from the chain above, so closing works in the same frame as
            // a change.
            if (this.pc.getKeyState(button_skipScene))
            {
                actionSet(button_skipScene, true);
                pc.ReleaseKey();
            }
            return;
        }

		void drawLoad(YXGraphics g){
		}
		
		void runLoad(){
		}
		
		void paintWinOrOver(YXGraphics g){
		}
		
		void runWinOrOver(){
		}

        //绘制开始动作
        public void drawStartAction(YXGraphics g)
        {
			// The backdrop is placed by maindq: at (0,0) with a top-left anchor, at (pwidth2, 0)
			// with button_help as the anchor, or at (pwidth2, pheight) with anchor 33.
			Image ui = YXCanvas.yrm.getImage((int)titlepic.ui, true, true);
            if (ui != null)
            {
				int align=0;
                int apx = 0;
                int apy = 0;
				switch(maindq)
				{
				case 0:
					align=(int)(yxAlign.yxTop | yxAlign.yxLeft);
					break;
				case 1:
					align = button_help;
					apx = yxpublic.pwidth2(false);
					apy = 0;
					break;
				case 2:
					align = 33;
					apx = yxpublic.pwidth2(false);
					apy = yxpublic.pheight(false);
					break;
				}
				g.drawImage(ui, (float)apx, (float)apy, 
                    align, true, true, 0f, false);
			}
            if (startAction != null)
            {
                startAction.paint(g, Vector3.zero, false, 0, false, true, false, false, false, null, false, 0);
            }
		}

		/// <summary>
		/// On the main menu the animation is built only when no title image is available
		/// (MainTitle, or MainTitle176 on small screens). Otherwise the file is loaded once,
		/// optionally moved to the bottom centre, and the title position is recorded from the free
		/// rectangle of the last frame of action 0.
		/// </summary>
		public void createStartAction(bool ismainMenu, bool isTopAlign){
            if (ismainMenu)
            {
                if (is176Type())
                {
					// Returning early leaves startAction as it was, so drawMainMenu2 draws the
					// title image.
					if(YXCanvas.yrm.getImage((int)titlepic.MainTitle176,true)!=null)return;
				}
                else
                {
					if(YXCanvas.yrm.getImage((int)titlepic.MainTitle,true)!=null)return;
				}
			}
			string filename=null;
			if (pvs.suffix == true)
            {
				filename = _MENUMAINMENUACTIONFILENAME_;
				filename += ".dat";
			}
            else
            {
				filename = _MENUMAINMENUACTIONFILENAME_;
				filename += ".data";
			}
            // Built only once and only when the file exists; a second call keeps the existing
            // sprite.
            if (startAction == null && MathS.isExists(filename, true))
            {
                startAction = new BrewGameSprite(false, filename, null, true, false, -1f, -1f, -1f, -1f, 0, false, true);
                    if (isTopAlign)
                    {
                    }
                    else
                    {
						startAction.setpos(new Vector2((float)yxpublic.pwidth2(false), (float)yxpublic.pheight(false)), 
								0,0);
						transActionPos(startAction, 1);
					}
					
					// pi holds x, y, width and height relative to the sprite; titleX is the
					// rectangle's centre, so x 20 and width 100 on a sprite at 160 gives 230. When
					// not top-aligned the position is measured from the screen bottom centre and
					// titleY is the rectangle's bottom edge.
					short[] pi=startAction.getFreeRect(0,0,startAction.yxd.actionFrameTotals[0]-1);
                    if (pi != null)
                    {
                        titleX = startAction.getX() + pi[0] + pi[2] / 2;
                        if (isTopAlign)
                        {
                            titleY = (startAction.getY() + pi[1]);
                        }
                        else
                        {
                            titleX = yxpublic.pwidth2(false) + pi[0] + pi[2] / 2;
                            titleY = yxpublic.pheight(false) + pi[1] + pi[3];
                        }
                    }
					// Plays once without looping; pvs.addSpeedGrade applies a frame delay offset
					// of -100, and on the main menu playback jumps to the last action.
					startAction.setCycle(false);
                    if (pvs.addSpeedGrade != 0)
                    {
						startAction.setFrameDelayOff(-100);
					}
                    if (ismainMenu)
                    {
						startAction.setActionFrameIndex(startAction.getActionTotal(-1)-1);
					}
			}

		}
        private void runStartAction()
        {
            // Builds the animation on the first call, or goes straight to canvas type 5 when the
            // file is absent.
            if (startAction == null)
            {
                string filename = null;
                if (pvs.suffix == true)
                {
                    filename = _MENUMAINMENUACTIONFILENAME_;
                    filename += ".dat";
                }
                else
                {
                    filename = _MENUMAINMENUACTIONFILENAME_;
                    filename += ".data";
                }
                if (!MathS.isExists(filename, true))
                {
                    pc.setType(5);
                }
                else
                {
                    createStartAction(false, false);
                }

            }
            else
            {
                startAction.run(true, false);
                // At the end of the animation the canvas moves to type 5, and the sprite is
                // dropped if a title image exists, since the main menu then draws that image.
                if (startAction.isPlayActionEnd(1))
                {
                    pc.setType(5);
                    if (is176Type())
                    {
						if(YXCanvas.yrm.getImage((int)titlepic.MainTitle176,true,true)!=null)startAction=null;
					}
                    else
                    {
						if(YXCanvas.yrm.getImage((int)titlepic.MainTitle,true,true)!=null)startAction=null;
					}
				}
			}
		}
        //帮助和关于界面
        private void drawHelpAndAbout(YXGraphics g)
        {
            // Help and about share this screen: from the main menu it is help for code 4 and about
            // otherwise; from the pause menu it is help when the selected position's absolute
            // value is 2.
            Image arrowLight = null;
			drawBackType(g, 0, null, false);
            bool isHelp;
            if (ismainMenu)
            {
                isHelp = this.mainMenuOrderIndex[this.menuSelectIndex] == 4;
            }
            else
            {
                isHelp = Mathf.Abs(this.pauseMenuSelectIndex[0]) == 2;
            }
            int upTile = drawGameTitle(g, isHelp ? sort_gameTitleCharHelp : sort_gameTitleCharAbout, 0);//帮助菜单标题
			// Text area as x, y, width, height, starting 10 pixels below the title; the up and
			// down tap zones are placed on its top and bottom edges.
			int[] r=new int[]{30,//帮助文字占据的区域,依次是 x,y,宽,高,
				upTile+10,yxpublic.pwidth(false)- suzi_help_viewStartY,yxpublic.pheight(false) - upTile*2};
			g.setColor(this.color_GameBeforeColor, 255);
			arrowLight=YXCanvas.yrm.getImage((int)titlepic.charsetup,true,false);

            int arrowLightWidth = arrowLight.getWidth(false);
            int arrowLightHeight = arrowLight.getHeight(false)/4;

            if (ismainMenu)
            {
                drawButton(g, button_back, false, false);
            }
            else
            {
                // When help was opened straight from a scene the right button reads OK, and
                // closing it returns to the scene.
                if (helpgotogame)
                {
                    this.drawButton(g, button_ok, false, false);
                }
                else
                {
                    drawButton(g, button_back, false, false);
                }
            }
            if (tisiIndex == 0)
            {
                int[] ettr = new int[] { arrowLightWidth + 10, arrowLightHeight + 10 };
                if (pvs.addPointerArea)
                {
                    ettr[0] = 100;
                    ettr[1] = 80;
                }
                // The corner button closes the screen with 16, while the zones at the top and
                // bottom of the text area send 12 and 13.
                if (pc.pointerPressed(-1, yxpublic.pwidth(false), yxpublic.pheight(false),
                    suzi_gameTitleBackHeight, suzi_gameTitleBackHeight, suzi_gameTitleBackHeight))
                {
                    actionHelpAndAbout(button_skipScene);
                    pc.pointerReleased(-1, -1);
                }
                else if (pc.pointerPressed(-1, yxpublic.pwidth2(false), r[1] - 1 + 5, ettr[0], ettr[1], 33))
                {
                    actionHelpAndAbout(12);
                    pc.pointerReleased(-1, -1);
                }
                else if (pc.pointerPressed(-1, yxpublic.pwidth2(false), r[1] + r[3] - 5, ettr[0], ettr[1], button_help))
                {
                    actionHelpAndAbout(13);
                    pc.pointerReleased(-1, -1);
                }
            }
        }

        //帮助和关于界面运行
        private void runHelpAndAbout()
        {
            // Keys 12/2 send up, 13/8 down and 16 closes.
            if (pc.getKeyState(12) || pc.getKeyState(2))
            {
                actionHelpAndAbout(12);
                pc.ReleaseKey();
            }
            else if (pc.getKeyState(13) || pc.getKeyState(8))
            {
                actionHelpAndAbout(13);
                pc.ReleaseKey();
            }
            else if (this.pc.getKeyState(button_skipScene))
            {
                actionHelpAndAbout(button_skipScene);
                pc.ReleaseKey();
            }
            return;
        }
        //排行榜界面运行
        private void runTopRated()
        {
            // Key 15 or 14 asks for a rankings connection through actionTopRatedButton; key 16
            // closes the screen.
            if (pc.getKeyState(12) || pc.getKeyState(2))
            {
                actionTopRatedButton(12);
                pc.ReleaseKey();
            }
            else if (pc.getKeyState(13) || pc.getKeyState(8))
            {
                actionTopRatedButton(13);
                pc.ReleaseKey();
            }
            else if (this.pc.getKeyState(suzi_setMenuXOff) || this.pc.getKeyState(button_skip))
            {
                actionTopRatedButton(suzi_setMenuXOff);
                pc.ReleaseKey();
            }
            else if (this.pc.getKeyState(button_skipScene))
            {
                actionTopRatedButton(button_skipScene);
                pc.ReleaseKey();
            }
            return;
        }

		/// <summary>
		/// Delegates to drawMainMenu2.
		/// </summary>
		private void drawMainMenu(YXGraphics g)
        {
			drawMainMenu2(g);
		}


        private void drawMainMenu2(YXGraphics g)
        {
            Image ui = null;
            // A negative slot means its sub-screen is open and replaces the menu entirely; codes
            // without a screen of their own get a plain backdrop with a back button.
            if (this.mainMenuOrder[menuSelectIndex] < 0)
            {
                switch (mainMenuOrderIndex[menuSelectIndex])
                {
                    case 3://设置
						drawSet(g);
                        break;
                    case 4://帮助
                    case 5://关于
                        drawHelpAndAbout(g);
                        break;
                    case 9://排行榜
                        break;
                    case 6://场景选择
                        break;
                    case 1://继续游戏
                        drawLoad(g);
                        break;
                    case 10:
                    case 11:
                    case 8:
                        break;
					case 14://登录
						drawLogIn(g);
						break;
					default:
						drawBackType(g,0,null,false);
                        drawButton(g, button_back, false, false);
						break;
				}
                return;
			}
            // With yxpublic.skipMainMenu set, only open sub-screens are drawn.
            if (yxpublic.skipMainMenu)
            {
                return;
			}
			ui = YXCanvas.yrm.getImage((int)titlepic.ui, true, true);
            if (ui != null)
            {
				// Stretches the ui image over the whole screen: the scale factors are screen size
				// over image size, so a 320-wide image on a 640-wide screen is scaled by 2.
				g.drawRegion(ui, 0, 0, ui.getWidth(false), ui.getHeight(false),
                    0, 0, 0, 0, Vector3.zero, (float)yxpublic.pwidth(true) / ui.getWidth(false), (float)yxpublic.pheight(true) / ui.getHeight(false), 
					
					true, 0f, false, 0f, true);
                //相当于全屏的图片

                if (startAction == null)
                {
                    // Created on demand with the same 640×960 reference and top-centre position
                    // that ChangeScreenOrientation re-applies.
                    startAction = new global::BrewGameSprite(false, "star1");
					startAction.setReferSizeAndZoomRate(new Vector2(640f, 960f));
                    startAction.setpos(new Vector2((float)(yxpublic.pwidth2(false)), 0f), 0, 0);
                    startAction.sod.spriteattribute.initOtherSprite();
                }
                startAction.paint(g, Vector3.zero, false, 0, false, true, false, false, false, null, false, 0);
                startAction.run(true, false);
                // The current frame carries a free rectangle named start; a Button over it
                // confirms the selected entry through actionMainMenuButton(14).
                float[] cc = startAction.getFrameFreeRectCopy("start", 0, true, false);
                if (cc!=null && pc.Button(cc[0], cc[1], cc[2], cc[3],0,string.Empty, true, false))
                {
                    actionMainMenuButton(button_skip);
                }
            }
            // The fallback below, back image plus title, runs only when no sprite exists, which
            // can only happen when the ui image is missing.
            if (startAction != null)
            {
                startAction.paint(g, Vector3.zero, false, 0, false, true, false, false, false, null, false, 0);
            }
            else
            {
                // Resource 4 is drawn with its bottom edge at mid-screen.
                Image menuBack = YXCanvas.yrm.getImage(4, true, false);
                if (menuBack != null)
                {
                    g.drawImage(menuBack, (float)yxpublic.pwidth2(false), (float)(yxpublic.pheight(false) / 2), (int)(yxAlign.yxBottom | yxAlign.yxCenter), true, true, 0f, false);
                }
                Image sortid = null;
                if (!is176Type())
                {
                    sortid = YXCanvas.yrm.getImage((int)titlepic.MainTitle, true, false);
                    if (sortid != null)
                    {
                        // -99999 in both fields means createStartAction never recorded a title
                        // position, so the title is drawn at the top centre instead.
                        if (titleX == titleY && titleX == -99999)
                        {
                            g.drawImage(sortid, (float)(yxpublic.pwidth2(false)), 0, (int)(yxAlign.yxTop | yxAlign.yxCenter), true, true, 0f, false);
                        }
                        else
                            g.drawImage(sortid, titleX, titleY, (int)(yxAlign.yxBottom | yxAlign.yxCenter), true, true, 0f, false);
                    }

                }
                else
                {
                    sortid = YXCanvas.yrm.getImage((int)titlepic.MainTitle176, true, false);
                    if (sortid != null)
                    {
                        if (titleX == titleY && titleX == -99999)
                        {
                            g.drawImage(sortid, (float)(yxpublic.pwidth2(false)), 0, (int)(yxAlign.yxTop | yxAlign.yxCenter), true, true, 0f, false);
                        }
                        else
                            g.drawImage(sortid, titleX, titleY, (int)(yxAlign.yxBottom | yxAlign.yxCenter), true, true, 0f, false);
                    }

                }

            }
        }
		private void runMainMenu()
        {
            // Records that settings and help were reached from the main menu, so closing them
            // flips the main entry.
            ismainMenu = true;
            if (this.mainMenuOrder[menuSelectIndex] < 0)
            {
                switch (mainMenuOrderIndex[menuSelectIndex])
                {
                    case 3://设置
                        runSet();
                        break;
                    case 4://帮助
                    case 5://关于
                        runHelpAndAbout();
                        break;
                    case 9://排行榜
                        runTopRated();
                        break;
                    case 6:
                        break;
                    case 1:
                        runLoad();
                        break;
                    case 10:
                    case 11:
                    case 8:
                        break;
					case 14://登录
						runLogIn();
						break;
					default:
                        // Key 16 closes a sub-screen that has no handler of its own by flipping
                        // the slot back to positive.
                        if (this.pc.getKeyState((int)button_skipScene))
                        {
                            mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                            pc.ReleaseKey();
                        }
						break;
				}
                return;
			}
            // Advances the arrow bounce by one step per frame until it rests at index 4.
            if (menuArrowOffLIndex < 4)
                menuArrowOffLIndex += 1;
            if (menuArrowOffRIndex < 4)
                menuArrowOffRIndex += 1;
            // Keys 10/4 move to the previous entry, 11/6 to the next, and 15, 14 or 5 open the
            // selected entry.
            if (pc.getKeyState(10) || pc.getKeyState(4))
            {
                actionMainMenuButton(10);
                pc.ReleaseKey();
            }
            else if (pc.getKeyState(11) || pc.getKeyState(6))
            {
                actionMainMenuButton(11);
                pc.ReleaseKey();
            }
            else if (this.pc.getKeyState(suzi_setMenuXOff) || this.pc.getKeyState((int)button_skip) || this.pc.getKeyState(5))
            {
                actionMainMenuButton((int)button_skip);
                pc.ReleaseKey();
            }
            return;
		}
        /// <summary>
        /// 场景内各类菜单界面绘制
        /// </summary>
        /// <param name="g"></param>
		private void drawSceneMenu(YXGraphics g)
        {
            // Nothing is drawn without a scene.
            if (pc.scene == null)
            {
                return;
            }

            // While the scene shows its backdrop the menu draws nothing over it.
            if (pc.scene.showBack)
            {
                return;
            }
            // Subtitle page: full backdrop, the zimu image centred and an OK button whose 40 by 40
            // tap zone at the bottom-right corner ends it.
            if (showzimu == 1)
            {
                drawBackType(g, 0, null, false);
				g.drawImage(zimuimg,yxpublic.pwidth2(false),yxpublic.pheight2(false),
                    (int)(yxAlign.yxMiddle | yxAlign.yxCenter), true, true, 0f, false);
                drawButton(g, button_ok, false, false);
                if (tisiIndex == 0 && pc.Button((float)yxpublic.pwidth(false), (float)yxpublic.pheight(false), 40f, 40f, 
					suzi_gameTitleBackHeight, string.Empty, true, false))
                {
                    showzimuOver();
                    pc.pointerReleased(-1, -1);
                }
                return;
            }
            if (tisiIndex == 0 && canShowButton)
            {
                // Once a win or loss is shown only the left OK button appears; its tap test is
                // passed 15, the code runSceneMenu then reads through getKeyState.
                if (pc.scene.iswin != 0 && pc.scene.showWinOrOver == true)
                {
					drawButton(g,button_ok,true,false,false,suzi_LeftRightButtonCharOffY,0,false,0, false);
					pc.pointerPressed(suzi_setMenuXOff, 0,
                                    yxpublic.pheight(false),
                                    55, 55, 36);
				}
			}
			return;

		}
        private void runSceneMenu()
        {
            if (tisiIndex != 0)
            {
                return;
            }
            if (pc.scene == null)
            {
                pc.ReleaseKey();
                return;
            }
            // Runs once per new game: screens narrower than 200 and shorter than 250 skip
            // subtitles, otherwise the zimu image is loaded and showzimu becomes 1, or 2 when the
            // image is missing.
            if (pc.sda.isNewGame && this.newgamestart)
            {
                this.newgamestart = false;
                if (yxpublic.pwidth(false) < 200 && yxpublic.pheight(false) < 250)
                {
                    showzimu = 2;
                }
                else if (showzimu == 0)
                {
                    showzimu = 1;
                    if (this.zimuimg == null)
                    {
                        this.zimuimg = Image.findImage(yxpublic.resImages(false) + "zimu");
                        if (this.zimuimg == null)
                        {
                            showzimu = 2;
                        }
                    }
                }
            }
            // While subtitles show only key 16 responds, and it ends them.
            if (showzimu == 1)
            {
                if (pc.getKeyState(button_skipScene))
                {
                    showzimuOver();
                    pc.ReleaseKey();
                }
                return;
            }
            // During play (iswin 0) key 15 opens the pause menu, but only while both button flags
            // allow it.
            if (pc.scene != null && pc.scene.iswin == 0)
            {
                if (canShowMenuButton && pc.getKeyState(suzi_setMenuXOff) && this.canShowButton)
                {
                    actionScene(suzi_setMenuXOff);
                    pc.ReleaseKey();
                }
            }
            else if (pc.scene != null && pc.scene.showWinOrOver == true)
            {
                // The autosave pass is called every frame but acts once per scene through
                // isGameOverSave; the confirm key then applies the result.
                gameOverSaveAndGoNext(true);
                if (pc.getKeyState(suzi_setMenuXOff) || pc.getKeyState(button_skip))
                {
                    gameOverSaveAndGoNext(false);
                    pc.ReleaseKey();
                }
            }
			return;

		}
        private void changeToScene(int mapindex)
        {
			
			// Acts once until changeScene is cleared. An existing map is selected and started
			// (canvas type 3); otherwise passSceneMax is raised to the index, and a download is
			// prepared when it is below the scene total, else the canvas returns to type 2.
			if(!this.changeScene)
			{
					string filename=yxpublic.resImages(false)+"yxmap";
					filename+=mapindex;
					filename+=".data";
					if(MathS.isExists(filename, true))
					{
						this.pc.sda.selectSceneIndex=mapindex;
						this.pc.setType(3);
					}
					else
					{
						int amxcs=mapindex;
						if(amxcs>this.pc.sda.passSceneMax)
						{
							this.pc.sda.passSceneMax=amxcs;
						}
						if(amxcs<menuAllSceneTotal)
						{
							this.pc.sda.selectSceneIndex=mapindex;
							if(pvs.showNetTiSi==true)
							{
                            this.pc.waitConnectTime[0] = -3;
                            pvs.isConnectDownType = 1;
							pvs.isConnectSuccess=false;
							scenDownSelectIndex=amxcs;
							scenDownSelectIndexSelct=getscenDownSelectIndexSelct(scenDownSelectIndex);
							}
							else
							{
                            this.pc.waitConnectTime[0] = 0;
							}
						}
						else
						{
							this.pc.setType(2);
						}
					}
                // Progress is saved either way; on a return to type 2 it is reset to scene 0 with
                // passSceneMax 0 and saved again.
                this.pc.sda.save(false, true, false);
                    if (this.pc.type == 2)
                    {
                        this.pc.sda.selectSceneIndex = 0;
                        this.pc.sda.passSceneMax = 0;
                        this.pc.sda.save(false, true, false);
                    }
                    this.changeScene = true;
                }
            
		}
        private void drawPauseMenu(YXGraphics g)
        {
            // An open pause entry draws its own screen: help, settings, or for codes 3 and 8 the
            // scene's paintUi.
            if (this.pauseMenuOrder[pauseMenuSelectIndex[0]] < 0)
            {
                switch (pauseMenuOrderIndex[pauseMenuSelectIndex[0]])
                {
                    case 2://帮助
						drawHelpAndAbout(g);
						return;
                    case 1://设置
                        drawSet(g);
                        return;
                    case 7:
                        return;
                    case 3:
                    case 8:
                        pc.scene.sod.paintUi(g);
                        return;
                }
            }
            //GD底色

            g.setColor(this.color_GameBackColor, 255);
            g.fillRect(0, 0, yxpublic.pwidth(false), yxpublic.pheight(false), Vector3.zero, 0, false, true, 0, true, false);
            drawBackType(g, 0, null, false);
            
            // The corner buttons are hidden while a prompt is open, since the prompt draws its own
            // buttons in the same corners.
            if (tisiIndex == 0)
            {
                this.drawButton(g, (int)button_ok, true, false);
                this.drawButton(g, (int)button_back, false, false);
            }
            Image arrowButton = null;
			//文字列表菜单用的背景色
			{
				// Resource 10 is the row background strip handed to drawList.
				int CoherenttuiIndex=10;
				arrowButton=YXCanvas.yrm.getImage(CoherenttuiIndex,true,false);
			}
            Image imgmenusample = YXCanvas.yrm.getImage((int)moenu911.menusample, true, false);
            int imgmenusampleCutHeight = YXCanvas.yrm.getImageCutHeight((int)moenu911.menusample, false);

            Image upberarrow = YXCanvas.yrm.getImage((int)listpic.upberarrow, true, false);
            bool[] unLightArrow = new bool[1];
            bool[] downLightArrow = new bool[1];
            //暂停菜单
            drawList(g, yxpublic.pwidth2(false), suzi_pauseMenuYOff, yxpublic.pheight(false) - suzi_pauseMenuBottomYOff, this.pauseMenuSelect, suzi_PauseMenuButtonTotal,
                    this.pauseMenuSelectIndex, this.pauseMenuStartIndex, this.pauseMenuEndIndex,
                    arrowButton/*界面按钮背景图*/, imgmenusample/*界面按钮上的文字图*/, imgmenusampleCutHeight,
					upberarrow, unLightArrow, downLightArrow, true, false);

            // Arrow taps reported by drawList and the corner buttons feed actionPause: 12 up, 13
            // down, 16 back to the scene, 15 select.
            if (tisiIndex == 0)
            {
                if (unLightArrow[0] == true)
                {
                    this.actionPause(12);
                }
                else if (downLightArrow[0] == true)
                {
                    this.actionPause(13);
                }
                else if (pc.pointerPressed(-1, yxpublic.pwidth(false), yxpublic.pheight(false), 
					suzi_gameTitleBackHeight, suzi_gameTitleBackHeight, suzi_gameTitleBackHeight))
                {
                    this.actionPause(button_skipScene);
                    pc.pointerReleased(-1, -1);
                }
                else if (pc.pointerPressed(-1, 0, yxpublic.pheight(false), suzi_gameTitleBackHeight, suzi_gameTitleBackHeight, 36))
                {
                    this.actionPause(suzi_setMenuXOff);
                    pc.pointerReleased(-1, -1);
                }
            }
        }

        private void runPauseMenu()
        {
            // Input is handled only while the canvas type is 0.
            if (pc.type != 0)
            {
                return;
            }
            ismainMenu = false;
            if (pauseMenuOrder[pauseMenuSelectIndex[0]] < 0)
            {
                switch (pauseMenuOrderIndex[pauseMenuSelectIndex[0]])
                {
                    case 1://设置
                        runSet();
                        return;
                    case 2://帮助
                        runHelpAndAbout();
                        return;
                    case 7:
                        return;
                    case 3:
                    case 8:
                        pc.scene.sod.runUi();
                        return;
                }
            }

            //运动光标页面功能
            if (pc.getKeyState(12) || pc.getKeyState(2))
            {
                actionPause(12);
                pc.ReleaseKey();
            }
            else if (pc.getKeyState(13) || pc.getKeyState(8))
            {
                actionPause(13);
                pc.ReleaseKey();
            }
            // Confirm and back are checked even when an arrow key was handled in the same frame.
            if (this.pc.getKeyState(suzi_setMenuXOff) || pc.getKeyState(button_skip))
            {
                actionPause(suzi_setMenuXOff);
                pc.ReleaseKey();
            }
            else if (this.pc.getKeyState(button_skipScene))
            {
                actionPause(button_skipScene);
                pc.ReleaseKey();
            }
            return;
        }
		/// <summary>
		/// Type 0 draws the bottom bar, type 1 the top bar and -1 both; drawBackType uses 0 or -1.
		/// </summary>
		private void drawTaskBar(YXGraphics g, int type)
        {
            Image arrowDown = null;
			if(type==-1||type==0)
            {
                arrowDown = YXCanvas.yrm.getImage((int)titlepic.arrowdown, true, false);
                if (arrowDown != null)
                {
                    int W = arrowDown.getWidth(false);
                    int H = arrowDown.getHeight(false);
                    // An image at least as wide as the screen is drawn once, centred; a narrower
                    // one is tiled, so a 64-pixel tile on a 240-wide screen is drawn at x 0, 64,
                    // 128 and 192.
                    if (W >= yxpublic.pwidth(false))
                    {
                        g.drawImage(arrowDown, yxpublic.pwidth2(false),
                            yxpublic.pheight(false), (int)(yxAlign.yxBottom | yxAlign.yxCenter), true, true, 0f, false);
                    }
                    else
                    {
                        for (int xp = 0; xp < yxpublic.pwidth(false); xp += W)
                        {
                            g.drawImage(arrowDown, xp
                                , yxpublic.pheight(false) - H, 0, true, true, 0f, false);
                        }
                    }
                }
            }
            if (type == -1 || type == 1)
            {
                arrowDown = YXCanvas.yrm.getImage((int)titlepic.arrowup, true, false);
                if (arrowDown != null)
                {
					int W=arrowDown.getWidth(false);
					int H=arrowDown.getHeight(false);
					if(W>=yxpublic.pwidth(false))
					{
						g.drawImage(arrowDown, yxpublic.pwidth2(false),0,
                                        (int)(yxAlign.yxTop | yxAlign.yxCenter), true, true, 0f, false);
					}
                    else
                    {
                        for (int xp = 0; xp < yxpublic.pwidth(false); xp += W)
                        {
							g.drawImage(arrowDown, xp
								, 0, 0, 
                                        true, true, 0f, false);
						}
					}
				}
			}
		}
		

        /// <summary>
        /// 设置界面的按钮处理
        /// </summary>
        /// <param name="button">按下的按钮的序号</param>
        /// <param name="canchange">是否可改变</param>
        private void actionSet(int button, bool canchange)
        {
            // 12 and 13 step pvs.volumeIndex within 0 to 2 only while the bar is active
            // (volumeshow below 1 and sound on); with canchange a step past either end wraps, so 0
            // down becomes 2. 10 and 11 both toggle sound, and 16 closes the screen by flipping
            // the main or pause entry according to ismainMenu.
            switch (button)
            {
                case 12:
                    if (pvs.volumeshow < 1 && pvs.soundOpening)
                    {
                        if (pvs.volumeIndex > 0)
                        {
                            pvs.volumeIndex--;
                        }
                        else if (canchange == true)
                        {
                            pvs.volumeIndex = 2;
                        }
                    }
                    break;
                case 13:
                    if (pvs.volumeshow < 1 && pvs.soundOpening)
                    {
                        if (pvs.volumeIndex < 2)
                        {
                            pvs.volumeIndex++;
                        }
                        else if (canchange == true)
                        {
                            pvs.volumeIndex = 0;
                        }
                    }
                    break;
                case 10:
                case 11://打开关闭音效 (菜单做成按钮的风格)
                    pvs.soundOpening = !pvs.soundOpening;
                    break;
                case 16://跳过
                    if (ismainMenu)
                    {
                        mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                    }
                    else
                    {
                        pauseMenuOrder[pauseMenuSelectIndex[0]] = (sbyte)(-pauseMenuOrder[pauseMenuSelectIndex[0]]);
                    }
                    break;
                
            }
        }

        /// <summary>
        /// Both 15 and 16 flip the selected main entry, closing its screen.
        /// </summary>
        private void actionConnect(int button)
        {
            switch (button)
            {
                case 15:
                    mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                    break;
                case button_skipScene:
                    mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                    break;
                
            }
        }
        /// <summary>
        /// Callback for network progress: type 1 a finished or cancelled connection, 2 a completed
        /// download, 3 and 98 send the canvas back to type 0 from the main menu. Returns false only
        /// for type 0.
        /// </summary>
        public bool connect(int type)
        {
            switch (type)
            {
                case 0:
                    return false;
                case 1:
                    // Download type 14 settles a pending scene change: a waiting continue is
                    // dropped and the canvas returns to type 0; an in-scene change without
                    // continue goes to type 2 with the scene backdrop shown; with no scene the
                    // continue flag is cleared. Download type 15 only resets the wait counter.
                    if (pvs.isConnectDownType == button_skip)
                    {
                        if (this.changeScene)
                        {
                            if (!this.continueChangeScene)
                            {
                                if (pc.scene == null)
                                {
                                    this.continueChangeScene = false;//修改不下载，强行换场地
                                }
                                else
                                {
                                    this.pc.setType(2);
                                    pc.scene.showBack = true;
                                }
                            }
                            else
                            {
                                continueChangeScene = false;
                                pc.type = 0;
                            }
                        }
                        else
                        {
                            pc.type = 0;
                        }
                        pvs.isConnectDownType = 0;
                    }
                    else if (pvs.isConnectDownType == suzi_setMenuXOff)
                    {
                        this.pc.waitConnectTime[0] = 0;
                    }
                    break;
                case 2:
                    // connectDowninit is consumed once and returns true before anything loads;
                    // otherwise the main menu finishes through autoLoad(2), and the scene menu
                    // starts the downloaded scene and marks it present.
                    if (pvs.connectDowninit == true)
                    {
                        pvs.connectDowninit = false;
                        return true;
                    }
                    else if (this.state == 1)
                    {
                        this.autoLoad(2);
                    }
                    else if (this.state == 2)
                    {
                        this.pc.setType(3);
                        scenexist[this.pc.sda.selectSceneIndex] = true;
                        pc.scene.showBack = true;
                    }
                    break;
                // Types 3 and 98 change nothing on the scene menu (state 2).
                case 3:
                    if (this.state == 2)
                    {
                    }
                    else if (this.state == 1)
                    {
                        this.pc.type = 0;
                    }
                    break;
                case 98:
                    if (this.state == 2)
                    {
                    }
                    else if (this.state == 1)
                    {
                        this.pc.type = 0;
                    }
                    break;
                case 99:
                    break;

            }
            return true;
        }
        #region 场景下载
        /// <summary>
        /// Scene selection input: 16 closes, 12 and 13 move the selection and scroll the window by
        /// one row at its edges, and 15 opens the selected scene.
        /// </summary>
        private void actionDownScene(int button)
        {
            switch (button)
            {
                case 16:
                    mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                    break;
                case 15:
                    // A scene is open only up to passSceneMax, or always when pvs.istestgame is 2;
                    // it starts through autoLoad(3) when its map exists, is downloaded otherwise,
                    // and a locked scene shows the TiSiIsPassScene prompt.
                    if (scenDownSelectIndex <= this.pc.sda.passSceneMax || pvs.istestgame == 2)
                    {
                        int lf = this.pc.sda.getSceneIndex();
                        if (scenexist[scenDownSelectIndex])
                        {
                            this.autoLoad(3);
                        }
                        else
                        {
                            if (pvs.showNetTiSi == true)
                            {
                                this.pc.waitConnectTime[0] = -3;
                                pvs.isConnectDownType = 1;
                                pvs.isConnectSuccess = false;
                            }
                            else
                            {
                                this.pc.waitConnectTime[0] = 0;
                                downselect = scenDownSelectIndex;
                            }
                        }
                    }
                    else
                    {
                        setTisi((int)setpicIndex.TiSiIsPassScene,-1,4);
                    }
                    break;
                case 13:
                    if (scenDownSelectIndex < menuAllSceneTotal - 1)
                    {
                        scenDownSelectIndex++;
                    }
                    if (scenDownSelectIndex > this.scenDownEndIndex)
                    {
                        scenDownStartIndex++;
                    }
                    break;
                case 12:
                    if (scenDownSelectIndex > 0)
                    {
                        scenDownSelectIndex--;
                    }
                    if (scenDownSelectIndex < scenDownStartIndex)
                    {
                        scenDownStartIndex--;
                    }
                    break;
            }
        }
        #endregion


        /// <summary>
        /// 16 closes the rankings screen; 15 asks for a connection with download type 6, with the
        /// wait counter at -3 when pvs.showNetTiSi is set and at 0 otherwise.
        /// </summary>
        private void actionTopRatedButton(int button)
        {
            switch (button)
            {
                case 16://跳过
                    mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                    break;
                case 15:
                    if (pvs.showNetTiSi == true)
                    {
                        this.pc.waitConnectTime[0] = -3;
                        pvs.isConnectDownType = 6;
                        pvs.isConnectSuccess = false;
                    }
                    else
                    {
                        this.pc.waitConnectTime[0] = 0;
                    }
                    break;

            }
        }

        /// <summary>
        /// 界面帮助和关于界面的按钮处理程序
        /// </summary>
        /// <param name="button">按钮的序号</param>
        private void actionHelpAndAbout(int button)
        {
            // 16 closes the screen; help opened from a scene also returns to the scene menu (state
            // 2) and clears helpgotogame.
            switch (button)
            {
                case 12:
                    break;
                case 13:
                    break;
                case 16:
                    if (ismainMenu)
                    {
                        mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                    }
                    else
                    {
                        this.pauseMenuOrder[pauseMenuSelectIndex[0]] = (sbyte)(-this.pauseMenuOrder[pauseMenuSelectIndex[0]]);
                        if (this.helpgotogame == true)
                        {
                            state = 2;
                            this.helpgotogame = false;
                        }
                    }
                    break;

            }
        }
        /// <summary>
        /// 菜单界面按钮引发的动作处理程序
        /// </summary>
        /// <param name="button"></param>
        private void actionMainMenuButton(int button)
        {
            // 10 and 11 move the selection to the previous or next usable slot and restart the
            // matching arrow bounce; 14 opens the selected entry.
            switch (button)
            {
                case 10:
                    // Moving back steps over slots that cannot be used now: product suggestion
                    // (code 8) when pvs.showProductSuggest is off, settings (3) without sound,
                    // continue (1) without a save record, view help (11) when disabled, and any
                    // slot keyed 99 or more. From slot 0 it wraps to the last counted slot, which
                    // is not checked again.
                    if (menuSelectIndex > 0)
                    {
                        menuSelectIndex--;
                        bool isok = false;
                        while (isok == false)
                        {
                            if (!pvs.showProductSuggest && mainMenuOrderIndex[menuSelectIndex] == 8)//产品推荐界面
                            {
                                menuSelectIndex--;
                            }
                            else if (mainMenuOrderIndex[menuSelectIndex] == 3 && !pvs.canuseSound)
                            {
                                menuSelectIndex--;
                            }
                            else if (!saveData.havaRecord() && mainMenuOrderIndex[menuSelectIndex] == 1)
                            {
                                menuSelectIndex--;
                            }
                            else if (canShowViewHelp==false && mainMenuOrderIndex[menuSelectIndex] == 11)
                            {
                                menuSelectIndex--;
                            }
                            else if (mainMenuOrder[menuSelectIndex] < 99)
                            {
                                isok = true;
                            }
                            else
                            {
                                menuSelectIndex--;
                            }
                        }
                    }
                    else
                    {
                        menuSelectIndex = suzi_MainMenuSelectTotal - 1;
                    }
                    // Restarts the left arrow bounce from step 0.
                    menuArrowOffLIndex = 0;
                    break;
                case 11:
                    // Same skip rules moving forward; from the last counted slot it wraps to slot
                    // 0.
                    if (menuSelectIndex < suzi_MainMenuSelectTotal - 1)
                    {
                        menuSelectIndex++;
                        bool isok = false;
                        while (isok == false)
                        {
                            if (!saveData.havaRecord() &&
                                mainMenuOrderIndex[menuSelectIndex] == 1)
                            {
                                menuSelectIndex++;
                            }
                            else if (mainMenuOrderIndex[menuSelectIndex] == 3 && !pvs.canuseSound)
                            {
                                menuSelectIndex++;
                            }
                            else if (!pvs.showProductSuggest && mainMenuOrderIndex[menuSelectIndex] == 8)//产品推荐界面
                            {
                                menuSelectIndex++;
                            }
                            else if (canShowViewHelp==false && mainMenuOrderIndex[menuSelectIndex] == 11)
                            {
                                menuSelectIndex++;
                            }
                            else if (mainMenuOrder[menuSelectIndex] < 99)
                            {
                                isok = true;
                            }
                            else
                            {
                                menuSelectIndex++;
                            }
                        }

                    }
                    else
                    {
                        menuSelectIndex = 0;
                    }
                    menuArrowOffRIndex = 0;
                    break;
                case 14:
                    // Entries with a screen of their own open by negating the slot; rankings also
                    // reload the save, and scene select rebuilds scenexist with init1(1) and
                    // resets its list to the top.
                    switch (mainMenuOrderIndex[menuSelectIndex])
                    {
                        case 0://主菜单新开始
                            enterGame(false);
                            break;
                        case 1://主菜单记录
                            enterGame(true);
                            break;
                        case 4:
                        case 5:
                            mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                            break;
                        case 9://排行榜
                            mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                            pc.sda.load();
                            break;
                        case 7://退出
                            // Returns at once; the exit prompt's left button calls
                            // YXCanvas.quitApp in runPrompt.
                            setTisi((int)setpicIndex.TiSiExitGame, 0, 4);
                            return;
                        case 6://场景选择
                            init1(1);
                            scenDownSelectIndex = 0;
                            scenDownSelectIndexSelct = getscenDownSelectIndexSelct(scenDownSelectIndex);
                            scenDownStartIndex = 0;
                            mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                            return;
                        case 8:
                            mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                            return;
                        case 2:
                            return;
                        case 12:
                            return;
                        default:
                            mainMenuOrder[menuSelectIndex] = (sbyte)(-mainMenuOrder[menuSelectIndex]);
                            break;
                    }
                    break;
            }
        }


#region PauseMenu 暂停菜单界面或动作场景里的按钮响应
        /// <summary>
        /// 12 and 13 move through the pause list via runList, 14 or 15 act on the selected entry,
        /// and 16 returns to the scene menu (state 2).
        /// </summary>
        private void actionPause(int button)
        {
            switch (button)
            {
                case 12://上
                    runList(suzi_PauseMenuButtonTotal, this.pauseMenuSelectIndex, this.pauseMenuStartIndex, this.pauseMenuEndIndex, false);
                    break;
                case 13://下
                    runList(suzi_PauseMenuButtonTotal, this.pauseMenuSelectIndex, this.pauseMenuStartIndex, this.pauseMenuEndIndex, true);
                    break;
                case 14://确定
                case 15://选择
                    // Resume goes back to state 2, return to main menu first shows a confirm
                    // prompt whose left button calls goMainMenu(true), code 4 switches the canvas
                    // to type 3, and the remaining entries open their screen by negating the slot.
                    switch (pauseMenuOrderIndex[pauseMenuSelectIndex[0]])
                    {
                        case 0://恢复游戏
                            state = 2;
                            break;
                        case 1://设置
                            this.pauseMenuOrder[pauseMenuSelectIndex[0]] = (sbyte)(-this.pauseMenuOrder[pauseMenuSelectIndex[0]]);
                            this.setSelectIndex = 0;
                            break;
                        case 2://帮助
                            this.pauseMenuOrder[pauseMenuSelectIndex[0]] = (sbyte)(-this.pauseMenuOrder[pauseMenuSelectIndex[0]]);
                            break;
                        case 5://返回主菜单
                            setTisi((int)setpicIndex.TiSiGoBackToMain, 0, 4);
                            break;
                        case 4:
                            pc.setType(3);
                            break;
                        case 3:
                            this.pauseMenuOrder[pauseMenuSelectIndex[0]] = (sbyte)(-this.pauseMenuOrder[pauseMenuSelectIndex[0]]);
                            break;
                        case 7:
                            this.pauseMenuOrder[pauseMenuSelectIndex[0]] = (sbyte)(-this.pauseMenuOrder[pauseMenuSelectIndex[0]]);
                            break;
                        case 8:
                            this.pauseMenuOrder[pauseMenuSelectIndex[0]] = (sbyte)(-this.pauseMenuOrder[pauseMenuSelectIndex[0]]);
                            break;
                        default:
                            this.pauseMenuOrder[pauseMenuSelectIndex[0]] = (sbyte)(-this.pauseMenuOrder[pauseMenuSelectIndex[0]]);
                            break;
                    }
                    break;
                case 16:
                    state = 2;//回到当前的动作场景菜单运行
                    break;
            }
        }
#endregion
#region SceneMenu动作场景的菜单按键处理
        /// <summary>
        /// 15 opens the pause menu at its first row; 16 opens help directly and sets helpgotogame
        /// so that closing help returns to the scene.
        /// </summary>
        private void actionScene(int button)
        {
			switch(button)
			{
			case 15://选择
				this.pauseMenuSelectIndex[0] = 0;
				state=3;
				pauseMenuStartIndex[0]=0;
                break;
            case 16://帮助
				helpgotogame=true;
                // Only counted slots are searched for code 2; when none matches, the slot already
                // selected is the one opened.
                for (int i = 0; i < suzi_PauseMenuButtonTotal; i++)
                {
                    if (pauseMenuOrderIndex[i] == 2)
                    {
                        this.pauseMenuSelectIndex[0] = i;
                        break;
                    }
                }
                this.pauseMenuOrder[pauseMenuSelectIndex[0]] = (sbyte)(-pauseMenuOrder[pauseMenuSelectIndex[0]]);
				state=3;
				pauseMenuStartIndex[0]=0;
				break;
			}
			return;
		}
#endregion		

		
		/// <summary>
		/// Type 0 fills the screen with the game background, draws the framed panel with images 14
		/// to 16 and, on screens taller than 220, the bottom bar (both bars with drawTop). Type 1
		/// draws the prompt box and ends by setting the prompt text colour.
		/// </summary>
		public void drawBackType(YXGraphics g, int type, int[] rect = null, bool drawTop = false)
        {
            switch (type)
            {
                case 0:
                    g.setColor(this.color_GameBackColor, 255);
                    g.fillRect(0, 0, yxpublic.pwidth(false), yxpublic.pheight(false), Vector3.zero, 0, false, true, 0, true, false);
                    int[] belrect = new int[] { 0, 0, yxpublic.pwidth(false), yxpublic.pheight(false) };
					Image yuan=YXCanvas.yrm.getImage(14,true,false);
                    Image dazuo = YXCanvas.yrm.getImage(15, true, false);
					Image jun=YXCanvas.yrm.getImage(16,true,false);
					g.drawBackRect(belrect, rect, (int)this.color_IntroductionCorner2, 6, 6, yuan, dazuo, jun, true);
                    if (yxpublic.pheight(false) > 220)
                    {
                        if (!drawTop)
                        {
                            drawTaskBar(g, 0);
                        }
                        else
                        {
                            drawTaskBar(g, -1);
                        }
                    }
                    break;
                case 1:
                    // The prompt box is the screen width minus 20 wide and 150 high, or 120 on
                    // screens under 250 pixels tall.
                    int xp = suzi_TiSiHeight240;
                    if (yxpublic.pheight(false) < 250)
                    {
                        xp = suzi_TiSiHeight208;
                    }
                    int[] sc = new int[4];
                    sc[0] = MathC.getAnchorX(yxpublic.pwidth2(false), yxpublic.pwidth(false) - 20, 3);
                    sc[1] = MathC.getAnchorY(yxpublic.pheight2(false), xp, 3);
                    sc[2] = yxpublic.pwidth(false) - 20;
                    sc[3] = xp;
                    // With pvs.bigFont the box starts at x -9 and is 18 pixels wider than the
                    // screen, so its frame extends past both edges, centred vertically.
                    if(pvs.bigFont)
                    {
                        sc[0] = -9;
                        sc[1] = yxpublic.pheight2(false)-xp/2;
                        sc[2] = yxpublic.pwidth(false)+18;
                        sc[3] = xp;
                    }
                    Image yuan1 = YXCanvas.yrm.getImage((int)titlepic.yuan, true, false);
					Image jian12=YXCanvas.yrm.getImage((int)titlepic.jian12,true,false);
					Image jian22=YXCanvas.yrm.getImage((int)titlepic.jian22,true,false);
					g.drawBackRect(sc, rect, this.color_TiSiBackColor, 6, 6,
									yuan1, jian12, jian22, true);
					g.setColor(this.color_TiSiBeforeColor, 255);
                    break;
            }
		}
		/// <summary>
		/// Draws title row titleSortIndex of strip 20 at the top centre and returns the y just
		/// below it.
		/// </summary>
		public int drawGameTitle(YXGraphics g, int titleSortIndex, int offy = 0)
        {
            Image charset = YXCanvas.yrm.getImage(20, true, false);
            int charsetWidth = charset.getWidth(false);
            int charsetHeight = YXCanvas.yrm.getImageCutHeight(20, false);
            drawSelect(g, charset,
                titleSortIndex, yxpublic.pwidth2(false), suzi_gameTitleCharYOff + offy,
                        charsetWidth, charsetHeight,
					(int)(yxAlign.yxTop | yxAlign.yxCenter));
			
			// A 24-pixel row with offy 0 returns 32, which drawHelpAndAbout uses as the top of its
			// text area.
			return 8+charsetHeight+offy;
		}
		private void drawString(YXGraphics g, string str)
        {
			
		}
		/// <summary>
		/// Releases images, clears both scene change flags and returns to the scene menu state.
		/// </summary>
		public void changeSceneTo()
        {
            cleanImageAddress();
			changeScene=false;
			continueChangeScene=false;
			state=2;
		}
        /// <summary>
        /// Adjusts action 0 of a sprite in place for the current screen height, using fy = 400 -
        /// pheight. Each frame's first attributes[8] cuts (element 5) and first attributes[9] rects
        /// (element 1) are tested: type 0 subtracts fy where 400 plus the value exceeds pheight,
        /// type 1 adds fy where 400 plus the value is below 200. With pheight 320, fy is 80 and
        /// -250 becomes -170 under type 1.
        /// </summary>
        public void transActionPos(BrewGameSprite bs, int transType)
        {
            int fy = 400 - yxpublic.pheight(false);
            for (int sa = 0; sa < 1; sa++)
            {
                int ii = bs.yxd.actionFrameTotals[sa];
                for (int pp = 0; pp < ii; pp++)
                {
                    for (int po = 0; po < bs.yxd.allActionFrameAttributes[sa][pp][8]; po++)
                    {
                        float[] ts = bs.yxd.allActionFrameCuts[sa][pp][po];
                        switch (transType)
                        {
                            case 0:
                                if (400 + ts[5] > yxpublic.pheight(false))
                                {
                                    ts[5] -= (short)fy;
                                }
                                break;
                            case 1:

                                if (400 + ts[5] < 200)
                                {
                                    ts[5] += (short)fy;
                                }
                                break;
                        }
                    }
                    for (int po = 0; po < bs.yxd.allActionFrameAttributes[sa][pp][9]; po++)
                    {
                        short[] ettt = bs.yxd.allActionRects[sa][pp][po];
                        switch (transType)
                        {
                            case 0:
                                if (400 + ettt[1] > yxpublic.pheight(false))
                                {
                                    ettt[1] -= (short)fy;
                                }
                                break;
                            case 1:
                                if (400 + ettt[1] < 200)
                                {
                                    ettt[1] += (short)fy;
                                }
                                break;
                        }
                    }
                }

            }

        }
        /// <summary>
        /// Returns selectIndex unchanged; getmapindex is not used.
        /// </summary>
        int getscenDownSelectIndexSelct(int selectIndex, bool getmapindex = false)
        {
            return selectIndex;
        }
        /// <summary>
        /// Marks subtitles finished so runSceneMenu and drawSceneMenu go on to normal play, and
        /// drops the image reference.
        /// </summary>
        public void showzimuOver()
        {
            showzimu = 2;
            zimuimg = null;
        }
        /// <summary>
        /// Flags a new game in both the save data and the menu, so runSceneMenu makes its subtitle
        /// decision once more.
        /// </summary>
        public void newGameInit()
        {
            pc.sda.isNewGame = true;
            newgamestart = true;
        }
        /// <summary>
        /// True for screens at most 220 pixels wide and at most 220 tall; these use the
        /// MainTitle176 image.
        /// </summary>
        public bool is176Type()
        {
            return yxpublic.pwidth(false) <= 220 &&
				!(yxpublic.pheight(false) > 220);
            
        }
        /// <summary>
        /// Builds the map file name from the value stored in the scene table at scenIndex (object
        /// 55 when ccMap is null), not from the index itself; an index past the table returns an
        /// empty string.
        /// </summary>
        public string getSceneMapName(int scenIndex, sbyte[] ccMap)
        {
            if (ccMap == null)
            {
                ccMap = (sbyte[])mvs.loadObject(55);
            }
            if (scenIndex >= ccMap.Length)
            {
                return string.Empty;
            }
            string mapname = yxpublic.resImages(false) + "yxmap";
            mapname += ccMap[scenIndex];
            mapname += ".data";
            return mapname;
        }

        /// <summary>
        /// Optionally saves, switches the canvas to type 2 with scene type 0, and preselects slot 1
        /// when a save record exists.
        /// </summary>
        public void goMainMenu(bool save1)
        {
			if(save1)
            {
				pc.sda.save(false,true,false);
			}
			pc.setType(2);
			pc.setSceneType(0,true);
            if (global::saveData.havaRecord() == true)
            {
                menuSelectIndex = 1;
            }
		}
        /// <summary>
        /// 0 returns to the main menu with a save; 1 switches the canvas to type 3 with scene type
        /// 0.
        /// </summary>
        public void goOverMenu(sbyte backType)
        {
            switch (backType)
            {
                case 0:
                    goMainMenu(true);
                    break;
                case 1:
                    pc.setType(3);
                    pc.setSceneType(0, true);
                    break;
            }
        }
        /// <summary>
        /// Called each frame while the scene's result shows; autosave true is the automatic pass
        /// and false the pass run when confirm is pressed.
        /// </summary>
        public void gameOverSaveAndGoNext(bool autosave)
        {
            if (autosave)
            {
                if (pc.scene != null && !pc.scene.isGameOverSave)
                {
                    if (pc.scene != null)
                    {
						bool backToMain=false; 
                        if (pc.scene.iswin == (int)isWinMarkType.win)
                        {
                        }
                        else if (pc.scene.iswin == (int)isWinMarkType.win)
                        {
                        }
                        else
                        {
							// Progress is snapshotted before it is advanced, so the confirm pass
							// can restore it and advance again from the same point.
							yctemp[0] = pc.sda.selectSceneIndex;
							yctemp[1] = pc.sda.passSceneMax;
    						string mapname1 = getSceneMapName(pc.sda.selectSceneIndex + 1, null);
                            if (MathS.isExists(mapname1, true))
                            {
                                pc.sda.selectSceneIndex += 1;
                            }
                            else
                            {
                                // At scene 3 with passSceneMax 2 and no map for 4, passSceneMax
                                // becomes 4, and scene 4 is selected when 4 is below
                                // menuAllSceneTotal.
                                int apmxcs1 = pc.sda.selectSceneIndex + 1;
                                if (apmxcs1 > pc.sda.passSceneMax)
                                {
                                    pc.sda.passSceneMax = apmxcs1;
                                }
                                if (apmxcs1 < menuAllSceneTotal)
                                {
                                    pc.sda.selectSceneIndex += 1;
                                }
                                else
                                {
									backToMain=true;
                                }
                            }
							// The score is collected and saved; past the last scene the save is
							// written again with its third flag set and the record is cleared.
							pc.scene.getJiFen();
							pc.sda.save(false,true,false);
						if (backToMain)
                            {
                            pc.sda.save(false,true, true);
                            saveData.clearRecord();
							}
                        }
						
                        pc.scene.isGameOverSave = true;
                    }
                }
            }
            else
            {
                // Confirm pass: a win returns to the main menu with a save. Otherwise progress is
                // restored from yctemp and advanced again: the next scene starts when its map
                // exists, a download is prepared when it is within the total, and after the last
                // scene the canvas returns to type 2 and the record is cleared.
                if (pc.scene != null)
                {
                    if (pc.scene.iswin == (int)isWinMarkType.win)
                    {
                        if (this.changeScene == false)
                        {
                            this.changeScene = true;
                            goOverMenu((sbyte)(0));
                        }

                    }
                    else if (this.changeScene == false)
                    {
						if (pc.scene.iswin == (int)isWinMarkType.win)
						{
							goOverMenu((sbyte)(0));
						}
                        else
                        {
                            bool cbbs=false;
							pc.sda.selectSceneIndex =yctemp[0];
							pc.sda.passSceneMax =yctemp[1];
    						string mapname1 = getSceneMapName(pc.sda.selectSceneIndex + 1, null);
                            if (MathS.isExists(mapname1, true))
                            {
                                pc.sda.selectSceneIndex += 1;
                                this.pc.setType(3);
                            }
                            else
                            {
                                int apmxcs1 = pc.sda.selectSceneIndex + 1;
                                if (apmxcs1 > pc.sda.passSceneMax)
                                {
                                    pc.sda.passSceneMax = apmxcs1;
                                }
                                if (apmxcs1 < menuAllSceneTotal)
                                {
                                    pc.sda.selectSceneIndex += 1;
                                    // The wait counter is reset to 0 and, when pvs.showNetTiSi is
                                    // set, changed to -3 with download type 1 requested for the
                                    // new scene.
                                    this.pc.waitConnectTime[0] = 0;
                                    if (pvs.showNetTiSi == true)
                                    {
                                    this.pc.waitConnectTime[0] = -3;
                                    pvs.isConnectDownType = 1;
                                    pvs.isConnectSuccess = false;
                                    scenDownSelectIndex = apmxcs1;
                                    scenDownSelectIndexSelct = getscenDownSelectIndexSelct(scenDownSelectIndex);
                            		}
                                }
                                else
                                {
                                    pc.setType(2);
                                    pc.setSceneType(0, true);
									cbbs=true;
                                }
                            }
							
                            // Returning to the menu saves with the third flag set; staying in play
                            // saves normally.
                            if (pc.type == 2)
                            {
                            pc.sda.save(false, true, true);
							if(cbbs)
								{
                            saveData.clearRecord();
								}
								
                            }
                            else
                            {
                            pc.sda.save(false, true, false);
                            }
                        }
                        this.changeScene = true;
                    }
                }
            }
        }
        /// <summary>
        /// Selects the first counted slot whose action code is selectIndex and leaves the selection
        /// unchanged when none matches; jump then opens that slot's screen.
        /// </summary>
        public void goMainMenuSelectIndex(int selectIndex, bool jump = false)
        {
            for (int i = 0; i < suzi_MainMenuSelectTotal; i++)
            {
                if (mainMenuOrderIndex[i] == selectIndex)
                {
                    menuSelectIndex = i;
                    break;
                }
            }
            if (jump)
            {
                this.mainMenuOrder[menuSelectIndex] = (sbyte)(-this.mainMenuOrder[menuSelectIndex]);
            }
        }

        /// <summary>
        /// Login screen drawn with IMGUI calls: a grey band, labels, two text fields, and a
        /// top-left button that marks the game as local and continues through enterGame(true).
        /// </summary>
        public void drawLogIn(YXGraphics g) 
        {
            g.setColor(0xc2c2c3, 255);
            g.fillRect(0f, yxpublic.pheight2(false) - suzi_gameTitleBackHeight, yxpublic.pwidth(false), 80f, Vector3.zero, 0, true, true, 0f, true, false);
            g.setColor(0x00ff00, 255);
            g.drawString(new GUIContent("登录游戏"), yxpublic.pwidth2(false), 0f,
                (int)(yxAlign.yxTop | yxAlign.yxCenter),false, false);
            g.drawString(new GUIContent("帐号:"), yxpublic.pwidth2(false), yxpublic.pheight2(false) - 10, 
                (int)(yxAlign.yxMiddle | yxAlign.yxRight), false, false);
            g.drawString(new GUIContent("密码:"), yxpublic.pwidth2(false), yxpublic.pheight2(false) + 10,
                (int)(yxAlign.yxMiddle | yxAlign.yxRight), false, false);

            // The fields return the edited text every frame, so logName and password always hold
            // what is on screen.
            logName = g.drawTextFiled(new float[] { yxpublic.pwidth2(false), yxpublic.pheight2(false) - 20, 100f, 20f }, logName, -1);
            password = g.drawTextFiled(new float[] { yxpublic.pwidth2(false), yxpublic.pheight2(false), 100f, 20f }, password, -1);

            // GUI.Button returns true only in the frame the button is clicked, so the game is
            // entered once per click.
            if (GUI.Button(new Rect(0, 0, 100, 100), "直接进入游戏"))
            {
                PublicInterfaceBase.localGame = true;
                enterGame(true);
            }

        }
        /// <summary>
        /// Does nothing while pc.connectIng is nonzero; the login button stops the canvas's
        /// coroutines and starts LogIning.
        /// </summary>
        public void runLogIn()
        {
            if (pc.connectIng != 0)
            {
                return;
            }
            YXGraphics.g.setColor(0x00ff00, 255);
            if (pc.Button((float)yxpublic.pwidth(true), (float)yxpublic.pheight(true), 40f, 40f, suzi_gameTitleBackHeight,"登录",true,false))
            {
                pc.StopAllCoroutines();
                pc.StartCoroutine(LogIning());
                pc.pointerReleased(-1, -1);
            }
        }
        IEnumerator LogIning()
        {
			yield return 0;
		}
    	private IEnumerator waitSeconds()
        {
            yield return new WaitForSeconds(5);
        }
        
		public void connect_black()
        {
		}

        /// <summary>
        /// Selects the slot with code 14 and opens it, so the main menu draws drawLogIn and runs
        /// runLogIn.
        /// </summary>
        public void goToLogIn()
		{
			goMainMenuSelectIndex(14,true);
		}


		/// <summary>
        /// 进入游戏
		/// </summary>
		/// <param name="continues">true表示为继续游戏 false表示为新游戏</param>
        public void enterGame(bool continues)
        {
            // Continue goes through autoLoad(5). A new game asks first when a save record exists,
            // because confirming runs autoLoad(0), which resets the save; otherwise it goes
            // through autoLoad(4).
            if (continues)
            {
                autoLoad(5);
            }
            else
            {
                showzimu = 0;
                if (global::saveData.havaRecord() == true)
                {
                    setTisi((int)setpicIndex.TiSiBackMainMenu, 0, 4);
                }
                else
                {
                    autoLoad(4);
                }
            }
			// Either way the orientation callback set in the constructor is removed, so later
			// orientation changes no longer move startAction.
			pc.ChangeScreenOrientation = null;
        }
        

	}

}
