/*
 * Crops images in the editor and at runtime. Awake picks an alignment target, which is the first
 * child, or the parent when there are no children, along with its Image, and also gets this
 * object's RawImage. When alignRect holds at least four values, Update copies them into the
 * RawImage's uvRect as x, y, width and height. set2 splits the target into a 3×3 grid. For the
 * chosen ClipImageAlign cell, it sizes this rect to one cell and shifts the target so that cell
 * sits under this rect.
 */
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
public class YXNewUIClipImageRect : MonoBehaviour {
    [HideInInspector]
    public Image clipImg;
    [HideInInspector]
    public RectTransform alignTramsform;
    [HideInInspector]
    public RawImage rawClipImg;
    /// <summary>
    /// Read as x, y, width and height of the uvRect; with fewer than four values the uvRect is left
    /// unchanged.
    /// </summary>
    public float[] alignRect;
    /// <summary>
    /// Nine cells of a 3×3 grid, read row by row from the top left.
    /// </summary>
    public enum ClipImageAlign
    {
        TOP_LEFT,
        TOP_CENTER,
        TOP_RIGHT,

        CENTER_LEFT,
        CENTER_CENTER,
        CENTER_RIGHT,

        BOTTOM_LEFT,
        BOTTOM_CENTER,
        BOTTOM_RIGHT
    }
    public ClipImageAlign clipType = ClipImageAlign.TOP_LEFT;
    /// <summary>
    /// The last alignment applied; a different clipType makes set2 lay the grid out again.
    /// </summary>
    private ClipImageAlign oldClipType;
	void Awake () {
        // The search runs only when no target was assigned; only then are clipImg and rawClipImg
        // looked up too.
        if (alignTramsform == null)
        {
            int childCount = transform.childCount;
            if (childCount > 0)
            {
                alignTramsform = transform.GetChild(0).GetComponent<RectTransform>();
            }
            else
            {
                alignTramsform = transform.parent.GetComponent<RectTransform>();
            }
            clipImg = alignTramsform.GetComponent<Image>();
            rawClipImg = transform.GetComponent<RawImage>();
        }
	}
	void Start () {
	
	}
	
