/*
 * Runs a board of five piece types that are cleared by tapping, together with the turn-based fight
 * those clears power. Pieces fall under 2D physics from a spawn point above each column and
 * register their cell through addGameObjectToChessManArray. LateUpdate rebuilds the grid every
 * frame, handles taps, refills open columns and resets a full board that has no adjacent same-type
 * pair. Cleared pieces fill per-hero anger sliders and use up the move count. Once maxPlayCount
 * moves are spent, playSceneFight2 runs the heroes and then the enemies, one attacker per call,
 * and each attack's end path invokes YXInvoke_playSceneFight for the next attacker.
 * YXInvoke_initNextRound then resets the counters and picks the next wave, victory or defeat.
 */
using System.Collections.Generic;

using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;

using quavoza;

using UnityEngine;

using UnityEngine.EventSystems;

using UnityEngine.UI;

public class YXChessBoardControl : MonoBehaviour {
  public const string chessNamePath = "gaodianwar/scene/data/prefab/chessman/chessman";

  public const int allStartType = 5;

  /// <summary>
  /// Wave count for the scene. It is the number of wave rows in gameType 0 and -1 in gameType 2,
  /// which makes waves open-ended. Other game types keep the default 0.
  /// </summary>
  public int fightCout;

  /// <summary>
  /// Index of the current wave into allEnemyTypes. YXInvoke_initNextRound advances it after a won
  /// round, and createEnemy reads it except in gameType 2, where it picks a random wave.
  /// </summary>
  public int curFightIndex;

  /// <summary>
  /// Per wave and per enemy slot, the role type to spawn. A type not found in the role table leaves
  /// that slot empty, and slot i is placed at enemy marker i.
  /// </summary>
  private int[][] allEnemyTypes;

  /// <summary>
  /// Level per wave and slot, parallel to allEnemyTypes. gameType 1 and 2 replace it with a
  /// computed level in createEnemy.
  /// </summary>
  private int[][] allEnemyLevel;

  /// <summary>
  /// Boxes carried by the enemy in each wave and slot. createRoles fills it once, and only
  /// non-empty slots receive any.
  /// </summary>
  private int[][] goldBoxs;

  /// <summary>
  /// Board mode. 0 lets LateUpdate process input and refills. setRoleWalk sets 1 while the party
  /// walks to the next wave, and moveEnd sets 2 while new enemies walk in. moveEnd and enemyMoveEnd
  /// set it back to 0.
  /// </summary>
  private int state;

  public UI_gaodianwar_GamePlay uiplay;

  /// <summary>
  /// Grid indexed [row][line] with row 0 at the top. LateUpdate empties it every frame, so it only
  /// holds pieces registered through addGameObjectToChessManArray since the last LateUpdate.
  /// </summary>
  public GameObject[][] chessManArray;

  /// <summary>
  /// Parallel grid that stores piece type + 1, so 0 means empty. The flood fill in find temporarily
  /// lowers entries by areaOff to mark cells as visited.
  /// </summary>
  public int[][] chessManTypeArray;

  /// <summary>
  /// Marker at the centre of cell [0][0]. Its size is the cell pitch used to turn taps into cells,
  /// to place spawn points and to place the floor collider.
  /// </summary>
  public YXSetChessPos LeftTopAlignPos;

  public YXSetChessPos RightBottomPos;

  /// <summary>
  /// One spawn point per column, one cell above row 0, built in createChessBirthPos.
  /// </summary>
  public GameObject[] chessBirth;

  /// <summary>
  /// Per column, the piece that was spawned but has not registered in the grid yet. A column only
  /// gets a new piece while its slot is null.
  /// </summary>
  public GameObject[] firstBirthChess;

  /// <summary>
  /// Destination for cleared pieces, indexed by type - 1. The UI supplies it 0.5 s after
  /// createMapArray.
  /// </summary>
  public Vector3[] chessDeadMoveToPosition;

  /// <summary>
  /// Per column, true while fewer pieces registered in the previous frame than there are rows. Taps
  /// on such a column are ignored, and both board scans wait while any column is true.
  /// </summary>
  public bool[] canCreateChess;

  public Camera sceneCamera;

  /// <summary>
  /// herosCamera and the three effect cameras are clones of sceneCamera made in createRoleCamera,
  /// each rendering a single layer. OnDestroy removes them.
  /// </summary>
  public Camera herosCamera;

  public Camera effectTopCamera;

  public Camera effectBottomCamera;

  public Camera chessEffectCamera;

  public Camera sceneCameraClip;

  public YXNewUIScaleUIObject skillButton;

  public Transform allRoleRoot;

  /// <summary>
  /// Accumulates frame time so checkMapArray scans the board at most about once per second.
  /// </summary>
  private float checkTime;

  /// <summary>
  /// Idle time counted toward maxPromptTime. Any press or click on the board resets it.
  /// </summary>
  private float promptTime;

  public List<GDW_Sprite> heroSprites = new List<GDW_Sprite>();

  public List<GDW_Sprite> enemySprites = new List<GDW_Sprite>();

  public List<Vector3> herosPosition = new List<Vector3>();

  public List<Vector3> enemyPosition = new List<Vector3>();

  public List<Vector3> attackPosition = new List<Vector3>();

  /// <summary>
  /// Cursor for the next hero to try in playSceneFight2. It is moved past each hero that attacks
  /// and reset by initStar.
  /// </summary>
  private int heroFightIndex;

  /// <summary>
  /// Cursor for the next enemy to try in playSceneFight2. It is moved past an enemy before that
  /// enemy attacks.
  /// </summary>
  private int enemyFightIndex;

  /// <summary>
  /// false during the heroes' half of a round and true during the enemies' half. initStar clears
  /// it.
  /// </summary>
  public bool isEnemyAttack;

  public YXMessage yxMessage;

  /// <summary>
  /// Amount added to a type's counters for each collected piece. Start sets it to 1.
  /// </summary>
  private int addScoleSkillStar;

  /// <summary>
  /// Set 1 s after the moves run out. runPlaySceneFight clears it when it starts the fight, so one
  /// round starts per flag.
  /// </summary>
  private bool canPlayScenFight;

  /// <summary>
  /// Percent chance that a refill repeats the column's top type instead of rolling a random one. It
  /// is read per scene.
  /// </summary>
  private int Mission_Density;

  /// <summary>
  /// Per column, the last type spawned there, or the type at row 0 of a full column. Allocated on
  /// the first clearMapArray, it biases createChessOnLineTop.
  /// </summary>
  private int[] topType;

  public int killManCount;

  /// <summary>
  /// One counter per entry of the role type table, sized in Awake. Trigger 1 reads it at index
  /// TriggerData1[0] - 1.
  /// </summary>
  public int[] killRoleType;

  public int killBossCount;

  /// <summary>
  /// 0 for a full round. Otherwise it is the 1-based index of the single hero acting outside the
  /// normal round, which blocks taps and limits the fight loop to that hero.
  /// </summary>
  public int expAttackType;

  private float maxPromptTime = 5f;

  /// <summary>
  /// Pieces whose preview animation has finished and now wait for checkPointerCollision to clear
  /// their group for real.
  /// </summary>
  private List<YXChessState> YXChessStates = new List<YXChessState>();

  /// <summary>
  /// Start-of-fight effect, loaded on first use and then reused.
  /// </summary>
  private GameObject zhandoukaishiEffect;

  public static bool _YX_TEXT_ENEMYEFFECT_TESTING = false;

  /// <summary>
  /// Wave arrival style. With 1, the next wave spawns during the walk and scrolls in with the map.
  /// With 0, it spawns when the walk ends and tweens to its marks.
  /// </summary>
  public int createEnemyType = 1;

  public Sprite[] AllStarSprite = new Sprite[5];

  /// <summary>
  /// Pieces collected per type this round, indexed by type - 1. heroAttackType reads it, and
  /// initStar clears it after a full round.
  /// </summary>
  public int[] starTypeCount = new int[5];

  /// <summary>
  /// Pending slider steps per type. playstarTypeCountAction takes one step per frame from each
  /// type.
  /// </summary>
  public int[] starTypeCountAction = new int[5];

  /// <summary>
  /// Divisor that turns collected pieces into slider fraction. Start sets every entry to 1000.
  /// </summary>
  private int[] skillMaxAnger = new int[5];

  public int[] killStarCount = new int[5];

  /// <summary>
  /// Best count per type cleared by a single action in this scene. saveAchievement keeps the higher
  /// of this and the saved record.
  /// </summary>
  public int[] oneTimesKillStarCount = new int[5];

  /// <summary>
  /// Per-type count for the action in progress. Each call of the four-argument destroyChessMan
  /// resets it.
  /// </summary>
  private int[] curOneTimesKillStarCount = new int[5];

  public List<YXChessState> isOverKillStarChess = new List<YXChessState>();

  /// <summary>
  /// Preset opening layout per column, taken from the end of each list until it is empty.
  /// </summary>
  private List<List<int>> firstChess = new List<List<int>>();

  /// <summary>
  /// Slider step numerator per piece. With divisor 1000, a value of 50 moves a slider by 0.05 for
  /// each piece.
  /// </summary>
  private float addAngerZi = 10f;

  /// <summary>
  /// Every piece object created so far. Inactive entries are reused by createChessOnLineTop.
  /// </summary>
  public List<GameObject> chessBufferPool = new List<GameObject>();

  /// <summary>
  /// Effects that outlive one attack (Skill_round 1). YXInvoke_initNextRound and OnDestroy destroy
  /// them.
  /// </summary>
  private List<GameObject> roundGameObject = new List<GameObject>();

  /// <summary>
  /// Input gate, off during the start effect and for 0.3 s after each click.
  /// </summary>
  private bool candj = true;

  /// <summary>
  /// Second input gate, off while the gathering skill rearranges pieces.
  /// </summary>
  public bool candj2 = true;

  private void Awake() {
    this.yxMessage = new YXMessage(0);
    // Sized from the same role type table that createEnemy searches, so there is one counter per
    // role.
    this.killRoleType = new int[((int[])quavoza.mvs.getYXVar(230, true)).Length];
  }

  private void Start() {
    this.addScoleSkillStar = 1;
    this.uiplay.maxPlayCount = 5;
    int[] anims = (int[])quavoza.mvs.getYXVar(271, true);
    // addAngerZi is taken from a table indexed by the current scene.
    this.addAngerZi = anims[(int)GDW_PlayerPrefs.sceneIndex];
    for (int i = 0; i < this.skillMaxAnger.Length; i++) {
      this.skillMaxAnger[i] = 1000;
    }
  }

  /// <summary>
  /// Input stays off from this call until 2.8 s after the start effect appears, that is time + 2.8
  /// s in total.
  /// </summary>
  public void playGameStart(float time) {
    this.candj = false;
    this.Invoke("YXInvoke_playGameStart1", time);
  }

  /// <summary>
  /// Called by name through Invoke, so the method name has to stay exactly as written. This holds
  /// for every YXInvoke_ method here. The effect is loaded only once, then parented to the canvas
  /// transform for arguments 0 and 3 and centred at unit scale.
  /// </summary>
  [System.Reflection.ObfuscationAttribute(Exclude = true)]
  private void YXInvoke_playGameStart1() {
    if (this.zhandoukaishiEffect == null) {
      this.zhandoukaishiEffect = quavoza.yxpublic.Resources_LoadGameObject("gaodianwar/Effect/piuy/prefab/YB/zhandoukaishi.prefab", false, false, null, 0);
    }
    this.zhandoukaishiEffect.transform.SetParent(quavoza.paintCanvas.getCanvasTransform(0, 3));
    RectTransform rectTransform = this.zhandoukaishiEffect.GetComponent<RectTransform>();
    rectTransform.anchoredPosition = Vector2.zero;
    rectTransform.localScale = Vector3.one;
    this.Invoke("YXInvoke_setToCandj", 2.8f);
  }

  private void YXInvoke_setToCandj() {
    this.candj = true;
  }

  /// <summary>
  /// Sets every anger slider to a per-scene start value given in thousandths, so a table value of
  /// 500 gives 0.5.
  /// </summary>
  public void setAnger() {
    int[] anims = (int[])quavoza.mvs.getYXVar(282, true);
    for (int i = 0; i < this.skillMaxAnger.Length; i++) {
      this.restoreAnger(i + 1, anims[(int)GDW_PlayerPrefs.sceneIndex] / 1000f);
    }
  }

  public void OnDestroy() {
    // Releases the clip camera and destroys the objects this controller created at runtime. The
    // scene camera itself is left in place.
    Camera clipCamera = quavoza.YXGraphics.getClipCamera(0);
    if (clipCamera != null) {
      quavoza.YXGraphics.endClipCamera(0);
    }
    if (this.effectTopCamera != null) {
      quavoza.yxpublic.Destroy(this.effectTopCamera.gameObject, false, 0f);
    }
    if (this.effectBottomCamera != null) {
      quavoza.yxpublic.Destroy(this.effectBottomCamera.gameObject, false, 0f);
    }
    if (this.chessEffectCamera != null) {
      quavoza.yxpublic.Destroy(this.chessEffectCamera.gameObject, false, 0f);
    }
    if (this.herosCamera != null) {
      quavoza.yxpublic.Destroy(this.herosCamera.gameObject, false, 0f);
    }
    if (this.sceneCameraClip != null) {
      quavoza.yxpublic.Destroy(this.sceneCameraClip.gameObject, false, 0f);
    }
    if (this.roundGameObject != null) {
      for (int i = 0; i < this.roundGameObject.Count; i++) {
        quavoza.yxpublic.Destroy(this.roundGameObject[i], false, 0f);
      }
    }
    if (this.zhandoukaishiEffect != null) {
      quavoza.yxpublic.Destroy(this.zhandoukaishiEffect, false, 0f);
      this.zhandoukaishiEffect = null;
    }
  }

