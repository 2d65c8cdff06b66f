/*
 * Drives one board piece: once init has reset it, each Update recomputes its row and column from
 * its sprite bounds against ybc.LeftTopAlignPos, registers it with the board and sets its draw
 * order. Update also swaps between the gray and the normal material when ybc.changeToGray flips,
 * and applies a changed type. While the piece is still falling it plays the landing animation
 * once. setTypeTo fills the shared sprite cache in ybc.AllStarSprite as it goes, and pause stops
 * all of this until init runs again.
 */
using UnityEngine;
using quavoza;

public class YXChessState : MonoBehaviour
{
    /// <summary>
    /// 显示图片动画的路径
    /// </summary>
    public const string childPath = "sp/sp";

    public YXChessBoardControl ybc;

    public int type;

    public bool isSkill;

    [HideInInspector]
    public int oldType;//用来判断是否状态变了

    public int row;

    public int line;

    [HideInInspector]
    public Vector3 size;

    [HideInInspector]
    public Vector3 center;

    [HideInInspector]
    public bool canUpdata;

    private SpriteRenderer showSpriterRender;//显示图片的渲染器

    public YXUnity2dSpriteControl y2sc;

    public object data;

    public float oldvelocityY;//上一帧的Y速度

    public GameObject chessEffect;//棋子动画

    private bool isGray;

    public bool isFirst = true;

    /// <summary>
    /// 初始化局部大小
    /// </summary>
    public void initLocalScale()
    {
        transform.localScale = Vector3.one;
        //删除动态脚本
        YXITweenLerp yxltween = transform.GetComponent<YXITweenLerp>();//删除移动动画脚本
        if (yxltween != null)//本物体中是否有该脚本
        {
            // DestroyImmediate removes the tween components at once instead of at frame end, so a
            // GetComponent later in the same frame no longer finds them.
            DestroyImmediate(yxltween);
        }
        iTween ytween = transform.GetComponent<iTween>();
        if (ytween != null)//本物体中是否有该脚本
        {
            DestroyImmediate(ytween);
        }
    }

    /// <summary>
    /// 设置透明度
    /// </summary>
    /// <param name="a"></param>
    public void setAlpha(float a)
    {
        Transform t = transform.FindChild(childPath);
        SpriteRenderer sr = t.GetComponent<SpriteRenderer>();
        Color color = sr.color;
        color.a = a;
        sr.color = color;
    }

    public void init()
    {
        initLocalScale();
        Transform t = transform.FindChild(childPath);
        y2sc = t.gameObject.GetComponent<YXUnity2dSpriteControl>();
        if (y2sc == null)
        {
            y2sc = t.gameObject.AddComponent<YXUnity2dSpriteControl>();
        }
        // Resets the child sprite to action 0, frame 0, before the landing check in Update can
        // move it to action 3.
        y2sc.setActionTo(0, 0);
        setIsSkill(false);
        row = -1;
        line = 0;
        size = Vector3.zero;
        center = Vector3.zero;
        showSpriterRender = null;
        canUpdata = true;
        isFirst = true;
    }

    /// <summary>
    /// 暂停,主要是为加载碰撞器做毕保护
    /// </summary>
    public void pause()
    {
        // Only init sets canUpdata back to true.
        canUpdata = false;
    }

    void Start()
    {
        init();
    }

    void Update()
    {
        if (ybc == null)
        {
            return;
        }
        if (!canUpdata)
        {
            return;
        }
        updateRow();//刷新行数和层级
        //判断是否要灰色元件
        bool isGrays = ybc.changeToGray();
        // The color and material are only written when the gray state changes, not every frame.
        if (isGray != isGrays)
        {
            Color color = isGrays ? Color.black : Color.white;
            Material m = isGrays ? paintCanvas.pcanvas.defaultObject.Material_GrayColor : paintCanvas.pcanvas.defaultObject.Material_Sprites_Default;
            showSpriterRender.color = color;
            showSpriterRender.material = m;
            isGray = isGrays;
        }
        if (oldType != type)
        {
            setTypeTo(type);
        }
        // canCreateChess is indexed by the column worked out in updateRow. Once the landing has
        // played and that column is blocked, velocity tracking is skipped.
        if (!ybc.canCreateChess[line] && !isFirst)
        {
            return;
        }
        Rigidbody2D rb = gameObject.GetComponent<Rigidbody2D>();
        Vector2 v2 = rb.velocity;
        // This fires at most once per init, on the first frame the vertical speed changes and lies
        // within ±0.5. For example, going from -3 to 0.2 triggers it, but 0.2 to 0.2 does not.
        if (oldvelocityY != v2.y && v2.y <= 0.5f && v2.y >= -0.5f && isFirst)//如果两个Yi 的速度不同，而且Y的速度接近为0
        {
            y2sc.setActionTo(3, 2);//设置降落动画
            isFirst = false;
        }
        oldvelocityY = v2.y;
    }

