/*
 * When fired, switches another trigger's GameObject on or off according to activeTargetTrigger.
 */
using UnityEngine;

//激活其他trigger
public class YXTvalue_activeTrigger : YXBaseTriggerValue {

	public YXGameTriggerControl targetTrigger;

	public bool activeTargetTrigger;

	public YXTvalue_activeTrigger()
	{

	}

	public override void init ()
	{
		base.init ();
	}

	public override void setTrigger()
	{
		base.setTrigger ();

		// Nothing happens if no target is set.
		if (targetTrigger != null) {
			targetTrigger.gameObject.SetActive(activeTargetTrigger);
		}
	}

	//销毁时调用
	public virtual void OnDestroy()
	{
		init ();
	}
}
