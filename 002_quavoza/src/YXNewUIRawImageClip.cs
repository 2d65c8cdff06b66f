/*
 * Edit-mode helper that tiles this RawImage's rectangle with child RawImages showing nine-slice
 * pieces of the same texture. fillRect is split into a 3×3 grid of cells. Update walks these cells
 * across sizeDelta, picks the corner, edge or centre slice for each, and snaps the last row and
 * column flush to the far edges. Children are reused, created or destroyed so their count matches
 * the number of cells. Nothing runs while yxpublic.isPlaying is set.
 */
using UnityEngine;
using UnityEngine.UI;
using quavoza;

[ExecuteInEditMode]
public class YXNewUIRawImageClip : MonoBehaviour
{

    RectTransform[] allchild;
    /// <summary>
    /// UV rects (x, y, width, height) of the nine slices in reading order: 0 top-left, 2 top-right,
    /// 4 centre, 6 bottom-left, 8 bottom-right. UV y grows upward, so the top row starts at 2/3.
    /// </summary>
    [HideInInspector]
    public float[][] align = {
                                 new float[]{ 0   ,2f/3  ,(float)1/3,(float)1/3},
                                 new float[]{ 1/3f,2f/3  ,(float)1/3,(float)1/3},
                                 new float[]{ 2f/3,2f/3  ,(float)1/3,(float)1/3},
                                 new float[]{   0 ,(float)1/3,(float)1/3,(float)1/3},
                                 new float[]{ 1/3f,(float)1/3,(float)1/3,(float)1/3},
                                 new float[]{ 2f/3,(float)1/3,(float)1/3,(float)1/3},
                                 new float[]{   0 ,  0     ,(float)1/3,(float)1/3},
                                 new float[]{ 1/3f,  0     ,(float)1/3,(float)1/3},
                                 new float[]{ 2f/3,  0     ,(float)1/3,(float)1/3},
                             };
    /// <summary>
    /// Size that is split into thirds to give the cell size of each tile.
    /// </summary>
    public Vector2 fillRect = new Vector2(100, 100);
    // Use this for initialization
    void OnEnable()
    {

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (yxpublic.isPlaying)
        {
            return;
        }
        RectTransform rect = GetComponent<RectTransform>();
        Vector2 size = rect.sizeDelta;
        Vector2 pos = rect.anchoredPosition;

        float perx = fillRect.x / 3;
        float pery = fillRect.y / 3;
        // A zero or negative step would keep the loops below from ever advancing.
        if (perx <= 0 || pery <= 0)
        {
            return;
        }
        int showchildindex = 0;


        // Example: size 200×90 with fillRect 90×90 gives 30-unit cells, with rows at 0, 30, 60 and
        // columns from 0 to 180. Row 60 counts as the bottom row, and column 180 is moved back to
        // x 170 so the last column ends at the edge.
        for (float roww = 0; roww < size.y; roww += pery)
        {
            for (float coll = 0; coll < size.x; coll += perx)
            {
                Transform img;
                if (showchildindex < transform.childCount)
                {
                    img = transform.GetChild(showchildindex);
                    img.gameObject.SetActive(true);
                }
                else
                {
                    // New tiles come from the shared factory, and its extension component is
                    // removed so the tile is a plain RawImage.
                    GameObject iii = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.RawImage);
                    iii.transform.parent = transform;
                    img = iii.transform; ;
                    YXNewUIExtendAttribute a = img.GetComponent<YXNewUIExtendAttribute>();
                    DestroyImmediate(a);
                }
                RawImage rimg = img.GetComponent<RawImage>();
                rimg.texture = GetComponent<RawImage>().texture;
                RectTransform rz = img.GetComponent<RectTransform>();
                Vector2 sizez = rz.sizeDelta;
                Vector2 posz = rz.anchoredPosition;
                sizez = fillRect / 3;
                // One extra unit makes neighbouring tiles overlap slightly.
                rz.sizeDelta = sizez + new Vector2(1, 1);
                // Rows go downward, so they are placed at negative y.
                rz.anchoredPosition = new Vector2(coll, -roww);
                float[] uv = null;
                // Corners are tested before edges. When there is only one row, roww 0 matches the
                // top tests first, so top slices are used.
                if (coll == 0 && roww == 0)
                {
                    uv = align[0];
                }
                else if (coll == 0 && roww >= (size.y - pery))
                {
                    uv = align[6];
                    rz.anchoredPosition = new Vector2(coll, -(size.y - pery));
                }
                else if (roww == 0 && coll < (size.x - perx))
                {
                    uv = align[1];
                }
                else if (roww == 0 && coll >= (size.x - perx))
                {
                    uv = align[2];
                    rz.anchoredPosition = new Vector2(size.x - perx, -roww);
                }
                else if (roww >= (size.y - pery) && coll >= (size.x - perx))
                {
                    uv = align[8];
                    rz.anchoredPosition = new Vector2(size.x - perx, -(size.y - pery));
                }
                else if (roww >= (size.y - pery))
                {
                    uv = align[7];
                    rz.anchoredPosition = new Vector2(coll, -(size.y - pery));
                }
                else if (coll == 0)
                {
                    uv = align[3];
                }
                else if (coll < (size.x - perx))
                {
                    uv = align[4];
                }
                else if (coll >= (size.x - perx))
                {
                    uv = align[5];
                    rz.anchoredPosition = new Vector2(size.x - perx, -roww);
                }

                img.transform.localScale = Vector3.one;
                Vector3 v3 = img.transform.position;
                v3.z = 100;
                img.transform.position = v3;

                RawImage rawimg = img.GetComponent<RawImage>();
                if (rawimg != null)
                {
                    rawimg.uvRect = new Rect(uv[0], uv[1], uv[2], uv[3]);
                }

                showchildindex++;
            }
        }

        // Destroying a child shrinks childCount, so the index does not advance.
        for (; showchildindex < transform.childCount; )
        {
            Transform img = transform.GetChild(showchildindex);
            DestroyImmediate(img.gameObject);
        }
    }
}
