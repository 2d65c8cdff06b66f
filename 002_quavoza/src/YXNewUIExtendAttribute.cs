/*
 * Gives each uGUI element a numeric id and controls how it behaves on screen: whether it takes
 * raycasts, whether its button is grayed out, whether its text is refreshed, and whether it moves
 * to a second canvas. Awake sets the id. After that, Update runs every frame, in the editor as
 * well, and applies sprite and button changes. The text cases act only while playing. Static
 * helpers build elements from prefabs under "prefab/base/YXNewGUI/" on canvas 0. They also convert
 * between an element's top-left corner and canvas or world coordinates. To do that they reparent
 * the element to canvas 0 for a moment and use a placeholder to keep its sibling slot.
 */
using UnityEngine;
using UnityEngine.UI;
using quavoza;
using System.Reflection;
using System;
using Image = UnityEngine.UI.Image;

/// <summary>
/// 弹层元素属性挂件
///  可控制uGui弹层上的元素的一些属性
///</summary>
[ExecuteInEditMode]
[System.Reflection.Obfuscation(Exclude = true)]
public class YXNewUIExtendAttribute : MonoBehaviour, ICanvasRaycastFilter
{
    /// <summary>
    /// 是否自动刷新文字
    /// </summary>
    public bool autoRefresh = false;
    /// <summary>
    /// Update adds deltaTime to this until it reaches maxAutoRefreshTime (0.5 s) and then sets
    /// refresh once. Nothing in this class resets it, so the automatic refresh fires a single time
    /// for each component.
    /// </summary>
    float autoRefreshtime = 0;
    float maxAutoRefreshTime = 0.5f;

    /// <summary>
    /// 弹层序号
    /// </summary>
    public int canvasIndex = 0;

    /// <summary>
    /// 初始的id索引
    /// </summary>
    public static int curIndex = 0;

    /// <summary>
    /// 物体上存放的物体的id,是编辑是自动生成
    /// </summary>
    public string itemIdString;
    /// <summary>
    /// Awake parses itemIdString into this value, so the serialized string is the source.
    /// long.Parse throws if the string is not numeric.
    /// </summary>
    public long itemId;

    /// <summary>
    /// 物体的类型
    /// </summary>
    public ITEM_TYPE type;

    [HideInInspector]
    public int cloneIndex;

    /// <summary>
    /// createItem casts ints into this enum, so the numbers themselves matter. getItemFileName maps
    /// several values to shared prefab names; every other value uses its own name as the prefab
    /// name.
    /// </summary>
    public enum ITEM_TYPE
    {
        /// <summary>
        /// 按键
        /// </summary>
        B = 6,
        /// <summary>
        /// 文字
        /// </summary>
        T = 7,
        /// <summary>
        /// 面板
        /// </summary>
        N = 8,
        /// <summary>
        /// 图片层
        /// </summary>
        I = 9,
        /// <summary>
        /// 滑动条
        /// </summary>
        L = 10,
        /// <summary>
        /// 滑动条
        /// </summary>
        SLIDER = 11,
        /// <summary>
        /// 跳转
        /// </summary>
        S = 12,
        /// <summary>
        /// 后退
        /// </summary>
        BACK = 13,
        /// <summary>
        ///其他
        /// </summary>
        OTHER = 14,
        SP = 15,

        IMAGE = 16,
        NULL = 17,
        ClipRect = 18,
        RawImage = 19,
        Scrollbar = 20,
        ScrollRect = 21,
        Text = 22,
        Toggle = 23,
        ScrollText = 24,
        VScrollRect = 25,
        HScrollRect=26,

        YXMaskImage=27,//有遮罩的图片
        YXLoading=28,//读条
        YXLoading2 = 29,//读条2
        YXAnchor=30,//定位标识
        InputField=31,//文本框
        YXFrame=32,
        YXRawImage9=33,
        YXMaskBlurImage = 34,
        BUTTON = 35, ITEM_SHOW_IMAGE = 36, GAMEOBJECT_BACK_IMAGE = 37, GAMEOBJECT_ANIMATOR = 38,
    }

    /// <summary>
    /// 单个图片动画源对象
    /// </summary>
    public SpriteRenderer ImageSprite;
    /// <summary>
    /// 按下后的材质源对象
    /// </summary>
    public SpriteRenderer ImageSprite2;

    /// <summary>
    /// While playing, Start sets the Image to white with alpha 0. The element becomes invisible,
    /// but a uGUI Graphic with zero alpha still takes raycasts.
    /// </summary>
    public bool transparentImage = false;

    /// <summary>
    /// One helper object that getScreenPos shares across all instances. It is created on first use
    /// and then reused.
    /// </summary>
    static GameObject screenPosObject = null;
    public System.Action<GameObject> ButtonClick;

