using UnityEngine;

/// <summary>A condition of the YXGameTriggerControl it sits under; it tells the control when it becomes true.</summary>
public class YXBaseTriggerCondition : MonoBehaviour
{
    public bool isMet;

    protected void setMet()
    {
        if (isMet) return;
        isMet = true;
        YXGameTriggerControl control = GetComponentInParent<YXGameTriggerControl>();
        if (control != null) control.checkConditions();
    }
}