  /// <summary>
  /// Splits rendering across layered cameras. Each clone copies the scene camera's settings, then
  /// gets one layer, a culling mask limited to that layer and a depth that fixes its draw order.
  /// </summary>
  public void createRoleCamera(Camera sceneCamera) {
    // The raycaster is removed from the source camera before cloning, so neither the scene camera
    // nor any clone keeps one.
    Physics2DRaycaster physics2DRaycaster = sceneCamera.GetComponent<Physics2DRaycaster>();
    if (physics2DRaycaster != null) {
      UnityEngine.Object.DestroyImmediate(physics2DRaycaster);
    }
    this.herosCamera = UnityEngine.Object.Instantiate<Camera>(sceneCamera);
    this.herosCamera.transform.position = sceneCamera.transform.position;
    // A depth relative to the scene camera draws the heroes just above the scene.
    this.herosCamera.depth = sceneCamera.depth + 0.1f;
    quavoza.MathC.setLayer(this.herosCamera.gameObject, quavoza.MathC.getNameToLayer("Master"), true);
    this.herosCamera.name = "roleCamera";
    this.herosCamera.cullingMask = (int)quavoza.MathC.getLayerMask("Master");
    this.herosCamera.transform.parent = sceneCamera.transform.parent;
    this.destroyCameraCompoment(this.herosCamera);
    // The other clones use absolute depths: YXSphere 0.15, effect 2.9 and dice 3. Unity draws
    // cameras of higher depth later, so the dice layer ends up on top.
    this.effectTopCamera = UnityEngine.Object.Instantiate<Camera>(sceneCamera);
    this.effectTopCamera.transform.position = sceneCamera.transform.position;
    this.effectTopCamera.depth = 3f;
    quavoza.MathC.setLayer(this.effectTopCamera.gameObject, quavoza.MathC.getNameToLayer("dice"), true);
    this.effectTopCamera.name = "dice";
    this.effectTopCamera.cullingMask = (int)quavoza.MathC.getLayerMask("dice");
    this.effectTopCamera.transform.parent = sceneCamera.transform.parent;
    this.destroyCameraCompoment(this.effectTopCamera);
    this.effectBottomCamera = UnityEngine.Object.Instantiate<Camera>(sceneCamera);
    this.effectBottomCamera.transform.position = sceneCamera.transform.position;
    this.effectBottomCamera.depth = 0.15f;
    quavoza.MathC.setLayer(this.effectBottomCamera.gameObject, quavoza.MathC.getNameToLayer("YXSphere"), true);
    this.effectBottomCamera.name = "YXSphere";
    this.effectBottomCamera.cullingMask = (int)quavoza.MathC.getLayerMask("YXSphere");
    this.effectBottomCamera.transform.parent = sceneCamera.transform.parent;
    this.destroyCameraCompoment(this.effectBottomCamera);
    this.chessEffectCamera = UnityEngine.Object.Instantiate<Camera>(sceneCamera);
    this.chessEffectCamera.transform.position = sceneCamera.transform.position;
    this.chessEffectCamera.depth = 2.9f;
    quavoza.MathC.setLayer(this.chessEffectCamera.gameObject, quavoza.MathC.getNameToLayer("effect"), true);
    this.chessEffectCamera.name = "effect";
    this.chessEffectCamera.cullingMask = (int)quavoza.MathC.getLayerMask("effect");
    this.chessEffectCamera.transform.parent = sceneCamera.transform.parent;
    // Only the effect camera changes its orthographic size, to 6.
    this.chessEffectCamera.orthographicSize = 6f;
    this.destroyCameraCompoment(this.chessEffectCamera);
  }

  /// <summary>
  /// Removes the components and child objects that Instantiate copied from the scene camera, so
  /// each clone only renders.
  /// </summary>
  private void destroyCameraCompoment(Camera ca) {
    YXCameraAddPoint yXCameraAddPoint = ca.GetComponent<YXCameraAddPoint>();
    if (yXCameraAddPoint != null) {
      UnityEngine.Object.DestroyImmediate(yXCameraAddPoint);
    }
    BoxCollider2D boxCollider2D = ca.GetComponent<BoxCollider2D>();
    if (boxCollider2D != null) {
      UnityEngine.Object.DestroyImmediate(boxCollider2D);
    }
    YXITweenLerp component = ca.GetComponent<YXITweenLerp>();
    if (component != null) {
      UnityEngine.Object.DestroyImmediate(component);
    }
    for (int i = 0; i < ca.transform.childCount; i++) {
      Transform child = ca.transform.GetChild(i);
      quavoza.yxpublic.Destroy(child.gameObject, false, 0f);
    }
  }

  /// <summary>
  /// Empties the grids and spawn slots, marks every column as open and deactivates every pooled
  /// piece. The following LateUpdates then refill the board from scratch.
  /// </summary>
  public void init() {
    if (this.chessManArray != null) {
      for (int i = 0; i < this.chessManArray.Length; i++) {
        for (int j = 0; j < this.chessManArray[i].Length; j++) {
          this.chessManArray[i][j] = null;
          this.chessManTypeArray[i][j] = 0;
        }
      }
    }
    if (this.firstBirthChess != null) {
      for (int k = 0; k < this.firstBirthChess.Length; k++) {
        this.firstBirthChess[k] = null;
      }
    }
    if (this.canCreateChess != null) {
      for (int l = 0; l < this.canCreateChess.Length; l++) {
        this.canCreateChess[l] = true;
      }
    }
    for (int m = 0; m < this.chessBufferPool.Count; m++) {
      this.chessBufferPool[m].SetActive(false);
    }
  }

  private void Update() {
  }

  /// <summary>
  /// True while the board is busy or no more taps are allowed. Callers pass its negation to
  /// setSkillButtonEnabled.
  /// </summary>
  public bool changeToGray() {
    return this.state != 0 || !this.canKillStar();
  }

  /// <summary>
  /// Does its work only while state is 0. The order is input, hint, queued messages and anger fill.
  /// The fight can start only after all anger animations have finished.
  /// </summary>
  private void LateUpdate() {
    if (this.state != 0) {
      return;
    }
    this.checkPointerCollision();
    if (!this.canKillStar()) {
      this.promptStar();
    }
    if (this.yxMessage != null) {
      this.yxMessage.runMessage();
    }
    if (this.playstarTypeCountAction()) {
      this.runPlaySceneFight();
    }
    // true means the board was just reset, so the rebuild is skipped for this frame.
    if (this.checkMapArray()) {
      return;
    }
    // clearMapArray counts this frame's registrations before it empties the grid, and
    // createChessMan then tops up any column that is not full.
    this.clearMapArray();
    this.createChessMan();
  }

  /// <summary>
  /// When every column is full, looks for at least one pair of orthogonally adjacent same-type
  /// pieces. If there is none, the player cannot move, so init resets the board.
  /// </summary>
  public bool checkMapArray() {
    if (this.chessManArray == null) {
      return false;
    }
    if (this.checkTime < 1f) {
      this.checkTime += Time.deltaTime;
      return false;
    }
    this.checkTime = 0f;
    if (this.canCreateChess != null) {
      // A column that is still filling means the grid is incomplete, so no decision is made yet.
      for (int i = 0; i < this.canCreateChess.Length; i++) {
        if (this.canCreateChess[i]) {
          return false;
        }
      }
    }
    bool hasMatch = false;
    for (int j = 0; j < this.chessManArray.Length; j++) {
      for (int k = 0; k < this.chessManArray[j].Length; k++) {
        // Each cell is compared with its right and its lower neighbour, which between them cover
        // every adjacent pair once.
        if (this.isIneffectArray(j, k + 1) && this.isSameType(j, k, j, k + 1)) {
          hasMatch = true;
        }
        if (!hasMatch && this.isIneffectArray(j + 1, k) && this.isSameType(j, k, j + 1, k)) {
          hasMatch = true;
        }
        if (hasMatch) {
          break;
        }
      }
      if (hasMatch) {
        break;
      }
    }
    if (!hasMatch) {
      this.init();
      this.checkTime = 0f;
      return true;
    }
    return false;
  }

  /// <summary>
  /// After maxPromptTime seconds without board input, and only on a full board, picks a random cell
  /// that has a same-type right or lower neighbour and plays action 4 on its sprite. Every return
  /// path returns false.
  /// </summary>
  public bool promptStar() {
    if (this.chessManArray == null) {
      return false;
    }
    if (this.promptTime < this.maxPromptTime) {
      this.promptTime += Time.deltaTime;
      return false;
    }
    this.promptTime = 0f;
    if (this.canCreateChess != null) {
      for (int i = 0; i < this.canCreateChess.Length; i++) {
        if (this.canCreateChess[i]) {
          return false;
        }
      }
    }
    List<int[]> list = new List<int[]>();
    for (int j = 0; j < this.chessManArray.Length; j++) {
      for (int k = 0; k < this.chessManArray[j].Length; k++) {
        bool hasMatch = false;
        if (this.isIneffectArray(j, k + 1) && this.isSameType(j, k, j, k + 1)) {
          hasMatch = true;
        }
        if (!hasMatch && this.isIneffectArray(j + 1, k) && this.isSameType(j, k, j + 1, k)) {
          hasMatch = true;
        }
        if (hasMatch) {
          list.Add(new int[]{
            j,
            k
          });
        }
      }
    }
    if (list.Count > 0) {
      int[] cell = list[quavoza.MathC.getrandom(list.Count, true)];
      GameObject gameObject = this.chessManArray[cell[0]][cell[1]];
      if (gameObject != null) {
        YXChessState component = gameObject.GetComponent<YXChessState>();
        component.y2sc.setActionTo(4, 2);
      }
    }
    return false;
  }

  /// <summary>
  /// Works in two passes: first each column's fill state, then emptying the grid from the
  /// bottom-right corner.
  /// </summary>
  public void clearMapArray() {
    if (this.chessManArray == null) {
      return;
    }
    if (this.topType == null) {
      this.topType = new int[this.chessManArray[0].Length];
    }
    for (int i = 0; i < this.chessManArray[0].Length; i++) {
      int count = 0;
      for (int j = 0; j < this.chessManArray.Length; j++) {
        if (this.chessManArray[j][i] != null) {
          count++;
        }
      }
      // Example with 8 rows: 8 registered pieces close the column to spawning and taps are
      // accepted, while 7 reopen it.
      if (count >= this.chessManArray.Length) {
        this.canCreateChess[i] = false;
      } else {
        this.canCreateChess[i] = true;
      }
    }
    // Rows run from bottom to top, so for a full column topType ends up holding the type at row 0.
    for (int k = this.chessManArray[0].Length - 1; k > -1; k--) {
      for (int l = this.chessManArray.Length - 1; l > -1; l--) {
        if (this.chessManArray[l][k] != null && !this.canCreateChess[k]) {
          this.topType[k] = this.chessManArray[l][k].GetComponent<YXChessState>().type;
        }
        this.chessManArray[l][k] = null;
        this.chessManTypeArray[l][k] = 0;
      }
    }
  }

  /// <summary>
  /// Each frame does one of two things: it finishes the queued clears, or it reads the pointer.
  /// </summary>
  public void checkPointerCollision() {
    if (UI_gaodianwar_GamePlay.isPlayTalkIng) {
      return;
    }
    if (!this.candj || !this.candj2) {
      return;
    }
    if (this.YXChessStates != null && this.YXChessStates.Count > 0) {
      // i is decremented and incremented together, so it stays at 0. Each pass handles the head
      // entry and RemoveAt(0) shortens the list until it is empty.
      for (int i = 0; i < this.YXChessStates.Count; i--, i++) {
        YXChessState yXChessState = this.YXChessStates[i];
        int[] data = (int[])yXChessState.data;
        // data holds {stage, skillType, row, line}. Stage 1 means the preview finished, so the
        // stored group is now cleared with type 1.
        if (data[0] == 1) {
          this.destroyChessMan(data[1], data[2], data[3], 1);
          this.stopPlayPrepSkill();
          yXChessState.data = null;
          yXChessState.y2sc.playProgress = null;
        }
        this.YXChessStates.RemoveAt(i);
      }
      // No tap is read on a frame that drained the queue.
      return;
    }
    if (this.LeftTopAlignPos == null) {
      return;
    }
    if (!this.canKillStar()) {
      return;
    }
    int clickState = 0;
    int pressState = 0;
    // Mode 0 is queried first, and mode 1 only when mode 0 reports nothing. A press (mode 1) marks
    // the piece, and a later click (mode 0) on that same piece acts on it.
    Vector3 mouseDownPosition = quavoza.paintCanvas.getMouseDownPosition(ref clickState, this.sceneCamera, 0);
    if (clickState == 0) {
      mouseDownPosition = quavoza.paintCanvas.getMouseDownPosition(ref pressState, this.sceneCamera, 1);
    }
    if (clickState == 1 || pressState == 1) {
      this.promptTime = 0f;
      // Converts the world position to a cell, with rows growing downward, lines growing
      // rightward, rounded to the nearest cell centre. Example: centre (0,4), 1x1 cells, tap at
      // (2.2,1.9) gives row round(2.1)=2 and line round(2.2)=2.
      int row = (int)Mathf.Round((this.LeftTopAlignPos.center.y - mouseDownPosition.y) / this.LeftTopAlignPos.size.y);
      int line = (int)Mathf.Round((mouseDownPosition.x - this.LeftTopAlignPos.center.x) / this.LeftTopAlignPos.size.x);
      // The tap is ignored unless the cell is in range and occupied and its column is full, so
      // pieces still falling cannot be tapped.
      if (row >= 0 && row < this.chessManArray.Length && line >= 0 && line < this.chessManArray[0].Length && this.chessManArray[row][line] != null && !this.canCreateChess[line]) {
        YXChessState yXChessState2 = this.chessManArray[row][line].GetComponent<YXChessState>();
        if (pressState == 1) {
          if (yXChessState2.data == null) {
            yXChessState2.y2sc.setActionTo(1, 2);
          }
          this.isDownYXChessState = yXChessState2;
        } else if (yXChessState2 == this.isDownYXChessState) {
          if (yXChessState2.data == null) {
            // Plain taps and skills 0 and 1 first run a preview (type 0) that only animates the
            // pieces. It returns false for a lone plain-tap piece, so nothing is stored. Otherwise
            // PlayProgress queues the real clear when the animation ends.
            if (this.skillType != 2) {
              if (this.destroyChessMan(this.skillType, row, line, 0)) {
                yXChessState2.data = new int[]{
                  0,
                  this.skillType,
                  row,
                  line
                };
                yXChessState2.y2sc.playProgressObj = yXChessState2;
                yXChessState2.y2sc.playProgress = PlayProgress;
              }
            } else {
              // Skill 2 runs its real pass at once and ends the prepared skill.
              this.destroyChessMan(this.skillType, row, line, 1);
              this.stopPlayPrepSkill();
            }
          }
          this.isDownYXChessState = null;
          // Blocks input for 0.3 s after each click on the pressed piece.
          this.candj = false;
          this.Invoke("YXInvoke_setisDownYXChessStateToNull", 0.3f);
        }
      }
    }
  }

  [System.Reflection.ObfuscationAttribute(Exclude = true)]
  public void YXInvoke_setisDownYXChessStateToNull() {
    this.candj = true;
  }

  /// <summary>
  /// Piece under the last press. A click only counts on this same piece.
  /// </summary>
  private YXChessState isDownYXChessState;

  /// <summary>
  /// Sprite progress callback. It acts only when action 2 has just completed and returned to 0 on
  /// the piece's own sprite control and a clear is stored. It then marks stage 1 and queues the
  /// piece, and the hook is removed so it fires once.
  /// </summary>
  public void PlayProgress(float progress, int oldAction, int curAction, object obj, YXUnity2dSpriteControl y2c) {
    if (progress == 1f && oldAction == 2 && curAction == 0) {
      YXChessState yXChessState = (YXChessState)obj;
      if (yXChessState.y2sc == y2c) {
        int[] data = (int[])yXChessState.data;
        if (yXChessState.data == null) {
          return;
        }
        data[0] = 1;
        yXChessState.data = data;
        y2c.playProgress = null;
        this.YXChessStates.Add(yXChessState);
      }
    }
  }

