/*
 * Holds one scene's map, sprites and path and gives subclasses shared helpers: velocity from a
 * shooter to a target, spawning a bullet by direction code, drawing per-frame attribute overlays,
 * looking up images by name, and scrolling text that is too wide for its box. Most drawing helpers
 * take per-sprite data from the sprite's `yxd` and look up tables through `mvs.loadObject`. Scroll
 * and tick state lives in arrays that the caller or the attribute data owns, so it carries over
 * between frames. The virtual methods at the end are hooks with neutral defaults for subclasses to
 * override.
 */
using UnityEngine;
using quavoza;

public class YXScene {
    public bool canshowVirtureKey = false;    //可以显示虚拟(作用不大)

    public long averageframeRate = 0;		//平均帧速度
    public long averageframeRateIndex = 0;


    /// <summary>
    /// Owned by the scene: `dispose` disposes it and sets it to null, so code after disposal must
    /// null-check it.
    /// </summary>
    public YXPath yxpath;                 //路径控制
    public MySprite ms;                 //场景精灵
    public YXEditMap nmap;              //场景地图
    /// <summary>
    /// One-element arrays, like the load indices below, let a callee change the value in place,
    /// since an array element can be passed and updated where a plain field cannot.
    /// </summary>
    public long[] keyTimelag = new long[1];
    public byte iswin = 0;          //是否胜利
    /// <summary>
    /// dispose
    /// </summary>
    public virtual void dispose() {
        if (nmap != null) {
            nmap.dispose();
            nmap = null;
        }
        if (ms != null) {
            ms.dispose();
            ms = null;
        }
        if (yxpath != null) {
            yxpath.dispose();
            yxpath = null;
        }
        // Runs after the map, sprites and path are released, whether or not any of them was set.
        MathS.DestroyUnload();
    }
    //脚本
    public long[] uptime = new long[1];
    protected int[] loadIndex = new int[1];
    protected int[] loadspindex = new int[1];
    protected int[] loadspindex2 = new int[1];
    public bool canUseVirtualKey = false;	//可使用虚拟键
    public bool showBack = false;
    public const bool CHECKCOLLIDE_BULLET_BALK_ = true;	//子弹碰到障碍物则爆炸
    public bool showWinOrOver = false;	//显示输赢界面

    //保存时单独处理
    public bool isGameOverSave = false;			//游戏失败保存
    public int useTime = 0;			//场景时间

    public int curScene;			//场景进度0表示cut场景,1~10 为跑酷;11~12battle1|13~14battle2.....
    /// <summary>
    /// 描述最终结果的击杀数量变量名
    /// </summary>
    public int allfen = 0;
    /// <summary>
    /// 基地
    /// </summary>
    public BrewGameSprite mendian = null;

