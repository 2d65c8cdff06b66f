/*
 * Wraps one instance of a scripted class that runs in ScriptMgr's environment. The constructor
 * strips the "_h" suffix, looks up the script type, creates a content and an instance, and binds
 * the gameObject and yxclass_h members. Start, Update, call and MemberCall then forward calls by
 * name to that instance, and do nothing or return null when no type was found. Static helpers load
 * a prefab either from an asset bundle file in a coroutine or through Resources_Load, and report
 * the result through a LoadGameobject delegate. Other helpers attach or find YXBaseUnityScript_h
 * components by script name.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CLRSharp;
using CSLE;

public class YXClass_h
{
    public ICLS_Type type;
    public SInstance inst;
    public CLS_Content content;

    public object classObject;
    /// <summary>
    /// Callback signature for the load helpers; type is a status code: 0 on success, -1 when the
    /// bundle file read returned null, -2 when the Resources load returned null.
    /// </summary>
    public delegate void LoadGameobject(string gameObjectName, string prefabName, int type, UnityEngine.Object ob, GameObject go);
    public float ScriptUpdateFPS = 1f;

    public YXClass_h()
    {
    }

    public YXClass_h(string className,GameObject gameObject,object classObject1)
    {

        classObject = classObject1;

        string nameflag = className;
        // Only names ending in "_h" are bound to a script, so "Player_h" looks up "Player"; for
        // any other name type stays null and every forwarding method below does nothing.
        if (nameflag.EndsWith("_h"))
        {
            nameflag = nameflag.Substring(0, nameflag.Length - 2);
            // LoadProject runs on every such construction, before the type lookup.
            ScriptMgr.Instance.LoadProject(quavoza.yxpublic.useTruePath);
            type = ScriptMgr.Instance.env.GetTypeByKeywordQuiet(nameflag);
            // When the type is missing, content and inst also stay null, and the later methods
            // guard them only through the type check.
            if (type == null)
            {
                Debuger.LogError("Type:" + nameflag + "不存在于脚本项目中", Debuger.USER.占位符);
                return;
            }
            content = ScriptMgr.Instance.env.CreateContent();
            inst = type.function.New(content, null).value as SInstance;
            // Makes the new instance the calling context, so member calls run with it as this.
            content.CallType = inst.type;
            content.CallThis = inst;
            // Stores the host GameObject and this wrapper in the script instance; the instance
            // AddComponent and GetComponent overloads read gameObject back from here.
            inst.member["gameObject"].value = gameObject;
            inst.member["yxclass_h"].value = this;
        }
    }

    public delegate void ThisIsDelegate();

    public event ThisIsDelegate callback;

    public void TestDelegate()
    {
        if (null != callback)
        {
            callback();
        }
    }

    public void initMember(string objName,object obj)
    {
        // This one checks inst rather than type, so it also does nothing when the type lookup
        // failed.
        if (inst != null)
            inst.member[objName].value = obj;
    }

    public void Start()
    {
        if (type != null)
            type.function.MemberCall(content, inst, "Start", (IList<CLS_Content.Value>)null);
    }

    public void Update()
    {
        if (type != null)
            type.function.MemberCall(content, inst, "Update", (IList<CLS_Content.Value>)null);
    }

    public void call(string func)
    {
        if (type != null)
            type.function.MemberCall(content, inst, func, (IList<CLS_Content.Value>)null);
    }

    public CLS_Content.Value MemberCall(string func)
    {
        if (type != null)
        {
            CLS_Content.Value ret = this.type.function.MemberCall(content, inst, func, (IList<CLS_Content.Value>)null);
            return ret;
        }

        return null;
    }

    public CLS_Content.Value MemberCall(string func, IList<CLS_Content.Value> _params)
    {
        if (type != null)
        {
            CLS_Content.Value ret = this.type.function.MemberCall(content, inst, func, _params);
            return ret;
        }

        return null;
    }

    //加载bundle
    public IEnumerator loadRes(string gameObjectName, string unity3dResName, string unity3dfilePath, Delegate delegates)
    {
        string fpath = unity3dfilePath;
        // A path without the ".unity3d" extension gets ".prefab.unity3d" appended, so "ui/panel"
        // becomes "ui/panel.prefab.unity3d".
        if (!fpath.EndsWith(".unity3d"))
        {
            fpath += ".prefab.unity3d";
        }
        byte[] retbyte = quavoza.InputStream.readFile(fpath);
        if (retbyte != null)
        {
            int t = retbyte.Length;
            AssetBundleCreateRequest request = AssetBundle.CreateFromMemory(retbyte);
            // Yielding the request suspends the coroutine until the bundle has been built from the
            // bytes.
            yield return request;
            AssetBundle bundle = request.assetBundle;
            UnityEngine.Object ob = bundle.mainAsset;
            Debuger.Log(bundle.mainAsset == null, Debuger.USER.占位符);
            GameObject go = null;
            // Only a GameObject main asset is instantiated; otherwise go stays null, but ob is
            // still passed to the callback.
            if (ob is GameObject)
            {
                go = GameObject.Instantiate(ob) as GameObject;
            }
            // Unload(false) releases the bundle but keeps the objects already loaded, so ob and go
            // stay usable in the callback.
            bundle.Unload(false);
            // The Delegate argument is cast to LoadGameobject, so callers must pass that delegate
            // type.
            if (null != delegates)
            {
                ((YXClass_h.LoadGameobject)delegates)(gameObjectName, unity3dResName, 0, ob, go);
            }
        }
        else
        {
            if (null != delegates)
            {
                ((YXClass_h.LoadGameobject)delegates)(gameObjectName, unity3dResName, -1, null, null);
            }
        }
        yield return 0;
    }

    public static void loadUnity3dOrPrefabRes(string gameObjectName, string unity3dResName, Delegate LoadGameobjectReCall, int type)
    {
        // Type 1 reads a bundle from the persistent path asynchronously on YXCanvas.canvas, and
        // type 2 loads synchronously from "prefab/" plus the name. Any other value does nothing
        // and never calls the callback.
        if (type == 1)
        {
            // A bare wrapper is created only to own the loadRes coroutine.
            YXClass_h _h = new YXClass_h();
            string path = quavoza.yxpublic.getAbsolutePersistentUnityResPath(unity3dResName, 4, quavoza.yxpublic.useTruePath);
            quavoza.YXCanvas.canvas.StartCoroutine(_h.loadRes(gameObjectName, unity3dResName, path, LoadGameobjectReCall));
        }
        else if (type == 2)
        {
            UnityEngine.Object cc = (UnityEngine.Object)quavoza.yxpublic.Resources_Load("prefab/" + unity3dResName, quavoza.yxpublic.hzunity3d, false);
            if (cc != null)
            {
                GameObject go = (GameObject)GameObject.Instantiate(cc);
                if (null != LoadGameobjectReCall)
                {
                    ((YXClass_h.LoadGameobject)LoadGameobjectReCall)(gameObjectName, unity3dResName, 0, cc, go);
                }
            }
            else
            {
                if (null != LoadGameobjectReCall)
                {
                    ((YXClass_h.LoadGameobject)LoadGameobjectReCall)(gameObjectName, unity3dResName, -2, null, null);
                }
            }
        }
    }

    public static YXBaseUnityScript_h AddComponent(GameObject go, string scriptName)
    {
        YXBaseUnityScript_h _Ybase = go.AddComponent<YXBaseUnityScript_h>();
        // Appends "_h" when it is absent, so "Enemy" becomes "Enemy_h", the form the constructor
        // requires.
        if (!scriptName.EndsWith("_h"))
        {
            scriptName += "_h";
        }
        _Ybase.scriptName = scriptName;
        return _Ybase;
    }


    public YXBaseUnityScript_h AddComponent(string scriptName)
    {
        // Uses the GameObject that the constructor bound into the script's gameObject member.
        GameObject go = (GameObject)this.inst.member["gameObject"].value;
        return AddComponent(go, scriptName);
    }

    public static YXBaseUnityScript_h GetComponent(GameObject go, string scriptName)
    {
        if (!scriptName.EndsWith("_h"))
        {
            scriptName += "_h";
        }
        YXBaseUnityScript_h[] yxbases = go.GetComponents<YXBaseUnityScript_h>();
        if (yxbases == null)
        {
            return null;
        }
        // Returns the first component whose name matches exactly, or null when none matches.
        foreach (YXBaseUnityScript_h sc in yxbases)
        {
            if (sc.scriptName.Equals(scriptName))
            {
                return sc;
            }
        }
        return null;
    }

    public YXBaseUnityScript_h GetComponent(string scriptName)
    {
        GameObject go = (GameObject)this.inst.member["gameObject"].value;
        return GetComponent(go, scriptName);
    }
}