  /// <summary>
  /// Freezes the registered pieces by removing their Rigidbody2D. After waitTime,
  /// YXInvoke_restorePos gives every registered piece that has no body a new one with fixed angle
  /// and gravity 1.
  /// </summary>
  public void lockPos(float waitTime = 0.5f) {
    for (int i = 0; i < this.chessManArray.Length; i++) {
      for (int j = 0; j < this.chessManArray[i].Length; j++) {
        if (this.chessManArray[i][j] != null) {
          Rigidbody2D component = this.chessManArray[i][j].GetComponent<Rigidbody2D>();
          if (component != null) {
            UnityEngine.Object.DestroyImmediate(component);
          }
        }
      }
    }
    this.Invoke("YXInvoke_restorePos", waitTime);
  }

  [System.Reflection.ObfuscationAttribute(Exclude = true)]
  public void YXInvoke_restorePos() {
    for (int i = 0; i < this.chessManArray.Length; i++) {
      for (int j = 0; j < this.chessManArray[i].Length; j++) {
        if (this.chessManArray[i][j] != null) {
          Rigidbody2D component = this.chessManArray[i][j].GetComponent<Rigidbody2D>();
          if (component == null) {
            Rigidbody2D rigidbody2D = this.chessManArray[i][j].AddComponent<Rigidbody2D>();
            rigidbody2D.fixedAngle = true;
            rigidbody2D.gravityScale = 1f;
          }
        }
      }
    }
  }

  /// <summary>
  /// Resets skillType to -1 only when a skill button is set. With no button, skillType is left
  /// unchanged.
  /// </summary>
  public void stopPlayPrepSkill() {
    if (this.skillButton != null) {
      this.skillType = -1;
      this.skillButton.startPlay = false;
      this.skillButton = null;
    }
  }

  /// <summary>
  /// The previous skill is stopped first, so only one skill is prepared at a time.
  /// </summary>
  public void startPlayPrepSkill(YXNewUIScaleUIObject yuo, int skillIndex) {
    this.stopPlayPrepSkill();
    this.skillType = skillIndex;
    this.skillButton = yuo;
  }

  /// <summary>
  /// type 0 (preview) never counts. addStep adds one move up to the maximum. Skills pass false, so
  /// they use no move but can still start the fight once the moves are spent.
  /// </summary>
  private void addPlayCount(int type, bool addStep) {
    if (type == 0) {
      return;
    }
    if (addStep && this.uiplay.playCount < this.uiplay.maxPlayCount) {
      this.uiplay.setPlayCount(this.uiplay.playCount + 1);
    }
    // Once the count reaches the maximum, canPlayScenFight is raised after 1 s and the next
    // LateUpdate with no pending anger steps starts the fight.
    if (this.uiplay.playCount >= this.uiplay.maxPlayCount) {
      this.Invoke("YXInvoke_checkCanPlayScenFight", 1f);
    }
  }

  /// <summary>
  /// -1 for a plain tap. 0, 1 and 2 choose the area handled by destroyChessMan.
  /// </summary>
  public int skillType = -1;

  [System.Reflection.ObfuscationAttribute(Exclude = true)]
  public void YXInvoke_checkCanPlayScenFight() {
    this.canPlayScenFight = true;
  }

  /// <summary>
  /// Disables the skill button and starts the fight 0.5 s later, consuming the flag so it starts
  /// once.
  /// </summary>
  public void runPlaySceneFight() {
    if (this.canPlayScenFight) {
      this.uiplay.setSkillButtonEnabled(false);
      this.Invoke("YXInvoke_playSceneFight", 0.5f);
      this.canPlayScenFight = false;
    }
  }

  /// <summary>
  /// Entry point for each attacker's turn. If trigger 6 is set, a living enemy at or after the
  /// cursor with type TriggerData6[0] and life below TriggerData6[1] percent hands control to the
  /// trigger, with playSceneFight1 as its continuation.
  /// </summary>
  [System.Reflection.ObfuscationAttribute(Exclude = true)]
  public void YXInvoke_playSceneFight() {
    if (this.uiplay.Trigger6_monsterLife != null) {
      for (int i = this.enemyFightIndex; i < this.enemySprites.Count; i++) {
        if (!this.enemySprites[i].isDead()) {
          if (this.enemySprites[i].type == this.uiplay.TriggerData6[0]) {
            float lifeRate = this.enemySprites[i].life / this.enemySprites[i].maxLife;
            // The percentage is truncated, so a rate of 0.257 becomes 25.
            int lifePercent = (int)(lifeRate * 100f);
            if (lifePercent < this.uiplay.TriggerData6[1]) {
              this.uiplay.Trigger6CallBack2 = new System.Action(this.playSceneFight1);
              this.uiplay.Trigger6_monsterLife();
              return;
            }
          }
        }
      }
    }
    this.playSceneFight1();
  }

  public void playSceneFight1() {
    this.StartCoroutine(this.playSceneFight2());
  }

  /// <summary>
  /// Starts at most one attack per call, beginning at the side's cursor. When the side has no one
  /// left to act, it either hands over to the other side or ends the round. Each attack's end path
  /// calls YXInvoke_playSceneFight again, which is what drives the whole round.
  /// </summary>
  private IEnumerator playSceneFight2() {
    bool isover = true;
    if (this.isEnemyAttack) {
      int next;
      for (int i = this.enemyFightIndex; i < this.enemySprites.Count; i = next) {
        // Enemies act only in a full round. During a single-hero action every enemy is skipped and
        // the phase ends.
        if (this.expAttackType == 0) {
          if (!this.enemySprites[i].isDead()) {
            if (!this.enemySprites[i].isPause()) {
              int skillType = GDW_Sprite.getSkillType(this.enemySprites[i].changeType);
              int attackType = 0;
              if (skillType != 0) {
                // The skill chance rises slowly with level. Level 1 gives 12500/112500 = 11.1 %,
                // and level 11 gives 13545/113545, about 11.9 %. A success then picks skill (2) or
                // attack-all (1) with equal odds.
                float skillBase = (this.enemySprites[i].level - 1) * 95 * 1.1f + 12500f;
                float skillChance = skillBase / (100000f + skillBase) * 100f;
                if (quavoza.MathC.getrandom(100, true) <= skillChance) {
                  if (quavoza.MathC.getrandom(100, true) < 50) {
                    attackType = 2;
                  } else {
                    attackType = 1;
                  }
                }
              }
              // Falls back from 2 to 1 to 0 when the sprite has no animator state for the chosen
              // attack.
              if (attackType == 2 && !this.enemySprites[i].SkillAnimatorExist[2]) {
                attackType = 1;
              }
              if (attackType == 1 && !this.enemySprites[i].SkillAnimatorExist[1]) {
                attackType = 0;
              }
              // -2 when this attack's Skill_AttackCount flag is false, otherwise -1. The value is
              // passed to setAttackEnemys unchanged.
              int cc = (!this.enemySprites[i].Skill_AttackCount[attackType]) ? -2 : -1;
              // The cursor moves past this enemy before it attacks, so the next call resumes after
              // it.
              this.enemyFightIndex = i + 1;
              bool hasEnemy = this.enemySprites[i].setAttackEnemys(this.heroSprites, cc);
              if (hasEnemy) {
                this.enemySprites[i].attackType = attackType;
                this.curAttackType = this.enemySprites[i].attackType;
                int skillDistance = GDW_Sprite.getSkillDistanceType(this.enemySprites[i], skillType);
                // Distance type 0 is melee: the enemy walks to its first target. The rest
                // continues through curMoveSprite, which allComplete and the return leg read.
                if (skillDistance == 0) {
                  GDW_Sprite gds = this.enemySprites[i].attackEnemys[0];
                  this.enemySprites[i].setState(GDW_Sprite.SpriteState.walk, 2);
                  this.moveSpriteToSprite(this.enemySprites[i], gds.transform.position, 0);
                } else {
                  // attckMoveType 1 steps toward the targets before attacking. The sprite is
                  // placed so its attackPoint child sits at the first target's x and at the middle
                  // of the targets' y range, never below that y. attackMoveBeforePos keeps the way
                  // back.
                  if (this.enemySprites[i].attckMoveType[this.enemySprites[i].attackType] == 1) {
                    this.enemySprites[i].attackMoveBeforePos = this.enemySprites[i].transform.position;
                    GameObject gos = this.enemySprites[i].gameObject;
                    Transform attackPoint = gos.transform.FindChild("attackPoint");
                    Vector3 add = gos.transform.position - attackPoint.position;
                    float min = 999999f;
                    float max = 0f;
                    int k = 0;
                    while (k < this.enemySprites[i].attackEnemys.Count) {
                      if (this.enemySprites[i].attackEnemys[k].transform.position.y < min) {
                        min = this.enemySprites[i].attackEnemys[k].transform.position.y;
                      }
                      if (this.enemySprites[i].attackEnemys[k].transform.position.y > max) {
                        max = this.enemySprites[i].attackEnemys[k].transform.position.y;
                      }
                      k++;
                    }
                    float cury = (min + max) / 2f;
                    Vector3 a0pos = this.enemySprites[i].attackEnemys[0].transform.position;
                    a0pos.y = cury;
                    Vector3 v3 = a0pos + add;
                    if (v3.y < a0pos.y) {
                      v3.y = a0pos.y;
                    }
                    YXITweenLerp yxi = gos.GetComponent<YXITweenLerp>();
                    if (yxi == null) {
                      yxi = gos.AddComponent<YXITweenLerp>();
                    }
                    yxi.targetObject = gos;
                    yxi.callBackGameObject = gos;
                    yxi.position = v3;
                    yxi.allTime = 0.5f;
                    yxi.moveType = YXITweenLerp.MoveType.MoveTo;
                    yxi.easeMoveType = quavoza.iTween.EaseType.linear;
                    yxi.start = true;
                    this.enemySprites[i].setState(GDW_Sprite.SpriteState.walk, 1);
                    // Waits a little longer than the 0.5 s tween before removing the tween
                    // component.
                    yield return new WaitForSeconds(0.6f);
                    UnityEngine.Object.DestroyImmediate(yxi);
                  }
                  GDW_Sprite.SpriteState tostate = GDW_Sprite.SpriteState.attack;
                  if (this.enemySprites[i].attackType == 2) {
                    if (this.enemySprites[i].SkillAnimatorExist[2]) {
                      tostate = GDW_Sprite.SpriteState.attackSkill;
                    }
                  } else if (this.enemySprites[i].attackType == 1 && this.enemySprites[i].SkillAnimatorExist[1]) {
                    tostate = GDW_Sprite.SpriteState.attackAll;
                  }
                  this.enemySprites[i].setState(tostate, 1);
                  YXAnimator ya = this.enemySprites[i].GetComponent<YXAnimator>();
                  // A nonzero hit delay deals damage on a timer that runs apart from the
                  // animation.
                  if (this.enemySprites[i].playByAttackDelayTime[this.enemySprites[i].attackType] != 0f) {
                    this.StartCoroutine(this.roleByAttack(this.enemySprites[i], this.enemySprites[i].playByAttackDelayTime[this.enemySprites[i].attackType]));
                  }
                  // The end of the attack animation continues the sequence in YXOnStateExit.
                  ya.OnStateExit = this.YXOnStateExit;
                }
                isover = false;
              } else {
                // An enemy that finds no target ends the enemy phase at once.
                isover = true;
              }
              break;
            }
          }
        }
        next = i + 1;
      }
    } else {
      for (int i = this.heroFightIndex; i < this.heroSprites.Count; i++) {
        // In a full round every hero acts in order. Otherwise only hero expAttackType - 1 acts.
        if (this.expAttackType == 0 || i + 1 == this.expAttackType) {
          if (!this.heroSprites[i].isDead()) {
            if (!this.heroSprites[i].isPause()) {
              bool hasEnemy = true;
              int skillType2 = GDW_Sprite.getSkillType(this.heroSprites[i].type);
              int skillDistance = 0;
              bool runattack = true;
              // Mode comes from heroAttackType: 0 is a plain attack, 1 attack-all and 2 the skill.
              // A melee hero in mode 1 or 2 walks to attackPosition[0] instead of to a target.
              int attackMode = this.heroAttackType(this.heroSprites[i].type);
              if (attackMode == 0) {
                int cc2 = (!this.heroSprites[i].Skill_AttackCount[0]) ? -2 : -1;
                hasEnemy = this.heroSprites[i].setAttackEnemys(this.enemySprites, cc2);
                if (hasEnemy) {
                  this.heroSprites[i].attackType = 0;
                  skillDistance = GDW_Sprite.getSkillDistanceType(this.heroSprites[i], skillType2);
                  if (skillDistance == 0) {
                    this.curAttackType = 0;
                    GDW_Sprite gds = this.heroSprites[i].attackEnemys[0];
                    // Melee heroes start their animation on arrival in allComplete, so runattack
                    // is false and the exit hook is not set here.
                    runattack = false;
                    this.heroSprites[i].setState(GDW_Sprite.SpriteState.walk, 2);
                    this.moveSpriteToSprite(this.heroSprites[i], gds.transform.position, 0);
                  } else {
                    this.setRoleState(this.heroSprites[i], GDW_Sprite.SpriteState.attack, 1);
                  }
                }
              } else if (attackMode == 2) {
                int cc2 = (!this.heroSprites[i].Skill_AttackCount[2]) ? -2 : -1;
                hasEnemy = this.heroSprites[i].setAttackEnemys(this.enemySprites, cc2);
                if (hasEnemy) {
                  this.heroSprites[i].attackType = 2;
                  skillDistance = GDW_Sprite.getSkillDistanceType(this.heroSprites[i], skillType2);
                  if (skillDistance == 0) {
                    this.curAttackType = 2;
                    runattack = false;
                    this.heroSprites[i].setState(GDW_Sprite.SpriteState.walk, 2);
                    this.moveSpriteToSprite(this.heroSprites[i], this.attackPosition[0], 0);
                  } else {
                    this.setRoleState(this.heroSprites[i], GDW_Sprite.SpriteState.attackSkill, 1);
                  }
                }
              } else if (attackMode == 1) {
                int cc2 = (!this.heroSprites[i].Skill_AttackCount[1]) ? -2 : -1;
                hasEnemy = this.heroSprites[i].setAttackEnemys(this.enemySprites, cc2);
                if (hasEnemy) {
                  this.heroSprites[i].attackType = 1;
                  skillDistance = GDW_Sprite.getSkillDistanceType(this.heroSprites[i], skillType2);
                  if (skillDistance == 0) {
                    this.curAttackType = 1;
                    runattack = false;
                    this.heroSprites[i].setState(GDW_Sprite.SpriteState.walk, 2);
                    this.moveSpriteToSprite(this.heroSprites[i], this.attackPosition[0], 0);
                  } else {
                    this.setRoleState(this.heroSprites[i], GDW_Sprite.SpriteState.attackAll, 1);
                  }
                }
              }
              if (hasEnemy) {
                this.heroFightIndex = i + 1;
                if (runattack) {
                  YXAnimator ya = this.heroSprites[i].GetComponent<YXAnimator>();
                  if (this.heroSprites[i].playByAttackDelayTime[this.heroSprites[i].attackType] != 0f) {
                    this.StartCoroutine(this.roleByAttack(this.heroSprites[i], this.heroSprites[i].playByAttackDelayTime[this.heroSprites[i].attackType]));
                  }
                  ya.OnStateExit = this.YXOnStateExit;
                }
                isover = false;
              } else {
                isover = true;
              }
              break;
            }
          }
        }
      }
    }
    // The phase is over. The hero phase hands over to the enemy phase, and the enemy phase ends
    // the round.
    if (isover) {
      if (!this.isEnemyAttack) {
        bool byDotAttack = false;
        for (int l = 0; l < this.heroSprites.Count; l++) {
          if (this.expAttackType == 0) {
            if (!this.heroSprites[l].isDead()) {
              if (this.heroSprites[l].byDotAttack()) {
                byDotAttack = true;
              }
            }
          }
        }
        this.isEnemyAttack = true;
        // Trigger 1 receives the kill counter of role TriggerData1[0] and resumes the fight
        // through Trigger1CallBack2.
        if (this.uiplay.Trigger1_killMonster != null) {
          this.uiplay.Trigger1CallBack2 = new System.Action(this.Trigger1CallBack2);
          this.uiplay.Trigger1_killMonster(this.killRoleType[this.uiplay.TriggerData1[0] - 1]);
        } else if (this.expAttackType != 0) {
          // A single-hero action goes straight on: the enemy half skips every enemy, and then the
          // round closes immediately.
          this.Invoke("YXInvoke_playSceneFight", 0f);
        } else if (byDotAttack) {
          this.Invoke("YXInvoke_playSceneFight", 1f);
        } else {
          this.Invoke("YXInvoke_playSceneFight", 1f);
        }
      } else if (this.expAttackType != 0) {
        this.Invoke("YXInvoke_initNextRound", 0f);
      } else {
        bool byDotAttack = false;
        bool allEnemyIsDead = true;
        for (int m = 0; m < this.enemySprites.Count; m++) {
          if (this.expAttackType == 0) {
            if (!this.enemySprites[m].isDead()) {
              if (this.enemySprites[m].byDotAttack()) {
                byDotAttack = true;
              }
              allEnemyIsDead = false;
            }
          }
        }
        // When every enemy is dead the round closes at once, otherwise after 1 s.
        if (allEnemyIsDead) {
          this.Invoke("YXInvoke_initNextRound", 0f);
        } else if (byDotAttack) {
          this.Invoke("YXInvoke_initNextRound", 1f);
        } else {
          this.Invoke("YXInvoke_initNextRound", 1f);
        }
      }
    }
    yield return 0;
  }

