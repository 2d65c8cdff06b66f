/*
 * Drives one game screen in a Unity app. It supports two kinds of screen. One is a uGUI prefab
 * frame, loaded by name from a folder index and optionally cached in a static dictionary. The
 * other is an older sprite-sheet frame, redrawn every paint by paintAllItem and paintItem. The
 * constructor stores the scene, data and GameUi chain and claims pointer input. init and initIndex
 * then resolve frame indices and register rotation, home-key and mesh callbacks. setFrameTo picks
 * the active frame, and isNewUI decides which kind is used. Prefab controls reach the virtual
 * ButtonClick/Down/UP/Drag hooks through EventTriggerListener, and sprite controls reach the draw*
 * hooks, all of which subclasses override. dispose tears everything down, deferred one frame
 * unless the app is quitting.
 */
using YXRenderMode = UnityEngine.RenderMode;
using Graphics = quavoza.YXGraphics;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine.UI;
using quavoza;
using System.Reflection;

[System.Reflection.Obfuscation(Exclude = true)]
public class YXbaseUIInterFace : YXbaseInterFace {
	/// <summary>
	/// Static cache of prefab frame objects keyed by frame name, shared by every instance. Entries
	/// are added only when setFrameTo runs with hideFrameObject true. A cached frame is deactivated
	/// rather than destroyed when its screen is disposed, and setFrameTo reactivates it on the next
	/// visit.
	/// </summary>
	private static Dictionary<string, GameObject> frameObjects = null;
	/// <summary>
	/// Name passed to the last setFrameTo call, used by UIGameObjectIsExist to look up the cache.
	/// </summary>
	private string newUIFrameName = null;
	private bool isNewCreated = false;
	/// <summary>
	/// Mode switch set by the setUIGroupTo overloads. 0 means old sprite frames only, 1 means
	/// prefab folder frames only, 2 means both. In mode 1, paintAllItem and paintUserDefined return
	/// early.
	/// </summary>
	public int isNewUI = 0;
	private string newUIFolder = null;
	/// <summary>
	/// Frame name to index map for the current prefab folder. It is filled in file order from the
	/// folder's .bytes index by setUIGroupTo(string), and extended by addUIToUIFolder.
	/// </summary>
	private Dictionary<string, int> newUIFolderFrameName = null;
	public GameObject curFrameObj = null;
	public int version = 0;
	public string adminVersion = "";
	public static quavoza.Image caBackImage = null;//需要的，手动释放
	public static GameObject caBackObject = null;//有绘图管理 不需要手动释放
	private static bool showCaBackObject = false;

	/// <summary>
	/// Index of the frame currently shown. In mode 1 it comes from the folder map; in modes 0 and 2
	/// it comes from the sprite data, which overrides the folder value in mode 2. It indexes
	/// allFrameRectName, extendAttribute and frameFreeRects.
	/// </summary>
	public int FRAMEINDEX = 0;
	public Scene scen = null;
	public SceneData sd = null;
	public GameUi gui = null;
	public SceneDataUI sdu = null;
	public int groupIndex = -1;
	/// <summary>
	/// Indices of the resource frames named "B", "T", "N" and so on inside gui.uispres. initIndex
	/// looks them up by name, and they are passed as the layer argument to drawRegion when
	/// paintAllItem draws buttons and text.
	/// </summary>
	public int R_B;
	public int R_T;
	public int R_N;
	public int R_I;
	public int R_L;
	public int R_SLIDER;
	public int R_S;
	public int R_BACK;
	public int R_OTHER;
	public RotateUI rui;
	public static bool captureImageSuccess = false;//截取屏幕成功状态

	/// <summary>
	/// Constructor arguments held until the first initIndex; activeVersion makes sure setVersion
	/// runs only that first time.
	/// </summary>
	private string adminVersion1;
	private int version1;
	private bool activeVersion;

	/// <summary>
	/// When true, init calls initDelegate so subclasses can attach network listeners.
	/// </summary>
	protected bool connectListen;
	private bool serverisClosed;
	protected bool otherPlayerSynchronousDataing;
	private Thread waiotherPlayerSynchronousData;
	/// <summary>
	/// Decides the fate of curFrameObj in dispose2: deactivate it (true) or destroy it (false).
	/// setFrameTo overwrites it from its hideFrameObject argument whenever it loads or reuses a
	/// prefab frame.
	/// </summary>
	private bool hideFrameObjects = true;

	/// <summary>
	/// Requires scen.sod.sdu.gui to be fully populated, because each link is dereferenced in turn.
	/// Pointer input is routed to this instance's PointerState immediately. initIndex and
	/// activeFrame(true) re-register it later, so the screen most recently activated receives
	/// input.
	/// </summary>
	public YXbaseUIInterFace(Scene scen1, bool connectListen1, string adminVersion, int version) {
		scen = scen1;
		sd = scen.sod;
		sdu = sd.sdu;
		gui = sdu.gui;
		connectListen = connectListen1;
		adminVersion1 = adminVersion;
		version1 = version;
		activeVersion = true;
		YXCanvas.canvas.PointerState = PointerState;
		GDW_PlayerPrefs.init();
	}

	public GameObject uiGameObject = null;
	public float offx = 0;
	public float offy = 0;
	/// <summary>
	/// Stores offsets that the GAMEOBJECT_BACK_IMAGE branch of paintItem adds to its draw position;
	/// drawFrame sets them before drawing a frame elsewhere on screen.
	/// </summary>
	public void setDrawPos(float offx1, float offy1) {
		offx = offx1;
		offy = offy1;
	}

	//设置加载UI位置
	private void LoadingMoveUI_RectTramsformTovalueUpdated(Vector2 p) {
		// Tween callback for each step. The loading panel follows the moving frame, one screen
		// width to its left. For example, with a width of 1080 and the frame at x = 540, the panel
		// sits at -540, so it slides out as the frame slides in.
		Rect rt = YXNewUIExtendAttribute.getScreenPos(GDW_PublicDefine.loadPrefab_ri.gameObject, Vector2.zero);
		rt.x = p.x - LoadingMoveScreenWidth;
		YXNewUIExtendAttribute.setScreenPos(GDW_PublicDefine.loadPrefab_ri.gameObject, Vector2.zero, new Vector2(rt.x, rt.y));
	}
	private void LoadingMoveUI_allCompleteCallBack(string str) {
		// On completion the loading panel is snapped back to x = 0. Then either the caller's
		// callback runs or the default loadOver runs, never both.
		RectTransform rtf = GDW_PublicDefine.loadPrefab_ri.GetComponent<RectTransform>();
		Vector2 anchoredPosition = rtf.anchoredPosition;
		anchoredPosition.x = 0;
		rtf.anchoredPosition = anchoredPosition;
		if (LoadingCallBack != null) {
			LoadingCallBack();
		} else {
			this.loadOver();
		}
	}
	public float LoadingMoveScreenWidth = 0;
	public Action LoadingCallBack;
	public virtual void LoadingMoveUI(float waitTime = 0, Action LoadingCallBack1 = null) {
		// When a guide step is active (newGuidIndex is not -1), the slide is skipped and loading
		// ends at once. Otherwise the animation moves for 1 second with no start delay, at 0.8
		// loading alpha.
		if (GDW_PlayerPrefs.newGuidIndex != -1) {
			this.loadOver();
		} else {
			LoadingCallBack = LoadingCallBack1;
			GDW_PublicDefine.setLoadAlpha(0.8f);
			LoadingMoveUI1(waitTime, 1, 0, LoadingMoveUI_RectTramsformTovalueUpdated, LoadingMoveUI_allCompleteCallBack);
		}
	}

	public void LoadingMoveUI1(float waitTime = 0, float moveTime = 0.5f, float delayTime = 0.2f, Action<Vector2> RectTramsformToCallBack = null
		, Action<string> allCompleteCallBack = null) {
		// The coroutine runs on YXCanvas.canvas, because this class is not a MonoBehaviour and
		// cannot start coroutines itself.
		YXCanvas.canvas.StartCoroutine(LoadingMoveUI2(waitTime, moveTime, delayTime, RectTramsformToCallBack, allCompleteCallBack));
	}

	private IEnumerator LoadingMoveUI2(float waitTime = 0, float moveTime = 0.5f, float delayTime = 0.2f, Action<Vector2> RectTramsformToCallBack = null
		, Action<string> allCompleteCallBack = null) {
		if (waitTime != 0) {
			yield return new WaitForSeconds(waitTime);
		}
		// Requires curFrameObj, so it works only after setFrameTo has loaded a prefab frame. The
		// frame is first parked one canvas width to the right, and that width is saved for the
		// loading-panel callback; the tween then brings it back to x = 0.
		RectTransform rtf = curFrameObj.GetComponent<RectTransform>();
		Vector2 anchoredPosition = rtf.anchoredPosition;
		RectTransform pr = paintCanvas.getCanvas(0).GetComponent<RectTransform>();
		anchoredPosition.x = pr.sizeDelta.x;
		LoadingMoveScreenWidth = anchoredPosition.x;
		rtf.anchoredPosition = anchoredPosition;

		// Each call adds a fresh YXITweenLerp component. Moving starts only when start is set
		// after the optional delay, so the frame stays parked off screen during the wait.
		YXITweenLerp yxi2 = curFrameObj.AddComponent<YXITweenLerp>();
		yxi2.RectTramsformToCallBack = RectTramsformToCallBack;
		yxi2.allCompleteCallBack = allCompleteCallBack;
		Vector3 v3 = Vector3.zero;
		yxi2.position = v3;
		yxi2.allTime = moveTime;
		yxi2.moveType = YXITweenLerp.MoveType.RectTramsformTo;
		yxi2.easeMoveType = iTween.EaseType.easeInOutElastic;
		if (delayTime != 0) {
			yield return new WaitForSeconds(delayTime);
		}
		yxi2.start = true;
	}

	/// <summary>
	/// true:开启关闭动态屏幕顶点合并
	/// </summary>
	/// <param name="open"></param>
	public void optimizationDrawMesh(bool open) {
		// The argument is inverted: passing true clears YXSpriteData.checkRepeat, and false sets
		// it.
		YXSpriteData.checkRepeat = !open;
	}
	//设置loadOver
	public void openLoadOver() {
		// Installs loadOver as the data layer's end-of-loading hook; loadOver clears that hook
		// again so it fires once per openLoadOver.
		sdu.loadOver = this.loadOver;
	}

	//加载即将完
	public virtual void loadOver() {
		// Resets the loading UI to type 0 and removes the hook installed by openLoadOver;
		// overrides should call the base to keep that one-shot behaviour.
		sdu.yxloadUI.setIsLoadingType(0);
		sdu.loadOver = null;
	}

	/**
     * state 0 按下 1 移动 2 抬壳 3 不区分按下还是移动
 
     */
	public virtual void PointerState(int state, float px, float py) {
		// Branches on scen.pc.pointerState rather than the state argument. The base takes no
		// action in any branch, so subclasses override it to receive pointer events from the
		// canvas.
		switch (scen.pc.pointerState) {
			case -1: {
					break;
				}
			case 1:
			case 3: {
					break;
				}
			case 0: {
					break;
				}
			case 2: {
					break;
				}
		}
	}

