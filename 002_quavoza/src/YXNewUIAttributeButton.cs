/*
 * Builds a button over this object's sprite and forwards its clicks. createObject converts two
 * corners of the sprite's bounds into GUI space to get a position and size. It then creates a
 * button item of that size, or moves and resizes an alignObject that was already assigned. Clicks
 * reach ButtonClick through OnButtonClick.
 */
using UnityEngine;
using System;
using yxgamemiddle;
using UnityEngine.UI;
public class YXNewUIAttributeButton : YXNewUIAttributeBase {
    public Button button;
    public Action<GameObject> ButtonClick;
    override public void createObject()
    {
        base.createObject();
        SpriteRenderer smr = GetComponent<SpriteRenderer>();
        Bounds bus = smr.bounds;
        Vector3 size = bus.size;
        Vector3 pos = quavoza.YXMeshArray.WorldToGUIPoint(sceneCamera, transform.position);
        Vector3 pos1 = quavoza.YXMeshArray.WorldToGUIPoint(sceneCamera, transform.position + size);
        // Size is the difference between the two converted corners and its y is negated when used.
        // For example, corners (100, 200) and (180, 140) give a 80 by 60 rect.
        Vector3 size1 = pos1 - pos;
        if (alignObject == null) {
            alignObject = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.B, new float[] { pos.x, pos.y, size1.x, -size1.y },templetObject!=null);
            alignObject.name = "button";
        }
        else {
            RectTransform rtf = alignObject.GetComponent<RectTransform>();
            rtf.anchoredPosition = new Vector2(pos.x,-pos.y);
            rtf.sizeDelta = new Vector2(size1.x,-size1.y);
        }
        button = alignObject.GetComponent<Button>();

        EventTriggerListener.Get(button.gameObject).onClick = OnButtonClick;
    }
    private void OnButtonClick(GameObject go) { 
        if (ButtonClick != null) {
            ButtonClick(go);
        }
    }
}
