/*
 * Forwards Unity EventSystem pointer, selection, drag and scroll callbacks to plain delegates, and
 * each delegate receives the GameObject this component sits on. Callers attach the component
 * through Get and then assign handlers to the public delegate fields. Every handler except
 * pointer-enter first checks three static YXInput switches. If any switch is off, the event is
 * dropped, so a loading phase or any other disabled phase silences these UI callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IUpdateSelectedHandler, IDragHandler, IScrollHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onUp;
    public VoidDelegate onSelect;
    public VoidDelegate onUpdateSelect;
    public VoidDelegate onDrag;
    public VoidDelegate onScroll;
    /// <summary>
    /// A component is added only when GetComponent returns null, which keeps one listener per
    /// object, so repeated Get calls share the same delegate fields. Assigning a handler with =
    /// replaces earlier ones, while += chains them.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null) listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // All three flags must be true. Clearing any one of them discards the click rather than
        // delaying it.
        if (!YXInput.loadEnabled || !YXInput.userEnabled || !YXInput.newGuideEnabled )
        {
            return;
        }
        if (onClick != null) onClick(gameObject);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!YXInput.loadEnabled || !YXInput.userEnabled || !YXInput.newGuideEnabled)
        {
            return;
        }
        if (onDown != null) onDown(gameObject);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Enter has no YXInput check, so onEnter still fires while loading or while input is
        // switched off, unlike onExit and the other handlers.
        if (onEnter != null) onEnter(gameObject);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!YXInput.loadEnabled || !YXInput.userEnabled || !YXInput.newGuideEnabled)
        {
            return;
        }
        if (onExit != null) onExit(gameObject);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!YXInput.loadEnabled || !YXInput.userEnabled || !YXInput.newGuideEnabled)
        {
            return;
        }
        if (onUp != null) onUp(gameObject);
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (!YXInput.loadEnabled || !YXInput.userEnabled || !YXInput.newGuideEnabled)
        {
            return;
        }
        if (onSelect != null) onSelect(gameObject);
    }

    public void OnUpdateSelected(BaseEventData eventData)
    {
        if (!YXInput.loadEnabled || !YXInput.userEnabled || !YXInput.newGuideEnabled)
        {
            return;
        }
        if (onUpdateSelect != null) onUpdateSelect(gameObject);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!YXInput.loadEnabled || !YXInput.userEnabled || !YXInput.newGuideEnabled)
        {
            return;
        }
        if(onDrag!=null)
            onDrag(gameObject);
    }

    public void OnScroll(PointerEventData eventData)
    {
        if (!YXInput.loadEnabled || !YXInput.userEnabled || !YXInput.newGuideEnabled)
        {
            return;
        }
        if (onScroll != null)
            onScroll(gameObject);
    }
}