	void Update () {
        if (rawClipImg != null) {
            if (alignRect != null && alignRect.Length > 3) {
                // Values are used as UV fractions as given; for example, {0.5, 0, 0.5, 1} shows
                // the right half of the texture.
                rawClipImg.uvRect = new Rect(alignRect[0],alignRect[1], alignRect[2], alignRect[3]);
                
            }
        }
    }
    void set2()
    {
        RectTransform rtf0 = GetComponent<RectTransform>();
        Vector2 size0 = rtf0.sizeDelta;
        Vector2 pos0 = rtf0.anchoredPosition;
        Vector2 size1 = alignTramsform.sizeDelta;
        Vector2 pos1 = alignTramsform.anchoredPosition;
        // The target is first set to a third of this rect's size, so the cell size below is a
        // ninth of it. A 300 by 300 rect makes the target 100 by 100 and then shrinks itself to
        // about 33 by 33.
        alignTramsform.sizeDelta = size0 / 3;
        // Layout runs when the alignment changed, or when the target's old size or position
        // differs from this rect's. size1 and pos1 are read before the resize above.
        if ((oldClipType != clipType) || (size1 != size0) || (pos0 != pos1))
        {
            switch (clipType)
            {
                // Top-left cell: this rect and the target both go to the origin.
                case ClipImageAlign.TOP_LEFT:
                    rtf0.anchoredPosition = Vector2.zero;
                    size0.x = alignTramsform.sizeDelta.x / 3;
                    size0.y = alignTramsform.sizeDelta.y / 3;
                    rtf0.sizeDelta = size0;

                    pos1.x = 0;
                    pos1.y = 0;
                    alignTramsform.anchoredPosition = pos1;
                    break;
                // Each case places this rect at the chosen column and row, offset by a third of
                // the width per column and minus a third of the height per row. It moves the
                // target by the opposite amount. For a 90-wide target, this rect goes to x 30 and
                // the target to x -30.
                case ClipImageAlign.TOP_CENTER:
                    rtf0.anchoredPosition = new Vector2(alignTramsform.sizeDelta.x / 3, 0);
                    size0.x = alignTramsform.sizeDelta.x / 3;
                    size0.y = alignTramsform.sizeDelta.y / 3;
                    rtf0.sizeDelta = size0;

                    pos1.x = -size0.x;
                    pos1.y = 0;
                    alignTramsform.anchoredPosition = pos1;
                    break;
                case ClipImageAlign.TOP_RIGHT:
                    rtf0.anchoredPosition = new Vector2(alignTramsform.sizeDelta.x * 2 / 3, 0);
                    size0.x = alignTramsform.sizeDelta.x / 3;
                    size0.y = alignTramsform.sizeDelta.y / 3;
                    rtf0.sizeDelta = size0;

                    pos1.x = -size0.x*2;
                    pos1.y = 0;
                    alignTramsform.anchoredPosition = pos1;
                    break;
                case ClipImageAlign.CENTER_LEFT:
                    rtf0.anchoredPosition = new Vector2(0, -alignTramsform.sizeDelta.y / 3);
                    size0.x = alignTramsform.sizeDelta.x / 3;
                    size0.y = alignTramsform.sizeDelta.y / 3;
                    rtf0.sizeDelta = size0;

                    pos1.x = 0;
                    pos1.y = size0.y;
                    alignTramsform.anchoredPosition = pos1;
                    break;
                // Centre cell: with a 90 by 60 target, this rect goes to (30, -20) and the target
                // to (-30, 20).
                case ClipImageAlign.CENTER_CENTER:
                    rtf0.anchoredPosition = new Vector2(alignTramsform.sizeDelta.x / 3, -alignTramsform.sizeDelta.y / 3);
                    size0.x = alignTramsform.sizeDelta.x / 3;
                    size0.y = alignTramsform.sizeDelta.y / 3;
                    rtf0.sizeDelta = size0;

                    pos1.x = -alignTramsform.sizeDelta.x / 3;
                    pos1.y = size0.y;
                    alignTramsform.anchoredPosition = pos1;
                    break;
                case ClipImageAlign.CENTER_RIGHT:
                    rtf0.anchoredPosition = new Vector2(alignTramsform.sizeDelta.x * 2 / 3, -alignTramsform.sizeDelta.y / 3);
                    size0.x = alignTramsform.sizeDelta.x / 3;
                    size0.y = alignTramsform.sizeDelta.y / 3;
                    rtf0.sizeDelta = size0;

                    pos1.x = -size0.x * 2;
                    pos1.y = size0.y;
                    alignTramsform.anchoredPosition = pos1;
                    break;
                case ClipImageAlign.BOTTOM_LEFT:
                    rtf0.anchoredPosition = new Vector2(0, -alignTramsform.sizeDelta.y * 2 / 3);
                    size0.x = alignTramsform.sizeDelta.x / 3;
                    size0.y = alignTramsform.sizeDelta.y / 3;
                    rtf0.sizeDelta = size0;

                    pos1.x = 0;
                    pos1.y = size0.y*2;
                    alignTramsform.anchoredPosition = pos1;
                    break;
                case ClipImageAlign.BOTTOM_CENTER:
                    rtf0.anchoredPosition = new Vector2(alignTramsform.sizeDelta.x / 3, -alignTramsform.sizeDelta.y * 2 / 3);
                    size0.x = alignTramsform.sizeDelta.x / 3;
                    size0.y = alignTramsform.sizeDelta.y / 3;
                    rtf0.sizeDelta = size0;

                    pos1.x = -size0.x;
                    pos1.y = size0.y * 2;
                    alignTramsform.anchoredPosition = pos1;
                    break;
                // Bottom-right cell: with a 90 by 60 target, this rect goes to (60, -40) and the
                // target to (-60, 40).
                case ClipImageAlign.BOTTOM_RIGHT:
                    rtf0.anchoredPosition = new Vector2(alignTramsform.sizeDelta.x * 2 / 3, -alignTramsform.sizeDelta.y * 2 / 3);
                    size0.x = alignTramsform.sizeDelta.x / 3;
                    size0.y = alignTramsform.sizeDelta.y / 3;
                    rtf0.sizeDelta = size0;

                    pos1.x = -size0.x*2;
                    pos1.y = size0.y * 2;
                    alignTramsform.anchoredPosition = pos1;
                    break;
                    
            }
            // Stored only after a layout, so the next call with the same alignment depends on the
            // size and position checks.
            oldClipType = clipType;
        }
    }
}
