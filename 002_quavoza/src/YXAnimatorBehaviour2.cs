using UnityEngine;

/// <summary>
/// 动画行为   
/// 控制动画进入退出事件
/// </summary>
public class YXAnimatorBehaviour2 : YXAnimatorBehaviour  {
	
}
