/*
 * Keeps a pool of inactive, preloaded prefab instances, counted per resource name, and hands them
 * out on request. Instances are parented under one root object whose own copy of this component is
 * the main controller; every pooled instance also carries this component, recording its resource
 * name. LoadGameObject takes a matching instance from the pool, or builds one by cloning a pooled
 * copy or loading the resource. The main controller's Update tops up one under-filled name each
 * interval. The static counts, caps and list are shared by all copies, and OnDestroy on the root
 * clears them.
 */
using UnityEngine;
using System.Collections.Generic;
public class LoadPrefab_YX : MonoBehaviour
{
    /// <summary>
    /// 模式0_是否异步
    /// </summary>
    public static bool useAsyncLoad = true;//default:true;是否异步；
    /// <summary>
    /// Read by nothing in this class.
    /// </summary>
    private const bool autoCreateGameObject = true;//自动产生新的载入;default for autoCreateGameObject:true;
    /// <summary>
    /// 模式0_预定的数量
    /// </summary>
    public static int MaxPrefabObject = 10;//预定的数量；
    public const string rootName ="prefabLoadGameobjects";//根节点名字
    private static GameObject prefabLoadGameobjects;//载入资源根节点;载入rootName
    /// <summary>
    /// 载入资源预定池
    /// </summary>
    private static List<LoadPrefab_YX> prefabLoadGameobjectsList;//载入资源预定池
    /// <summary>
    /// Set by addObject(GameObject,...); cloneFromList and LoadGameObject match pooled entries on
    /// it.
    /// </summary>
    private string objName;//预载资源名
    public static float maxUpdateTime = 0.5f;//检测间隔
    /// <summary>
    /// 几类预载入资源的预定数量
    /// </summary>
    private static Dictionary<string, int> objectTypeCount = new Dictionary<string, int>();//几类预载入资源的预定数量
    /// <summary>
    /// 几类预载入资源最大的预定数量
    /// </summary>
    private static Dictionary<string, int> objectTypeMaxCount = new Dictionary<string, int>();//几类预载入资源最大的预定数量
    /// <summary>
    /// True only on the root's component, set in crePrefabLoadGameobjects; pooled instances are set
    /// false in addObject, so only the root refills and clears.
    /// </summary>
    private bool isMainControl;//只有rootName节点下的脚本才会真正控制数据；
    /// <summary>
    /// 开启自动补充预定(避免申请的时候直接载入)
    /// </summary>
    public static bool canAutoCreateGameObject = true;

    /// <summary>
    /// Seconds since the last refill on the main controller.
    /// </summary>
    private float updateTime;

    /// <summary>
    /// 清除缓存的gameobject
    /// </summary>
    public static void clearPrefabLoadGameobject()
    {
        quavoza.yxpublic.Destroy(prefabLoadGameobjects);
    }

    /// <summary>
    /// 添加资源到动态载入队列
    /// </summary>
    /// <param name="objName"></param>
    public static void addFileNameToArrayListen(string objName)
    {
        // Registering a name again keeps its existing cap, even if MaxPrefabObject has since
        // changed.
        if (!objectTypeCount.ContainsKey(objName))
        {
            objectTypeCount.Add(objName, 0);
            objectTypeMaxCount.Add(objName, MaxPrefabObject);
        }
    }

    /// <summary>
    /// 供这之类资源
    /// </summary>
    /// <param name="objName"></param>
    public static void LoadGameObjectToArray(string objName,int count=0)
    {
        // Example: with MaxPrefabObject at 10, count 0 preloads up to 10, while count 3 sets the
        // cap of a newly registered name to 3; the default of 10 is restored below.
        int max=MaxPrefabObject;
        if(count==0)
        {
            count=max;
        }
        else
        {
            MaxPrefabObject=count;
        }
        crePrefabLoadGameobjects();
        addFileNameToArrayListen(objName);
        bool useAsyncLoadTemp = useAsyncLoad;
        // Forced off so creategs1 builds each instance now through addObject and raises the count,
        // which the loop guard reads.
        useAsyncLoad = false;
        for (int i = 0; i < count; i++)
        {
            // Stops once the name reaches its cap, so an already full name gains nothing.
            if(objectTypeCount[objName] < objectTypeMaxCount[objName])
            {
                creategs1(objName, true);
            }
        }
        MaxPrefabObject=max;
        useAsyncLoad = useAsyncLoadTemp;
    }