    /// <summary>
    /// 设置一个类型
    /// </summary>
    public void setTypeTo(int type)
    {
        // Setting oldType at the same time stops Update from calling this again for the same type.
        oldType = this.type = type;
        //显示图片
        showSpriterRender = transform.FindChild(childPath).GetComponent<SpriteRenderer>();
        // The cache index is type minus 1, so types start at 1. The first piece of each type
        // spawns a template just to read its sprite, then destroys it.
        if (ybc.AllStarSprite[type - 1] == null)
        {
            GameObject g = ybc.getChessManTypeObject(type);//然后获取一份这个游戏对象
            SpriteRenderer sr = g.transform.FindChild(childPath).GetComponent<SpriteRenderer>();//然后找到这个游戏对象的渲染器
            ybc.AllStarSprite[type - 1] = sr.sprite;//将图片缓存起来
            yxpublic.Destroy(g, false, 0f);
        }
        showSpriterRender.sprite = ybc.AllStarSprite[type - 1];
    }

    /// <summary>
    /// 刷新行数
    /// </summary>
    public void updateRow()
    {
        //刷新行数
        SpriteRenderer br = GetComponent<SpriteRenderer>();
        center = br.bounds.center;//得到中心点
        size = br.bounds.size;//得到大小
        // With an anchor center at y 4, a cell height of 1 and this piece's center at y 1.9, the
        // value is round(2.1), which gives row 2. Rows grow downward and columns grow to the
        // right.
        row = (int)Mathf.Round((ybc.LeftTopAlignPos.center.y - center.y) / ybc.LeftTopAlignPos.size.y);
        line = (int)Mathf.Round((center.x - ybc.LeftTopAlignPos.center.x) / ybc.LeftTopAlignPos.size.x);
        ybc.addGameObjectToChessManArray(this);//添加到棋盘中去
        if (showSpriterRender == null)
        {
            showSpriterRender = transform.FindChild(childPath).GetComponent<SpriteRenderer>();
        }
        // Using the row as the sorting order draws lower rows in front of higher ones.
        showSpriterRender.sortingOrder = row;//设置行数
    }

    /// <summary>
    /// 动画播放完回敢
    /// </summary>
    /// <param name="method"></param>
    private void allComplete(string method)
    {
        if (chessEffect != null)
        {
            chessEffect.SetActive(false);
        }
        // The layer change is applied with the recursive flag set, so it reaches the child objects
        // too.
        MathC.setLayer(gameObject, MathC.getNameToLayer("SceneCamera2D"), true);
        initLocalScale();
        gameObject.SetActive(false);
        ybc.addStartTypeCount(type);
        //进行数量加1
        ybc.uiplay.setAngerActionAnimator(type, 1, false);
    }

    /// <summary>
    /// 变为技能星星
    /// </summary>
    public void changeToSkillStar(int types)
    {
        if (types != type)
        {
            setTypeTo(types);
        }
        setIsSkill(true);
    }

    public void setIsSkill(bool isSkill1)
    {
        if (isSkill1)
        {
            isSkill = true;
            // Skill stars are shown at half opacity and normal pieces at full opacity.
            setAlpha(0.5f);
        }
        else
        {
            isSkill = false;
            setAlpha(1f);
        }
    }

    public void OnDestroy()
    {
        if (chessEffect != null)
        {
            // The effect object is destroyed along with the piece.
            yxpublic.Destroy(chessEffect, false, 0f);
        }
    }
}
