using System;
using UnityEngine;

/// <summary>
/// A mission trigger: when all its conditions hold it runs its values in order. Values other than
/// the last fire at once; the last one reports the end through runCallBack. While enabled, the
/// control is registered for its trigger type with YXTriggerPublicInfo.
/// </summary>
public class YXGameTriggerControl : MonoBehaviour
{
    public YXBaseTrigger.TriggerType triggerType;
    public YXBaseTriggerCondition[] allConditions;
    public YXBaseTriggerValue[] allValues;

    void OnEnable()
    {
        if (!YXTriggerPublicInfo.controls.Contains(this)) YXTriggerPublicInfo.controls.Add(this);
    }

    void OnDisable()
    {
        YXTriggerPublicInfo.controls.Remove(this);
    }

    public bool conditionsMet()
    {
        if (allConditions != null)
        {
            foreach (YXBaseTriggerCondition c in allConditions)
            {
                if (c != null && !c.isMet) return false;
            }
        }
        return true;
    }

    /// <summary>Called by a condition that has just become true.</summary>
    public void checkConditions()
    {
        if (enabled && gameObject.activeInHierarchy && conditionsMet()) run(null);
    }

    public void run(Action over)
    {
        int last = allValues == null ? -1 : allValues.Length - 1;
        for (int i = 0; i <= last; i++)
        {
            YXBaseTriggerValue v = allValues[i];
            v.init();
            if (i == last && over != null) v.callBack = delegate { over(); };
            v.setTrigger();
        }
        if (last < 0 && over != null) over();
    }
}
