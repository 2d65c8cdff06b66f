/*
 * Turns three parameterless methods, which Unity can call by name such as from animation clip
 * events, into delegate calls that pass this GameObject. An unset delegate makes its method do
 * nothing.
 */
using UnityEngine;
using System;


/// <summary>
/// 动画 事件处理
/// 挂到帧上用来触发播放的事件
/// 
/// </summary>
public class YXAnimatorEvent : MonoBehaviour
{
	public Action<GameObject> OnStateEnter;//动画进入的回掉
	public Action<GameObject> OnStateUpdate; //动画更新的回掉
	public Action<GameObject> OnStateExit;//动画退出的回掉

    public void  OnStateEnterEvent()
    {
        if (OnStateEnter != null)
        {
			OnStateEnter(gameObject);
        }
    }
    public void OnStateUpdateEvent()
    {
        if (OnStateUpdate != null)
        {
			OnStateUpdate(gameObject);
        }
    }
    public void OnStateExitEvent()
    {
        if (OnStateExit != null)
        {
			OnStateExit(gameObject);
        }
    }
}
