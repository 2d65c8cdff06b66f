/*
 * Keeps one object per GameObject name alive across scene loads. The first Awake for a name makes
 * that object persistent and records the name, and later objects with the same name are destroyed
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;
using quavoza;
public class YXDontDestroyOnLoad : MonoBehaviour {
    /// <summary>
    /// Names are never removed, so a name stays claimed for the whole run.
    /// </summary>
    public static List<string> objName = new List<string>();
public void Awake()
    {
        if (!objName.Contains(this.gameObject.name))
        {
            DontDestroyOnLoad(this.gameObject);
            objName.Add(this.gameObject.name);
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }
	[ContextMenu("清理场景无用资源")]
	void ClearLevel()
	{
		YXSystem.gc ();
	}
    [ContextMenu("切换场景")]
    void LoadLevel1()
    {
		LoadLevel ();
    }
    public static void LoadLevel()
    {
		// Reloads the current scene; copies of registered persistent objects in it are destroyed
		// by Awake.
		Application.LoadLevel(Application.loadedLevelName);

		YXSystem.gc ();
    }
}
