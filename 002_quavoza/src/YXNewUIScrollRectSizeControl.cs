/*
 * Edit-mode layout for a scroll view built as this object, a child "Rect" and a grandchild
 * "Panel". It stacks Panel's children end to end along one axis, starting from the first child's
 * position, and sizes Panel to their total length. Rect and this object take the first child's
 * cross-axis size, and this object also takes Rect's length along the scroll axis.
 * YXNewUIScrollRectActiveControl on Panel is disabled during layout. In play mode, layout runs
 * again only when the child count differs from the count at the last layout.
 */
using UnityEngine;

[ExecuteInEditMode]
public class YXNewUIScrollRectSizeControl : MonoBehaviour
{
    /// <summary>
    /// True stacks items downward along y; false stacks them rightward along x.
    /// </summary>
    public bool isVScroll;
    Transform Rect;
    Transform Panel;
    Transform item;
    RectTransform RectRTf;
    RectTransform PanelRTf;
    RectTransform itemRTf;
    RectTransform RTf;
    YXNewUIScrollRectActiveControl yrc;
    /// <summary>
    /// Last world position of the first item, used to place a new first item once the old one is
    /// gone.
    /// </summary>
    Vector3 oldPos;
    /// <summary>
    /// Child count at the last layout; -1 forces the next Update to lay out again.
    /// </summary>
    int oldsize;
    bool canReferash = false;
    int oldItemCount = 0;
    // Use this for initialization
    void Awake()
    {
        Rect = this.transform.FindChild("Rect");
        Panel = Rect.FindChild("Panel");
        RectRTf = Rect.GetComponent<RectTransform>();
        PanelRTf = Panel.GetComponent<RectTransform>();
        RTf = GetComponent<RectTransform>();
        yrc = PanelRTf.GetComponent<YXNewUIScrollRectActiveControl>();

        // An empty Panel leaves item null; Update picks the first item once children appear.
        if (Panel.childCount <= 0)
        {
            oldItemCount = 0;
            return;
        }
        setFirstItem();
    }

    void setFirstItem()
    {
        item = Panel.GetChild(0);
        itemRTf = item.GetComponent<RectTransform>();
    }


    [ContextMenu("刷新坐标")]
    public void resetPosition1()
    {
        resetPosition(true);
    }

    /// <summary>
    /// Runs only after Update has set canReferash, or when forced. It moves the current first child
    /// to the previous first item's position, then lays out with isPlaying cleared and restores the
    /// flag afterwards.
    /// </summary>
    public void resetPosition(bool force = false)
    {
        if (canReferash || force)
        {
            item = Panel.GetChild(0);
            item.transform.position = oldPos;
            itemRTf = item.GetComponent<RectTransform>();
            oldsize = -1;
            bool isp = quavoza.yxpublic.isPlaying;
            quavoza.yxpublic.isPlaying = false;
            setSize();
            quavoza.yxpublic.isPlaying = isp;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        oldsize = -1;
    }

    public void Update()
    {
        int itemCount = Panel.childCount;
        if (itemCount <= 0)
        {
            return;
        }
        // oldItemCount records only the first non-zero count, so the first item is picked up once.
        if (oldItemCount == 0)
        {
            oldItemCount = itemCount;
            setFirstItem();
        }
        {
            canReferash = true;
            // A destroyed first item compares equal to null, and resetPosition then moves its
            // replacement into its place.
            if (item == null)
            {
                resetPosition();
            }
            else
            {
                oldPos = item.transform.position;
            }
            if (quavoza.yxpublic.isPlaying && oldsize == itemCount)
            {
                return;
            }
            // setSize zeroes the Panel position, so the scroll offset is saved here and restored
            // after it.
            Vector2 pos = PanelRTf.anchoredPosition;
            setSize();
            PanelRTf.anchoredPosition = pos;

        }
    }

    void setSize()
    {
        if (yrc != null)
        {
            yrc.enabled = false;
        }
        int itemCount = Panel.childCount;
        if (itemRTf != null)
        {
            float totalsize = 0;
            // This local holds the first item's position along the axis; it is not the field of
            // the same name.
            float oldsize = 0;
            for (int i = 0; i < itemCount; i++)
            {
                Transform item = Panel.GetChild(i);
                RectTransform tfRTf = item.GetComponent<RectTransform>();
                Vector2 pos = tfRTf.anchoredPosition;
                if (isVScroll)
                {
                    pos.x = 0;
                    if (i == 0)
                    {
                        oldsize = pos.y;
                    }
                    else
                    {
                        // Example: a first item at y -10 with heights 50, 40 and 30 gives y values
                        // -10, -60 and -100, and a total of 120.
                        pos.y = oldsize - totalsize;
                    }
                    tfRTf.anchoredPosition = pos;
                    totalsize += tfRTf.sizeDelta.y;
                }
                else
                {
                    pos.y = 0;
                    if (i == 0)
                    {
                        oldsize = pos.x;
                    }
                    else
                    {
                        // Horizontal items go rightward: a first item at x 5 with widths 100 and
                        // 100 gives 5 and 105, and a total of 200.
                        pos.x = oldsize + totalsize;
                    }
                    tfRTf.anchoredPosition = pos;
                    totalsize += tfRTf.sizeDelta.x;
                }
            }
            if (isVScroll)
            {
                Vector2 sizeDelta = PanelRTf.sizeDelta;
                sizeDelta.x = itemRTf.sizeDelta.x;
                sizeDelta.y = totalsize;
                PanelRTf.sizeDelta = sizeDelta;
                PanelRTf.anchoredPosition = Vector2.zero;
                float otherSize = 0;
                sizeDelta = RectRTf.sizeDelta;
                sizeDelta.x = itemRTf.sizeDelta.x;
                // Rect keeps its own length along the scroll axis, and that length is copied to
                // this object below.
                otherSize = sizeDelta.y;
                RectRTf.sizeDelta = sizeDelta;
                RectRTf.anchoredPosition = Vector2.zero;
                sizeDelta = RTf.sizeDelta;
                sizeDelta.x = itemRTf.sizeDelta.x;
                sizeDelta.y = otherSize;
                RTf.sizeDelta = sizeDelta;
            }
            else
            {
                Vector2 sizeDelta = PanelRTf.sizeDelta;
                sizeDelta.y = itemRTf.sizeDelta.y;
                sizeDelta.x = totalsize;
                PanelRTf.sizeDelta = sizeDelta;
                PanelRTf.anchoredPosition = Vector2.zero;
                float otherSize = 0;
                sizeDelta = RectRTf.sizeDelta;
                sizeDelta.y = itemRTf.sizeDelta.y;
                otherSize = sizeDelta.x;
                RectRTf.sizeDelta = sizeDelta;
                RectRTf.anchoredPosition = Vector2.zero;
                sizeDelta = RTf.sizeDelta;
                sizeDelta.y = itemRTf.sizeDelta.y;
                sizeDelta.x = otherSize;
                RTf.sizeDelta = sizeDelta;
            }
        }
        // This is stored even when itemRTf is null, so play mode will not lay out again until the
        // count changes.
        oldsize = itemCount;
        if (yrc != null)
        {
            yrc.enabled = true;
        }

    }
}