	/**
	 * 版本
	 */
	public void setVersion(string adminVersion1, int version1) {
		// Only runs when showVersion is on. The string table from mvs is searched for the first
		// entry containing adminVersion1 as a substring. The matching link folder's version.bytes
		// is then decoded as strict UTF-8, which throws on invalid bytes, and parsed as the
		// version number. With no match or no file, the version argument is kept.
		if (yxpublic.showVersion) {
			adminVersion = adminVersion1;
			version = version1;
			string[] adminVersionArray = (string[])mvs.getYXVar(207);
			string[] linkDataArray = (string[])mvs.getYXVar(208);
			for (int i = 0; i < adminVersionArray.Length; i++) {
				if (adminVersionArray[i].IndexOf(adminVersion1) != -1) {
					string linkData = linkDataArray[i];
					byte[] data = (byte[])yxpublic.Resources_Load(linkData + "/version.bytes");
					if (data != null) {
						UTF8Encoding uTF8Encoding = new UTF8Encoding(false, true);
						String str = uTF8Encoding.GetString(data, 0, data.Length);
						version = Integer.parseInt(str);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// 检查之前的ui是否存在 如果不存在需要创建
	/// </summary>
	public bool isNewCreatedUI() {
		// False after setFrameTo reused a cached prefab frame, true after any other setFrameTo
		// call; subclasses use it to decide whether freshly loaded controls need setting up.
		return isNewCreated;
	}

	/// <summary>
	/// 查询UI物体是否存在
	/// </summary>
	/// <returns></returns>
	public bool UIGameObjectIsExist() {
		// True only for frames kept in the static cache, which means frames loaded with
		// hideFrameObject true.
		if (frameObjects != null && newUIFrameName != null && frameObjects.ContainsKey(newUIFrameName)) {
			return true;
		}
		return false;
	}

	public void setCanvas(YXRenderMode rm, Camera camera) {
		if (paintCanvas.unityCanvas == null) {
			return;
		}
		// The canvas object is switched off and on after changing its render mode and camera, so
		// the canvas reinitialises with the new settings.
		paintCanvas.unityCanvas.renderMode = rm;
		paintCanvas.unityCanvas.worldCamera = camera;
		paintCanvas.unityCanvas.gameObject.SetActive(false);
		paintCanvas.unityCanvas.gameObject.SetActive(true);
	}

	private void OnButtonClick(GameObject go) {
		// The click, down, up and drag handlers all ignore objects lacking a
		// YXNewUIExtendAttribute or an enabled Selectable. Down turns YXInput off, and up and
		// click turn it back on, so game input stays off while a UI control is pressed.
		YXNewUIExtendAttribute ex = go.GetComponent<YXNewUIExtendAttribute>();
		if (ex != null) {
			Selectable s = go.GetComponent<Selectable>();
			if (s == null) {
				return;
			}
			if (!s.enabled) {
				return;
			}
			YXInput.enabled = true;
			ButtonClick(ex);
		}
	}

	private void OnButtonDown(GameObject go) {
		YXNewUIExtendAttribute ex = go.GetComponent<YXNewUIExtendAttribute>();
		if (ex != null) {
			Selectable s = go.GetComponent<Selectable>();
			if (s == null) {
				return;
			}
			if (!s.enabled) {
				return;
			}
			YXInput.enabled = false;
			ButtonDown(ex);
		}
	}

	private void OnButtonUP(GameObject go) {
		YXNewUIExtendAttribute ex = go.GetComponent<YXNewUIExtendAttribute>();
		if (ex != null) {
			Selectable s = go.GetComponent<Selectable>();
			if (s == null) {
				return;
			}
			if (!s.enabled) {
				return;
			}
			YXInput.enabled = true;
			ButtonUP(ex);
		}
	}

	private void OnButtonDrag(GameObject go) {
		YXNewUIExtendAttribute ex = go.GetComponent<YXNewUIExtendAttribute>();
		if (ex != null) {
			Selectable s = go.GetComponent<Selectable>();
			if (s == null) {
				return;
			}
			if (!s.enabled) {
				return;
			}
			// Drag leaves YXInput unchanged and simply forwards to the hook.
			ButtonDrag(ex);
		}
	}

	/// <summary>
	/// Empty hooks for subclasses. The attribute's itemId and cloneIndex identify which control, or
	/// which scroll-list row, was hit.
	/// </summary>
	public virtual void ButtonClick(YXNewUIExtendAttribute ex1) {
	}
	public virtual void ButtonDown(YXNewUIExtendAttribute ex1) {
	}
	public virtual void ButtonUP(YXNewUIExtendAttribute ex1) {
	}
	public virtual void ButtonDrag(YXNewUIExtendAttribute ex1) {
	}

	public static void openMusic(bool open) {
		// Sets the global sound flag and then starts or stops only the AudioSource on canvas
		// transform (0, 0). Sources on other objects keep playing until their next playAudio call
		// checks the flag.
		if (open) {
			yxpublic.canuseSound = true;
		} else {
			yxpublic.canuseSound = false;
		}
		AudioSource[] aSources = new AudioSource[1] { paintCanvas.getCanvasTransform(0, 0).gameObject.GetComponent<AudioSource>() };
		for (int i = 0; i < aSources.Length; i++) {
			if (aSources[i] != null) {
				if (open) {
					aSources[i].Play();
				} else {
					aSources[i].Stop();
				}
			}
		}
	}

	//加载音乐
	public static AudioSource playAudio(int index, GameObject gos = null) {
		// Reads three parallel tables from mvs, indexed by index: clip name, canvas flag and
		// volume percent. A volume of 80 becomes 0.8. The canvas flag also chooses the target
		// object and is passed on as the loop flag. An out-of-range index, or a name that is not a
		// SoundClips member after trimming, throws.
		string[] audioNames = ((string[])mvs.getYXVar(276));
		bool[] isCanvas = ((bool[])mvs.getYXVar(278));
		int[] volAudios = ((int[])mvs.getYXVar(279));

		string audioName = audioNames[index].Trim();
		bool canvas = isCanvas[index];
		float vol = volAudios[index] / 100.0f;
		if (gos == null) {
			if (!canvas) {
				gos = YXInitGame.getInstance().gameObject;
			} else {
				gos = paintCanvas.getCanvasTransform(0, 0).gameObject;
			}
		}

		YXSoundResources.SoundClips clips = (YXSoundResources.SoundClips)System.Enum.Parse(typeof(YXSoundResources.SoundClips), audioName);
		return playAudio(gos, clips, canvas, vol);
	}

	public static AudioSource playAudio(GameObject gos, YXSoundResources.SoundClips clips, bool loop, float volume = 1.0f) {
		// One AudioSource per GameObject is reused, and whatever it was playing is stopped first.
		// Looping clips use Play, and others use PlayOneShot. With sound disabled the source is
		// still configured, so a later openMusic(true) can start the canvas source.
		AudioClip clip = YXSoundResources.getInstance().getAudioClip(clips);

		AudioSource audio = gos.GetComponent<AudioSource>();
		if (audio == null) {
			audio = gos.AddComponent<AudioSource>();
		} else {
			audio.Stop();
		}
		audio.loop = loop;
		audio.clip = clip;
		audio.playOnAwake = false;
		audio.volume = volume;
		if (yxpublic.canuseSound) {
			if (loop) {
				audio.Play();
			} else {
				audio.PlayOneShot(clip);
			}
		}
		return audio;
	}

	/// <summary>
	/// 重新恢复UI组件里的处理器
	/// </summary>
	/// <param name="parentTransform"></param>
	public void restoreTriggerListener(Transform parentTransform) {
		// Used when a cached frame is reactivated. Only objects that already carry an
		// EventTriggerListener get their delegates reassigned to this instance. The recursion
		// visits each descendant once: this level handles the root and its children, and each
		// grandchild starts a new call.
		EventTriggerListener eve = parentTransform.GetComponent<EventTriggerListener>();
		if (eve != null) {
			AddTriggerListener(parentTransform.gameObject);
		}
		foreach (Transform t in parentTransform) {
			EventTriggerListener eve1 = t.GetComponent<EventTriggerListener>();
			if (eve1 != null) {
				AddTriggerListener(t.gameObject);
			}
			if (t.childCount > 0) {
				foreach (Transform childT in t) {
					restoreTriggerListener(childT);
				}
			}
		}
	}
	/// <summary>
	/// 在UI框里面循环遍历控件 根据ID找到对应控件 把他们注册为触发器
	/// </summary>
	/// <param name="itemId"></param>
	public void AddTriggerListener(long itemId) {
		// Does nothing before a prefab frame is loaded.
		if (curFrameObj == null) {
			return;
		}
		AddTriggerListener(curFrameObj.transform, itemId);
	}

	/// <summary>
	/// 在UI框里面循环遍历控件 根据ID找到对应控件 把他们注册为触发器
	/// </summary>
	/// <param name="parentTransform"></param>
	/// <param name="itemId"></param>
	public void AddTriggerListener(Transform parentTransform, long itemId) {
		// Depth-first over the whole subtree. Every object whose itemId matches is registered, so
		// all scroll-list clones sharing an id get handlers at once.
		YXNewUIExtendAttribute ex = parentTransform.GetComponent<YXNewUIExtendAttribute>();
		if (ex != null && ex.itemId == itemId) {
			AddTriggerListener(parentTransform.gameObject);
		}
		foreach (Transform t in parentTransform) {
			AddTriggerListener(t, itemId);
		}
	}

	/// <summary>
	/// 把控件注册为触发器
	/// </summary>
	/// <param name="gos"></param>
	/// <returns></returns>
	public bool AddTriggerListener(GameObject gos) {
		Transform tf = gos.transform;
		YXNewUIExtendAttribute ex = tf.GetComponent<YXNewUIExtendAttribute>();
		// Returns false without an extension attribute or when activeTriggerListener is off.
		// Handlers are assigned with =, so repeated registration replaces rather than stacks them.
		// Types that match no case still return true without any binding.
		if (ex == null) {
			return false;
		}
		if (!ex.activeTriggerListener) {
			return false;
		}
		if (ex != null) {
			switch (ex.type) {
				case YXNewUIExtendAttribute.ITEM_TYPE.B:
				case YXNewUIExtendAttribute.ITEM_TYPE.I:
				case YXNewUIExtendAttribute.ITEM_TYPE.S:
				case YXNewUIExtendAttribute.ITEM_TYPE.BACK:
				case YXNewUIExtendAttribute.ITEM_TYPE.OTHER:
				case YXNewUIExtendAttribute.ITEM_TYPE.IMAGE: {
						EventTriggerListener.Get(ex.gameObject).onClick = OnButtonClick;
						EventTriggerListener.Get(ex.gameObject).onDown = OnButtonDown;
						EventTriggerListener.Get(ex.gameObject).onUp = OnButtonUP;
						// Button-like types also receive the click handler on the attribute
						// itself, so the attribute can raise a click outside the event system.
						ex.ButtonClick = OnButtonClick;
						break;
					}
				case YXNewUIExtendAttribute.ITEM_TYPE.SLIDER:
				case YXNewUIExtendAttribute.ITEM_TYPE.YXLoading:
				case YXNewUIExtendAttribute.ITEM_TYPE.YXLoading2: {
						EventTriggerListener.Get(ex.gameObject).onClick = OnButtonClick;
						EventTriggerListener.Get(ex.gameObject).onDrag = OnButtonDrag;
						EventTriggerListener.Get(ex.gameObject).onDown = OnButtonDown;
						EventTriggerListener.Get(ex.gameObject).onUp = OnButtonUP;
						break;
					}
				case YXNewUIExtendAttribute.ITEM_TYPE.Scrollbar: {
						EventTriggerListener.Get(ex.gameObject).onClick = OnButtonClick;
						EventTriggerListener.Get(ex.gameObject).onDrag = OnButtonDrag;
						EventTriggerListener.Get(ex.gameObject).onDown = OnButtonDown;
						EventTriggerListener.Get(ex.gameObject).onUp = OnButtonUP;
						break;
					}
				case YXNewUIExtendAttribute.ITEM_TYPE.ScrollRect: {
						// For a ScrollRect the listeners go on its HScrollbar and VScrollbar
						// children, not on the rect; a missing bar is skipped.
						Transform HScrollbar = ex.gameObject.transform.FindChild("HScrollbar");
						Transform VScrollbar = ex.gameObject.transform.FindChild("VScrollbar");
						Transform[] allScrollbar = new Transform[2] { HScrollbar, VScrollbar };
						for (int i = 0; i < allScrollbar.Length; i++) {
							if (allScrollbar[i] != null) {
								EventTriggerListener.Get(allScrollbar[i].gameObject).onClick = OnButtonClick;
								EventTriggerListener.Get(allScrollbar[i].gameObject).onDrag = OnButtonDrag;
								EventTriggerListener.Get(allScrollbar[i].gameObject).onDown = OnButtonDown;
								EventTriggerListener.Get(allScrollbar[i].gameObject).onUp = OnButtonUP;
							}
						}
						break;
					}
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// 克隆预制怪
	/// </summary>
	/// <param name="srcItem"></param>
	/// <returns></returns>
	public GameObject cloneItem(GameObject srcItem) {
		// The copy is instantiated without a parent and given the source's world position;
		// createScroLLList then reparents it with addObjectToScrollRect.
		GameObject result = UnityEngine.Object.Instantiate(srcItem);
		RectTransform item1Array_rt = srcItem.GetComponent<RectTransform>();
		RectTransform itemRt = srcItem.GetComponent<RectTransform>();
		itemRt.anchoredPosition = item1Array_rt.anchoredPosition;
		result.transform.position = srcItem.transform.position;
		return result;
	}

	/// <summary>
	/// 往滚动列表里面添加控件
	/// </summary>
	/// <param name="item"></param>
	/// <param name="scrollRect"></param>
	/// <param name="isVScroll"></param>
	public void addObjectToScrollRect(GameObject item, GameObject scrollRectPanel, bool isVScroll = true) {
		// Reparents item under "Rect/Panel" and then lays out every panel child in sibling order,
		// only on the scrolling axis. For example, vertical rows of height 100, 80 and 120 get y =
		// 0, -100 and -180, and the panel height becomes 300. Horizontal rows advance x by their
		// widths. The other axis of each row is left as it was.
		Transform scrollRectPanel_tf = scrollRectPanel.transform;
		Transform panel_tf = scrollRectPanel_tf.FindChild("Rect/Panel");
		int childCount = scrollRectPanel_tf.childCount;
		item.transform.parent = panel_tf;
		float offset = 0;
		foreach (Transform child in panel_tf) {
			RectTransform itemRt = child.GetComponent<RectTransform>();
			Vector2 itemSizeDelta = itemRt.sizeDelta;
			Vector2 pos = itemRt.anchoredPosition;
			if (isVScroll) {
				pos.y = offset;
			} else {
				pos.x = offset;
			}
			itemRt.anchoredPosition = pos;
			if (isVScroll) {
				offset -= itemSizeDelta.y;
			} else {
				offset += itemSizeDelta.x;
			}
		}
		RectTransform panelRt = panel_tf.GetComponent<RectTransform>();
		Vector2 panelRtSizeDelta = panelRt.sizeDelta;
		if (isVScroll) {
			panelRtSizeDelta.y = -offset;
		} else {
			panelRtSizeDelta.x = offset;
		}
		panelRt.sizeDelta = panelRtSizeDelta;
	}
	/// <summary>
	/// 设置遮罩图
	/// </summary>
	/// <param name="itemId"></param>
	/// <param name="fillAmount"></param>
	/// <returns></returns>
	public GameObject setMaskImage(long itemId, float fillAmount) {
		// Turns the control's Image into a vertical fill from the bottom: a fillAmount of 0.25
		// shows the lower quarter. The control must exist and have an Image, or this throws.
		GameObject item = this.getItemObject(itemId);
		UnityEngine.UI.Image img = item.GetComponent<UnityEngine.UI.Image>();
		img.type = UnityEngine.UI.Image.Type.Filled;
		img.fillMethod = UnityEngine.UI.Image.FillMethod.Vertical;
		img.fillOrigin = 0;//0 = Bottom 1= Top
		img.fillAmount = fillAmount;
		return item;
	}
	/// <summary>
	/// 创建图片带遮罩移动效果
	/// </summary>
	/// <param name="itemId"></param>
	/// <param name="maskId"></param>
	/// <returns></returns>
	public GameObject setGrayMask(long itemId, long maskId) {
		GameObject item = this.getItemObject(itemId);
		GameObject maskObject = this.getItemObject(maskId);
		// A ClipRect control is created at the item's position and made the item's child. Its
		// panel Image is hidden so only the clipping remains, and the mask object moves inside it.
		// GrayMaskMove later reads the clip as the item's first child.
		GameObject clipRect = createUIItemInPos(item, YXNewUIExtendAttribute.ITEM_TYPE.ClipRect);
		clipRect.transform.parent = item.transform;
		Transform clipPanel = clipRect.transform.GetChild(0);
		UnityEngine.UI.Image clipImg = clipPanel.GetComponent<UnityEngine.UI.Image>();
		clipImg.enabled = false;
		maskObject.transform.parent = clipPanel;
		return item;
	}
	/// <summary>
	/// 移动图片遮罩的位置
	/// type=0 设置i中遮罩rect的高  offrate=设置当前i的y坐标偏移
	/// type=1 设置i中遮罩rect的高=y+offrate*y
	/// type=3 设置i中遮罩reac的宽=x+offrate*x
	/// </summary>
	/// <param name="item"></param>
	public void GrayMaskMove(GameObject itemIdObject, int type, float offrate = 0) {
		GameObject item = itemIdObject.transform.GetChild(0).gameObject;//Clip
		RectTransform item_rt = item.GetComponent<RectTransform>();
		Vector2 itemAnchoredPosition = item_rt.anchoredPosition;
		Vector2 itemSizeDelta = item_rt.sizeDelta;
		// offrate is a fraction of the clip's size, applied as a shrink. For example, with height
		// 200 and offrate 0.25, offy is -50. Type 1 gives height 150. Type 0 also lowers the clip
		// by 50 and raises the inner mask by 50 so the mask image stays still on screen. Type 2
		// does nothing; type 3 does the same as type 1 on the width.
		float offy = -offrate * itemSizeDelta.y;
		float offx = -offrate * itemSizeDelta.x;
		switch (type) {
			case 0: {
					itemAnchoredPosition.y += offy;
					itemSizeDelta.y += offy;
					item_rt.anchoredPosition = itemAnchoredPosition;
					item_rt.sizeDelta = itemSizeDelta;
					Transform floor = item.transform.GetChild(0).GetChild(0);//遮罩
					RectTransform floorRt = floor.GetComponent<RectTransform>();
					Vector2 floorAchoredPosition = floorRt.anchoredPosition;
					Vector2 floorSizeDelta = floorRt.sizeDelta;
					floorAchoredPosition.y += -offy;
					floorRt.anchoredPosition = floorAchoredPosition;
					break;
				}
			case 1: {
					itemSizeDelta.y += offy;
					item_rt.sizeDelta = itemSizeDelta;
					break;
				}
			case 2: {
					break;
				}
			case 3: {
					itemSizeDelta.x += offx;
					item_rt.sizeDelta = itemSizeDelta;
					break;
				}
		}
	}

	/// <summary>
	/// 根据ID 获取 控件物体
	/// </summary>
	/// <param name="itemId"></param>
	/// <returns></returns>
	public GameObject getItemObject(long itemId) {
		// Searches only the frame root and its direct children, not deeper levels; use
		// getItemObject(id, true) for a full search.
		return getItemObjectAndChild1(itemId, null);
	}

	/// <summary>
	/// 根据ID 获取 控件物体 包括子物体第一层
	/// </summary>
	/// <param name="itemId"></param>
	/// <param name="obj">父物体 如果null那么obj=frameObj</param>
	/// <returns></returns>
	public GameObject getItemObjectAndChild1(long itemId, GameObject obj) {
		if (obj == null) {
			obj = curFrameObj;
		}
		// Checks the root first, then each direct child in order, and returns the first match or
		// null.
		GameObject result = getItemObject(itemId, false, obj);
		if (result == null) {//找子物体第一层
			foreach (Transform t in obj.transform) {
				result = getItemObject(itemId, false, t.gameObject);
				if (result != null) {
					break;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// 根据ID 获取 控件物体
	/// </summary>
	/// <param name="itemId"></param>
	/// <param name="obj">父物体 如果null那么obj=frameObj</param>
	/// <returns></returns>
	public GameObject getItemObject(long itemId, bool findChild, GameObject obj = null) {
		GameObject result = null;
		if (obj == null) {
			obj = curFrameObj;
		}
		// A match on obj itself stops descent. With findChild, children are searched depth-first
		// and the first hit wins; null means no match in the subtree.
		YXNewUIExtendAttribute ex = obj.GetComponent<YXNewUIExtendAttribute>();
		if (ex != null && ex.itemId == itemId) {
			result = ex.gameObject;
			findChild = false;
		}
		if (findChild) {
			foreach (Transform t in obj.transform) {
				result = getItemObject(itemId, findChild, t.gameObject);
				if (result != null) {
					break;
				}
			}
		}
		return result;
	}

	//在父级查找控件属性
	public YXNewUIExtendAttribute getYXNewUIExtendAttributeInParent(GameObject gos, long itemId) {
		YXNewUIExtendAttribute result = null;
		// Searches the siblings of gos, including gos itself; gos must have a parent.
		foreach (Transform tf in gos.transform.parent) {
			YXNewUIExtendAttribute ex = tf.GetComponent<YXNewUIExtendAttribute>();
			if (ex == null) {
				continue;
			}
			if (ex.itemId == itemId) {
				result = ex;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// 根据ID 获取 控件物体 变成新类型 的控件物体
	/// </summary>
	/// <param name="itemId"></param>
	/// <returns></returns>
	public GameObject changeToUIItem(long itemId, YXNewUIExtendAttribute.ITEM_TYPE itemType) {
		// Uses the full recursive search; an id that is not found makes the static overload throw.
		GameObject item = getItemObject(itemId, true);
		item = changeToUIItem(item, itemType);
		return item;
	}

	/// <summary>
	/// 在选择中的位置上创建一个item1Array类型控件
	/// </summary>
	/// <param name="item1Array"></param>
	/// <param name="itemType"></param>
	/// <returns></returns>
	public static GameObject createUIItemInPos(GameObject item1Array, YXNewUIExtendAttribute.ITEM_TYPE itemType) {
		RectTransform item1Array_rt = item1Array.GetComponent<RectTransform>();
		// The new control is added as a sibling of the source and placed next to it by
		// inserObject. Size, anchored position and name are copied, and the source is left
		// untouched.
		GameObject result = YXNewUIExtendAttribute.createItem(itemType);
		result.transform.parent = item1Array.transform.parent;//默认Canvas类型控件
		YXNewUIExtendAttribute.inserObject(result, item1Array);
		RectTransform itemRt = result.GetComponent<RectTransform>();
		itemRt.sizeDelta = item1Array_rt.sizeDelta;
		itemRt.anchoredPosition = item1Array_rt.anchoredPosition;
		result.name = item1Array.name;
		return result;
	}

	/// <summary>
	/// 如果已经存在ID控件 根据ID 获取 控件物体 变成新类型 的控件物体 把大小位置都设为原物体的大小
	/// </summary>
	/// <param name="itemId"></param>
	/// <returns></returns>
	public static GameObject changeToUIItem(GameObject item1Array, YXNewUIExtendAttribute.ITEM_TYPE itemType) {
		RectTransform item1Array_rt = item1Array.GetComponent<RectTransform>();
		YXNewUIExtendAttribute ex1 = item1Array.GetComponent<YXNewUIExtendAttribute>();
		// Converting to the same type returns the original object unchanged.
		if (ex1.type == itemType) {
			return item1Array;
		}
		GameObject result = YXNewUIExtendAttribute.createItem(itemType);
		switch (itemType) {
			case YXNewUIExtendAttribute.ITEM_TYPE.ScrollText: {
					break;
				}
			default: {
					// Except for ScrollText, the new control's own Image is hidden so it adds no
					// background of its own.
					UnityEngine.UI.Image resultImg = result.GetComponent<UnityEngine.UI.Image>();
					if (resultImg != null) {
						resultImg.enabled = false;
					}
					break;
				}
		}
		result.transform.parent = item1Array.transform.parent;
		result.transform.localScale = Vector3.one;
		YXNewUIExtendAttribute.inserObject(result, item1Array);
		RectTransform resultRt = result.GetComponent<RectTransform>();
		resultRt.sizeDelta = item1Array_rt.sizeDelta;
		resultRt.anchoredPosition = item1Array_rt.anchoredPosition;
		result.name = item1Array.name;
		YXNewUIExtendAttribute.cloneAttributeTo(item1Array, result);
		switch (ex1.type) {
			case YXNewUIExtendAttribute.ITEM_TYPE.I:
			case YXNewUIExtendAttribute.ITEM_TYPE.IMAGE: {
					item1Array.transform.parent = result.transform;
					break;
				}
			default: {
					UnityEngine.Object.DestroyImmediate(item1Array);
					break;
				}
		}
		return result;
	}
	/// <summary>
	/// 如果已经存在ID控件 根据ID 获取 控件物体 变成ScrollRect类型 的控件物体
	/// </summary>
	/// <param name="itemId"></param>
	/// <param name="isVScroll"></param>
	/// <returns></returns>
	public GameObject changeToScrollRect(long itemId, bool isVScroll = true) {
		// Uses the shallow search, which covers only the root and its direct children.
		GameObject item = getItemObject(itemId);
		item = changeToScrollRect(item, isVScroll);
		return item;
	}
	/// <summary>
	/// 根据ID 获取 控件物体 变成ScrollRect类型 的控件物体
	/// </summary>
	/// <param name="itemId"></param>
	/// <param name="isVScroll"></param>
	/// <returns></returns>
	public static GameObject changeToScrollRect(GameObject item1Array, bool isVScroll = true) {
		Transform panelTransform = null;
		RectTransform item1Array_rt = item1Array.GetComponent<RectTransform>();
		// Builds the ScrollRect prefab and sizes it, its Rect and its Panel to the source. Both
		// scrollbars are hidden, the attributes are copied with false, and the source is destroyed
		// immediately.
		GameObject result = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.ScrollRect);
		result.transform.parent = item1Array.transform.parent;//Canvas类型控件
		YXNewUIExtendAttribute.inserObject(result, item1Array);
		RectTransform resultRt = result.GetComponent<RectTransform>();
		resultRt.sizeDelta = item1Array_rt.sizeDelta;
		resultRt.anchoredPosition = item1Array_rt.anchoredPosition;

		Transform HScrollbar = result.transform.FindChild("HScrollbar");
		HScrollbar.gameObject.SetActive(false);

		Transform VScrollbar = result.transform.FindChild("VScrollbar");
		VScrollbar.gameObject.SetActive(false);

		Transform Rect = result.transform.FindChild("Rect");
		RectTransform RectTransform1 = Rect.GetComponent<RectTransform>();
		RectTransform1.sizeDelta = item1Array_rt.sizeDelta;
		RectTransform1.anchoredPosition = Vector2.zero;

		panelTransform = Rect.FindChild("Panel");
		RectTransform rt = panelTransform.GetComponent<RectTransform>();
		Vector2 sizeDelta = item1Array_rt.sizeDelta;
		rt.sizeDelta = sizeDelta;
		rt.anchoredPosition = Vector2.zero;

		result.name = item1Array.name;
		YXNewUIExtendAttribute.cloneAttributeTo(item1Array, result, false);
		UnityEngine.UI.Image resultImg = result.GetComponent<UnityEngine.UI.Image>();
		if (resultImg != null) {
			resultImg.enabled = false;
		}
		UnityEngine.Object.DestroyImmediate(item1Array);
		item1Array = result;

		// With the GridLayoutGroup removed, child positions are set only by addObjectToScrollRect.
		// The ScrollRect is then locked to the chosen axis.
		GridLayoutGroup Panel_GridLayoutGroup = panelTransform.GetComponent<GridLayoutGroup>();
		UnityEngine.Object.DestroyImmediate(Panel_GridLayoutGroup);
		if (isVScroll) {
			ScrollRect ScrollRect1 = Rect.GetComponent<ScrollRect>();
			ScrollRect1.horizontal = false;
		} else {
			ScrollRect ScrollRect1 = Rect.GetComponent<ScrollRect>();
			ScrollRect1.vertical = false;
		}
		item1Array.transform.localScale = Vector3.one;
		return item1Array;
	}

	/// <summary>
	/// 传一个父容器的ID 把这个父容器里面的控件根据ID 包含到父容器里面
	/// </summary>
	/// <param name="parentId"></param>
	/// <param name="itemId"></param>
	/// <param name="parentIdName"></param>
	/// <returns></returns>
	public GameObject packageItem(long parentId, long[] itemId, string parentIdName = null) {
		List<Transform> removeTransform = new List<Transform>();

		GameObject parent = null;
		// Only direct children of curFrameObj are examined. They are collected first and moved
		// afterwards, which keeps the child list unchanged while it is enumerated. parentId must
		// match a direct child, otherwise parent stays null and the move throws.
		foreach (Transform t in curFrameObj.transform) {
			YXNewUIExtendAttribute ex1 = t.GetComponent<YXNewUIExtendAttribute>();
			if (ex1 == null) {
				continue;
			}
			if (ex1.itemId == parentId) {
				parent = ex1.gameObject;
				continue;
			}
			if (ArrayOp.inArray(ex1.itemId, itemId)) {
				removeTransform.Add(t);
			}
		}
		//移动控件
		for (int i = 0; i < removeTransform.Count; i++) {
			removeTransform[i].transform.parent = parent.transform;
		}
		if (parentIdName != null) {
			parent.name = parentIdName;
		}
		return parent;
	}

	/// <summary>
	/// 往根据itemId控件填充UI数据
	/// </summary>
	/// <param name="itemObject"></param>
	/// <param name="ItemData1"></param>
	public void writeDataToItem(GameObject itemObject, YXNewUIItemData ItemData1) {
		if (itemObject == null || ItemData1 == null) {
			return;
		}
		// Only direct children are filled. Each child uses the first position in effectId equal to
		// its itemId as the data slot: with effectId {5, 9}, the child with id 9 gets slot 1.
		// Unmatched children are skipped.
		foreach (Transform t in itemObject.transform) {
			YXNewUIExtendAttribute ex1 = t.GetComponent<YXNewUIExtendAttribute>();
			if (ex1 == null) {
				continue;
			}
			for (int j = 0; j < ItemData1.effectId.Length; j++) {
				if (ItemData1.effectId[j] == ex1.itemId) {
					ItemData1.setItemData(t.gameObject, j);
					break;
				}
			}
		}
	}
	/// <summary>
	/// 清除ScrollRect滚动列表物体
	/// </summary>
	/// <param name="ScrollRect"></param>
	public void clearScroLLList(GameObject scrollRect) {
		GameObject panel = scrollRect.transform.FindChild("Rect/Panel").gameObject;
		Transform panelTransform = panel.transform;
		List<Transform> removeTransform = new List<Transform>();
		// Starts at index 1: child 0 stays as the row template for createScroLLList's reuse path.
		// Children are collected before being destroyed so indices don't shift during removal.
		for (int i = 1; i < panelTransform.childCount; i++) {
			removeTransform.Add(panelTransform.GetChild(i));
		}
		for (int i = 0; i < removeTransform.Count; i++) {
			UnityEngine.Object.DestroyImmediate(removeTransform[i].gameObject);
		}
		removeTransform.Clear();
	}

	/// <summary>
	/// 创建滚动列表
	/// </summary>
	/// <param name="scrollRect"></param>
	/// <param name="allItemIds"></param>
	/// <param name="effectId"></param>
	/// <param name="allItemData"></param>
	/// <param name="buttonId"></param>
	/// <param name="itemName"></param>
	/// <param name="isVScroll"></param>
	/// <returns></returns>
	public GameObject createScroLLList(GameObject scrollRect, long[] allItemIds, long[] effectId, YXNewUIItemData[] allItemData, long[] buttonId, string itemName, bool isVScroll = true) {
		// Reuses an existing scroll rect, so the id arguments and allItemIds are not consulted on
		// this path.
		return createScroLLList(0, 0, allItemIds, effectId, allItemData, buttonId, itemName, isVScroll, scrollRect);
	}

	/// <summary>
	/// 创建滚动列表
	/// </summary>
	/// <param name="ScrollRectId">scrollRect为null时起作用</param>
	/// <param name="parentItemId">scrollRect为null时起作用</param>
	/// <param name="allItemIds">scrollRect为null时起作用</param>
	/// <param name="effectId"></param>
	/// <param name="itemData"></param>
	/// <param name="scrollRect"></param>
	public GameObject createScroLLList(long ScrollRectId, long parentItemId, long[] allItemIds, long[] effectId, YXNewUIItemData[] allItemData, long[] buttonId, string itemName, bool isVScroll = true
		, GameObject scrollRect = null) {
		List<Transform> removeTransform = new List<Transform>();
		bool buildScrollRect = false;
		// Build path: the control with ScrollRectId becomes a ScrollRect. The children listed in
		// allItemIds are then packaged under parentItemId to form the row template.
		if (scrollRect == null) {
			buildScrollRect = true;
			scrollRect = changeToScrollRect(ScrollRectId, isVScroll);
		}
		GameObject panel = scrollRect.transform.FindChild("Rect/Panel").gameObject;
		GameObject item = null;
		if (buildScrollRect) {
			YXNewUIScrollRectActiveControl yxa = panel.AddComponent<YXNewUIScrollRectActiveControl>();
			yxa.panel = panel.GetComponent<RectTransform>();
			yxa.rect = (scrollRect.transform.FindChild("Rect").GetComponent<RectTransform>());
			item = packageItem(parentItemId, allItemIds, itemName);
		} else {
			// Reuse path: the first panel child, kept by clearScroLLList, is the template. It is
			// reactivated and the panel scroll is reset to the origin.
			item = panel.transform.GetChild(0).gameObject;
			item.SetActive(true);
			RectTransform panelRt = panel.GetComponent<RectTransform>();
			Vector2 panelAnchoredPosition = panelRt.anchoredPosition;
			panelAnchoredPosition.x = 0;
			panelAnchoredPosition.y = 0;
			panelRt.anchoredPosition = panelAnchoredPosition;
		}

		// The snapshot is taken before any data is written, so rows after the first are cloned
		// from an unfilled template. Row 0 is the template itself. With an empty allItemData, no
		// row is laid out.
		GameObject cloneItem1 = cloneItem(item);
		for (int j = 0; j < allItemData.Length; j++) {
			GameObject item1Array = null;
			if (j == 0) {
				item1Array = item;
			} else {
				item1Array = cloneItem(cloneItem1);
			}
			writeDataToItem(item1Array, allItemData[j]);
			addObjectToScrollRect(item1Array, scrollRect, isVScroll);

			YXNewUIExtendAttribute yxItem = item1Array.GetComponent<YXNewUIExtendAttribute>();
			if (yxItem != null) {
				// Each row and its direct children get the row number as cloneIndex, so a
				// ButtonClick handler can tell which row was pressed.
				yxItem.cloneIndex = j;
				foreach (Transform t in item1Array.transform) {
					YXNewUIExtendAttribute yxItemT = t.GetComponent<YXNewUIExtendAttribute>();
					if (yxItemT != null) {
						yxItemT.cloneIndex = j;
					}
				}
			}
			item1Array.transform.localScale = Vector3.one;
		}

		//注册触发器
		if (buttonId != null) {
			for (int i = 0; i < buttonId.Length; i++) {
				AddTriggerListener(buttonId[i]);
			}
		}

		//把老的克隆怪删除
		GameObject.DestroyImmediate(cloneItem1);
		return scrollRect;
	}

	/// <summary>
	/// 创建新ui
	/// </summary>
	/// <param name="FrameName"></param>
	/// <param name="hideFrameObject"></param>
	/// <returns></returns>
	public bool setFrameTo(string FrameName, bool showOldUI = false, long[] displayed = null, bool hideFrameObject = false, bool addUIName = true) {
		// Requires newUIFolderFrameName to be loaded when addUIName is true, because
		// addUIToUIFolder enumerates it. A prefab is loaded only when curFrameObj is null, so the
		// previous frame must be disposed first. The return value tells whether a fresh prefab was
		// created.
		if (addUIName) {
			addUIToUIFolder(FrameName);
		}
		newUIFrameName = FrameName;
		isNewCreated = true;
		if (isNewUI == 1 || isNewUI == 2) {
			if (newUIFolderFrameName != null && newUIFolderFrameName.ContainsKey(FrameName)) {
				FRAMEINDEX = newUIFolderFrameName[FrameName];
				if (curFrameObj == null) {
					if (frameObjects == null) {
						frameObjects = new Dictionary<string, GameObject>();
					}
					hideFrameObjects = hideFrameObject;
					string loadUiPath = newUIFolder + FrameName + ".prefab";
					// A cached frame is reused only when caching is requested and it exists. It is
					// reactivated, its listeners are rebound to this instance, and isNewCreated is
					// cleared.
					if (hideFrameObjects && frameObjects.ContainsKey(FrameName)) {
						curFrameObj = frameObjects[FrameName];
						curFrameObj.SetActive(true);
						restoreTriggerListener(curFrameObj.transform);
						isNewCreated = false;
					} else {
						// Fresh frames load from the folder path plus frame name and ".prefab".
						// They are parented under canvas transform (0, 2) at the origin, and
						// cached only when caching is on.
						curFrameObj = (GameObject)yxpublic.Resources_LoadGameObject(loadUiPath, false, false, null, 0);
						curFrameObj.transform.SetParent(paintCanvas.getCanvasTransform(0, 2));
						RectTransform curFrameObj_Rt = curFrameObj.GetComponent<RectTransform>();
						curFrameObj_Rt.anchoredPosition = Vector2.zero;
						curFrameObj_Rt.name = FrameName;
						if (hideFrameObjects) {
							frameObjects.Add(FrameName, curFrameObj);
						}
					}
				}
			}
		}

		if (isNewUI == 0 || isNewUI == 2) {
			FRAMEINDEX = gui.uisp.yxd.getFrameIndex(FrameName);
		}

		// In mixed mode, unless showOldUI is set, every old-frame control is hidden except the ids
		// in displayed.
		if (isNewUI == 2 && !showOldUI) {
			//把之前就创建的ui的显示隐藏 避免过度绘制
			string[] allFrameRectName = gui.uisp.yxd.allFrameRectName[FRAMEINDEX];
			if (allFrameRectName != null) {
				for (int i = 0; i < allFrameRectName.Length; i++) {
					if (gui.uisp.yxd.extendAttribute != null) {
						YXSpriteExtendAttribute ex = null;
						ex = gui.uisp.yxd.extendAttribute[FRAMEINDEX][i];
						if (displayed != null && ArrayOp.inArray(ex.itemId, displayed)) {
							continue;
						}
						ex.setDisplayed(false);
					}
				}
			}
		}
		return isNewCreatedUI();
	}
	/// <summary>
	/// 设置所有UI的显示 比如根据scenedata1.nas里对每个界面的加载 这样的话不需要一个个界面的去加载 某些界面可以不显示 但是可以响应事件
	/// </summary>
	/// <param name="uiGroupIndex"></param>
	public void setUIGroupTo(int uiGroupIndex = 0) {
		// Switches to old sprite frames only.
		groupIndex = uiGroupIndex;
		gui.setUI(uiGroupIndex);
		isNewUI = 0;
	}

	/// <summary>
	/// 设置和上个设置了一样 sdu.setUiTo以后的界面处于显示状态
	/// </summary>
	/// <param name="uiGroupIndex"></param>
	/// <param name="uiFolder"></param>
	public void setUIGroupTo(int uiGroupIndex, string uiFolder) {
		// setUIGroupTo(string) sets mode 1, so the assignment of 2 afterwards must stay last.
		groupIndex = uiGroupIndex;
		gui.setUI(uiGroupIndex);
		setUIGroupTo(uiFolder);
		isNewUI = 2;
	}

	/// <summary>
	/// 设置新的UI文件夹 主要是在加载的时候使用 因为所有UI界面都在资源目录下的uiFolder文件夹下 所以需要这样处理
	/// </summary>
	/// <param name="uiFolder"></param>
	public void setUIGroupTo(string uiFolder) {
		isNewUI = 1;
		// A different folder drops the cached name map so it is rebuilt from the new folder's
		// index.
		if (newUIFolder == null || !newUIFolder.Equals(uiFolder)) {
			if (newUIFolderFrameName != null) {
				newUIFolderFrameName.Clear();
				newUIFolderFrameName = null;
			}
			newUIFolder = uiFolder;
		}
		if (newUIFolderFrameName == null) {
			// The index path is the folder plus its last name with ".bytes", for example "ui/shop"
			// or "ui/shop/" gives "ui/shop/shop.bytes" when MathC.getFileNameNoExtend returns
			// "shop". Trailing slashes are stripped first so both forms give the same name.
			string str = uiFolder;
			if (!str.EndsWith("/") && !str.EndsWith("\\")) {
				str += "/";
			}
			string foldName = uiFolder;
			while (foldName.EndsWith("/") || foldName.EndsWith("\\")) {
				foldName = foldName.Substring(0, foldName.Length - 1);
			}
			foldName = MathC.getFileNameNoExtend(foldName);
			str = str + foldName + ".bytes";
			newUIFolderFrameName = new Dictionary<string, int>();

			byte[] data = (byte[])yxpublic.Resources_Load(str);
			if (data != null) {
				// The index is a sequence of UTF strings; each gets its read position as frame
				// index, starting at 0. A duplicate name throws from Dictionary.Add, and a missing
				// file leaves the map empty.
				InputStream nIS = new InputStream(data);
				int len = 0;
				while (nIS.available() > 0) {
					String str4 = nIS.readUTF();
					newUIFolderFrameName.Add(str4, len);
					len++;
				}
			}
		}
	}

	/// <summary>
	/// Requires newUIFolderFrameName to be non-null. A name already present returns its 1-based
	/// position in enumeration order. A new name is added with the current key count as its value,
	/// and that count is returned.
	/// </summary>
	public int addUIToUIFolder(string uiName) {
		int index = 0;
		foreach (string key in newUIFolderFrameName.Keys) {
			index++;
			if (uiName.Equals(key)) {
				return index;
			}
		}
		newUIFolderFrameName.Add(uiName, newUIFolderFrameName.Keys.Count);
		return index;
	}
	/// <summary>
	/// 设置当前界面
	/// </summary>
	/// <param name="uiIndex"></param>
	/// <param name="clearCurUI"></param>
	/// <param name="setpChangeIng"></param>
	/// <param name="trans"></param>
	/// <param name="useStartCoroutine"></param>
	public void setUITo(int uiIndex, int clearCurUI = 2, bool setpChangeIng = false, bool trans = true, Delegate sendNews1 = null, bool useStartCoroutine = true, bool setToLoading = false) {
		// Either goes through the loading screen or switches directly; all other arguments are
		// passed on unchanged.
		if (setToLoading) {
			sdu.yxloadUI.setToLoadIng(uiIndex, clearCurUI, setpChangeIng, trans, sendNews1, useStartCoroutine);
		} else {
			sdu.setUiTo(uiIndex, clearCurUI, setpChangeIng, trans, sendNews1, useStartCoroutine);
		}
	}

	public virtual void initIndex(int type) {
		// Resource frame indices are looked up by name on every call. The version lookup runs only
		// on the first call. Pointer and home-key delegates are reclaimed for this screen, and any
		// captured-screen overlay is hidden.
		R_B = gui.uispres.yxd.getFrameIndex("B");
		R_T = gui.uispres.yxd.getFrameIndex("T");
		R_N = gui.uispres.yxd.getFrameIndex("N");
		R_I = gui.uispres.yxd.getFrameIndex("I");
		R_L = gui.uispres.yxd.getFrameIndex("L");
		R_SLIDER = gui.uispres.yxd.getFrameIndex("SLIDER");
		R_S = gui.uispres.yxd.getFrameIndex("S");
		R_BACK = gui.uispres.yxd.getFrameIndex("BACK");
		R_OTHER = gui.uispres.yxd.getFrameIndex("OTHER");
		if (activeVersion) {
			activeVersion = false;
			setVersion(adminVersion1, version1);
		}
		YXCanvas.canvas.PointerState = PointerState;
		scen.pc.homeKey = backKey;
		if (type == 0 || type == 1) {
			activeFrame(true);
		}
		showCaBackObject = false;
		if (caBackObject != null) {
			caBackObject.SetActive(false);
		}
	}

	/// <summary>
	/// 横竖屏改变 及时修改相关位置
	/// </summary>
	public virtual void ChangeScreenOrientation() {
		// Returns early while any part of the sprite data for the current frame is missing.
		// Otherwise it recomputes draw positions for the new width and height, then realigns the
		// resource sprites to the frame's first free rect.
		if (gui.uisp == null || gui.uispres == null || gui.uisp.yxd == null || gui.uisp.yxd.frameFreeRects == null || gui.uisp.yxd.frameFreeRects[FRAMEINDEX] == null) {
			return;
		}
		gui.setDrawPos();
		gui.uisp.setpos(new Vector2(yxpublic.pwidth2(false), yxpublic.pheight(false)), 0, 0);
		YXGameUISprite.transPos(gui.uisp, FRAMEINDEX, false, true);
		YXGameUISprite.transPos(gui.uispres, gui.uisp.yxd.frameFreeRects[FRAMEINDEX][0]);//设置此UI对应图片压缩包的位置
	}
	public virtual void init(int type, Delegate sendNews1 = null) {
		// Indices must be resolved before the frame is selected. After the frame is set up,
		// rotation and mesh callbacks are routed to this instance's virtual methods. RotateUI is
		// created only once per instance, and initDelegate runs only when connectListen is set.
		initIndex(type);
		scen.pc.menu.canShowButton = false;
		gui.setUispFrameTo(FRAMEINDEX, true, false, true);
		if (gui.uisp.yxd.frameFreeRects != null) {
			YXGameUISprite.transPos(gui.uispres, gui.uisp.yxd.frameFreeRects[FRAMEINDEX][0]);//设置此UI对应图片压缩包的位置
		}
		scen.pc.ChangeScreenOrientation = ChangeScreenOrientation;
		if (rui == null) {
			rui = new RotateUI(null);
		}
		if (gui.uispres != null && gui.uispres.yxd != null && gui.uispres.yxd.yxmesharray != null) {
			((YXMeshArray)gui.uispres.yxd.yxmesharray).transformPoint = transformPoint;
			((YXMeshArray)gui.uispres.yxd.yxmesharray).setTrianglesSort = setTrianglesSort;
		}
		if (connectListen) {
			initDelegate();
		}
	}
	/// <summary>
	/// Returns true after delegating to homeKey, which switches the data layer to UI -2 with clear
	/// mode 2.
	/// </summary>
	public virtual bool backKey() {
		homeKey();
		return true;
	}

	public virtual void homeKey() {
		sdu.setUiTo(-2, 2);
	}

	public virtual void initDelegate() {

	}
	public virtual void addToVector(Vector ve) {

	}
	public virtual void loadFromVector(Vector ve, ref int index) {

	}

	public virtual void hideFrame() {

	}
	/// <summary>
	/// Only activation re-registers the pointer delegate; deactivating leaves it in place.
	/// </summary>
	public virtual void activeFrame(bool active) {
		if (active) {
			YXCanvas.canvas.PointerState = PointerState;
		}
	}
	public virtual void exit() {
		activeFrame(false);
	}
	public void paint(YXGraphics g) {

	}
	public void paintBefore(YXGraphics g) {

	}
	public void paintEnd(YXGraphics g) {

	}
	public byte[] getBytes() {
		return null;
	}
	public void setBytes(byte[] data) {
	}
	public int getClassId() {
		return 0;
	}
	public void setClassId(int classId) {
	}
	/// <summary>
	/// While the app is quitting, teardown runs immediately. Otherwise it waits until the end of
	/// the frame on scen.pc, and only that path also disposes RotateUI.
	/// </summary>
	public void dispose() {
		if (YXCanvas.quitAppIng) {
			dispose2();
		} else {
			scen.pc.StartCoroutine(dispose1());
		}
	}
	//释放UI框UIFrame 类型的物体
	public void removeFrameObjects() {
		// Skipped when YXInitGame.prefabLoad is set. Otherwise caching is switched off so dispose2
		// destroys the current frame, and every other cached frame is destroyed now.
		if (!YXInitGame.prefabLoad) {
			hideFrameObjects = false;
			removeFrameObjects(null, curFrameObj);
		}
	}

	public static void removeFrameObjects(string frameName, GameObject excludeCurObject = null) {
		if (frameObjects == null) {
			return;
		}
		// With no name, every cached object except the excluded one is destroyed and the whole
		// dictionary is cleared, including the excluded entry. Keys are enumerated without
		// modifying the dictionary until Clear. With a name, only that entry is removed and
		// destroyed.
		if (frameName == null) {
			foreach (string key in frameObjects.Keys) {
				GameObject go = frameObjects[key];
				if (go != null) {
					if (excludeCurObject != null) {
						if (go == excludeCurObject) {
							continue;
						}
					}
					GameObject.DestroyImmediate(frameObjects[key]);
				}
			}
			frameObjects.Clear();
		} else {
			if (frameObjects.ContainsKey(frameName)) {
				GameObject go = frameObjects[frameName];
				frameObjects.Remove(frameName);
				GameObject.DestroyImmediate(go);
			}
		}
	}

	private IEnumerator dispose1() {
		yield return new WaitForEndOfFrame();
		if (rui != null) {
			rui.dispose();
		}
		dispose2();
	}

	private void dispose2() {
		// Subclass cleanup runs first, while frame objects still exist. Then come the sprite root
		// built by setYXSpriteExtendAttribute, the camera reset, the folder map and finally the
		// frame object, hidden or destroyed per hideFrameObjects.
		disposeUI();
		if (uiGameObject != null) {
			GameObject.DestroyImmediate(uiGameObject);
			uiGameObject = null;
		}
		restCamera();
		if (newUIFolderFrameName != null) {
			newUIFolderFrameName.Clear();
			newUIFolderFrameName = null;
		}

		if (curFrameObj != null) {
			if (hideFrameObjects) {
				curFrameObj.SetActive(false);
			} else {
				GameObject.DestroyImmediate(curFrameObj);
			}
			curFrameObj = null;
		}
		YXSystem.gc();
	}

	//把相机恢复到初始化的值
	private void restCamera() {
		// Looks the camera up by its absolute hierarchy path; nothing happens if the object or its
		// YXCameraAddPoint component is absent.
		GameObject go = GameObject.Find("/initGame/SceneCamera2D");
		if (go != null) {
			YXCameraAddPoint cameraAdd = go.GetComponent<YXCameraAddPoint>();
			if (cameraAdd != null)
				cameraAdd.reset(true);
		}
	}

	public virtual void disposeUI() {

	}
	public virtual void Update() {
	}
	public virtual void LateUpdate() {
	}
	public virtual void FixedUpdate() {
	}
	public virtual void run() {
		if (connectListen) {

		}
	}
	/// <summary>
	/// 屏幕截取图片开始
	/// </summary>
	public virtual void CaptureScreenToImage(int Index = 0, bool showLoading = false) {
		// With showLoading, the loading screen is shown and YXInitGame captures; otherwise the
		// paint canvas captures directly. Both report to captureImageBack, which reads the flag
		// stored here to decide whether to hide the loading screen.
		if (showLoading) {
			GDW_PublicDefine.showLoading(true);
			YXInitGame.CaptureScreenToImage(captureImageBack, Index);
		} else {
			paintCanvas.CaptureScreenToImage(captureImageBack, 1, Index);
		}
		CaptureScreen_showLoading = showLoading;
	}

	private IEnumerator CaptureScreenToImage2(int Index = 0) {
		// Variant that waits 0.1 seconds before capturing through the paint canvas.
		yield return new WaitForSeconds(0.1f);
		paintCanvas.CaptureScreenToImage(captureImageBack, 1, Index);
	}
	bool CaptureScreen_showLoading = false;
	/// <summary>
	/// 屏幕截取图片返回
	/// </summary>
	public virtual void captureImageBack(object screenImage, object obj) {
		// The previous quavoza.Image is released and any overlay hidden before the new result is
		// stored.
		if (caBackImage != null) {
			caBackImage.dispose();
		}
		if (caBackObject != null) {
			caBackObject.SetActive(false);
			showCaBackObject = false;
		}
		if (screenImage is quavoza.Image) {
			caBackImage = (quavoza.Image)screenImage;
		} else {
			caBackImage = null;
		}
		Texture tex = null;
		// A Texture result is shown through a prefab RawImage. The prefab is created once, placed
		// relative to canvas transform (0, 1), and kept hidden until paintCaptureImage activates
		// it.
		if (screenImage is Texture) {
			tex = screenImage as Texture;
			if (caBackObject == null) {
				caBackObject = (GameObject)yxpublic.Resources_LoadGameObject("prefab/base/YXNewGUI/YXCaptureImage.prefab", false, false, null, 0);
				caBackObject.transform.SetParent(paintCanvas.getCanvasTransform(0, 0));
				RectTransform caBackObject_Rt = caBackObject.GetComponent<RectTransform>();
				caBackObject_Rt.anchoredPosition = Vector2.zero;
				caBackObject_Rt.name = "YXCaptureImage";
				YXNewUIExtendAttribute.inserObject(caBackObject, paintCanvas.getCanvasTransform(0, 1).gameObject);
			}
			RawImage img = caBackObject.transform.FindChild("ScreenImg").GetComponent<RawImage>();
			img.texture = tex;
			caBackObject.SetActive(false);
			showCaBackObject = false;
		} else {
			tex = ((quavoza.Image)screenImage).getImage();
		}
		// Marks the capture as ready for paintCaptureImage; the loading screen is closed with the
		// texture only when the capture started it.
		captureImageSuccess = true;
		if (CaptureScreen_showLoading) {
			GDW_PublicDefine.showLoading(false, tex);
		}
	}

	/// <summary>
	/// 屏幕截取图片 如果成功 绘制图片  传入的x y是左下角屏幕坐标 以0，0为圆心坐标 如果要左上角为0 0 则设置 g.setYReverse(false)
	/// </summary>
	/// <param name="g"></param>
	/// <returns></returns>
	public bool paintCaptureImage(YXGraphics g, float offx = 0, float offy = 0) {
		// An Image result is drawn scaled to the screen every call. The source starts at x = 1 and
		// uses two columns fewer than the full width. The anchor is restored afterwards. A Texture
		// result instead activates the overlay once. Returns false when nothing is ready.
		if (captureImageSuccess) {
			if (caBackImage != null) {
				bool YReverse = caBackImage.setAnchor(new Vector2(-0.5f, 1));
				float x = yxpublic.pwidth2(false);
				float y = yxpublic.pheight(false);
				g.drawRegion(caBackImage, 1, 0, caBackImage.getWidth(false) - 2, caBackImage.getHeight(false), 0, x + offx, y + offy
						, 20, Vector3.zero
						, (float)yxpublic.pwidth(false) / caBackImage.getWidth(false), (float)yxpublic.pheight(false) / caBackImage.getHeight(false), true, 0, false, 999f, YReverse);
				caBackImage.restoreAnchor();
				return true;
			} else {
				if (caBackObject != null) {
					if (!showCaBackObject) {
						caBackObject.SetActive(true);
						showCaBackObject = true;
					}
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 绘制UI框 指定UI界面在指定位置绘制出来 用来实现UI动画效果
	/// </summary>
	public virtual void drawFrame(YXGraphics g, string frameName, float posX, float posY) {
		// Moves to another frame and draws it immediately at the given position: offsets are set,
		// the frame selected and the resource sprites aligned. Custom controls are painted before
		// the GUI itself.
		setDrawPos(posX, posY);
		setFrameTo(frameName);
		gui.setUispFrameTo(FRAMEINDEX, true, false, true);
		YXGameUISprite.transPos(gui.uispres, gui.uisp.yxd.frameFreeRects[FRAMEINDEX][0]);//设置此UI对应图片压缩包的位置
		paintAllItem(g);
		gui.drawImmediately(g, 0, Vector3.zero, (int)posX, (int)posY, true, -9f, false);
	}

	/// <summary>
	/// 绘制UI物体自定义相关 返回true 则绘制系统UI不绘画 返回false默认系统绘制
	/// </summary>
	/// <param name="g"></param>
	/// <param name="drawType"></param>
	/// <returns></returns>
	public virtual bool paintUserDefined(YXGraphics g, int drawType) {
		// When the shared GameUi has switched to another group, this screen's group is reselected.
		// It always returns false, so the system drawing still runs.
		if (isNewUI == 1) {
			return false;
		}
		if (groupIndex != gui.groupIndex) {
			setUIGroupTo(groupIndex);
		}
		return false;
	}

	/// <summary>
	/// 绘制版本号
	/// </summary>
	/// <param name="g"></param>
	public void paintVersion(YXGraphics g) {
		// Uses immediate-mode GUI, so it must be called from an OnGUI pass.
		if (yxpublic.showVersion) {
			GUI.color = Color.red;
			GUI.contentColor = Color.red;
			if (GUI.Button(new Rect(0, 0, 200, 20), new GUIContent("负责人:[" + adminVersion + "]版本:[" + version + "]"))) {
			}
		}
	}

	/// <summary>
	/// 绘制和UI无关的内容 在UI之前绘制内容 
	/// </summary>
	/// <param name="g"></param>
	/// <param name="drawType"></param>
	/// <param name="color">非0时绘制视口背景</param>
	/// <param name="alpha">非0时绘制视口背景</param>
	/// <param name="z">-9 是数字  -13 是图标 -14是物体</param>
	/// <returns></returns>
	public virtual bool drawBeforeUI(YXGraphics g, int drawType, int color = 0, int alpha = 0, float z = -9f) {
		// Only draw type 0 does anything. A non-zero alpha first fills the whole screen with the
		// colour at depth z, then the data layer's custom painting runs and its result is
		// returned.
		if (drawType == 0) {
			if (alpha != 0) {
				g.setColor(color, alpha);
				g.fillRect(new float[] { 0, 0, yxpublic.pwidth(false), yxpublic.pheight(false) }, 0, true, false, z, true, false);
			}
			return sdu.paintUserCustom(g, -2, 1);
		}
		return false;
	}

	/// <summary>
	/// 克隆YXSpriteExtendAttribute 对象
	/// </summary>
	/// <param name="srcItem"></param>
	/// <returns></returns>
	public YXSpriteExtendAttribute cloneItem(YXSpriteExtendAttribute srcItem) {
		// getFrameRect fills the shared gui.uipos. The array is cloned so the copy's positions
		// don't change when uipos is reused for the next control.
		YXSpriteExtendAttribute result = YXSpriteExtendAttribute.clone(srcItem);
		if (gui.getFrameRect(srcItem,false)) {
			result.uiLocalPos = (float[])gui.uipos.Clone();
			result.uiWorldPos = gui.uisp.localPosToWorld(gui.uipos);
			result.setItemPos((float[])gui.uipos.Clone());
		}
		return result;
	}

	/// <summary>
	/// 获取YXSpriteExtendAttribute的坐标
	/// </summary>
	/// <param name="srcItem"></param>
	/// <param name="isUiWorldPos"></param>
	/// <returns></returns>
	public float[] getItemPos(YXSpriteExtendAttribute srcItem, bool isUiWorldPos) {
		// Returns the stored local or world array itself, not a copy, so changing it changes the
		// cached position. Only when nothing is cached is the rect computed and a clone returned.
		// Null means the control was not found.
		if (srcItem == null) {
			return null;
		}
		if (isUiWorldPos) {
			if (srcItem.uiWorldPos != null) {//优先取出之前存储过的
				return srcItem.uiWorldPos;
			}
		} else {
			if (srcItem.uiLocalPos != null) {//优先取出之前存储过的
				return srcItem.uiLocalPos;
			}
		}
		if (gui.getFrameRect(srcItem, isUiWorldPos)) {
			return (float[])gui.uipos.Clone();
		}
		return null;
	}

	/// <summary>
	/// 获取世界坐标的3d的坐标UNITY 坐标系
	/// </summary>
	/// <param name="srcItem"></param>
	/// <param name="anchor"></param>
	/// <param name="camera"></param>
	/// <param name="usepheight"></param>
	/// <returns></returns>
	public Vector3 getItemPos(YXSpriteExtendAttribute srcItem, Vector2 anchor, Camera camera = null, bool usepheight = false) {
		// Turns the world rect into a point inside it: anchor (0.5, 0.5) on x 100, y 200, w 40, h
		// 60 gives (120, 230). That point is converted through the 2D camera by default. A control
		// without a position throws.
		float[] xywh = getItemPos(srcItem, true);
		Vector3 gui = new Vector3(xywh[0] + xywh[2] * anchor.x, xywh[1] + xywh[3] * anchor.y);
		if (camera == null) {
			camera = YXCanvas.canvas.camera2d;
		}
		Vector3 point = YXMeshArray.GUIToWorldPoint(camera, gui, usepheight);
		return point;
	}

	/// <summary>
	/// 根据3d坐标设置世界坐标UI位置
	/// </summary>
	/// <param name="srcItem"></param>
	/// <param name="pos"></param>
	/// <param name="anchor"></param>
	/// <param name="camera"></param>
	/// <param name="usepheight"></param>
	public void setItemPos(YXSpriteExtendAttribute srcItem, Vector3 pos, Vector2 anchor, Camera camera = null, bool usepheight = false) {
		if (camera == null) {
			camera = YXCanvas.canvas.camera2d;
		}
		// Inverse of the Vector3 getItemPos: the anchor fraction of the size is subtracted from
		// the converted point before storing.
		Vector3 gui = YXMeshArray.WorldToGUIPoint(camera, pos, usepheight);
		float[] xywh = getItemPos(srcItem, true);
		xywh[0] = gui.x - xywh[2] * anchor.x;
		xywh[1] = gui.y - xywh[3] * anchor.y;
		setItemPos(srcItem, xywh, true);
	}

	/// <summary>
	/// 设置YXSpriteExtendAttribute的坐标
	/// </summary>
	/// <param name="srcItem"></param>
	/// <param name="isUiWorldPos"></param>
	/// <returns></returns>
	public void setItemPos(YXSpriteExtendAttribute srcItem, float[] pos, bool isUiWorldPos) {
		if (pos == null) {
			return;
		}
		// Works on clones, so the caller's array is never kept. Both the local and world copies
		// are updated, and the control always receives the local rect.
		float[] posr = (float[])pos.Clone();
		if (isUiWorldPos) {
			srcItem.uiLocalPos = gui.uisp.WorldPosToLocal(posr);
			srcItem.uiWorldPos = (float[])pos.Clone();
			posr = (float[])srcItem.uiLocalPos.Clone();
		} else {
			srcItem.uiLocalPos = (float[])pos.Clone();
			srcItem.uiWorldPos = gui.uisp.localPosToWorld(posr);
		}
		srcItem.setItemPos(posr);
	}

	/// <summary>
	/// 绘制控件 仅支持扩展控件
	/// </summary>
	/// <param name="g"></param>
	/// <param name="ex1"></param>
	/// <param name="find"></param>
	/// <param name="index"></param>
	/// <returns></returns>
	public void paintItem(YXGraphics g, YXSpriteExtendAttribute ex1, ref bool find, int index = 0) {
		// Does nothing unless getFrameRect locates the control, which fills gui.uipos. itemState
		// is reset to 0 every paint, so drawExItem must set it again each frame. Positions are
		// cached only while this frame is the action frame. find tells paintAllItem that the
		// control was handled.
		if (gui.getFrameRect(ex1, false)) {
			ex1.run();
			bool isDisplayed = ex1.isDisplayed();
			ex1.itemState = 0;
			bool fun = false;
			if (gui.uispactionFrameIndex == FRAMEINDEX) {
				ex1.isActiveFrame = true;
				ex1.uiLocalPos = (float[])gui.uipos.Clone();
				ex1.uiWorldPos = gui.uisp.localPosToWorld(gui.uipos);
			} else {
				ex1.isActiveFrame = false;
			}
			switch ((YXNewUIExtendAttribute.ITEM_TYPE)ex1.type) {
				case YXNewUIExtendAttribute.ITEM_TYPE.B:
				case YXNewUIExtendAttribute.ITEM_TYPE.I:
				case YXNewUIExtendAttribute.ITEM_TYPE.IMAGE:
				case YXNewUIExtendAttribute.ITEM_TYPE.BUTTON:
				case YXNewUIExtendAttribute.ITEM_TYPE.YXLoading: {
						fun = drawExItem(g, ex1, ref isDisplayed, ref ex1.itemState);
						if (fun && isDisplayed) {
							string realPath = null;
							int k = 0;
							int kk = 0;
							// stringParametric holds up to three (layer, region) pairs at k = 0, 2
							// and 4. State 0 draws pairs 0 and 4, and state 1 draws pairs 2 and 4.
							// A missing pair 2 in state 1 is filled from pair 0. kk advances by
							// three only after a pair is drawn, so the first drawn pair always
							// uses int triplet 0.
							for (; k < 6; k += 2) {
								if (ex1.itemState == 1 && k == 0) {
									continue;
								}
								if (ex1.itemState == 0 && k == 2) {
									continue;
								}
								if (ex1.stringParametric[k] == null) {
									if (ex1.itemState == 1 && k == 2 && ex1.stringParametric[1] != null) {
										ex1.stringParametric[k] = ex1.stringParametric[k - 2];
										ex1.stringParametric[k + 1] = ex1.stringParametric[k - 1];
									} else {
										continue;
									}
								}
								int isIndex = gui.uispres.yxd.getFrameIndex(ex1.stringParametric[k]);
								realPath = ex1.stringParametric[k + 1];
								// GameObject mode builds persistent Unity sprites, one per state
								// slot, instead of drawing the region each paint.
								if (ex1.getIsGameObject()) {
									int anchor = ex1.intParametric[kk + 1] | ex1.intParametric[kk + 2];
									ex1.GameObjectAnchor = getSpriteAnchor(anchor);
									Vector3 anchorPos = getSpriteAnchorPos(ex1, anchor);
									setYXSpriteExtendAttribute(ex1, k, isIndex, realPath, index, true, anchorPos);
								} else {
									gui.uispres.drawRegion(0, isIndex, realPath, null, gui.uisp, FRAMEINDEX, null, gui.uipos
										, ex1.intParametric[kk + 1] | ex1.intParametric[kk + 2], ex1.intParametric[kk], -1, 0, false, false, true, ex1.drawExtraParameter);
								}
								kk += 3;
							}
						}
						find = true;
						break;
					}
				case YXNewUIExtendAttribute.ITEM_TYPE.YXLoading2:
				case YXNewUIExtendAttribute.ITEM_TYPE.Scrollbar: {
						fun = drawExItem(g, ex1, ref isDisplayed, ref ex1.itemState);
						if (fun && isDisplayed) {
							string realPath = null;
							float[] drawPos2 = null;
							int k = 0;
							int kk = 0;//处理控件参数
							for (; k < 6; k += 2) {
								if (ex1.stringParametric[k] == null) {
									continue;
								}
								int isIndex = gui.uispres.yxd.getFrameIndex(ex1.stringParametric[k]);
								realPath = ex1.stringParametric[k + 1];
								float[] clip2 = null;
								float[] drawPos = gui.uipos;
								// Pair 2 is the fill: its clip width, or height when
								// intParametric[10] is non-zero, is scaled by value / max. For
								// example, value 30, max 120 and width 200 give a clip width of
								// 50. A 2-pixel handle rect sits at x + 49, where pair 4 is drawn
								// and dragged by moveR_L. Pairs 0 and 2 share int triplet 0; pair
								// 4 uses triplet 3.
								if (k == 2) {
									clip2 = gui.uispres.getFrameRect(realPath, isIndex);
									if (ex1.intParametric[10] == 0) {
										clip2[2] = ex1.intParametric[6] * clip2[2] / ex1.intParametric[7];
										drawPos2 = (float[])gui.uipos.Clone();
										drawPos2[0] += clip2[2] - 1;
										drawPos2[2] = 2;
									} else {
										clip2[3] = ex1.intParametric[6] * clip2[3] / ex1.intParametric[7];
										drawPos2 = (float[])gui.uipos.Clone();
										drawPos2[1] += clip2[3] - 1;
										drawPos2[3] = 2;
									}
								} else if (k == 4) {
									drawPos = drawPos2;
								}
								float[] drawPos1 = gui.uispres.drawRegion(0, isIndex, realPath, clip2, gui.uisp, FRAMEINDEX, null, drawPos
									, ex1.intParametric[kk + 1] | ex1.intParametric[kk + 2], ex1.intParametric[kk], -1, 0, false, false, true, ex1.drawExtraParameter);
								if (k == 2) {
									kk += 3;
								} else if (k == 4) {
									moveR_L(ex1, drawPos1);
								}
							}
						}
						find = true;
						break;
					}
				case YXNewUIExtendAttribute.ITEM_TYPE.S: {

						fun = drawExItem(g, ex1, ref isDisplayed, ref ex1.itemState);
						if (fun && isDisplayed) {
							string realPath = null;
							int k = 0;
							int kk = 0;
							for (; k < 6; k += 2) {
								// Only the pair whose index matches itemState is drawn (state 0, 1
								// or 2 selects k = 0, 2 or 4). kk never advances, so the first int
								// triplet is always used.
								if (k / 2 != ex1.itemState) {
									continue;
								}
								if (ex1.stringParametric[k] == null) {
									continue;
								}
								int isIndex = gui.uispres.yxd.getFrameIndex(ex1.stringParametric[k]);
								realPath = ex1.stringParametric[k + 1];
								if (ex1.getIsGameObject()) {
									int anchor = ex1.intParametric[kk + 1] | ex1.intParametric[kk + 2];
									ex1.GameObjectAnchor = getSpriteAnchor(anchor);
									Vector3 anchorPos = getSpriteAnchorPos(ex1, anchor);
									setYXSpriteExtendAttribute(ex1, k, isIndex, realPath, index, false, anchorPos);
								} else {
									gui.uispres.drawRegion(0, isIndex, realPath, null, gui.uisp, FRAMEINDEX, null, gui.uipos, ex1.intParametric[kk + 1] | ex1.intParametric[kk + 2], ex1.intParametric[kk], -1, 0, false, false, true, ex1.drawExtraParameter);
								}
							}
						}
						find = true;
						break;
					}
				case YXNewUIExtendAttribute.ITEM_TYPE.ITEM_SHOW_IMAGE: {
						fun = drawExItem(g, ex1, ref isDisplayed, ref ex1.itemState);
						find = true;//直接绘制即将就不找别得地方绘制了
						break;
					}
				case YXNewUIExtendAttribute.ITEM_TYPE.N: {
						float[] ga2 = gui.uisp.localPosToWorld(gui.uipos);
						// Numbers are anchored at the centre of the control's world rect. The
						// scale parameters are per mille of the sprite zoom: 1000 with zoom 1
						// gives scale 1.
						ex1.anchorXY = new float[] { ga2[0] + ga2[2] / 2, ga2[1] + ga2[3] / 2 };
						fun = drawExItem(g, ex1, ref isDisplayed, ref ex1.itemState);
						if (fun && isDisplayed) {
							string realPath = null;
							for (int k = 0; k < 6; k += 2) {
								if (k / 2 != ex1.itemState) {
									continue;
								}
								if (ex1.stringParametric[k] == null) {
									continue;
								}
								int isIndex = gui.uispres.yxd.getFrameIndex(ex1.stringParametric[k]);
								realPath = ex1.stringParametric[k + 1];
								Vector2 tempv = gui.uisp.getZoomRate();
								gui.uispres.drawNumberAll(gui.uisp, FRAMEINDEX, 0, isIndex, ex1.intParametric[0], ex1.intParametric[1], realPath, ex1.intParametric[2], ex1.anchorXY[0], ex1.anchorXY[1],
									ex1.intParametric[3] | ex1.intParametric[4], ex1.intParametric[5], ex1.intParametric[6], null, ex1.intParametric[7] * tempv.x / 1000.0f, ex1.intParametric[8] * tempv.y / 1000.0f);
							}
						}
						find = true;
						break;
					}
				case YXNewUIExtendAttribute.ITEM_TYPE.GAMEOBJECT_BACK_IMAGE: {
						fun = drawExItem(g, ex1, ref isDisplayed, ref ex1.itemState);
						if (fun && isDisplayed) {
							if (!ex1.isActive()) {
								break;
							}
							// The image is loaded once from UIBackImg, and stringParametric[0] is
							// overwritten with the extension-free name. The image is a vertical
							// strip of intParametric[0] frames. For example, height 300 with 3
							// frames gives 100-pixel frames, and intParametric[1] = 2 draws from y
							// = 200. The depth is parsed from stringParametric[1].
							if (ex1.tempImage == null) {
								string str = null;
								ex1.stringParametric[0] = MathC.getFileNameNoExtend(ex1.stringParametric[0]);
								ex1.tempImage = quavoza.Image.findImage("UIBackImg/" + ex1.stringParametric[0], ref str, ref str, true);
							}
							if (ex1.tempImage != null) {
								float[] xywh1 = gui.uisp.localPosToWorld(gui.uipos);
								int chang333 = ex1.tempImage.getHeight(false) / ex1.intParametric[0];
								float zzz = float.Parse(ex1.stringParametric[1]);
								if (ex1.getIsGameObject()) {
									int anchor = ex1.intParametric[2] | ex1.intParametric[3];
									ex1.GameObjectAnchor = getSpriteAnchor(anchor);
									Vector3 anchorPos = getSpriteAnchorPos(ex1, anchor);
									anchorPos.z = zzz;
									setYXSpriteExtendAttribute(ex1, ex1.tempImage, index, ex1.stringParametric[0], anchorPos);
								} else {
									g.drawRegion(ex1.tempImage, 0, chang333 * ex1.intParametric[1], ex1.tempImage.getWidth(false), chang333, 0, xywh1[0] + ex1.intParametric[4] + offx, xywh1[1] + ex1.intParametric[5] + offy
										, ex1.intParametric[2] | ex1.intParametric[3], Vector3.zero
										, xywh1[2] / ex1.tempImage.getWidth(false), xywh1[3] / chang333, true, 0f, false, zzz, true);
								}
							}
						}
						find = true;
						break;
					}
				case YXNewUIExtendAttribute.ITEM_TYPE.GAMEOBJECT_ANIMATOR: {
						fun = drawExItem(g, ex1, ref isDisplayed, ref ex1.itemState);
						if (fun && isDisplayed) {
							if (!ex1.isActive()) {
								break;
							}
							// The animation sprite is created once with the sprite zoom. It is
							// placed at the rect centre plus the offsets in intParametric[3] and
							// intParametric[4].
							if (ex1.tempSp == null) {
								ex1.tempSp = new BrewGameSprite(false, ex1.stringParametric[0], null, true, false, -1, -1, -1, -1, 0, false, true, null, 1);
								BrewGameSprite tempSpyt = (BrewGameSprite)ex1.tempSp;
								tempSpyt.setZoomRate(((YXMeshArray)gui.uisp.yxd.yxmesharray).getZoomRate());
								tempSpyt.setActionTo(ex1.intParametric[0], 2);
								float zzz = float.Parse(ex1.stringParametric[1]);

								float[] xywh1 = gui.uisp.localPosToWorld(gui.uipos);
								tempSpyt.setpos(new Vector3(xywh1[0] + xywh1[2] / 2 + ex1.intParametric[3], xywh1[1] + xywh1[3] / 2 + ex1.intParametric[4], zzz), 0, 0);
							}
							if (ex1.tempSp != null) {
								BrewGameSprite tempSpyt = (BrewGameSprite)ex1.tempSp;
								// playTimes[0] counts finished plays; when it reaches 0 the
								// control's displayed state is toggled.
								if (tempSpyt.isPlayActionEnd(1) && ex1.playTimes != null && ex1.playTimes[0] > 0) {
									ex1.playTimes[0]--;
									if (ex1.playTimes[0] == 0) {
										ex1.setDisplayed(!ex1.isDisplayed());
									}
								}
								tempSpyt.setActionTo(ex1.intParametric[0], 0);
								tempSpyt.paint(g, new Vector3(ex1.intParametric[8], ex1.intParametric[9], ex1.intParametric[10]), false, tempSpyt.getZ(), false, true, false, false);
								tempSpyt.run(true, false);
							}
						}
						find = true;
						break;
					}
			}
			// drawExItemAfter runs only for types handled above.
			if (find) {
				drawExItemAfter(g, ex1, ref isDisplayed, ref ex1.itemState);
			}
		}
	}

	public static Vector3 getSpriteAnchorPos(YXSpriteExtendAttribute ex1, int anchor) {
		// Starts at the top-left of the world rect at the attribute's z and moves along the anchor
		// bits. BOTTOM adds the full height, so GUI y grows downward. HCENTER with VCENTER gives
		// the centre, and RIGHT adds the width. The point is then converted through the 2D camera
		// and offset by yxpublic.getZ().
		Vector3 p1 = new Vector3(ex1.uiWorldPos[0], ex1.uiWorldPos[1], ex1.GameObjectZPos);
		if ((anchor & Graphics.HCENTER) == Graphics.HCENTER) {//水平
			p1.x = ex1.uiWorldPos[0] + ex1.uiWorldPos[2] / 2;
			if ((anchor & Graphics.VCENTER) == Graphics.VCENTER) {//垂直
				p1.y = ex1.uiWorldPos[1] + ex1.uiWorldPos[3] / 2;
			} else if ((anchor & Graphics.TOP) == Graphics.TOP) {//垂直
			} else if ((anchor & Graphics.BOTTOM) == Graphics.BOTTOM) {//垂直
				p1.y = ex1.uiWorldPos[1] + ex1.uiWorldPos[3];
			}
		}
		if ((anchor & Graphics.LEFT) == Graphics.LEFT) {//垂直
			if ((anchor & Graphics.TOP) == Graphics.TOP) {//水平
			} else if ((anchor & Graphics.VCENTER) == Graphics.VCENTER) {//垂直
				p1.y = ex1.uiWorldPos[1] + ex1.uiWorldPos[3] / 2;
			} else if ((anchor & Graphics.BOTTOM) == Graphics.BOTTOM) {//垂直
				p1.y = ex1.uiWorldPos[1] + ex1.uiWorldPos[3];
			}
		}
		if ((anchor & Graphics.RIGHT) == Graphics.RIGHT) {//垂直
			p1.x = ex1.uiWorldPos[0] + ex1.uiWorldPos[2];
			if ((anchor & Graphics.TOP) == Graphics.TOP) {//水平
			} else if ((anchor & Graphics.VCENTER) == Graphics.VCENTER) {//垂直
				p1.y = ex1.uiWorldPos[1] + ex1.uiWorldPos[3] / 2;
			} else if ((anchor & Graphics.BOTTOM) == Graphics.BOTTOM) {//垂直
				p1.y = ex1.uiWorldPos[1] + ex1.uiWorldPos[3];
			}
		}
		Vector3 tempPos11 = YXMeshArray.GUIToWorldPoint(YXCanvas.canvas.camera2d, p1, false);
		tempPos11.z += yxpublic.getZ();
		return tempPos11;
	}

	/// <summary>
	/// Converts anchor bits to a Unity pivot where y = 1 is the top: HCENTER | BOTTOM gives (0.5,
	/// 0). Unrecognised combinations fall back to top-left (0, 1).
	/// </summary>
	public static Vector2 getSpriteAnchor(int anchor) {
		if ((anchor & Graphics.HCENTER) == Graphics.HCENTER) {//水平
			if ((anchor & Graphics.VCENTER) == Graphics.VCENTER) {//垂直
				return new Vector2(0.5f, 0.5f);
			} else if ((anchor & Graphics.TOP) == Graphics.TOP) {//垂直
				return new Vector2(0.5f, 1);
			} else if ((anchor & Graphics.BOTTOM) == Graphics.BOTTOM) {//垂直
				return new Vector2(0.5f, 0);
			}
		}
		if ((anchor & Graphics.LEFT) == Graphics.LEFT) {//垂直
			if ((anchor & Graphics.TOP) == Graphics.TOP) {//水平
				return new Vector2(0, 1);
			} else if ((anchor & Graphics.VCENTER) == Graphics.VCENTER) {//垂直
				return new Vector2(0, 0.5f);
			} else if ((anchor & Graphics.BOTTOM) == Graphics.BOTTOM) {//垂直
				return new Vector2(0, 0);
			}
		}
		if ((anchor & Graphics.RIGHT) == Graphics.RIGHT) {//垂直
			if ((anchor & Graphics.TOP) == Graphics.TOP) {//水平
				return new Vector2(1, 1);
			} else if ((anchor & Graphics.VCENTER) == Graphics.VCENTER) {//垂直
				return new Vector2(1, 0.5f);
			} else if ((anchor & Graphics.BOTTOM) == Graphics.BOTTOM) {//垂直
				return new Vector2(1, 0);
			}
		}
		return new Vector2(0, 1);
	}

	/// <summary>
	/// 绘制全部自定义的控件
	/// </summary>
	/// <param name="g"></param>
	public void paintAllItem(YXGraphics g) {
		// Does nothing in pure prefab mode. Each named rect is first offered to paintItem as an
		// extended control; only unhandled rects fall through to the name-prefix hooks below.
		if (isNewUI == 1) {
			return;
		}
		string[] allFrameRectName = gui.uisp.yxd.allFrameRectName[FRAMEINDEX];
		if (allFrameRectName != null) {
			int typeIndex = 0;
			for (int i = 0; i < allFrameRectName.Length; i++) {
				bool fun = false;
				if (gui.uisp.yxd.extendAttribute != null) {
					YXSpriteExtendAttribute ex1 = null;
					ex1 = gui.uisp.yxd.extendAttribute[FRAMEINDEX][i];
					paintItem(g, ex1, ref fun, typeIndex);
					typeIndex = 0;
				}
				if (fun) {
					continue;
				}
				string name1 = allFrameRectName[i];
				string frameCutName = name1;

				if (gui.getFrameRect(name1, false, FRAMEINDEX)) {
					if (name1.StartsWith("N_")) {
						getTypeName1(2, ref frameCutName);
						drawNumberImage(g, name1, frameCutName, i);
					} else if (name1.StartsWith("BACK_")) {
						getTypeName1(5, ref frameCutName);
						string buttonTextName1 = null;
						// For names such as "B_ok_T_label", the region name becomes "ok" and the
						// text after "_T_" becomes "label". The text is drawn centred over the
						// control only when the hook returns true.
						int index = name1.IndexOf("_T_");
						if (index != -1) {
							buttonTextName1 = name1.Substring(index + 3);
						}
						if (drawBackImage(g, name1, frameCutName, buttonTextName1)) {
							if (buttonTextName1 != null) {
								gui.uispres.drawRegion(0, R_T, buttonTextName1, null, gui.uisp, FRAMEINDEX, null, gui.uipos, Graphics.HCENTER | Graphics.VCENTER, 1);
							}
						}
					} else if (name1.StartsWith("T_")) {
						getTypeName1(2, ref frameCutName);
						drawText(g, name1, frameCutName);
					} else if (name1.StartsWith("OTHER_")) {
						getTypeName1(6, ref frameCutName);
						drawOther(g, name1, frameCutName);
					} else if (name1.StartsWith("S_")) {
						getTypeName1(2, ref frameCutName);


						string buttonTextName1 = null;
						int index = name1.IndexOf("_T_");
						if (index != -1) {
							buttonTextName1 = name1.Substring(index + 3);
						}

						if (drawSelectImage(g, name1, frameCutName, buttonTextName1)) {
							if (buttonTextName1 != null) {
								gui.uispres.drawRegion(0, R_T, buttonTextName1, null, gui.uisp, FRAMEINDEX, null, gui.uipos, Graphics.HCENTER | Graphics.VCENTER, 1);
							}
						}
					} else if (name1.StartsWith("B_")) {
						getTypeName1(2, ref frameCutName);

						string buttonTextName1 = null;
						int index = name1.IndexOf("_T_");
						if (index != -1) {
							buttonTextName1 = name1.Substring(index + 3);
						}

						bool canShow = true;
						int state_button = 0;
						if (drawButton(g, name1, frameCutName, i, buttonTextName1, ref canShow, ref state_button)) {
							if (canShow) {
								// The button region is the base name plus "_" and the state. When
								// state 1 has no region of its own, state 0 is drawn instead.
								string frameCutName1 = frameCutName + "_" + state_button;
								int R_BB2 = gui.uispres.yxd.frameCutNameToFrameCutIndex(R_B, frameCutName1);
								if (state_button == 1 && R_BB2 == -1) {
									frameCutName1 = frameCutName + "_" + 0;
								}
								gui.uispres.drawRegion(0, R_B, frameCutName1, null, gui.uisp, FRAMEINDEX, null, gui.uipos, 0, 1);

								if (buttonTextName1 != null) {
									gui.uispres.drawRegion(0, R_T, buttonTextName1, null, gui.uisp, FRAMEINDEX, null, gui.uipos, Graphics.HCENTER | Graphics.VCENTER, 1);
								}
							}
						}
					} else if (name1.StartsWith("BS_")) {
						getTypeName1(3, ref frameCutName);
						string buttonTextName1 = null;
						int index = name1.IndexOf("_T_");
						if (index != -1) {
							buttonTextName1 = name1.Substring(index + 3);
						}

						bool canShow = true;
						int state_button = 0;
						if (drawSpriteButton(g, name1, frameCutName, i, buttonTextName1, ref canShow, ref state_button)) {
							if (buttonTextName1 != null) {
								gui.uispres.drawRegion(0, R_T, buttonTextName1, null, gui.uisp, FRAMEINDEX, null, gui.uipos, Graphics.HCENTER | Graphics.VCENTER, 1);
							}
						}
					} else if (name1.StartsWith("I_")) {
						getTypeName1(2, ref frameCutName);
						if (drawImage(g, name1, frameCutName)) {

						}
					} else if (name1.StartsWith("L_")) {
						getTypeName1(2, ref frameCutName);
						if (drawLoading(g, name1, frameCutName)) {

						}
					} else if (name1.StartsWith("Image_")) {
						getTypeName1(6, ref frameCutName);
						if (drawImageFile(g, name1, frameCutName)) {

						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Both overloads create the object on the "YX2DGUI" layer; width and height of -1 are passed
	/// through unchanged.
	/// </summary>
	public static GameObject createImage(string path, Vector2 anchor, float[] clip = null, float z = -15, float width = -1, float height = -1) {
		return quavoza.Image.createImageObject(path, anchor, null, clip, z, "YX2DGUI", 0, width, height);
	}

	public static GameObject createImage(Sprite sprite, float z = -15, float width = -1, float height = -1) {
		return quavoza.Image.createImageObject(sprite, z, "YX2DGUI", 0, width, height);
	}

	/// <summary>
	/// Sprites are created once per state slot (j / 2, from 0 to 2). They are placed at pos and
	/// parented under a shared root named after group and frame, which dispose2 destroys. With
	/// setActive, only the current state among slots 0 and 1 stays visible; slot 2, the k = 4
	/// overlay, is never toggled here.
	/// </summary>
	private void setYXSpriteExtendAttribute(YXSpriteExtendAttribute ex1, int j, int frameLayer, string strName, int index, bool setActive, Vector3 pos) {
		if (uiGameObject == null) {
			uiGameObject = new GameObject();
			uiGameObject.name = groupIndex + "_" + FRAMEINDEX;
		}
		if (ex1.gameObject == null) {
			ex1.gameObject = new GameObject[3];
		}
		int index1 = j / 2;
		if (ex1.gameObject[index1] == null) {
			ex1.gameObject[index1] = gui.uispres.creatUnity2dSprite(frameLayer, strName, ex1.GameObjectAnchor, 0, ex1.GameObjectLayerName, index);
			ex1.gameObject[index1].transform.position = pos;
			ex1.gameObject[index1].transform.parent = uiGameObject.transform;
		}
		//判断其他显示按钮设置为不显示
		if (setActive && index1 < 2) {
			for (int i = 0; i < ex1.gameObject.Length - 1; i++) {
				GameObject go = ex1.gameObject[i];
				if (go == null) {
					continue;
				}
				if (i != index1) {
					go.SetActive(false);
				} else {
					if (!go.activeInHierarchy) {
						go.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Single-slot variant for image-based controls. The sprite is created once and named objName,
	/// and the existing object is returned on later calls.
	/// </summary>
	private GameObject setYXSpriteExtendAttribute(YXSpriteExtendAttribute ex1, quavoza.Image img, int index, string objName, Vector3 position) {
		if (uiGameObject == null) {
			uiGameObject = new GameObject();
			uiGameObject.name = groupIndex + "_" + FRAMEINDEX;
		}
		if (ex1.gameObject == null) {
			ex1.gameObject = new GameObject[1];
		}
		int index1 = 0;
		if (ex1.gameObject[index1] == null) {
			ex1.gameObject[index1] = gui.uispres.creatUnity2dSprite(img, ex1.GameObjectAnchor, 0, ex1.GameObjectLayerName, index);
			ex1.gameObject[index1].transform.position = position;
			ex1.gameObject[index1].transform.parent = uiGameObject.transform;
			ex1.gameObject[index1].name = objName;
		}
		return ex1.gameObject[index1];
	}

	/// <summary>
	/// 截取控件类型名
	/// </summary>
	/// <param name="startIndex">截取名字开始位置</param>
	/// <param name="typeName">目前绘制物体名字 返回类型名</param>
	private void getTypeName1(int startIndex, ref string typeName) {
		// Drops the prefix of startIndex characters and cuts at the first underscore:
		// "B_ok_T_label" with 2 gives "ok".
		if (startIndex > 0) {
			typeName = typeName.Substring(startIndex);
		}
		int index = typeName.IndexOf("_");
		if (index != -1) {
			typeName = typeName.Substring(0, index);
		}

		index = typeName.IndexOf("_");
		if (index != -1) {
			typeName = typeName.Substring(0, index);
		}
	}

	/// <summary>
	/// Name-prefix hooks: the base returns true so paintAllItem goes on to draw the region or text;
	/// an override returns false to suppress that.
	/// </summary>
	public virtual bool drawBackImage(YXGraphics g, string str, string resName, string buttonTextName) {
		return true;
	}
	public virtual bool drawImageFile(YXGraphics g, string str, string resName) {
		return true;
	}
	public virtual bool drawText(YXGraphics g, string str, string resName) {
		return true;
	}
	public virtual bool drawOther(YXGraphics g, string str, string resName) {
		return true;
	}
	public virtual bool drawSelectImage(YXGraphics g, string str, string resName, string buttonTextName) {
		return true;
	}
	public virtual bool drawImage(YXGraphics g, string str, string resName) {
		return true;
	}

	public virtual bool drawLoading(YXGraphics g, string str, string resName) {
		return true;
	}
	public virtual bool drawSlider(YXGraphics g, string str, string resName) {
		return true;
	}
	/// <summary>
	/// canShow and state_button let an override hide the button region or choose its "_N" state
	/// suffix.
	/// </summary>
	public virtual bool drawButton(YXGraphics g, string str, string resName, int i, string buttonTextName, ref bool canShow, ref int state_button) {
		return true;
	}


	public virtual bool drawSpriteButton(YXGraphics g, string str, string resName, int i, string buttonTextName, ref bool canShow, ref int state_button) {
		return true;
	}

	public virtual bool drawNumberImage(YXGraphics g, string str, string resName, int i) {
		return true;
	}

	/// <summary>
	/// Handles knob dragging only when intParametric[9] is 1, the control is active, the canvas
	/// runs and this frame has focus. A press inside the knob stores the start pointer and value
	/// and seeds the drag position. Dragging clamps the pointer to the bar and sets value = start +
	/// delta × max / length: width 200, max 120, start 30 and +50 give 60. Release clears the
	/// start.
	/// </summary>
	private void moveR_L(YXSpriteExtendAttribute ex1, float[] drawPos) {
		if (!ex1.isActive()) {
			return;
		}
		if (ex1.intParametric[9] != 1) {
			return;
		}
		if (YXCanvas.isRun(0)) {
			if (gui.uispactionFrameIndex == FRAMEINDEX) {
				drawPos = gui.uisp.localPosToWorld(drawPos, false);
				float[] tempData = (float[])ex1.tempData;
				switch (scen.pc.pointerState) {
					case 1: {
							if (tempData != null) {
								float[] drawPos2 = gui.uisp.localPosToWorld(gui.uipos);
								if (ex1.intParametric[10] == 0) {
									float dragX = scen.pc.dragX;
									if (dragX < drawPos2[0]) {
										dragX = drawPos2[0];
									} else if (dragX > drawPos2[0] + drawPos2[2]) {
										dragX = drawPos2[0] + drawPos2[2];
									}
									float x = dragX - tempData[0];
									ex1.intParametric[6] = (int)(tempData[2] + x * ex1.intParametric[7] / drawPos2[2]);
								} else {
									float dragY = scen.pc.dragY;
									if (dragY < drawPos2[1]) {
										dragY = drawPos2[1];
									} else if (dragY > drawPos2[1] + drawPos2[3]) {
										dragY = drawPos2[1] + drawPos2[3];
									}
									float y = dragY - tempData[1];
									ex1.intParametric[6] = (int)(tempData[2] + y * ex1.intParametric[7] / drawPos2[3]);
								}
							}
							break;
						}
					case 0: {
							if (MathC.pointAndRectisCollide(scen.pc.px, scen.pc.py, drawPos)) {
								if (tempData == null) {
									tempData = new float[4];
									tempData[0] = scen.pc.dragX = scen.pc.px;
									tempData[1] = scen.pc.dragY = scen.pc.py;
									tempData[2] = ex1.intParametric[6];
								}
								ex1.tempData = tempData;
							}
							break;
						}
					case 2: {
							ex1.tempData = null;
							break;
						}
				}
			}
		}
	}

	public virtual bool drawExItemAfter(YXGraphics g, YXSpriteExtendAttribute ex1, ref bool isDisplayed, ref int itemState) {
		return true;
	}

	/// <summary>
	/// The base only handles SLIDER, setting itemState to 1 while a drag or move point lies over it
	/// on the focused frame. It always returns true, so paintItem draws the control.
	/// </summary>
	public virtual bool drawExItem(YXGraphics g, YXSpriteExtendAttribute ex1, ref bool isDisplayed, ref int itemState) {
		switch ((YXNewUIExtendAttribute.ITEM_TYPE)ex1.type) {
			case YXNewUIExtendAttribute.ITEM_TYPE.SLIDER: {//我会自动处理进度条处理器 用户不需要从新处理 但被作为父bar便后 需要注意修改处理

					float[] drawPos = gui.uisp.localPosToWorld(gui.uipos);
					if (YXCanvas.isRun(0) && ex1.isActive() && gui.uispactionFrameIndex == FRAMEINDEX) {//前提是可以运行  可操控并且在可操纵界面
						switch (scen.pc.pointerState) {
							case -1: {
									break;
								}
							case 1:
							case 3: {
									if (MathC.pointAndRectisCollide(scen.pc.dragX, scen.pc.dragY, drawPos)) {
										itemState = 1;
									}
									break;
								}
							case 0: {
									break;
								}
							case 2: {
									break;
								}
						}
					}
					break;
				}
		}
		return true;
	}


	/// <summary>
	/// Mesh callbacks wired in init when the resource mesh array exists; the base leaves points and
	/// triangle order unchanged.
	/// </summary>
	public virtual void transformPoint(ref List<Vector3> screenPointer, ref List<Vector2> uvs, int extraParameter) {

	}

	public virtual void setTrianglesSort(ref int[] sort, int extraParameter) {

	}




	/// <summary>
	/// tempData holds from, to, duration and progress, initialised to 0, 20, 1 and 0. Each call
	/// shifts gui.uipos[1] by MathC.Lerp, which receives progress by reference. Once progress
	/// passes the duration, the endpoints swap and progress restarts, so the offset swings back and
	/// forth between 0 and 20.
	/// </summary>
	public void effectPingpong_UpDown(YXSpriteExtendAttribute ex1) {
		if (ex1.tempData == null) {
			float[] tempData = new float[4];
			tempData[0] = 0;
			tempData[1] = 20;
			tempData[2] = 1;
			tempData[3] = 0;
			ex1.tempData = tempData;
		}
		float[] tempData1 = (float[])ex1.tempData;
		gui.uipos[1] -= MathC.Lerp(tempData1[0], tempData1[1], tempData1[2], ref tempData1[3]);
		if (tempData1[3] > tempData1[2]) {
			float tempData11 = tempData1[0];
			tempData1[0] = tempData1[1];
			tempData1[1] = tempData11;
			tempData1[3] = 0;
		}
		ex1.tempData = tempData1;
	}
}