    public bool changeSceneing = false;		//正在改变场景
    public YXScene() {
        keyTimelag[0] = 0L;
        loadIndex[0] = 0;
        loadspindex[0] = 0;
        loadspindex2[0] = 0;
        showBack = false;
        // The virtual-key flag copies the global setting once, at construction; later changes to
        // `pvs.useVirtualKey` do not reach an existing scene.
        canUseVirtualKey = pvs.useVirtualKey;
    }
    //--------------------------------手指滑动视野-----------------------------
    protected bool moveViewIng = false;
    protected int viewOldX;
    protected int viewOldY;
    protected long[] fps = new long[3];
    /// <summary>
    /// 切换视点
    /// </summary>
    public void setView() {
        // Toggle. The first call saves the current view, and the next call moves the view back to
        // that saved spot; e.g. view (120,40) saved, dragged to (300,90), second call returns to
        // (120,40).
        if (!moveViewIng) {
            viewOldX = nmap.viewX;
            viewOldY = nmap.viewY;
        }
        else {
            nmap.setViewToPosition(viewOldX, viewOldY, 0, false);
        }
        moveViewIng = !moveViewIng;
    }
    /// <summary>
    /// 是否能打子弹
    /// </summary>
    /// <param name="bullet"></param>
    /// <param name="ms1"></param>
    /// <returns></returns>
    public bool isCanAttackBullet(long[] bullet, BrewGameSprite ms1) {
        // `bullet[0]` holds a sprite type; a bullet never hits a null sprite or one whose `spType`
        // equals it.
        if (ms1 == null || ms1.spType == bullet[0]) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 获取速度
    /// </summary>
    /// <param name="spX"></param>
    /// <param name="spY"></param>
    /// <param name="toX"></param>
    /// <param name="toY"></param>
    /// <param name="xspeed"></param>
    /// <param name="yspeed"></param>
    /// <param name="speed"></param>
    public void getSpeed(int spX, int spY, int toX, int toY, int[] xspeed, int[] yspeed, int speed) {
        // Offsets are position minus target, so a positive offset means the target lies toward
        // smaller coordinates and the speed must be negative on that axis.
        int offx = spX - toX;
        int offy = spY - toY;
        // A purely vertical or horizontal shot points its speed toward toY or toX; a zero offset
        // on both axes also lands here and gets a positive yspeed.
        if (offx == 0) {
            xspeed[0] = 0;
            yspeed[0] = offy > 0 ? -speed : speed;
            return;
        }
        else if (offy == 0) {
            xspeed[0] = offx > 0 ? -speed : speed;
            yspeed[0] = 0;
            return;
        }
        /*
         * 假设偏移为两角边比例平行,为了和单子弹偏移角度一致，所以就取平均值，如果想大点,保证打得到的准确度大点，则取90度
         * 反之，精度小点，则取270度
         */
        long xx = Mathf.Abs(offx);
        long yy = Mathf.Abs(offy);
        // Tangent of the angle scaled by 1000 in integer math; e.g. offx=-4, offy=2 gives xx=4,
        // yy=2, tgv=500, and both signs then stay positive because both offsets are negative.
        long tgv = yy * 1000 / xx;
        int alpha = (YXMath.atan(tgv));     //+875for90   -875for270
        xspeed[0] = (int)(speed * YXMath.cos(alpha));
        yspeed[0] = (int)(speed * YXMath.sin(alpha));
        // The angle only describes the first quadrant; the signs are restored here from the
        // offsets, so the vector points from (spX,spY) toward (toX,toY).
        if (offx > 0) {
            xspeed[0] = -xspeed[0];
        }
        if (offy > 0) {
            yspeed[0] = -yspeed[0];
        }
    }
    /// <summary>
    /// 增加子弹
    /// </summary>
    /// <param name="bs"></param>
    /// <param name="bullet"></param>
    public void addBullet(BrewGameSprite bs, BrewGameSprite bullet,
        int cx, int cy, int distance = -1) {
        int direction = bs.direction;
        // Holds x, y, direction triples; the loop steps by 3 over `len` entries, and with `len`
        // set to 3 exactly one bullet is spawned at (cx,cy) using the shooter's direction.
        int[] pos = new int[100];
        int len = 0;
        int speed, xspeed, yspeed;
        int i = bullet.spIndex;
        pos[0] = cx;
        pos[1] = cy;
        pos[2] = direction;
        len = 3;
        for (int j = 0; j < len; j += 3) {
            speed = bullet.speed;
            xspeed = yspeed = 0;
            // Overwrites the `spIndex` assigned above, so the sprite index plays no part in the
            // speed.
            i = pos[j + 2];
            // Direction codes 0–3 move along one axis (−x, +x, −y, +y) and 4–7 along both
            // diagonals. Any other code leaves both speeds at 0, and the bullet is still added,
            // but stationary.
            switch (i) {
                case 0:
                    yspeed = 0;
                    xspeed = -speed;
                    break;
                case 1:
                    yspeed = 0;
                    xspeed = speed;
                    break;
                case 2:
                    xspeed = 0;
                    yspeed = -speed;
                    break;
                case 3:
                    xspeed = 0;
                    yspeed = speed;
                    break;
                case 4:
                    xspeed = -speed;
                    yspeed = -speed;
                    break;
                case 5:
                    xspeed = speed;
                    yspeed = speed;
                    break;
                case 6:
                    xspeed = speed;
                    yspeed = -speed;
                    break;
                case 7:
                    xspeed = -speed;
                    yspeed = speed;
                    break;
            }
            // `distance` defaults to -1 and is forwarded unchanged to the sprite manager.
            ms.addBullet(bs, bullet, pos[j], pos[j + 1], xspeed, yspeed, distance);
        }
    }
    public void paintSpriteBullet(YXGraphics g) {
    }
    /// <summary>
    /// 绘制精灵附加属性
    /// </summary>
    /// <param name="g"></param>
    /// <param name="bs"></param>
    /// <param name="frameIndex"></param>
    /// <param name="normalPos"></param>
    public void drawFrameAttribute(YXGraphics g, BrewGameSprite bs, int frameIndex, bool normalPos, bool ismesh) {
        // Nothing is drawn when the sprite data has no free-rect counts; otherwise every free rect
        // of the frame is drawn with a null position, so each one computes its own.
        if (bs.yxd.frameFreeRectsLens != null) {
            int lens = bs.yxd.frameFreeRectsLens[frameIndex];
            for (int i = 0; i < lens; i++) {
                drawFrameAttribute(g, bs, i, frameIndex, null, normalPos, ismesh);
            }
        }
    }
    /// <summary>
    /// 绘制精灵附加属性
    /// </summary>
    /// <param name="g"></param>
    /// <param name="bs"></param>
    /// <param name="rectIndex"></param>
    /// <param name="frameIndex"></param>
    /// <param name="pos"></param>
    /// <param name="normalPos"></param>
    public void drawFrameAttribute(YXGraphics g, BrewGameSprite bs, int rectIndex, int frameIndex
        , int[] pos, bool normalPos, bool ismesh) {
        // Null means this rect has no extra attribute; every case below reads its parameters from
        // this array.
        int[] fa = bs.getExtraFrameAddAttribute(rectIndex, frameIndex);
        if (fa == null) {//没有附加属性
            return;
        }
        int[] tempPos = new int[4];
        // With no position supplied, a 4-int buffer is filled with the rect from the frame data.
        // Indices 0–1 are the point and 2–3 the width and height that case 5's clipped text uses.
        if (pos == null) {
            pos = tempPos;
            bs.getFrameFreeRect(pos, rectIndex, frameIndex);	//中心点坐标
            if (normalPos)
                GameUi.normalUiPos(bs, pos);
        }
        int sit;
        // `sit` is 1, so `fa[1]` picks the kind and each parameter `fa[sit + k]` is `fa[1 + k]`.
        switch (fa[sit = 1]) {//描述状态
            //rect 若为1.则利用四方形在pos位置绘制一个(xx*tw,yy*th)大小，依次代表透明度，红色，绿色，蓝色
            case 1:
                Image[] rgb = new Image[3];
                for (int i = 0; i < 3; i++)
                    rgb[i] = getImageInResImage(bs, fa[sit + 1 + i], ismesh);
                Vector2 size = bs.yxd.yxmesharray.getZoomRate();
                g.drawBackRect(pos, null
                    , 0, 0, 0, rgb[0], rgb[1], rgb[2], true);
                break;
            //2 绑定太乙的button uv按钮，依次代表图片，驱动间距，偏移量，x,y
            case 2:
                Image btn;
                btn = getImageInResImage(bs, fa[sit + 1], ismesh);
                if (btn != null) {
                    // The last two parameters are passed as `fa[6]` then `fa[5]`, which is the
                    // reverse of their order in the array.
                    g.drawBackButton(btn, fa[sit + 2], fa[sit + 3], fa[sit + 5], fa[sit + 4]
                        , pos, false);
				}
                break;
            case 3:
                break;
            //4 绑定精灵img uv精灵，依次代表图片，格子，状态，间隔图片
            case 4:
                Image spImg;
                spImg = getImageInResImage(bs, fa[sit + 1], ismesh);
                if (spImg != null) {
                    // The image is cut into `fa[3]` rows of equal height and row `fa[4]` is drawn;
                    // e.g. height 120 with `fa[3]`=4 gives 30-pixel rows, and row 2 starts at
                    // y=60. `fa[3]` of 0 would divide by zero.
                    int th1 = spImg.getHeight() / fa[sit + 2];
                    int tw1 = spImg.getWidth();
                    int[] imgpos = new int[] { pos[0], pos[1] };
                    MathC.getAlignPos(fa[sit + 4], imgpos, pos);
                    g.drawRegion(spImg, 0, th1 * fa[sit + 3], tw1, th1, 0, imgpos[0] + fa[sit + 7], imgpos[1] + fa[sit + 8]
                        , MathC.getAlign(fa[sit + 5], fa[sit + 6]), Vector3.zero, -1f, -1f, true, 0, true, 0, false);
                }
                break;
            //5 绑定盘5中yxd list 若为a,b,c,d,e,f,g,h,i,j 
            case 5:
                // Copies the point so alignment can shift it while `pos` keeps the full rect for
                // clipped text.
                int[] temp = new int[] { pos[0], pos[1] };
                MathC.getAlignPos(fa[sit + 6], temp, pos);
                int align1 = MathC.getAlign(fa[sit + 7], fa[sit + 8]);
                bool drawClip = fa[sit + 9] == 0 ? false : true;
                // `fa[6]` picks what is drawn: 0 draws text or a number from table `fa[3]` at
                // index `fa[4]`, 2 draws nothing, and 1, 3, 4 and 5 draw with an image.
                switch (fa[sit + 5]) {
                    case 0://字符串
                        g.setColor(fa[sit + 4], 0xff);
                        object ob = mvs.loadObject(fa[sit + 2]);
                        if (ob is int[]) {
                            int[] a = (int[])ob;
                            var tempvalue = a[fa[sit + 3]];
                            var astr = tempvalue + string.Empty;
                            g.drawString(astr, temp[0], temp[1], align1, false, false);
                        }
                        else if (ob is string[]) {
                            string[] b = (string[])ob;
                            if (drawClip) {
                                int minlen = 0;
                                int cw = fa[sit + 10];
                                // Clipped text scrolls: it starts `fa[11]` characters in, and
                                // `fa[12]` counts ticks. Both are written back into `fa`, so the
                                // sprite's attribute data holds the scroll state between frames.
                                int csr = YXGraphics.drawText(g, pos[0], pos[1],
                                    pos[2], pos[3], b[fa[sit + 3]].Substring(Mathf.Min(cw, b[fa[sit + 3]].Length)), true);
                                // Tick limit shrinks with the speed grade; e.g. grade 1 advances
                                // one character every 8 frames (counter 0..7, then reset), and
                                // grade 3 every 2.
                                if (fa[sit + 11] < 10 - (pvs.addSpeedGrade * 3)) {
                                    fa[sit + 11]++;
                                }
                                else {
                                    fa[sit + 11] = 0;
                                    // When the offset plus `drawText`'s return value reaches the
                                    // end of the string, the offset goes back to 0 and the counter
                                    // goes negative, e.g. -30 at grade 2. This gives a longer
                                    // pause before scrolling starts again.
                                    if (cw + csr < b[fa[sit + 3]].Length) {
                                        fa[sit + 10]++;
                                    }
                                    else {
                                        fa[sit + 10] = 0;
                                        fa[sit + 11] = -(5 - pvs.addSpeedGrade) * 10;
                                    }
                                }
                            }
                            else
                                g.drawString(b[fa[sit + 3]], temp[0], temp[1], align1, false, false);
                        }
                        break;
                    case 2:
                        break;
                    case 1:
                    case 3:
                    case 4:
                    case 5:
                        if (fa[sit + 1] != -1) {
                            Image spImg2 = getImageInResImage(bs, fa[sit + 1], ismesh);
                            if (spImg2 != null) {
                                object spa = mvs.loadObject(fa[sit + 2]);
                                // Stays 0 when table `fa[3]` is not an `int[]`, so the first row
                                // or the number 0 is drawn.
                                int actionValue = 0;
                                if (spa is int[]) {
                                    int[] a = (int[])spa;
                                    actionValue = a[fa[sit + 3]];
                                }
                                //绘制
                                switch (fa[sit + 5]) {
                                    case 1:
                                        // Same row slicing as case 4, with the row count in
                                        // `fa[13]` and the row chosen by the looked-up value.
                                        int th2 = spImg2.getHeight() / fa[sit + 12];
                                        int tw2 = spImg2.getWidth();
                                        
                                        g.drawRegion(spImg2, 0, th2 * actionValue, tw2, th2, 0, temp[0], temp[1]
                                            , align1, Vector3.zero, -1f, -1f, true, 0, true, 0, false);
                                        break;
                                    default:
                                        // Only subtypes 3, 4 and 5 reach this branch, so the first
                                        // argument is 0, 1 or 2.
                                        YXGraphics.drawNumberAll(fa[sit + 5] - 3, fa[sit + 12], spImg2, actionValue, temp[0], temp[1],
                                            align1, 0, 0, null, true, false, 1f, 1f);
                                        break;
                                }
                                
                            }
                        }
                        break;
                }
                break;
        }


    }
    /// <summary>
    /// 获取图片
    /// </summary>
    /// <param name="bs"></param>
    /// <param name="cindex"></param>
    /// <returns></returns>
    public Image getImageInResImage(BrewGameSprite bs, int cindex, bool isMeshimg) {
        //获取cindex所在的图片indexId
        if (bs.yxd.allAddAttributeNameIndex[cindex] == -1) {
            // -1 means not yet looked up. Marking -2 before the search makes a missing name fail
            // once and then return null on later calls without scanning again.
            bs.yxd.allAddAttributeNameIndex[cindex] = -2;
            string[] img_nameId = (string[])mvs.loadObject(49);//精灵的图片名称表
            int len = img_nameId.Length;
            for (int i = 0; i < len; i++) {
                // First match in image-name table 49 wins; its index is cached as a short in the
                // sprite data.
                if (bs.yxd.allAddAttributeName[cindex].Equals(img_nameId[i])) { 	//图片名字相同,获取
                    bs.yxd.allAddAttributeNameIndex[cindex] = (short)i;
                    break;
                }
            }
        }
        int imgIndex = bs.yxd.allAddAttributeNameIndex[cindex];
        if (imgIndex >= 0) {
            return YXCanvas.yrm.getImage(imgIndex, true, isMeshimg);
        }
        else {
            return null;
        }
    }
    /// <summary>
    /// 绘制滚动字符
    /// </summary>
    /// <param name="g"></param>
    /// <param name="cstr1"></param>
    /// <param name="color"></param>
    /// <param name="uipos"></param>
    /// <param name="strexpoff"></param>
    /// <param name="strexpofftime"></param>
    public void drawScrollChar(YXGraphics g, string cstr1, int color,
        int[] uipos, int[] strexpoff, long[] strexpofftime) {
        g.setColor(color, 0xff);

        // Both the GUI group and the clip are set to the box, so text drawn outside it is cut off.
        GUI.BeginGroup(new Rect(uipos[0], uipos[1], uipos[2], uipos[3]));
        g.setClip(uipos[0], uipos[1], uipos[2], uipos[3], 0, 0, 0);

        int wthis = (int)g.StringWidth(cstr1);
        // Only text wider than the box scrolls; narrower text is centered in both axes and
        // `strexpoff` is left untouched.
        if (wthis > uipos[2]) {
            g.drawString(cstr1, strexpoff[0] + uipos[0], uipos[1] + uipos[3] / 2, YXGraphics.LEFT_VCENTER, false, false);
            // Every `0x32` interval, as tracked in the caller's `strexpofftime`, the text moves 2
            // pixels left while `strexpoff[0] + wthis` is still above 0. After that the offset is
            // set to `uipos[0] + uipos[2]`.
            if (MathC.updataTime(strexpofftime, 0x32, true)) {
                if (strexpoff[0] + uipos[0] + wthis > uipos[0]) {
                    strexpoff[0] -= 2;
                }
                else {
                    strexpoff[0] = uipos[0] + uipos[2];
                }
            }
        }
        else {
            g.drawString(cstr1, uipos[0] + uipos[2] / 2, uipos[1] + uipos[3] / 2, YXGraphics.HCENTER_VCENTER, false, false);
        }
        
        GUI.EndGroup();

        g.endClip();
    }
    public virtual void LateUpdate() {
    }
    public virtual void Update() {

    }
    public virtual void FixedUpdate() { }
    /// <summary>
    /// 本处根据地图块编辑器中的属性(attribute,rectAttribute)获取精灵类型,
    /// a vs b 绑定精灵类型和帧动画索引
    /// c co 其他属性
    /// d 被打击状态受伤时播放索引
    /// 0 1 type 描述这个精灵是哪一种类型,继承于yres.element51mapCutEditor所对应的哪一种角色
    /// 2 a tmpImgIndex
    /// 3 b tmpActionIndex
    /// 4 c 
    /// </summary>
    /// <param name="mapCutIndex"></param>
    /// <param name="cx1"></param>
    /// <param name="cy1"></param>
    /// <param name="cz1"></param>
    /// <param name="cw"></param>
    /// <param name="ch"></param>
    /// <param name="attribute"></param>
    /// <param name="attributeLen"></param>
    /// <param name="rectAttribute"></param>
    /// <param name="rectAttributeLen"></param>
    /// <returns></returns>
    public virtual int setMapCutIndexToSpIndex(int mapCutIndex, int cx1, int cy1, float cz1, int cw, int ch,
        int[] attribute, int attributeLen, short[] rectAttribute, int rectAttributeLen) {
        // Default hook result -1; subclasses return a sprite index for the map cut.
        return -1;
    }
    public virtual void setSpAttribute(int mapcutindex,int spIndex, BrewGameSprite bs, int cx1, int cy1, float cz1, int cw, int ch,
        int[] attribute, int attributeLen, short[] rectAttribute, int rectAttributeLen) {
    }
    /// <summary>
    /// 此精灵刚刚被clear
    /// </summary>
    /// <param name="bs"></param>
    public virtual void clearSprite(BrewGameSprite bs) {
    }
    public virtual void runSprite(BrewGameSprite ms1) {

    }
    public virtual void runSpriteAi(BrewGameSprite ms1) {
    }
    public virtual void paintSprite(YXGraphics g, BrewGameSprite ms1) { }
    /// <summary>
    /// 精灵与精灵碰撞，这个 checkOverlapping 为false
    /// </summary>
    /// <param name="hero1"></param>
    /// <param name="herotox"></param>
    /// <param name="herotoy"></param>
    /// <param name="checkOverlapping"></param>
    /// <returns></returns>
    public virtual bool checkCollideWidthOtherSprite(BrewGameSprite hero1, int herotox, int herotoy
        , bool checkOverlapping) {
        // Default allows the move for any sprite unless a subclass checks collisions.
        return true;
    }
    public virtual bool moveing(BrewGameSprite bs) {
        // Default lets every sprite move.
        return true;
    }
    public virtual void byBulletAttackAddLife(BrewGameSprite ms1, long[] bulletAttack) {
    }
}
