/*
 * Drives a bar from a 0–1 `value` every frame, in the editor as well as in play. Awake finds the
 * `ClipRect` child and, inside it, an optional `life` child. With `life` present, the bar keeps
 * `life` at full size and resizes `ClipRect` to a fraction of this rect's size. Without it, the
 * Image on `ClipRect` itself is filled through `fillAmount`. `alignObject` lets one bar mirror
 * another's value.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class YXNewUIYXLoadingControl : MonoBehaviour 
{
	public float value;
	public bool isVscroll;
	public bool direction;
	public YXNewUIYXLoadingControl alignObject;
	Transform ClipRect;
	Transform life;
    RectTransform ClipRectRtf;
    RectTransform lifeRtf;
    RectTransform rtf;
    bool isNewLife;
	void Awake()
	{
        isNewLife = false;
        rtf = this.GetComponent<RectTransform>();
        ClipRect = this.transform.FindChild("ClipRect");
        ClipRectRtf = ClipRect.GetComponent<RectTransform>();
        life = ClipRect.FindChild("life");
        // If there is no `life` child, `ClipRect` stands in for it and fill mode is used. The
        // lookup runs only in Awake, so renaming or adding the child later needs a reload.
        if (null == life)
        {
            life = ClipRect;
            isNewLife = true;
        }
        lifeRtf = life.GetComponent<RectTransform>();
    }

    void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		// The value is copied before clamping, so the mirrored bar shows the same fraction.
		if (null != alignObject)
		{
			value = alignObject.value;
		}
        if (isNewLife)
        {
            // The clamp writes back to the public field, so inspector values outside 0–1 are
            // corrected in place.
            value = Mathf.Clamp(value, 0f, 1f);
            Image img = lifeRtf.GetComponent<Image>();
            if (!direction)
            {
                img.fillAmount = value;

            }
			else
			{
				// Reversed direction fills the complement: value 0.25 gives a fillAmount of 0.75.
				img.fillAmount = 1f - value;
			}
            lifeRtf.anchoredPosition = Vector2.zero;
            // The filled image is kept one unit larger than the bar on each axis.
            lifeRtf.sizeDelta = rtf.sizeDelta + new Vector2(1f, 1f);
        }
        else if (null != lifeRtf)
		{
			value = Mathf.Clamp(value, 0f, 1f);
			if (!direction)
			{
				// Forward mode pins both `life` and `ClipRect` to the bar's world position and
				// shrinks `ClipRect` along one axis. For a 200x20 horizontal bar at 0.3,
				// `ClipRect` becomes 60x20.
				lifeRtf.sizeDelta = rtf.sizeDelta;
				lifeRtf.transform.position = rtf.transform.position;
				ClipRectRtf.transform.position = rtf.transform.position;
				Vector2 cRtfv2 = ClipRectRtf.sizeDelta;
				if (isVscroll)
				{
					cRtfv2.x = lifeRtf.sizeDelta.x;
					cRtfv2.y = lifeRtf.sizeDelta.y * value;
				}
				else
				{
					cRtfv2.x = lifeRtf.sizeDelta.x * value;
					cRtfv2.y = lifeRtf.sizeDelta.y;
				}
				ClipRectRtf.sizeDelta = cRtfv2;
			}
			else 
			{
				// Reverse mode sizes `ClipRect` from this rect directly, then offsets it by the
				// part that is not shown.
				Vector2 cRtfv2 = ClipRectRtf.sizeDelta;
				if (!isVscroll)
				{
					cRtfv2.x = rtf.sizeDelta.x * value;
					cRtfv2.y = rtf.sizeDelta.y;
				}
				else
				{
					cRtfv2.x = rtf.sizeDelta.x;
					cRtfv2.y = rtf.sizeDelta.y * value;
				}
				ClipRectRtf.sizeDelta = cRtfv2;
				
				Vector2 cRtfv2pos = ClipRectRtf.anchoredPosition;
				if (!isVscroll)
				{
					// For a 200 wide bar at 0.3, the width is 60 and x is 200 * 0.7 = 140.
					cRtfv2pos.x = rtf.sizeDelta.x * (1f - value);
					cRtfv2pos.y = 0f;
				}
				else
				{
					cRtfv2pos.x = 0f;
					// The vertical offset is negative: for a height of 20 at 0.3, y is -14.
					cRtfv2pos.y = -rtf.sizeDelta.y * (1f - value);
				}
				ClipRectRtf.anchoredPosition = cRtfv2pos;
				lifeRtf.sizeDelta = rtf.sizeDelta;
				// `life` is re-pinned after `ClipRect` moves, so it stays still while the clip
				// window slides over it.
				lifeRtf.transform.position = rtf.transform.position;

			}
		}
	}
	
}
