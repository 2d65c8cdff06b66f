/*
 * Darkens the screen behind UI while leaving up to several rectangular holes. It can work in one
 * of two ways: a per-instance copy of a material on this Image, or a full-screen rectangle drawn
 * in OnGUI when `useGUIBack` is set. Awake clones the material so the clip values set here do not
 * change the shared asset, and it zeroes five clip slots. Each Update converts the pixel rects in
 * `screenClips` into 0–1 coordinates relative to this rect and pushes them, along with `alpha`,
 * into the material.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class YXNewUIYXMaskImageControl : MonoBehaviour
{
    public System.Collections.Generic.List<Rect> screenClips;
    Material clipMatera;
    public float alpha = 0.8f;
    public float clipsAlpha;
    public bool useGUIBack;
    bool oldUseGUIBack;

    void Awake()
    {

        Image img = this.GetComponent<Image>();
        img.material = (Material)Material.Instantiate((Material)quavoza.yxpublic.Resources_Load("yxMeshMaterial/UGUIMaterial/yxBlackAlpha/yxBlackAlpha.mat", true, typeof(Material)));
        clipMatera = img.material;
        // Five slots are cleared up front. Update writes only as many slots as `screenClips` has
        // entries.
        for (int i = 0; i < 5; i++)
        {
            clipMatera.SetVector("_Clip" + i, Vector4.zero);
            clipMatera.SetFloat("_ClipAlpha" + i, clipsAlpha);
        }
        RectTransform rft = this.GetComponent<RectTransform>();

        // Moves the rect one unit left and one unit up, and grows it by two units on each axis.
        Vector2 pos = rft.anchoredPosition;
        pos.x -= 1;
        pos.y += 1;
        rft.anchoredPosition = pos;

        Vector2 pos1 = rft.sizeDelta;
        pos1.x += 2;
        pos1.y += 2;
        rft.sizeDelta = pos1;
    }

    void Start()
    {

    }
    void OnGUI()
    {
        if (useGUIBack)
        {
            // `alpha` is scaled to 0–255, so the default 0.8 becomes 204.
            quavoza.YXGraphics.g.setColor(0, (int)(alpha * 255));
            // The rectangle extends 50 units past every screen edge.
            quavoza.YXGraphics.g.fillRect(-50, -50, quavoza.yxpublic.pwidth(true) + 100, quavoza.yxpublic.pheight(true) + 100, Vector3.zero, 0, false, true, 0, false, true, null);
        }
    }
    void Update()
    {
        // The Image is toggled only when the flag changes. It is hidden while the GUI path draws,
        // so the two backgrounds never show together.
        if (oldUseGUIBack!=useGUIBack)
        {
            oldUseGUIBack = useGUIBack;
            Image img = this.GetComponent<Image>();
            if (null != img)
            {
                img.enabled = !oldUseGUIBack;
            }
        }
        if (useGUIBack)
        {
            return;
        }

        if (null != clipMatera && null != screenClips)
        {
            RectTransform thisrft = this.GetComponent<RectTransform>();
            float sx = thisrft.sizeDelta.x;
            float sy = thisrft.sizeDelta.y;
            for (int i = 0; i < screenClips.Count; i++)
            {
                // Example: on a 1000x500 rect, a clip at (100, 50) with size 200x100 gives xx =
                // 0.1, yy = 0.1, x = 0.2, y = 0.2.
                float x = screenClips[i].width / sx;
                float y = screenClips[i].height / sy;
                float xx = screenClips[i].x / sx;
                float yy = screenClips[i].y / sy;
                // The y values are flipped to a bottom-up origin, so the example above becomes
                // (0.1, 0.7, 0.3, 0.9) as (xMin, yMin, xMax, yMax).
                clipMatera.SetVector("_Clip" + i, new Vector4(xx, 1 - (yy + y), xx + x, 1 - yy));
                clipMatera.SetFloat("_ClipAlpha" + i, clipsAlpha);
            }
            clipMatera.SetFloat("_Progress", alpha);

        }
    }

}
