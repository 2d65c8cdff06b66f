using UnityEngine;
using quavoza;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class SceneData {
    public Scene scen;        //所在场景
    public SceneDataUI sdu;   //界面
    private YXParticleNode startNode1;
    private float[] addEffectTime = new float[1];
    public SceneData(Scene scen1) {
        scen = scen1;
        sdu = new SceneDataUI(this);
    }
    public void dispose() {
        if (sdu != null) {
            sdu.dispose();
            sdu = null;
        }
    }
    public void initSprite() {

    }
    public void init() {
        initUi();
        initOhter();
        initSceneScript();
    }
    public void initUi() {
        sdu.init();
    }
    public void initOhter() {
    }
    public int[] heroIndex = new int[] { 0, 9 };
    public void initSceneScript() {
        switch (pvs.addSpeedGrade) {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            default:
                break;
        }
    }
    public void runSceneScript() {
        if (!sdu.canShowScenMap())
            return;
        if (scen.yxpath != null) {
            scen.yxpath.run();
        }
    }
    private void clearImage() {
    }
    public void drawOther(YXGraphics g) {

    }
    private void paintSmallMap(YXGraphics g, int[] rect) {
        if (rect == null)
            return;
    }
    public void changeOver() {
        if (scen.changeSmall)
            sdu.changeOver();
    }
    public void changOvering() {
        if (scen.changeSmall)
            sdu.changOvering();
    }
    public void paintUi(YXGraphics g) {
        YXGraphics.openAlignCamera();
        if (sdu != null)
            sdu.paint(g);
        YXGraphics.closeAlignCamera();
    }
    public void runUi() {
        if (scen.pc.menu.tisiIndex != 0) {
            return;
        }
        if (scen.pc.type == 2)
            return;
        if (sdu != null)
            sdu.run();
    }
    public void drawMapAndSprites(YXGraphics g) {
        YXGraphics.openAlignCamera();
        float mapScaleX = -1.0f, mapScaleY = -1.0f;
        bool isRun = true, isPaint = true;
        int gameType;
        if (scen.mapBackImg != null) {
            gameType = yxpublic.getGameTypeMode();
            if (gameType == 1) {
                scen.mapBackImg.meshImg.setPos2d(0,scen.pc.getCamera(true,ShadingTable.front),0, 0, 999);
                scen.mapBackImg.meshImg.setSizeToScreenSize(0,scen.pc.getCamera(true,ShadingTable.front), 999);
            } else {
                if (scen.mapBackImg.getWidth() < yxpublic.pwidth())
                    mapScaleX = (float)yxpublic.pwidth() / (float)scen.mapBackImg.getWidth();
                if (scen.mapBackImg.getHeight() < yxpublic.pheight())
                    mapScaleY = (float)yxpublic.pheight() / (float)scen.mapBackImg.getHeight();
                if (YXCanvas.isRun(0) && !scen.modifyOrthographicSize) {
                    g.drawRegion(scen.mapBackImg, 0, 0, scen.mapBackImg.getWidth(), scen.mapBackImg.getHeight(), 0, 0, 0, 0, Vector3.zero, mapScaleX, mapScaleY, false, 0, false, 999, true);
                }
            }
        }
        YXGraphics.closeAlignCamera();
        if (YXCanvas.isRun(0)) {
            gameType = yxpublic.getGameTypeMode();
            if (gameType == 1) {
                scen.nmap.paint(g, 0, 0, 1, true, 0, isRun, isPaint);
                scen.nmap.paint(g, 0, 0, 2, true, -5f, isRun, isPaint);
            }
            else {
                scen.nmap.paint(g, 0, 0, 0, true, 0, isRun, isPaint);
                scen.nmap.paint(g, 0, 0, 1, true, 0, isRun, isPaint);
                scen.nmap.paint(g, 0, 0, 2, true, 0, isRun, isPaint);
            }
        }

        MathC.mapShake(g, true, ref pvs.MathC_shakeMap);
        g.translate(-scen.nmap.viewX, -scen.nmap.viewY);
        paintMapUi(g);
        scen.ms.paintSprites(g);
        if (scen.yxpath != null) {
            scen.yxpath.paint(g);
        }

        g.translate(scen.nmap.viewX, scen.nmap.viewY);
        MathC.mapShake(g, false, ref pvs.MathC_shakeMap);
        if (YXCanvas.isRun(0)) {
            scen.nmap.paint(g, 0, 0, 3, true, 0, isRun, isPaint);
        }
    }
    public void winOrOverCheck() {
        if (pvs.istestgame == 2) {
            if (scen.pc.pointerPressed(-1, 0, 0, 70, 40, 0, true)) {
                setWinOrOver(false, true);
            }
            if (scen.pc.getKeyState(0x09)) {
                setWinOrOver(true, true);
                scen.pc.ReleaseKey();
            }
        }
        if (scen.iswin != 0) {
            return;
        }
    }
    public void runKeyFire() {
    }
    public void showSpriteLife(YXGraphics g, BrewGameSprite bs) {
        if (bs.life <= 0)
            return;

    }
    private void paintMapUi(YXGraphics g) {
    }
    public void runHeroAi(BrewGameSprite ms1) {
        addEffectToHeroFoot(ms1);
    }
    public void runEnemyAi(BrewGameSprite ms1) {
    }
    /// <summary>
    /// 处理相应的提示按钮
    /// </summary>
    /// <param name="tisiIndex"></param>
    /// <param name="isLeftsButton"></param>
    public void runTisiButton(int tisiIndex, bool isLeftsButton) {
        bool changeTisi = false;
        if (isLeftsButton) {
            //左边按钮
            switch (tisiIndex) {
                case 61:
                    break;
                default:
                    changeTisi = true;
                    break;
            }
        }
        else {
            //右边按钮
            switch (tisiIndex) {
                default:
                    changeTisi = true;
                    break;
            }
        }
        if (changeTisi)
            scen.pc.menu.setTisi(0, -1, -1);
    }
    /// <summary>
    /// 将alt中的精灵属性转为自己游戏中精灵属性值
    /// </summary>
    /// <param name="spIndex"></param>
    /// <param name="attrackrea"></param>
    /// <returns></returns>
    public string trans_getSpriteName(int spIndex, int[] attrackrea) {
        string[] str = (string[])mvs.loadObject(14);//精灵名称
        if (str == null)
            return null;
        string spName = str[spIndex];
        return spName;
    }
    public int trans_getSpriteIndex(int spIndex) {
        return (spIndex);
    }
    public int trans_changeImageIndex(int imgIndex) {
        return imgIndex;
    }
    public bool addackBase(int[] bulletBody, long[] bulletPos) {
        return false;
    }
    /// <summary>
    /// 处理打到精灵身上时精灵按照子弹来增加state|life等属性
    /// </summary>
    /// <param name="ms1"></param>
    /// <param name="bulletAttack"></param>
    public void byBulletAttackAddLife(BrewGameSprite ms1, long[] bulletAttack) {
        if (bulletAttack[17] != -1) {
            BrewGameSprite at = BrewGameSprite.getSpriteFromAddress((int)bulletAttack[17]);
            ms1.sod.hitCount += at.attackzi;
        }
    }
    private void paintAttackScene(YXGraphics g) {
    }
    public int getMoney() {
        return 0;
    }
    private void paintWinOrOver(YXGraphics g) {
    }
    private void runWinOrOver() {
    }
    private void killAllEnemy() {
        //本处为杀死所有敌人
        for (int i = 0; i < BrewGameSprite.allSprites.size(); i++) {
            BrewGameSprite ms1 = (BrewGameSprite)BrewGameSprite.allSprites.elementAt(i);
            if (ms1 == null || ms1.life <= 0 || ms1.spType != 1)
                continue;
            ms1.life = 0;
        }
    }
    /// <summary>
    /// 本处设置赢或输
    /// </summary>
    /// <param name="isWin"></param>
    public void setWinOrOver(bool isWin, bool canfh) {
        if (isWin) {//Win
        }
        else {//Over
        }
    }
    /// <summary>
    /// 是否zhu与基地碰撞
    /// </summary>
    /// <param name="bs1"></param>
    /// <param name="tox"></param>
    /// <param name="toy"></param>
    /// <returns></returns>
    public bool collideWidthBase(BrewGameSprite bs1, int tox, int toy) {
        return false;
    }
    /// <summary>
    /// 标记此精灵刚刚已被clear
    /// </summary>
    /// <param name="bs"></param>
    public void clearSprite(BrewGameSprite bs) {
        if (sdu != null) {
            sdu.clearSprite(bs);
        }
    }
    public void addEffectToHeroFoot(BrewGameSprite bs) {
        if (bs == null || bs.sp3d == null)
            return;
        if (bs.getActionType() != 1)
            return;
        if (MathC.updataTime2(addEffectTime, 0.5f)) {
            YXParticleNode an = new YXParticleNode(scen, bs, "down", "yw1", 0.0f);
            if (startNode1 == null)
                startNode1 = an;
            else
                startNode1.addNode(an);
        }
        if (startNode1 != null) {
            startNode1.run(0f);
            startNode1 = YXParticleNode.romoveNode(startNode1);
        }
    }
    //-----------------------------refresh------------------------------------
    public void FixedUpdate() {
        if (sdu != null) {
            sdu.FixedUpdate();
        }
    }
    public void Update() {
        if (sdu != null) {
            sdu.Update();
        }
    }
    public void LateUpdate() {
        if (sdu != null) {
            sdu.LateUpdate();
        }
    }
}