    public bool autoFitWidthAndHeight = false;

    /// <summary>
    /// When this is false, OnEnable deactivates the object if YXInitGame.noPay() returns true.
    /// </summary>
    public bool setCanShowEnableWidthPay = true;
    void Awake()
    {
        // A stored non-empty string is kept as the id; otherwise a new time-based id is generated.
        if (itemIdString != null && itemIdString.Length > 0)
        {
            itemId = long.Parse(itemIdString);
        }
        else
        {
            setItemId();
        }
    }

    void Start()
    {
        if (autoFitWidthAndHeight)
        {
            //拉伸缩放
            Vector3 v2 = transform.localScale;
            // Only the y scale is multiplied; x and z stay as they were.
            v2.y *= YXInitGame.getInstance().getWHScale();
            transform.localScale = v2;
        }


        if (transparentImage)
        {
            // This is limited to play mode, so the editor never writes the transparent colour into
            // the element.
            if (yxpublic.isPlaying)
            {
                Image img = GetComponent<Image>();
                if (img != null)
                {
                    Color c = Color.white;
                    c.a = 0;
                    img.color = c;
                }
            }
        }

    }




    /// <summary>
    /// Shared by every instance. A value of -1 turns canvas moving off; 0 and 1 choose the two
    /// modes in setEnable.
    /// </summary>
    static public int cloneType = -1;
    //======================================================
    //== 当物体激活的时候
    void OnEnable()
    {
        // Any Text or ScrollText element then runs one blank-and-restore cycle in the next Update
        // calls.
        refresh = true;
        /**
        移动元素到其他弹层
        *先克隆一个新对象
        */
        if (yxpublic.YXNewUIExtendAttribute_changeCanvas && canvasIndex == 1 && cloneType >= 0)
        {
            // The move runs only when the global flag is on, canvasIndex is 1 and cloneType is not
            // negative. An object that already has YXNewUICanvasConnect is left alone, so a
            // placeholder or an already linked object is not moved again. The work is delayed 0.1
            // s through Invoke by method name.
            YXNewUICanvasConnect ycc = gameObject.GetComponent<YXNewUICanvasConnect>();
            if (ycc == null)
            {
                //如果本身没有克隆对象, 延时执行, 是一些比较特殊的克隆方式
                Invoke("setEnable", 0.1f);
            }
        }

        // This turns the object off during its own OnEnable.
        if (!setCanShowEnableWidthPay && YXInitGame.noPay())
        {
            gameObject.SetActive(false);
        }

    }

    [System.Reflection.Obfuscation(Exclude = true)]
    void setEnable()
    {
        // The conditions are checked again because the static cloneType can change during the 0.1
        // s delay.
        if (canvasIndex == 1 && cloneType >= 0)
        {
            Canvas canvas2 = paintCanvas.getCanvas(1);
            if (canvas2 != null)
            {
                canvas2.gameObject.SetActive(true);
                switch (cloneType)
                {
                    // An empty object with the same name takes this object's place in the original
                    // parent, and this object moves to canvas 1. The two are linked through
                    // originalTransform and overrideTransform.
                    case 0://使用clone的对象,创建一个分身对象作为源物体,再克隆当前物体
                        GameObject go0 = new GameObject();
                        go0.name = transform.name;
                        go0.transform.parent = transform.parent;
                        // z = 100 matches the depth that createItem gives new elements.
                        go0.transform.position = new Vector3(0, 0, 100);
                        go0.transform.localScale = Vector3.one;

                        YXNewUICanvasConnect ycc0 = go0.AddComponent<YXNewUICanvasConnect>();
                        ycc0.originalTransform = transform;

                        // The placeholder takes this object's sibling index before the reparent,
                        // so the original order under the old parent is kept.
                        inserObject(go0, gameObject);

                        transform.parent = canvas2.transform;

                        YXNewUICanvasConnect ycc = gameObject.AddComponent<YXNewUICanvasConnect>();
                        ycc.overrideTransform = go0.transform;
                        break;
                    case 1:
                        // The copy goes to canvas 1 and this object stays where it is. Instantiate
                        // runs the copy's OnEnable while its canvasIndex is still 1, which
                        // schedules setEnable on the copy. Setting canvasIndex to 0 below makes
                        // that delayed call do nothing, so the copy is not cloned again.
                        GameObject go = (GameObject)UnityEngine.Object.Instantiate(transform.gameObject, transform.position, transform.rotation);
                        go.transform.parent = transform.parent;
                        go.transform.position = transform.position;
                        go.transform.rotation = transform.rotation;
                        // Position, rotation and scale are set again after the reparent so the
                        // copy's local transform matches the source.
                        go.transform.localScale = transform.localScale;

                        YXNewUIExtendAttribute ue1 = go.GetComponent<YXNewUIExtendAttribute>();
                        ue1.canvasIndex = 0;

                        go.transform.parent = canvas2.transform;

                        YXNewUICanvasConnect ycc2 = go.AddComponent<YXNewUICanvasConnect>();
                        ycc2.originalTransform = transform;
                        ycc2.cloneType = cloneType;

                        YXNewUICanvasConnect ycc3 = gameObject.AddComponent<YXNewUICanvasConnect>();
                        ycc3.overrideTransform = go.transform;
                        ycc3.cloneType = cloneType;
                        break;
                }

            }
        }
    }

