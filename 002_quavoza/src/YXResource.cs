/*
 * Holds sprites, textures and objects for reuse on a prefab, plus a list whose entries are shown
 * or hidden as a group.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;


/// <summary>
/// 作为在prfabs上的资源存储,操作一次性显示或者隐藏需活动对象
/// </summary>
[Obfuscation(Exclude = true)]
public class YXResource : MonoBehaviour {
    //储存加载的数据
    public System.Object data;
	//储存要复用的资源
	public List<Sprite> allSprites =new List<Sprite>();
	public List<Texture> allTextures=new List<Texture>();
	public List<GameObject> alignObject=new List<GameObject>();
	
	//需要一次性显示或者隐藏的活跃对象
	public List<UnityEngine.Object> allActiveObject = new List<UnityEngine.Object>();
	// Use this for initialization
	void Start ()
	{
	
	}
	
	
	// Run once per frame.
	void Update ()
	{
	
	}
	
	/// <summary>
	/// 设置一次性显示或者隐藏的活跃对象
	/// </summary>
	public void setActiveObject(int index)
	{
		// Only the entry at index is turned on and all others are turned off. GameObjects use
		// SetActive and Images use enabled; other types are skipped, and an index such as -1 hides
		// every entry.
		for(int i=0;i<allActiveObject.Count;i++)
		{
			UnityEngine.Object uo = allActiveObject[i];
			if(uo is GameObject)
			{
				((GameObject)uo).SetActive(i == index);
			}
			else if(uo is UnityEngine.UI.Image)
			{
				((UnityEngine.UI.Image)uo).enabled = i == index;
			}
			
		}
	}

}
