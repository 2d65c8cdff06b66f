/*
 * Holds per-sprite game state for a BrewGameSprite: skill list, attack and life flags, freeze
 * state, a projected shadow object and an array of child "cover" sprites drawn on top of the
 * owner. The owner's frame-rect names (`allFrameRectName[0]`) drive the child sprites.
 * `initOtherSprite` builds one child per entry, `setZoomRate` rescales and repositions them, and
 * `runOtherSprite` and `paintOtherSprite` advance and draw them each frame. A child stays hidden
 * and idle until its own `delayTimePlay` has counted down to zero. `dispose` releases the shadow
 * and every child.
 */
using UnityEngine;
using quavoza;

public class SpriteAttribute
{
    private BrewGameSprite bs;

    public int anger;

    public int[] skill;
    /// <summary>
    /// Starts at -1 from the constructor and is only changed by useSkill.
    /// </summary>
    public int skillIndex;//使用的技能索引
    
    //影子
    public float delayTimePlay;
    public GameObject shadows;

    public bool canAttack = true;
    public bool canLoseLife = true;
    public object msg;
    public bool isfrost;
    /// <summary>
    /// One child sprite per frame-rect name of the owner; null entries are skipped by every loop
    /// here.
    /// </summary>
    public BrewGameSprite[] coverflicker;

    public SpriteAttribute(BrewGameSprite bs1)
    {
        this.bs = bs1;
        skillIndex = -1;
    }

    /// <summary>
    /// Both fields are set to null after release, so a second call does nothing.
    /// </summary>
    public void dispose()
    {
        if (shadows != null)
        {
            yxpublic.Destroy(shadows);
            shadows = null;
        }
        if (coverflicker != null)
        {
            for (int i = 0; i < coverflicker.Length; i++)
            {
                if (coverflicker[i] == null)
                {
                    continue;
                }
                coverflicker[i].dispose();
            }
            coverflicker = null;
        }
    }

    /// <summary>
    /// The first call with no shadow only clones the image's first mesh object and does not place
    /// it, so the shadow gets its position and scale from the next call. Later calls put it at the
    /// 3D sprite's position, 0.1 nearer on z, scaled to the image's on-screen size.
    /// </summary>
    public void paintShadow(Camera camera, Image shadowImg)
    {
        if (shadows != null)
        {
            Vector3 imgpos = YXMeshArray.WorldToGUIPoint(camera, bs.sp3d.sp.transform.position, true);
            float width = shadowImg.getWidth(false) * YXCanvas.ScreenScale.x;
            float height = shadowImg.getHeight(false) * YXCanvas.ScreenScale.y;
            // Screen-space rectangle of the image centred on the sprite's projected point; width
            // and height are already multiplied by the canvas screen scale.
            float posx = (imgpos.x - (width / 2));
            float posy = (imgpos.y - (height / 2));
            Vector3 pos = bs.sp3d.sp.transform.position;
            pos.z -= 0.1f;
            shadows.transform.position = pos;
            Vector3 sizes = YXMeshArray.screenSizeToWorldSize(camera, posx, posy, width, height, imgpos.z);
            // Keeps the depth scale positive even when the converted size comes back negative on
            // z.
            if (sizes.z < 0f)
            {
                sizes.z = -sizes.z;
            }
            shadows.transform.localScale = sizes;
        }
        else if (shadowImg != null)
        {
            shadows = GameObject.Instantiate(((YXMeshArray)shadowImg.meshImg).objMesh[0], ((YXMeshArray)shadowImg.meshImg).objMesh[0].transform.position, ((YXMeshArray)shadowImg.meshImg).objMesh[0].transform.rotation) as GameObject;
            shadows.SetActive(true);
        }
    }

    /// <summary>
    /// Table 136 holds one skill list per sprite index; a list made of the single value -1 means
    /// "no skills" and is stored as null. When spIndex is -1 the method returns and skill keeps its
    /// current value.
    /// </summary>
    public void init()
    {
        if (bs.spIndex == -1)
        {
            return;
        }
        int[][] skills = (int[][])mvs.getYXVar(136, true);
        skill = skills[bs.spIndex];
        if (skill != null && skill.Length == 1 && skill[0] == -1)
        {
            skill = null;
        }
    }

