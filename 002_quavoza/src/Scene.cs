/*
 * Runs one playable scene. init builds the map, the SceneData held in sod and the MySprite set in
 * ms across repeated staged calls. run advances input, sprites, timers and scene scripts each
 * frame, and paint draws the map, UI and result dialog while animating a camera and black-wipe
 * transition. The sprite callbacks inherited from YXScene apply death, damage, placement and
 * collision rules and pass the rest to sod. run and runKey reach ms and ms.hero without null
 * checks, so loading must finish first. stepChage arms the transition, and paint then drives it
 * through lerp and stepChangeing until changeState reaches 2.
 */
using UnityEngine;
using System;
using quavoza;
using YXImage = quavoza.Image;

public class Scene : YXScene{
    public paintCanvas pc;
    /// <summary>
    /// Kept in a one-element array so lerp can advance it in place. The field-of-view tween and the
    /// orthographic-size tween share it.
    /// </summary>
    private float[] firstDrawTime = new float[]{0};
    /// <summary>
    /// Progress of the black wipe in stepChangeing, from 0 to 1 over one second of deltaTime. paint
    /// also starts drawing the game once it passes 0.1.
    /// </summary>
    private float firstDrawTime2;
    /// <summary>
    /// Progress of the fade overlay in stepChangeing.
    /// </summary>
    private float firstDrawTime3;
    /// <summary>
    /// Start and end camera field of view. stepChage overwrites this and the four arrays below, and
    /// the constructor's stepChage(false) replaces these initial values.
    /// </summary>
    private float[] firstDrawTimes0 = new float[]{60, 100};
    /// <summary>
    /// Start and end orthographic size.
    /// </summary>
    private float[] firstDrawTimes = new float[]{5, 1};
    /// <summary>
    /// Start and end horizontal half-extent of the open window in stepChangeing. At 0 the window
    /// has no width, so the screen is fully black.
    /// </summary>
    private float[] firstDrawTimes2 = new float[]{0, yxpublic.pwidth2(false)};
    private float[] firstDrawTimes2_2 = new float[]{0, yxpublic.pheight2(false)};
    /// <summary>
    /// Start and end value given to g.setColor for the fade overlay.
    /// </summary>
    private float[] firstDrawTimes3 = new float[]{255, 0};
    public YXImage mapBackImg;
    public SceneData sod;
    /// <summary>
    /// Direction of the running transition, as set by stepChage. While true, isChangeIng reports a
    /// change and paint keeps drawing the game.
    /// </summary>
    public bool changeSmall;
    /// <summary>
    /// 0 means idle and 1 means the wipe is running. 2 means the wipe is done, and stepChangeing
    /// then calls sod.changeOver while changeSmall is set. 3 acts like 2 but calls
    /// sod.changOvering.
    /// </summary>
    public int changeState;
    /// <summary>
    /// Map and sprites are drawn only while this is true and YXCanvas.isRun(2) holds.
    /// </summary>
    public bool showMap;
    /// <summary>
    /// When true, paint leaves the camera size and position alone and skips sod.paintUi, and runKey
    /// stops moving the view to the hero.
    /// </summary>
    public bool modifyOrthographicSize;


    public Scene(paintCanvas pc1){
        pc = pc1;
        sod = null;
        // Starts the opening transition at once: changeState becomes 1 and every timer is reset.
        stepChage(false);
    }