  public void Trigger1CallBack2() {
    this.Invoke("YXInvoke_playSceneFight", 0.1f);
  }

  /// <summary>
  /// Runs after every round. It resets the counters and ends per-round states. It then checks for a
  /// win, which leads to the next wave, the guide or victory, and otherwise for a defeat, and
  /// finally re-enables the skill button.
  /// </summary>
  [System.Reflection.ObfuscationAttribute(Exclude = true)]
  private void YXInvoke_initNextRound() {
    this.initStar();
    // roundEnd runs after a full round, or after a single-hero action that killed every enemy.
    if (this.expAttackType == 0 || this.iswin()) {
      for (int i = 0; i < this.enemySprites.Count; i++) {
        this.enemySprites[i].roundEnd();
      }
      for (int j = 0; j < this.heroSprites.Count; j++) {
        this.heroSprites[j].roundEnd();
      }
      if (this.roundGameObject != null) {
        for (int k = 0; k < this.roundGameObject.Count; k++) {
          // Lasting effects named mc_Hclk_jn stay while any enemy has dotRound above 0. After
          // that, one whose animator has exactly 3 clip names switches to clip 2, and any other is
          // destroyed.
          if (this.roundGameObject[k] != null && this.roundGameObject[k].name.Equals("mc_Hclk_jn")) {
            int maxDotRound = 0;
            for (int l = 0; l < this.enemySprites.Count; l++) {
              if (this.enemySprites[l].dotRound > 0 && this.enemySprites[l].dotRound > maxDotRound) {
                maxDotRound = this.enemySprites[l].dotRound;
              }
            }
            if (maxDotRound <= 0) {
              YXAnimator component = this.roundGameObject[k].GetComponent<YXAnimator>();
              if (component != null && component.AnimationClipName.Length == 3) {
                component.setAnimationClipIndex(2);
              } else {
                quavoza.yxpublic.Destroy(this.roundGameObject[k], false, 0f);
              }
            }
          }
        }
      }
    }
    this.expAttackType = 0;
    if (this.iswin()) {
      bool nextWave = false;
      // fightCout -1 means endless waves. Each win moves on to another wave and, in gameType 2,
      // raises the saved best wave when the current one passes it.
      if (this.fightCout == -1) {
        this.uiplay.addLiveModeCurWave(true);
        this.curFightIndex++;
        if (GDW_PlayerPrefs.gameType == 2 && (int)GDW_PlayerPrefs.LiveModeCurWave > (int)GDW_PlayerPrefs.LiveModeMaxWave) {
          GDW_PlayerPrefs.LiveModeMaxWave = GDW_PlayerPrefs.LiveModeCurWave;
        }
        nextWave = true;
      } else if (this.curFightIndex < this.fightCout) {
        this.curFightIndex++;
        this.uiplay.addLiveModeCurWave(true);
        if (this.curFightIndex < this.fightCout) {
          nextWave = true;
        }
      }
      if (nextWave) {
        this.cleanEnemy();
        this.StartCoroutine(this.setRoleWalk());
        // Living heroes heal between waves through a negative LoseLife: 20 % of maxLife, or 75 %
        // on every fifth wave in gameType 2. A maxLife of 1000 heals 200 or 750.
        for (int m = 0; m < this.heroSprites.Count; m++) {
          if (!this.heroSprites[m].isDead()) {
            if (GDW_PlayerPrefs.gameType == 2 && (int)GDW_PlayerPrefs.LiveModeCurWave % 5 == 0) {
              this.heroSprites[m].LoseLife(-this.heroSprites[m].maxLife * 75f / 100f, false, false);
            } else {
              this.heroSprites[m].LoseLife(-this.heroSprites[m].maxLife / 5f, false, false);
            }
          }
        }
      } else if ((int)GDW_PlayerPrefs.newGuidIndex == 0) {
        if (this.uiplay.guide != null) {
          Transform child = this.uiplay.guide.transform.GetChild(5);
          child.gameObject.SetActive(true);
          GDW_NewGuide newGuide = child.GetComponent<GDW_NewGuide>();
          newGuide.guideEndCallBack = new System.Action(this.guideEndCallBack);
        }
      } else {
        this.Invoke("YXInvoke_ToWin", 0.5f);
      }
    } else if (this.isFail()) {
      this.Invoke("YXInvoke_ToFail", 0.5f);
    }
    this.uiplay.canUseSkillButton = true;
    this.uiplay.setSkillButtonEnabled(!this.changeToGray());
  }

  /// <summary>
  /// Moves the guide index on to 6 and then queues the result screen with code 3.
  /// </summary>
  private void guideEndCallBack() {
    GDW_PlayerPrefs.newGuidIndex = 6;
    this.uiplay.yxMessage.addMessage(new System.Action<object>(this.setUIToWinOrFail), 3);
  }

  /// <summary>
  /// Passes ToWin1 to the trigger system for the scene exit. When YXTriggerCall returns false,
  /// ToWin1 runs directly here.
  /// </summary>
  [System.Reflection.ObfuscationAttribute(Exclude = true)]
  private void YXInvoke_ToWin() {
    if (!YXTriggerPublicInfo.YXTriggerCall(this, new System.Action<object, YXBaseTrigger.TriggerType>(this.ToWin1), YXBaseTrigger.TriggerType.ExitScene)) {
      this.ToWin1(this, YXBaseTrigger.TriggerType.ExitScene);
    }
  }

  private void ToWin1(object control, YXBaseTrigger.TriggerType trigger) {
    UI_gaodianwar_GamePlay.isPlayTalkIng = false;
    this.uiplay.yxMessage.addMessage(new System.Action<object>(this.setUIToWinOrFail), 1);
  }

  /// <summary>
  /// Same hand-off as YXInvoke_ToWin, with ToFail1 and result code 2.
  /// </summary>
  [System.Reflection.ObfuscationAttribute(Exclude = true)]
  private void YXInvoke_ToFail() {
    if (!YXTriggerPublicInfo.YXTriggerCall(this, new System.Action<object, YXBaseTrigger.TriggerType>(this.ToFail1), YXBaseTrigger.TriggerType.ExitScene)) {
      this.ToFail1(this, YXBaseTrigger.TriggerType.ExitScene);
    }
  }

  private void ToFail1(object control, YXBaseTrigger.TriggerType trigger) {
    UI_gaodianwar_GamePlay.isPlayTalkIng = false;
    this.uiplay.yxMessage.addMessage(new System.Action<object>(this.setUIToWinOrFail), 2);
  }

  /// <summary>
  /// Tweens a sprite over 1 s. Direction 0 stops 1.5 units beside the target point: on its right
  /// for types above 5 and on its left otherwise, and the heroes are types 1 to 5. Any other
  /// direction returns to curMoveSpritePos. The start position is stored after the tween is set up,
  /// so each leg records where the next leg has to return.
  /// </summary>
  private void moveSpriteToSprite(GDW_Sprite sp, Vector3 targetSpPos, int direction) {
    YXITweenLerp yXITweenLerp = sp.gameObject.GetComponent<YXITweenLerp>();
    if (yXITweenLerp == null) {
      yXITweenLerp = sp.gameObject.AddComponent<YXITweenLerp>();
    }
    yXITweenLerp.targetObject = sp.gameObject;
    yXITweenLerp.callBackGameObject = base.gameObject;
    if (direction == 0) {
      if (sp.type > 5) {
        yXITweenLerp.position = targetSpPos + new Vector3(1.5f, 0f, 0f);
      } else {
        yXITweenLerp.position = targetSpPos - new Vector3(1.5f, 0f, 0f);
      }
    } else {
      yXITweenLerp.position = this.curMoveSpritePos;
    }
    yXITweenLerp.allTime = 1f;
    yXITweenLerp.moveType = YXITweenLerp.MoveType.MoveTo;
    yXITweenLerp.easeMoveType = quavoza.iTween.EaseType.linear;
    yXITweenLerp.start = true;
    this.curMoveSprite = sp;
    this.curMoveSpritePos = this.curMoveSprite.transform.position;
  }

  private GDW_Sprite curMoveSprite;

  private Vector3 curMoveSpritePos;

  public void setRoleState(GDW_Sprite gdw, GDW_Sprite.SpriteState state, int type) {
    gdw.setState(state, type);
  }

  private int times1;

  private int curAttackType;

  private GameObject alphaBlackSkill;

  /// <summary>
  /// Two-step melee handler. On the first arrival (times1 0) it starts the attack state for
  /// curAttackType. On the second call, after the return leg, it flips the sprite back, stands it
  /// and runs the next attacker.
  /// </summary>
  private void allComplete(string method) {
    Vector3 position = this.curMoveSprite.transform.position;
    // z follows y plus 0.1, so the depth order still follows height after the move.
    position.z = position.y + 0.1f;
    this.curMoveSprite.transform.position = position;
    if (this.times1 == 0) {
      switch (this.curAttackType) {
      case 0:
        this.setRoleState(this.curMoveSprite, GDW_Sprite.SpriteState.attack, 1);
        break;
      case 1:
        this.setRoleState(this.curMoveSprite, GDW_Sprite.SpriteState.attackAll, 1);
        break;
      case 2:
        this.setRoleState(this.curMoveSprite, GDW_Sprite.SpriteState.attackSkill, 1);
        break;
      }
      YXAnimator ya = this.curMoveSprite.GetComponent<YXAnimator>();
      if (this.curMoveSprite.playByAttackDelayTime[this.curAttackType] != 0f) {
        this.StartCoroutine(this.roleByAttack(this.curMoveSprite, this.curMoveSprite.playByAttackDelayTime[this.curAttackType]));
      }
      ya.OnStateExit = this.YXOnStateExit;
      YXITweenLerp yXITweenLerp = this.curMoveSprite.GetComponent<YXITweenLerp>();
      if (yXITweenLerp != null) {
        UnityEngine.Object.DestroyImmediate(yXITweenLerp);
      }
      this.times1++;
    } else {
      Vector3 localScale = this.curMoveSprite.gameObject.transform.localScale;
      // Undoes the facing flip that was applied when the return leg began.
      localScale.x = -localScale.x;
      this.curMoveSprite.gameObject.transform.localScale = localScale;
      this.curMoveSprite.setState(GDW_Sprite.SpriteState.stand, 2);
      this.Invoke("YXInvoke_playSceneFight", 0.1f);
      this.times1 = 0;
      this.curMoveSprite = null;
    }
  }

  /// <summary>
  /// temp carries the result code: 1 from ToWin1, 2 from ToFail1 and 3 from guideEndCallBack.
  /// </summary>
  public void setUIToWinOrFail(object temp) {
    this.saveAchievement();
    this.uiplay.CaptureScreenToImage((int)temp, false);
  }

  /// <summary>
  /// Adds this scene's kill totals to the saved totals. Single-action records keep whichever value
  /// is higher.
  /// </summary>
  public void saveAchievement() {
    GDW_PlayerPrefs.killManCount = (int)GDW_PlayerPrefs.killManCount + this.killManCount;
    GDW_PlayerPrefs.killBossCount = (int)GDW_PlayerPrefs.killBossCount + this.killBossCount;
    for (int i = 0; i < this.killStarCount.Length; i++) {
      GDW_PlayerPrefs.killStarCount[i] += this.killStarCount[i];
      if (GDW_PlayerPrefs.oneTimesKillStarCount[i] < this.oneTimesKillStarCount[i]) {
        GDW_PlayerPrefs.oneTimesKillStarCount[i] = this.oneTimesKillStarCount[i];
      }
    }
  }

  /// <summary>
  /// True when no enemy is alive, which includes an empty enemy list.
  /// </summary>
  public bool iswin() {
    bool result = true;
    for (int i = 0; i < this.enemySprites.Count; i++) {
      if (!this.enemySprites[i].isDead()) {
        result = false;
        break;
      }
    }
    return result;
  }

  /// <summary>
  /// True when no hero is alive, which includes an empty hero list.
  /// </summary>
  public bool isFail() {
    bool result = true;
    for (int i = 0; i < this.heroSprites.Count; i++) {
      if (!this.heroSprites[i].isDead()) {
        result = false;
        break;
      }
    }
    return result;
  }

