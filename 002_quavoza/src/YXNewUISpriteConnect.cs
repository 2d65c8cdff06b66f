/*
 * Keeps a UI Image child overlaid on its parent SpriteRenderer. Update watches the parent's
 * position, scale, sprite and colour. On any change, setTransform projects the sprite bounds into
 * GUI coordinates, sets the child's anchored position and size to that rectangle, and copies the
 * sprite and colour. The child also takes the parent's name.
 */
using UnityEngine;
using quavoza;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Assets.Scripts;

[ExecuteInEditMode]
public class YXNewUISpriteConnect : MonoBehaviour
{
    
    /// <summary>
    /// Parent state at the last sync; a mismatch in any of these fields triggers setTransform.
    /// </summary>
    Vector3 oldPos;
    Vector3 localScale;
    Sprite oldsp;
    Color oldcolor;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Transform parent = transform.parent;
        if (parent == null)
        {
            return;
        }
        SpriteRenderer rndr = parent.GetComponent<SpriteRenderer>();
        if (rndr == null || rndr.sprite == null)
        {
            return;
        }
        if (oldPos != parent.position
            || localScale != parent.localScale
            || rndr.sprite != oldsp || rndr.color != oldcolor)
        {
            setTransform(transform);
            oldPos = parent.position;
            localScale = parent.localScale;
            oldsp = rndr.sprite;
            oldcolor = rndr.color;
        }
    }

    /// <summary>
    /// 根据SpriteRender设置位置  transform的父节点必须为 SpriteRenderer
    /// 设置transform的坐标 使转换后的GUI坐标与SpriteRenderer处于一致
    /// </summary>
    /// <param name="transform">子节点</param>
    static void setTransform(Transform transform)
    {
        Transform parent = transform.parent;
        if (parent == null)
        {
            return;
        }

        SpriteRenderer rndr = parent.GetComponent<SpriteRenderer>();
        if (rndr == null)
        {
            return;
        }
        if (rndr.sprite == null)
        {
            Image im = transform.GetComponent<Image>();
            if (im != null)
            {
                Color c = im.color;
                c.a = 0;
                im.color = c;
            }
            return;
        }
        // The parent's rotation is cleared while the bounds are read and restored at the end.
        Quaternion q = parent.rotation;
        parent.rotation = Quaternion.identity;
        transform.name = parent.name;

        Camera camera = paintCanvas.getDefaultCamera();
        Canvas canvas = paintCanvas.getCanvas();

        Vector3 strPos2 = YXMeshArray.WorldToGUIPoint(camera, parent.position);
        Vector3 strPos3 = YXMeshArray.WorldToGUIPoint(camera, rndr.bounds.max);
        Vector3 strPos4 = YXMeshArray.WorldToGUIPoint(camera, rndr.bounds.min);
        
        // Size is the absolute difference between the projected max and min corners, so the axis
        // direction in GUI space does not matter.
        Vector3 size = strPos3 - strPos4;
        size.x = Mathf.Abs(size.x);
        size.y = Mathf.Abs(size.y);
        // The rectangle's origin takes x from the projected min corner and y from the projected
        // max corner.
        strPos4.y = strPos3.y;
        Rect rect = new Rect(strPos4.x, strPos4.y, size.x, size.y);
        RectTransform rtf = transform.GetComponent<RectTransform>();
        //用锚点定位解决大小问题  先设置代填补的UI为顶层 隐藏相机的渲染信息
        //然后再设置为相机布局里
        transform.parent = canvas.transform;
        transform.localScale = Vector3.one;
        transform.rotation = Quaternion.identity;
        // The anchored position is set while the child sits under the canvas, so it is measured in
        // canvas space. Reparenting through the parent property afterwards keeps the world
        // position.
        transform.position = strPos4;
        Vector2 pp = rtf.anchoredPosition;
        pp.x = rect.x;
        pp.y = -rect.y;
        rtf.anchoredPosition = pp;
        transform.parent = parent;
        // The size is applied after the child is back under the sprite's parent.
        rtf.sizeDelta = new Vector2(rect.width, rect.height);
        Image img = transform.GetComponent<Image>();
        if (img != null)
        {
            img.sprite = rndr.sprite;
            img.color = rndr.color;
        }
        parent.rotation = q;
        //定位完成后 取消为顶级 并设置父节点
    }
}
