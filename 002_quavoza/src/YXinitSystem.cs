/*
 * When the object awakes, in edit or play mode, this installs bundle-loading helpers into
 * yxpublic. Delegates that are already set are kept.
 */
using UnityEngine;
using quavoza;
using System.Reflection;
//如果支持编辑模式
[Obfuscation(Exclude = true)]
[ExecuteInEditMode]
public class YXinitSystem : MonoBehaviour {

	public void Awake()
    {
		init ();
	}

	public static void init()
    {
		yxpublic.assetBundleBuildUnity5 =false;
		
		
		if(yxpublic.AssetBundle_LoadAll==null)
		{
			yxpublic.AssetBundle_LoadAll = AssetBundle_LoadAll;
		}
		
		
		if(yxpublic.getMainAsset==null)
		{
			yxpublic.getMainAsset = getMainAsset;
		}
	}

	// Use this for initialization
	void Start () {
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public static UnityEngine.Object getMainAsset(AssetBundle ab)
	{
		UnityEngine.Object mainAsset = null;
		
		mainAsset = ab.mainAsset;
		
		return mainAsset;
	}

	public static UnityEngine.Object[] AssetBundle_LoadAll(AssetBundle ab,System.Type type = null)
	{
		UnityEngine.Object[] asss = null;
		// A null type loads every asset in the bundle; otherwise only assets of the given type are
		// loaded.
		if(type==null)
		{
			asss = ab.LoadAll();
		}
		else
		{
			asss = ab.LoadAll(type);
		}
		
		
		return asss;
	}

}
