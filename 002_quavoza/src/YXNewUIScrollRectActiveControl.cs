/*
 * Hides the children of a scroll content panel that fall outside the viewport rect. Each child is
 * checked every frame with MathC.rectisCollide on x, y, width, height arrays. In type 0 the child
 * positions are offset by the panel's position, with y negated. In type 1 nothing is checked until
 * about one second after enabling; after that, positions are measured from the panel's height and
 * scaled by this object's vertical scale.
 */
using UnityEngine;
using quavoza;

public class YXNewUIScrollRectActiveControl : MonoBehaviour
{
    public RectTransform rect;
    public RectTransform panel;
    public int type = 0;
    /// <summary>
    /// Seconds accumulated since the last enable; type 1 does nothing until this reaches 1.
    /// </summary>
    public float time = 0;
    // Use this for initialization
    void Start()
    {
        time = 0;
    }
    void OnEnable()
    {
        time = 0;
    }
    // Update is called once per frame
    void Update()
    {
        if (type == 0)
        {
            float[] rectxyxy = new float[4] { rect.anchoredPosition.x, rect.anchoredPosition.y, rect.sizeDelta.x, rect.sizeDelta.y };
            float[] xy;
            foreach (Transform tf in transform)
            {
                RectTransform child = tf.GetComponent<RectTransform>();
                xy = null;
                xy = new float[4] { panel.anchoredPosition.x + child.anchoredPosition.x, -panel.anchoredPosition.y - child.anchoredPosition.y, child.sizeDelta.x, child.sizeDelta.y };
                if (MathC.rectisCollide(rectxyxy, xy))
                {
                    tf.gameObject.SetActive(true);
                }
                else
                {
                    tf.gameObject.SetActive(false);
                }
            }
        }
        else if (type == 1)
        {
            if (time < 1)
            {
                time += Time.deltaTime;
                return;
            }
            Vector3 v3 = transform.localScale;
            foreach (Transform tf in transform)
            {
                RectTransform child = tf.GetComponent<RectTransform>();
                // Child y and height are multiplied by this object's y scale, so the test uses the
                // drawn size.
                float[] xy = new float[4] { child.anchoredPosition.x, panel.sizeDelta.y - child.anchoredPosition.y * v3.y - rect.sizeDelta.y, child.sizeDelta.x, child.sizeDelta.y * v3.y };                
                float[] rectxyxy = new float[4] { panel.anchoredPosition.x, panel.anchoredPosition.y, rect.sizeDelta.x, rect.sizeDelta.y };
                if (MathC.rectisCollide(xy, rectxyxy))
                {
                    tf.gameObject.SetActive(true);
                }
                else
                {
                    tf.gameObject.SetActive(false);
                }
            }
        }
    }
}
