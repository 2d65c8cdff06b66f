using System;
using UnityEngine;
using UnityEngine.UI;
using quavoza;

/// <summary>
/// The battle screen (HUD). init loads the HUD frame and the mission's fight scene (prefab named
/// by VAR_Mission_Resource for the current scene index, root renamed "fightScene"), hands this HUD to
/// the scene's YXChessBoardControl, sizes the board and starts the battle. The HUD keeps the step
/// counter, the three skill buttons and their charges, one rage slider per hero (tap a full one for a
/// single rage attack), the revive marks, the gold boxes picked up, the mission's talk triggers and
/// the battle's message queue. Frame children it expects: "playCount" (Text), "skill0".."skill2"
/// (Button with YXNewUIScaleUIObject, child "count" Text), "anger0".."anger4" (Slider with Animator,
/// child "relive"), "box" (child "Text"), "guide".
/// </summary>
public class UI_gaodianwar_GamePlay : UI_gaodianwar_Screen
{
    const int HEROES = 5, SKILLS = 3;
    public const string TalkPrefab = "gaodianwar/UI/UI_gaodianwar_Talk.prefab";

    /// <summary>True while a mission talk is shown; the board takes no taps meanwhile.</summary>
    public static bool isPlayTalkIng;

    public int maxPlayCount = 5;
    public int playCount;
    /// <summary>Gold boxes hidden in this mission's waves.</summary>
    public int SceneBoxGold;
    /// <summary>One skill per round: cleared when a skill is spent, set again when the round ends.</summary>
    public bool canUseSkillButton = true;
    public bool[] useAnger = new bool[HEROES];
    public Slider[] angerSlider = new Slider[HEROES];
    /// <summary>Rage share from which a hero's turn becomes a group attack.</summary>
    public float angerSlider2 = 1f;
    public GameObject[] reliveObj = new GameObject[HEROES];
    public GameObject guide;
    public GameObject fightScene;
    public YXMessage yxMessage = new YXMessage(0);
    public YXGameTriggerControl missionControlTrigger;
    /// <summary>Talk triggers of the mission, each {role type, value, talk index}: 1 fires when that
    /// many of the role type are killed, 6 when that enemy's life falls below value percent.</summary>
    public int[] TriggerData1, TriggerData6;
    public Action<int> Trigger1_killMonster;
    public Action Trigger1CallBack2, Trigger6_monsterLife, Trigger6CallBack2;

    YXChessBoardControl board;
    Text playCountText, boxText;
    Transform boxIcon;
    int boxCount;
    readonly Button[] skillButtons = new Button[SKILLS];
    readonly Text[] skillCountText = new Text[SKILLS];
    readonly Animator[] angerAnimators = new Animator[HEROES];

    public UI_gaodianwar_GamePlay(Scene scen1) : base(scen1)
    {
    }

    protected override void initFrame(GameObject frame)
    {
        Transform t = frame.transform;
        playCountText = findComponent<Text>(t, "playCount");
        boxIcon = t.Find("box");
        boxText = boxIcon == null ? null : findComponent<Text>(boxIcon, "Text");
        Transform g = t.Find("guide");
        guide = g == null ? null : g.gameObject;
        for (int i = 0; i < SKILLS; i++)
        {
            int index = i;
            skillButtons[i] = findComponent<Button>(t, "skill" + i);
            if (skillButtons[i] == null) continue;
            skillCountText[i] = findComponent<Text>(skillButtons[i].transform, "count");
            EventTriggerListener.Get(skillButtons[i].gameObject).onClick = delegate (GameObject go) { clickSkill(go, index); };
        }
        for (int i = 0; i < HEROES; i++)
        {
            int type = i + 1;
            angerSlider[i] = findComponent<Slider>(t, "anger" + i);
            if (angerSlider[i] == null) continue;
            angerSlider[i].value = 0;
            angerAnimators[i] = angerSlider[i].GetComponent<Animator>();
            Transform r = angerSlider[i].transform.Find("relive");
            if (r != null)
            {
                reliveObj[i] = r.gameObject;
                reliveObj[i].SetActive(false);
            }
            EventTriggerListener.Get(angerSlider[i].gameObject).onClick = delegate (GameObject go) { clickAnger(type); };
        }
        initMission();
    }

    static T findComponent<T>(Transform parent, string name) where T : Component
    {
        Transform c = parent.Find(name);
        return c == null ? null : c.GetComponent<T>();
    }