    /// <summary>
    /// For each child, reads the text MathC.clipString takes from between "(" and ")" in the
    /// matching frame-rect name and splits it on ","; the first value scales the owner's zoom. For
    /// example, with "(0.5,2)" and an owner zoom of (1,1), the child zoom is (0.5,0.5). The child
    /// is then centred on the owner's rect for that frame: a rect [10,20,40,60] gives (30,50).
    /// </summary>
    public void setZoomRate()
    {
        if (coverflicker != null)
        {
            // Without frame-rect names there is nothing to match the children against, so the
            // children are left unchanged.
            if (bs.yxd == null || bs.yxd.allFrameRectName == null)
            {
                return;
            }
            string[] cfr = bs.yxd.allFrameRectName[0];
            for (int fm = 0; fm < coverflicker.Length; fm++)
            {
                if (coverflicker[fm] == null)
                {
                    continue;
                }
                string cfrs = (cfr[fm]);
                string cfrs1 = (string)MathC.clipString(cfrs, "(", ")");
                float sl = 1f;
                float randomDelayTimePlay = 0f;
                if (cfrs1 != null)
                {
                    string[] ss = MathC.clipString(cfrs1, ",");
                    if (ss != null)
                    {
                        sl = float.Parse(ss[0]);
                        if (ss.Length > 1)
                        {
                            randomDelayTimePlay = float.Parse(ss[1]);
                        }
                    }
                }
                Vector2 zz = ((YXMeshArray)bs.yxd.yxmesharray).getZoomRate();
                coverflicker[fm].setZoomRate(zz.x * sl, zz.y * sl);

                float[] kk = bs.getFrameFreeRectCopy((cfr[fm]), 0, true, false);
                coverflicker[fm].setpos(new Vector2(kk[0] + kk[2] / 2f, kk[1] + kk[3] / 2f));
            }
        }
    }

    /// <summary>
    /// Clones every child of the other sprite. Each clone is then rebound to the child of this
    /// sprite's 2D frame object that is named after the clone's data file. That child must exist,
    /// because FindChild returns null and `.gameObject` would then throw.
    /// </summary>
    public void cloneOtherSprite(BrewGameSprite byclonebs)
    {
        if (byclonebs.sod.spriteattribute.coverflicker != null)
        {
            this.coverflicker = new BrewGameSprite[byclonebs.sod.spriteattribute.coverflicker.Length];
            for (int i = 0; i < byclonebs.sod.spriteattribute.coverflicker.Length; i++)
            {
                coverflicker[i] = BrewGameSprite.clone(byclonebs.sod.spriteattribute.coverflicker[i]);

                coverflicker[i].unity2dFrameGameObject = bs.unity2dFrameGameObject.transform.FindChild(coverflicker[i].yxd.dataFileName).gameObject;
            }
        }
    }

    /// <summary>
    /// Runs only once, while coverflicker is null. It creates one child sprite per name in
    /// allFrameRectName[0], built from the name as MathC.replace rewrites it. The bracketed values
    /// give the zoom factor and the start delay, so "(1.5,0.3)" means 1.5 times the owner's zoom
    /// and a 0.3 s delay.
    /// </summary>
    public void initOtherSprite()
    {
        if (coverflicker == null)
        {
            if (bs.yxd == null || bs.yxd.allFrameRectName == null)
            {
                return;
            }
            string[] cfr = bs.yxd.allFrameRectName[0];
            coverflicker = new BrewGameSprite[cfr.Length];
            for (int fm = 0; fm < cfr.Length; fm++)
            {
                string cfrs = MathC.replace(cfr[fm], "(", ")", string.Empty, true, false);
                string cfrs1 = (string)MathC.clipString(cfr[fm], "(", ")");
                float sl = 1f;
                float randomDelayTimePlay = 0f;
                if (cfrs1 != null)
                {
                    string[] ss = MathC.clipString(cfrs1, ",");
                    if (ss != null)
                    {
                        sl = float.Parse(ss[0]);
                        if (ss.Length > 1)
                        {
                            randomDelayTimePlay = float.Parse(ss[1]);
                        }
                    }
                }
                coverflicker[fm] = new BrewGameSprite(bs.isUnity2dSprite,cfrs, null, true, false, -1, -1, -1, -1, 0, false, true);
                Vector2 zz = bs.getZoomRate();
                coverflicker[fm].setZoomRate(zz.x*sl,zz.y*sl);

                float[] kk = bs.getFrameFreeRectCopy((cfr[fm]), 0, true, false);
                // In Unity 2D mode the child keeps the owner's z and is parented under the owner's
                // frame object; its local scale is then reset to (1,1,0).
                if (bs.isUnity2dSprite)
                {
                    coverflicker[fm].setpos(new Vector3(kk[0] + kk[2] / 2f, kk[1] + kk[3] / 2f,bs.getZ()));
                    coverflicker[fm].unity2dFrameGameObject.transform.parent = bs.unity2dFrameGameObject.transform;
                    coverflicker[fm].unity2dFrameGameObject.transform.localScale = new Vector3(1,1,0);
                }
                else
                {
                    coverflicker[fm].setpos(new Vector2(kk[0] + kk[2] / 2f, kk[1] + kk[3] / 2f));
                }

                // The delay is stored on the child's own attribute object, which runOtherSprite
                // and paintOtherSprite then read.
                coverflicker[fm].sod.spriteattribute.delayTimePlay = randomDelayTimePlay;
            }
        }
    }

