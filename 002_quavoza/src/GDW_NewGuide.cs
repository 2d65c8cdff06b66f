using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One step of the new-player guide. While it is shown every other control is shut
/// (YXInput.newGuideEnabled); a tap on it hides it, reopens input and calls guideEndCallBack.
/// </summary>
public class GDW_NewGuide : MonoBehaviour, IPointerClickHandler
{
    public Action guideEndCallBack;

    void OnEnable()
    {
        YXInput.newGuideEnabled = false;
    }

    void OnDisable()
    {
        YXInput.newGuideEnabled = true;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.SetActive(false);
        Action cb = guideEndCallBack;
        guideEndCallBack = null;
        if (cb != null) cb();
    }
}