    void initMission()
    {
        int scene = GDW_PlayerPrefs.sceneIndex;
        angerSlider2 = ((int[])mvs.getYXVar(yxvar.VAR_Mission_angerSkill2))[scene] / 1000f;
        addLiveModeCurWave(false);
        setPlayCount(0);
        refreshSkills();
        initTalkTriggers(scene);

        fightScene = yxpublic.Resources_LoadGameObject(((string[])mvs.getYXVar(yxvar.VAR_Mission_Resource))[scene]);
        fightScene.name = "fightScene";
        missionControlTrigger = fightScene.GetComponentInChildren<YXGameTriggerControl>();
        board = fightScene.GetComponentInChildren<YXChessBoardControl>();
        board.uiplay = this;
        if (board.sceneCamera == null)
        {
            board.sceneCamera = MathC.getCamera("SceneCamera2D");
        }
        // The two align markers snap to the cell grid of the top-left piece, so their distance in
        // cells gives the board size.
        YXSetChessPos lt = board.LeftTopAlignPos, rb = board.RightBottomPos;
        Vector3 d = rb.transform.position - lt.transform.position;
        int lines = Mathf.RoundToInt(d.x / lt.size.x) + 1;
        int rows = Mathf.RoundToInt(-d.y / lt.size.y) + 1;
        board.createMapArray(rows, lines, lt, rb);
        board.playGameStart(0.5f);
    }

    /// <summary>
    /// Talk triggers come from VAR_Talk_Mission (the mission of each talk) and VAR_Talk_Trigger
    /// (per talk {trigger type, role type, value}); type 0 talks play when the battle opens.
    /// </summary>
    void initTalkTriggers(int scene)
    {
        isPlayTalkIng = false;
        int[] talkMission = (int[])mvs.getYXVar(yxvar.VAR_Talk_Mission);
        int[][] talkTrigger = (int[][])mvs.getYXVar(yxvar.VAR_Talk_Trigger);
        if (talkMission == null || talkTrigger == null) return;
        for (int i = 0; i < talkMission.Length && i < talkTrigger.Length; i++)
        {
            if (talkMission[i] != scene) continue;
            int[] tr = talkTrigger[i];
            switch (tr[0])
            {
                case 0:
                    playTalk(i, null);
                    break;
                case 1:
                    TriggerData1 = new int[] { tr[1], tr[2], i };
                    Trigger1_killMonster = killMonster;
                    break;
                case 6:
                    TriggerData6 = new int[] { tr[1], tr[2], i };
                    Trigger6_monsterLife = monsterLife;
                    break;
            }
        }
    }

    void killMonster(int killed)
    {
        if (killed < TriggerData1[1])
        {
            Trigger1CallBack2();
            return;
        }
        Trigger1_killMonster = null;
        playTalk(TriggerData1[2], Trigger1CallBack2);
    }

    void monsterLife()
    {
        Trigger6_monsterLife = null;
        playTalk(TriggerData6[2], Trigger6CallBack2);
    }

    void playTalk(int talkIndex, Action end)
    {
        isPlayTalkIng = true;
        YXTalkControl.getTalk(talkIndex);
        GameObject go = yxpublic.Resources_LoadGameObject(TalkPrefab);
        go.transform.SetParent(paintCanvas.getCanvasTransform(0, 3));
        go.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        YXTalkControl tc = go.GetComponent<YXTalkControl>();
        tc.endTalk = delegate
        {
            isPlayTalkIng = false;
            if (end != null) end();
        };
        tc.changeText();
    }

    void clickSkill(GameObject go, int index)
    {
        if (!canUseSkillButton || GDW_PlayerPrefs.skillButtonTimes[index] <= 0 || board.changeToGray()) return;
        YXNewUIScaleUIObject scale = go.GetComponent<YXNewUIScaleUIObject>();
        board.startPlayPrepSkill(scale, index);
        scale.startPlay = true;
    }

    /// <summary>A full slider of a living hero starts that hero's single rage attack.</summary>
    void clickAnger(int type)
    {
        GDW_Sprite hero = board.heroSprites.Count >= type ? board.heroSprites[type - 1] : null;
        if (hero == null || hero.isDead() || angerSlider[type - 1].value < 1f || board.changeToGray()) return;
        useAnger[type - 1] = true;
        board.restoreAnger(type, 0);
        setAngerActionAnimator(type, 0, false);
        board.expAttackType = type;
        setSkillButtonEnabled(false);
        board.YXInvoke_playSceneFight();
    }

