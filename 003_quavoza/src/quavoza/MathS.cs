/*
 * Static helpers for a Unity scene. They move screen or world poses from one reference frame to
 * another, read raw bytes from files, Resources or a packed res.bar archive, handle small text
 * files and folders, spawn prefabs, primitives and asset bundles, scale particle effects, and
 * resolve types by name. The pose routines convert GUI points to world space through the camera
 * from YXCanvas.canvas.getCamera and back again. The frame-change overloads all end in one method
 * that reuses two hidden GameObjects held in static fields. The byte readers build on each other:
 * readFile opens a stream through getStream, which calls isExists first, then drains it with
 * readInputStream, while isInResPackage and getFileFromResPackage walk the same archive index.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
namespace quavoza
{
    public class MathS : MonoBehaviour
    {
        /// <summary>
        /// Scratch objects shared by every frame-change call. They are created on first use and
        /// stay in the scene afterwards, and goodsObject is left parented under centerObject
        /// between calls.
        /// </summary>
        private static GameObject goodsObject;
        private static GameObject centerObject;

        /** 将屏幕坐标变换为世界原点为屏幕向量的点 相对中心点*/

        public static void transformPoint(bool is2dCamera, ref List<Vector3> screenPointer,
            Vector3 screenCenterPointer, Vector3 direction, float angle)
        {
            // Each GUI point is taken into world space, multiplied by a matrix and taken back to
            // GUI space, then written into the list in place. The matrix's translation is the
            // centre's world position and its rotation is angle degrees about direction.
            // MultiplyPoint3x4 computes R·p + T, so a point is rotated about the world origin and
            // then offset by the centre. For example, world point (1,0,0) with angle 90 about
            // (0,0,1) and the centre at world (5,5,0) lands at (5,6,0).
            Camera cm = YXCanvas.canvas.getCamera(is2dCamera, 0);
            Quaternion q = Quaternion.AngleAxis(angle, direction);
            Matrix4x4 m = Matrix4x4.identity;
            screenCenterPointer = YXMeshArray.GUIToWorldPoint(cm, screenCenterPointer, true);
            m.SetTRS(screenCenterPointer, q, Vector3.one);
            for (int i = 0; i < screenPointer.Count; i++)
            {
                Vector3 vtmp = screenPointer[i];
                vtmp = YXMeshArray.GUIToWorldPoint(cm, vtmp, true);
                vtmp = m.MultiplyPoint3x4(vtmp);
                vtmp = YXMeshArray.WorldToGUIPoint(cm, vtmp, true);
                screenPointer[i] = vtmp;
            }
        }

        /// <summary>
        /// Same transform for a flat array read as interleaved x,y pairs, so its length must be
        /// even; only x and y are written back.
        /// </summary>
        public static void transformPoint(bool is2dCamera, ref float[] screenPointer,
            Vector3 screenCenterPointer, Vector3 direction, float angle)
        {
            Camera cm = YXCanvas.canvas.getCamera(is2dCamera, 0);
            Quaternion q = Quaternion.AngleAxis(angle, direction);
            Matrix4x4 m = Matrix4x4.identity;
            screenCenterPointer = YXMeshArray.GUIToWorldPoint(cm, screenCenterPointer, true);
            m.SetTRS(screenCenterPointer, q, Vector3.one);
            Vector3 vtmp = Vector3.zero;
            for (int i = 0; i < screenPointer.Length; i += 2)
            {
                vtmp.x = screenPointer[i];
                vtmp.y = screenPointer[i + 1];
                vtmp = YXMeshArray.GUIToWorldPoint(cm, vtmp, true);
                vtmp = m.MultiplyPoint3x4(vtmp);
                vtmp = YXMeshArray.WorldToGUIPoint(cm, vtmp, true);
                screenPointer[i] = vtmp.x;
                screenPointer[i + 1] = vtmp.y;
            }
        }

        /**
		 * 设置指定物品的位置,以屏幕为中心
		 * 
		 * gPos：指定物品的位置
		 * gRotion：指定物品的旋转角度
		 * 
		 * centerPos:转换需要基于的中心内容的位置
		 * centerRotion:转换需要基于的中心物品的旋转角度
		 */

        public static void TransformPos(ref Vector2 gPos, ref Vector3 gRotion,
                Vector2 centerPos, Vector3 centerRotion)
        {
            // The object and both centres are flagged as screen positions so the core overload
            // converts them through the camera, and both centres keep scale one so the object is
            // not scaled.
            goAttribute goodsAt = default(goAttribute);// 指定物品的值
            goodsAt.isScreenPos = true;
            goodsAt.goPos = gPos;
            goodsAt.goRotion = gRotion;
            goodsAt.goLocalScale = Vector3.one;

            goAttribute oldCenterAt = default(goAttribute);// 开始时的坐标系统
            oldCenterAt.isScreenPos = true;
            // Both centres sit at the screen's centre, so only the change in rotation moves the
            // object.
            oldCenterAt.goPos = new Vector2(yxpublic.pwidth2(false), yxpublic.pheight2(false));
            oldCenterAt.goRotion = Vector3.zero;
            oldCenterAt.goLocalScale = Vector3.one;

            goAttribute curCenterAt = default(goAttribute);// 结束时的坐标系统
            curCenterAt.isScreenPos = true;
            curCenterAt.goPos = new Vector2(yxpublic.pwidth2(false), yxpublic.pheight2(false));
            curCenterAt.goRotion = centerRotion;
            curCenterAt.goLocalScale = Vector3.one;

            // The output is the object as seen after rotating the frame by centreRotion about that
            // fixed centre; its input rotation is carried along with it.
            goAttribute ret = TransformPos(true, goodsAt, oldCenterAt, curCenterAt);
            gPos = ret.goPos;
            gRotion = ret.goRotion;
            //处理结束，gPos，gRotion为等效输出
        }

        /// <summary>
        /// Applies the single-item overload to each entry with the same two centre states and
        /// returns the results in the same order; a null or empty input gives null rather than an
        /// empty list.
        /// </summary>
        public static List<goAttribute> TransformPos(bool is2dCamera, List<goAttribute> goodsFirstAttribute,
          goAttribute centerFirstAttribute, goAttribute centerCurrentAttribute)
        {
            if (goodsFirstAttribute == null || goodsFirstAttribute.Count < 1)
            {
                return null;
            }
            List<goAttribute> ret = new List<goAttribute>();
            for (int i = 0; i < goodsFirstAttribute.Count; i++)
            {
                goAttribute goodsattrib = TransformPos(is2dCamera, goodsFirstAttribute[i],
                    centerFirstAttribute, centerCurrentAttribute);
                ret.Add(goodsattrib);
            }
            return ret;
        }

        /// <summary>
        /// Uses the scene graph to do the frame change. The goods object is placed at its first
        /// pose and parented to the centre, which sits at the centre's first pose. The centre is
        /// then moved to its current pose so the child follows, and the child's new world pose is
        /// the result. Example: centre first at the origin with no rotation, goods at world (1,0,0)
        /// with rotation (0,0,0), and centre current rotation (0,0,90) gives goods at (0,1,0) with
        /// rotation (0,0,90).
        /// </summary>
        public static goAttribute TransformPos(bool is2dCamera, goAttribute goodsFirstAttribute,
            goAttribute centerFirstAttribute, goAttribute centerCurrentAttribute)
        {
            Camera cm = YXCanvas.canvas.getCamera(is2dCamera, 0);
            Quaternion tmpq = Quaternion.identity;

            // Unity's null check is also true for destroyed objects, so a helper removed from the
            // scene is rebuilt here.
            if (goodsObject == null)
            {
                goodsObject = new GameObject();
                goodsObject.transform.name = "goodsObject";
            }
            if (centerObject == null)
            {
                centerObject = new GameObject();
                centerObject.transform.name = "centerObject";
            }

            // Non-screen positions are used as world coordinates directly; screen ones go through
            // the camera.
            goodsObject.transform.position = goodsFirstAttribute.isScreenPos ?
                YXMeshArray.GUIToWorldPoint(cm, goodsFirstAttribute.goPos, true) : goodsFirstAttribute.goPos;
            tmpq.eulerAngles = goodsFirstAttribute.goRotion;
            goodsObject.transform.rotation = tmpq;
            goodsObject.transform.localScale = goodsFirstAttribute.goLocalScale;

            // Detaching first matters because after a previous call goodsObject is still a child
            // of centerObject. Moving the centre below would otherwise drag it away from the pose
            // just set.
            goodsObject.transform.parent = null;//脱离

            centerObject.transform.position = centerFirstAttribute.isScreenPos ?
                YXMeshArray.GUIToWorldPoint(cm, centerFirstAttribute.goPos, true) : centerFirstAttribute.goPos;
            tmpq.eulerAngles = centerFirstAttribute.goRotion;
            centerObject.transform.rotation = tmpq;
            centerObject.transform.localScale = centerFirstAttribute.goLocalScale;

            // Setting transform.parent keeps the child's world pose, so its local pose now records
            // where it sits relative to the centre's first state.
            goodsObject.transform.parent = centerObject.transform;//重新父子关联							

            // Moving the centre only after parenting is what carries the goods object along; if
            // these blocks were swapped, it would stay at its first pose.
            centerObject.transform.position = centerCurrentAttribute.isScreenPos ?
                YXMeshArray.GUIToWorldPoint(cm, centerCurrentAttribute.goPos, true) : centerCurrentAttribute.goPos;
            tmpq.eulerAngles = centerCurrentAttribute.goRotion;
            centerObject.transform.rotation = tmpq;
            centerObject.transform.localScale = centerCurrentAttribute.goLocalScale;

            //处理结束，
            goAttribute ret;
            ret.isScreenPos = goodsFirstAttribute.isScreenPos;
            // The output uses the same space as the goods input: GUI coordinates when it came in
            // as a screen position, world coordinates otherwise.
            ret.goPos = ret.isScreenPos ?
                 YXMeshArray.WorldToGUIPoint(cm, goodsObject.transform.position, true) : goodsObject.transform.position;
            ret.goRotion = goodsObject.transform.rotation.eulerAngles;
            // This is the local scale under centerObject, not the world scale.
            ret.goLocalScale = goodsObject.transform.localScale;
            return ret;
        }

        /// <summary>
        /// Pose of one object for the frame-change methods. goPos is a GUI point when isScreenPos
        /// is set and a world position otherwise, goRotion holds Euler angles in degrees, and
        /// goLocalScale holds the scale.
        /// </summary>
        public struct goAttribute
        {
            public bool isScreenPos;
            public Vector3 goPos;
            public Vector3 goRotion;
            public Vector3 goLocalScale;
        }

        //打开文件夹
        public static void openExplorer(string folder)
        {
            // The folder string is handed unchanged to Application.OpenURL, which leaves opening
            // it to the platform.
            Application.OpenURL(folder);
        }

        //返回读取后的数据,skip是从skip字节后读取
        public static byte[] readFile(string obj, int skip)
        {
            // Returns null when the asset can't be found, because getStream then gives null and
            // readInputStream returns null for it.
            return readInputStream(getStream(obj), skip);
        }

        //根据路径获取可读流,路径可以从res.bar中查找
        public static InputStream getStream(string assetPath, string a1s = null)
        {
            // Existence is checked first so a missing asset gives null before any stream is built;
            // a1s is passed through to both calls.
            if (!isExists(assetPath, a1s))
            {
                return null;
            }
            InputStream ins = new InputStream(assetPath, 0, a1s);
            return ins;
        }

        //获取可以读取的资源
        public static byte[] readInputStream(InputStream in_Renamed, int skip)
        {
            if (in_Renamed == null)
            {
                return null;
            }
            byte[] buff = null;
            // After skipping the first skip bytes, reads byte by byte until read returns -1. Any
            // exception before toByteArray leaves buff null, and the input stream is closed on
            // both paths.
            try
            {
                in_Renamed.skip(skip);
                OutputStream baos = new OutputStream();
                int i;
                while ((i = in_Renamed.read()) != - 1)
                {
                    baos.write(i);
                }
                buff = baos.toByteArray();
                baos.Close();
            }
            catch (System.Exception)
            {
            }

            in_Renamed.Close();

            return buff;
        }

        //检查资源文件是否存在
        public static bool isExists(string filename, string a1s = null)
        {
            if (filename == null)
            {
                return false;
            }

            // Paths under Resources/ are tested by loading the asset through
            // yxpublic.Resources_Load and checking for a non-null result. All other paths are
            // looked up on disk after yxpublic.getPath.
            if (filename.StartsWith("Resources/"))
            {
                filename = yxpublic.getPath(filename, true);
                bool b = yxpublic.Resources_Load(filename, a1s,false) != null;
                return b;
            }

            FileInfo file = new FileInfo(yxpublic.getPath(filename, true));
            return file.Exists;
        }

        public static bool isExists(string path, bool checkResPackage)
        {
            if (path == null)
            {
                return false;
            }
            // The direct check runs first; the archive index is searched only when that fails and
            // checkResPackage is true.
            if (isExists(path,(string)null))
            {
                return true;
            }
            if (!checkResPackage)
            {
                return false;
            }
            return isInResPackage(path);
        }

        //判断某个文数据是否在资源包中
        public static bool isInResPackage(string names)
        {
            // Scans the name index of Resources/MyBytes/res.bar and reports whether names is
            // listed; any exception while reading counts as not found. Index names without a
            // leading slash get one before the comparison, so names must start with '/' to match
            // them.
            if (names == null)
            {
                return false;
            }
            sbyte[] outData = null;
            InputStream @is = null;
            try
            {
                @is = getStream("Resources/MyBytes/res.bar");
                if (@is == null)
                {
                    return false;
                }
                // Archive layout as read here: an int length, one flag byte, then length - 1 bytes
                // of name index, gzipped when the flag is 1. For example, a length of 41 means a
                // 40-byte index.
                int allLength = @is.readInt();
                int b = @is.read();
                byte[] data = new byte[allLength - 1];
                @is.read(data);
                if (b == 1)
                {
                    data = GZIP.decode(data);
                }
                InputStream tis = new InputStream(data);
                int fileNameTotalLength = @is.readInt();
                int lastOff = 0;
                // Each index entry is a UTF name followed by the cumulative end offset of its data
                // block, so block sizes are differences of consecutive offsets. The data stream is
                // skipped past each block in step with the index.
                while (tis.available() != 0)
                {
                    string n = tis.readUTF();
                    int off = tis.readInt();

                    if (!n.StartsWith("/"))
                        n = "/" + n;
                    if (n.Equals(names))
                    {
                        if (@is != null)
                        {
                            try
                            {
                                @is.Close();
                            }
                            catch (System.IO.IOException)
                            {
                            }
                        }
                        return true;
                    }
                    @is.skip(off - lastOff);
                    lastOff = off;
                }
            }
            catch (System.Exception)
            {
            }

            if (@is != null)
            {
                try
                {
                    @is.close();
                }
                catch (System.Exception)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Same archive walk as isInResPackage, but names are compared exactly, without adding a
        /// slash, and the matching block is read. Returns null when srcFile is null, the package
        /// can't be opened or the name isn't listed.
        /// </summary>
        public static byte[] getFileFromResPackage(string srcPackage, string srcFile)
        {
            if (srcFile == null)
            {
                return null;
            }
            byte[] outData = null;
            InputStream @is = null;
            try
            {
                if (srcPackage == null)
                {
                    // A null package falls back to the default archive.
                    srcPackage = "Resources/MyBytes/res.bar";
                }
                @is = getStream(srcPackage);
                if (@is == null)
                {
                    return null;
                }
                int allLength = @is.readInt();
                int b = @is.read();
                byte[] data = new byte[allLength - 1];
                @is.read(data);
                if (b == 1)
                {
                    data = GZIP.decode(data);
                }
                InputStream tis = new InputStream(data);
                int fileNameTotalLength = @is.readInt();
                int lastOff = 0;
                while (tis.available() != 0)
                {
                    string n = tis.readUTF();
                    int off = tis.readInt();
                    if (n.Equals(srcFile))
                    {
                        // Each data block starts with its own flag byte, and the remaining off -
                        // lastOff - 1 bytes are the file, gzipped when the flag is 1. With offsets
                        // 100 then 250, the second file's block is 150 bytes: one flag byte plus
                        // 149 data bytes.
                        int flag = @is.read();
                        outData = new byte[off - lastOff - 1];
                        @is.read(outData);
                        if (flag == 1)
                        {
                            outData = GZIP.decode(outData);
                        }
                        break;
                    }
                    @is.skip(off - lastOff);
                    lastOff = off;
                }
            }// End try
            catch (System.IO.IOException)
            {
            }

            if (@is != null)
            {
                try
                {
                    @is.close();
                }
                catch (System.IO.IOException)
                {
                }
            }
            return outData;
        }

        /**
		* 按目录层次依次写，如c:\\test\\a。路径中所有文件夹创建
		*/
        public static void makedirs(string folderPath)
        {
            // Nothing happens if a file or folder already exists at the path; otherwise
            // Directory.CreateDirectory creates every missing folder along it. Exceptions are
            // caught and ignored.
            try
            {
                string filePath = folderPath;
                System.IO.FileInfo file = new System.IO.FileInfo(filePath);
                if (System.IO.File.Exists(file.FullName) || System.IO.Directory.Exists(file.FullName))
                    return;
                else
                {
                    System.IO.Directory.CreateDirectory(file.FullName);
                }
            }
            catch (System.Exception)
            {
            }
        }

        public static void DeleteFile(string path, string name)
        {
            // Path and name are joined with "//"; File.Delete does nothing when only the file
            // itself is absent.
            System.IO.File.Delete(path + "//" + name);
        }

        public static void CreateOrAppendTextFile(string path, string name, string info)
        {
            System.IO.StreamWriter sw;
            System.IO.FileInfo t = new System.IO.FileInfo(path + "//" + name);
            // Creates the file when absent and otherwise appends; each call adds info plus a line
            // terminator.
            if (!t.Exists)
            {
                sw = t.CreateText();
            }
            else
            {
                sw = t.AppendText();
            }
            //以行的形式写入信息
            sw.WriteLine(info);
            //关闭流
            sw.Close();
            sw.Dispose();
        }

        public static ArrayList LoadTextFile(string path, string name)
        {
            System.IO.StreamReader sr = null;
            // Returns null if the file can't be opened. Otherwise every line, without its
            // terminator, is added as a string to the list, which stays empty for an empty file.
            try
            {
                sr = System.IO.File.OpenText(path + "//" + name);
            }
            catch (System.Exception)
            {
                return null;
            }
            string line;
            ArrayList arrlist = new ArrayList();
            while ((line = sr.ReadLine()) != null)
            {
                arrlist.Add(line);
            }
            //关闭流
            sr.Close();
            sr.Dispose();
            return arrlist;
        }

        public static void DestroyUnload()
        {
            Resources.UnloadUnusedAssets();
        }

        public static void Destroy(AssetBundle assetbundle)
        {
            // Unload(true) also destroys objects already loaded from the bundle, unlike the
            // Unload(false) used after instantiating below.
            assetbundle.Unload(true);
        }

        public static GameObject CreateObjectFromResources(string strName, Vector3 pos, string layerName = null, bool playImmediate = true)
        {
            // Loads prefab/ + strName through yxpublic.Resources_Load; a missing prefab or failed
            // instantiation returns null.
            object prefab = yxpublic.Resources_Load("prefab/" + strName, yxpublic.hzprefab, false);
            GameObject product = null;
            if (prefab != null)
            {
                product = (GameObject)yxpublic.Instantiate((Object)prefab);
                if (product != null)
                {
                    product.transform.position = pos;
                    if (layerName != null)
                    {
                        product.layer = MathC.getNameToLayer(layerName);
                    }
                    if (playImmediate)
                    {
                        ParticleSystem ap = product.GetComponent<ParticleSystem>();
                        if (ap != null)
                        {
                            ap.Play();
                        }
                    }
                }
            }
            return product;
        }

        public static GameObject CreatBaseObject(int type, Vector3 pos)
        {
            GameObject Geo = null;
            // -1 gives an empty GameObject; 0 to 5 give a Plane, Cube, Sphere, Capsule, Cylinder
            // or Quad primitive.
            switch (type)
            {
                case -1:
                    Geo = new GameObject();
                    break;
                case 0:
                    Geo = GameObject.CreatePrimitive(PrimitiveType.Plane);
                    break;
                case 1:
                    Geo = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    break;
                case 2:
                    Geo = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                    break;
                case 3:
                    Geo = GameObject.CreatePrimitive(PrimitiveType.Capsule);
                    break;
                case 4:
                    Geo = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                    break;
                case 5:
                    Geo = GameObject.CreatePrimitive(PrimitiveType.Quad);
                    break;
                default:
                    break;
            }
            Geo.transform.position = pos;
            return Geo;
        }


        /// <summary>
        /// 设置例子系统的大小动态修改
        /// </summary>
        /// <param name="spobj">对象</param>
        /// <param name="size">新大小</param>
        /// <param name="setChild">是否设置子节点</param>
        public static void setParticleSystemSize(GameObject spobj, float size, bool setChild, bool israte = false)
        {
            // In rate mode, size is a factor applied to start size, lifetime and speed, and to the
            // legacy emitter's min and max. Otherwise it is an absolute start size, and the
            // emitter keeps its min/max ratio: min 0.5 and max 2 with size 4 become min 1 and max
            // 4. With setChild, the same arguments are applied down every descendant.
            if (spobj == null)
            {
                return;
            }
            ParticleEmitter pe = spobj.GetComponent<ParticleEmitter>();
            ParticleSystem ps = spobj.GetComponent<ParticleSystem>();
            if (ps != null)
            {
                //设置大小及时间
                if (israte)
                {
                    ps.startSize *= size;
                    ps.startLifetime *= size;
                    ps.startSpeed *= size;
                }
                else
                    ps.startSize = (size);
            }
            if (pe != null)
            {
                if (israte)
                {
                    pe.maxSize *= size;
                    pe.minSize *= size;
                }
                else
                {
                    pe.minSize = pe.minSize / pe.maxSize * size;
                    pe.maxSize = size;
                }
            }
            if (setChild)
            {
                for (int i = 0; i < spobj.transform.childCount; ++i)
                {
                    Transform child = spobj.transform.GetChild(i);
                    setParticleSystemSize(child.gameObject, size, setChild, israte);
                }
            }
        }

        public static void setImageToObject(GameObject obj, Texture img)
        {
            // Renderer.material gives this renderer its own material instance, so other objects
            // sharing the material keep their texture.
            obj.GetComponent<Renderer>().material.mainTexture = img;
        }

        /// <summary>
        /// 判断other是否在target背后
        /// </summary>
        /// <param name="other">其他对象</param>
        /// <param name="target">被判断对象</param>
        /// <returns>示例，摄像机技术中判定建筑是否在人物背后</returns>
        public static bool isBehind(Transform other, Transform target)
        {
            //求出被判断对象的朝向和另一个物体到被判断对象的连线
            Vector3 tDir = target.transform.TransformDirection(Vector3.forward);
            Vector3 disp = other.position - target.transform.position;

            //求被判断对象的前方向与两物体的连线的夹角, 相同为0，相反为180
            float dot = Vector3.Dot(tDir, disp);

            // Behind means the angle between target's forward and the direction to other exceeds
            // 90 degrees. With target at the origin facing +z, other at (0,0,-3) gives dot -3 and
            // true, while other at (5,0,0) gives 0 and counts as not behind.
            if (dot < 0f)
            {
                return true;
            }
            return false;
        }

        public static IEnumerator LoadObjectFromAssetBundle(byte[] aasetBytes, GameObject[] objAddress)
        {
            // The result comes back through objAddress[0], which needs at least one slot, because
            // an iterator can't have out parameters. The bundle is then unloaded with false so the
            // instantiated copy survives.
            AssetBundleCreateRequest abc = AssetBundle.CreateFromMemory(aasetBytes);
            yield return abc;
            AssetBundle cb = abc.assetBundle;
            objAddress[0] = (GameObject)Instantiate(cb.mainAsset);
            cb.Unload(false);
        }

        public static IEnumerator LoadObjectFromAssetBundle(string aasetName, GameObject[] objAddress)
        {
            // The bytes are first fetched by running the InputStream's start coroutine, then
            // loaded as a bundle the same way as in the byte overload.
            InputStream ins = new InputStream(aasetName, 0, (string)null);
            yield return ins.start(true, 0, null, null);
            byte[] cc1 = ins.getBytes(0);
            AssetBundleCreateRequest abc = AssetBundle.CreateFromMemory(cc1);
            yield return abc;
            AssetBundle cb = abc.assetBundle;
            objAddress[0] = (GameObject)Instantiate(cb.mainAsset);
            cb.Unload(false);
        }

        public static string[] getlist(string pathname)
        {
            string[] allpath = System.IO.Directory.GetFiles(pathname);
            for (int i = 0; i < allpath.Length; ++i)
            {
                // Keeps only the part after the last backslash; a path without backslashes is
                // returned whole.
                allpath[i] = allpath[i].Substring(allpath[i].LastIndexOf("\\") + 1);
            }
            return allpath;
        }

        public static System.Type GetType(string type, Assembly[] otherAssembly = null)
        {
            // Lookup order is Type.GetType (calling assembly and core library), then the assembly
            // of UnityEngine.Object, then that of GameObject, then each extra assembly in turn,
            // stopping at the first hit. Assembly.GetType needs the namespace-qualified name, such
            // as UnityEngine.Camera; null or empty input returns null.
            if (type == null || type.Length < 1)
            {
                return null;
            }
            System.Type t = System.Type.GetType(type);
            if (t == null)
            {
                System.Reflection.Assembly sbase = System.Reflection.Assembly.GetAssembly(typeof(Object));
                t = sbase.GetType(type);
            }
            if (t == null)
            {
                System.Reflection.Assembly myTypeElementary = System.Reflection.Assembly.GetAssembly(typeof(GameObject));
                t = myTypeElementary.GetType(type);
            }
            if (t == null && otherAssembly != null)
            {
                for (int i = 0; i < otherAssembly.Length; ++i)
                {
                    t = otherAssembly[i].GetType(type);
                    if (t != null)
                    {
                        break;
                    }
                }
            }

            return t;
        }

        public static Vector3 getSpriteCenter(GameObject alignObject)
        {
            // Uses the sprite's world bounds centre when a SpriteRenderer is present, otherwise
            // the transform position.
            SpriteRenderer spr = alignObject.GetComponent<SpriteRenderer>();
            if (spr == null)
            {
                return alignObject.transform.position;
            }
            return spr.bounds.center;
        }

    }
}
