using System;
using UnityEngine;

/// <summary>
/// One effect of a mission trigger. setTrigger starts it; a value that takes time calls runCallBack
/// when done, which tells whoever set callBack.
/// </summary>
public class YXBaseTriggerValue : MonoBehaviour
{
    public Action<YXBaseTriggerValue> callBack;

    /// <summary>Clears a pending end notice.</summary>
    public virtual void init()
    {
        callBack = null;
    }

    public virtual void setTrigger()
    {
    }

    public void runCallBack()
    {
        Action<YXBaseTriggerValue> cb = callBack;
        callBack = null;
        if (cb != null) cb(this);
    }
}