    public void setPlayCount(int count)
    {
        playCount = count;
        if (playCountText != null) playCountText.text = (maxPlayCount - playCount).ToString();
    }

    /// <summary>Skill buttons work only when the board allows it, no skill was spent this round and charges remain.</summary>
    public void setSkillButtonEnabled(bool enabled)
    {
        for (int i = 0; i < SKILLS; i++)
        {
            if (skillButtons[i] != null)
                skillButtons[i].interactable = enabled && canUseSkillButton && GDW_PlayerPrefs.skillButtonTimes[i] > 0;
        }
    }

    /// <summary>Shows the charges of skill index; use spends one and ends skill use for this round.</summary>
    public void setSkillCount(int index, bool use)
    {
        if (use)
        {
            if (GDW_PlayerPrefs.skillButtonTimes[index] > 0) GDW_PlayerPrefs.skillButtonTimes[index]--;
            canUseSkillButton = false;
            setSkillButtonEnabled(false);
        }
        if (skillCountText[index] != null) skillCountText[index].text = GDW_PlayerPrefs.skillButtonTimes[index].ToString();
    }

    void refreshSkills()
    {
        for (int i = 0; i < SKILLS; i++) setSkillCount(i, false);
        setSkillButtonEnabled(true);
    }

    /// <summary>Rage slot animation of hero type: state 0 empty, 1 a star arrived, 2 full; dead marks a fallen hero.</summary>
    public void setAngerActionAnimator(int type, int state, bool dead)
    {
        Animator a = angerAnimators[type - 1];
        if (a == null) return;
        a.SetInteger("state", state);
        a.SetBool("dead", dead);
    }

    /// <summary>Live mode counts the waves won; false starts the count again.</summary>
    public void addLiveModeCurWave(bool add)
    {
        if (GDW_PlayerPrefs.gameType != 2) return;
        GDW_PlayerPrefs.LiveModeCurWave = add ? GDW_PlayerPrefs.LiveModeCurWave + 1 : 0;
    }

    /// <summary>Where cleared pieces fly: each rage slider, as a point in camera's world.</summary>
    public Vector3[] getMoveDeadPos(Camera camera)
    {
        Camera ui = paintCanvas.getDefaultCamera();
        Vector3[] pos = new Vector3[HEROES];
        for (int i = 0; i < HEROES; i++)
        {
            if (angerSlider[i] == null) continue;
            Vector3 gui = YXMeshArray.WorldToGUIPoint(ui, angerSlider[i].transform.position, false);
            pos[i] = YXMeshArray.GUIToWorldPoint(camera, gui, false);
        }
        return pos;
    }

    /// <summary>A gold box flies from worldPos (UI world) to the box counter, which then counts it.</summary>
    public void playBoxMoveAction(Vector3 worldPos, int count)
    {
        if (boxIcon == null)
        {
            addBoxes(count);
            return;
        }
        GameObject box = UnityEngine.Object.Instantiate(boxIcon.gameObject);
        box.transform.SetParent(boxIcon.parent);
        box.transform.position = worldPos;
        YXITweenLerp lerp = box.AddComponent<YXITweenLerp>();
        lerp.targetObject = box;
        lerp.position = boxIcon.position;
        lerp.allTime = 1f;
        lerp.moveType = YXITweenLerp.MoveType.MoveTo;
        lerp.easeMoveType = iTween.EaseType.easeInOutCubic;
        lerp.allCompleteCallBack = delegate (string s)
        {
            yxpublic.Destroy(box);
            addBoxes(count);
        };
        lerp.start = true;
    }

    void addBoxes(int count)
    {
        boxCount += count;
        if (boxText != null) boxText.text = boxCount + "/" + SceneBoxGold;
    }

    /// <summary>The board's result codes (1 won, 2 lost, 3 the guide's battle ended, won) load the win or failure screen.</summary>
    public override void captureImageBack(object screenImage, object obj)
    {
        base.captureImageBack(screenImage, (int)obj == 2 ? yxvar._UISP_gaodianwar_LeveFailure : yxvar._UISP_gaodianwar_LeveWin);
    }

    public override void Update()
    {
        yxMessage.runMessage();
    }

    public override void disposeUI()
    {
        isPlayTalkIng = false;
        Trigger1_killMonster = null;
        Trigger6_monsterLife = null;
        if (fightScene != null)
        {
            yxpublic.Destroy(fightScene);
            fightScene = null;
        }
    }
}
