/*
 * Runs one battle piece on the chess board: its Animator state, health, round-based status
 * effects, skill visuals and floating damage numbers. A hit starts with setAttackEnemys, which
 * fills attackEnemys. Then setAttackEnemysByAttack runs byAttack on each target, which calls the
 * static getAttack formula and then LoseLife. Last, setSkillEffect applies the skill's heal,
 * shield, pause or damage over time from those same result rows, and roundEnd counts the effects
 * down. LoseLife queues each health change through addBuffer, and Update pops a queued entry into
 * the number prefab and UI label whenever canShowBuffer is raised. The static getBase* helpers
 * build stats from tables read through mvs.getYXVar and from per-role values in GDW_PlayerPrefs,
 * where types 1 to 5 have entries at index type - 1.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using quavoza;
using yxmessage;
using yxframe;

public class GDW_Sprite : MonoBehaviour
{
	/// <summary>
	/// Gate for OnStatBullet. It is cleared after each shot and raised again 0.2 s later by
	/// YXInvoke_openNextShootBullet, so calls inside that window spawn nothing.
	/// </summary>
	private bool canShoot;
	/// <summary>
	/// Spawn position recorded by initSprite. reviveRole moves the sprite back here, so initSprite
	/// must run before any revive.
	/// </summary>
	private Vector3 firstPos;
    public Vector3 targetPos;
    public GameObject LifeBarObject;

    /// <summary>
    /// Shared board state: hero and enemy lists, anger, kill counters and the UI object used on
    /// death and revive. It must be assigned before any combat method runs.
    /// </summary>
    public YXChessBoardControl boardControl;
    /// <summary>
    /// Role id. Values 1 to 5 index per-role arrays in GDW_PlayerPrefs at type - 1 and take the
    /// role branches (name label, outfits, death through Message_die). Larger values take the other
    /// branches, such as kill counting in LoseLife and table-driven critical and dodge rates.
    /// </summary>
    public int type;
    public int changeType=0;
    /// <summary>
    /// Count passed to uiplay.playBoxMoveAction when a non-role sprite dies in LoseLife. It is then
    /// reset to 0, so the box is awarded once.
    /// </summary>
    public int haveGoldBox = 0;
    
    public Vector3 attackMoveBeforePos;
    /// <summary>
    /// Requested state. Update compares it with oldState and calls ChangeState when they differ, so
    /// assigning this field alone drives the Animator on the next frame.
    /// </summary>
    public SpriteState state;
    /// <summary>
    /// Last state already applied. setState writes it together with state, so Update does not fire
    /// the same Animator change a second time.
    /// </summary>
    [HideInInspector]
    public SpriteState oldState;
    public enum SpriteState
    {
        stand,
        walk,
        attack,
        attackAll,
        attackSkill,
        byAttack,
        die,
        revive,
        win,
        Interaction
    }
    public enum RoleColor
    {
        blue=1, red, green,yellow, black
    }
    public int level;
    public int starLevel;
    public bool isBoss;

    /// <summary>
    /// Rounds left in which isPause returns true. Skill types 4 and 7 set it, and roundEnd counts
    /// it down.
    /// </summary>
    public int pauseRound;

    /// <summary>
    /// Rounds left for curDefend. When roundEnd takes this to 0, curDefend returns to 0.
    /// </summary>
    public int defendRound;

    /// <summary>
    /// Override defence. When nonzero, getAttack uses it instead of this sprite's table defence.
    /// </summary>
    public float curDefend=0;

    /// <summary>
    /// Shield effect attached by skill type 5. While it is non-null no second one is attached, and
    /// roundEnd ends it once defendRound reaches 0.
    /// </summary>
    private GameObject addDefendGameObject;
    /// <summary>
    /// Pause effect attached by skill types 4 and 7. roundEnd handles it like addDefendGameObject
    /// once pauseRound reaches 0.
    /// </summary>
    private GameObject addbluntGameObject;

    /// <summary>
    /// Rounds of damage over time left. Reaching 0 in roundEnd clears addDot and dotdj.
    /// </summary>
    public int dotRound;
    /// <summary>
    /// Damage dealt by each byDotAttack call, copied from column 3 of the attacker's getAttack row.
    /// </summary>
    public float addDot;
    /// <summary>
    /// Stack count of damage-over-time hits. getAttack reads it before setSkillEffect increments
    /// it, so the first hit on a fresh target is unscaled.
    /// </summary>
    public int dotdj = 0;
    /// <summary>
    /// Picks the attack kind in getAttack and setSkillEffect: 0 is plain, 1 is times 1.5, 2 is
    /// skill. It also indexes Skill_Distance.
    /// </summary>
    public int attackType;

    /// <summary>
    /// Read on the attacker by byAttack. It makes getAttack apply getCriticalRate and makes
    /// LoseLife queue the critical number style.
    /// </summary>
    public bool attackIsCritical;
    public Action<GDW_Sprite, SpriteState> YXOnStateEnter;
    public Action<GDW_Sprite, SpriteState> YXOnStateExit;
    /// <summary>
    /// Anger value returned by restoreAnger in Message_die. reviveRole sets it back to 0.
    /// </summary>
    public float oldAngerValue=0;
    public Action<GDW_Sprite> moveEnd;
    [System.NonSerialized]
    public string objName;
    /// <summary>
    /// Current health; isDead treats 0 or below as dead. LoseLife clamps it to maxLife on heals and
    /// floors it to 0 on death.
    /// </summary>
    public float life = 100;
    public float maxLife = 100;
    /// <summary>
    /// Raised by LoseLife only for positive damage, before the death check.
    /// </summary>
    public Action<GDW_Sprite> YXOnLifeLose;
    /// <summary>
    /// World-space number effect created in Start when addNumber is set. Its YXResource supplies
    /// anchors and textures, indexed by the same action index as the UI number.
    /// </summary>
    public GameObject showNumber;
    YXNewUIImageNumber ynun;
    List<GameObject> showNumberAnchor = new List<GameObject>();
    List<Texture> showNumbertexture = new List<Texture>();
    RectTransform numberUIRectTransform;
    YXAnimator numberAnimator;
    /// <summary>
    /// Action index the number visuals are currently set up for. A value of -1 forces setNumberPos
    /// to re-apply textures, clip and exit callback on its next call.
    /// </summary>
    private int oldNumberAction = -1;
    public class YXBuffer
    {
        public int actionIndex;
        public int number;
    }
    Camera sceneCamera;
    /// <summary>
    /// Queue of pending floating numbers. addBuffer fills it and runShowBuffer drains it from the
    /// front.
    /// </summary>
    List<YXBuffer> allYXBuffer = new List<YXBuffer>();
    /// <summary>
    /// Raised by addBuffer and by the end of the number animation. runShowBuffer shows one queued
    /// entry each time it is raised.
    /// </summary>
    bool canShowBuffer = false;
    Transform spTransform;

    /// <summary>
    /// Turns on the floating-number system. Without it Start creates none of the number objects, so
    /// activeNumber and setNumberPos must not be called.
    /// </summary>
    public bool addNumber = false;
    private UnityEngine.UI.Text textName;
    public List<GameObject> clothGrade = new List<GameObject>();
    public List<GameObject> clothGrade2 = new List<GameObject>();

    public int[] attckMoveType = new int[3];
    /// <summary>
    /// Indexed by attackType in getSkillDistanceType: true makes that attack kind report 1.
    /// </summary>
    public bool[] Skill_Distance = new bool[3]{false,false,false};
    public bool[] Skill_AttackCount = new bool[3] { false, true, true };
    public bool[] SkillAnimatorExist = new bool[3]{true,true,true};
    public float[] playByAttackDelayTime = new float[3];
    /// <summary>
    /// Targets of the current attack. setAttackEnemys fills it; OnStatBullet,
    /// setAttackEnemysByAttack and setSkillEffect read it in the same index order.
    /// </summary>
    public List<GDW_Sprite> attackEnemys = new List<GDW_Sprite>();

    void Start()
    {
       
        // Cached for the depth step in Update, which skips that step until Start has run.
        spTransform = transform;
        
        if (addNumber)
        {

            showNumber= (GameObject)yxpublic.Resources_LoadGameObject("gaodianwar/Effect/piuy/prefab/UI/zi.prefab");
            // Falls back to the life bar's position when the model has no child named number, so
            // LifeBarObject must then be set.
            Transform numberTfs = transform.FindChild("number");
            if (numberTfs == null)
            {
                numberTfs = LifeBarObject.transform;
            }
            showNumber.transform.position = numberTfs.position;
            showNumber.transform.parent = transform;
            MathC.setLayer(showNumber, MathC.getNameToLayer("Master"));

            showNumber.transform.localScale = Vector3.one * 4;

            // Anchors and textures come from the effect's YXResource lists. setNumberPos indexes
            // both by action index, so each list needs an entry for every index addBuffer is
            // given.
            YXResource yxr = showNumber.GetComponent<YXResource>();
            showNumberAnchor = yxr.alignObject;
            showNumbertexture = yxr.allTextures;
            numberAnimator = showNumber.GetComponent<YXAnimator>();
            
            GameObject go = (GameObject)yxpublic.Resources_LoadGameObject("gaodianwar/item/YXNumber1.prefab");
            // The UI label lives under a canvas, not under this sprite, so it would outlive this
            // object if OnDestroy did not remove it.
            go.transform.SetParent(paintCanvas.getCanvasTransform(0, 2));
            go.transform.position = new Vector3(0, 0, 100);
            Vector3 s = Vector3.one * 2;
            go.transform.localScale = s;
            numberUIRectTransform = go.GetComponent<RectTransform>();
            ynun = go.GetComponent<YXNewUIImageNumber>();
            ynun.alignX = YXGraphics.Anchor_L.HCENTER;
            ynun.alingY = YXGraphics.Anchor_R.VCENTER;
            ynun.offx = -4;
            // setNumberPos projects with this camera, found by scene path. A missing object throws
            // here.
            sceneCamera = GameObject.Find("initGame/SceneCamera2D").GetComponent<Camera>();

            // Places the label once for index 0 before both parts are hidden.
            setNumberPos();
            
            
            activeNumber(false);
        }


        canShoot = true;
        if (LifeBarObject != null)
        {
            // With addLifeBar set, the bar UI is built from a template component. The plain
            // SpriteRenderer on LifeBarObject is hidden either way.
            if (addLifeBar)
            {
                YXNewUIAttributeLifeBar yxnuib = LifeBarObject.AddComponent<YXNewUIAttributeLifeBar>();
                yxnuib.templetObject = (GameObject)yxpublic.Resources_LoadGameObject("gaodianwar/item/YXLIFEBAR.prefab");
            }
            SpriteRenderer sr = LifeBarObject.GetComponent<SpriteRenderer>();
            sr.enabled = false;
        }
        // Sets the outfit for the current star level. OnEnable repeats this so a changed star
        // level shows when the sprite is re-enabled.
        changeCloth();
    }
    /// <summary>
    /// Read only in Start, so changing it later does not add or remove the life bar.
    /// </summary>
    public bool addLifeBar = true;

    public void hide()
    {
        if (textName != null)
        {
            textName.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Only roles 1 to 5 that have a life bar get a name label. The template hands its Text to
    /// setText once it is created.
    /// </summary>
    public void showName(Vector3 size1)
    {
        if (LifeBarObject != null && type > 0 && type < 6)
        {
            YXNewUIAttributeText yxnuat = LifeBarObject.AddComponent<YXNewUIAttributeText>();
            yxnuat.templetObject = (GameObject)yxpublic.Resources_LoadGameObject("gaodianwar/item/HeroName.prefab");
            yxnuat.templetObjectSize = size1;
            yxnuat.setObjectCallBack = setText;
        }
    }
    /// <summary>
    /// Keeps the label so hide and OnEnable can reach it, then rebuilds its text from the stored
    /// role level and the role-name table.
    /// </summary>
    void setText(object text)
    {
        textName = (UnityEngine.UI.Text)text;
        string[] roleNames = (string[])mvs.getYXVar(YXVariable.GDW_ROLENAME);
        // With RolesLevel[type - 1] equal to 7, the text reads "lv.7 " followed by the role's
        // name.
        textName.text = "lv." + GDW_PlayerPrefs.RolesLevel[type - 1] + " " + roleNames[type - 1];
    }
    
    /// <summary>
    /// For roles 1 to 5, activates only the entry at index starLevel - 1 in each outfit list and
    /// hides the rest, so star level 2 shows index 1. A star level outside the list hides every
    /// entry, and other types are left untouched.
    /// </summary>
    public void changeCloth()
    {
        if (type < 6 && type > 0)
        {
            for (int i = 0; i < clothGrade.Count; i++)
            {
                if (i == GDW_PlayerPrefs.starLevel[type - 1]-1)
                {
                    clothGrade[i].SetActive(true);
                }
                else
                {
                    clothGrade[i].SetActive(false);
                }
            }
            for (int i = 0; i < clothGrade2.Count; i++)
            {
                if (i == GDW_PlayerPrefs.starLevel[type - 1] - 1)
                {
                    clothGrade2[i].SetActive(true);
                }
                else
                {
                    clothGrade2[i].SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Re-applies outfit and name text, so values changed while the sprite was inactive are shown.
    /// </summary>
    private void OnEnable()
    {
        changeCloth();
        if (textName != null)
        {
            setText(textName);
        }
    }
    /// <summary>
    /// Removes the canvas-parented number label, which is not a child of this sprite.
    /// </summary>
    public void OnDestroy()
    {
        if (numberUIRectTransform != null)
        {
            yxpublic.Destroy(numberUIRectTransform.gameObject);
        }
    }
    /// <summary>
    /// Overrides slot 1 of the spawn-position setting on YXSkillControl3. It does nothing when that
    /// component is missing.
    /// </summary>
    public void setSkill_BirthPos(YXSkillControl.YXSkillPos yp)
    {
        YXSkillControl3 skillControl = GetComponent<YXSkillControl3>();
        if (skillControl == null) return;
        skillControl.Skill_BirthPos[1] = yp;
    }
    /// <summary>
    /// actionIndex=0 miss actionIndex=1 bj actionIndex=2 zl<0 actionIndex=3 zl
    /// </summary>
    /// <param name="actionIndex"></param>
    /// <param name="number"></param>
    public void addBuffer(int actionIndex, int number)
    {
        // Entries are only queued here. Nothing is shown until runShowBuffer runs from Update,
        // which requires addNumber.
        YXBuffer yb = new YXBuffer();
        yb.actionIndex = actionIndex;
        yb.number = number;
        allYXBuffer.Add(yb);

        canShowBuffer = true;
    }
    /// <summary>
    /// Toggles both halves of the number display together. Both exist only after Start ran with
    /// addNumber set.
    /// </summary>
    public void activeNumber(bool active)
    {
        showNumber.SetActive(active);
        numberUIRectTransform.gameObject.SetActive(active);

    }
    /// <summary>
    /// When the index differs from oldNumberAction, each child image of the UI label gets texture
    /// showNumbertexture[index], the effect switches to clip index and its exit hook is set. The
    /// label is then moved on every call.
    /// </summary>
    public void setNumberPos(int index = 0)
    {
        if (oldNumberAction != index)
        {
            oldNumberAction = index;
            int count = numberUIRectTransform.childCount;
            for (int i2 = 0; i2 < count; i2++)
            {
                Transform child = numberUIRectTransform.GetChild(i2);
                UnityEngine.UI.RawImage rawImage = child.GetComponent<UnityEngine.UI.RawImage>();
                rawImage.texture = showNumbertexture[oldNumberAction];
            }

            YXAnimator ya = showNumber.GetComponent<YXAnimator>();
            ya.setAnimationClipIndex(index);
            ya.OnStateExit = numberAnimatorCallBack;
        }


        // Follows the anchor of the current action: its world position is projected with
        // sceneCamera and written to the label with y negated.
        Vector3 v3 = YXMeshArray.WorldToGUIPoint(sceneCamera, showNumberAnchor[oldNumberAction].transform.position, false);
        numberUIRectTransform.anchoredPosition = new Vector2(v3.x, -v3.y);
    }
    /// <summary>
    /// Runs when a number animation state exits, but ignores exits of the action named loding. Any
    /// other exit hides the number and re-arms canShowBuffer for the next queued entry. It also
    /// resets oldNumberAction so the next show re-applies its setup, then unhooks itself.
    /// </summary>
    public void numberAnimatorCallBack(YXAnimator yxa, string actionName)
    {
        if (actionName.Equals("loding"))
        {
            return;
        }
        oldNumberAction = -1;
        activeNumber(false);
        canShowBuffer = true;
        
        yxa.OnStateExit = null;
    }
    /// <summary>
    /// When canShowBuffer is set, pops the first queued entry: writes its value to the UI label,
    /// shows both parts and switches to its action. The flag stays cleared until the animation ends
    /// or another addBuffer call raises it.
    /// </summary>
    public void runShowBuffer()
    {
        if (canShowBuffer)
        {
            canShowBuffer = false;
            // The loop breaks after its first pass, so only index 0 is handled.
            for (int i = 0; i < allYXBuffer.Count;i++)
            {
                YXBuffer yb = allYXBuffer[i];
                ynun.number = yb.number;
                activeNumber(true);
                setNumberPos(yb.actionIndex);
                allYXBuffer.RemoveAt(i);
                break;
            }
        }


        // While the effect is visible, keeps the label on the anchor of the clip now playing. A
        // negative clip index falls back to 0.
        if (numberAnimator != null && showNumber.activeInHierarchy)
        {
            int index = numberAnimator.animationClipIndex;
            if (index < 0) index = 0;
            setNumberPos(index);
        }


    }
    // Update is called once per frame
    void Update()
    {
        // Applies state changes made by assigning the state field directly.
        if (oldState != state)
        {
            ChangeState(state);
            oldState = state;
        }

        if (addNumber)
        {
            runShowBuffer();
        }
        if (spTransform!=null)
        {
            Vector3 vpos = spTransform.position;
            // Copies y into z every frame so depth follows vertical position.
            vpos.z = vpos.y;
            spTransform.position = vpos;
        }
    }
    
    /// <summary>
    /// Must run after type and level are set. It records the revive position and sets both life and
    /// maxLife from getBaseMaxLife.
    /// </summary>
    public void initSprite()
    {
        firstPos = transform.position;
        life = maxLife=getBaseMaxLife(type,level);
    }
    
   

    public bool isDead()
    {
        return life <= 0;
    }

    public bool isPause()
    {
        return pauseRound > 0;
    }

    /// <summary>
    /// Per-round countdown of pause, shield and damage over time. A dead sprite first has all of
    /// them zeroed, which also ends their effects further down in the same call. LoseLife calls
    /// this on death.
    /// </summary>
    public void roundEnd()
    {
        if (isDead())
        {
            pauseRound = 0;
            defendRound = 0;
            dotRound = 0;
            addDot=0; 
            dotdj = 0;
        }

        if (pauseRound > 0)
        {
            pauseRound--;
        }

        if (defendRound > 0)
        {
            defendRound--;
            // The shield ends when its rounds run out, and curDefend 0 makes getAttack fall back
            // to table defence.
            if (defendRound <= 0)
            {
                curDefend = 0;
            }
        }

        // Once the pause is over, an effect with exactly three clips switches to clip index 2 and
        // any other is destroyed.
        if (pauseRound <= 0)
        {
            if (addbluntGameObject != null)
            {
                YXAnimator ya = addbluntGameObject.GetComponentInChildren<YXAnimator>();
                // A missing animator or any other clip count takes the destroy branch.
                if (ya!=null&&ya.AnimationClipName.Length == 3)
                {
                    ya.setAnimationClipIndex(2);
                }
                else
                {
                    yxpublic.Destroy(addbluntGameObject);
                }
                
            }
        }
        if (defendRound <= 0)
        {
            if (addDefendGameObject != null)
            {
                YXAnimator ya = addDefendGameObject.GetComponent<YXAnimator>();
                if (ya != null && ya.AnimationClipName.Length == 3)
                {
                    ya.setAnimationClipIndex(2);
                }
                else
                {
                    yxpublic.Destroy(addDefendGameObject);
                }
            }
        }

        // At 0 the per-round damage and the stack count reset, so the next hit starts a fresh
        // stack.
        if (dotRound>0)
        {
            dotRound--;
            if (dotRound <= 0)
            {
                addDot = 0;
                dotdj = 0;
            }
        }
        
    }

    public void OnStateEnter1(SpriteState state1)
    {
        if (YXOnStateEnter != null)
        {
            YXOnStateEnter(this, state1);
        }
    }


    /// <summary>
    /// Hit point for projectiles and effects: the child named byattack, or else the sprite's own
    /// transform.
    /// </summary>
    public Transform getByAttackTransform()
    {
        Transform tfs = transform.FindChild("byattack");
        if (tfs == null)
        {
            tfs = transform;
        }
        return tfs;
    }

    /// <summary>
    /// Spawns the visuals for an attack state. The state picks the trigger child and the skill
    /// component (YXSkillControl1, 2 or 3); other states return without closing canShoot. If slot 2
    /// is set it places or launches that effect, otherwise slot 1 is stretched toward each target.
    /// attackEnemys must be filled first, and the named trigger child must exist on the paths that
    /// read triggerPos.
    /// </summary>
    public void OnStatBullet(SpriteState state1)
    {
        if (!canShoot)
        {
            return;
        }
        YXSkillControl ysc=null;
        Transform triggerPos = null;
        switch (state1)
        {
            case SpriteState.attack:
                triggerPos = transform.FindChild("attackTrigger");
                ysc = GetComponent<YXSkillControl1>();
                break;
            case SpriteState.attackAll:
                triggerPos = transform.FindChild("attackAllTrigger");
                ysc = GetComponent<YXSkillControl2>();
                break;
            case SpriteState.attackSkill:
                triggerPos = transform.FindChild("attackSkillTrigger");
                ysc = GetComponent<YXSkillControl3>();
                break;
            default:
                return;
        }
        if (ysc!=null)
        {
            // Slot 2 is the main effect, and its Skill_BirthPos[2] setting picks one of the
            // placements below.
            if (ysc.Skill[2]!=null)
            {
                switch (ysc.Skill_BirthPos[2])
                {
                    case YXSkillControl.YXSkillPos.ScreenCenter:
                        GameObject skillOb1;
                        skillOb1 = ysc.cloneSkill(2, 2f);
                        Vector3 skillPos = skillOb1.transform.position;
                        // Screen-centre effects keep the clone's x and z and are lifted to y = 6.
                        skillPos.y = 6;
                        skillOb1.transform.position = skillPos;
                        break;
                    case YXSkillControl.YXSkillPos.TargetStand:
                        
                        skillOb1 = ysc.cloneSkill(2, 2f);
                        // Placed on the first target only, so attackEnemys must not be empty.
                        skillOb1.transform.position = attackEnemys[0].transform.position;
                        break;
                    case YXSkillControl.YXSkillPos.TargetGroupStand:
                        // Group effects sit at the board's first attack position moved 2 units in
                        // x: +2 for types below 6 and -2 for the others.
                        Vector3 posS = boardControl.attackPosition[0];
                        if (type < 6)
                        {
                            posS.x += 2;
                        }
                        else
                        {
                            posS.x -= 2;
                        }
                        skillOb1 = ysc.cloneSkill(2, 2f);
                        skillOb1.transform.position = posS;
                        if (ysc.Skill[3]!=null)
                        {
                            // Per-target impact effects from slot 3 start hidden. activeBomb shows
                            // them after the main effect's play time, playTimes[2].
                            float time= ysc.playTimes[2];
                            if (ysc.Skill_Orbit[3] == YXSkillControl.YXSkillOrbit.origin)
                            {
                                if (ysc.Skill_EndPos[3] == YXSkillControl.YXSkillPos.TargetStand)
                                {
                                    for (int i = 0; i < attackEnemys.Count;i++)
                                    {
                                        GameObject endSkillOb = ysc.cloneSkill(3, 2f);
                                        Transform tfs = attackEnemys[i].getByAttackTransform();
                                        Vector3 endPos = tfs.position;
                                        endSkillOb.transform.position = endPos;
                                        endSkillOb.SetActive(false);
                                        StartCoroutine(activeBomb(endSkillOb, time));
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        // Any other spawn setting launches one projectile per target from
                        // triggerPos. Each flies through YXMoveOrbit to its target's byattack
                        // point.
                        for (int i = 0; i < attackEnemys.Count; i++)
                        {
                            GameObject skillOb = ysc.cloneSkill(2, 2f);
                            skillOb.transform.position = triggerPos.position;
                            YXMoveOrbit yxmo = skillOb.AddComponent<YXMoveOrbit>();
                            Transform tfs = attackEnemys[i].getByAttackTransform();
                            yxmo.endPos = tfs.position;
                            switch (ysc.Skill_Orbit[2])
                            {
                                case YXSkillControl.YXSkillOrbit.straightLine:
                                    yxmo.type = 0;
                                    // Straight shots turn their up axis along the flight
                                    // direction. z is zeroed so the tilt stays in the 2D plane.
                                    Vector3 moveDir = yxmo.endPos - skillOb.transform.position;
                                    moveDir.z = 0;
                                    skillOb.transform.up = moveDir;
                                    break;
                                case YXSkillControl.YXSkillOrbit.parabola:
                                    yxmo.type = 1;
                                    // A parabola with no configured time gets 0.8 written into
                                    // playTimes[2], and that value stays on the skill component
                                    // for later shots.
                                    if (ysc.playTimes[2] == 0)
                                    {
                                        ysc.playTimes[2] = 0.8f;
                                    }
                                    
                                    break;
                            }
                            if (ysc.Skill[3] != null)
                            {
                                yxmo.endEffect = ysc.Skill[3];
                            }
                            // Slot 3 becomes the impact effect, and destroyOnAllOver is set on
                            // each projectile before it starts moving.
                            yxmo.endEffectLayerName = "dice";
                            yxmo.destroyOnAllOver = true;
                            yxmo.move();
                        }
                        break;
                }
            }
            else if (ysc.Skill[1] != null)
            {
                // Without slot 2, slot 1 is cloned at the trigger for each target. When it carries
                // YXEffectRotate, its start goes to the trigger and its end to the target's
                // byattack point, keeping the end's own z. Update is then called at once so the
                // effect is oriented in the frame it spawns.
                for (int i = 0; i < attackEnemys.Count; i++)
                {
                    GameObject skillOb = ysc.cloneSkill(1, 1f);
                    skillOb.transform.position = triggerPos.transform.position;
                    YXEffectRotate yxer = skillOb.GetComponent<YXEffectRotate>();
                    if (yxer != null)
                    {
                        yxer.start.transform.position = skillOb.transform.position;
                        Transform tfs = attackEnemys[i].getByAttackTransform();
                        Vector3 pos = tfs.position;
                        pos.z = yxer.end.transform.position.z;
                        yxer.end.transform.position = pos;
                        yxer.Update();
                    }
                }
            }

        }

       
        canShoot = false;
        // Invoke finds YXInvoke_openNextShootBullet by its name string, so renaming that method
        // would leave canShoot closed for good.
        Invoke("YXInvoke_openNextShootBullet", 0.2f);
    }
    /// <summary>
    /// Coroutine behind the delayed impact effects. It runs on this sprite, so deactivating the
    /// sprite stops pending activations.
    /// </summary>
    IEnumerator activeBomb(GameObject bomb,float time)
    {
        yield return new WaitForSeconds(time);
        bomb.SetActive(true);
    }

    [System.Reflection.Obfuscation(Exclude = true)]
    void YXInvoke_openNextShootBullet()
    {
        canShoot = true;
    }

    /// <summary>
    /// Rebuilds attackEnemys and returns whether any target was found. Index -2 picks one random
    /// living enemy and -1 picks a random count of living enemies. Any other index takes that enemy
    /// directly, dead or not.
    /// </summary>
    public bool setAttackEnemys(List<GDW_Sprite> allEnemys, int index = -2)
    {
        attackEnemys.Clear();
        switch (index)
        {
            case -2:
                List<GDW_Sprite> al3 = new List<GDW_Sprite>();
                for (int i = 0; i < allEnemys.Count; i++)
                {
                    if (allEnemys[i].isDead())
                    {
                        continue;
                    }
                    al3.Add(allEnemys[i]);
                }
                if (al3.Count > 0)
                {
                    GDW_Sprite gs = al3[MathC.getrandom(al3.Count)];
                    attackEnemys.Add(gs);
                }
                break;
            case -1:    //群攻
                // The target count comes from row type - 1 of a table: the minimum plus a random
                // offset from MathC.getrandom(max - min). For row {2, 4}, the count is 2 plus that
                // draw.
                int[][] at = (int[][])mvs.getYXVar(YXVariable.GDW_ATTCKENMEYS_COUNT);

                int[] enemys = at[type - 1];
                int enemysCount = enemys[0] + MathC.getrandom(enemys[1] - enemys[0]);
                List<GDW_Sprite> al1 = new List<GDW_Sprite>();
                for (int i = 0; i < allEnemys.Count; i++)
                {
                    if (allEnemys[i].isDead())
                    {
                        continue;
                    }
                    if (!al1.Contains(allEnemys[i]))
                    {
                        al1.Add(allEnemys[i]);
                    }
                }
                // Draws are with replacement. A repeat adds nothing but still uses up one of the
                // count, so fewer targets than the count can result: a count of 3 over two living
                // enemies can end with one or two targets.
                while (enemysCount > 0 && al1.Count > 0)
                {
                    GDW_Sprite gs = al1[MathC.getrandom(al1.Count)];
                    if (!attackEnemys.Contains(gs))
                    {
                        attackEnemys.Add(gs);
                    }
                    enemysCount--;
                }
                break;
            default:
                // No range check is done here, so index must be valid for allEnemys.
                attackEnemys.Add(allEnemys[index]);
                break;
        }
        if (attackEnemys.Count <= 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Runs byAttack on each target with the given attacker. It returns the getAttack rows in
    /// attackEnemys order for setSkillEffect to use.
    /// </summary>
    public float[][] setAttackEnemysByAttack(GDW_Sprite attackSp)
    {
        float[][] attackDatas = new float[attackEnemys.Count][];
        for (int i = 0; i < attackEnemys.Count; i++)
        {
            attackDatas[i] = attackEnemys[i].byAttack(attackSp);
        }
        return attackDatas;
    }
    /// <summary>
    /// Applies skill side effects only when attackType is 2, using the skill type of this sprite's
    /// type and that skill's round count. Row i of attackDatas belongs to attackEnemys[i]. Types 8
    /// and 9 read row 0, so they need at least one target.
    /// </summary>
    public void setSkillEffect( float[][] attackDatas)
    {
        if (attackType == 2)
        {
            int skillType = getSkillType(type);
            int skillRound = getSkillRound(skillType);
            switch (skillType)
            {
                case 1:
                    YXSkillControl3 skillControl = GetComponent<YXSkillControl3>();
                    for (int i = 0; i < boardControl.heroSprites.Count; i++)
                    {
                        if (boardControl.heroSprites[i].isDead()) continue;
                        int starType = GDW_PlayerPrefs.starLevel[type - 1]-1;
                        int lifePercent = GDW_PlayerPrefs.lifeData[starType];
                        // Each living hero is healed by maxLife times the lifeData percent for the
                        // caster's star, so maxLife 5000 at 10 gives 500. It is applied as
                        // negative damage, so LoseLife raises life and queues a heal number.
                        float addLife = boardControl.heroSprites[i].maxLife * lifePercent/100;
                        boardControl.heroSprites[i].LoseLife(-addLife, false);

                        if (skillControl != null && skillControl.Skill[3] != null)
                        {
                            GameObject clone = skillControl.cloneSkill(3, 2f);
                            clone.transform.position = boardControl.heroSprites[i].transform.position;
                        }
                    }
                    break;
                case 2:
                    break;
                case 3:
                    for (int i = 0; i < attackEnemys.Count; i++)
                    {
                        // Damage over time: each target gets the skill's rounds, the per-round
                        // damage from column 3 and one more stack.
                        attackEnemys[i].dotRound = skillRound;
                        attackEnemys[i].addDot = attackDatas[i][3];
                        attackEnemys[i].dotdj++;
                    }
                    break;
                case 4:
                    int starType1 = GDW_PlayerPrefs.starLevel[type - 1] - 1;
                    float percent1 = GDW_PlayerPrefs.pauseData[starType1];
                    YXSkillControl3 xscpause = GetComponent<YXSkillControl3>();
                    for (int i = 0; i < attackEnemys.Count; i++)
                    {
                        // A target is paused when the draw is below pauseData for the caster's
                        // star. An effect is attached only if that target has none yet.
                        int isPause = MathC.getrandom(100);
                        if (isPause < percent1)
                        {
                            attackEnemys[i].pauseRound = skillRound;
                            if (xscpause != null && xscpause.bluntObject != null && attackEnemys[i].addbluntGameObject == null)
                            {
                                GameObject addbtGo = xscpause.cloneBluntObject(2f);
                                addbtGo.transform.position = attackEnemys[i].transform.position;

                                attackEnemys[i].addbluntGameObject = addbtGo;
                                addbtGo.transform.parent = attackEnemys[i].transform;
                            }
                        }
                    }
                    break;
                case 5:
                    YXSkillControl3 skillControl5 = GetComponent<YXSkillControl3>();
                    for (int i = 0; i < boardControl.heroSprites.Count; i++)
                    {
                        if (boardControl.heroSprites[i].isDead()) continue;
                        boardControl.heroSprites[i].defendRound = skillRound;
                        // Each living hero gets a shield of its own table defence, raised by
                        // defendData for the caster's star. Defence 800 with 25 gives 800 * 125 /
                        // 100 = 1000, stored in curDefend for skillRound rounds.
                        float addDefend = GDW_Sprite.getBaseDefend(boardControl.heroSprites[i].type, boardControl.heroSprites[i].level, 0);
                        int starType = GDW_PlayerPrefs.starLevel[type - 1] - 1;
                        int defendPercent=GDW_PlayerPrefs.defendData[starType];
                        addDefend = addDefend * (100 + defendPercent) / 100;
                        boardControl.heroSprites[i].curDefend = addDefend;

                        if (skillControl5 != null && skillControl5.Skill[3] != null && boardControl.heroSprites[i].addDefendGameObject == null)
                        {
                            GameObject gameOb = skillControl5.cloneSkill(3, 2f);
                            gameOb.transform.position = boardControl.heroSprites[i].transform.position;
                            boardControl.heroSprites[i].addDefendGameObject = gameOb;
                            gameOb.transform.parent = boardControl.heroSprites[i].transform;
                        }
                    }
                    break;
                case 6:
                    break;
                case 7:

                    // The pause chance rises with level. Level 1 gives addPer 42000 and a chance
                    // of 42000 / 142000 * 100, about 29.6; level 11 gives 46400 and about 31.7.
                    float addPer = (level - 1) * 400 * 1.1f + 42000;
                    float sousuPer = addPer / (100000 + addPer) * 100;

                    YXSkillControl3 yxsp2 = GetComponent<YXSkillControl3>();
                    for (int i = 0; i < attackEnemys.Count; i++)
                    {
                        int percent = MathC.getrandom(100);
                        if (percent < sousuPer)
                        {
                            attackEnemys[i].pauseRound = skillRound;
                            if (yxsp2 != null && yxsp2.bluntObject != null && attackEnemys[i].addbluntGameObject == null)
                            {
                                GameObject addbtGo = yxsp2.cloneBluntObject(2f);
                                addbtGo.transform.position = attackEnemys[i].transform.position;

                                attackEnemys[i].addbluntGameObject = addbtGo;
                                addbtGo.transform.parent = attackEnemys[i].transform;
                            }
                        }
                    }
                    break;
                case 8:

                    for (int i = 0; i < boardControl.enemySprites.Count; i++)
                    {
                        if (boardControl.enemySprites[i].isDead()) continue;
                        // Heals each living enemy by column 1 of the first row, the skillAttack
                        // value from getAttack, since negative damage is a heal in LoseLife.
                        boardControl.enemySprites[i].LoseLife(-attackDatas[0][1], false);

                    }
                    break;
                case 9:
                    for (int i = 0; i < boardControl.enemySprites.Count; i++)
                    {
                        if (boardControl.enemySprites[i].isDead()) continue;
                        boardControl.enemySprites[i].defendRound = skillRound;
                        float addDefend = GDW_Sprite.getBaseDefend(boardControl.enemySprites[i].type, boardControl.enemySprites[i].level, 0);
                        // Each living enemy's table defence is scaled by shield / (100000 +
                        // shield), with the shield taken from column 2 of the first row. A level 1
                        // caster has shield 5000, so defence 2100 becomes 2100 * 5000 / 105000 =
                        // 100.
                        addDefend = addDefend * attackDatas[0][2] / (100000 + attackDatas[0][2]);
                        boardControl.enemySprites[i].curDefend = addDefend;

                    }
                    break;
                case 10:
                    for (int i = 0; i < attackEnemys.Count; i++)
                    {
                        // Same stacking damage over time as type 3, with the per-round value
                        // coming from getAttack skill type 10.
                        attackEnemys[i].dotRound = skillRound;
                        attackEnemys[i].addDot = attackDatas[i][3];
                        attackEnemys[i].dotdj++;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Acts only on a dead sprite, and returns false otherwise. It undoes Message_die by moving
    /// back to firstPos and allRoleRoot and hiding the relive object. It also resets anger, plays
    /// revive on both animators and refills life and bar.
    /// </summary>
    public bool reviveRole()
    {
        if (isDead())
        {
            transform.position = firstPos;
            boardControl.restoreAnger(type, 0);
            oldAngerValue = 0;
            setState(SpriteState.revive, 2);
            restoreLife();
            transform.parent = boardControl.allRoleRoot;
            boardControl.uiplay.reliveObj[type - 1].SetActive(false);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Fills life to maxLife and sets the bar slider to full directly rather than through LoseLife,
    /// so no number is queued.
    /// </summary>
    public void restoreLife()
    {
        life = maxLife;
        setLifeBarActive(true);
        if (LifeBarObject != null)
        {
            YXNewUIAttributeLifeBar ynua = LifeBarObject.GetComponent<YXNewUIAttributeLifeBar>();
            if (ynua != null && ynua.loading != null)
            {
                ynua.loading.value = 1;
            }
        }
    }

    /// <summary>
    /// Deals addDot as non-critical damage and reports whether anything was dealt. dotRound is not
    /// changed here; roundEnd counts it down.
    /// </summary>
    public bool byDotAttack()
    {
        float dotLife = 0;
        dotLife += addDot;
        if (dotLife > 0)
        {
            LoseLife(dotLife, false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Resolves one hit from attackSp on this sprite and returns the getAttack row. A row with
    /// column 4 equal to 1 is a support skill and deals nothing here. Otherwise a dodge queues a
    /// miss number and deals nothing, and if there is no dodge, column 0 truncated to int goes
    /// through LoseLife.
    /// </summary>
    public float[] byAttack(GDW_Sprite attackSp)
    {
        int killStarCount = 0;
        // Roles 1 to 5 pass their star count from the board. getAttack replaces it with 0 for
        // other attackers and with a table value for skill attacks.
        if (attackSp.type <= 5)
        {
            killStarCount = boardControl.starTypeCount[attackSp.type - 1];
        }
        else
        {
            killStarCount = 0;
        }



        float[] attackDatas = getAttack(attackSp, this, killStarCount, attackSp.attackType, attackSp.attackIsCritical);
        if (attackDatas[4] == 1)
        {
            return attackDatas;
        }

        // Dodge uses this sprite's type, level and starLevel. Roles 1 to 5 read their chance from
        // GDW_PlayerPrefs instead of starLevel.
        bool isDodge = GDW_Sprite.isDodge(type, level, starLevel);
        if (isDodge)
        {
            addBuffer(0, 0);
            return attackDatas;
        }

        int losedLife = (int)attackDatas[0];
        LoseLife(losedLife, attackSp.attackIsCritical);
        
        return attackDatas;
    }

    public void LoseLifeCallBackTriggerStart(object gdws, YXBaseTrigger.TriggerType triggerType)
    {
    }
    public void LoseLifeCallBackTriggerEnd(object gdws, YXBaseTrigger.TriggerType triggerType)
    {
    }
    /// <summary>
    /// 扣血
    /// </summary>
    /// <param name="loselife"></param>
    /// <param name="isCritical"></param>
    public void LoseLife(float loselife, bool isCritical, bool qiangzi = false)
    {
        // Positive values are damage and negative values are heals. Each call queues one number:
        // action 1 for critical damage, 3 for normal damage or zero, and 2 with the positive
        // amount for heals.
        if (loselife > 0)
        {
            if (!qiangzi)
            {
                // While the board's static test flag is set, damage without qiangzi becomes 0. It
                // still queues a normal number but then returns early after the bar update, like a
                // heal.
                if (YXChessBoardControl._YX_TEXT_ENEMYEFFECT_TESTING)
                {
                    loselife = 0;
                }
            }
            if (isCritical)
            {
                addBuffer(1, (int)loselife);
            }
            else
            {
                addBuffer(3, (int)loselife);
            }
        }
        else if (loselife < 0)
        {
            addBuffer(2, -(int)loselife);
        }
        else
        {
            addBuffer(3, (int)loselife);
        }


        // Computed after the test flag may have zeroed the damage. When false, the method returns
        // after the bar update, skipping YXOnLifeLose, the hit state and the death check.
        bool isLose = loselife > 0;

        life -= loselife;

        // Caps only the bar change at one full bar, since life was already reduced. maxLife 1000
        // taking 1500 sets life to -500 and drops the bar by 1.0.
        if (loselife > this.maxLife)
        {
            loselife = this.maxLife;
        }
        // Heals cannot raise life above maxLife. The bar is still moved by the full heal and then
        // clamped to 1.
        if (life > maxLife)
        {
            life = maxLife;
        }

        if (LifeBarObject != null)
        {

            YXNewUIAttributeLifeBar ynua = LifeBarObject.GetComponent<YXNewUIAttributeLifeBar>();
            // The bar moves by the change relative to maxLife, so 250 damage at maxLife 1000 takes
            // 0.25 off, and the slider is clamped to 0..1. LifeBarObject must carry
            // YXNewUIAttributeLifeBar with a loading slider.
            ynua.loading.value -= loselife / maxLife;
            if (ynua.loading.value < 0)
            {
                ynua.loading.value = 0;
            }
            else if (ynua.loading.value > 1)
            {
                ynua.loading.value = 1;
            }
        }
        if (!isLose)
        {
            return;
        }
        if (YXOnLifeLose != null)
        {
            YXOnLifeLose(this);
        }
        if (life <= 0)
        {


            // Roles 1 to 5 go to the relive flow in Message_die. Other types hide their bar and
            // add to the kill counters, the boss count and the gold box reward.
            if (type > 0 && type < 6)
            {
                Message_die(this);
            }
            else
            {
                setLifeBarActive(false);
                boardControl.killManCount++;
                boardControl.killRoleType[type - 1]++;
                if (isBoss)
                {
                    boardControl.killBossCount++;
                }
                if (haveGoldBox > 0)
                {
                    // The box starts at the sprite's screen position, converted into the UI
                    // camera's world space.
                    Vector3 screenSpace = YXMeshArray.WorldToGUIPoint(boardControl.sceneCamera, transform.position, false);
                    Vector3 worldIndianaIconPos = YXMeshArray.GUIToWorldPoint(paintCanvas.getDefaultCamera(), screenSpace, false);

                    boardControl.uiplay.playBoxMoveAction(worldIndianaIconPos, haveGoldBox);
                    haveGoldBox = 0;
                }
            }

            // Health is floored to 0, the die state is applied to both animators, and roundEnd
            // clears all status rounds.
            life = 0;
            setState(SpriteState.die, 2);
            roundEnd();
        }
        else
        {
            // A sprite that survives plays the hit animation on YXAnimator only.
            setState(SpriteState.byAttack, 1);
        }
    }
    /// <summary>
    /// Death handling for roles 1 to 5. Anger is switched off and reset, with the returned value
    /// kept in oldAngerValue, and the bar is hidden. The sprite is reparented under the fight map's
    /// move-end layer and its relive object is shown; reviveRole reverses these steps.
    /// </summary>
    public void Message_die(object gdws)
    {
        boardControl.uiplay.useAnger[type - 1] = false;
        oldAngerValue=boardControl.restoreAnger(type, 0);
        boardControl.uiplay.setAngerActionAnimator(type, 0, true);
        setLifeBarActive(false);
        
        Transform tfs = boardControl.uiplay.fightScene.GetComponent<YXMoveFightMap>().getMoveEndLayerTransform2();
        transform.parent = tfs;

        boardControl.uiplay.reliveObj[type - 1].SetActive(true);


    }
    public void OnStateExit1(SpriteState state1)
    {
        if (YXOnStateExit != null)
        {
            YXOnStateExit(this, state1);
        }
    }

    /// <summary>
    /// The type parameter shadows the field of the same name and picks how the state plays. 0 sets
    /// Animator parameters only, and 1 plays only the YXAnimator clip named after the state, adding
    /// that component if missing. 2 does both.
    /// </summary>
    public void setState(SpriteState state, int type)
    {
        // Writing oldState as well keeps Update from calling ChangeState again for this change.
        oldState = this.state = state;
        switch (type)
        {
            case 0:
                ChangeState(state);
                break;
            case 1:     //调用动画
                YXAnimator yxa = GetComponent<YXAnimator>();
                if (yxa == null)
                {
                    yxa = gameObject.AddComponent<YXAnimator>();
                }
                yxa.setAnimationClipIndex(state.ToString());
                break;
            case 2:
                ChangeState(state);

                yxa = GetComponent<YXAnimator>();
                if (yxa == null)
                {
                    yxa = gameObject.AddComponent<YXAnimator>();
                }
                yxa.setAnimationClipIndex(state.ToString());
                break;
        }
    }
    /// <summary>
    /// Maps states to Animator parameters: walk and die are bools that are set and cleared, this
    /// method never clears win, and the rest are triggers. The sprite must have an Animator.
    /// </summary>
    public void ChangeState(SpriteState state)
    {
        Animator ani = GetComponent<Animator>();
        switch (state)
        {
            case SpriteState.stand:
                ani.SetBool("walk", false);
                break;
            case SpriteState.walk:
                ani.SetBool("walk", true);
                break;
            case SpriteState.attack:
                ani.SetTrigger("attack");
                break;
            case SpriteState.attackAll:
                ani.SetTrigger("attackAll");
                break;
            case SpriteState.attackSkill:
                ani.SetTrigger("attackSkill");
                break;
            case SpriteState.byAttack:
                ani.SetTrigger("byAttack");
                break;
            case SpriteState.die:
                ani.SetBool("die", true);
                break;
            case SpriteState.revive:
                ani.SetBool("die", false);
                break;
            case SpriteState.win:
                ani.SetBool("win", true);
                break;
            case SpriteState.Interaction:
                ani.SetTrigger("Interaction");
                break;
        }

    }
    /// <summary>
    /// Raises moveEnd with this sprite when a listener is attached.
    /// </summary>
    void allComplete(string method)
    {
        if (moveEnd != null)
        {
            moveEnd(this);
        }
    }
    /// <summary>
    /// Toggles the bar UI through setLifeBarActive before the GameObject itself.
    /// </summary>
    public void setActive(bool isActive)
    {
        
        setLifeBarActive(isActive);
        gameObject.SetActive(isActive);
    }
    public void setLifeBarActive(bool isActive)
    {
        if (LifeBarObject != null)
        {
            YXNewUIAttributeLifeBar ynua = LifeBarObject.GetComponent<YXNewUIAttributeLifeBar>();
            if (ynua != null)
            {
                ynua.SetActive(isActive);
            }
        }
    }


    /// <summary>
    /// The upgrade cost uses the stored role level, not the level argument: 10 + (RolesLevel -
    /// 1)^1.5 * 0.8, truncated. Role level 5 gives 10 + 8 * 0.8 = 16.4, so 16, and type 0 costs 0.
    /// </summary>
    public static int upLevelMoney(int type, int level)
    {
        if (type == 0)
        {
            return 0;
        }
        int ulevelmoney = 0;
        ulevelmoney = (int)(10 + Mathf.Pow((GDW_PlayerPrefs.RolesLevel[type - 1] - 1), 1.5f) * 0.8f);
        return ulevelmoney;

    }

    public static float modifyWidthGameType(int type)
    {
        return 1f;
    }
    /// <summary>
    /// Finds type's row in the role-type table and returns (level - 1) * growth * 1.1 + base + item
    /// bonus + addAttack. Growth and base come from the column for the role's star level minus 1,
    /// or column 0 for other types. Level 3 with growth 100, base 500 and item 20 gives 220 + 500 +
    /// 20 = 740, and an unknown type gives 0.
    /// </summary>
    public static float getBaseAttack(int type, int level, float addAttack)
    { 
        int[] theRoleType = (int[])mvs.getYXVar(YXVariable.GDW_THEROLETYPE);
        int[][] constAttack = (int[][])mvs.getYXVar(YXVariable.GDW_CONSTATTACK);
        int[][] moveAttack = (int[][])mvs.getYXVar(YXVariable.GDW_MOVEATTACK);

        for (int i = 0; i < theRoleType.Length; i++)
        {
            if (theRoleType[i] == type)
            {
                int mixItemAtk = type > 5 ? 0 : GDW_PlayerPrefs.mixItemAttribute[type - 1][0];
                int starLevel = type > 5 ? 0 : GDW_PlayerPrefs.starLevel[type - 1]-1;
                float baseattack = (level - 1) * moveAttack[i][starLevel] * 1.1f + constAttack[i][starLevel] + mixItemAtk;

                return baseattack + addAttack;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same formula as getBaseAttack, with the defence tables and item column 1.
    /// </summary>
    public static float getBaseDefend(int type, int level, float addDefend)
    {
        int[] theRoleType = (int[])mvs.getYXVar(YXVariable.GDW_THEROLETYPE);
        int[][] constDefend = (int[][])mvs.getYXVar(YXVariable.GDW_CONSTDEFEND);
        int[][] moveDefend = (int[][])mvs.getYXVar(YXVariable.GDW_MOVEDEFEND);


        for (int i = 0; i < theRoleType.Length; i++)
        {
            if (theRoleType[i] == type)
            {
                int mixItemDef = type > 5 ? 0 : GDW_PlayerPrefs.mixItemAttribute[type - 1][1];
                int starLevel = type > 5 ? 0 : GDW_PlayerPrefs.starLevel[type - 1]-1;
                float basedefend = (level - 1) * moveDefend[i][starLevel] * 1.1f + constDefend[i][starLevel] + mixItemDef;

                return basedefend + addDefend;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same formula with the life tables and item column 2, without a bonus argument.
    /// </summary>
    public static float getBaseMaxLife(int type, int level)
    {
        int[] theRoleType = (int[])mvs.getYXVar(YXVariable.GDW_THEROLETYPE);
        int[][] constMaxLife = (int[][])mvs.getYXVar(YXVariable.GDW_CONSTMAXLIFE);
        int[][] moveMaxLife = (int[][])mvs.getYXVar(YXVariable.GDW_MOVEMAXLIFE);


        for (int i = 0; i < theRoleType.Length; i++)
        {
            if (theRoleType[i] == type)
            {
                int mixItemLife = type > 5 ? 0 : GDW_PlayerPrefs.mixItemAttribute[type - 1][2];
                int starLevel = type > 5 ? 0 : (GDW_PlayerPrefs.starLevel[type - 1]-1);
                float baselife = (level - 1) * moveMaxLife[i][starLevel] * 1.1f + constMaxLife[i][starLevel] + mixItemLife;
                return baselife;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same formula with the critical tables and item column 3. isCritical uses it for types above
    /// 5.
    /// </summary>
    public static float getBaseCritical(int type, int level)
    {
        int[] theRoleType = (int[])mvs.getYXVar(YXVariable.GDW_THEROLETYPE);
        int[][] constMaxLife = (int[][])mvs.getYXVar(YXVariable.GDW_CONSTCRITICAL);
        int[][] moveMaxLife = (int[][])mvs.getYXVar(YXVariable.GDW_MOVECRITICAL);

        for (int i = 0; i < theRoleType.Length; i++)
        {
            if (theRoleType[i] == type)
            {
                int mixItemLife = type > 5 ? 0 : GDW_PlayerPrefs.mixItemAttribute[type - 1][3];
                int starLevel = type > 5 ? 0 : GDW_PlayerPrefs.starLevel[type - 1]-1;
                float baselife = (level - 1) * moveMaxLife[i][starLevel] * 1.1f + constMaxLife[i][starLevel] + mixItemLife;
                return baselife;
            }
        }
        return 0;
    }
    /// <summary>
    /// Same formula with the dodge tables and item column 4. isDodge uses it for types above 5.
    /// </summary>
    public static float getBaseDodge(int type, int level)
    {
        int[] theRoleType = (int[])mvs.getYXVar(YXVariable.GDW_THEROLETYPE);
        int[][] constMaxLife = (int[][])mvs.getYXVar(YXVariable.GDW_CONSTDODGE);
        int[][] moveMaxLife = (int[][])mvs.getYXVar(YXVariable.GDW_MOVEDODGE);

        for (int i = 0; i < theRoleType.Length; i++)
        {
            if (theRoleType[i] == type)
            {
                int mixItemLife = type > 5 ? 0 : GDW_PlayerPrefs.mixItemAttribute[type - 1][4];
                int starLevel = type > 5 ? 0 : GDW_PlayerPrefs.starLevel[type - 1]-1;
                float baselife = (level - 1) * moveMaxLife[i][starLevel] * 1.1f + constMaxLife[i][starLevel] + mixItemLife;
                return baselife;
            }
        }
        return 0;
    }

    /// <summary>
    /// 是否触发暴击
    /// </summary>
    /// <returns></returns>
    public static bool isCritical(int type, int level)
    {
        // Roles 1 to 5 use CriticalData for their star level. Other types turn their table
        // critical value into val * 100 / (100000 + val), so 25000 gives 20. A hit is critical
        // when MathC.getrandom(100) is at most that number, and types missing from the role table
        // never crit.
        bool oCritical = false;
        int[] theRoleType = (int[])mvs.getYXVar(YXVariable.GDW_THEROLETYPE);
        for (int i = 0; i < theRoleType.Length; i++)
        {
            if (theRoleType[i] == type)
            {
                if (type < 6 && type > 0)
                {
                    int starType = GDW_PlayerPrefs.starLevel[type - 1] - 1;
                    starType = GDW_PlayerPrefs.CriticalData[starType];
                    int critical = MathC.getrandom(100);
                    if (critical <= starType)
                    {
                        oCritical = true;
                        break;
                    }
                }
                else
                {
                    float val = getBaseCritical(type, level);
                    int vae = (int)((val * 100) / (100000 + val));

                    int critical = MathC.getrandom(100);
                    if (critical <= vae)
                    {
                        oCritical = true;
                        break;
                    }
                }
            }
        }
        return oCritical;
    }
    /// <summary>
    /// Critical multiplier used by getAttack. Its arguments do not change the result.
    /// </summary>
    public static float getCriticalRate(int type, int level, int starLevel)
    {
        return 2f;
    }
    /// <summary>
    /// Same shape as isCritical, with DodgeData for roles and a 200000 divisor for other types:
    /// 50000 gives 5000000 / 250000 = 20.
    /// </summary>
    public static bool isDodge(int type, int level, int starLevel)
    {
        bool oDodge = false;

        int[] theRoleType = (int[])mvs.getYXVar(YXVariable.GDW_THEROLETYPE);
        for (int i = 0; i < theRoleType.Length; i++)
        {
            if (theRoleType[i] == type)
            {
                if (type < 6 && type > 0)
                {
                    int starType = GDW_PlayerPrefs.starLevel[type - 1] - 1;
                    starType = GDW_PlayerPrefs.DodgeData[starType];
                    int critical = MathC.getrandom(100);
                    if (critical <= starType)
                    {
                        oDodge = true;
                        break;
                    }
                }
                else
                {
                    float val = getBaseDodge(type, level);
                    int vae = (int)((val * 100) / (200000 + val));

                    int critical = MathC.getrandom(100);
                    if (critical <= vae)
                    {
                        oDodge = true;
                        break;
                    }
                }
            }
        }
        return oDodge;
    }

    /// <summary>
    /// Returns the skill type stored at the role's position in the role-type table, or 0 when the
    /// type is absent.
    /// </summary>
    public static int getSkillType(int type)
    {
        int[] theRoleType = (int[])mvs.getYXVar(YXVariable.GDW_THEROLETYPE);
        int[] Skill_Type = (int[])mvs.getYXVar(YXVariable.GDW_SKILL_TYPE);

        for (int i = 0; i < theRoleType.Length; i++)
        {
            if (theRoleType[i] == type)
            {
                int skillType = Skill_Type[i];

                return skillType;
            }
        }
        return 0;
    }
  
    /// <summary>
    /// Looks up Skill_Type in the skill list, then reads the round count at index Skill_Type - 1
    /// rather than at the position found. An unlisted skill type gives 1 round.
    /// </summary>
    public static int getSkillRound(int Skill_Type)
    {
        int[] theskill = (int[])mvs.getYXVar(YXVariable.GDW_SKILL);
        int[] Skill_Round = (int[])mvs.getYXVar(YXVariable.GDW_SKILL_ROND);

        for (int i = 0; i < theskill.Length; i++)
        {
            if (theskill[i] == Skill_Type)
            {
                int round = Skill_Round[Skill_Type - 1];
                return round;
            }
        }
        return 1;
    }

    /// <summary>
    /// Returns 1 when Skill_Distance is set for the sprite's current attackType, and 0 otherwise.
    /// </summary>
    public static int getSkillDistanceType(GDW_Sprite gdwsp,int Skill_Type)
    {
        int attackType = gdwsp.attackType;
        if (gdwsp.Skill_Distance[attackType])
        {
            return 1;
        }
        return 0;
    }

    public static float getSkillAttackAmend(int type)
    {
        int[] theRoleType = (int[])mvs.getYXVar(YXVariable.GDW_THEROLETYPE);
        int[] Skill_AttackAmend = (int[])mvs.getYXVar(YXVariable.GDW_SKILL_ATTACK_AMEND);

        for (int i = 0; i < theRoleType.Length; i++)
        {
            if (theRoleType[i] == type)
            {
                // Table values are percents, so 150 becomes 1.5.
                float amend = (float)Skill_AttackAmend[i] / 100;

                return amend;
            }
        }
        return 0;
    }

    /// <summary>
    /// Damage formula shared by all hits. It returns five values: [0] damage after defence and
    /// critical, [1] skill attack, [2] shield value, [3] damage over time per round, and [4] set to
    /// 1 when the skill is a support effect that byAttack must not apply as damage.
    /// </summary>
    public static float[] getAttack(GDW_Sprite attackSp, GDW_Sprite byAttackSp, int killStarCout, int attackType, bool isCriticalAttack,bool isDotAttack=false)
    {
        float isDefend = 0;

        // Non-role attackers get no star bonus. Role skill attacks use table entry [4][0] instead
        // of the count passed in.
        if (attackSp.type > 5)
        {
            killStarCout = 0;
        }
        else if (attackSp.attackType == 2)
        {
            int[][] Skill_TheAd = (int[][])mvs.getYXVar(YXVariable.GDW_Skill_TheAd);

            killStarCout = Skill_TheAd[4][0];
        }

        float myAttack = GDW_Sprite.getBaseAttack(attackSp.type, attackSp.level, 0);
        float enemysDefend = 0;
        enemysDefend = GDW_Sprite.getBaseDefend(byAttackSp.type, byAttackSp.level, 0);

        int skillType = getSkillType(attackSp.type);
        float skillAttackAmend = getSkillAttackAmend(attackSp.type);
        float realAttack = 0;
        float skillAttack = 0;

        float oDotAttack = 0;
        float oHuDun = 0;

        float realDefend = enemysDefend;
        // An active shield from skill 5 or 9 replaces table defence.
        if (byAttackSp.curDefend != 0)
        {
            realDefend = byAttackSp.curDefend;
        }

        // The attackType argument decides the kind of hit; byAttack passes the attacker's own
        // field.
        switch (attackType)
        {
            case 0:
                realAttack = myAttack;
                break;
            case 1:
                realAttack = myAttack * 1.5f;
                break;
            case 2:
                realAttack = myAttack;
                switch (skillType)
                {
                    case 1:
                        // Skill 1 is the heal. It deals zero hit damage and is flagged as support,
                        // and skillAttack grows with level: level 1 gives 2500 and level 2 gives
                        // 3996.
                        skillAttack = (attackSp.level - 1) * 1360 * 1.1f + 2500;
                        realAttack = 0;
                        isDefend = 1;
                        break;
                    case 2:
                        break;
                    case 3:
                        int starLevel = GDW_PlayerPrefs.starLevel[attackSp.type-1]-1;
                        starLevel = GDW_PlayerPrefs.dotData[starLevel];
                        // Damage over time is the dotData percent of attack, scaled when the
                        // target already carries stacks. Attack 1000 at 20 gives 200, and with
                        // dotdj 2 it becomes 200 * 2 * 0.8 = 320.
                        oDotAttack = realAttack * starLevel / 100f;
                        if (byAttackSp.dotdj > 0)
                        {
                            oDotAttack = oDotAttack * byAttackSp.dotdj * 0.8f;
                        }
                        break;
                    case 4:
                        break;
                    case 5:
                        isDefend = 1;
                        realAttack = 0;
                        // Skill 5 is the hero shield. It deals no damage, and its shield value is
                        // 5000 at level 1 plus 165 per level above that.
                        float per = (attackSp.level - 1) * 150 * 1.1f + 5000;
                        oHuDun = per;
                        break;
                    case 6:
                        break;
                    case 7:
                        break;
                    case 8:
                        isDefend = 1;
                        // Skill 8 records three times attack in column 1, which setSkillEffect
                        // uses to heal enemies. It is flagged as support, so byAttack deals no hit
                        // damage.
                        skillAttack = realAttack * 3f;
                        break;
                    case 9:
                        isDefend = 1;
                        oHuDun = (attackSp.level - 1) * 150 * 1.1f + 5000;
                        break;
                    case 10:
                        // Skill 10 damage over time is a flat 32 % of attack, stacked like skill
                        // 3, so attack 1000 gives 320 per round before stacking.
                        oDotAttack = myAttack * 0.32f;
                        if (byAttackSp.dotdj > 0)
                        {
                            oDotAttack = oDotAttack * byAttackSp.dotdj * 0.8f;
                        }
                        break;
                }
                break;
        }

        float criticalRate = 1f;
        if (isCriticalAttack)
        {
            criticalRate = GDW_Sprite.getCriticalRate(attackSp.type, byAttackSp.level, byAttackSp.starLevel);
        }

        // Defence scales damage by 500 / (500 + defence): attack 1000 against defence 500 gives
        // 500, and a critical hit doubles that to 1000.
        float realat = realAttack * (500f / (500 + realDefend)) * (1 + killStarCout / 32) * criticalRate;
        return new float[] { realat, skillAttack, oHuDun, oDotAttack, isDefend };
    }

}
