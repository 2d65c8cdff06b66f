/*
 * Pulses a UI element's scale while startPlay is true. Each frame, x and y change by 0.01, and the
 * direction switches between growing and shrinking every loopTime seconds. Turning startPlay off
 * restores the scale saved in Start.
 */
using UnityEngine;
public class YXNewUIScaleUIObject : MonoBehaviour{
    public float loopTime = 0.5f;
    private RectTransform rtf;
    private Vector3 firstSize;
    public bool startPlay;
    private bool oldStartPlay;
    private float curLoopTime;
    private bool fx;
    void Start () {
        rtf = GetComponent<RectTransform>();
        // A centred pivot makes the pulse scale around the middle of the element.
        rtf.pivot = new Vector2(0.5f,0.5f);
        firstSize = rtf.localScale;
	}
	void Update () {
        if (oldStartPlay && !startPlay)
        {
            rtf.localScale = firstSize;
        }
        oldStartPlay = startPlay;
        if (!startPlay) {
            return;
        }
        Vector3 localScale = rtf.localScale;
        if (curLoopTime < loopTime)
        {
            curLoopTime += Time.deltaTime;
        }
        else {
            curLoopTime = 0;
            fx = !fx;
        }
        // The step is applied per frame: at 60 fps with a loopTime of 0.5, the scale moves about
        // 0.3 before it reverses.
        float addValue = fx ? 0.01f : -0.01f;
        localScale.x += addValue;
        localScale.y += addValue;
        rtf.localScale = localScale;
	}
}