    public bool refresh = false;
    public string oldText;
    public bool ignoreButton = false;
    /// <summary>
    /// When ignoreButton is true, every raycast passes through this element to whatever lies behind
    /// it.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return !ignoreButton;
    }

    /// <summary>
    /// With restSrcItemId, the ids of src and des are swapped. Otherwise des gets src's id and
    /// activeTriggerListener, so both share one id. Both objects must have this component.
    /// </summary>
    public static void cloneAttributeTo(GameObject src, GameObject des, bool restSrcItemId = false)
    {
        YXNewUIExtendAttribute ui1 = src.GetComponent<YXNewUIExtendAttribute>();
        YXNewUIExtendAttribute ui2 = des.GetComponent<YXNewUIExtendAttribute>();
        if (restSrcItemId)
        {
            string idstr = ui2.itemIdString;
            long id = ui2.itemId;
            ui2.itemIdString = ui1.itemIdString;
            ui2.itemId = ui1.itemId;

            ui1.itemIdString = idstr;
            ui1.itemId = id;
        }
        else
        {
             ui2.activeTriggerListener = ui1.activeTriggerListener;
             ui2.itemIdString = ui1.itemIdString;
             ui2.itemId = ui1.itemId;
        }
    }
    /// <summary> 
    /// 刷新组件状态
    /// </summary>
    public void Update()
    {
        // Every frame, the Image takes the sprite currently shown by ImageSprite, so an animated
        // SpriteRenderer drives the UI image.
        if (ImageSprite != null)
        {
            Image img1 = GetComponent<Image>();
            if (img1 != null)
            {
                img1.sprite = ImageSprite.sprite;
            }
        }

        switch (type)
        {
            case ITEM_TYPE.B:
                // Changing isButtonEnabled directly is noticed here and applied. setButtonEnabled
                // then syncs the old value so the change applies only once.
                if (oldIsButtonEnabled != isButtonEnabled)
                {
                    setButtonEnabled(isButtonEnabled);
                }

                // The button switches to sprite swap, and its pressed state shows ImageSprite2's
                // sprite.
                if (ImageSprite2 != null)
                {
                    Button bbt = GetComponent<Button>();
                    if (bbt != null)
                    {
                        bbt.transition = Selectable.Transition.SpriteSwap;
                        SpriteState spriteS = bbt.spriteState;

                        spriteS.pressedSprite = ImageSprite2.sprite;
                        bbt.spriteState = spriteS;
                    }
                }
                break;
            case ITEM_TYPE.Text:
            case ITEM_TYPE.ScrollText:
                // This returns from Update altogether, so text is left alone in edit mode.
                if (!yxpublic.isPlaying)
                {
                    return;
                }
                Text txt = GetComponent<Text>();
                if (txt != null)
                {
                    // A refresh takes two frames. For example, "Hi" is saved into oldText and the
                    // label is blanked; in the next frame the label differs from "Hi", so "Hi" is
                    // put back and oldText is cleared. If no refresh is pending, a saved oldText
                    // that differs from the label is still written back once.
                    if (refresh)
                    {//设置刷新文本
                        oldText = txt.text;
                        txt.text = null;
                        refresh = false;
                    }
                    else if (oldText != null && oldText != txt.text)
                    {
                        txt.text = oldText;
                        oldText = null;
                    }

                    // The timer stops counting once it reaches the limit, and the refresh it
                    // triggers happens only then.
                    if (autoRefresh && autoRefreshtime < maxAutoRefreshTime)
                    {
                        autoRefreshtime += Time.deltaTime; if (autoRefreshtime >= maxAutoRefreshTime)
                        {
                            refresh = true;
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Reparents only when the parent's root is the scene object named "NewUI". A null parent or
    /// any other root leaves the item unchanged.
    /// </summary>
    public static void setParent(GameObject item, GameObject parent = null) {
        if (parent != null)
        {
            GameObject nui = GameObject.Find("NewUI");
            if (nui != null && parent.transform.root == nui.transform)
            {
                item.transform.parent = parent.transform;
            }
        }   
    }
    public void setItemId(long id) {
        itemId = id;
        itemIdString = id+"";
    }
    public void setItemId()
    {
        // The static counter keeps ids made in the same millisecond apart. For example, with a
        // time of 1000 and curIndex 3 the id is 1003, and curIndex becomes 4.
        itemId = YXSystem.currentTimeMillis() + curIndex; curIndex++;
        itemIdString = itemId+"";
        
    }
    //== 获取弹层上的物体的对应prefab路径
    public static string getItemFileName(ITEM_TYPE uiType)
    {
        // The enum name is the default, for example Toggle gives "Toggle". The cases below
        // override it, for example T gives "Image".
        string cname = uiType.ToString();
        switch (uiType)
        {
            case ITEM_TYPE.B:
            case ITEM_TYPE.S:
            case ITEM_TYPE.BACK:
            case ITEM_TYPE.OTHER:
            case ITEM_TYPE.SP:
                cname = "Button";
                break;
            case ITEM_TYPE.T:
            case ITEM_TYPE.I:
            case ITEM_TYPE.IMAGE:
                cname = "Image";
                break;
            case ITEM_TYPE.N:
            case ITEM_TYPE.NULL:
                cname = "Panel";
                break;
            case ITEM_TYPE.L:
            case ITEM_TYPE.SLIDER:
                cname = "Slider";
                break;
        }
        return cname;
    }

    public static void inserObject(GameObject srcObj, GameObject desObj)
    {
        srcObj.transform.SetSiblingIndex(desObj.transform.GetSiblingIndex());
    }

    /// <summary>
    /// The prefab comes from uiType, but id and type are copied from ex1, so the stored type can
    /// differ from the prefab kind. For frame 2, cut 5, uiType B and type T, nameType 0 gives
    /// "2,5(Button)T", 2 gives "2,5" and 3 gives "5". Any other nameType keeps the prefab name.
    /// Canvas 0 must exist, or the GetComponent call fails on null.
    /// </summary>
    public static GameObject createItem(int uiType, float[] rect, ref YXNewUIExtendAttribute attribute, YXSpriteExtendAttribute ex1, BrewGameSprite bs, BrewGameSprite bsres, int nameType = 0)
    {
        int fi = ex1.frameIndex;
        int ci = ex1.cutIndex;
        GameObject btgo = createItem((ITEM_TYPE)uiType, rect);
        attribute = btgo.GetComponent<YXNewUIExtendAttribute>();
        attribute.setItemId(ex1.itemId);
        attribute.type = (YXNewUIExtendAttribute.ITEM_TYPE)ex1.type;

        switch (nameType)
        {
            case 0:
                btgo.name = fi + "," + ci + "(" + getItemFileName((ITEM_TYPE)uiType) + ")" + attribute.type.ToString();
                break;
            case 1:
                btgo.name = bs.yxd.allFrameRectName[fi][ci];//使用帧名称
                break;
            case 2:
                btgo.name = fi + "," + ci;
                break;
            case 3:
                btgo.name = "" + ci;
                break;
        }
        return btgo;
    }


    public static GameObject createItem(int uiType, float[] rect = null)
    {
        return createItem((ITEM_TYPE)uiType, rect);
    }

    //== 取得子物体对象引用
    //== uiType:物体的类型
    //== rest:物体要放置的位置
    public static GameObject createItem(ITEM_TYPE uiType, float[] rect = null, bool addYXNewUIExtendAttribute = true,GameObject uiTypeObject=null)
    {
        // Every created element is parented under canvas 0; without canvas 0 the method returns
        // null.
        Canvas mainCanvas = paintCanvas.getCanvas(0);
        if (mainCanvas != null)
        {
            GameObject parent = mainCanvas.gameObject;
            GameObject child = null;
            if (uiTypeObject != null)
            {
                child = uiTypeObject;
            }
            else
            {
                // A caller can pass uiTypeObject to place an existing object instead of loading a
                // prefab.
                child = yxpublic.Resources_LoadGameObject("prefab/base/YXNewGUI/" + getItemFileName(uiType));
            }

            // Removes the suffix Unity adds to copies, for example "Button(Clone)" becomes
            // "Button".
            if (child.name.EndsWith("(Clone)"))
                child.name = child.name.Substring(0, child.name.IndexOf("(Clone)"));
            child.transform.SetParent(parent.transform);
            RectTransform cTranc = child.GetComponent<RectTransform>();
            Vector2 v2 = cTranc.anchoredPosition;
            // rect is {x, y, width, height} with y counted downward. For example, {10, 20, 100,
            // 50} gives anchoredPosition (10, -20) and a size of 100×50. Without a rect the
            // element is centred on its anchor.
            if (rect == null)
            {
                v2.x = 0;
                v2.y = 0;
                cTranc.anchoredPosition = v2;
                // A YXMaskImage with no rect is sized to cover the whole main canvas.
                if (uiType == ITEM_TYPE.YXMaskImage) {
                    RectTransform cTranc1 = mainCanvas.GetComponent<RectTransform>();
                    cTranc.sizeDelta = cTranc1.sizeDelta;
                }
            }
            else
            {
                v2.x = rect[0];
                v2.y = -rect[1];
                cTranc.anchoredPosition = v2;
                cTranc.sizeDelta = new Vector2(rect[2],rect[3]);
            }

            // The world z is forced to 100 whatever the canvas placement.
            Vector3 v3 = cTranc.position;
            v3.z = 100;
            cTranc.position = v3;

            //添加扩展
            if (addYXNewUIExtendAttribute)
            {
                YXNewUIExtendAttribute eui = child.GetComponent<YXNewUIExtendAttribute>();
                if (eui == null)
                {
                    eui = child.AddComponent<YXNewUIExtendAttribute>();
                }
            }
            else {
                YXNewUIExtendAttribute eui = child.GetComponent<YXNewUIExtendAttribute>();
                if (eui != null)
                {
                    // DestroyImmediate is used so the component is also removed in edit mode.
                    GameObject.DestroyImmediate(eui);
                }
            }

            child.transform.localScale = Vector3.one;

            return child;
        }
        else
        {
            return null;
        }
    }

    public void setData(object data1, object data2 = null)
    {
        switch (type)
        {
            case ITEM_TYPE.I:
            case ITEM_TYPE.IMAGE:
                Sprite s = quavoza.Image.createSprite((string)data1, (string)data2);
                if (s == null)
                {
                    s = quavoza.Image.createSprite((string)data1, new Vector2(0,1),(string)data2);
                }
                Image img = base.gameObject.GetComponent<Image>();
                img.sprite = s;
                img.preserveAspect = true;
                break;
            case ITEM_TYPE.N:
                YXNewUIImageNumber yin2 = base.gameObject.GetComponent<YXNewUIImageNumber>();
                yin2.setNumber((int)data1);
                break;
            case ITEM_TYPE.ScrollText:
                Text ttx3 = base.gameObject.GetComponentInChildren<Text>();
                ttx3.text = (string)data1;
                //根据文字设置滚动长度
                float wth = ttx3.cachedTextGeneratorForLayout.GetPreferredWidth(ttx3.text, ttx3.GetGenerationSettings(Vector2.one));
                // The label width becomes a third of the preferred width, for example 300 becomes
                // 100. Only the width changes.
                wth = wth / 3;
                RectTransform rt1 = ttx3.gameObject.GetComponent<RectTransform>();
                Vector2 v2 = rt1.sizeDelta;
                v2.x = wth;
                rt1.sizeDelta = v2;
                break;
            case ITEM_TYPE.Text:
                Text ttx = base.gameObject.GetComponentInChildren<Text>();
                ttx.text = (string)data1;
                break;
        }

    }

    public bool isButtonEnabled = true;
    private bool oldIsButtonEnabled = true;
    public void setButtonEnabled(bool enabled)
    {
        // Both flags are set together, so Update sees no difference and does not apply this again.
        isButtonEnabled = oldIsButtonEnabled = enabled;
        Color color = enabled ? Color.white : Color.black;
        // A disabled element gets a black tint and the gray material; an enabled one gets white
        // and the default material. Only type B also switches the Button component; other types
        // change only their look.
        Material material = enabled ? null : paintCanvas.pcanvas.defaultObject.Material_GrayColor;
        Image img1 = base.gameObject.GetComponent<Image>();
        if (img1 != null)
        {
            img1.color = color;
            img1.material = material;
        }
        switch (type)
        {
            case ITEM_TYPE.B:
                Button bt = base.gameObject.GetComponent<Button>();
                bt.enabled = enabled;
                break;
        }
    }

    public bool activeTriggerListener = true;

    /// <summary>
    /// Does nothing when an EventTriggerListener is on the object. Otherwise it calls ButtonClick,
    /// if one is set, with this object.
    /// </summary>
    public void ButtonClickTrigger()
    {
        if (base.gameObject.GetComponent<EventTriggerListener>() != null)
        {
            return;
        }
        if (ButtonClick != null)
        {
            ButtonClick(gameObject);
        }
    }

    [UnityEngine.ContextMenu("缩放组件到摄像机比例")]
    public void setToParentSize()
    {
        // Walks up the parents to the nearest YXNewUISizeControl. If there is none, nothing
        // changes.
        Transform tc = transform.parent;
        YXNewUISizeControl yc = null;
        while (tc != null)
        {
            yc = tc.GetComponent<YXNewUISizeControl>();
            if (yc == null)
            {
                tc = tc.parent;
            }
            else
            {
                break;
            }
        }
        if (yc != null)
        {
            Vector2 s = yc.getCameraSize();
            YXInitGame insComponent = GameObject.FindObjectOfType<YXInitGame>();
            // The ratio is screen size over camera size, and the size is divided by it. For
            // example, a screen 1920 wide with a camera 960 wide gives 2, so a width of 400
            // becomes 200.
            s.x = insComponent.screenWidth / s.x;
            s.y = insComponent.screenHeight / s.y;
            RectTransform rt = base.GetComponent<RectTransform>();
            Vector2 v2 = rt.sizeDelta;
            v2.x /= s.x;
            v2.y /= s.y;
            rt.sizeDelta = v2;
        }
    }

    [UnityEngine.ContextMenu("缩放组件和子组件到摄像机比例")]
    public void setToParentCameraSize()
    {
        // This assumes a parent and a YXNewUISizeControl at or above it both exist. Nothing is
        // checked for null here.
        YXNewUISizeControl yc = this.transform.parent.GetComponentInParent<YXNewUISizeControl>();
        Vector2 s = yc.getCameraSize();
        YXInitGame insComponent = GameObject.FindObjectOfType<YXInitGame>();
        s.x = insComponent.screenWidth / s.x;
        s.y = insComponent.screenHeight / s.y;
        RectTransform rt = base.GetComponent<RectTransform>();
        scaleChildTransform(rt, s);
    }

    /// <summary>
    /// Resizes this transform and every descendant that has an Image but no Mask. Positions are not
    /// touched.
    /// </summary>
    void scaleChildTransform(Transform transform, Vector2 v2)
    {
        RectTransform rt = transform.GetComponent<RectTransform>();
        if (rt != null && transform.GetComponent<Image>() != null && transform.GetComponent<Mask>() == null)
        {
            Vector2 sizeDelta = rt.sizeDelta;
            sizeDelta.x /= v2.x;
            sizeDelta.y /= v2.y;
            rt.sizeDelta = sizeDelta;
        }
        foreach (Transform tc in transform)
        {
            scaleChildTransform(tc, v2);
        }
    }

    [UnityEngine.ContextMenu("重设id")]
    public void setNewId()
    {
        setItemId();
    }
    /// <summary>
    /// 得到组件的屏幕坐标
    /// 原点坐标为屏幕中心的坐标
    /// </summary>
    [UnityEngine.ContextMenu("得到组件左上角屏幕坐标")]
    void getObjectScreenPos()
    {
        // Logs the top-left corner and the scaled size in canvas coordinates.
        Rect r= getScreenPos(gameObject,Vector2.zero);
        quavoza.Log.p(r.x + "," + r.y + "," + r.width + "," + r.height);
    }

    [UnityEngine.ContextMenu("得到组件左上角世界坐标")]
    void getObjectWorldPos()
    {
        Vector3 v3= getWorldPos(gameObject, Vector2.zero);
        quavoza.Log.p(v3.x + "," + v3.y + "," + v3.z);

    }
    [UnityEngine.ContextMenu("得到组件中心点世界坐标")]
    void getObjectCenterWorldPos()
    {
        Vector3 v3 = getWorldPos(gameObject, new Vector2(0.5f,0.5f));
        quavoza.Log.p(v3.x + "," + v3.y + "," + v3.z);

    }
    [UnityEngine.ContextMenu("屏幕居中对齐")]
    void getObjectAnchorToCameraCenter()
    {
        // Each alignment item below calls setScreenPos with two arguments. The anchor is a
        // fraction of the element's size, with y down. The target is a point on canvas 0, also
        // with y down. Here the centre of the element goes to half the canvas size.
        RectTransform rtm2 = paintCanvas.getCanvas(0).GetComponent<RectTransform>();
        Vector2 sizeDeltaH = rtm2.sizeDelta;
        setScreenPos(gameObject, new Vector2(0.5f, 0.5f), sizeDeltaH / 2);
    }

    [UnityEngine.ContextMenu("屏幕左中对齐")]
    void getObjectAnchorToCameraLCenter()
    {
        RectTransform rtm2 = paintCanvas.getCanvas(0).GetComponent<RectTransform>();
        Vector2 sizeDeltaH = rtm2.sizeDelta;
        setScreenPos(gameObject, new Vector2(0f, 0.5f), new Vector2(0, sizeDeltaH.y / 2));
    }

    [UnityEngine.ContextMenu("屏幕右中对齐")]
    void getObjectAnchorToCameraRCenter()
    {
        RectTransform rtm2 = paintCanvas.getCanvas(0).GetComponent<RectTransform>();
        Vector2 sizeDeltaH = rtm2.sizeDelta;
        setScreenPos(gameObject, new Vector2(1, 0.5f), new Vector2(sizeDeltaH.x, sizeDeltaH.y / 2));
    }

    [UnityEngine.ContextMenu("屏幕上中对齐")]
    void getObjectAnchorToCameraTC()
    {
        RectTransform rtm2 = paintCanvas.getCanvas(0).GetComponent<RectTransform>();
        Vector2 sizeDeltaH = rtm2.sizeDelta;
        setScreenPos(gameObject, new Vector2(0.5f, 0), new Vector2(sizeDeltaH.x / 2, 0));
    }

    [UnityEngine.ContextMenu("屏幕下中对齐")]
    void getObjectAnchorToCameraBC()
    {
        RectTransform rtm2 = paintCanvas.getCanvas(0).GetComponent<RectTransform>();
        Vector2 sizeDeltaH = rtm2.sizeDelta;
        setScreenPos(gameObject, new Vector2(0.5f, 1), new Vector2(sizeDeltaH.x / 2, sizeDeltaH.y));
    }

    [UnityEngine.ContextMenu("屏幕左上角对齐")]
    void getObjectAnchorToCameraTL()
    {
        RectTransform rtm2 = paintCanvas.getCanvas(0).GetComponent<RectTransform>();
        Vector2 sizeDeltaH = rtm2.sizeDelta;
        setScreenPos(gameObject, new Vector2(0f, 0f), new Vector2(0, 0));
    }

    [UnityEngine.ContextMenu("屏幕右上角对齐")]
    void getObjectAnchorToCameraTR()
    {
        RectTransform rtm2 = paintCanvas.getCanvas(0).GetComponent<RectTransform>();
        Vector2 sizeDeltaH = rtm2.sizeDelta;
        setScreenPos(gameObject, new Vector2(1f, 0f), new Vector2(sizeDeltaH.x, 0));
    }

    [UnityEngine.ContextMenu("屏幕右下角对齐")]
    void getObjectAnchorToCameraBR()
    {
        RectTransform rtm2 = paintCanvas.getCanvas(0).GetComponent<RectTransform>();
        Vector2 sizeDeltaH = rtm2.sizeDelta;
        setScreenPos(gameObject, new Vector2(1f, 1f), new Vector2(sizeDeltaH.x, sizeDeltaH.y));
    }

    [UnityEngine.ContextMenu("屏幕左下角对齐")]
    void getObjectAnchorToCameraBL()
    {
        RectTransform rtm2 = paintCanvas.getCanvas(0).GetComponent<RectTransform>();
        Vector2 sizeDeltaH = rtm2.sizeDelta;
        setScreenPos(gameObject, new Vector2(0f, 1f), new Vector2(0, sizeDeltaH.y));
    }

    /// <summary>
    /// 设置当前元素到屏幕坐标+锚点
    /// </summary>
    /// <param name="uguiItem"></param>
    /// <param name="anchor">锚点,(0,1)左下,(1,0)右上</param>
    /// <param name="screenPos">坐标</param>
    public static void setScreenPos(GameObject uguiItem, Vector2 anchor, Vector2 screenPos)
    {
        // An empty placeholder keeps the item's sibling slot. The item is measured in canvas 0
        // space, moved, and then returned to its parent and slot. The placeholder is destroyed at
        // the end.
        Transform oldTransform = uguiItem.transform.parent;
        GameObject temp = new GameObject();
        temp.transform.parent = oldTransform;//临时物体

        inserObject(temp, uguiItem);

        uguiItem.transform.SetParent(paintCanvas.getCanvas(0).transform);

        RectTransform rtm = uguiItem.GetComponent<RectTransform>();
        Vector2 anchor1 = rtm.anchoredPosition;
        Vector2 sd1 = rtm.sizeDelta;
        Vector3 ls1 = rtm.transform.localScale;
        Vector2 piv = rtm.pivot;
        // Turns the pivot position into the top-left corner: x minus width times pivot.x, y plus
        // height times (1 − pivot.y).
        anchor1.x += -sd1.x * piv.x;
        if (piv.y != 1)
        {
            anchor1.y += sd1.y * (1-piv.y);
        }
        //有缩放
        Vector2 anchor2 = sd1;
        // The size on screen includes the local scale.
        anchor2.x *= ls1.x;
        anchor2.y *= ls1.y;

        // The wanted corner is the target minus the anchor's share of the scaled size, and y is
        // negated. For example, a target of (960, 540), an anchor of (0.5, 0.5) and a size of
        // (200, 100) give (860, −490). Subtracting the current corner gives the offset to add.
        Vector2 vv3 = new Vector2(screenPos.x - (anchor.x) * anchor2.x, -screenPos.y + (anchor.y) * anchor2.y);
        vv3 -= anchor1;



        rtm.anchoredPosition += vv3;
        rtm.transform.SetParent(oldTransform);

        inserObject(uguiItem, temp);

        yxpublic.Destroy(temp);
    }

    /// <summary>
    /// 设置当前元素到世界坐标+锚点
    /// </summary>
    /// <param name="uguiItem"></param>
    /// <param name="anchor">锚点,(0,1)左下,(1,0)右上</param>
    /// <param name="worldPos">坐标</param>
    public static void setWorldPos(GameObject uguiItem, Vector2 anchor, Vector2 worldPos, Camera camera = null)
    {
        if (camera == null)
        {
            camera = paintCanvas.getDefaultCamera();
        }
        // The world point becomes a GUI point first, then goes through the screen path.
        Vector3 wp = YXMeshArray.WorldToGUIPoint(camera, worldPos);
        setScreenPos(uguiItem, anchor, wp);
    }


    /// <summary>
    /// 得到uitem左上角屏幕位置
    /// </summary>
    /// <param name="uguiItem"></param>
    /// <param name="anchor"></param>
    /// <returns></returns>
    public static Rect getScreenPos(GameObject uguiItem, Vector2 anchor)
    {
        // Mirrors setScreenPos. A proxy with the item's corner, size and scale is created under
        // the item's parent and then moved to canvas 0. Unity turns it into canvas coordinates
        // there, and the scale is folded into its size.
        RectTransform rtm = uguiItem.GetComponent<RectTransform>();
        Vector2 sd = rtm.sizeDelta;
        Vector3 ls = rtm.transform.localScale;
        Vector2 pv = rtm.anchoredPosition;
        Vector2 piv = rtm.pivot;
        pv.x += -sd.x * piv.x;
        pv.y += sd.y * (1-piv.y);

        if (screenPosObject == null)
        {
            screenPosObject = createItem(YXNewUIExtendAttribute.ITEM_TYPE.NULL);
            screenPosObject.name = "yxscreenPosObject";
        }
        screenPosObject.transform.SetParent(uguiItem.transform.parent);
        RectTransform rtm2 = screenPosObject.GetComponent<RectTransform>();
        rtm2.sizeDelta = sd;
        rtm2.anchoredPosition = pv;
        rtm2.transform.localScale = ls;

        rtm2.transform.SetParent(paintCanvas.getCanvas(0).transform);

        Vector3 ls2 = rtm2.transform.localScale;
        pv = rtm2.anchoredPosition;
        sd = rtm2.sizeDelta;
        sd.x *= ls2.x; sd.y *= ls2.y;
        rtm2.sizeDelta = sd;
        rtm2.transform.localScale = Vector3.one;

        //得到新显示区域
        Rect rect1 = new Rect(pv.x, -pv.y, sd.x, sd.y);
        // The anchor moves the result away from the top-left corner. For example, x 100, y 50,
        // size 200×80 and anchor (0.5, 0.5) give (200, 90).
        rect1.x += (anchor.x) * rect1.width;
        rect1.y += (anchor.y) * rect1.height;
        return rect1;
    }


    /// <summary>
    /// 得到uitem左上角世界坐标
    /// </summary>
    /// <param name="uguiItem"></param>
    /// <param name="anchor"></param>
    /// <returns></returns>
    public static Vector3 getWorldPos(GameObject uguiItem, Vector2 anchor, Camera camera = null,float z=0)
    {
        // Uses the default camera when none is given. The returned z is always the z argument, not
        // the converted one.
        if (camera == null)
        {
            camera = paintCanvas.getDefaultCamera();
        }
        Vector3 screePos3 = Vector3.zero;
        Rect r = getScreenPos(uguiItem, anchor);
        screePos3.x = r.x;
        screePos3.y = r.y;

        Vector3 wp = YXMeshArray.GUIToWorldPoint(camera, screePos3);
        wp.z = z;
        return wp;
    }
    /// <summary>
    /// The autoRefresh parameter hides the field. When it is false, text1 is kept as oldText, so a
    /// later change to the label is undone in the next Update. When it is true, a blank-and-restore
    /// cycle is scheduled. Both only act in play mode on Text or ScrollText types.
    /// </summary>
    public void setText(string text1, bool autoRefresh = false)
    {
        Text txt = GetComponent<Text>();
        if (txt != null)
        {
            txt.text = text1;
            if (!autoRefresh)
            {
                refresh = false;
                oldText = text1;
            }
            else
            {
                refresh = true;
            }


        }
    }
}