    /// <summary>
    /// 主要函数,载入资源
    /// </summary>
    /// <param name="objName"></param>
    /// <param name="listenGameObject">自动在缓存内补充两个供下个使用</param>
    /// <param name="maxGameObject">缓存的最大数量</param>
    /// <returns></returns>
    public static GameObject LoadGameObject(string objName, bool listenGameObject = false, int maxGameObject = 5)
    {
        int max = MaxPrefabObject;
        // maxGameObject only takes effect if this call registers the name; the old default is
        // restored right after.
        MaxPrefabObject = maxGameObject;
        GameObject gos = LoadGameObject(objName, listenGameObject, false);
        MaxPrefabObject = max;
        return gos;
    }

    /// <summary>
    /// 从缓存列表中克隆
    /// </summary>
    /// <param name="objName"></param>
    /// <returns></returns>
    private static GameObject cloneFromList(string objName)
    {
        // Requires at least one pooled instance of the name; the copy is made from it and the
        // pooled original stays in the pool.
        if (objectTypeCount.ContainsKey(objName) && objectTypeCount[objName] > 0)
        {
            for (int i = 0; i < prefabLoadGameobjectsList.Count; i++)
            {
                LoadPrefab_YX temp = prefabLoadGameobjectsList[i];
                if (temp != null)
                {
                    if (temp.objName.Equals(objName))
                    {
                        if(temp.gameObject==null)
                        {
                            return null;
                        }
                        GameObject go = GameObject.Instantiate(temp.gameObject) as GameObject;
                        go.SetActive(true);
                        go.name = quavoza.MathC.getFileNameNoExtend(objName);
                        return go;
                    }
                }
            }
            
        }

        return null;
    }

    /// <summary>
    /// 主要函数,载入资源
    /// </summary>
    /// <param name="objName"></param>
    /// <param name="listenGameObject">自动在缓存内补充两个供下个使用</param>
    /// <returns></returns>
    private static GameObject LoadGameObject(string objName, bool listenGameObject,bool onlyLoad)
    {
        if(objName==null)
        {
            return null;
        }
        // With onlyLoad true the pool lookup is skipped and the new instance goes into the pool
        // instead of being returned to a caller.
        if (!onlyLoad)
        {
            crePrefabLoadGameobjects();
            if (listenGameObject)
            {
                addFileNameToArrayListen(objName);
            }


            if (objectTypeCount.ContainsKey(objName) && objectTypeCount[objName] > 0)
            {
                //游戏中，产生的子弹等可以在缓存中查到；
                for (int i = 0; i < prefabLoadGameobjectsList.Count; i++)
                {
                    LoadPrefab_YX temp = prefabLoadGameobjectsList[i];

                    if (temp.objName.Equals(objName))
                    {

                        // The count and list are both updated so they keep matching for the refill
                        // check.
                        objectTypeCount[objName]--;
                        prefabLoadGameobjectsList.RemoveAt(i);
                        // Detached from the root so it is no longer under the pool and is not
                        // destroyed with the root.
                        temp.transform.SetParent(null);
                        temp.gameObject.SetActive(true);

                        return temp.gameObject;
                    }
                }
            }
        }
        // Pool miss (or preload): with onlyLoad false the object is created active and kept out of
        // the pool.
        GameObject go = creategs1(objName, onlyLoad);
        return go;
    }

    /// <summary>
    /// 更新载入资源
    /// </summary>
    private static void updateLoadGameObject()
    {
        if (objectTypeCount.Count < 1)
        {
            return;
        }
        // At most one instance is preloaded per call, for the first registered name below its cap,
        // spreading loading over several intervals.
        foreach (var item in objectTypeCount.Keys)
        {
            if (objectTypeCount[item] < objectTypeMaxCount[item])
            {
                LoadGameObject(item, false, true);
                break;
            }

        }

    }


