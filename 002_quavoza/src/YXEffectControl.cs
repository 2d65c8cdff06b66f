/*
 * Turns effect prefabs into effects that are either drawn through a camera into a render texture
 * and shown on quads, or placed in the scene directly, and manages how long they live.
 * createEffectFromData looks up an effect's settings in parallel tables, writes them into the
 * Default_ statics, adds this component so its field initializers and Awake pick them up, then
 * resets the statics. In mirror mode Awake builds a root that holds the live effect, an inactive
 * template copy and a camera, and shows the camera's texture on one or more quads under
 * ActiveEffectRoot. Otherwise the object itself becomes the live effect, and a template copy is
 * kept under TempletEffectRoot. Update then moves, resizes, re-spawns and ends effects, driven by
 * a timer or by destroy callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using quavoza;

/// <summary>
/// Instances on mirror roots own the render texture, the camera and the quads; instances on plain
/// effects manage only their own object.
/// </summary>
public class YXEffectControl : MonoBehaviour
{
    //销毁回调
    public YXEffectControl.EffectOnDestroy1 OnDestroyEffect = null;
    //特效root
    public static GameObject TempletEffectRoot = null;
    //活动的特效root
    public static GameObject ActiveEffectRoot = null;
    /// <summary>
    /// When true, Awake deactivates the new effect and turns it back on through Invoke with zero
    /// delay.
    /// </summary>
    public static bool oldActive = false;

    #region 默认设置
    /// <summary>
    /// The Default_ values are read by the instance field initializers when AddComponent constructs
    /// the component, so they must be set before AddComponent; restoreDefaultSet resets them
    /// afterwards.
    /// </summary>
    public static int Default_YXEffectOnDestroy = -1;//默认YXEffectOnDestroy
    public static float Default_z = 0f;
    public static UnityEngine.Vector3 Default_Rotion = UnityEngine.Vector3.zero;
    public static bool Default_useEffectMirror = true;
    public static bool Default_saveEffectToActiveEffectRoot = true;
    /// <summary>
    /// Spacing along x between successive mirror roots; birthPos grows by this amount each time a
    /// root is built.
    /// </summary>
    public static float Default_baseEffectDistance = 20;
    public static Vector2 Default_imgSize = new Vector2(512, 512);
    public static float Default_cameraOrthographicSize = 5;
    public static float Default_effectSize = 0;
    public static int Default_effectsCount = 1;
    public static string Default_LayerName = "YX2DGUI";
    public static bool Default_isTestEffects = false;
    public static float Default_MaxLifeTime = 0f;
    public static bool Default_isLoop = false;
    public static bool Default_autoDestroy = false;
    public static float Default_useParticleScalerSize = 0f;
    /// <summary>
    /// Next x position for a mirror root: 0, 20, 40 and so on with the default spacing.
    /// </summary>
    private static float birthPos = 0;
    /// <summary>
    /// Set while Awake adds helper components or makes clones, so the Awake of those components
    /// skips both setup branches; reset to false once setup ends.
    /// </summary>
    private static bool isRoot = false;
    public static int Default_isTempletType = -1;
    /// <summary>
    /// Type id and resource path passed from createEffectFromData1 to Awake and getTemplet; -1 and
    /// null mean none.
    /// </summary>
    private static int Default_effectTypeId = -1;
    private static string Default_effectTypeName = null;
    /// <summary>
    /// When false, getTemplet returns null, so Awake makes a fresh copy instead of reusing a stored
    /// template.
    /// </summary>
    private static bool Default_createFromTemplet = true;
    #endregion
    /// <summary>
    /// Render texture the mirror camera draws into; Update replaces it when modifyEffectSize is
    /// set, and OnDestroy releases it.
    /// </summary>
    private RenderTexture rt = null;
    //实时修改sizeEffect
    public bool modifyEffectSize = false;
    //活动特效播放时间
    private float activeEffectPlayCurTime = 0;
    //贴图相机
    private Camera camera = null;
    //修改后的模版gameObject
    private GameObject templetGameObject = null;
    //当前模板克隆体
    [HideInInspector]
    public GameObject activeEffectGameObject = null;
    //停止时间
    public float restTime = 0;
    //停止时间
    private float curRestTime = 0;
    //激活activeEffectGameObject克隆体
    public bool activeEffects = false;
    //添加一个效果gameObject
    public bool addEffects = false;
    //是否是基础特效  即-1 使用的
    private bool isBaseEffect = false;
    //是否截图
    public bool CaptureImage = false;

    /// <summary>
    /// Set in OnDestroy so that EffectOnDestroy ignores callbacks that arrive during this object's
    /// own teardown.
    /// </summary>
    private bool isDestroying = false;

    //销毁源
    private bool destroyTemplet = false;
    #region effectData
    //播放YXEffectOnDestroy 的序列
    [HideInInspector]
    public int YXEffectOnDestroyIndex = Default_YXEffectOnDestroy;
    //高级模板
    public int isTempletType = Default_isTempletType;
    //特效物体层
    public string LayerName = Default_LayerName;
    //图片大小
    public Vector2 imgSize = Default_imgSize;
    //摄影机size
    public float cameraSize = Default_cameraOrthographicSize;
    //特效在屏幕显示的size
    public float effectSize = Default_effectSize;
    //特效在屏幕显示的旋转轴 initialRotation
    public UnityEngine.Vector3 firstRotion = Default_Rotion;
    //粒子特效修正量
    public float useParticleScalerSize = Default_useParticleScalerSize;
    //活动时长  0   永久
    public float MaxLifeTime = Default_MaxLifeTime;
    //是否使用镜像特效
    public bool useEffectMirror = Default_useEffectMirror;
    //特效集合
    public List<GameObject> effects = new List<GameObject>();
    //是否循环
    public bool isLoop = Default_isLoop;
    //是否开启测试特效 将effects的平均分布 用来测试特效
    public bool isTestEffects = Default_isTestEffects;
    //移动速度
    public UnityEngine.Vector3 runVelocity = UnityEngine.Vector3.zero;
    //移动速度改变的时间间隔
    public float runDeltaTime = 1;//秒
    //是否自动销毁
    public bool autoDestroy = Default_autoDestroy;
    #endregion

    #region 静态方法 创建新的特效
    /// <summary>
    /// Adding the component runs Awake at once on an active object; in mirror mode that moves the
    /// object under a new root, and that root is returned.
    /// </summary>
    public static GameObject createEffect(string effectPath)
    {
        GameObject go = yxpublic.Resources_LoadGameObject(effectPath);
        YXEffectControl yXEffectControl = go.AddComponent<YXEffectControl>();
        go = go.transform.parent.gameObject;
        return go;
    }

    /// <summary>
    /// Destroys both shared roots and everything under them; the static fields keep their
    /// references.
    /// </summary>
    public static void destroyAllEffect()
    {
        if (ActiveEffectRoot != null)
        {
            yxpublic.Destroy(ActiveEffectRoot);
        }
        if (TempletEffectRoot != null)
        {
            yxpublic.Destroy(TempletEffectRoot);
        }
    }

    /// <summary>
    /// Returns the first child of TempletEffectRoot whose YXEffectTypeID id equals
    /// Default_effectTypeId. Returns null when none matches, when the root does not exist yet, or
    /// when Default_createFromTemplet is false.
    /// </summary>
    private static GameObject getTemplet()
    {
        if(Default_createFromTemplet && TempletEffectRoot != null)
        {
            int ChildCount1 = TempletEffectRoot.transform.childCount;
            for (int i = 0; i < ChildCount1; i++)
            {
                GameObject go = TempletEffectRoot.transform.GetChild(i).gameObject;
                YXEffectTypeID typeId = go.GetComponent<YXEffectTypeID>();
                if (typeId != null)
                {
                    if (Default_effectTypeId == typeId.id)
                    {
                        return go;
                    }
                }
            }
        }
        return null;
        
    }

    /// <summary>
    /// Runs createEffectFromData1, then statically batches the result when it is marked static.
    /// </summary>
    public static GameObject createEffectFromData(string effectPath, int effectIndex = -1, bool createFromTemplet = true,bool destroyTemplet = false)
    {
        GameObject ret = createEffectFromData1(effectPath, effectIndex, createFromTemplet, destroyTemplet);
        if (ret != null && ret.isStatic)
        {
            StaticBatchingUtility.Combine(ret);
        }
        return ret;
    }

    /// <summary>
    /// Finds the effect by id when effectPath is null, or by path suffix otherwise. It then either
    /// adds a quad to an existing mirror root of the same type or builds a new effect from the
    /// settings tables. Returns null when nothing matches.
    /// </summary>
    private static GameObject createEffectFromData1(string effectPath, int effectIndex = -1, bool createFromTemplet = true, bool destroyTemplet = false)
    {
        // Parallel tables read from mvs.getYXVar; every one of them is indexed by the same
        // position, effectIndex1.
        string[] effectPaths = (string[])mvs.getYXVar(189);
        int[] effectName = (int[])mvs.getYXVar(205);
        string effectResPath = null;
        int effectIndex1 = 0;
        if (effectPath == null && effectIndex != -1)
        {
            // effectIndex is an id looked up in the id table, and its position there selects the
            // entry in every other table.
            effectIndex1 = ArrayOp.inArrayIndex<int>(effectIndex, effectName);
            if (effectIndex1 == -1)
            {
                return null;
            }
            effectResPath = effectPaths[effectIndex1];
        }
        else
        {
            // The first path that ends with effectPath wins, so a short name matches a full
            // resource path with that ending.
            for (int i = 0; i < effectPaths.Length; i++)
            {
                if (effectPaths[i].EndsWith(effectPath))
                {
                    effectResPath = effectPaths[i];
                    effectIndex1 = i;
                    break;
                }
            }
        }
        if (effectResPath != null)
        {
            int effectTypeId = ((int[])mvs.getYXVar(206))[effectIndex1];
            // These statics are read later by Awake and getTemplet, through AddComponent.
            Default_effectTypeId = effectTypeId;
            Default_effectTypeName = effectResPath;
            Default_createFromTemplet = createFromTemplet;
            int[] Rotion1 = ((int[][])mvs.getYXVar(192))[effectIndex1];
            Vector3 Rotixon = UnityEngine.Vector3.zero;
            bool isRotion = false;
            if (Rotion1 != null)
            {
                isRotion = true;
                // Table values are in thousandths: {90000, 0, 45000} gives Euler angles (90, 0,
                // 45).
                Rotixon = new UnityEngine.Vector3(Rotion1[0] / 1000f, Rotion1[1] / 1000f, Rotion1[2] / 1000f);
            }
            // A mirror root whose isTempletType equals this type id is reused. addEffect(1)
            // appends one more quad that shows the same render texture, and that quad is returned
            // instead of a new effect.
            if (createFromTemplet && (TempletEffectRoot != null))
            {
                int TempletChildCount = TempletEffectRoot.transform.childCount;
                for (int i = 0; i < TempletChildCount; i++)
                {
                    GameObject template = TempletEffectRoot.transform.GetChild(i).gameObject;
                    YXEffectControl templetEffect = template.GetComponent<YXEffectControl>();
                    if (templetEffect != null)
                    {
                        if (effectTypeId == templetEffect.isTempletType && templetEffect.isTempletType != -1)
                        {
                            templetEffect.addEffect(1);
                            GameObject obj1 = templetEffect.effects[templetEffect.effects.Count - 1];
                            if (isRotion)
                            {
                                obj1.transform.rotation = UnityEngine.Quaternion.Euler(Rotixon);
                            }
                            // Statics are reset before each successful return, so later
                            // AddComponent calls start from the defaults.
                            restoreDefaultSet();
                            return obj1;
                        }
                    }
                }
            }
            // Copied into the new component's isTempletType, so a mirror root built here can be
            // reused by the branch above on later calls.
            Default_isTempletType = effectTypeId;
            // A stored template of the same type is copied and activated; without one, the prefab
            // is loaded from effectResPath.
            GameObject base_obj = getTemplet();
            if (base_obj != null)
            {
                base_obj = UnityEngine.Object.Instantiate<GameObject>(base_obj);
                base_obj.SetActive(true);
            }
            else
            {
                base_obj = yxpublic.Resources_LoadGameObject(effectResPath);
            }

            Default_LayerName = ((string[])mvs.getYXVar(190))[effectIndex1];

            // Thousandths again: 1500 gives z = 1.5.
            Default_z = ((int[])mvs.getYXVar(191))[effectIndex1] / 1000f;
            Default_isLoop = ((bool[])mvs.getYXVar(193))[effectIndex1];
            Default_YXEffectOnDestroy = ((int[])mvs.getYXVar(204))[effectIndex1];
            bool autoDestroy = ((bool[])mvs.getYXVar(194))[effectIndex1];
            // The table can only switch autoDestroy on; a false entry leaves the static as it was.
            if (autoDestroy)
            {
                Default_autoDestroy = autoDestroy;
            }
            //销毁时长
            Default_MaxLifeTime = ((int[])mvs.getYXVar(195))[effectIndex1] / 1000f;
            //粒子修正尺寸
            Default_useParticleScalerSize = ((int[])mvs.getYXVar(196))[effectIndex1] / 1000f;
            //特效个数
            Default_effectsCount = ((int[])mvs.getYXVar(197))[effectIndex1];
            // A count of 0 turns mirroring off, so Awake takes the branch where the object itself
            // is shown.
            if (Default_effectsCount == 0)
            {
                Default_useEffectMirror = false;
            }
            //imgSize
            int[] point = ((int[][])mvs.getYXVar(198))[effectIndex1];
            Default_imgSize = new Vector2(point[0], point[1]);
            // For example, 5000 gives an orthographic size of 5.
            Default_cameraOrthographicSize = ((int[])mvs.getYXVar(199))[effectIndex1] / 1000f;
            Default_effectSize = ((int[])mvs.getYXVar(200))[effectIndex1] / 1000f;
            if (isRotion)
            {
                Default_Rotion = Rotixon;
            }
            else
            {
                // Without a table rotation, the object's current rotation becomes firstRotion.
                Default_Rotion = base_obj.transform.rotation.eulerAngles;
            }
            // AddComponent runs Awake here, so every Default_ value above must already be set.
            YXEffectControl yXEffectControl = base_obj.AddComponent<YXEffectControl>();
            int[] precision1 = ((int[][])mvs.getYXVar(201))[effectIndex1];
            // Movement values have no Default_ static, so they are written to the component after
            // Awake has run, again as thousandths.
            yXEffectControl.runVelocity = new UnityEngine.Vector3(precision1[0] / 1000f, precision1[1] / 1000f, precision1[2] / 1000f);
            yXEffectControl.runDeltaTime = ((int[])mvs.getYXVar(202))[effectIndex1] / 1000f;
            yXEffectControl.restTime = ((int[])mvs.getYXVar(203))[effectIndex1] / 1000f;
            // In mirror mode Awake has placed base_obj under a new root whose component owns the
            // quads. The first quad is returned, and destroyTemplet goes to that root's component.
            if (Default_useEffectMirror)
            {
                base_obj = base_obj.transform.parent.gameObject;
                YXEffectControl yp = base_obj.GetComponent<YXEffectControl>();
                base_obj = yp.effects[0];
                yp.destroyTemplet = destroyTemplet;
            }
            else
            {
                // Without mirroring, the object itself is the live effect, so the flag stays on
                // its own component.
                yXEffectControl.destroyTemplet = destroyTemplet;
            }
            restoreDefaultSet();
            return base_obj;
        }
        return null;
    }

    /// <summary>
    /// Resets every Default_ static to its initial value; Default_baseEffectDistance, birthPos and
    /// isRoot are left unchanged.
    /// </summary>
    public static void restoreDefaultSet()
    {
        //imgSize
        Default_imgSize = new Vector2(512, 512);
        Default_cameraOrthographicSize = 5;
        Default_effectSize = 0;
        Default_effectsCount = 1;
        Default_isTestEffects = false;
        Default_MaxLifeTime = 0f;
        Default_isLoop = false;
        Default_saveEffectToActiveEffectRoot = true;
        Default_LayerName = "YX2DGUI";
        Default_autoDestroy = false;
        Default_z = 0f;
        Default_useEffectMirror = true;
        Default_useParticleScalerSize = 0f;
        Default_Rotion = UnityEngine.Vector3.zero;
        Default_YXEffectOnDestroy = -1;
        Default_isTempletType = -1;

        Default_effectTypeId = -1;
        Default_effectTypeName = null;
        Default_createFromTemplet = true;
    }
    #endregion
    /// <summary>
    /// Width stays at scale and height is divided by the aspect ratio of the 2D camera, or of the
    /// yxpublic screen size when there is no such camera. Scale 2 at 1920x1080 gives (2, 1.125, 1).
    /// </summary>
    UnityEngine.Vector3 getLocalScale(float scale)
    {
        float w = yxpublic.pwidth();
        float h = yxpublic.pheight();
        if (YXCanvas.canvas != null && YXCanvas.canvas.camera2d != null)
        {
            w = YXCanvas.canvas.camera2d.pixelWidth;
            h = YXCanvas.canvas.camera2d.pixelHeight;
        }
        Vector3 scale1 = new Vector3(scale, scale / (w / h), 1);
        return scale1;
    }

    /// <summary>
    /// Applies the aspect-corrected scale to every quad and stores the size for later rebuilds.
    /// </summary>
    public void setEffectSize(float scale)
    {
        UnityEngine.Vector3 scale1 = getLocalScale(scale);
        int length = effects.Count;
        for (int i = 0; i < length; i++)
        {
            effects[i].transform.localScale = scale1;
        }
        this.effectSize = scale;
    }

    /// <summary>
    /// Needs camera, which only mirror roots receive in Awake.
    /// </summary>
    public void setCameraOrthographicSize(float size1)
    {
        this.cameraSize = size1;
        camera.orthographicSize = cameraSize;
    }

    /// <summary>
    /// Setup runs only on an enabled component while isRoot is false, so components added or cloned
    /// during setup skip it; useEffectMirror picks the branch.
    /// </summary>
    private void Awake()
    {

        if (!isRoot && enabled == true && useEffectMirror)
        {
            //获取TempletEffectRoot
            if (TempletEffectRoot == null)
            {
                TempletEffectRoot = new GameObject();
                TempletEffectRoot.name = "TempletEffectRoot";
            }
            if (ActiveEffectRoot == null)
            {
                ActiveEffectRoot = new GameObject();
                ActiveEffectRoot.name = "ActiveEffectRoot";
            }
            // The new root takes the object's name and becomes its parent; the object stays inside
            // it as the live effect.
            GameObject root = new GameObject();
            GameObject thisObject = gameObject;
            thisObject.transform.parent = root.transform;
            root.name = thisObject.name;
            isRoot = true;
            if (YXEffectOnDestroyIndex != -1)
            {
                // The chosen child gets a YXEffectOnDestroy. MaxLifeTime is zeroed so the end
                // comes from that component's callback instead of the timer.
                UnityEngine.Transform t = transform.GetChild(YXEffectOnDestroyIndex);
                if (t != null)
                {
                    GameObject go = t.gameObject;
                    YXEffectOnDestroy yxe = go.GetComponent<YXEffectOnDestroy>();
                    if (yxe == null)
                    {
                        yxe = go.AddComponent<YXEffectOnDestroy>();
                    }
                    MaxLifeTime = 0f;
                }
            }
            // A Default_z of 0 leaves the object's z unchanged.
            if (Default_z != 0)
            {
                Vector3 pos = transform.position;
                pos.z = Default_z;
                transform.position = pos;
            }
            transform.rotation = UnityEngine.Quaternion.Euler(firstRotion);
            // This inactive copy is the template for later active clones. The copied
            // YXEffectControl is removed, so the template carries none.
            GameObject newObject = (GameObject)UnityEngine.Object.Instantiate(thisObject, transform.position, transform.rotation);

            YXEffectControl yxc = newObject.GetComponent<YXEffectControl>();
            if (yxc != null)
            {
                DestroyImmediate(yxc);
            }
            newObject.SetActive(false);
            newObject.transform.parent = root.transform;
            newObject.name = thisObject.name;
            // Its Awake skips setup because isRoot is still true.
            YXEffectControl yep = root.AddComponent<YXEffectControl>();
            isRoot = false;
            GameObject effectCamera = yxpublic.Resources_LoadGameObject("prefab/base/EffectCamera.prefab");
            effectCamera.transform.parent = root.transform;
            effectCamera.name = "EffectCamera";
            MathC.setLayer(root, MathC.getNameToLayer("effect"));

            // Disables the original so its Update does not run; the root's component drives the
            // effect from here on.
            enabled = false;
            // The texture is taken from the image and cleared from it before dispose. The root
            // component holds it from then on and destroys it in OnDestroy.
            quavoza.Image img = quavoza.Image.createImage((int)imgSize.x, (int)imgSize.y, true, 10, false, null, true);
            img.changeToRenderImage();
            yep.rt = img.rtimg;
            img.rtimg = null;
            img.dispose();
            Camera c = effectCamera.GetComponent<Camera>();
            c.targetTexture = yep.rt;
            c.orthographicSize = cameraSize;
            yep.isTempletType = isTempletType;
            yep.cameraSize = cameraSize;
            yep.imgSize = imgSize;
            yep.effects = effects;
            yep.effectSize = effectSize;
            yep.isTestEffects = isTestEffects;
            yep.camera = c;
            camera = c;
            yep.MaxLifeTime = MaxLifeTime;
            yep.isLoop = isLoop;
            yep.runVelocity = runVelocity;
            yep.runDeltaTime = runDeltaTime;
            yep.restTime = restTime;
            yep.autoDestroy = autoDestroy;
            yep.CaptureImage = CaptureImage;
            yep.firstRotion = firstRotion;
            yep.YXEffectOnDestroyIndex = YXEffectOnDestroyIndex;
            yep.templetGameObject = newObject;
            // Passing the original makes it the root's active effect, instead of cloning the
            // template.
            yep.cloneTempletEffect(gameObject);
            yep.useEffectMirror = useEffectMirror;
            yep.useParticleScalerSize = useParticleScalerSize;
            // Called on the original component, so its effectSize, LayerName and isTestEffects
            // apply, while the quads and the texture belong to yep.
            createAllEffects(yep, gameObject);
            Vector3 pos1 = root.transform.position;
            // Successive roots are placed apart along x: 0, 20, 40 with the default spacing.
            pos1.x = birthPos;
            root.transform.position = pos1;
            birthPos += Default_baseEffectDistance;
            root.transform.parent = TempletEffectRoot.transform;
            root.name = "base_" + gameObject.name;
            // Tags the root with the type id and path so getTemplet and createEffectFromData1 can
            // find it later.
            YXEffectTypeID yxe1 = root.GetComponent<YXEffectTypeID>();
            if (yxe1 == null)
            {
                yxe1 = root.AddComponent<YXEffectTypeID>();
            }
            yxe1.id = Default_effectTypeId;
            yxe1.resPath = Default_effectTypeName;
            if (oldActive)
            {
                gameObject.SetActive(false);
                Invoke("SetActive1", 0);
            }
        }
        else if (!isRoot && enabled == true && !useEffectMirror)
        {
            //获取TempletEffectRoot
            if (TempletEffectRoot == null)
            {
                TempletEffectRoot = new GameObject();
                TempletEffectRoot.name = "TempletEffectRoot";
            }
            if (ActiveEffectRoot == null)
            {
                ActiveEffectRoot = new GameObject();
                ActiveEffectRoot.name = "ActiveEffectRoot";
            }
            // Non-mirror setup: the object itself is shown under ActiveEffectRoot, and a template
            // for later copies is filed under TempletEffectRoot.
            if (Default_z != 0)
            {
                Vector3 pos = transform.position;
                pos.z = Default_z;
                transform.position = pos;
            }
            //设定YXEffectOnDestroy
            if (YXEffectOnDestroyIndex != -1)
            {
                UnityEngine.Transform t = transform.GetChild(YXEffectOnDestroyIndex);
                if (t != null)
                {
                    GameObject go = t.gameObject;
                    YXEffectOnDestroy yxe = go.GetComponent<YXEffectOnDestroy>();
                    if (yxe == null)
                    {
                        yxe = go.AddComponent<YXEffectOnDestroy>();
                    }
                    MaxLifeTime = 0f;
                }
            }
            transform.rotation = UnityEngine.Quaternion.Euler(firstRotion);
            isRoot = true;
            MathC.setLayer(gameObject, MathC.getNameToLayer(LayerName));
            isBaseEffect = true;
            // A nonzero correction adds or reuses a ParticleScaler and applies it at once through
            // Start1.
            if (useParticleScalerSize != 0)
            {
                ParticleScaler ps = gameObject.GetComponent<ParticleScaler>();
                if (ps == null)
                {
                    ps = gameObject.AddComponent<ParticleScaler>();
                }
                ps.particleScale = useParticleScalerSize;
                ps.Start1();
            }
            // A stored template of the same type is reused; otherwise an inactive copy without
            // this component is made.
            GameObject newObject = getTemplet();
            if (newObject == null)
            {
                newObject = (GameObject)UnityEngine.Object.Instantiate(gameObject, transform.position, transform.rotation);
                newObject.SetActive(false);
                newObject.name = gameObject.name;
                YXEffectControl Comp1 = newObject.GetComponent<YXEffectControl>();
                if (Comp1 != null)
                {
                    DestroyImmediate(Comp1);
                }
            }
            templetGameObject = newObject;
            templetGameObject.transform.parent = TempletEffectRoot.transform;
            YXEffectTypeID yxe1 = templetGameObject.GetComponent<YXEffectTypeID>();
            if (yxe1 == null)
            {
                yxe1 = templetGameObject.AddComponent<YXEffectTypeID>();
            }
            // Marks the object as a template and records the type id and path for getTemplet.
            yxe1.isTempletGameObject = true;
            yxe1.id = Default_effectTypeId;
            yxe1.resPath = Default_effectTypeName;
            // The field is cleared after filing, so this component keeps no template reference.
            templetGameObject = null;
            gameObject.transform.parent = ActiveEffectRoot.transform;
            // Links this object's own YXEffectOnDestroy to EffectOnDestroy, but only when
            // MaxLifeTime is 0.
            setEffectOnDestroy(gameObject);
            if (oldActive)
            {
                gameObject.SetActive(false);
                Invoke("SetActive1", 0);
            }
            isRoot = false;
        }
    }

    /// <summary>
    /// Called by name through Invoke from Awake to reactivate the object.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    private void SetActive1()
    {
		gameObject.SetActive(true);

    }

    /// <summary>
    /// Used by OnDestroy when destroyTemplet is set.
    /// </summary>
    private void DestroyTempletGameObject()
    {
        yxpublic.Destroy(templetGameObject);
    }

    /// <summary>
    /// Appends count empty slots and lets createAllEffects fill them with copies of the first quad.
    /// Unless activeTempletEffect is false, it then makes sure an active clone exists.
    /// </summary>
    public void addEffect(int count = 1, bool activeTempletEffect = true)
    {
        for (int i = 0; i < count; i++)
        {
            effects.Add(null);
        }
        createAllEffects(this, templetGameObject);
        if (activeTempletEffect)
        {
            cloneTempletEffect();
        }
    }

    /// <summary>
    /// An empty list is first filled with Default_effectsCount slots. Slot 0's quad, whether
    /// existing or newly loaded, becomes the source, and every later empty slot gets a copy of it,
    /// so all quads show yep.rt.
    /// </summary>
    private void createAllEffects(YXEffectControl yep, GameObject gameObject)
    {
        if (yep.effects.Count == 0)
        {
            for (int i = 0; i < Default_effectsCount; i++)
            {
                yep.effects.Add(null);
            }
        }
        float addAngle = 0;
        GameObject eff = null;
        Vector3 scale1 = getLocalScale(effectSize);
        int effectsLength = yep.effects.Count;
        for (int i = 0; i < effectsLength; i++)
        {
            if (eff == null)
            {
                if (yep.effects[i] != null)
                {
                    eff = yep.effects[i];
                }
                else
                {
                    eff = yxpublic.Resources_LoadGameObject("prefab/base/YXBaseQuad.prefab");
                    MathC.setLayer(eff, MathC.getNameToLayer(LayerName));
                    eff.name = gameObject.name + "_" + i;
                    MeshRenderer r1 = eff.GetComponent<MeshRenderer>();
                    r1.material.mainTexture = yep.rt;
                    yep.effects[i] = eff;
                }
            }
            else
            {
                if (yep.effects[i] == null)
                {
                    GameObject eff1 = UnityEngine.Object.Instantiate<GameObject>(eff);
                    eff1.name = gameObject.name + "_" + i;
                    MeshRenderer r1 = eff1.GetComponent<MeshRenderer>();
                    r1.material.mainTexture = yep.rt;
                    yep.effects[i] = eff1;
                }
            }
            // The test layout spreads the quads over a full turn: with 4 quads the added rotations
            // are 0, -90, -180 and -270 degrees.
            if (isTestEffects)
            {
                yep.effects[i].transform.Rotate(new UnityEngine.Vector3(0f, 0f, addAngle));
                addAngle -= 360f / yep.effects.Count;
            }
            yep.effects[i].transform.localScale = scale1;
            // Every quad, old or new, gets the current scale and is moved under ActiveEffectRoot.
            yep.effects[i].transform.parent = ActiveEffectRoot.transform;
            //设置YXEffectActiveControl  如果没有添加
            YXEffectActiveControl yap1 = yep.effects[i].GetComponent<YXEffectActiveControl>();
            if (yap1 == null)
            {
                yap1 = yep.effects[i].AddComponent<YXEffectActiveControl>();
            }
            // An existing link to an active effect is kept; only empty links take this component's
            // activeEffectGameObject.
            if (yap1.activeEffectGameObject == null)
            {
                yap1.activeEffectGameObject = this.activeEffectGameObject;
            }
            // A size of 0 makes the quad fill the screen through MakeAsScreen instead of using the
            // scale.
            if (effectSize == 0)
            {
                yap1.MakeAsScreen = true;
            }
           
            // All quads share the same list instance.
            yap1.effects = yep.effects;
        }
    }

    private void Start()
    {
        
    }

    private void OnEnable()
    {
        
    }

    /// <summary>
    /// Handles, in this order: movement, the one-shot flags modifyEffectSize, activeEffects and
    /// addEffects, then the lifetime countdown.
    /// </summary>
    void Update()
    {
        if (runDeltaTime != 0 && runVelocity != UnityEngine.Vector3.zero)
        {
            // runVelocity is the distance covered every runDeltaTime seconds: (2, 0, 0) with
            // runDeltaTime 0.5 moves 4 units per second.
            transform.Translate(runVelocity * UnityEngine.Time.deltaTime / runDeltaTime);
            if (restTime != 0)
            {
                // After restTime seconds of movement the object jumps back to the origin and the
                // count restarts; a restTime of 0 turns this off.
                this.curRestTime += Time.deltaTime;
                if (curRestTime >= this.restTime)
                {
                    transform.position = Vector3.zero;
                    curRestTime = 0;
                }
            }
        }

        if (modifyEffectSize)
        {
            modifyEffectSize = false;
            if (camera != null)
            {
                if (camera.orthographicSize != cameraSize)
                {
                    camera.orthographicSize = cameraSize;
                }
            }
            // A new texture of imgSize replaces the old one on the camera and on every quad, and
            // the old texture is then destroyed.
            quavoza.Image img = quavoza.Image.createImage((int)imgSize.x, (int)imgSize.y, true, 10, false, null, true);
            img.changeToRenderImage();
            RenderTexture tmptart = img.rtimg;
            img.rtimg = null;
            img.dispose();
            camera.targetTexture = tmptart;
            Vector3 scale1 = getLocalScale(effectSize);
            int effectsLength = effects.Count;
            for (int i = 0; i < effectsLength; i++)
            {
                MeshRenderer r1 = effects[i].GetComponent<MeshRenderer>();
                r1.material.mainTexture = tmptart;
                if (this.effectSize == 0)
                {
                    YXEffectActiveControl yeac = effects[i].GetComponent<YXEffectActiveControl>();
                    yeac.MakeAsScreen = true;
                }
                else
                {
                    effects[i].transform.localScale = scale1;
                }
            }
            DestroyImmediate(rt);
            rt = null;
            this.rt = tmptart;
        }
        // Spawns an active clone if none exists, refills the quads and restarts the lifetime.
        if (activeEffects)
        {
            activeEffects = false;
            cloneTempletEffect();
            createAllEffects(this, templetGameObject);
            activeEffectPlayCurTime = 0f;
        }
        if (addEffects)
        {
            addEffects = false;
            addEffect();
        }
        // With MaxLifeTime at 0, an effect ends only through EffectOnDestroy.
        if (MaxLifeTime != 0)
        {
            destroyType();
        }
    }

    /// <summary>
    /// Invokes OnDestroyEffect on every call, including every frame while MaxLifeTime is nonzero. A
    /// component with a live clone that is not a base effect ends through destroyType(0); a base
    /// effect ends through destroyType(1). Either happens at once when MaxLifeTime is 0 (the
    /// callback path), or once activeEffectPlayCurTime reaches MaxLifeTime, so MaxLifeTime 2 ends
    /// after about 2 seconds of frames.
    /// </summary>
    private void destroyType()
    {
        if(OnDestroyEffect != null)
        {
            OnDestroyEffect();
        }
        if (!this.isBaseEffect && this.activeEffectGameObject != null)
        {
            if (MaxLifeTime == 0f)
            {
                destroyType(0);
            }
            else
            {
                activeEffectPlayCurTime += Time.deltaTime;
                if (this.activeEffectPlayCurTime >= MaxLifeTime)
                {
                    destroyType(0);
                }
            }
        }
        else if (isBaseEffect)
        {
            if (MaxLifeTime == 0f)
            {
                destroyType(1);
            }
            else
            {
                activeEffectPlayCurTime += Time.deltaTime;
                if (activeEffectPlayCurTime >= MaxLifeTime)
                {
                    destroyType(1);
                }
            }
        }
    }

    /// <summary>
    /// Moves the template to this object's current position and rotation first, so the next clone
    /// starts where the last one ended.
    /// </summary>
    private void destroyType(int type)
    {
        if (templetGameObject != null)
        {
            this.templetGameObject.transform.position = transform.position;
            this.templetGameObject.transform.rotation = transform.rotation;
        }
        switch (type)
        {
            // Type 0 destroys the live clone. A looping effect then clones a new one and points
            // every quad at it; otherwise the quads are destroyed when autoDestroy is set, or just
            // unlinked.
            case 0:
                yxpublic.Destroy(activeEffectGameObject);
                activeEffectGameObject = null;
                //小loop销毁点
                if (!isLoop)
                {
                    activeEffectGameObject = null;
                    if (autoDestroy)
                    {
                        for (int i = 0; i < effects.Count; i++)
                        {
                            if (effects[i] != null)
                            {
                                yxpublic.Destroy(effects[i]);
                            }
                        }
                        effects.Clear();
                    }
                    else
                    {
                        for (int i = 0; i < effects.Count; i++)
                        {
                            if (effects[i] != null)
                            {
                                YXEffectActiveControl yeac = effects[i].GetComponent<YXEffectActiveControl>();
                                if (yeac != null)
                                {
                                    yeac.activeEffectGameObject = null;
                                }
                            }
                        }
                    }
                    // The template's parent is the mirror root, so this removes the whole root.
                    if (this.destroyTemplet)
                    {
                        yxpublic.Destroy(templetGameObject.transform.parent.gameObject);
                    }
                }
                else
                {
                    cloneTempletEffect();
                    //克隆一个activeEffectGameObject并且赋予给yep的所有effect
                    for (int i = 0; i < effects.Count; i++)
                    {
                        if (effects[i] != null)
                        {
                            YXEffectActiveControl yeac = effects[i].GetComponent<YXEffectActiveControl>();
                            if (yeac != null)
                            {
                                yeac.activeEffectGameObject = activeEffectGameObject;
                            }
                        }
                    }
                }
                activeEffectPlayCurTime = 0;
                break;
            // Type 1: a non-looping effect destroys its own object, while a looping one re-clones
            // only if it still holds a template.
            case 1:
                if (activeEffectGameObject != null)
                {
                    yxpublic.Destroy(activeEffectGameObject);
                    activeEffectGameObject = null;
                }
                if (!isLoop)
                {
                    yxpublic.Destroy(gameObject);
                }
                else
                {
                    if (templetGameObject != null)
                    {
                        transform.localScale = Vector3.one;
                        cloneTempletEffect();
                    }
                }
                activeEffectPlayCurTime = 0;
                break;
        }
    }

    /**
     * 截图效果
     */
    private void LateUpdate()
    {
        if (CaptureImage)
        {
        }
    }

    /**
     * 克隆模板活动的特效
     * @param go
     */
    private void cloneTempletEffect(GameObject go = null)
    {
        // A given object is adopted as the active effect. Without one, the template is cloned only
        // when no active effect exists, so repeated calls keep the current one. Both cases link up
        // the destroy callback.
        bool activeEffectOnDestroy = false;
        if (go != null)
        {
            activeEffectGameObject = go;
            activeEffectOnDestroy = true;
        }
        else if (activeEffectGameObject == null)
        {
            activeEffectOnDestroy = true;
            activeEffectGameObject = UnityEngine.Object.Instantiate<GameObject>(templetGameObject);
            activeEffectGameObject.SetActive(true);
            // The clone is parented to this object, so it moves along with it.
            activeEffectGameObject.transform.parent = transform;
            activeEffectGameObject.name=templetGameObject.name;
        }
        if (activeEffectOnDestroy)
        {
            setEffectOnDestroy(activeEffectGameObject);
        }
    }

    /// <summary>
    /// Only effects without a timer (MaxLifeTime 0) are linked; when YXEffectOnDestroy.GetComponent
    /// returns null, nothing is linked.
    /// </summary>
    private void setEffectOnDestroy(GameObject go)
    {
        if (MaxLifeTime == 0f)
        {
            YXEffectOnDestroy yxeod = YXEffectOnDestroy.GetComponent(go);
            if (yxeod != null)
            {
                yxeod.EffectOnDestroy = new YXEffectOnDestroy.EffectOnDestroy1(this.EffectOnDestroy);
            }
        }
    }

    /// <summary>
    /// Ignored while the app is quitting or after OnDestroy has started; otherwise runs the same
    /// end logic as the timer.
    /// </summary>
    public void EffectOnDestroy(GameObject gameObject)
    {
        if (YXCanvas.quitAppIng || this.isDestroying)
        {
            return;
        }
        destroyType();
    }

    /// <summary>
    /// Skipped entirely during app quit. Otherwise it detaches the texture from the camera before
    /// destroying it, then destroys the template when destroyTemplet is set.
    /// </summary>
    private void OnDestroy()
    {
        if (YXCanvas.quitAppIng)
        {
            return;
        }
        //设置isDestroying为true
        this.isDestroying = true;
        if (rt != null)
        {
            if (camera != null && camera.targetTexture == rt)
            {
                camera.targetTexture = null;
            }
            Destroy(rt);
            rt = null;
        }
        if (destroyTemplet && templetGameObject!=null)
        {
            this.DestroyTempletGameObject();
        }
    }

    /// <summary>
    /// Signature of OnDestroyEffect: takes no arguments and returns nothing.
    /// </summary>
    public delegate void EffectOnDestroy1();
}