    public void paintOtherSprite(YXGraphics g, Vector3 addAngles, bool showFreeRect = false, float z = 0, bool drawNow = false, bool onlyChange = true, bool clearMesh = false, bool updataLast = false, bool createObject = false, string objectsName = null, bool objectDraw = false, float addAngle = 0)
    {
        if (coverflicker == null)
        {
            return;
        }
        for (int fm = 0; fm < coverflicker.Length; fm++)
        {
            if (coverflicker[fm] == null)
            {
                continue;
            }
            // A child is drawn only once its start delay has run out.
            if (coverflicker[fm].sod.spriteattribute.delayTimePlay <= 0f)
            {
                if (coverflicker[fm].yxd.yxmesharray != null)
                {
                    ((YXMeshArray)coverflicker[fm].yxd.yxmesharray).parentMatrix4x4Attribute = ((YXMeshArray)bs.yxd.yxmesharray).curMatrix4x4Attribute;
                }
                coverflicker[fm].paint(g, addAngles, showFreeRect, z, drawNow, onlyChange, clearMesh, updataLast, createObject, objectsName, objectDraw);
                if (coverflicker[fm].yxd.yxmesharray != null)
                {
                    ((YXMeshArray)coverflicker[fm].yxd.yxmesharray).parentMatrix4x4Attribute = null;
                }
                // Parents the child's 2D object under the owner's each time it is painted, so the
                // child follows the owner.
                if (coverflicker[fm].sp2dObject != null&&bs.sp2dObject!=null) {
                    coverflicker[fm].sp2dObject.transform.parent=bs.sp2dObject.transform;
                }
            }
        }
    }

    public void runOtherSprite()
    {
        if (coverflicker == null)
        {
            return;
        }
        for (int fm = 0; fm < coverflicker.Length; fm++)
        {
            if (coverflicker[fm] == null)
            {
                continue;
            }
            // A child either runs or counts down its delay, never both in one frame. The delay
            // only shrinks while YXCanvas.isRun(0) is true, so a paused canvas also holds the
            // delay.
            if (coverflicker[fm].sod.spriteattribute.delayTimePlay <= 0f)
            {
                coverflicker[fm].run();
            }
            else
            {
                if (YXCanvas.isRun(0))
                {
                    coverflicker[fm].sod.spriteattribute.delayTimePlay -= Time.deltaTime;
                }
            }
        }
    }

    /// <summary>
    /// Returns true and records the index only if it appears in the skill list. With skill {3,7},
    /// useSkill(7) sets skillIndex to 7, and a later useSkill(5) returns false and leaves it at 7.
    /// A null list resets skillIndex to -1.
    /// </summary>
    public bool useSkill(int index)
    {
        if (skill == null)
        {
            skillIndex = -1;
            return false;
        }
        for (int i = 0; i < skill.Length; i++)
        {
            if (index == skill[i])
            {
                skillIndex = index;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// isfrost is set even when there is no 3D sprite to stop.
    /// </summary>
    public void freeze()
    {
        if (bs != null&&bs.sp3d!=null)
        {
            bs.sp3d.setPlaySpeed(0);
        }
        isfrost = true;
    }

    /// <summary>
    /// Restores the speed YX3DSprite.init read from its speed table, not whatever speed was set
    /// before the freeze.
    /// </summary>
    public void unfreeze()
    {
        if (bs != null && bs.sp3d != null)
        {
            bs.sp3d.setPlaySpeed(bs.sp3d.animatorSpeed);
        }
        isfrost = false;
    }

}