  /// <summary>
  /// Maps the exited state name to an attack index: attack 0, attackAll 1, attackSkill 2. Other
  /// states are ignored.
  /// </summary>
  public void YXOnStateExit(YXAnimator yxa, string ex) {
    int attackIndex = -1;
    if (ex.Equals(GDW_Sprite.SpriteState.attack.ToString())) {
      attackIndex = 0;
    } else if (ex.Equals(GDW_Sprite.SpriteState.attackSkill.ToString())) {
      attackIndex = 2;
    } else if (ex.Equals(GDW_Sprite.SpriteState.attackAll.ToString())) {
      attackIndex = 1;
    }
    if (attackIndex > -1) {
      bool waitSkill = false;
      GDW_Sprite component = yxa.GetComponent<GDW_Sprite>();
      if (attackIndex == 2) {
        // A skill with an intro effect (Skill[0]) plays it at y 6 behind a mask. The intro's
        // animator keeps the attacker in data and finishes through YXSkillYXOnStateExit. The
        // attacker's exit hook is cleared so the attack does not finish twice.
        YXSkillControl3 skillControl = component.GetComponent<YXSkillControl3>();
        if (skillControl != null && skillControl.Skill[0] != null) {
          GameObject gameObject = skillControl.cloneSkill(0, 2f, null);
          Vector3 position = gameObject.transform.position;
          position.y = 6f;
          gameObject.transform.position = position;
          this.alphaBlackSkill = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.YXMaskImage, (float[])null, true, (GameObject)null);
          YXAnimator skillAnimator = gameObject.GetComponent<YXAnimator>();
          if (skillAnimator != null) {
            skillAnimator.data = yxa;
            skillAnimator.OnStateExit = this.YXSkillYXOnStateExit;
            waitSkill = true;
          }
          yxa.OnStateExit = null;
        }
      }
      if (!waitSkill) {
        this.YXSkillYXOnStateExit(yxa, ex);
      }
    }
  }

  /// <summary>
  /// Removes the skill mask if one is up, then spawns hit effects and continues the turn without
  /// forcing.
  /// </summary>
  public void YXSkillYXOnStateExit(YXAnimator yxa, string name) {
    if (this.alphaBlackSkill != null) {
      quavoza.yxpublic.Destroy(this.alphaBlackSkill, false, 0f);
    }
    this.StartCoroutine(this.YXSkillYXOnStateExit1(yxa, false));
  }

  /// <summary>
  /// Spawns the hit effects for the attacker's current attack type. Unless forcePlay is set, it
  /// then goes on to the return walk and the next turn.
  /// </summary>
  private IEnumerator YXSkillYXOnStateExit1(YXAnimator yxa, bool forcePlay) {
    YXAnimator cuyxa = yxa;
    bool find = false;
    // When called from a skill intro's animator, data points back to the attacker. yxa then
    // switches to the attacker, and cuyxa stays on the intro, which is destroyed at the end.
    if (yxa.data != null) {
      YXAnimator ctemp = (YXAnimator)yxa.data;
      yxa.data = null;
      yxa = ctemp;
      find = true;
    }
    GDW_Sprite role = yxa.GetComponent<GDW_Sprite>();
    float times1 = 0f;
    YXSkillControl yxs3 = null;
    if (yxa.animationClipIndex != 0) {
      if (role.attackType == 2) {
        yxs3 = role.GetComponent<YXSkillControl3>();
      } else if (role.attackType == 1) {
        yxs3 = role.GetComponent<YXSkillControl2>();
      } else if (role.attackType == 0) {
        yxs3 = role.GetComponent<YXSkillControl1>();
      }
      bool canCreate = true;
      // Effects spawn here unless a hit delay is set. In that case roleByAttack spawns them later
      // through a forced call.
      if (!forcePlay && role.playByAttackDelayTime[role.attackType] != 0f) {
        canCreate = false;
      }
      if (yxs3 != null) {
        bool ishero = (!this.isEnemyAttack) ? true : false;
        // When only Skill[3] exists, it is placed by Skill_EndPos[3]. When Skill[2] exists, only
        // its play time is used as the wait.
        if (yxs3.Skill[2] == null && yxs3.Skill[3] != null) {
          Vector3 pos = this.attackPosition[0];
          switch (yxs3.Skill_EndPos[3]) {
          case YXSkillControl.YXSkillPos.ScreenLeftTop:
            if (canCreate) {
              YXCameraAddPoint yxcap = this.sceneCamera.GetComponent<YXCameraAddPoint>();
              GameObject gos = yxs3.cloneSkill(3, 2f, null);
              // Uses the second anchor of the scene camera's YXCameraAddPoint.
              Vector3 v = yxcap.yxanchors.allAnchors[1].transform.position;
              gos.transform.position = v;
            }
            if (yxs3.playTimes[3] != 0f) {
              times1 = yxs3.playTimes[3];
            } else {
              times1 = 1f;
            }
            break;
          case YXSkillControl.YXSkillPos.ScreenCenter:
            if (canCreate) {
              YXCameraAddPoint yxcap = this.sceneCamera.GetComponent<YXCameraAddPoint>();
              GameObject gos = yxs3.cloneSkill(3, 2f, null);
              Vector3 v = gos.transform.position;
              v.y = 6f;
              gos.transform.position = v;
            }
            if (yxs3.playTimes[3] != 0f) {
              times1 = yxs3.playTimes[3];
            } else {
              times1 = 1f;
            }
            break;
          case YXSkillControl.YXSkillPos.TargetStand:
            // Role types 1 and 5 spawn no per-target effect and add no wait.
            if (role.type != 1) {
              if (role.type != 5) {
                for (int i = 0; i < role.attackEnemys.Count; i++) {
                  if (canCreate) {
                    GameObject gos = yxs3.cloneSkill(3, 2f, null);
                    Transform ntf = role.attackEnemys[i].getByAttackTransform();
                    Vector3 ve3 = ntf.position;
                    gos.transform.position = ve3;
                  }
                  if (yxs3.playTimes[3] != 0f) {
                    times1 = yxs3.playTimes[3];
                  } else {
                    times1 = 0.5f;
                  }
                }
              }
            }
            break;
          case YXSkillControl.YXSkillPos.TargetGroupStand:
            // The group effect sits 2 units to one side of attackPosition[0]: right for heroes and
            // left for enemies.
            if (ishero) {
              pos.x += 2f;
            } else {
              pos.x -= 2f;
            }
            bool aliveEffect = false;
            // Skill_round 1 effects persist. While one with the same name is in roundGameObject,
            // no new one is spawned and no wait is added.
            if (yxs3.Skill_round[3] == 1) {
              for (int i = 0; i < this.roundGameObject.Count; i++) {
                if (this.roundGameObject[i] != null && this.roundGameObject[i].name.Equals(yxs3.Skill[3].name)) {
                  aliveEffect = true;
                  break;
                }
              }
            }
            if (!aliveEffect) {
              if (canCreate) {
                GameObject gos = yxs3.cloneSkill(3, 2f, null);
                gos.transform.position = pos;
                if (yxs3.Skill_round[3] == 1) {
                  this.roundGameObject.Add(gos);
                }
              }
              if (yxs3.playTimes[3] != 0f) {
                times1 = yxs3.playTimes[3];
              } else {
                times1 = 0.5f;
              }
            }
            break;
          }
        } else if (yxs3.Skill[2] != null) {
          times1 = yxs3.playTimes[2];
        }
      }
      // Forced calls only spawn effects, so the turn is not handed on twice.
      if (!forcePlay) {
        yield return this.StartCoroutine(this.YXSkillYXOnStateExit1(cuyxa, yxa, role, find, times1));
      }
    }
    yield break;
  }

  /// <summary>
  /// Finishes an attack. It steps back if the role stepped forward, waits for the effect, deals
  /// damage if no delay was set, and then either walks a melee attacker back or starts the next
  /// turn after 0.1 s.
  /// </summary>
  private IEnumerator YXSkillYXOnStateExit1(YXAnimator cuyxa, YXAnimator yxa, GDW_Sprite role, bool find, float time) {
    if (role.attckMoveType[role.attackType] == 1) {
      YXITweenLerp yxi = role.gameObject.GetComponent<YXITweenLerp>();
      if (yxi == null) {
        yxi = role.gameObject.AddComponent<YXITweenLerp>();
      }
      yxi.targetObject = role.gameObject;
      yxi.callBackGameObject = role.gameObject;
      yxi.position = role.attackMoveBeforePos;
      yxi.allTime = 0.6f;
      yxi.moveType = YXITweenLerp.MoveType.MoveTo;
      yxi.easeMoveType = quavoza.iTween.EaseType.linear;
      yxi.start = true;
      role.setState(GDW_Sprite.SpriteState.walk, 1);
      yield return new WaitForSeconds(0.6f);
      UnityEngine.Object.DestroyImmediate(yxi);
    }
    yield return new WaitForSeconds(time);
    // A zero delay means no damage has been dealt yet, so it is dealt now.
    if (role.playByAttackDelayTime[role.attackType] == 0f) {
      this.StartCoroutine(this.roleByAttack(role, 0f));
    }
    yxa.OnStateExit = null;
    // A set curMoveSprite means this was a melee attack. The role walks back flipped, and
    // allComplete finishes the turn on arrival.
    if (this.curMoveSprite != null) {
      role.setState(GDW_Sprite.SpriteState.walk, 2);
      this.moveSpriteToSprite(this.curMoveSprite, this.curMoveSpritePos, 1);
      Vector3 v3 = role.gameObject.transform.localScale;
      v3.x = -v3.x;
      role.gameObject.transform.localScale = v3;
    } else {
      role.setState(GDW_Sprite.SpriteState.stand, 1);
      this.Invoke("YXInvoke_playSceneFight", 0.1f);
    }
    // The skill intro object is destroyed only when this run started from its animator.
    if (find && cuyxa != null && cuyxa.gameObject != null) {
      quavoza.yxpublic.Destroy(cuyxa.gameObject, false, 0f);
    }
    yield return 0;
  }

  /// <summary>
  /// Deals the damage: it rolls a critical, collects the targets' hit data and applies the skill
  /// effect. After 0.2 s it spawns the hit effects with forcePlay, which leaves the turn hand-off
  /// to the other paths.
  /// </summary>
  private IEnumerator roleByAttack(GDW_Sprite role, float delayTime) {
    if (delayTime != 0f) {
      yield return new WaitForSeconds(delayTime);
    }
    role.attackIsCritical = GDW_Sprite.isCritical(role.type, role.level);
    float[][] tempData = role.setAttackEnemysByAttack(role);
    role.setSkillEffect(tempData);
    yield return new WaitForSeconds(0.2f);
    YXAnimator ya = role.GetComponent<YXAnimator>();
    this.StartCoroutine(this.YXSkillYXOnStateExit1(ya, true));
    yield break;
  }

  /// <summary>
  /// Resets the fight cursors and the hero phase. A full round also clears the move count and the
  /// collected-piece counters. The useAnger flags are reset for the acting hero only, or for all
  /// heroes after a full round.
  /// </summary>
  public void initStar() {
    this.isEnemyAttack = false;
    this.heroFightIndex = 0;
    this.enemyFightIndex = 0;
    if (this.expAttackType == 0) {
      this.uiplay.setPlayCount(0);
      for (int i = 0; i < this.starTypeCount.Length; i++) {
        this.starTypeCount[i] = 0;
        this.starTypeCountAction[i] = 0;
      }
    }
    if (this.expAttackType != 0) {
      this.uiplay.useAnger[this.expAttackType - 1] = false;
    } else {
      for (int j = 0; j < this.uiplay.useAnger.Length; j++) {
        this.uiplay.useAnger[j] = false;
      }
    }
  }

  /// <summary>
  /// Taps are allowed only in a full round and while moves remain.
  /// </summary>
  private bool canKillStar() {
    return this.expAttackType == 0 && this.uiplay.playCount < this.uiplay.maxPlayCount;
  }

  /// <summary>
  /// Sets slider starTypes1 - 1 to value and returns what it held before, so restoreAnger(3)
  /// empties slider 2 and reports its old value.
  /// </summary>
  public float restoreAnger(int starTypes1, float value = 0f) {
    float value2 = this.uiplay.angerSlider[starTypes1 - 1].value;
    this.uiplay.angerSlider[starTypes1 - 1].value = value;
    return value2;
  }

  /// <summary>
  /// Adds addScoleSkillStar to both the round total and the pending slider steps for this type, and
  /// adds one to the scene kill count.
  /// </summary>
  public void addStartTypeCount(int starTypes1) {
    int index = starTypes1 - 1;
    int addCount = this.addScoleSkillStar;
    this.starTypeCount[index] += addCount;
    this.starTypeCountAction[index] += addCount;
    this.killStarCount[index]++;
  }

  /// <summary>
  /// Anger rate example: 15 pieces with addAngerZi 50 and divisor 1000 give 0.75. Below
  /// uiplay.angerSlider2 the hero makes a plain attack, and at or above it an attack-all. A set
  /// useAnger flag overrides both with the skill.
  /// </summary>
  public int heroAttackType(int type1) {
    int result = 0;
    float angerRate = this.starTypeCount[type1 - 1] * this.addAngerZi / this.skillMaxAnger[type1 - 1];
    if (angerRate < this.uiplay.angerSlider2) {
      result = 0;
    } else {
      result = 1;
    }
    if (this.uiplay.useAnger[type1 - 1]) {
      result = 2;
    }
    return result;
  }

  /// <summary>
  /// Moves anger forward one step per frame for each hero with pending pieces, with hero i matching
  /// type i+1. It returns true only when no hero had a pending step this frame.
  /// </summary>
  public bool playstarTypeCountAction() {
    bool result = true;
    for (int i = 0; i < this.heroSprites.Count; i++) {
      if (this.starTypeCountAction[i] > 0) {
        if (this.uiplay.angerSlider[i].value < 1f) {
          this.uiplay.angerSlider[i].value += this.addAngerZi / this.skillMaxAnger[i];
        }
        this.starTypeCountAction[i]--;
        // A full slider revives a dead hero, and counting goes on. For a living hero it drops the
        // remaining steps and plays the full-anger animation.
        if (this.uiplay.angerSlider[i].value >= 1f) {
          if (this.heroSprites[i].isDead()) {
            this.heroSprites[i].reviveRole();
          } else {
            this.starTypeCountAction[i] = 0;
            this.uiplay.setAngerActionAnimator(this.heroSprites[i].type, 2, false);
          }
        }
        result = false;
      }
    }
    return result;
  }

  /// <summary>
  /// type 0 previews by running animations only, and type 1 clears. The area depends on skillType:
  /// -1 is the connected group of at least 2, 0 a 3x3 square, and 1 the full row and column. 2
  /// gathers every piece of the tapped type around it instead of clearing.
  /// </summary>
  public bool destroyChessMan(int skillType, int row, int line, int type) {
    this.createSkillChessEffect(row, line, type, (skillType != 2) ? 0f : 0.5f);
    for (int i = 0; i < this.curOneTimesKillStarCount.Length; i++) {
      this.curOneTimesKillStarCount[i] = 0;
    }
    float effectDelay = 0.2f;
    switch (skillType) {
    case -1:
      this.findMap(row, line);
      // A lone piece makes the preview return false, so a single-piece tap is never queued.
      if (this.curArray.Count >= 2) {
        for (int j = 0; j < this.curArray.Count; j++) {
          this.destroyChessMan(this.curArray[j][0], this.curArray[j][1], type);
        }
      } else {
        if (type == 0) {
          return false;
        }
      }
      this.addPlayCount(type, true);
      break;
    case 0:
      // The square is clipped to the board, so a corner tap covers 4 cells.
      for (int k = row - 1; k <= row + 1; k++) {
        for (int l = line - 1; l <= line + 1; l++) {
          if (k >= 0) {
            if (k < this.chessManArray.Length) {
              if (l >= 0) {
                if (l < this.chessManArray[k].Length) {
                  this.destroyChessMan(k, l, type);
                }
              }
            }
          }
        }
      }
      this.addPlayCount(type, false);
      if (type == 1) {
        this.uiplay.setSkillCount(skillType, true);
      }
      break;
    case 1:
      // Column first, then row. In a real clear the crossing cell is already null after the first
      // pass, so it is counted once.
      for (int m = 0; m < this.chessManArray.Length; m++) {
        int column = line;
        if (m >= 0) {
          if (m < this.chessManArray.Length) {
            if (column >= 0) {
              if (column < this.chessManArray[m].Length) {
                this.destroyChessMan(m, column, type);
              }
            }
          }
        }
      }
      for (int n = 0; n < this.chessManArray[row].Length; n++) {
        int curRow = row;
        if (curRow >= 0) {
          if (curRow < this.chessManArray.Length) {
            if (n >= 0) {
              if (n < this.chessManArray[curRow].Length) {
                this.destroyChessMan(curRow, n, type);
              }
            }
          }
        }
      }
      this.addPlayCount(type, false);
      if (type == 1) {
        this.uiplay.setSkillCount(skillType, true);
      }
      break;
    case 2:
      if (this.chessManArray[row][line] != null) {
        List<GameObject> list = new List<GameObject>();
        YXChessState yXChessState = this.chessManArray[row][line].GetComponent<YXChessState>();
        // Every other piece of the tapped type is collected and animated if it is idle. No piece
        // is cleared.
        for (int checkRow = 0; checkRow < this.chessManArray.Length; checkRow++) {
          for (int checkLine = 0; checkLine < this.chessManArray[checkRow].Length; checkLine++) {
            if (this.chessManArray[checkRow][checkLine] != null) {
              YXChessState component = this.chessManArray[checkRow][checkLine].GetComponent<YXChessState>();
              if (yXChessState.type == component.type) {
                if (checkRow != row || checkLine != line) {
                  list.Add(this.chessManArray[checkRow][checkLine]);
                  if (component.data == null) {
                    component.y2sc.setActionTo(2, 2);
                  }
                }
              }
            }
          }
        }
        // Input stays off until changeRlIEnumerator finishes 1 s later, and the rating effect
        // waits the same second.
        this.candj2 = false;
        this.StartCoroutine(this.changeRlIEnumerator(row, line, list, 1));
        effectDelay = 1f;
        if (type == 1) {
          this.uiplay.setSkillCount(skillType, true);
        }
      }
      break;
    }
    // The rating comes from the total pieces of this action, and the per-type best single-action
    // counts are updated.
    if (type == 1) {
      int total = 0;
      for (int s = 0; s < this.curOneTimesKillStarCount.Length; s++) {
        total += this.curOneTimesKillStarCount[s];
      }
      for (int t = 0; t < this.oneTimesKillStarCount.Length; t++) {
        if (this.curOneTimesKillStarCount[t] > this.oneTimesKillStarCount[t]) {
          this.oneTimesKillStarCount[t] = this.curOneTimesKillStarCount[t];
        }
      }
      this.StartCoroutine(this.createPrefatEffect(total, effectDelay));
    }
    return true;
  }

  private List<int[]> curArray = new List<int[]>();

  /// <summary>
  /// Runs only for a real clear with a skill selected. It loads the uitx effect numbered skillType
  /// + 1 on the tapped piece, scaled by 6 (skill 0), 3 (skill 1) or 10 (skill 2), and keeps it
  /// hidden until waitTime.
  /// </summary>
  private void createSkillChessEffect(int row, int line, int type, float waitTime) {
    if (this.chessManArray[row][line] != null) {
      if (this.skillType > -1) {
        GameObject gameObject = this.chessManArray[row][line];
        if (type == 1) {
          GameObject effect = quavoza.yxpublic.Resources_LoadGameObject("gaodianwar/Effect/piuy/prefab/UI/uitx" + (this.skillType + 1) + ".prefab", false, false, null, 0);
          if (gameObject != null) {
            Vector3 localScale = effect.transform.localScale;
            int scale = 6;
            if (this.skillType == 2) {
              scale = 10;
            } else if (this.skillType == 1) {
              scale = 3;
            }
            localScale *= (float)scale;
            effect.transform.localScale = localScale;
            quavoza.MathC.setLayer(effect, quavoza.MathC.getNameToLayer("dice"), true);
            effect.transform.position = gameObject.transform.position;
            effect.SetActive(false);
            this.StartCoroutine(this.activeObject(effect, waitTime));
          }
        }
      }
    }
  }

  private IEnumerator activeObject(GameObject gos, float waitTime) {
    yield return new WaitForSeconds(waitTime);
    gos.SetActive(true);
    yield break;
  }

  /// <summary>
  /// Rating thresholds on pieces cleared: 5-7, 8-10, 11-13 and 14 or more each pick an effect, and
  /// below 5 nothing is shown.
  /// </summary>
  private IEnumerator createPrefatEffect(int tt, float waitTime = 0.2f) {
    yield return new WaitForSeconds(waitTime);
    GameObject gos = null;
    if (tt >= 14) {
      gos = quavoza.yxpublic.Resources_LoadGameObject("gaodianwar/Effect/piuy/prefab/UI/amare.prefab", false, false, null, 0);
    } else if (tt >= 11) {
      gos = quavoza.yxpublic.Resources_LoadGameObject("gaodianwar/Effect/piuy/prefab/UI/prfeat.prefab", false, false, null, 0);
    } else if (tt >= 8) {
      gos = quavoza.yxpublic.Resources_LoadGameObject("gaodianwar/Effect/piuy/prefab/UI/great.prefab", false, false, null, 0);
    } else if (tt >= 5) {
      gos = quavoza.yxpublic.Resources_LoadGameObject("gaodianwar/Effect/piuy/prefab/UI/good.prefab", false, false, null, 0);
    }
    if (gos != null) {
      Vector3 localScale = gos.transform.localScale;
      localScale *= 3f;
      gos.transform.localScale = localScale;
      quavoza.MathC.setLayer(gos, quavoza.MathC.getNameToLayer("dice"), true);
    }
    yield break;
  }

  private IEnumerator changeRlIEnumerator(int row, int line, List<GameObject> sameType, int cindex) {
    yield return new WaitForSeconds(1f);
    this.changeRl(row, line, ref sameType, cindex);
    this.candj2 = true;
    yield break;
  }

  /// <summary>
  /// Moves the gathered pieces into rings around the source by Manhattan distance. Ring 1 around
  /// (3,3) is (2,3), (3,2), (3,4) and (4,3). It recurses outward, and recursion stops only when
  /// sameType is empty.
  /// </summary>
  private void changeRl(int row, int line, ref List<GameObject> sameType, int cindex) {
    if (sameType.Count <= 0) {
      return;
    }
    for (int i = row - cindex; i <= row + cindex; i++) {
      for (int j = line - cindex; j <= line + cindex; j++) {
        if (i != row || j != line) {
          if (Mathf.Abs(i - row) + Mathf.Abs(j - line) == cindex) {
            this.changeRl_1(i, j, ref sameType, row, line);
          }
        }
      }
    }
    this.changeRl(row, line, ref sameType, cindex + 1);
  }

  /// <summary>
  /// An in-board cell of another type swaps positions with the next gathered piece, and both pieces
  /// refresh their row. A same-type cell already in place is removed from the list instead.
  /// </summary>
  private void changeRl_1(int row, int line, ref List<GameObject> sameType, int srcRow, int srcLine) {
    if (sameType.Count > 0) {
      if (this.isIneffectArray(row, line)) {
        if (!this.isSameType(row, line, srcRow, srcLine)) {
          GameObject gameObject = this.chessManArray[row][line];
          Vector3 position = gameObject.transform.position;
          GameObject other = sameType[0];
          Vector3 otherPosition = other.transform.position;
          gameObject.transform.position = otherPosition;
          other.transform.position = position;
          sameType.RemoveAt(0);
          gameObject.GetComponent<YXChessState>().updateRow();
          other.GetComponent<YXChessState>().updateRow();
        } else {
          for (int i = 0; i < sameType.Count; i++) {
            YXChessState component = sameType[i].GetComponent<YXChessState>();
            if (row == component.row) {
              if (line == component.line) {
                sameType.RemoveAt(i);
                break;
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Bounds check for chessManArray[row][line].
  /// </summary>
  private bool isIneffectArray(int row, int line) {
    return row >= 0 && row < this.chessManArray.Length && line >= 0 && line < this.chessManArray[row].Length;
  }

  private bool isSameType(int srcrow, int srcline, int desrow, int desline) {
    if (this.chessManArray[srcrow][srcline] != null) {
      if (this.chessManArray[desrow][desline] != null) {
        YXChessState component = this.chessManArray[srcrow][srcline].GetComponent<YXChessState>();
        YXChessState component2 = this.chessManArray[desrow][desline].GetComponent<YXChessState>();
        if (component.type == component2.type) {
          return true;
        }
      }
    }
    return false;
  }

  private bool isSameType(int srcrow, int srcline, int type) {
    if (this.chessManArray[srcrow][srcline] != null) {
      YXChessState component = this.chessManArray[srcrow][srcline].GetComponent<YXChessState>();
      if (component.type == type) {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Builds the level: grids, per-scene tables, spawn points, floor, cameras, pool and roles.
  /// Dead-piece targets and starting anger are set 0.5 s later.
  /// </summary>
  public void createMapArray(int row, int line, YXSetChessPos lrp, YXSetChessPos rbp) {
    this.chessManArray = new GameObject[row][];
    this.chessManTypeArray = new int[row][];
    for (int i = 0; i < row; i++) {
      this.chessManArray[i] = new GameObject[line];
      this.chessManTypeArray[i] = new int[line];
    }
    this.LeftTopAlignPos = lrp;
    this.RightBottomPos = rbp;
    int[] anims = (int[])quavoza.mvs.getYXVar(224, true);
    this.Mission_Density = anims[(int)GDW_PlayerPrefs.sceneIndex];
    int[][][] anims2 = (int[][][])quavoza.mvs.getYXVar(264, true);
    int[][] layout = anims2[(int)GDW_PlayerPrefs.sceneIndex];
    if (layout != null) {
      // Transposes the layout so firstChess[k] lists column k from top to bottom. Taking from the
      // end spawns the bottom row first.
      for (int j = 0; j < layout[0].Length; j++) {
        this.firstChess.Add(new List<int>());
      }
      for (int k = 0; k < layout[0].Length; k++) {
        for (int l = 0; l < layout.Length; l++) {
          this.firstChess[k].Add(layout[l][k]);
        }
      }
    }
    this.createChessBirthPos();
    this.createBalk();
    this.setClipCameraPos();
    this.createChessToBuffer();
    this.createRoles();
    this.Invoke("YXInvoke_setChessDeadMoveToPosition", 0.5f);
    this.setMoveFightMapType();
  }

  public void setMoveFightMapType() {
    YXMoveFightMap component = this.uiplay.fightScene.GetComponent<YXMoveFightMap>();
  }

  [System.Reflection.ObfuscationAttribute(Exclude = true)]
  public void YXInvoke_setChessDeadMoveToPosition() {
    this.chessDeadMoveToPosition = this.uiplay.getMoveDeadPos(this.sceneCamera);
    this.setAnger();
  }

  /// <summary>
  /// Reads the hero, enemy and attack markers from child transforms, creates the heroes and
  /// distributes the gold boxes before spawning wave 0.
  /// </summary>
  public void createRoles() {
    Transform transform = base.transform.FindChild("scene1/scene1/roles/heros");
    Transform transform2 = base.transform.FindChild("scene1/scene1/roles/enemys");
    Transform transform3 = base.transform.FindChild("scene1/scene1/roles/attack");
    for (int i = 0; i < transform.childCount; i++) {
      this.herosPosition.Add(transform.GetChild(i).position);
    }
    for (int j = 0; j < transform2.childCount; j++) {
      this.enemyPosition.Add(transform2.GetChild(j).position);
    }
    for (int k = 0; k < transform3.childCount; k++) {
      this.attackPosition.Add(transform3.GetChild(k).position);
    }
    this.allRoleRoot = base.transform.FindChild("/fightScene/role");
    this.createHero();
    int[][] anims = (int[][])quavoza.mvs.getYXVar(227, true);
    // The box count comes from the scene's [min, max] pair as min plus getrandom(max - min).
    int boxGold = anims[(int)GDW_PlayerPrefs.sceneIndex][0] + quavoza.MathC.getrandom(anims[(int)GDW_PlayerPrefs.sceneIndex][1] - anims[(int)GDW_PlayerPrefs.sceneIndex][0], true);
    this.uiplay.SceneBoxGold = boxGold;
    int[][][] anims2 = (int[][][])quavoza.mvs.getYXVar(223, true);
    this.allEnemyTypes = anims2[(int)GDW_PlayerPrefs.sceneIndex];
    int[][][] anims3 = (int[][][])quavoza.mvs.getYXVar(273, true);
    this.allEnemyLevel = anims3[(int)GDW_PlayerPrefs.sceneIndex];
    switch ((int)GDW_PlayerPrefs.gameType) {
    case 0:
      this.fightCout = this.allEnemyTypes.Length;
      break;
    case 2:
      this.fightCout = -1;
      break;
    }
    // Each box goes to a random non-empty slot, one per slot, and the last slot left takes every
    // remaining box. Example with 4 boxes and 2 slots: the first pick gets 1, the second gets 3.
    this.goldBoxs = new int[this.allEnemyTypes.Length][];
    List<int[]> list = new List<int[]>();
    for (int l = 0; l < this.goldBoxs.Length; l++) {
      this.goldBoxs[l] = new int[this.allEnemyTypes[l].Length];
      for (int m = 0; m < this.goldBoxs[l].Length; m++) {
        if (this.allEnemyTypes[l][m] != 0) {
          list.Add(new int[]{
            l,
            m
          });
        }
      }
    }
    while (boxGold > 0 && list.Count > 0) {
      int index = quavoza.MathC.getrandom(list.Count, true);
      int[] slot = list[index];
      if (slot[0] < this.goldBoxs.Length && slot[1] < this.goldBoxs[slot[0]].Length) {
        this.goldBoxs[slot[0]][slot[1]] = ((list.Count <= 1) ? boxGold : 1);
      }
      list.RemoveAt(index);
      boxGold--;
    }
    this.StartCoroutine(this.createEnemy(0f, 0f, 0f));
  }

  /// <summary>
  /// Loads five hero prefabs. Hero j gets type j + 1, so hero index, slider index and piece type
  /// all line up.
  /// </summary>
  public void createHero() {
    List<GameObject> list = new List<GameObject>();
    string[] anims = (string[])quavoza.mvs.getYXVar(243, true);
    int[][] anims2 = (int[][])quavoza.mvs.getYXVar(269, true);
    string str = "gaodianwar/Sprite/data/prefab/";
    for (int i = 0; i < 5; i++) {
      string text = anims[i];
      // A range pair picks a random variant, and the name table is indexed from 1, hence index -
      // 1.
      if (anims2[i] != null) {
        int[] range = anims2[i];
        int index = range[0] + quavoza.MathC.getrandom(range[1] - range[0], true);
        text = anims[index - 1];
      }
      GameObject gameObject = quavoza.yxpublic.Resources_LoadGameObject(str + text + ".prefab", false, false, null, 0);
      quavoza.MathC.setLayer(gameObject, quavoza.MathC.getNameToLayer("Master"), true);
      list.Add(gameObject);
    }
    if (list != null) {
      for (int j = 0; j < list.Count; j++) {
        GameObject role = list[j];
        if (!(role == null)) {
          GDW_Sprite gDW_Sprite = role.GetComponent<GDW_Sprite>();
          if (gDW_Sprite == null) {
            gDW_Sprite = role.AddComponent<GDW_Sprite>();
          }
          gDW_Sprite.addNumber = true;
          gDW_Sprite.changeType = (gDW_Sprite.type = j + 1);
          gDW_Sprite.level = GDW_PlayerPrefs.RolesLevel[j];
          gDW_Sprite.starLevel = GDW_PlayerPrefs.starLevel[j];
          gDW_Sprite.name = string.Concat(gDW_Sprite.type);
          gDW_Sprite.boardControl = this;
          this.heroSprites.Add(gDW_Sprite);
          Vector3 position = this.herosPosition[j];
          // z = y keeps lower sprites drawn in front.
          position.z = position.y;
          gDW_Sprite.transform.position = position;
          role.transform.parent = this.allRoleRoot;
          gDW_Sprite.initSprite();
        }
      }
    }
    // Life conditions of the mission trigger are hooked to the hero whose type matches.
    if (this.uiplay.missionControlTrigger != null) {
      YXBaseTriggerCondition[] allConditions = this.uiplay.missionControlTrigger.allConditions;
      if (allConditions != null) {
        for (int k = 0; k < allConditions.Length; k++) {
          if (allConditions[k] is YXTCondition_Life) {
            YXTCondition_Life yXTCondition_Life = allConditions[k] as YXTCondition_Life;
            for (int l = 0; l < this.heroSprites.Count; l++) {
              if ((int)yXTCondition_Life.RoleType == this.heroSprites[l].type) {
                this.heroSprites[l].YXOnLifeLose = new System.Action<GDW_Sprite>(yXTCondition_Life.YXOnLifeLose);
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Spawns one wave. It resolves each slot to a prefab, boss flag, level and boxes, then
  /// instantiates the slots from last to first, optionally waiting between spawns.
  /// </summary>
  public IEnumerator createEnemy(float offX = 0f, float waitTime = 0f, float delayTime = 0f) {
    if (delayTime != 0f) {
      yield return new WaitForSeconds(delayTime);
    }
    int t1 = this.curFightIndex;
    if (GDW_PlayerPrefs.gameType == 2) {
      t1 = quavoza.MathC.getrandom(this.allEnemyTypes.Length, true);
    }
    int[][] rolechangeAllType = (int[][])quavoza.mvs.getYXVar(269, true);
    string[] allEnemysName = (string[])quavoza.mvs.getYXVar(243, true);
    int[] RoleTypes = (int[])quavoza.mvs.getYXVar(230, true);
    bool[] isBoss1 = (bool[])quavoza.mvs.getYXVar(249, true);
    List<string> enemys = new List<string>();
    List<int> enemysType = new List<int>();
    List<bool> enemysBoss = new List<bool>();
    List<int> enemyBox = new List<int>();
    List<string> enemyChangeName = new List<string>();
    List<int> enemyChangeIndex = new List<int>();
    List<int> enemysLevel = new List<int>();
    bool havaGodBox = false;
    {
      int i = 0;
      // Each slot's type is looked up in the role table, and its index j chooses name, boss flag
      // and optional variant range. A type missing from the table adds placeholders so every list
      // stays aligned with the slots.
      while (i < this.allEnemyTypes[t1].Length) {
        bool find = false;
        int j = 0;
        while (j < RoleTypes.Length) {
          if (RoleTypes[j] == this.allEnemyTypes[t1][i]) {
            enemysType.Add(RoleTypes[j]);
            enemyBox.Add(this.goldBoxs[t1][i]);
            enemysLevel.Add(this.allEnemyLevel[t1][i]);
            if (j < rolechangeAllType.Length && rolechangeAllType[j] != null) {
              int[] temp = rolechangeAllType[j];
              int tt = temp[0] + quavoza.MathC.getrandom(temp[1] - temp[0], true);
              enemyChangeIndex.Add(tt);
              enemyChangeName.Add(allEnemysName[tt - 1]);
              enemysBoss.Add(isBoss1[tt - 1]);
              enemys.Add(allEnemysName[tt - 1]);
            } else {
              enemys.Add(allEnemysName[j]);
              enemysBoss.Add(isBoss1[j]);
              enemyChangeName.Add(null);
              enemyChangeIndex.Add(0);
            }
            find = true;
            break;
          }
          j++;
        }
        if (!find) {
          enemys.Add(null);
          enemysType.Add(0);
          enemysBoss.Add(false);
          enemyBox.Add(0);
          enemyChangeName.Add(null);
          enemysLevel.Add(1);
          enemyChangeIndex.Add(0);
        }
        i++;
      }
    }
    string rolePath = "gaodianwar/Sprite/data/prefab/";
    for (int i = enemys.Count - 1; i > -1; i--) {
      string objName = enemys[i];
      if (objName != null) {
        string name = enemyChangeName[i];
        if (name == null) {
          name = enemys[i];
        }
        GameObject gos = quavoza.yxpublic.Resources_LoadGameObject(rolePath + name + ".prefab", false, false, null, 0);
        quavoza.MathC.setLayer(gos, quavoza.MathC.getNameToLayer("Master"), true);
        GDW_Sprite gdws = gos.GetComponent<GDW_Sprite>();
        if (gdws == null) {
          gdws = gos.AddComponent<GDW_Sprite>();
        }
        gdws.addNumber = true;
        // In gameType 2 only the first enemy spawned carries a box, with one box.
        if (GDW_PlayerPrefs.gameType == 2) {
          if (!havaGodBox) {
            gdws.haveGoldBox = 1;
            havaGodBox = true;
          }
        } else {
          gdws.haveGoldBox = enemyBox[i];
        }
        gdws.changeType = (gdws.type = enemysType[i]);
        if (enemyChangeIndex[i] != 0) {
          gdws.changeType = enemyChangeIndex[i];
        }
        gdws.level = enemysLevel[i];
        // Level override: gameType 2 uses wave^1.2 + 1, truncated, so wave 10 gives 16. gameType 1
        // uses (curEndless + 1) * 10.
        if (GDW_PlayerPrefs.gameType == 2) {
          gdws.level = (int)(Mathf.Pow((float)(int)GDW_PlayerPrefs.LiveModeCurWave, 1.2f) + 1f);
        } else if (GDW_PlayerPrefs.gameType == 1) {
          gdws.level = ((int)GDW_PlayerPrefs.curEndless + 1) * 10;
        }
        gdws.starLevel = 1;
        gdws.isBoss = enemysBoss[i];
        gdws.objName = objName;
        gdws.name = string.Concat(gdws.type);
        gdws.boardControl = this;
        gdws.restoreLife();
        this.enemySprites.Add(gdws);
        Vector3 pos = this.enemyPosition[i];
        pos.z = pos.y;
        // targetPos is the slot marker, and the spawn point is shifted by offX so the enemy can
        // move in to it.
        gdws.targetPos = pos;
        pos.x += offX;
        gdws.transform.position = pos;
        gdws.transform.parent = this.allRoleRoot;
        gdws.initSprite();
        if (waitTime != 0f) {
          yield return new WaitForSeconds(waitTime);
        }
      }
    }
    yield return 0;
  }

  public void setClipCameraPos() {
    this.sceneCamera = GameObject.Find("initGame/SceneCamera2D").GetComponent<Camera>();
    this.createRoleCamera(this.sceneCamera);
  }

  /// <summary>
  /// Spawn point for column j is LeftTopAlignPos moved up one cell and right j cells.
  /// </summary>
  public void createChessBirthPos() {
    this.chessBirth = new GameObject[this.chessManArray[0].Length];
    this.canCreateChess = new bool[this.chessManArray[0].Length];
    this.firstBirthChess = new GameObject[this.chessManArray[0].Length];
    for (int i = 0; i < this.canCreateChess.Length; i++) {
      this.canCreateChess[i] = true;
    }
    for (int j = 0; j < this.chessBirth.Length; j++) {
      this.chessBirth[j] = new GameObject();
      this.chessBirth[j].transform.parent = this.LeftTopAlignPos.transform.parent.FindChild("chessbirth");
      this.chessBirth[j].transform.localScale = Vector3.one;
      Vector3 b = new Vector3(this.LeftTopAlignPos.size.x, 0f, 0f);
      Vector3 position = this.LeftTopAlignPos.transform.position + new Vector3(0f, this.LeftTopAlignPos.size.y, 0f);
      this.chessBirth[j].transform.position = position + b * (float)j;
      this.chessBirth[j].transform.name = "align_" + j;
    }
  }

  /// <summary>
  /// Spawns into every open column that has no piece pending, so each column has at most one piece
  /// falling from the top.
  /// </summary>
  public void createChessMan() {
    if (this.chessManArray == null) {
      return;
    }
    for (int i = 0; i < this.firstBirthChess.Length; i++) {
      if (this.firstBirthChess[i] == null && this.canCreateChess[i]) {
        this.firstBirthChess[i] = this.createChessOnLineTop(i);
      }
    }
  }

  /// <summary>
  /// Invisible floor collider that stops falling pieces. It is centred horizontally between the two
  /// markers and one cell below the last row, since row r's centre is at LeftTop.y - r * size.y.
  /// Its width is (span - cell) * 2, so a span of 6 with 1-unit cells gives 10.
  /// </summary>
  public void createBalk() {
    GameObject gameObject = (GameObject)quavoza.yxpublic.Instantiate(this.LeftTopAlignPos.transform.gameObject);
    gameObject.name = "downbalk";
    gameObject.transform.parent = this.LeftTopAlignPos.transform.parent.FindChild("balks");
    gameObject.transform.localScale = Vector3.one;
    SpriteRenderer component = gameObject.GetComponent<SpriteRenderer>();
    BoxCollider2D boxCollider2D = gameObject.AddComponent<BoxCollider2D>();
    Vector3 position = gameObject.transform.position;
    position = (this.RightBottomPos.transform.position + this.LeftTopAlignPos.transform.position) / 2f;
    position.y = this.LeftTopAlignPos.transform.position.y - this.LeftTopAlignPos.size.y * this.chessManArray.Length;
    gameObject.transform.position = position;
    Vector3 v = boxCollider2D.size;
    v.x = (((this.RightBottomPos.transform.position - this.LeftTopAlignPos.transform.position).x - this.LeftTopAlignPos.size.x) * 2f);
    boxCollider2D.size = v;
    Vector2 offset = boxCollider2D.offset;
    offset.x = 0f;
    boxCollider2D.offset = offset;
    component.enabled = false;
  }

  /// <summary>
  /// Preloads 30 of each of the five piece prefabs and 80 clear effects.
  /// </summary>
  public void createChessToBuffer() {
    for (int i = 0; i < 5; i++) {
      string path = "gaodianwar/scene/data/prefab/chessman/chessman" + (i + 1) + ".prefab";
      LoadPrefab_YX.LoadGameObjectToArray(path, 30);
    }
    LoadPrefab_YX.LoadGameObjectToArray("gaodianwar/Effect/chessEffect1.prefab", 80);
  }

  /// <summary>
  /// Compensates for the screen ratio by squashing the sprite holder on y by the ratio folded to at
  /// most 1, so a ratio of 2 becomes 0.5.
  /// </summary>
  public GameObject getChessManTypeObject(int type) {
    string path = "gaodianwar/scene/data/prefab/chessman/chessman" + type + ".prefab";
    GameObject gameObject = LoadPrefab_YX.LoadGameObject(path, true, 5);
    Transform transform = gameObject.transform.FindChild("sp/sp");
    Vector3 localScale = transform.parent.localScale;
    float wHScale = YXInitGame.getInstance().getWHScale();
    if (wHScale > 1f) {
      wHScale = 1f / wHScale;
    }
    localScale.y *= wHScale;
    transform.parent.localScale = localScale;
    YXUnity2dSpriteControl yXUnity2dSpriteControl = transform.gameObject.AddComponent<YXUnity2dSpriteControl>();
    return gameObject;
  }

  /// <summary>
  /// Type order: the preset layout first, otherwise the column's last type with a Mission_Density
  /// percent chance, otherwise random.
  /// </summary>
  public GameObject createChessOnLineTop(int line) {
    int chessType = quavoza.MathC.getrandom(5, true) + 1;
    if (this.firstChess.Count > 0 && this.firstChess[line].Count > 0) {
      chessType = this.firstChess[line][this.firstChess[line].Count - 1];
      this.firstChess[line].RemoveAt(this.firstChess[line].Count - 1);
    } else if (this.topType != null && quavoza.MathC.getrandom(100, true) <= this.Mission_Density) {
      int lastType = this.topType[line];
      if (lastType != 0) {
        chessType = lastType;
      }
    }
    GameObject gameObject = null;
    // Pool lookup: an inactive piece of the same type, otherwise any inactive piece given the new
    // type, otherwise a new piece added to the pool.
    for (int i = 0; i < this.chessBufferPool.Count; i++) {
      GameObject pooled = this.chessBufferPool[i];
      if (pooled != null) {
        if (!pooled.activeInHierarchy) {
          YXChessState component = pooled.GetComponent<YXChessState>();
          if (component.type == chessType) {
            component.init();
            gameObject = pooled;
            pooled.SetActive(true);
            break;
          }
        }
      }
    }
    if (gameObject == null) {
      for (int j = 0; j < this.chessBufferPool.Count; j++) {
        GameObject pooledAny = this.chessBufferPool[j];
        if (pooledAny != null) {
          if (!pooledAny.activeInHierarchy) {
            YXChessState pooledState = pooledAny.GetComponent<YXChessState>();
            pooledState.setTypeTo(chessType);
            pooledState.init();
            gameObject = pooledAny;
            pooledAny.SetActive(true);
            break;
          }
        }
      }
    }
    if (gameObject == null) {
      gameObject = this.getChessManTypeObject(chessType);
      this.chessBufferPool.Add(gameObject);
    }
    gameObject.transform.parent = this.LeftTopAlignPos.transform.parent.FindChild("chessArray");
    gameObject.transform.position = this.chessBirth[line].transform.position;
    gameObject.transform.localScale = Vector3.one;
    if (gameObject.GetComponent<BoxCollider2D>() == null) {
      BoxCollider2D boxCollider2D = gameObject.AddComponent<BoxCollider2D>();
      Vector2 size = boxCollider2D.size;
      // Collider width is cut to 90 % of its default.
      size.x *= 0.9f;
      boxCollider2D.size = size;
    }
    if (gameObject.GetComponent<Rigidbody2D>() == null) {
      Rigidbody2D rigidbody2D = gameObject.AddComponent<Rigidbody2D>();
      rigidbody2D.fixedAngle = true;
      rigidbody2D.gravityScale = 1f;
    }
    YXChessState yXChessState = gameObject.GetComponent<YXChessState>();
    if (yXChessState == null) {
      yXChessState = gameObject.AddComponent<YXChessState>();
    }
    yXChessState.ybc = this;
    yXChessState.line = line;
    yXChessState.type = (yXChessState.oldType = chessType);
    gameObject.GetComponent<SpriteRenderer>().enabled = false;
    // Recording the spawned type lets the next density roll repeat it.
    if (this.topType != null) {
      this.topType[line] = chessType;
    }
    return gameObject;
  }

  /// <summary>
  /// Registers a piece at its row and line, ignoring positions outside the grid. Once the spawned
  /// piece registers, its column may spawn again.
  /// </summary>
  public void addGameObjectToChessManArray(YXChessState ycs) {
    if (ycs.row >= 0) {
      if (ycs.row < this.chessManArray.Length) {
        if (ycs.line >= 0) {
          if (ycs.line < this.chessManArray[0].Length) {
            this.chessManArray[ycs.row][ycs.line] = ycs.gameObject;
            // Stored as type + 1 so 0 stays free for empty cells, e.g. type 3 is stored as 4.
            this.chessManTypeArray[ycs.row][ycs.line] = ycs.type + 1;
            if (this.firstBirthChess[ycs.line] == ycs.gameObject) {
              this.firstBirthChess[ycs.line] = null;
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// type 1 counts the piece for this action, frees its cell and sends it flying. type 0 only plays
  /// action 2 as a preview.
  /// </summary>
  public void destroyChessMan(int row, int line, int type) {
    if (this.chessManArray[row][line] != null) {
      GameObject gameObject = this.chessManArray[row][line];
      if (type == 1) {
        if (this.chessManArray[row][line] != null) {
          YXChessState component = gameObject.GetComponent<YXChessState>();
          int typeIndex = component.type - 1;
          this.curOneTimesKillStarCount[typeIndex]++;
        }
        this.chessManArray[row][line] = null;
        this.moveDeadChess(gameObject);
      } else if (type == 0) {
        YXChessState chessState = gameObject.GetComponent<YXChessState>();
        chessState.y2sc.setActionTo(2, 2);
      }
    }
  }

  /// <summary>
  /// Moves a cleared piece to the dice layer and pauses it. It attaches an effect aligned across
  /// the two cameras, then tweens the piece to its type's target at half scale.
  /// </summary>
  public void moveDeadChess(GameObject chessObject) {
    quavoza.MathC.setLayer(chessObject, quavoza.MathC.getNameToLayer("dice"), true);
    YXChessState component = chessObject.GetComponent<YXChessState>();
    component.pause();
    GameObject gameObject = component.chessEffect;
    if (gameObject == null) {
      gameObject = LoadPrefab_YX.LoadGameObject("gaodianwar/Effect/chessEffect1.prefab", true, 5);
    } else {
      gameObject.SetActive(true);
    }
    gameObject.transform.position = chessObject.transform.position;
    YXEffectSetPos yXEffectSetPos = gameObject.AddComponent<YXEffectSetPos>();
    yXEffectSetPos.alignObject = chessObject.transform;
    yXEffectSetPos.alignCamera = this.sceneCamera;
    yXEffectSetPos.camera = this.chessEffectCamera;
    // One immediate update so the effect starts at the right place on its first frame.
    yXEffectSetPos.Update();
    component.chessEffect = gameObject;
    YXITweenLerp yXITweenLerp = chessObject.GetComponent<YXITweenLerp>();
    if (yXITweenLerp == null) {
      yXITweenLerp = chessObject.AddComponent<YXITweenLerp>();
    }
    yXITweenLerp.targetObject = chessObject;
    int targetIndex = (component.type <= this.chessDeadMoveToPosition.Length) ? component.type : 0;
    yXITweenLerp.position = this.chessDeadMoveToPosition[targetIndex - 1];
    yXITweenLerp.moveType = YXITweenLerp.MoveType.MoveTo;
    yXITweenLerp.scale = new Vector3(0.5f, 0.5f, 0.5f);
    yXITweenLerp.scaleType = YXITweenLerp.ScaleType.ScaleTo;
    yXITweenLerp.easeScaleType = quavoza.iTween.EaseType.linear;
    // Duration grows with distance plus up to 0.29 s of randomness, so 8 units takes 0.8 to 1.09
    // s.
    float distance = Vector3.Distance(yXITweenLerp.position, component.transform.position);
    yXITweenLerp.delayTime = 0f;
    yXITweenLerp.allTime = distance / 10f + quavoza.MathC.getrandom(30, true) / 100f;
    yXITweenLerp.easeMoveType = quavoza.iTween.EaseType.easeInOutQuart;
    // Physics is removed so gravity and collisions no longer act on the piece while the tween
    // moves it.
    Rigidbody2D body = chessObject.GetComponent<Rigidbody2D>();
    UnityEngine.Object.DestroyImmediate(body);
    BoxCollider2D boxCollider = chessObject.GetComponent<BoxCollider2D>();
    UnityEngine.Object.DestroyImmediate(boxCollider);
    yXITweenLerp.start = true;
    // Plays the click sound halfway through the flight.
    this.StartCoroutine(this.playEffectSound(chessObject, yXITweenLerp.allTime / 2f));
    Transform transform = chessObject.transform.FindChild("sp/sp");
    SpriteRenderer spriteRenderer = transform.GetComponent<SpriteRenderer>();
    // High sorting order draws the flying piece above the others.
    spriteRenderer.sortingOrder = 1000;
  }

  private IEnumerator playEffectSound(GameObject gos, float time1) {
    yield return new WaitForSeconds(time1);
    YXSoundControl yxs = gos.GetComponent<YXSoundControl>();
    if (yxs == null) {
      yxs = gos.AddComponent<YXSoundControl>();
    }
    yxs.soundClipIndex = YXSoundResources.SoundClips.click;
    yxs.startPlay = true;
    yield break;
  }

  /// <summary>
  /// Offset subtracted from chessManTypeArray to mark a cell as visited. Type 3, stored as 4,
  /// becomes -99995, which fails both the &gt;= 0 test and type matches until it is added back.
  /// </summary>
  private int areaOff = 99999;

  /// <summary>
  /// Collects the connected same-type group containing the cell into curArray.
  /// </summary>
  public void findMap(int row, int line) {
    this.curArray.Clear();
    this.find(row, line);
  }

  public void setRowAndLine(int row, int line) {
  }

  public bool canFind(int findRow, int findLine) {
    return this.chessManTypeArray[findRow][findLine] >= 0;
  }

  /// <summary>
  /// Adds the start cell, marks it, and grows the group from it. Every collected cell is then
  /// restored, so chessManTypeArray is unchanged afterwards.
  /// </summary>
  public void find(int findRow, int findLine) {
    int curType = -1;
    if (findRow >= this.chessManTypeArray.Length || findLine >= this.chessManTypeArray[findRow].Length) {
      return;
    }
    curType = this.chessManTypeArray[findRow][findLine];
    if (!this.canFind(findRow, findLine)) {
      return;
    }
    this.curArray.Add(new int[]{
      findRow,
      findLine
    });
    this.setRowAndLine(findRow, findLine);
    this.chessManTypeArray[findRow][findLine] -= this.areaOff;
    this.find(findRow, findLine, curType);
    for (int i = 0; i < this.curArray.Count; i++) {
      int[] cell = this.curArray[i];
      this.chessManTypeArray[cell[0]][cell[1]] += this.areaOff;
    }
  }

  /// <summary>
  /// Checks 8 neighbours: indices 0-3 are left, right, up and down, and 4-7 are up-left, up-right,
  /// down-left and down-right. A diagonal counts only if the orthogonal neighbour at i % 2 or i / 2
  /// matched; i = 5 needs right (1) or up (2). This keeps groups orthogonally connected.
  /// </summary>
  private bool find(int findRow, int findLine, int curType) {
    if (findRow >= this.chessManTypeArray.Length || findLine >= this.chessManTypeArray[findRow].Length) {
      return false;
    }
    int rowCount = this.chessManTypeArray.Length;
    int lineCount = this.chessManTypeArray[findRow].Length;
    int[] found = new int[]{
      -1,
      -1,
      -1,
      -1,
      -1,
      -1,
      -1,
      -1
    };
    int[] rows = new int[]{
      findRow,
      findRow,
      findRow - 1,
      findRow + 1,
      findRow - 1,
      findRow - 1,
      findRow + 1,
      findRow + 1
    };
    int[] lines = new int[]{
      findLine - 1,
      findLine + 1,
      findLine,
      findLine,
      findLine - 1,
      findLine + 1,
      findLine - 1,
      findLine + 1
    };
    for (int i = 0; i < found.Length; i++) {
      int r = rows[i];
      int c = lines[i];
      if (r >= 0 && r < rowCount && c < lineCount && c >= 0) {
        found[i] = this.chessManTypeArray[r][c];
        if (found[i] == curType) {
          if (i < 4 || found[i % 2] != -1 || found[i / 2] != -1) {
            this.curArray.Add(new int[]{
              r,
              c
            });
            this.setRowAndLine(r, c);
            this.chessManTypeArray[r][c] -= this.areaOff;
          } else {
            found[i] = -1;
          }
        } else {
          found[i] = -1;
        }
      }
    }
    // Recurses from each newly matched neighbour, and marked cells stop repeats.
    for (int j = 0; j < found.Length; j++) {
      if (found[j] != -1) {
        this.find(rows[j], lines[j], curType);
      }
    }
    return true;
  }

  /// <summary>
  /// Destroys every enemy object and empties the list before the next wave is spawned.
  /// </summary>
  public void cleanEnemy() {
    for (int i = 0; i < this.enemySprites.Count; i++) {
      quavoza.yxpublic.Destroy(this.enemySprites[i].gameObject, false, 0f);
    }
    this.enemySprites.Clear();
  }

  /// <summary>
  /// Prepares the walk to the next wave and hands its end to moveEnd. With createEnemyType 1 the
  /// wave spawns during the walk at the map's offset and is parented to the moving layer so it
  /// scrolls in.
  /// </summary>
  public IEnumerator setRoleWalk() {
    YXMoveFightMap ymm = this.uiplay.fightScene.GetComponent<YXMoveFightMap>();
    if (this.createEnemyType == 1) {
      if (this.fightCout == -1 || this.curFightIndex < this.fightCout) {
        yield return this.StartCoroutine(this.createEnemy(ymm.getOffX(), 0.1f, 1f));
        Transform tf1 = ymm.getMoveEndLayerTransform2();
        int next;
        for (int i = 0; i < this.enemySprites.Count; i = next) {
          this.enemySprites[i].transform.parent = tf1;
          next = i + 1;
        }
      } else {
        this.createEnemyType = 0;
      }
    }
    // state 1 stops board input and the LateUpdate work until moveEnd.
    this.state = 1;
    ymm.moveTime = 9999f;
    ymm.baseSpeed = 0.001f;
    ymm.moveEnd = new System.Action<YXMoveFightMap>(this.moveEnd);
    for (int i = 0; i < this.heroSprites.Count; i++) {
      if (!this.heroSprites[i].isDead()) {
        this.heroSprites[i].setState(GDW_Sprite.SpriteState.walk, 2);
      }
    }
    yield break;
  }

  /// <summary>
  /// Ends the walk. With createEnemyType 0 the enemies spawn 7 units off and tween in. With 1 they
  /// are snapped to their marks and the board reopens.
  /// </summary>
  public void moveEnd(YXMoveFightMap yfm) {
    for (int i = 0; i < this.heroSprites.Count; i++) {
      this.heroSprites[i].setState(GDW_Sprite.SpriteState.stand, 0);
    }
    switch (this.createEnemyType) {
    case 0:
      this.state = 2;
      this.StartCoroutine(this.createEnemy(7f, 0f, 0f));
      this.Invoke("YXInvoke_startMoveEnemy", 0.5f);
      break;
    case 1:
      this.state = 0;
      for (int j = 0; j < this.enemySprites.Count; j++) {
        this.enemySprites[j].transform.parent = this.allRoleRoot;
        this.enemySprites[j].transform.position = this.enemySprites[j].targetPos;
      }
      this.uiplay.setSkillButtonEnabled(!this.changeToGray());
      break;
    }
  }

  /// <summary>
  /// Tweens every enemy to its mark over 4 s with easeInBack while it walks.
  /// </summary>
  [System.Reflection.ObfuscationAttribute(Exclude = true)]
  public void YXInvoke_startMoveEnemy() {
    for (int i = 0; i < this.enemySprites.Count; i++) {
      this.enemySprites[i].setState(GDW_Sprite.SpriteState.walk, 0);
      YXITweenLerp yXITweenLerp = this.enemySprites[i].gameObject.GetComponent<YXITweenLerp>();
      if (yXITweenLerp == null) {
        yXITweenLerp = this.enemySprites[i].gameObject.AddComponent<YXITweenLerp>();
      }
      yXITweenLerp.targetObject = this.enemySprites[i].gameObject;
      yXITweenLerp.callBackGameObject = this.enemySprites[i].gameObject;
      yXITweenLerp.position = this.enemySprites[i].targetPos;
      yXITweenLerp.allTime = 4f;
      yXITweenLerp.moveType = YXITweenLerp.MoveType.MoveTo;
      yXITweenLerp.easeMoveType = quavoza.iTween.EaseType.easeInBack;
      yXITweenLerp.start = true;
    }
    // Only the first enemy's arrival callback is set, and its arrival ends the entry for all
    // enemies.
    this.enemySprites[0].moveEnd = new System.Action<GDW_Sprite>(this.enemyMoveEnd);
  }

  /// <summary>
  /// Reopens the board, removes the entry tweens and stands every enemy.
  /// </summary>
  public void enemyMoveEnd(GDW_Sprite gdw) {
    this.state = 0;
    for (int i = 0; i < this.enemySprites.Count; i++) {
      YXITweenLerp component = this.enemySprites[i].gameObject.GetComponent<YXITweenLerp>();
      if (component != null) {
        quavoza.yxpublic.Destroy(component, false, 0f);
      }
      this.enemySprites[i].setState(GDW_Sprite.SpriteState.stand, 0);
    }
    this.uiplay.setSkillButtonEnabled(!this.changeToGray());
  }
}
