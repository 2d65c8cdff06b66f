/*
 * Static helpers shared by the game: turning resource names into platform folders under persistent
 * data, StreamingAssets or Unity Resources, loading assets from those places through caches, and
 * assorted screen, depth, colour and checksum utilities. A load such as Resources_Load splits a
 * name into base and extension, then tries the StreamingAssetsObjects cache, then files under
 * persistent data found through getAbsolutePersistentUnityResPath, then UnityEngine.Resources.
 * Asset bundles read from persistent data are kept in YXAllAssetBundle, keyed by the hash of their
 * absolute path. The StreamingAssets coroutine loaders run on YXCanvas.canvas and store bundles,
 * or the main assets taken from them, in StreamingAssetsObjects by name. Outside the editor,
 * Application_dataPath and Application_persistentDataPath must already hold the real folders, and
 * hooks such as getMainAsset must be assigned before any bundle load runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

namespace quavoza
{
    // 添加游戏公共方法
    public class yxpublic : MonoBehaviour
    {
        /// <summary>
        /// Signatures for the operations the class calls through its static hook fields below;
        /// nothing in this class assigns those fields, so each stays null until set from outside.
        /// </summary>
        public delegate UnityEngine.Object LoadMainAssetAtPath_(string assetPath);
        public delegate UnityEngine.Object InstantiatePrefab_(UnityEngine.Object target);

        public delegate UnityEngine.Object GetPrefabParent_(UnityEngine.Object source);
        public delegate string GetAssetOrScenePath_(UnityEngine.Object assetObject);

        /// <summary>
        /// Hook signature for loading every object in a bundle, optionally filtered by type; the
        /// persistent-data list loader passes its caller's type straight through.
        /// </summary>
        public delegate UnityEngine.Object[] AssetBundle_LoadAll_(AssetBundle ab, Type type = null);        
        /// <summary>
        /// Hook signature returning a bundle's main asset; the StreamingAssets and persistent-data
        /// loaders use it to reduce a bundle to the single object they cache or return.
        /// </summary>
        public delegate UnityEngine.Object getMainAsset_(AssetBundle ab);



        /// <summary>Where a file is read from; the folder type of getPath.</summary>
        public enum FolderType { RRO_FILE = 0, STREAMING_FILE = 1, Resources_FILE = 2, RW_FILE = 3, URL_FILE = 4, MORE_FILE = 5 }

        /// <summary>
        /// Static hooks. The loaders call getMainAsset without checking it for null, while
        /// AssetBundle_LoadAll is checked first and leaves the result null when it is unassigned.
        /// </summary>
        public static LoadMainAssetAtPath_ LoadMainAssetAtPath;
        public static InstantiatePrefab_ InstantiatePrefab;
        public static GetPrefabParent_ GetPrefabParent;
        public static GetAssetOrScenePath_ GetAssetOrScenePath;
        public static System.Action<Transform, int> YXAssetBundleExportChange_setTransform;
        public static AssetBundle_LoadAll_ AssetBundle_LoadAll;
        public static getMainAsset_ getMainAsset;
        public static System.Action<string> setAssetImporterPath;
        public static System.Action<string, int, object> buildAllUse50;


        public const bool isTestWifi = true;   //检测wifi

        // unity5.0以上开启
        public static bool assetBundleBuildUnity5 = false;
        public const bool _GAME_SIMPLY_ = false;
        public const bool move2dCamera = true;

        /// <summary>
        /// Gates every bundle unload in the persistent-data loaders: while it is true, a caller's
        /// UnloadAssetBundle request is ignored and bundles stay in YXAllAssetBundle for reuse.
        /// </summary>
        public static bool dontUnload = true;
        /// <summary>
        /// Passed as truePath to getAbsolutePersistentUnityResPath; while it is false, paths built
        /// in the editor point to a persistentDataPath folder inside the project data folder
        /// instead of the real persistent data folder.
        /// </summary>
        public static bool useTruePath = false;
        /// <summary>
        /// Set to false while Resources_LoadGameObject creates a pooled instance, then set back to
        /// true.
        /// </summary>
        public static bool YXNewUIExtendAttribute_changeCanvas = true;
        public static bool isPlaying = false;//场景是否是运行模式

        // path
        public static string hzunity3d = ".unity3d";
        /// <summary>
        /// Extensions, each with its leading dot. They are compared against the extension
        /// Resources_Load splits off a path and appended when bundle and list file names such as
        /// name.unity3d.bytes are built.
        /// </summary>
        public static string hzprefab = ".prefab";
        public static string hzmat = ".mat";
        public static string hzguiskin = ".guiskin";
        public static string hzbytes = ".bytes";



        public static bool skipMainMenu = true;
        public static float countdownCompuberTime = 0.0f;
        public static float countdownCompuber = 0.0f;
        public static int[] lock_removeClients = new int[1];

        public static int GUISKININDEX = 1;



        public static bool autoGUIfitScreen = false;
        public static bool autoExtrudeMesh = false;
        public static bool autoPosFit = false;
        public static bool autofitCamera = false;
        public static bool useSceneRenderImg = false;

        /// <summary>
        /// Reference layout size. alignWidth and alignHeight start from it, and pwidth/pheight
        /// report the aligned size unless the real screen size is asked for.
        /// </summary>
        public const int constWidth = 1136;
        public const int constHeight = 640;

        public static int alignWidth = constWidth;
        public static int alignHeight = constHeight;
        public static string buildFolderStr = "[buildFolderStr]";
        /// <summary>
        /// Platform folder names indexed by getPlathFormPath: 0 is the default build, 1 Android, 2
        /// iOS. The order must match the indexes used there and in getUnity3dPlatFormPath.
        /// </summary>
        public static string[] buildFolders = new string[]{
            "default",
            "android",
            "ios",
        };

        /// <summary>
        /// Set by setAlignOff to -0.5 on Windows and to 0 elsewhere.
        /// </summary>
        public static float AlignOff = 0f;

        /// <summary>
        /// When true, getPath for persistent files drops the persistentDataPath/ marker, so files
        /// sit directly in the persistent data root.
        /// </summary>
        public static bool onlyPersistentDataPathRoot = false;



        /// <summary>
        /// Running depth counters handed out by getZ and getUnity2dZ and reset by initZ.
        /// </summary>
        public static float YXLAYER_START = 0.0f;
        public static int YXLAYER_START_UNITY2D = 0;

        /// <summary>
        /// Step by which getZ moves the float depth counter after each call.
        /// </summary>
        public const float YXLAYER_ADD = 0.00001f;
        public const float YXLAYER_GUI2 = -7f;
        public const float YXLAYER_GUI1 = -8f;
        public const float YXLAYER_GUI = -9f;
        public const float YXLAYER_STRING = -10f;
        public const float YXLAYER_EFFECT = -15f;
        public const float YXLAYER_SPRITE = -2.0f;
        public const float YXLAYER_BACK = 999.0f;
        public const int YXPath_MAX_cpath_ = 100;


        public static bool clear3DSprite = true;
        public static bool canuseSound = true;


        public const int LEFTS_KEYS_WAREA = 70;
        public const int LEFTS_KEYS_HAREA = 40;


        /// <summary>
        /// Cached screen measures for pwidth/pheight with their halves, thirds and quarters,
        /// recomputed only when the source size changes.
        /// </summary>
        private static int apwidth;
        private static int apheight;
        private static int apwidth2;
        private static int apheight2;
        private static int apwidth3;
        private static int apheight3;
        private static int apwidth4;
        private static int apheight4;

        public const bool useheartbeat = true;

        public static byte[] plte;
        public static byte[] trns;
        public static byte[] idat;

        /// <summary>
        /// Copies of the application data and persistent data folders used to build every absolute
        /// path. getAbsolutePersistentUnityResPath refreshes them only in the editor; elsewhere
        /// they must already be set, or built paths begin with an empty string.
        /// </summary>
        public static string Application_persistentDataPath;
        public static string Application_dataPath;


        public const string str_prefab = "prefab";
        public const string str_unity3d = "unity3d";


        /// <summary>
        /// Prefixes that getPath(string, bool) recognises to choose a folder type; a name that
        /// begins with one of them is resolved relative to that folder.
        /// </summary>
        public const string Resources = "Resources/";
        public const string StreamingAssets = "StreamingAssets/";
        public const string persistentDataPath = "persistentDataPath/";



        public const string resBytes = "Resources/MyBytes/";

        // 下载文件
        public const string resbarname = "Resources/MyBytes/res.bar";

        public const string VAR_FILEDATANAME = "Resources/MyBytes/yxvar.dat.bytes";

        public const string prefab = "Resources/prefab/";
        public const string unity3d = "Resources/unity3d/";
        public const string sounds = "Resources/sounds/";

        public const string wwwServer = "http://192.168.1.101:8080/";



        public const string wwwServer_company_vmware = "http://10.10.10.116:80/";

        /// <summary>
        /// Name prefix for the current game, replaced by setGameTypeMode.
        /// </summary>
        public static string gameName = "DDZ_"; // default




        private static int GameTypeIndex;
        public static bool showVersion;
        public static bool isConnectMode;

        /// <summary>
        /// Pool of inactive preloaded instances for Resources_LoadGameObject. allObjectsName[i]
        /// holds the path that produced allObjects[i], and both lists are always added to and
        /// removed from together so their indexes stay aligned; several instances may share one
        /// path.
        /// </summary>
        private static List<GameObject> allObjects;
        private static List<string> allObjectsName;
        /// <summary>
        /// Parent for pooled instances, looked up by name on a preload whenever it is still null.
        /// </summary>
        private static GameObject initGames = null;



        /// <summary>
        /// Stores the mode index and game name together; getGameTypeMode returns the index.
        /// </summary>
        public static void setGameTypeMode(int gameTypeMode, string gameName1)
        {
            GameTypeIndex = gameTypeMode;
            gameName = gameName1;
        }

        public static int getGameTypeMode()
        {
            return GameTypeIndex;
        }


        /// <summary>
        /// Only the Windows editor and the Windows player get -0.5; the macOS editor and all
        /// devices get 0.
        /// </summary>
        public static void setAlignOff()
        {
            RuntimePlatform go = getPlatformIndex();
            if (go == RuntimePlatform.WindowsEditor || go == RuntimePlatform.WindowsPlayer)
            {
                AlignOff = -0.5f;
            }
            else
            {
                AlignOff = 0f;
            }

        }


        public static UnityEngine.Object Instantiate(UnityEngine.Object obj)
        {

            UnityEngine.Object asd = GameObject.Instantiate(obj);
            return asd;
        }

        /// <summary>
        /// loadPrep selects the mode. With 1, an instance is created through mode 2, parented under
        /// NewUI, deactivated and pooled under path. With 0, a pooled instance for path, if any, is
        /// handed out before anything is loaded. Any other value, 2 included, loads a fresh
        /// instance without touching the pool. Loading goes through Resources_Load.
        /// </summary>
        public static GameObject Resources_LoadGameObject(string path, bool UnloadAssetBundle = false, bool delCloneName = false, System.Type systemTypeInstance = null, int loadPrep = 0)
        {
            if (loadPrep == 1)
            {
                // Kept false while the pooled instance is created; afterwards it is set to true,
                // not restored to its earlier value.
                yxpublic.YXNewUIExtendAttribute_changeCanvas = false;
                if (initGames == null)
                {
                    initGames = UnityEngine.GameObject.Find("NewUI");
                }
                if (allObjects == null)
                {
                    allObjects = new List<GameObject>();
                }
                if (allObjectsName == null)
                {
                    allObjectsName = new List<string>();
                }
                // Mode 2 makes the recursive call skip the pool search, so it always produces a
                // new instance.
                GameObject t = yxpublic.Resources_LoadGameObject(path, UnloadAssetBundle, delCloneName, systemTypeInstance, 2);
                if (t != null)
                {
                    // initGames is looked up while it is null. If no "NewUI" object exists, the
                    // instance is left without a parent.
                    if (initGames != null)
                    {
                        t.transform.parent = initGames.transform;
                    }
                    t.SetActive(false);
                    allObjects.Add(t);
                    allObjectsName.Add(path);
                }
                yxpublic.YXNewUIExtendAttribute_changeCanvas = true;
                return t;
            }
            else
            {
                if (loadPrep == 0 && allObjects != null)
                {
                    // The first pooled entry whose path matches is used. It is reactivated,
                    // removed from both lists at the same index and detached from NewUI before it
                    // is returned. With no match, the code falls through to a fresh load.
                    for (int i = 0; i < allObjects.Count; i++)
                    {
                        if (allObjectsName[i].Equals(path))
                        {
                            GameObject gm = allObjects[i];
                            gm.SetActive(true);
                            allObjects.RemoveAt(i);
                            allObjectsName.RemoveAt(i);
                            gm.transform.parent = null;
                            return gm;
                        }
                    }
                }
            }

            // Only a GameObject result is instantiated; byte arrays, textures and null all lead to
            // a null return.
            object tempobj = Resources_Load(path, UnloadAssetBundle, systemTypeInstance);
            if (tempobj is UnityEngine.GameObject)
            {
                UnityEngine.GameObject ment = (UnityEngine.GameObject)yxpublic.Instantiate((UnityEngine.GameObject)tempobj);
                if (delCloneName)
                {
                    // delCloneName strips the (Clone) suffix that Unity adds to instance names.
                    ment.name = MathC.replace(ment.name, "(Clone)", string.Empty, false);
                }
                return ment;
            }

            return null;

        }


        /// <summary>
        /// Splits path at its last dot into base and extension, e.g. "prefab/hero.prefab" gives
        /// "prefab/hero" and ".prefab"; without a dot the extension is empty. A dot in a folder
        /// name also counts, so "v1.2/hero" splits into "v1" and ".2/hero".
        /// </summary>
        public static object Resources_Load(string path, bool UnloadAssetBundle = false
            , System.Type systemTypeInstance = null)
        {
            string extendsName = path;
            string path1 = "";
            int index = path.LastIndexOf(".");
            if (index != -1)
            {
                extendsName = path.Substring(0, index);
                path1 = path.Substring(index);
            }
            return Resources_Load(extendsName, path1, systemTypeInstance, UnloadAssetBundle);
        }


        /// <summary>
        /// Same split as Resources_Load, then every object under the base name is loaded.
        /// </summary>
        public static object[] Resources_LoadAll(string path, bool UnloadAssetBundle = false, System.Type systemTypeInstance = null)
        {
            string extendsName = path;
            string path1 = "";
            int index = path.LastIndexOf(".");
            if (index != -1)
            {
                extendsName = path.Substring(0, index);
                path1 = path.Substring(index);
            }
            return Resources_LoadAll(extendsName, path1, systemTypeInstance, UnloadAssetBundle);
        }



        /// <summary>
        /// Persistent-data bundles are tried first, and Resources.LoadAll is used only when that
        /// gives null. With no type given, a .prefab extension restricts the result to GameObjects;
        /// any other extension loads every object at path.
        /// </summary>
        public static object[] Resources_LoadAll(string path, string extendsName, System.Type systemTypeInstance, bool UnloadAssetBundle = false)
        {
            object[] returnValue = LoadpersistentDataPathResourcesObjects(path, extendsName, systemTypeInstance, UnloadAssetBundle);
            if (returnValue == null)
            {
                if (systemTypeInstance == null)
                {
                    UnityEngine.Object[] kab = null;

                    if (extendsName != null && extendsName.Equals(yxpublic.hzprefab))
                    {
                        kab = UnityEngine.Resources.LoadAll(path, typeof(GameObject));
                    }

                    else
                    {
                        kab = UnityEngine.Resources.LoadAll(path);
                    }

                    returnValue = kab;
                }
                else
                {
                    UnityEngine.Object[] kab = UnityEngine.Resources.LoadAll(path, systemTypeInstance);
                    returnValue = kab;
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Forwards a null type, so the extension alone decides how Resources loads the asset.
        /// </summary>
        public static object Resources_Load(string path, string extendsName, bool UnloadAssetBundle = false)
        {
            return Resources_Load(path, extendsName, null, UnloadAssetBundle);
        }


        /// <summary>
        /// 从StreamingAssets文件中读取
        /// </summary>
        /// <param name="clearCreateAssetBundle">清除非目标内存中的assetBundle</param>
        public static void StreamingAssets_Load(string namePath, System.Action<UnityEngine.Object> createEndCallBack
            , bool isUnity3d = true, string[] changeHeadPath = null, bool clearCreateAssetBundle = true)
        {
            // A one-slot array carries the result out of the coroutine, because iterator methods
            // cannot take ref or out parameters; the caller receives the object through
            // createEndCallBack.
            UnityEngine.Object[] returnValue = new UnityEngine.Object[1];
            YXCanvas.canvas.StartCoroutine(StreamingAssets_LoadIEnumerator(returnValue, namePath, createEndCallBack, isUnity3d
                , false, changeHeadPath, clearCreateAssetBundle));
        }

        /// <summary>
        /// 整个数组加载，回调{返回代码，资源}, 只提供unity3d加载，资源文件无提二级目录下的所有资源
        /// </summary>
        /// <param name="changeHeadPath">改变的路径字符 如: Assets/   StreamingAssets/</param>
        public static void StreamingAssets_Load(string[] namePath, System.Action<string[], UnityEngine.Object[]> createEndCallBack
            , bool isUnity3d = true, string[] changeHeadPath = null, bool clearCreateAssetBundle = true)
        {
            // One result slot per name; the array handed to the callback is filled in the same
            // order as namePath.
            UnityEngine.Object[] returnValue = new UnityEngine.Object[namePath.Length];
            YXCanvas.canvas.StartCoroutine(StreamingAssets_LoadIEnumeratorArray(returnValue, namePath, createEndCallBack, isUnity3d, false
                , changeHeadPath, clearCreateAssetBundle));
        }


        /// <summary>
        /// Loads the names one after another and waits for each nested coroutine to finish before
        /// starting the next. The callback is called once, with the names and the filled array; the
        /// nested loads get no callback of their own.
        /// </summary>
        private static System.Collections.IEnumerator StreamingAssets_LoadIEnumeratorArray(UnityEngine.Object[] returns
            , string[] namePath, System.Action<string[], UnityEngine.Object[]> createEndCallBack
            , bool isUnity3d = true, bool isglUnity3d = false, string[] changeHeadPath = null, bool clearCreateAssetBundle = true)
        {

            for (int i = 0; i < returns.Length; i++)
            {

                UnityEngine.Object[] ob1 = new UnityEngine.Object[1];
                yield return YXCanvas.canvas.StartCoroutine(StreamingAssets_LoadIEnumerator(
                    ob1, namePath[i], null, isUnity3d, isglUnity3d, changeHeadPath, clearCreateAssetBundle));
                returns[i] = ob1[0];
            }
            if (createEndCallBack != null)
            {
                createEndCallBack(namePath, returns);
            }
            yield return 0;
        }

        /// <param name="isglUnity3d">是.unity3d.bytes内部调用</param>
        private static System.Collections.IEnumerator StreamingAssets_LoadIEnumerator(UnityEngine.Object[] obs
            , string namePath
            , System.Action<UnityEngine.Object> createEndCallBack, bool isUnity3d = true, bool isglUnity3d = false
            , string[] changeHeadPath = null, bool clearCreateAssetBundle = true)
        {

            // The result ends up in obs[0], when obs has a slot, and is also passed to
            // createEndCallBack. A name already in StreamingAssetsObjects comes straight from the
            // cache and nothing is read; the lookup uses the name exactly as the caller gave it,
            // before any suffix or folder is added.
            UnityEngine.Object returnValue = null;
            if (!StreamingAssetsObjects.ContainsKey(namePath))
            {
                // path1 keeps the caller's plain name and is the cache key for whatever this load
                // stores.
                string path1 = namePath;

                // The name becomes a file path: "ui/main" with isUnity3d on Android becomes
                // "StreamingAssets/android/ui/main.unity3d".
                if (isUnity3d && !namePath.EndsWith(hzunity3d))
                {
                    namePath = namePath + hzunity3d;
                }
                string temp = StreamingAssets;
                string folder = getPlathFormPath();
                temp = temp + folder + "/";
                if (!namePath.StartsWith(temp))
                {
                    namePath = temp + namePath;
                }

                bool finished = false;
                // For a top-level bundle load, a companion name.unity3d.bytes file is tried first.
                // If it reads non-empty, it is a list of bundles, and the load is redone through
                // that list with isUnity3d false and isglUnity3d true; isglUnity3d also stops the
                // nested call from looking for a list again.
                if (isUnity3d && !isglUnity3d && !namePath.EndsWith(hzunity3d + hzbytes))
                {


                    string ttabytes = namePath + hzbytes;
                    InputStream ins = new InputStream(ttabytes, 1, null);

                    yield return YXCanvas.canvas.StartCoroutine(ins.start(false, 0));
                    if (ins.isCreateed)
                    {
                        byte[] ct = ins.getBytes();
                        if (ct != null && ct.Length != 0)
                        {
                            // 能读取到，就再次循环
                            yield return YXCanvas.canvas.StartCoroutine(StreamingAssets_LoadIEnumerator(obs, (path1.EndsWith(yxpublic.hzunity3d) ? path1 : path1 + yxpublic.hzunity3d) + yxpublic.hzbytes
                                , createEndCallBack, false, true, changeHeadPath, clearCreateAssetBundle));
                            // The nested call wrote its result into obs, which the else branch at
                            // the end reads back instead of reading the file directly.
                            finished = true;
                        }
                    }
                    ins.close();

                }

                if (!finished)
                {
                    // Checked again because the yield above lets other coroutines run, and one of
                    // them may have cached this name in the meantime; Dictionary.Add below throws
                    // for a key that is already present.
                    if (!StreamingAssetsObjects.ContainsKey(path1))
                    {
                        InputStream ins = new InputStream(namePath, 1, null);
                        AssetBundle[] abs = new AssetBundle[1];
                        // abs receives the bundle the stream creates when the data is a bundle.
                        yield return YXCanvas.canvas.StartCoroutine(ins.start(false, 0, null, abs));

                        if (ins.isCreateed)
                        {
                            byte[] ct = ins.getBytes();

                            if (isUnity3d)
                            {
                                AssetBundle ab = abs[0];

                                if (ab != null)
                                {
                                    // A bundle loaded as a list member is cached as the raw
                                    // AssetBundle, so it stays loaded until the whole list has
                                    // been processed. A standalone bundle is reduced to its main
                                    // asset, which is cached, and then unloaded with false, which
                                    // frees the bundle but keeps the asset already taken from it.
                                    if (isglUnity3d)
                                    {
                                        StreamingAssetsObjects.Add(path1, ab);
                                    }
                                    else
                                    {
                                        returnValue = getMainAsset(ab);
                                        StreamingAssetsObjects.Add(path1, returnValue);
                                        ab.Unload(false);
                                    }
                                }
                            }
                            else
                            {
                                // The list file is gzip data holding a run of UTF strings, each a
                                // bundle name. Each name is rewritten with changeHeadPath and
                                // fully loaded as a list member before the next name is read.
                                byte[] temps = GZIP.decode(ct);
                                InputStream ins2 = new InputStream(temps);
                                List<string> allName = new List<string>();
                                while (ins2.available() > 0)
                                {
                                    string str = ins2.readUTF();
                                    if (changeHeadPath != null)
                                    {
                                        // changeHeadPath is read in pairs {from, to, from, to,
                                        // ...} and must have an even length, or indexing j + 1
                                        // runs past the end.
                                        for (int j = 0; j < changeHeadPath.Length; j += 2)
                                        {
                                            str = MathC.replace(str, changeHeadPath[j], changeHeadPath[j + 1], false);
                                        }
                                    }

                                    allName.Add(str);

                                    yield return YXCanvas.canvas.StartCoroutine(StreamingAssets_LoadIEnumerator(null, str, null, true, true
                                        , null, true));
                                }
                                ins2.close();

                                // The target is the list member whose name equals the list's own
                                // name without .unity3d.bytes, so "ui/main.unity3d.bytes" gives
                                // "ui/main". If that member is cached as a bundle, it is replaced
                                // by its main asset and the bundle is unloaded with false. A list
                                // that does not name its target leaves the result null.
                                string pathc = path1;
                                if (pathc.EndsWith(".unity3d.bytes"))
                                {
                                    pathc = MathC.replace(pathc, ".unity3d.bytes", string.Empty, false);
                                }
                                if (StreamingAssetsObjects.ContainsKey(pathc))
                                {
                                    returnValue = (UnityEngine.Object)StreamingAssetsObjects[pathc];
                                    if (returnValue is AssetBundle)
                                    {
                                        AssetBundle abt = (AssetBundle)returnValue;
                                        returnValue = getMainAsset(abt);
                                        abt.Unload(false);
                                        StreamingAssetsObjects[pathc] = returnValue;
                                    }
                                }



                                // clear createAssetBundle
                                if (allName.Count > 1 && clearCreateAssetBundle)
                                {
                                    for (int i = 0; i < allName.Count; i++)
                                    {
                                        if (allName[i].Equals(pathc))
                                        {
                                            continue;
                                        }
                                        if (StreamingAssetsObjects.ContainsKey(allName[i]))
                                        {
                                            if (StreamingAssetsObjects[allName[i]] != null && StreamingAssetsObjects[allName[i]] is AssetBundle)
                                            {
                                                AssetBundle ab = (AssetBundle)StreamingAssetsObjects[allName[i]];
                                                ab.Unload(false);
                                                StreamingAssetsObjects.Remove(allName[i]);
                                            }
                                        }
                                    }
                                }
                            }
                            ins.close();
                            ins = null;
                        }
                    }
                    else
                    {
                        returnValue = (UnityEngine.Object)StreamingAssetsObjects[path1];
                    }

                }
                else
                {
                    // The bundle list was handled by the nested call, which left its result in
                    // obs[0]; with no slot the result is null.
                    returnValue = (obs != null && obs.Length > 0) ? obs[0] : null;
                }

            }
            else
            {
                returnValue = (UnityEngine.Object)StreamingAssetsObjects[namePath];
            }

            if (obs != null && obs.Length > 0)
            {
                obs[0] = returnValue;
            }

            if (createEndCallBack != null)
            {
                createEndCallBack(returnValue);
            }
            yield return 0;
        }


        /// <summary>
        /// 主动加入到_StreamingAssetsObjects
        /// </summary>
        public static void AddToStreamingAssetsObjects(string path, System.Object obj)
        {
            // Only the first object stored under a path is kept; a later call with the same path
            // changes nothing.
            if (!StreamingAssetsObjects.ContainsKey(path))
            {
                StreamingAssetsObjects.Add(path, obj);
            }

        }


        /// <summary>
        /// 主动删除_StreamingAssetsObjects集合中的项
        /// </summary>
        public static bool removeStreamingAssetsObjects(string path)
        {
            // Returns true when the path was present. A cached bundle is unloaded with false, so
            // objects already taken from it stay alive; a cached asset is simply dropped.
            if (StreamingAssetsObjects.ContainsKey(path))
            {
                if (StreamingAssetsObjects[path] != null && StreamingAssetsObjects[path] is AssetBundle)
                {
                    AssetBundle ab = (AssetBundle)StreamingAssetsObjects[path];
                    ab.Unload(false);
                }
                StreamingAssetsObjects.Remove(path);
                return true;
            }
            return false;
        }

        public static object Resources_Load(string path, string extendsName
           , System.Type systemTypeInstance, bool UnloadAssetBundle = false)
        {
            // Lookup order is the StreamingAssetsObjects cache under path plus extension, then
            // files under persistent data, then UnityEngine.Resources. Each later step runs only
            // when the earlier ones gave null, so an entry cached under the full name hides the
            // other sources.
            object returnValue = null;
            if (returnValue == null)
            {
                // A null extension makes path alone the key; otherwise "ui/main" with ".prefab" is
                // looked up as "ui/main.prefab".
                string key = extendsName == null ? path : path + extendsName;
                if (StreamingAssetsObjects.ContainsKey(key))
                {
                    returnValue = StreamingAssetsObjects[key];
                }
            }

            if (returnValue == null)
            {
                returnValue = LoadpersistentDataPathResourcesObject(path, extendsName, systemTypeInstance, UnloadAssetBundle);
            }
            if (returnValue == null)
            {
                // With no type given, the extension decides: .bytes loads a TextAsset, .prefab
                // loads a GameObject, and anything else loads whatever is at path.
                if (systemTypeInstance == null)
                {
                    UnityEngine.Object fromResources = null;

                    if (extendsName != null && extendsName.Equals(hzbytes))
                    {
                        fromResources = UnityEngine.Resources.Load<TextAsset>(path);
                    }
                    else if (extendsName != null && extendsName.Equals(hzprefab))
                    {
                        fromResources = UnityEngine.Resources.Load(path, typeof(GameObject)) as GameObject;
                    }
                    else
                    {
                        fromResources = UnityEngine.Resources.Load(path);
                    }

                    // A TextAsset is returned as its byte array rather than as the asset, so
                    // callers asking for .bytes receive byte[].
                    if (fromResources is TextAsset)
                    {
                        returnValue = ((TextAsset)fromResources).bytes;
                    }
                    else
                    {
                        returnValue = fromResources;
                    }
                }
                else
                {
                    // With an explicit type, Resources.Load is asked for that type and the
                    // extension is ignored.
                    UnityEngine.Object fromResources = UnityEngine.Resources.Load(path, systemTypeInstance);
                    returnValue = fromResources;
                }
            }

            return returnValue;
        }




        /// <summary>
        /// Three files are tried in the platform's YXResources folder under persistent data: the
        /// exact name, then a gzip list named name.unity3d.bytes, then name.unity3d. The first that
        /// exists is read as a bundle, or through the list as several bundles, and its objects come
        /// back through the AssetBundle_LoadAll hook. The result is null when no file exists or the
        /// hook is unassigned.
        /// </summary>
        public static object[] LoadpersistentDataPathResourcesObjects(string resourcesPath, string extendsName
            , System.Type systemTypeInstance, bool UnloadAssetBundle = false)
        {
            object[] returnValue = null;
            string absolutePersistentUnityResPathUnity3d = getAbsolutePersistentUnityResPath(resourcesPath + extendsName
            , 5, yxpublic.useTruePath);




            if (File.Exists(absolutePersistentUnityResPathUnity3d))
            {
                byte[] ct = InputStream.readFile(absolutePersistentUnityResPathUnity3d);

                AssetBundle assetBundle = null;
                // The hash of the absolute path keys YXAllAssetBundle, so loading the same file a
                // second time reuses the bundle already in memory.
                int hashCode = absolutePersistentUnityResPathUnity3d.GetHashCode();

                assetBundle = CreateFromMemoryImmediate(ct, hashCode, absolutePersistentUnityResPathUnity3d);
                if (AssetBundle_LoadAll != null)
                {
                    returnValue = AssetBundle_LoadAll(assetBundle, systemTypeInstance);
                }
                // An unload needs both the caller's request and dontUnload set to false; with the
                // default dontUnload of true, the bundle stays cached.
                if (UnloadAssetBundle && !yxpublic.dontUnload)
                {
                    assetBundle.Unload(false);

                    YXAllAssetBundle.Remove(hashCode);
                }
            }
            else
            {
                /// free apk
                string persistentUnityResPath = resourcesPath + extendsName + yxpublic.hzunity3d;
                absolutePersistentUnityResPathUnity3d = getAbsolutePersistentUnityResPath(persistentUnityResPath, 5, yxpublic.useTruePath);


                string absolutePersistentUnityResPathUnity3d_ = absolutePersistentUnityResPathUnity3d + ".bytes";

                if (File.Exists(absolutePersistentUnityResPathUnity3d_))
                {
                    byte[] ct = InputStream.readFile(absolutePersistentUnityResPathUnity3d_);
                    byte[] temp = GZIP.decode(ct);
                    InputStream ins2 = new InputStream(temp);
                    List<string> allName = new List<string>();
                    while (ins2.available() > 0)
                    {
                        string str = ins2.readUTF();
                        allName.Add(str);
                    }
                    ins2.close();



                    // Every listed bundle is loaded in order and kept in memory, but only the
                    // objects of the last one are returned, so the list has to end with the
                    // target.
                    for (int i = 0; i < allName.Count; i++)
                    {
                        string st = getAbsolutePersistentUnityResPath(allName[i], 5, yxpublic.useTruePath) + yxpublic.hzunity3d;
                        ins2 = new InputStream(st);
                        ct = ins2.getBytes();
                        AssetBundle assetBundle = null;
                        int hashCode = st.GetHashCode();

                        assetBundle = CreateFromMemoryImmediate(ct, hashCode, st);
                        if (i == allName.Count - 1 && AssetBundle_LoadAll != null)
                        {
                            returnValue = AssetBundle_LoadAll(assetBundle, systemTypeInstance);
                        }

                        ins2.close();
                    }


                    // On unload, every bundle in YXAllAssetBundle is released, including bundles
                    // from earlier unrelated loads, not only those in this list. The keys are
                    // collected first because a dictionary cannot be changed while it is being
                    // enumerated.
                    if (UnloadAssetBundle && !yxpublic.dontUnload)
                    {
                        List<int> remove = new List<int>();
                        foreach (int key in YXAllAssetBundle.Keys)
                        {
                            YXAllAssetBundle[key].Unload(false);
                            remove.Add(key);
                        }
                        for (int i = 0; i < remove.Count; i++)
                        {
                            YXAllAssetBundle.Remove(remove[i]);
                        }
                    }

                }
                else if (File.Exists(absolutePersistentUnityResPathUnity3d))
                {
                    byte[] ct = InputStream.readFile(absolutePersistentUnityResPathUnity3d);

                    AssetBundle assetBundle = null;
                    int hashCode = absolutePersistentUnityResPathUnity3d.GetHashCode();
                    assetBundle = CreateFromMemoryImmediate(ct, hashCode, absolutePersistentUnityResPathUnity3d);
                    if (AssetBundle_LoadAll != null)
                    {
                        returnValue = AssetBundle_LoadAll(assetBundle, systemTypeInstance);
                    }
                    if (UnloadAssetBundle && !yxpublic.dontUnload)
                    {
                        assetBundle.Unload(false);
                        YXAllAssetBundle.Remove(hashCode);
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the bundle cached under hashCode, or creates one from the bytes. Unity does not
        /// allow two copies of the same bundle to be loaded at once, so the cache also prevents a
        /// second create for the same file. A failed create logs the path, returns null and caches
        /// nothing, so a later call tries again.
        /// </summary>
        private static AssetBundle CreateFromMemoryImmediate(byte[] ct, int hashCode, string path)
        {

            AssetBundle assetBundle;
            if (!YXAllAssetBundle.ContainsKey(hashCode))
            {
                assetBundle = AssetBundle.CreateFromMemoryImmediate(ct);
                if (assetBundle == null)
                {
                    Log.p(path);
                }
                else
                {
                    YXAllAssetBundle.Add(hashCode, assetBundle);
                }
            }
            else
            {
                assetBundle = YXAllAssetBundle[hashCode] as AssetBundle;
            }
            return assetBundle;
        }

		/// <summary>
		/// persistentDataPath , StreamingAssets
		/// </summary>
		/// <param name="pathType">0, in persistentDataPath    1, in StreamingAssets</param>
		public static object LoadpersistentDataPathResourcesObject(string resourcesPath, string extendsName
            , System.Type systemTypeInstance, bool UnloadAssetBundle = false, int pathType = 0)
        {

            // pathType 0 looks in persistent data and 1 in StreamingAssets, but only for the exact
            // file; the list and .unity3d fallbacks below are built under persistent data whatever
            // pathType is. An exact file is returned as raw bytes for TextAsset or .bytes, or
            // decoded into a texture for Texture2D, .jpg or .png; other types give null, so the
            // caller falls back to its next source.
            object returnValue = null;
            string absolutePersistentUnityResPathUnity3d = getAbsolutePersistentUnityResPath(resourcesPath + extendsName
                    , 5, yxpublic.useTruePath, -1, pathType);

            if (File.Exists(absolutePersistentUnityResPathUnity3d))
            {
                if (systemTypeInstance == typeof(TextAsset) || extendsName.Equals(".bytes"))
                {
                    byte[] ct = InputStream.readFile(absolutePersistentUnityResPathUnity3d);
                    returnValue = ct;
                }
                else if (systemTypeInstance == typeof(Texture2D) || extendsName.Equals(".jpg") || extendsName.Equals(".png"))
                {
                    byte[] ct = InputStream.readFile(absolutePersistentUnityResPathUnity3d);
                    if (ct != null)
                    {
                        // The 1x1 size is only a starting value; LoadImage resizes the texture to
                        // the image's own dimensions.
                        Texture2D texture_ = new Texture2D(1, 1);
                        texture_.LoadImage(ct);
                        returnValue = texture_;
                    }
                }
            }
            else
            {
                /// free apk
                string persistentUnityResPath = resourcesPath + extendsName + yxpublic.hzunity3d;
                absolutePersistentUnityResPathUnity3d = getAbsolutePersistentUnityResPath(persistentUnityResPath
                    , 5, yxpublic.useTruePath, -1, 0);
                string absolutePersistentUnityResPathUnity3d_ = absolutePersistentUnityResPathUnity3d + ".bytes";

                if (File.Exists(absolutePersistentUnityResPathUnity3d_))
                {

                    byte[] ct = InputStream.readFile(absolutePersistentUnityResPathUnity3d_);
                    byte[] temp = GZIP.decode(ct);
                    InputStream ins2 = new InputStream(temp);
                    List<string> allName = new List<string>();


                    while (ins2.available() > 0)
                    {
                        string str = ins2.readUTF();
                        allName.Add(str);
                    }
                    ins2.close();
                    /// folder_1
                    for (int i = 0; i < allName.Count; i++)
                    {
                        // As in the plural loader, every listed bundle is loaded, and only the
                        // main asset of the last one is returned.
                        string st = getAbsolutePersistentUnityResPath(allName[i], 5, yxpublic.useTruePath) + yxpublic.hzunity3d;

                        ins2 = new InputStream(st);
                        ct = ins2.getBytes();
                        AssetBundle assetBundle = null;
                        int hashCode = st.GetHashCode();
                        assetBundle = CreateFromMemoryImmediate(ct, hashCode, st);

                        if (i == allName.Count - 1)
                        {
                            returnValue = getMainAsset(assetBundle);
                        }

                        ins2.close();
                    }


                    if (UnloadAssetBundle && !yxpublic.dontUnload)
                    {
                        List<int> remove = new List<int>();
                        foreach (int key in YXAllAssetBundle.Keys)
                        {
                            YXAllAssetBundle[key].Unload(false);
                            remove.Add(key);
                        }
                        for (int i = 0; i < remove.Count; i++)
                        {
                            YXAllAssetBundle.Remove(remove[i]);
                        }
                    }

                }
                else if (File.Exists(absolutePersistentUnityResPathUnity3d))
                {
                    byte[] ct = InputStream.readFile(absolutePersistentUnityResPathUnity3d);
                    AssetBundle assetBundle = null;
                    int hashCode = absolutePersistentUnityResPathUnity3d.GetHashCode();


                    assetBundle = CreateFromMemoryImmediate(ct, hashCode, absolutePersistentUnityResPathUnity3d);

                    returnValue = getMainAsset(assetBundle);

                    if (UnloadAssetBundle && !yxpublic.dontUnload)
                    {
                        assetBundle.Unload(false);
                        YXAllAssetBundle.Remove(hashCode);
                    }
                }
            }
            return returnValue;
        }



        /// <summary>
        /// Bundles loaded from persistent data, keyed by the hash of their absolute path.
        /// CreateFromMemoryImmediate fills it; UnloadAsset and the unload branches of the loaders
        /// empty it.
        /// </summary>
        private static Dictionary<int, AssetBundle> YXAllAssetBundle = new Dictionary<int, AssetBundle>();

        /// <summary>
        /// unloadAllLoadedObjects is passed to each bundle's Unload, and true also destroys objects
        /// already taken from the bundles. The cache is cleared afterwards.
        /// </summary>
        public static void UnloadAsset(bool unloadAllLoadedObjects = false)
        {
            foreach (int key in YXAllAssetBundle.Keys)
            {
                if (YXAllAssetBundle[key] != null)
                {
                    YXAllAssetBundle[key].Unload(unloadAllLoadedObjects);
                }
            }
            YXAllAssetBundle.Clear();
        }




        /// <summary>
        /// Cache for StreamingAssets loads and for manually added entries, keyed by the caller's
        /// plain name. A value is either an AssetBundle kept for list loading or an asset already
        /// taken from a bundle, so code that reads it tests with is AssetBundle.
        /// </summary>
        public static Dictionary<string, object> StreamingAssetsObjects = new Dictionary<string, object>();

        /// <summary>
        /// Only entries that are bundles are unloaded; plain assets are simply dropped when the
        /// dictionary is cleared.
        /// </summary>
        public static void UnloadAllStreamingAssetsObjects(bool unloadAllLoadedObjects = false)
        {
            if (StreamingAssetsObjects != null)
            {
                foreach (string key in StreamingAssetsObjects.Keys)
                {
                    if (StreamingAssetsObjects[key] != null && StreamingAssetsObjects[key] is AssetBundle)
                    {
                        AssetBundle ab = (AssetBundle)StreamingAssetsObjects[key];
                        ab.Unload(unloadAllLoadedObjects);
                    }
                }
                StreamingAssetsObjects.Clear();
            }
        }

        /// <summary>
        /// On PC platforms, StreamingAssets/ in the name is swapped for Resources/, e.g.
        /// "StreamingAssets/ui/a.png" gives "Resources/ui/a.png"; on other platforms the name is
        /// returned unchanged.
        /// </summary>
        public static string StreamingAssetsToResources(string resFileName)
        {
            if (isPcPlatform())
            {
                resFileName = replace(resFileName, StreamingAssets, Resources, false);
            }
            return resFileName;

        }

        /// <summary>
        /// True only for the Windows and macOS editors.
        /// </summary>
        public static bool isUnityEditor()
        {
            RuntimePlatform go = getPlatformIndex();
            if (go == RuntimePlatform.WindowsEditor || go == RuntimePlatform.OSXEditor)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The Windows editor, the Windows player and the macOS editor count as PC, while a macOS
        /// player does not; isPC below tests the same three platforms.
        /// </summary>
        public static bool isPcPlatform()
        {
            RuntimePlatform go = getPlatformIndex();
            if (go == RuntimePlatform.WindowsEditor || go == RuntimePlatform.WindowsPlayer || go == RuntimePlatform.OSXEditor)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// With firstCheckPersistentDataPath set, the absolute platform path under persistent data
        /// is returned when that file exists; otherwise the name comes back unchanged.
        /// </summary>
        public static string getResourcesFolder(string resFileName, bool firstCheckPersistentDataPath = false)
        {
            if (firstCheckPersistentDataPath)
            {
                string newPath = getAbsolutePersistentUnityResPath(resFileName, 1, useTruePath);
                if (File.Exists(newPath))
                {
                    return newPath;
                }
            }
            return resFileName;
        }


        /// <summary>
        /// Unless the true folder is asked for, the string goes through getResourcesFolder with
        /// false, which returns its input, so both branches give "Resources/MyTextures/".
        /// </summary>
        public static string resImages(bool trueFolderAddress = false)
        {
            string resImages = "Resources/MyTextures/";
            if (!trueFolderAddress)
            {
                resImages = getResourcesFolder(resImages, false);
            }
            return resImages;
        }


        /// <summary>
        /// Resets both depth counters so that the next getZ and getUnity2dZ calls start again from
        /// 0.
        /// </summary>
        public static void initZ()
        {
            YXLAYER_START = 0.0f;
            YXLAYER_START_UNITY2D = 0;
        }

        /// <summary>
        /// Returns the current depth and then moves the counter by YXLAYER_ADD toward negative
        /// values, so three calls after initZ give 0, -0.00001 and -0.00002.
        /// </summary>
        public static float getZ()
        {
            float temp = YXLAYER_START;
            YXLAYER_START -= YXLAYER_ADD;
            return temp;
        }

        /// <summary>
        /// After initZ this returns 0, 1, 2, ..., one higher on each call.
        /// </summary>
        public static int getUnity2dZ()
        {
            int temp = YXLAYER_START_UNITY2D;
            YXLAYER_START_UNITY2D += 1;
            return temp;
        }


        /// <summary>
        /// Every platform check in this class reads the platform through this method.
        /// </summary>
        public static RuntimePlatform getPlatformIndex()
        {
            return Application.platform;
        }

        public static bool isPC()
        {
            RuntimePlatform go = getPlatformIndex();
            if (go == RuntimePlatform.WindowsEditor || go == RuntimePlatform.WindowsPlayer || go == RuntimePlatform.OSXEditor)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// An explicit index picks from buildFolders directly and must be 0, 1 or 2. Otherwise
        /// iPhone gives "ios", Android gives "android", and every other platform, Windows included,
        /// gives "default".
        /// </summary>
        public static string getPlathFormPath(int plantFormIndex = -1)
        {
            if (plantFormIndex != -1)
            {
                return buildFolders[plantFormIndex];
            }

            RuntimePlatform go = getPlatformIndex();
            if (go == RuntimePlatform.IPhonePlayer)
            {
                return buildFolders[2];
            }
            else if (go == RuntimePlatform.Android)
            {
                return buildFolders[1];
            }
            else if (go == RuntimePlatform.WindowsEditor || go == RuntimePlatform.WindowsPlayer)
            {
                return buildFolders[0];
            }
            return buildFolders[0];
        }

        /// <summary>
        /// Inserts the platform folder between the folder part and the file name, e.g.
        /// "ui/main.unity3d" on Android gives "ui/android/main.unity3d". Platforms other than
        /// iPhone, Android and Windows get no folder name inserted.
        /// </summary>
        public static string getUnity3dPlatFormPath(string fileName)
        {
            string folders = getFilePath(fileName);
            string fileNames = getFileName(fileName);

            RuntimePlatform go = getPlatformIndex();
            if (go == RuntimePlatform.IPhonePlayer)
            {
                folders = folders + buildFolders[2];
            }
            else if (go == RuntimePlatform.Android)
            {
                folders = folders + buildFolders[1];
            }
            else if (go == RuntimePlatform.WindowsEditor || go == RuntimePlatform.WindowsPlayer)
            {
                folders = folders + buildFolders[0];
            }
            return folders + "/" + fileNames;
        }


        public static string getPath(string fileName, bool addFileHead = true)
        {
            if (fileName.StartsWith(StreamingAssets))
            {
                return getPath(fileName, 1, addFileHead);
            }
            else if (fileName.StartsWith(Resources))
            {
                return getPath(fileName, 2, addFileHead);
            }
            else if (fileName.StartsWith(persistentDataPath))
            {
                return getPath(fileName, 3, addFileHead);
            }
            else if (fileName.StartsWith("http://"))
            {
                return getPath(fileName, 4, addFileHead);
            }
            return getPath(fileName, 0, addFileHead);
        }


        /// <summary>
        /// Reads the file from the platform folder under persistent data and starts an asynchronous
        /// bundle create from its bytes; the result is null when the read gives null.
        /// </summary>
        public static AssetBundleCreateRequest getAssetBundleCreateRequest(string PersistentUnityResPathUnity3dFileName)
        {
            byte[] ct = InputStream.readFile(getAbsolutePersistentUnityResPath(PersistentUnityResPathUnity3dFileName, 1, useTruePath));
            if (ct != null)
            {
                AssetBundleCreateRequest request = AssetBundle.CreateFromMemory(ct);
                return request;
            }
            return null;
        }


        /// <summary>
        ///  unity3d文件的路径  persistentDataPath/unityRes/...unity3d
        /// </summary>
        /// <param name="type"> 0 = unityScript
        ///                     1 = unity Resources
        ///                     2 = images中的文件
        ///                     3 = local myBytes中的文件
        ///                     4 = prefab中的文件
        ///                     5 = YXResources中的文件
        ///</param>
        public static string getAbsolutePersistentUnityResPath(string fileName, int type, bool truePath = false, int plantFormIndex = -1, int pathType = 0)
        {

            // In the editor, both cached application paths are refreshed on every call; on devices
            // they are used as already stored.
            if (yxpublic.isUnityEditor())
            {
                Application_dataPath = Application.dataPath;
                Application_persistentDataPath = Application.persistentDataPath;
            }
            string folders = string.Empty;

            // type chooses the subfolder under unityRes; a value outside 0 to 5 leaves it empty,
            // so only the root is put in front of the name.
            switch (type)
            {
                case 0:
                    folders = "/unityRes/unityScript/";
                    break;
                case 1:
                    folders = "/unityRes/" + yxpublic.getPlathFormPath(plantFormIndex) + "/";
                    break;
                case 2:
                    folders = "/unityRes/" + yxpublic.getPlathFormPath(plantFormIndex) + "/YXResources/MyTextures/";
                    break;
                case 3:
                    folders = "/unityRes/" + yxpublic.getPlathFormPath(plantFormIndex) + "/YXResources/MyBytes/";
                    break;
                case 4:
                    folders = "/unityRes/" + yxpublic.getPlathFormPath(plantFormIndex) + "/YXResources/prefab/";
                    break;
                case 5:
                    folders = "/unityRes/" + yxpublic.getPlathFormPath(plantFormIndex) + "/YXResources/";
                    break;
            }

            // pathType 0 roots the folder in persistent data, except in the editor without
            // truePath, where it goes under <dataPath>/persistentDataPath. pathType 1 goes through
            // getPath for StreamingAssets, and any other value leaves the folder relative. For
            // example, type 1 with "ui/main.unity3d" and pathType 0 on an Android device gives
            // "<persistentDataPath>/unityRes/android/ui/main.unity3d".
            if (pathType == 0)
            {
                bool falg = false;
                if (!truePath && yxpublic.isUnityEditor())
                {
                    folders = Application_dataPath + "/persistentDataPath" + folders;
                    falg = true;
                }
                if (!falg)
                {
                    folders = Application_persistentDataPath + folders;
                }
            }
            else if (pathType == 1)
            {
                folders = getPath(StreamingAssets + folders);		// storageAssets中的文件
            }



            // A leading Resources/ in the name is rewritten to YXResources/, and the
            // persistentDataPath/ marker is removed before the name is joined to the folder.
            if (fileName.StartsWith(yxpublic.Resources))
            {
                fileName = MathC.replace(fileName, yxpublic.Resources, "YXResources/", false);
            }

            fileName = folders + MathC.replace(fileName, yxpublic.persistentDataPath, string.Empty, false);

            return fileName;
        }



        public static string getPath(string fileName, int FolderType, bool addFileHead = true, int useWWW = 0)
        {

            string newPath = string.Empty;

            switch (FolderType)
            {
                case 0:
                    newPath = Application_dataPath + "/" + fileName;
                    break;
                case 1:
                    fileName = fileName.Substring(yxpublic.StreamingAssets.Length);
                    string fileHead = string.Empty;
                    if (addFileHead)
                    {
                        fileHead = "file://";
                    }
                    RuntimePlatform go = getPlatformIndex();
                    if (go == RuntimePlatform.IPhonePlayer)
                    {
                        newPath = fileHead + Application_dataPath + "/Raw/" + fileName;
                    }
                    else if (go == RuntimePlatform.Android)
                    {
                        newPath = "jar:" + fileHead + Application_dataPath + "!/assets/" + fileName;
                    }
                    else if (isPcPlatform())
                    {
                        if (useWWW != 0)
                        {
                            newPath = (fileHead + Application_dataPath + "/StreamingAssets/" + fileName);
                        }
                        else
                        {
                            newPath = (Application_dataPath + "/StreamingAssets/" + fileName);
                        }
                    }
                    else
                    {
                        newPath = string.Empty;
                    }
                    break;
                case 2:
                    // Resources names lose their Resources/ prefix, leaving the path relative to
                    // the Resources folder that Resources.Load expects, e.g.
                    // "Resources/prefab/hero" gives "prefab/hero".
                    newPath = fileName.Substring(yxpublic.Resources.Length);
                    break;
                case 3:
                    // With onlyPersistentDataPathRoot set, "persistentDataPath/save.dat" becomes
                    // "<persistentDataPath>/save.dat"; without it the marker stays as a subfolder,
                    // giving "<persistentDataPath>/persistentDataPath/save.dat".
                    if (onlyPersistentDataPathRoot)
                    {
                        newPath = Application_persistentDataPath + "/" + MathC.replace(fileName, yxpublic.persistentDataPath, string.Empty, false);
                    }
                    else
                    {
                        newPath = Application_persistentDataPath + "/" + fileName;
                    }
                    break;
                // URL names and type-5 names pass through unchanged; any other type number gives
                // an empty string.
                case 4:
                    newPath = fileName;
                    break;
                case 5:
                    newPath = fileName;
                    break;
            }
            return newPath;
        }

        /// <summary>
        /// Null gives null; otherwise a new array of the same length is filled through Array.Copy.
        /// </summary>
        public static byte[] sbyteToByte(sbyte[] myByte)
        {
            if (myByte == null)
            {
                return null;
            }
            byte[] temp = new byte[myByte.Length];
            Array.Copy(myByte, 0, temp, 0, myByte.Length);

            return temp;
        }

        public static sbyte[] byteToSbyte(byte[] myByte)
        {
            if (myByte == null)
            {
                return null;
            }
            sbyte[] temp = new sbyte[myByte.Length];
            Array.Copy(myByte, 0, temp, 0, myByte.Length);
            return temp;
        }
        // 将ACSII码转换为字符串
        public static string int8ToCharS(byte[] temp, int len)
        {
            // Null input or a zero length gives null, not an empty string; len must not exceed
            // temp.Length.
            if (temp == null || len == 0)
            {
                return null;
            }

            string str = string.Empty;
            // The loop runs over the first len bytes. Each byte is added as a character, so
            // {65, 66} gives "AB".
            for (int i = 0; i < len; i++)
            {
                str += (char)temp[i];
            }
            return str;
        }


        /* Table of CRCs of all 8-bit messages. */
        public static int[] crc_table;

        /// <summary>
        /// Fills the 256-entry table. Each entry starts as its index and is shifted right eight
        /// times, XORed with the constant whenever the bit shifted out is 1. The unchecked block
        /// lets the uint and int casts wrap, so entries with the top bit set are stored as negative
        /// ints with the same bits.
        /// </summary>
        public static void make_crc_table()
        {
            crc_table = new int[256];

            unchecked
            {
                long c;
                for (int n = 0; n < 256; n++)
                {
                    c = (uint)n;
                    for (int a = 0; a < 8; a++)
                    {
                        if ((c & 1) == 1)
                        {
                            c = (uint)0xedb88320 ^ (c >> 1);
                        }
                        else
                        {
                            c = c >> 1;
                        }
                    }
                    crc_table[n] = (int)c;
                }
            }
        }

        /// <summary>
        /// Runs the table-driven CRC over buf[off] to buf[off + len - 1], starting from all ones,
        /// and builds the table on first use. For each byte, the low eight bits of the register XOR
        /// the byte to pick a table entry, which is XORed with the register shifted right by eight.
        /// The raw register is returned, and crcCheckSum applies the final inversion.
        /// </summary>
        public static int update_crc(byte[] buf, int off, int len)
        {
            unchecked
            {
                uint c = (uint)4294967295L;// 0xffffffffL;

                if (crc_table == null)
                    make_crc_table();
                for (int n = off; n < len + off; n++)
                    c = (uint)(crc_table[(c ^ buf[n]) & 0xFF] ^ (c >> 8));

                return (int)c;
            }
        }


        /// <summary>
        /// XORs the register with all ones to give the finished checksum; over an empty range the
        /// register stays all ones, so the result is 0.
        /// </summary>
        public static int crcCheckSum(byte[] buf, int off, int len)
        {
            return (int)(update_crc(buf, off, len) ^ (long)4294967295);
        }

        public static int getFree()
        {
            return 9999999;
        }

        public static long getFreeMemory()
        {
            return 999999;
        }

        public static bool canCreateObj(int type)
        {
            return true;
        }

        public static string getVersion()
        {
            return "V1.0";
        }

        /// <summary>
        /// Reverses the four bytes, so 0xAARRGGBB becomes 0xBBGGRRAA. Each byte is isolated by
        /// shifting it to the top and back down; the arithmetic shift may fill with ones, but the
        /// cast to byte keeps only the low eight bits. For example, 0x80112233 gives 0x33221180.
        /// </summary>
        public static int javaRgbToBrewRgb(int jrgb)
        {
            byte a = (byte)(jrgb >> 24);
            byte r = (byte)((jrgb << 8) >> 24);
            byte g = (byte)((jrgb << 16) >> 24);
            byte b = (byte)((jrgb << 24) >> 24);
            jrgb = (b << 24) | (g << 16) | (r << 8) | a;

            return jrgb;
        }

        /// <summary>
        /// Reverses the byte order again: 0xBBGGRRAA becomes 0xAARRGGBB, so alpha ends in the high
        /// byte.
        /// </summary>
        public static int brewRgbToJavaRgb(int bgra)
        {
            byte b = (byte)(bgra >> 24);
            byte g = (byte)((bgra << 8) >> 24);
            byte r = (byte)((bgra << 16) >> 24);
            byte a = (byte)((bgra << 24) >> 24);
            bgra = (a << 24) | (r << 16) | (g << 8) | b;
            return bgra;
        }


        /// <summary>
        /// Reads the low 16 bits as 5-6-5 fields and puts each field back where it came from, so
        /// the result equals the low 16 bits of the input; e.g. 0x1234F800 gives 0xF800.
        /// </summary>
        public static int brewRgbToIDIBColor(int bgra)
        {
            byte r = (byte)(bgra & 0x1F);
            byte g = (byte)((bgra >> 5) & 0x3F);
            byte b = (byte)((bgra >> 11) & 0x1F);
            bgra = (b << 11) + (g << 5) + r;
            return bgra;
        }


        /// <summary>
        /// Returns everything before the file name, trailing separator included: "ui/main.unity3d"
        /// gives "ui/" and a bare name gives "". A null input throws here, because getFileName
        /// returns null and its Length is then read.
        /// </summary>
        public static string getFilePath(string fileName)
        {

            string filename = getFileName(fileName);
            filename = fileName.Substring(0, fileName.Length - filename.Length);
            return filename;
        }

        /// <summary>
        /// Takes the text after whichever of / or \ comes last; with neither, the whole string is
        /// returned, and null gives null.
        /// </summary>
        public static string getFileName(string filePath)
        {
            if (filePath == null)
            {
                return null;
            }
            int unixSep = filePath.LastIndexOf("/");
            int winSep = filePath.LastIndexOf("\\");
            unixSep = Math.Max(unixSep, winSep);
            string filename = null;
            if (unixSep == -1)
            {
                filename = filePath.Substring(unixSep + 1, filePath.Length - (unixSep + 1));
            }
            else
            {
                filename = filePath.Substring(unixSep + 1, filePath.Length - (unixSep + 1));
            }
            return filename;
        }


        /// <summary>
        /// Null is ignored and AudioClips are never destroyed here. DestroyImmediate passes true
        /// for allowDestroyingAssets, so it can remove asset objects too; a nonzero waitTime delays
        /// a normal Destroy by that many seconds.
        /// </summary>
        public static void Destroy(UnityEngine.Object sp, bool DestroyImmediate = false, float waitTime = 0)
        {
            if (sp == null)
            {
                return;
            }

            if (sp is AudioClip)
            {
                return;
            }

            if (DestroyImmediate)
            {
                UnityEngine.Object.DestroyImmediate(sp, true);
            }
            else if (waitTime != 0)
            {
                UnityEngine.Object.Destroy(sp, waitTime);
            }
            else
            {
                UnityEngine.Object.Destroy(sp);
            }
        }



        /// <summary>
        /// Loads "prefab" + prefabName with the .prefab extension, so prefabName needs its own
        /// leading separator: "/hero" looks up "prefab/hero". The result is null when nothing is
        /// found; otherwise the instance gets the requested active state and name.
        /// </summary>
        public static GameObject loadPrefabObject(string prefabName, bool active = true, string objectName = null)
        {

            UnityEngine.Object ob = (UnityEngine.Object)Resources_Load(yxpublic.str_prefab + prefabName, yxpublic.hzprefab, false);
            if (ob == null)
            {
                return null;
            }
            GameObject gameObject = (GameObject)yxpublic.Instantiate(ob);
            gameObject.SetActive(active);
            gameObject.name = objectName;
            return gameObject;
        }

        /// <summary>
        /// Replaces the first occurrence of src; with all set, the single replacement repeats until
        /// no occurrence is left. Any null argument returns str unchanged. For example, ("a/b/a",
        /// "a", "x", false) gives "x/b/a".
        /// </summary>
        private static string replace(string str, string src, string des, bool all)
        {
            if (str == null || src == null || des == null)
            {
                return str;
            }
            if (all == true)
            {
                while (str.IndexOf(src) != -1)
                {
                    str = replace(str, src, des, false);
                }
                return str;
            }
            int index = 0;
            if ((index = str.IndexOf(src)) == -1)
            {
                return str;
            }
            StringBuilder buf = new StringBuilder(str.Substring(0, index));
            buf.Append(des);
            buf.Append(str.Substring(index + src.Length, str.Length - (index + src.Length)));
            return buf.ToString();
        }

        /// <summary>
        /// pwidth
        /// </summary>
        public static void initpwidth(bool trueScreen = false)
        {
            // The derived sizes are recomputed only when the source width changes, for instance
            // when calls switch between trueScreen true and false. With the default 1136, integer
            // division gives 568, 378 and 284.
            int pwidths = trueScreen ? Screen.width : alignWidth;
            if (apwidth != pwidths)
            {
                apwidth = pwidths;
                apwidth2 = apwidth / 2;
                apwidth3 = apwidth / 3;
                apwidth4 = apwidth / 4;
            }
        }
        /// <summary>
        /// pheight
        /// </summary>
        public static void initpHeight(bool trueScreen = false)
        {
            // Same caching for heights; the default 640 gives 320, 213 and 160.
            int pheights = trueScreen ? Screen.height : alignHeight;
            if (apheight != pheights)
            {
                apheight = pheights;
                apheight2 = apheight / 2;
                apheight3 = apheight / 3;
                apheight4 = apheight / 4;
            }
        }

        /// <summary>
        /// Each getter refreshes the cache first, so the value follows whichever of the screen or
        /// aligned size that call asks for.
        /// </summary>
        public static int pwidth(bool trueScreen = false)
        {
            initpwidth(trueScreen);
            return apwidth;
        }

        public static int pheight(bool trueScreen = false)
        {
            initpHeight(trueScreen);
            return apheight;
        }


        public static int pwidth2(bool trueScreen = false)
        {
            initpwidth(trueScreen);
            return apwidth2;
        }


        public static int pheight2(bool trueScreen = false)
        {
            initpHeight(trueScreen);
            return apheight2;
        }

        public static int pwidth3(bool trueScreen = false)
        {
            initpwidth(trueScreen);
            return apwidth3;
        }

        public static int pheight3(bool trueScreen = false)
        {
            initpHeight(trueScreen);
            return apheight3;
        }


        public static int pwidth4(bool trueScreen = false)
        {
            initpwidth(trueScreen);
            return apwidth4;
        }

        public static int pheight4(bool trueScreen = false)
        {
            initpHeight(trueScreen);
            return apheight4;
        }

        public static void setScreenOrientation(bool hx)
        {
            // True gives LandscapeLeft, false gives Portrait.
            Screen.orientation = hx ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
        }

        public static Vector2 getDeviceRate()
        {
            // Five parallel arrays are fetched from mvs.getYXVar, and every one must have at least
            // as many entries as the first. The first enabled entry that matches the current
            // screen size gives the scale: its width over its paired width and its height over its
            // paired height, e.g. 1280 over 1136 is about 1.127. With no match, the result stays
            // (1, 1).
            Vector2 vt2 = Vector2.one;
            int[] ws = (int[])mvs.getYXVar(139, true);
            int[] hs = (int[])mvs.getYXVar(140, true);
            int[] wss = (int[])mvs.getYXVar(141, true);
            int[] hss = (int[])mvs.getYXVar(142, true);
            bool[] flags = (bool[])mvs.getYXVar(143, true);
            for (int i = 0; i < ws.Length; i++)
            {
                if (Screen.width == ws[i] && Screen.height == hs[i] && flags[i])
                {
                    vt2.x = (float)ws[i] / (float)wss[i];
                    vt2.y = (float)hs[i] / (float)hss[i];
                    break;
                }
            }
            return vt2;
        }

        public static string testWifiName()
        {
            // Three names, each followed by a newline; the first two are names that isTestWifiName
            // accepts.
            string str = "本机测试" + "\n" + "连接手机" + "\n" + "DDZ_105L" + "\n";
            return str;
        }

        public static bool isTestWifiName(string name)
        {
            // Exact, case-sensitive matches against three fixed names; a null name throws on
            // Equals.
            if (name.Equals("扫描服务器"))
            {
                return true;
            }
            if (name.Equals("本机测试"))
            {
                return true;
            }
            if (name.Equals("连接手机"))
            {
                return true;
            }
            return false;
        }

        public static void getWifiPassWord(string wifiName, ref string passWord)
        {
        }
    }
}
