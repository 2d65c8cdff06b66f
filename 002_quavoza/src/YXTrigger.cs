/*
 * Registers each GameObject with a trigger component in one shared list. The list belongs to a
 * root trigger created on first use under the scene object named initGame. Each instance remembers
 * its slot so OnDestroy can null it, and later registrations reuse null slots before the list
 * grows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * 触发器基类
 * 挂上这个组件的物体会登记到统一的根触发器列表中
 */
public class YXTrigger : MonoBehaviour {

	public static GameObject rootObj;
	public static YXTrigger rootTrigger;
	public List<GameObject> objects;
	private int objectsIndex = -1;

	private static bool canAdd = true;

	public virtual void Awake()
	{
		if (!canAdd)
			return;
		if (rootObj == null) {
			rootObj = new GameObject();
			rootObj.transform.parent = GameObject.Find("initGame").transform;
			rootObj.name = "YXTrigger";
			// canAdd is cleared while the root's own YXTrigger is added, so that component's Awake
			// returns at once instead of registering itself.
			canAdd = false;
			rootTrigger = rootObj.AddComponent<YXTrigger>();
			canAdd = true;
			rootTrigger.objects = new List<GameObject>();
		}
		if (!rootTrigger.objects.Contains (gameObject)) {
			bool isFindNullItem = false;
			for(int i = 0; i <rootTrigger.objects.Count ; i++)
			{
				if(rootTrigger.objects[i] == null)
				{
					rootTrigger.objects[i] = gameObject;
					objectsIndex = i;
					isFindNullItem = true;
					break;
				}
			}
			if(!isFindNullItem)
			{
				objectsIndex = rootTrigger.objects.Count;
				rootTrigger.objects.Add(gameObject);
			}
		}
	}

	public void OnDestroy()
	{
		if (objectsIndex >= 0)
			rootTrigger.objects [objectsIndex] = null;
	}
}
