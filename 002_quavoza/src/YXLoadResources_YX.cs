using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using quavoza;

/// <summary>
/// 加载资源部分
/// </summary>
public class YXLoadResources_YX : MonoBehaviour {

    public static void LoadResources(string objName)
    {
        //这里不加不行 为什么呢?
        objectNames.Add(objName);
        YXCanvas.canvas.StartCoroutine(loadResources());
    }
    public static List<string> objectNames = new List<string>();
    // Yield a coroutine that will end when the scene has been loaded.
    static IEnumerator loadResources()
    {
        // This is the system that can tell us when the scene has been loaded.
        AsyncOperation async = Application.LoadLevelAdditiveAsync("LoadResources");

        // Yield the coroutine until the scene has been loaded.
        yield return async;
    }
    // Use this for initialization
    public void Awake ()
    {
    }
    void Start () {

        // Takes only the oldest name and then destroys itself, so each additive load handles one
        // entry.
        if (objectNames.Count > 0)
        {
            string objName = objectNames[0];
            //临时需要 添加了一个uibase
            LoadPrefab_YX.addObject(objName, true);
            objectNames.RemoveAt(0);
        }
        DestroyImmediate(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
