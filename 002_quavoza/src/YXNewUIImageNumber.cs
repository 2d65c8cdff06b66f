/*
 * Shows an integer as a row of RawImage digits cut from one strip texture. Child 0 is the
 * template, and extra digits are cloned from it. Update polls the number, the spacing and both
 * alignment fields, and calls setNumber when any of them differs from the copy saved last time.
 * setNumber first removes the previous alignment shift from every child. It then lays out and
 * textures each digit, drops surplus children, and computes and applies a new shift from the total
 * width. Every child is kept at world z 100.
 */
using UnityEngine;
using UnityEngine.UI;
using quavoza;

public class YXNewUIImageNumber : MonoBehaviour
{

    public int number = 0;

    [HideInInspector]
    public int oldNumber;

    /// <summary>
    /// UV rect of one digit cell as x, y, width and height; index 3 is also the vertical step
    /// between cells.
    /// </summary>
    public float[] uvRect;

    /// <summary>
    /// Number of digit cells stacked vertically in the texture.
    /// </summary>
    public int imgCutCount;

    public YXGraphics.Anchor_L alignX = YXGraphics.Anchor_L.LEFT;
    public YXGraphics.Anchor_R alingY = YXGraphics.Anchor_R.TOP;

    /// <summary>
    /// Extra horizontal gap between digits, added on top of each image width.
    /// </summary>
    public int offx =0;


    [HideInInspector]
    public int oldoffx;

    [HideInInspector]
    public YXGraphics.Anchor_L oldAnchorX;
    [HideInInspector]
    public YXGraphics.Anchor_R oldAnchorY;
    [HideInInspector]
    public int anchorOffx = 0;
    [HideInInspector]
    public int anchorOffy = 0;

    // Use this for initialization
    void Start()
    {
        // Keeps only the first child, which serves as the template for every digit.
        while (transform.childCount > 1)
        {
            DestroyImmediate(transform.GetChild(transform.childCount - 1).gameObject);
        }
        oldoffx = 0;
        oldNumber = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (oldNumber != number || offx != oldoffx || oldAnchorX != alignX || oldAnchorY != alingY)
        {
            setNumber();
            oldNumber = number;
        }
    }
    public void setNumber(int number1)
    {
        number = number1;
        setNumber();
    }
    public void setNumber()
    {
        string strNumber = number.ToString();
        int amount = strNumber.Length;
        int[] numberArray = new int[amount];
        int oldAmount = gameObject.transform.childCount;
        // Undoes the previous alignment shift so positions are back to the unaligned,
        // left-to-right layout.
        for (int i = 0; i < oldAmount; i++)
        {
            Transform tf = gameObject.transform.GetChild(i);
            RectTransform tf1 = tf.GetComponent<RectTransform>();
            Vector3 pos1 = tf1.anchoredPosition;
            pos1.x -= anchorOffx;
            pos1.y += anchorOffy;
            pos1.z = 0;
            tf1.anchoredPosition = pos1;
            // Passing the position through a Vector2 sets world z to 0 before it is forced to 100.
            Vector2 pos = tf1.position;
            tf1.position = pos;
            Vector3 v3 = tf.position;
            v3.z = 100;
            tf.position = v3;
        }

        GameObject img = gameObject.transform.GetChild(0).gameObject;
        for (int i = 0; i < numberArray.Length; i++)
        {
            numberArray[i] = int.Parse(strNumber[i].ToString());
            RawImage rimg = img.GetComponent<RawImage>();
            // Existing children are reused. When the spacing changed, each one moves by the
            // difference times its index; for example, offx going from 2 to 5 moves the third
            // digit (i = 2) right by 6.
            if (i < oldAmount)
            {
                img = gameObject.transform.GetChild(i).gameObject;
                img.SetActive(true);
                if (oldoffx != offx)
                {
                    RectTransform rt = img.GetComponent<RectTransform>();
                    Vector3 pos = rt.anchoredPosition;
                    pos.x += (offx - oldoffx) * i;
                    pos.z = 0;
                    rt.anchoredPosition = pos;
                    Vector3 v3 = rt.position;
                    v3.z = 100;
                    rt.position = v3;
                }
            }
            else
            {
                // Extra digits are cloned from the previous digit and placed one image width plus
                // offx to its right.
                RectTransform rt1 = img.GetComponent<RectTransform>();
                GameObject go = Instantiate(img);
                go.transform.SetParent(gameObject.transform);
                go.transform.localScale = Vector3.one;
                RectTransform rt2 = go.GetComponent<RectTransform>();
                rt2.anchoredPosition = rt1.anchoredPosition;
                Vector3 pos = rt2.anchoredPosition;
                pos.x += rt1.sizeDelta.x;
                pos.x += offx;
                pos.z = 0;
                rt2.anchoredPosition = pos;
                img = go;
                Vector2 tt = rt2.position;
                rt2.position = tt;
                Vector3 v3 = rt2.position;
                v3.z = 100;
                rt2.position = v3;
            }
            rimg = img.GetComponent<RawImage>();
            // Cells are counted from the bottom of UV space, so digit d sits at row imgCutCount -
            // d - 1. With 10 cells of height 0.1, digit 3 gets a v offset of 0.6 and digit 0 gets
            // the top row.
            float temp = uvRect[3] * (imgCutCount - numberArray[i] - 1);
            rimg.uvRect = new Rect(uvRect[0], uvRect[1] + temp, uvRect[2], uvRect[3]);
            if (i == numberArray.Length - 1)
            {
                // After the last digit, children beyond the new digit count are hidden and handed
                // to yxpublic.Destroy.
                for (int j = numberArray.Length; j < oldAmount; j++)
                {
                    img = gameObject.transform.GetChild(j).gameObject;
                    img.SetActive(false);
                    yxpublic.Destroy(img, false);
                }
            }
        }

        oldoffx = offx;

        oldAmount = amount;
        // Both anchor enums are OR-ed into one flag value for the MathC anchor helpers.
        int t = (int)alignX | (int)alingY;

        RectTransform rect = img.GetComponent<RectTransform>();
        // Width of the whole row without a trailing gap: three 20-wide digits with offx 2 give 22
        // × 3 − 2 = 64.
        float width = (rect.sizeDelta.x + offx) * oldAmount - offx;
        float height = rect.sizeDelta.y;
        anchorOffx = MathC.getAnchorX(0, (int)(width), t);
        anchorOffy = MathC.getAnchorY(0, (int)(height), t);
        for (int i = 0; i < oldAmount; i++)
        {
            Transform tf = gameObject.transform.GetChild(i);
            RectTransform tf1 = tf.GetComponent<RectTransform>();
            Vector3 pos1 = tf1.anchoredPosition;
            pos1.x += anchorOffx;
            pos1.y -= anchorOffy;
            pos1.z = 0;
            tf1.anchoredPosition = pos1;
            Vector2 pos = tf1.position;
            tf1.position = pos;
            Vector3 v3 = tf.position;
            v3.z = 100;
            tf.position = v3;
        }

        oldAnchorX = alignX;
        oldAnchorY = alingY;
    }
}
