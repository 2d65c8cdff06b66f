using System;
using System.Collections.Generic;

/// <summary>
/// The registry of enabled mission trigger controls. A caller about to do something hands its own
/// continuation here; if a control answers that moment, the control's values run first.
/// </summary>
public static class YXTriggerPublicInfo
{
    public static readonly List<YXGameTriggerControl> controls = new List<YXGameTriggerControl>();

    /// <summary>
    /// Runs the first enabled control registered for type whose conditions hold, and calls
    /// callBack(control, type) once its values are done. Returns false when no control answers,
    /// so the caller goes on by itself.
    /// </summary>
    public static bool YXTriggerCall(object control, Action<object, YXBaseTrigger.TriggerType> callBack, YXBaseTrigger.TriggerType type)
    {
        for (int i = 0; i < controls.Count; i++)
        {
            YXGameTriggerControl c = controls[i];
            if (c.triggerType == type && c.conditionsMet())
            {
                c.run(delegate { callBack(control, type); });
                return true;
            }
        }
        return false;
    }
}
