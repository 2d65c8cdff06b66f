/*
 * Places a scrolling text item over this object's sprite. It is sized from the sprite's bounds in
 * GUI space, or an alignObject that was already assigned is moved and resized. textShow is then
 * bound to the Text on the item's child.
 */
using UnityEngine;
using yxgamemiddle;
using UnityEngine.UI;
public class YXNewUIAttributeScrollText : YXNewUIAttributeBase {
    public Text textShow;
    override public void createObject()
    {
        base.createObject();
        SpriteRenderer smr = GetComponent<SpriteRenderer>();
        Bounds bus = smr.bounds;
        Vector3 size = bus.size;
        Vector3 pos = quavoza.YXMeshArray.WorldToGUIPoint(sceneCamera, transform.position);
        Vector3 pos1 = quavoza.YXMeshArray.WorldToGUIPoint(sceneCamera, transform.position + size);
        Vector3 size1 = pos1 - pos;
        if (alignObject == null)
        {
            alignObject = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.ScrollText, new float[] { pos.x, pos.y, size1.x, -size1.y },templetObject!=null);
            alignObject.name = "text";
        }
        else
        {
            RectTransform rtf = alignObject.GetComponent<RectTransform>();
            rtf.anchoredPosition = new Vector2(pos.x, -pos.y);
            rtf.sizeDelta = new Vector2(size1.x, -size1.y);
        }
        // The text that is shown is on a child named Text, not on the item itself.
        textShow = alignObject.transform.FindChild("Text").GetComponent<Text>();
    }
}