    /// <summary>
    /// True while changeSmall is set, or while changeState is anything other than 0 or 2, for
    /// example 1 during the wipe, or 3.
    /// </summary>
    public Boolean isChangeIng(){
        if (changeSmall) {
            return true;
        }
        if (changeState == 0 || changeState == 2) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Releases the scene's resources in a fixed order. ms, yxpath, mapBackImg and sod are nulled
    /// after disposal, so a repeated call skips them. Labels and MathS resources are cleared last.
    /// </summary>
    public override void dispose() {
        YXGameEditMap editMap = (YXGameEditMap) nmap;
        if(editMap != null) {
            editMap.dispose();
        }
        if(ms != null) {
            ms.dispose();
            ms = null;
        }
        if (yxpath != null) {
            yxpath.dispose();
            yxpath = null;
        }
        
        if (mapBackImg != null) {
            mapBackImg.dispose();
            mapBackImg = null;
        }
        if (sod != null) {
            sod.dispose();
            sod = null;
        }
        YXLabel.clear();
        MathS.DestroyUnload();
    }//清除屏幕

    /// <summary>
    /// Only scene type 1 has a map. The YXGameEditMap is sized to the current screen. In game type
    /// mode 1 it scales by ScreenScale instead of DeviceScale, is not sized by screen, and a
    /// background image is loaded as well. The map's mpdata is initialised last, once nmap exists.
    /// </summary>
    public void intMap(int sceneIndex) {
        if (pc.getSceneType() != 1) {
            return;
        }
        String mapFileName = pc.menu.getSceneMapName(sceneIndex, null);
        Boolean type = true;
        Boolean alpha = false;
        float viewx_bili = 1;
        float viewy_bili = 1;
        float mapimg_w = 1;
        float mapimg_h = 1;
        int[][] ptypedata = null;
        int[][] pheightdata = null;
        int[][] pmoveheightdata = null;
        pmoveheightdata = (int[][]) YXConversion.loadArrayFromByteArray(2);
        int width = yxpublic.pwidth(yxpublic.autoPosFit);
        int height = yxpublic.pheight(yxpublic.autoPosFit);
        Vector2 dscale = YXCanvas.DeviceScale;
        Boolean Map_by_screenSize = true;

        if (yxpublic.getGameTypeMode() == 1) {
            Map_by_screenSize = false;
            dscale = YXCanvas.ScreenScale;
        }
        nmap = new YXGameEditMap(sceneIndex, mapFileName, width, height, false, false, 0, type, dscale, ptypedata,
            pheightdata, pmoveheightdata, alpha, viewx_bili, false, Map_by_screenSize);


        if (yxpublic.getGameTypeMode() == 1) {
            ((YXMeshArray)nmap.yxmesharrayFreeRect).MaterialIndex = 0;

            String mapPath = yxpublic.resImages(false) + "fxqback.png";

            mapBackImg = YXImage.createImage(mapPath, true, false, true, "mapBackImg", 0);
        }

        ((YXGameEditMap)nmap).mpdata.init(this);
    }

    /// <summary>
    /// Staged loader. addloadIndex -1 runs every stage in one call; any other value runs only the
    /// stages it selects. The result is 1 when a stage ran, ms.init's result in the sprite stage,
    /// else 0. Stage 0 resets level state and stage 1 builds the map. Values above 10 run the three
    /// SceneData steps, one per call, driven by loadIndex[0] at 0, 1 and 2, and loadIndex[0] from 4
    /// to 6 belongs to the sprite stage. Example: with loadIndex[0] at 2, initSceneScript runs, the
    /// counter becomes 3, and then it is bumped to 4.
    /// </summary>
    public int init(int[] loadIndexa, int addloadIndex) {
        pc.ReleaseKey();
        int temp = 0;

        if(addloadIndex == -1 || addloadIndex == 0) {
            mendian = null; //普通关卡或主角出生点
            isGameOverSave = false;//是否游戏结束后存档
            curScene = pc.sda.selectSceneIndex;//这个关卡

            temp = 1;
        }

        if(addloadIndex == -1 || (addloadIndex > 0 && addloadIndex <= 10)) {
            if(addloadIndex == -1 || addloadIndex == 1) {
                // Chooses the map buffer type from free memory divided by 1024. Above 2048 it
                // switches 0 to 1, below 200 it falls back to 0, and in between it keeps its
                // value. E.g. 3145728 / 1024 = 3072 selects 1.
                long memory = yxpublic.getFreeMemory() / 1024;
                if(pvs.mapBufferType == 0 && memory > 2048) {
                    pvs.mapBufferType = 1;
                }
                if (pvs.mapBufferType != 0 && memory < 200) {
                    pvs.mapBufferType = 0;
                }
                intMap(curScene);
                averageframeRate = 0;
                averageframeRateIndex = 0;
            }
            temp = 1;
        }

        if(addloadIndex == -1 || (addloadIndex > 10 && loadIndex[0] < 3)) {
            // In staged mode, the call that creates sod runs none of its steps. The next call,
            // with loadIndex[0] still 0, starts at initUi.
            if(sod == null) {
                iswin = 0;
                useTime = 1;
                uptime[0] = 0;
                mendian = null; //普通关卡或主角出生点

                changeSceneing = false;

                showWinOrOver = true;
                temp = 1;
                sod = new SceneData(this);
                if(addloadIndex == -1) {
                    sod.initUi();
                    sod.initOhter();//配置其他文件
                    sod.initSceneScript();
                    loadIndex[0]++;
                }
            } else {
                if(addloadIndex == -1 || loadIndex[0] == 0) {
                    sod.initUi();
                }
                if(addloadIndex == -1 || loadIndex[0] == 1) {
                    sod.initOhter();//配置其他文件
                }
                if(addloadIndex == -1 || loadIndex[0] == 2) {
                    sod.initSceneScript();
                }
                loadIndex[0]++;
            }
            temp = 1;
        }

        if(addloadIndex == -1 || (loadIndex[0] > 3 && loadIndex[0] < 7)) {
            if(ms == null) {
                ms = new MySprite(this);
                loadspindex[0] = 0;
                loadspindex2[0] = 0;

                if(sod != null) {
                    sod.initSprite();
                }
                temp = 1;
            } else {
                temp = ms.init(loadIndexa, (addloadIndex == -1), loadIndex, loadspindex, loadspindex2);
            }
        }


        // Moves the counter past 3 so the next call enters the sprite stage, which accepts 4 to 6.
        if(loadIndex[0] == 3) {
            loadIndex[0]++;
        }

        return temp;
    }
    /// <summary>
    /// Draws one frame and always returns true. The quit, back-screen and scrolling-text states
    /// skip drawing entirely. With the locked orthographic camera, field of view and orthographic
    /// size are tweened and the game is drawn at paintCanvas.orthographicSize. Afterwards the
    /// camera is set to the tweened size and moved to the map view.
    /// </summary>
    public Boolean paint(YXGraphics g) {

        if(pvs.quitapping) {
            return true;
        }

        if(showBack) {
            return true;
        }

        if(pc.menu.showzimu== 1) {
            //画说明文字滚动
            return true;
        }
        Boolean needPaintGame = false;
        float deltime = 0;
        float size = 0;
        // size starts as the current camera size, so it is restored unchanged unless the size
        // tween runs.
        if (YXInitGame.lockYX2dCameraOrthographic) {
            deltime = Time.deltaTime;
            size = g.camera2d.orthographicSize;
            // Both lerp calls share firstDrawTime, so each call adds deltime to it.
            g.camera3d.fieldOfView = lerp(
                firstDrawTime,
                firstDrawTimes0[0],
                firstDrawTimes0[1],
                deltime
           );

            // The game is drawn only while shrinking, or after the wipe has passed 0.1 of its
            // course, about 0.1 s of deltaTime.
            if (changeSmall || firstDrawTime2 > 0.1f) {
                size = lerp(firstDrawTime, firstDrawTimes[0], firstDrawTimes[1], deltime);
                needPaintGame = true;
            }

        } else {
            needPaintGame = true;
        }

        if (needPaintGame) {
            if (!modifyOrthographicSize) {
                g.camera2d.orthographicSize = paintCanvas.orthographicSize;
            }
            // Scene type 0 draws only the UI. Other types draw map and sprites, the UI and extras,
            // and then the result dialog or the virtual keys.
            if (pc.getSceneType() != 0) {
                if(sod != null) {
                    if (showMap && YXCanvas.isRun(2)) {
                        sod.drawMapAndSprites(g);
                    }
                    if (!modifyOrthographicSize) {
                        sod.paintUi(g);
                    }
                    sod.drawOther(g);
                }
                drawWinOrOverAndVirtualKey(g);
            } else {
                if(sod != null) {
                    sod.paintUi(g);
                }
            }
        }

        // stepChangeing runs after the game is drawn so its black rectangles cover it.
        if (YXInitGame.lockYX2dCameraOrthographic) {
            stepChangeing(g, deltime);
            if (!modifyOrthographicSize) {
                g.camera2d.orthographicSize = size;
                if (nmap != null) {
                    YXCanvas.set2dCameraPos(
                        nmap.viewX,
                        nmap.viewY
                    );
                }
            }
            
        } else {
            if (!modifyOrthographicSize && nmap != null) {
                YXCanvas.set2dCameraPos(
                    nmap.viewX,
                    nmap.viewY
                );
            }
        }
        
        return true;
    }

    /// <summary>
    /// Skips sprites whose collision rectangle, from getActionCollides, is not in the map view.
    /// Visible ones are drawn and then get their life display from sod.
    /// </summary>
    public override void paintSprite(YXGraphics g, BrewGameSprite ms1) {
        float[] rect = new float[4];

        ms1.getActionCollides(rect, -1, -1, false);

        if(nmap != null && !nmap.inView((int) rect[0], (int) rect[1], (int) rect[2], (int) rect[3])) {
            return;
        }

        ms1.paint(g, Vector3.zero, false, 0, false, true, false, false);
         sod.showSpriteLife(g, ms1);
    }

    public override void runSprite(BrewGameSprite ms1) {
        ms1.run(true, false);
    }

    /// <summary>
    /// Draws frame selectIndex of an indexed image at the point (pos[0] + pos[2], pos[1] + pos[3]).
    /// </summary>
    public void drawNumberKey(YXGraphics g, int selectIndex, int[] pos) {
        g.drawImageIndex(79, selectIndex, pos[0] + pos[2], pos[1] + pos[3], 40, 0);
    }

    /// <summary>
    /// When iswin is set, draws a framed result dialog sized around the win or lose word image;
    /// otherwise draws the virtual keys.
    /// </summary>
    public void drawWinOrOverAndVirtualKey(YXGraphics g) {
        if(iswin != 0) {
            YXImage wordImg = YXCanvas.yrm.getImage((iswin == 1) ? (35) : (34), true, false);

            YXImage dialogBg0 = YXCanvas.yrm.getImage(17, true);
            YXImage dialogBg1 = YXCanvas.yrm.getImage(18, true);
            YXImage dialogBg2 = YXCanvas.yrm.getImage(19, true);

            int w = wordImg.getWidth();
            int h = wordImg.getHeight();

            int wj = dialogBg0.getWidth();
            // The box is w + 2*wj wide and h + 3*hj tall. It is lifted hj above centre, and pushed
            // up if needed so its bottom stays 40 px above the screen bottom. E.g. screen height
            // 720, h 100 and frame height 80 give hj 20, y 290, ch 160 and a bottom at 450, so no
            // clamp is needed.
            int hj = dialogBg0.getHeight() / 4;
            int y = (yxpublic.pheight(false) - h) / 2 - hj;
            int ch = h + hj * 3;
            if (y + ch > yxpublic.pheight(false) - 40) {
                y = yxpublic.pheight(false) - 40 - ch;
            }
            int[] rect = {(yxpublic.pwidth(false) - w) / 2 - wj, y, w + wj * 2, ch};
            // A box wider than the screen is clamped to the full width, starting at 0.
            if (yxpublic.pwidth(false) < rect[2]) {
                rect[0] = 0;
                rect[2] = yxpublic.pwidth(false);
            }
            int[] dis = new int[4];
            g.drawBackRect(
                rect,
                dis,
                pc.menu.color_IntroductionCorner2,
                6,//corner_radius
                6,
                dialogBg0, dialogBg1, dialogBg2,//borderImg
                true
            );

            // Centres the word image in dis, the rectangle passed through drawBackRect.
            g.drawImage(wordImg, dis[0] + dis[2] / 2, dis[1] + dis[3] / 2, 3, true, true, 0);
        } else {
            paintVirtualKey(g);
        }

        // -1000 marks an unset coordinate. When the pointer is more than 20 px from the drag start
        // on either axis, a release is forced; e.g. px 100 and dragX 125 differ by 25.
        if (pvs.releasePointerinDrag) {
            if (pc.px != -1000 && pc.py != -1000 && pc.dragX != -1000 && pc.dragY != -1000
                && (Mathf.Abs(pc.px - pc.dragX) > 20 || Mathf.Abs(pc.py - pc.dragY) > 20)) {
                pc.pointerReleased(0, 0);
            }
        }
    }

    /// <summary>
    /// Per-frame logic, skipped for canvas types 3 and 8, while quitting, or while scrolling text
    /// shows. For non-zero scene types, input, sprites and the useTime counter advance only while
    /// iswin is 0. While the view is being panned (moveViewIng), sprites, the counter, the result
    /// check, UI and scripts pause, but the map keeps running.
    /// </summary>
    public void run() {

        if(pc.type == 3 || pc.type == 8) {
            return;
        }

        if(pvs.quitapping) {
            return;
        }

        if(pc.menu.showzimu == 1) {
            //画说明文字滚动
            return;
        }

        if(pc.getSceneType() != 0) {
            if(iswin == 0) {
                runKey();

                if(!moveViewIng) {
                    ms.runSprites(0);
                    if(YXCanvas.isRun(0)) {
                        // useTime grows by one each time MathC.updataTime reports that 1000 has
                        // passed on uptime, and only while YXCanvas.isRun(0) holds.
                        if(MathC.updataTime(uptime,1000,true)) {
                            useTime++;
                        }
                    }
                }

            }

            if(nmap != null) {
                nmap.run();
            }
            if(!moveViewIng && sod != null) {
                sod.winOrOverCheck();
                sod.runUi();
                sod.runSceneScript();
            }
        } else {
            // Scene type 0 only advances sprites and the UI; ms and sod must both exist here.
            if(iswin == 0) {
                ms.runSprites(0);
            }
            sod.runUi();
        }
    }//起AI,修改状态用
    public void collideDoor(int ckeyDirection) {
    }
    public void paintVirtualKey(YXGraphics g) {
    }
    public void runVirtualKey() {
    }
    /// <summary>
    /// Handles at most one key per frame: the else-if chain takes the first held key from 10 to 16.
    /// Nothing is handled while a tip index is set, while sod says the scene map cannot show, or
    /// once iswin is set. Outside panning, a missing or dead hero also stops it. During panning,
    /// keys 10 to 13 move the view instead of the hero.
    /// </summary>
    public void runKey() {
        if(pc.menu.tisiIndex != 0) {
            return;
        }

        if(sod != null && !sod.sdu.canShowScenMap()) {
            return;
        }

        runVirtualKey();

        if(iswin != 0) {
            return;
        }
        if(!moveViewIng) {
            if(ms.hero == null) {
                return;
            }
            if(ms.hero.life <= 0) {
                return;
            }
        }

        if(pc.getKeyState(10)) {
            if(moveViewIng) {
                nmap.moveViewX(-2);
            } else {
                if(ms.hero.getActionType() < 8) { //移动
                    // attribute[9] holds a packed x/y pair, and -1 unpacks to (-1, -1), as shown
                    // in checkCollideWidthOtherSprite. A new move starts only when it is -1, but
                    // the move flag attributeBoolean[1] is set either way.
                    if(ms.hero.sod.attribute[9] == -1) {
                        ms.hero.setActionToActionType(1,0, 0, false, true);

                        ms.hero.sod.attributeBoolean[0] = true;
                        ms.hero.moveTodirection = 0;
                        ms.hero.state = 0;
                        ms.hero.sod.attackSp = null;
                        ms.hero.sod.movecisu = 2;
                    }
                    ms.hero.sod.attributeBoolean[1] = true;
                    collideDoor(0);
                }
            }
        } else if(pc.getKeyState(11)) {
            if(moveViewIng) {
                // Right pans by 1, while left pans by 2.
                nmap.moveViewX(1);
            } else {
                if(ms.hero.sod.attribute[9] == -1) {
                    ms.hero.setActionToActionType(1,0, 1, false, true);
                    ms.hero.sod.attributeBoolean[0] = true;
                    ms.hero.moveTodirection = 1;
                    ms.hero.state = 0;
                    ms.hero.sod.attackSp = null;
                    ms.hero.sod.movecisu = 2;
                }
                ms.hero.sod.attributeBoolean[1] = true;
                collideDoor(1);
            }
        } else if(pc.getKeyState(12)) {
            if(moveViewIng) {
                nmap.moveViewY(-2);
            }
        } else if(pc.getKeyState(13)) {
            if(moveViewIng) {
                nmap.moveViewY(2);
            }
        }
        else if(pc.getKeyState(14)) {
            // Fire goes to SceneData whether or not the view is being panned.
            sod.runKeyFire();
        }
         else if (!pc.menu.canShowMenuButton && pc.getKeyState(15)) {
            // With the menu button hidden, key 15 only clears the key state.
            pc.ReleaseKey();
        } else if(pc.getKeyState(16)) {

        }



        // The view follows the hero with a parameter of 3 every frame this is reached while the
        // view is not being panned. This needs nmap and ms.hero to be set.
        if(!modifyOrthographicSize && !moveViewIng) {
            nmap.setViewToPosition(pc.scene.ms.hero.getX(), pc.scene.ms.hero.getY(),
                3);
        }
    }

    /// <summary>
    /// Each call adds sod's money to pc.sda.jb again, so repeated calls add repeated amounts.
    /// </summary>
    public void getJiFen() {
        pc.sda.jb += sod.getMoney();
    }

    //主角攻击子弹发射
    public void shootBulletHero(BrewGameSprite bs, int attackRectIndex, int bulletTypeIndex) {
        
        // attribute64[1] holds the shot state: -1 is idle, -99999999 is a pending shot, and any
        // other value is a cooldown timer that MathC.updataTime advances against the period in
        // attribute64[2]. A pending shot fires only when free rect attackRectIndex exists;
        // otherwise it stays pending. Once the period passes, the state returns to -1.
        short[] rect = bs.getFreeRect(attackRectIndex);
        int bulletType = bulletTypeIndex;
        BrewGameSprite zd =ms.getBullet(bulletType);

        int bulletX = 0;
        int bulletY = 0;

        if(rect != null) {
            // The bullet spawns at the horizontal centre and bottom edge of the rectangle. E.g. a
            // sprite at (100, 200) with rect {-10, -40, 20, 40} gives (100, 200).
            bulletX = bs.getX() + rect[0] + rect[2] / 2;
            bulletY = bs.getY() + rect[1] + rect[3];
        }

        short[][] zidangData = (short[][]) mvs.getYXVar(31, true);       //子弹属性可读文件

        Boolean addBulletOk = false;

        // Wrapped in an array so MathC.updataTime can update the timer; the final value is written
        // back after the branches.
        long[] time = new long[]
        {
        bs.sod.attribute64[1] };

        if(bs.sod.attribute64[1] == -1) {
        } else if(bs.sod.attribute64[1] == -99999999) {
            if(rect != null) {
                int tempBulletType = bulletType;

                addBullet(bs, zd, bulletX, bulletY, -1);
                bs.sod.attribute64[1] = 0;
                time[0] = 0;
                // The cooldown period comes from column 1 of the bullet table row for this bullet
                // type.
                bs.sod.attribute64[2] = zidangData[tempBulletType][1];
                addBulletOk = true;
            }
        } else {
            if(MathC.updataTime(time,(int) bs.sod.attribute64[2], true)) {
                time[0] = -1;
                bs.sod.attribute64[1] = -1;
            }
        }
        bs.sod.attribute64[1] = time[0];
    }

    /// <summary>
    /// Returns true whenever life is 0 or less, so runSpriteAi then skips hero AI. A non-negative
    /// attribute[5] is the death action index. -1 and -2 mark a finished death, and -1 also sets
    /// attribute[0] to 2 unless attributeBoolean[2] is set. On the first dead frame the death
    /// action starts. When it ends, the hero is either revived at maxlife or, with attribute[4]
    /// used up, the scene is lost via sod.setWinOrOver(false, true).
    /// </summary>
    private Boolean checkHeroDead(BrewGameSprite bs) {
        if(bs.life <= 0) {
            if(bs.sod.attribute[5] < 0) {
                if(bs.sod.attributeBoolean[2]) {
                    //忽略
                } else if(bs.sod.attribute[5] == -1) {
                    bs.sod.attribute[0] = 2;
                }
            } else {
                int deadIndex = bs.sod.attribute[5];

                if(bs.getActionType() == deadIndex) {
                    if(bs.isPlayActionEnd(1)) {
                        int[] data = (int[]) mvs.getYXVar(44, true);

                        if(bs == ms.hero) {
                            if(bs.sod.attribute[4] <= 0) {
                                if(bs.deaddisappear) {
                                    bs.sod.attribute[5] = -1;
                                } else {
                                    bs.sod.attribute[5] = -2;
                                }
                                sod.setWinOrOver(false, true);
                            } else {
                                bs.life = bs.maxlife;
                                //播放死亡动画
                                bs.setActionToActionType(0, 2, -1, false, true);
                            }

                        } else {//其他精灵
                            if(bs.deaddisappear) {
                                bs.sod.attribute[5] = -1;
                            } else {
                                bs.setLinkSprite(null, true, false);
                                bs.sod.attribute[5] = -2;
                            }
                            // A finished death of a non-hero sprite with spIndex 10 also calls
                            // sod.setWinOrOver, with the second argument false.
                            if(bs.spIndex == 10) {
                                sod.setWinOrOver(false, false);
                            }
                        }
                    }
                } else {
                    if(bs == ms.hero) {
                        bs.setActionToActionType(bs.sod.attribute[5], 2, -1, false, true);
                        // attribute[4], set from pc.sda.maxLife in setSpAttribute, counts down
                        // once per death. E.g. starting at 2: the first death leaves 1, so the
                        // hero is revived when the death action ends. The second leaves 0, so
                        // setCycle(false) is called and the end of the action triggers the loss.
                        if(bs.sod.attribute[4] > 0) {
                            bs.sod.attribute[4]--;
                        }
                        if(bs.sod.attribute[4] <= 0) {
                            bs.setCycle(false);
                        }
                    } else {
                        bs.setActionToActionType(bs.sod.attribute[5], 2, -1, false, true);
                        bs.setCycle(false);
                    }
                }
            }
            return true;
        }
        return false;
    }

    //清除精灵占用的所有链接精灵包括自己要清除自己
    public override void clearSprite(BrewGameSprite bs) {
        for(int i = 0; i < BrewGameSprite.allSprites.size(); i++) {
            BrewGameSprite tempSp = (BrewGameSprite) BrewGameSprite.allSprites.elementAt(i);
            if(tempSp == null) {
                continue;
            }
            if(tempSp == bs) {
                continue;
            }
            if(tempSp.sod.attackSp != null && tempSp.sod.attackSp == bs) {
                tempSp.sod.attackSp = null;
            }
        }
        sod.clearSprite(bs);
    }

    //开始敌人死亡
    public Boolean checkEnemyDead(BrewGameSprite ms1) {
        // Uses the same death states as checkHeroDead, without revival, and returns true whenever
        // life is 0 or less. When the death action ends and attackArea is positive, it deals
        // attackzi + addAttackzi to every other living, destroyable sprite of type 0, 1, 5 or 6
        // whose circle overlaps. That sprite's radius is the mean of free rect 1's width and
        // height; e.g. 20 by 40 gives 30.
        if(ms1.life <= 0) {
            if(ms1.sod.attribute[5] < 0) {
                if(ms1.sod.attributeBoolean[2]) {
                    //忽略
                } else if(ms1.sod.attribute[5] == -1) {
                    ms1.sod.attribute[0] = 2;
                }
            } else {
                if(ms1.getActionType() == ms1.sod.attribute[5]) {
                    if(ms1.isPlayActionEnd(1)) {
                        //炸弹爆炸啊..炸啊..炸..爆..炸
                        if(ms1.deaddisappear) {
                            ms1.sod.attribute[5] = -1;
                        } else {

                            ms1.setLinkSprite(null, true, false);
                            ms1.sod.attribute[5] = -2;
                        }
                        if(ms1.attackArea > 0) {
                            for(int i = 0; i < BrewGameSprite.allSprites.size(); i++) {
                                BrewGameSprite tempSp = (BrewGameSprite) BrewGameSprite.allSprites.elementAt(i);
                                if(tempSp == null || tempSp == ms1) {
                                    continue;
                                }
                                if(tempSp.life <= 0) {
                                    continue;
                                }
                                if(tempSp.spType == 0 || tempSp.spType == 1
                                        || tempSp.spType == 5 || tempSp.spType == 6) {
                                    short[] rect = tempSp.getFreeRect(1);

                                    if(rect != null && MathC.ballCollide(ms1.getX(), ms1.getY(), (int) ms1.attackArea,
                                                tempSp.getX(), tempSp.getY(), (rect[2]+rect[3])/2) && tempSp.canDestroy) {
                                        tempSp.life -= ms1.attackzi + ms1.addAttackzi;
                                    }
                                }
                            }
                        }
                    }
                } else {
                    ms1.setActionToActionType(ms1.sod.attribute[5], 2, -1, false, true);
                    ms1.setCycle(false);
                }
            }
            return true;
        }
        return false;
    }

    public override void runSpriteAi(BrewGameSprite ms1) {
        // Dispatches by spType: 8 gets nothing and 0 is the hero. Types 1, 5 and 6 get death
        // handling, and of those only 1 and 5 get enemy AI. A sprite whose death is being handled
        // gets no AI that frame.
        if(ms1.spType == 8) {
            return;
        } if(ms1.spType == 0) { //主角
            Boolean heroDead = checkHeroDead(ms1);
            if(!heroDead) {
                sod.runHeroAi(ms1);
            }
            return;
        
        } else if(ms1.spType == 1 || ms1.spType == 5
                || ms1.spType == 6) {
            if(checkEnemyDead(ms1)) {
                return;
            }
            if (ms1.spType == 5 || ms1.spType == 1) {
                sod.runEnemyAi(ms1);
            }
            
     
        }
    }

    //精灵是否正在移动
    public override Boolean moveing(BrewGameSprite bs) {
        if(bs.sod.attributeBoolean[1]) { //==false没有移动完毕
            return true;
        }
        return true;
    }

    //创建敌人
    public void createEnemy() {
    }

    private void attackEnemy(BrewGameSprite bs) {
        if(iswin != 0) {
            return;
        }
        if(ms.hero.life <= 0) {
            return;
        }
        if(bs == ms.hero) { //主角不会攻击主角
            return;
        }
    }

    private void attackHero(BrewGameSprite ms1) {
        if(iswin != 0) {
            return;
        }
        if(ms.hero.life <= 0) {
            return;
        }
    }

    //attribute
    //rectAttributeLen
    //rectAttribute
    public override void setSpAttribute(int mapcutindex, int spIndex, BrewGameSprite bs, int cx1, int cy1, float cz1, int cw, int ch, int[] attribute, int attributeLen, short[] rectAttribute, int rectAttributeLen) {
        // Called for each placed sprite, with spIndex 9 or 0 marking the hero spawn. Every sprite
        // has attributes 11 to 14 zeroed and attributeBoolean[2] cleared.
        if(bs == null) {
            return;
        }

        if(bs.spIndex == 9 || bs.spIndex == 0) {
            bs.sod.attribute[4] = pc.sda.maxLife;
            //主角出生点
            cy1 -= ch / 2;
            // cy1 has been moved up by half the height. The view centres there, then the hero is
            // placed through ms, which must already exist, and set 0.1 below cz1 in z.
            nmap.setViewToPosition(cx1, cy1, 3, true);
            ms.setSpritePos(bs, cx1, cy1, cw, ch, true);//第一个主角 复活
            bs.setZ(cz1 - 0.1f);
            ms.hero = bs;
        }

        bs.sod.attribute[11] = 0;

        bs.sod.attribute[12] = 0;
        bs.sod.attribute[13] = 0;
        bs.sod.attribute[14] = 0;
        bs.sod.attributeBoolean[2] = false;
    }

    /// <summary>
    /// Maps a map-cut index to a sprite index through the sbyte table from mvs.loadObject(13). It
    /// returns the position of the first equal entry, the input unchanged when no table loads, or
    /// -1 when nothing matches. E.g. the table {4, 7, 7} maps 7 to 1. Entries are sbyte, so an
    /// index outside -128 to 127 never matches.
    /// </summary>
    public override int setMapCutIndexToSpIndex(int mapCutIndex, int cx1, int cy1, float cz1, int cw, int ch, int[] attribute, int attributeLen, short[] rectAttribute, int rectAttributeLen) {
        if (sod == null) {
            sod = new SceneData(this);
            sod.init();
        }
        sbyte[] data = (sbyte[]) mvs.loadObject(13);
        if (data == null) {
            return mapCutIndex;
        }
        for (int i = 0, len = data.Length; i < len; i++) {
            if (data[i] == mapCutIndex) {
                return i;
            }
        }

        return -1;
        
    }

    //检测精灵之间的碰撞
    public override Boolean checkCollideWidthOtherSprite(BrewGameSprite hero1, int herotox, int herotoy, Boolean checkOverlapping) {

        // Returns false when the move to (herotox, herotoy) is blocked and true when it is free.
        // With checkOverlapping, another sprite standing there or holding it in attribute[9]
        // blocks the move. sod.collideWidthBase is checked in every case.
        if(checkOverlapping) {
            for(int i = 0; i < BrewGameSprite.allSprites.size(); i++) {
                BrewGameSprite tempsp = (BrewGameSprite) BrewGameSprite.allSprites.elementAt(i);
                if(tempsp == null || tempsp == hero1) {
                    continue;
                }

                if(tempsp.getX() == herotox && tempsp.getY() == herotoy) {
                    return false;
                }
                // attribute[9] packs x in the high 16 bits and y in the low 16. Shifting left and
                // then arithmetically right sign-extends y. E.g. (3 << 16) | 5 gives (3, 5), and
                // -1 gives (-1, -1).
                int X = (tempsp.sod.attribute[9] >> 16);
                int Y = (tempsp.sod.attribute[9] << 16) >> 16;
                if(herotox == X
                        && herotoy == Y) {
                    return false;
                }
            }
        }

        if(sod.collideWidthBase(hero1, herotox, herotoy)) {
            return false;
        }

        return true;
    }

    public Boolean attackSpIsAlive(BrewGameSprite ms1) {
        // False for null; otherwise true whenever a target is set, whatever its life.
        if(ms1 == null) {
            return false;
        }
        return (ms1.sod.attackSp != null);
    }

    public BrewGameSprite getAttackSp(BrewGameSprite ms1) {
        return ms1.sod.attackSp;
    }

    // 0-float
    // 1-src
    // 2-des
    public float lerp(float[] time, float src, float des, float deltime) {
        // Advances time[0] by deltime and interpolates from src to des. Once time[0] reaches 1 it
        // returns des without advancing further. E.g. src 100, des 60 and time 0.5 give 80.
        // Mathf.Lerp clamps t to 0..1.
        float size = des;
        if (time[0] < 1) {
            time[0] += deltime;
            size = Mathf.Lerp(src, des, time[0]);
            if (time[0] >= 1) {
                size = des;
            }
        }
        return size;
    }

    /// <summary>
    /// Draws the transition over the game. States 2 and 3 act only while changeSmall is set,
    /// covering the screen in black and handing over to sod. State 1 runs the wipe and the fade.
    /// Rectangles are offset by the GUI camera position and extended 5550 beyond the screen so no
    /// edge shows.
    /// </summary>
    public void stepChangeing(YXGraphics g ,float deltime) {
        if (changeState == 0) {
            return;
        }
        float x = 0;
        float y = 0;
        float mask = 0;
        float x5550 = 5550f;
        float y5550 = 5550f;
        float offsetX = 0;
        float offsetY = 0;
        offsetX = YXCanvas.camera2dGUIX;
        offsetY = YXCanvas.camera2dGUIY;


        if (changeState == 2 || changeState == 3) {
            if (changeSmall) {
                g.setColor(0);
                g.fillRect(
                    -x5550 + offsetX,
                    -y5550 + offsetY,
                    yxpublic.pwidth(false) + x5550 * 2,
                    yxpublic.pheight(false) + y5550 * 2,
                    Vector3.zero
                );
                if (changeState == 2) {
                    sod.changeOver();
                } else {
                    sod.changOvering();
                }

            }
            return;
        }

        if (firstDrawTime2 < 1) {
            firstDrawTime2 += deltime / 1f;
            // x and y are the half-extents of an open window centred at (pwidth2, pheight2); the
            // four rectangles black out everything to its left, right, top and bottom. At x = 0
            // the window is closed; at x = pwidth2 it spans 0 to 2 * pwidth2.
            x = Mathf.Lerp(firstDrawTimes2[0], firstDrawTimes2[1], firstDrawTime2);
            y = Mathf.Lerp(firstDrawTimes2_2[0], firstDrawTimes2_2[1], firstDrawTime2);
            g.setColor(0);
            g.fillRect(
                -x5550 + offsetX,
                -y5550 + offsetY,
                yxpublic.pwidth2(false) + x5550 - x,
                yxpublic.pheight(false) + y5550,
                Vector3.zero
            );
            g.fillRect(
                yxpublic.pwidth2(false) + x + offsetX,
                -y5550 + offsetY,
                yxpublic.pwidth2(false) + x5550,
                yxpublic.pheight(false) + y5550,
                Vector3.zero
            );
            g.fillRect(
                -x5550 + offsetX,
                -y5550 + offsetY,
                yxpublic.pwidth(false) + x5550 * 2,
                yxpublic.pheight2(false) + y5550 - y,
                Vector3.zero
            );
            g.fillRect(
                -x5550 + offsetX,
                yxpublic.pheight2(false) + y + offsetY,
                yxpublic.pwidth(false) + x5550 * 2,
                yxpublic.pheight2(false) + y5550,
                Vector3.zero
            );
            // Reaching 1 ends the wipe; from the next frame, stepChangeing takes the state 2 path.
            if (firstDrawTime2 >= 1) {
                changeState = 2;
            }
        }

        if (firstDrawTime3 < 1) {
            // The fade advances at half the wipe's rate. (int)mask goes to setColor as the
            // overlay's second value; e.g. halfway from 255 to 0 gives 127.
            firstDrawTime3 += deltime / 2f;
            mask = Mathf.Lerp(
                firstDrawTimes3[0],
                firstDrawTimes3[1],
                firstDrawTime3
           );
            g.setColor(0, (int)mask);
            g.fillRect(
                -x5550 + offsetX,
                -y5550 + offsetY,
                yxpublic.pwidth(false) + x5550 * 2,
                yxpublic.pheight(false) + y5550 * 2,
                Vector3.zero
            );
        }
    }

    /// <summary>
    /// Arms a transition. true runs it in reverse: field of view 60 to 100, size 1 to 5, the window
    /// closing, and the overlay 0 to 255. false runs field of view 100 to 60, size 5 to 1, the
    /// window opening, and the overlay 255 to 0. All three timers restart and changeState becomes
    /// 1, so paint and stepChangeing pick the transition up on the next frame.
    /// </summary>
    public void stepChage(Boolean changeSmall) {
        if (changeSmall) {
            firstDrawTimes0 = new float[]{60, 100};
            firstDrawTimes = new float[]{1, 5};
            firstDrawTimes2 = new float[]{yxpublic.pwidth2(false), 0};
            firstDrawTimes2_2 = new float[]{yxpublic.pheight2(false), 0};
            firstDrawTimes3 = new float[]{0, 255};
        } else {
            firstDrawTimes0 = new float[]{100, 60};
            firstDrawTimes = new float[]{5, 1};
            firstDrawTimes2 = new float[]{0, yxpublic.pwidth2(false)};
            firstDrawTimes2_2 = new float[]{0, yxpublic.pheight2(false)};
            firstDrawTimes3 = new float[]{255, 0};
        }
        firstDrawTime3 = 0f;
        firstDrawTime[0] = 0;
        firstDrawTime2 = 0f;
        changeState = 1;
        this.changeSmall = changeSmall;
    }

    public override void byBulletAttackAddLife(BrewGameSprite ms1, long[] bulletAttack) {
        // Forwarded to SceneData, so sod must exist.
        sod.byBulletAttackAddLife(ms1, bulletAttack);
    }
    public override void LateUpdate()
    {
        // Forwards Unity's per-frame hooks to sod when it exists. LateUpdate also runs
        // YXevents.runEvent every frame, with or without sod.
        if (sod != null)
        {
            sod.LateUpdate();
        }
        YXevents.runEvent();

    }
    public override void FixedUpdate()
    {
        if (sod != null)
        {
            sod.FixedUpdate();
        }

    }
    public override void Update()
    {
        if (sod != null)
        {
            sod.Update();
        }

    }
}
