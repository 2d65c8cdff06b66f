/*
 * Shows a loading bar centred horizontally over this object and starts it full. createObject
 * creates the bar from templetObject, or repositions an alignObject that was already assigned. It
 * then parents the bar under the shared root and sets value to 1. Update moves the bar left by
 * half its width every frame, so the middle of the bar follows the object.
 */
using UnityEngine;
using yxgamemiddle;
using UnityEngine.UI;
public class YXNewUIAttributeLifeBar : YXNewUIAttributeBase {

    public YXNewUIYXLoadingControl loading;
    override public void Update()
    {
        Vector3 pos = quavoza.YXMeshArray.WorldToGUIPoint(sceneCamera, transform.position);
        RectTransform rtf = alignObject.GetComponent<RectTransform>();
        Vector2 size = rtf.sizeDelta;
        // Subtracting half the width centres the bar: at pos.x 300 with a width of 120, the left
        // edge goes to 240.
        rtf.anchoredPosition = new Vector2(pos.x - size.x / 2, -pos.y)+offPos;


    }
    override public void createObject() {
        base.createObject();
        SpriteRenderer smr = GetComponent<SpriteRenderer>();
        Bounds bus = smr.bounds;
        Vector3 size = bus.size;
        Vector3 pos = quavoza.YXMeshArray.WorldToGUIPoint(sceneCamera, transform.position);
        Vector3 pos1 = quavoza.YXMeshArray.WorldToGUIPoint(sceneCamera, transform.position + size);
        Vector3 size1 = pos1 - pos;
        if (alignObject == null)
        {
            alignObject = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.YXLoading, new float[] { pos.x, pos.y, size1.x, -size1.y },true,templetObject);
            alignObject.name = "life";
            RectTransform rtf = alignObject.GetComponent<RectTransform>();
            Vector2 pos2 = rtf.anchoredPosition;
            Vector2 size2 = rtf.sizeDelta;
            pos2.x -= size2.x / 2;
            rtf.anchoredPosition = pos2;
        }
        else
        {
            RectTransform rtf = alignObject.GetComponent<RectTransform>();
            // A bar that was already assigned is placed 6 units higher and given a tenth of the
            // sprite's converted height.
            rtf.anchoredPosition = new Vector2(pos.x, -pos.y+6);
            rtf.sizeDelta = new Vector2(size1.x, -size1.y/10);
        }
        alignObject.transform.SetParent(UIAttributeBaseObject.transform);
        loading = alignObject.GetComponent<YXNewUIYXLoadingControl>();
        loading.value = 1;
    }
}
