/*
 * Places an image item over this object's sprite. Its size comes from the sprite's bounds
 * converted into GUI space. When alignObject is already assigned it is moved and resized instead
 * of created, and its Image is then kept in image.
 */
using UnityEngine;
using yxgamemiddle;
using UnityEngine.UI;
public class YXNewUIAttributeImage : YXNewUIAttributeBase
{
    public Image image;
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
            alignObject = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.IMAGE, new float[] { pos.x, pos.y, size1.x, -size1.y },templetObject!=null);
            alignObject.name = "image";
        }
        else
        {
            RectTransform rtf = alignObject.GetComponent<RectTransform>();
            rtf.anchoredPosition = new Vector2(pos.x, -pos.y);
            rtf.sizeDelta = new Vector2(size1.x, -size1.y);
        }
        // GetComponent returns null here if the item has no Image, and image is left null in that
        // case.
        image = alignObject.GetComponent<Image>();
    }
}