    /// <summary>
    /// 产生载入资源的根节点
    /// </summary>
    private static void crePrefabLoadGameobjects()
    {
        // Unity's overloaded == also treats a destroyed root as null, so the root is looked up
        // again after it is destroyed.
        if (prefabLoadGameobjects == null)
        {
            // An object already in the scene under rootName is reused before a new one is created.
            prefabLoadGameobjects = GameObject.Find(rootName);
            if (prefabLoadGameobjects == null)
            {
                prefabLoadGameobjects = new GameObject();
                prefabLoadGameobjects.name = rootName;
            }
            if(prefabLoadGameobjectsList==null)
            {
                prefabLoadGameobjectsList = new List<LoadPrefab_YX>();
            }
         

            //开启后，改对象下的预定缓存会自动补充；
            LoadPrefab_YX temp = prefabLoadGameobjects.GetComponent<LoadPrefab_YX>();
            if (temp == null)
            {
                temp = prefabLoadGameobjects.AddComponent<LoadPrefab_YX>();
            }
            temp.isMainControl = true;
        }
    }


    private static GameObject creategs1(string objName, bool onlyLoad = false)
    {
        GameObject go = null;
        // Asynchronous loading applies only to preloads; this branch returns null and does not
        // change the pool count.
        if (useAsyncLoad && onlyLoad)
        {
            YXLoadResources_YX.LoadResources(objName);
        }
        else
        {
            go = addObject(objName, onlyLoad);
        }
        return go;
    }


    /// <summary>
    /// 添加数据
    /// 1)从缓存中克隆
    /// 2)从硬盘上读取
    /// </summary>
    /// <param name="objName"></param>
    /// <param name="onlyLoad">如果只是预载入</param>
    /// <returns></returns>
    public static GameObject addObject(string objName, bool onlyLoad = false)
    {
  
        // Cloning an existing pooled instance is tried before loading the resource.
        GameObject go = cloneFromList(objName);
        if (go == null)
        {
            go = quavoza.yxpublic.Resources_LoadGameObject(objName);
            // The object is named after the resource name without its extension, the same as in
            // cloneFromList.
            go.name = quavoza.MathC.getFileNameNoExtend(objName);
        }
        addObject(go, objName, onlyLoad);
        return go;

    }
    /// <summary>
    /// 添加数据到列表
    /// </summary>
    /// <param name="objName"></param>
    /// <param name="onlyLoad"></param>
    public static void addObject(GameObject gos, string objName, bool onlyLoad = false)
    {
        LoadPrefab_YX loadObj = gos.GetComponent<LoadPrefab_YX>();
        if (loadObj == null)
        {
            loadObj = gos.AddComponent<LoadPrefab_YX>();
        }
        loadObj.objName = objName;
        loadObj.isMainControl = false;
        // Pooling requires the root to exist and the name to be registered, or the count lookup
        // throws KeyNotFoundException.
        if (onlyLoad)
        {
            gos.transform.parent = prefabLoadGameobjects.transform;
            gos.SetActive(false);
            objectTypeCount[objName]++;
            prefabLoadGameobjectsList.Add(loadObj);
        }
    }



    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isMainControl && YXInitGame.prefabLoad && canAutoCreateGameObject)
        {
            // With maxUpdateTime 0.5, time accumulates until at least 0.5 s and the refill runs on
            // the next frame; the timer then restarts at 0.
            if (updateTime < maxUpdateTime)
            {
                updateTime += Time.deltaTime;
            }
            else
            {
                updateLoadGameObject();
                updateTime = 0;
            }
        }
    }


    void OnDestroy()
    {
        if (isMainControl)
        {
            // All registered names and caps are forgotten, so pooling must be set up again after
            // the root is destroyed.
            objectTypeCount.Clear();
            objectTypeMaxCount.Clear();
            prefabLoadGameobjectsList.Clear();
            isMainControl = false;
            quavoza.yxpublic.Destroy(prefabLoadGameobjects);
        }

    }
}
