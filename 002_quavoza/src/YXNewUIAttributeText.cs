/*
 * Shows a text label centred over this object's sprite. createObject does one of three things:
 * builds a new text item, adopts templetObject under the shared root with templetObjectSize as its
 * scale, or repositions an alignObject that was already assigned. It then passes the Text to
 * setObjectCallBack. Update re-centres the label every frame using its scaled width.
 */
using UnityEngine;
using yxgamemiddle;
using UnityEngine.UI;
public class YXNewUIAttributeText : YXNewUIAttributeBase {
    public Text textShow;
    override public void Update()
    {
        Vector3 pos = quavoza.YXMeshArray.WorldToGUIPoint(sceneCamera, transform.position);
        RectTransform rtf = alignObject.GetComponent<RectTransform>();
        Vector2 size = rtf.sizeDelta;//文本设置大小并不起作用
        // sizeDelta is in unscaled units, so it is multiplied by the local scale before it is
        // halved. A width of 200 at scale 0.5 moves the label left by 50.
        size.x *= rtf.transform.localScale.x;
        size.y *= rtf.transform.localScale.y;
        rtf.anchoredPosition = new Vector2(pos.x-size.x/2,-pos.y)+offPos;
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
            if (templetObject == null)
            {
                alignObject = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.Text, new float[] { pos.x, pos.y, size1.x, -size1.y });
            }
            else {
                // The template itself is used, not a copy, so it is moved under the shared root.
                alignObject = templetObject;
                //将对象指定到父节点
                alignObject.transform.SetParent(UIAttributeBaseObject.transform);
                RectTransform rtf = alignObject.GetComponent<RectTransform>();
                rtf.anchoredPosition = new Vector2(pos.x, -pos.y);
                rtf.transform.localScale = templetObjectSize;
                Vector3 pos2 = rtf.transform.position;
                // Only the world z is forced to 100; x and y from the anchored position are kept.
                pos2.z = 100;
                rtf.transform.position = pos2;
                Vector2 pos3 = rtf.anchoredPosition;
                Vector2 size2 = rtf.sizeDelta;
                size2.x *= rtf.transform.localScale.x;
                size2.y *= rtf.transform.localScale.y;
                pos3.x -= size2.x / 2;
                rtf.anchoredPosition = pos3;
            }
            alignObject.name = "text";
        }
        else
        {
            RectTransform rtf = alignObject.GetComponent<RectTransform>();
            rtf.anchoredPosition = new Vector2(pos.x, -pos.y);
            rtf.sizeDelta = new Vector2(size1.x, -size1.y);
        }
        textShow = alignObject.GetComponent<Text>();
        // Runs once after creation so the caller can set up the Text; it is skipped when no
        // callback is set.
        if (setObjectCallBack != null)
        {
            setObjectCallBack(textShow);
        }
    }
}
