/*
 * Drags a sprite-backed plane with the pointer and fires bullets from a point offset by the
 * sprite's height. addMovePlane attaches the component to a BrewGameSprite's object, sets bs and
 * calls init. init measures the sprite and creates a shootPos child. Update follows pointerState,
 * moving the plane by the smoothed change in pointer position, and spawns a bullet at most every
 * 0.2 seconds. OnGUI paints the sprite while the canvas runs.
 */
using UnityEngine;
using quavoza;


public class movePlane : MonoBehaviour {

	private bool firstMove;
	Vector3 startPos = Vector3.zero;
	Vector3 endPos = Vector3.zero;

	Vector3 minPos = Vector3.zero;
	Vector3 maxPos = Vector3.zero;
	public BrewGameSprite bs;
	public float moveSpeed = 20f;
	public bool fire = true;
	public bool showActionBox;
	void init(){
		if (bs != null) {
			float[] rect = new float[4];
			bs.getActionCollides (rect, 0, 0, true);
			float x=rect[2]/2f;
			float y=rect[3];
			// The bounds lie half the sprite's width in from each side, running vertically from
			// the sprite's height down to the full screen height.
			minPos = YXMeshArray.GUIToWorldPoint (YXCanvas.canvas.camera2d, new Vector3 (x, y), true);
			maxPos = YXMeshArray.GUIToWorldPoint (YXCanvas.canvas.camera2d, new Vector3 ( yxpublic.pwidth (false)-x, yxpublic.pheight (false)), true);

			Vector3 shootPosP=YXMeshArray.WorldToGUIPoint (YXCanvas.canvas.camera2d, transform.position, true);

			// Each init call creates a new shootPos, so calling addMovePlane again adds another
			// child.
			shootPos=new GameObject();
			shootPos.name="shootPos";
			Vector3 shootPosGui=new Vector3(shootPosP[0], shootPosP[1]-y,0);
			shootPos.transform.position=YXMeshArray.GUIToWorldPoint (YXCanvas.canvas.camera2d,shootPosGui, true);
			shootPos.transform.parent = transform;
		}
	}
	// Use this for initialization
	void Start () {
	
	}

	public GameObject shootPos;

	public Vector2 shootDirection;

	Vector3 getShootDirection(){
		Vector3 planePos=YXMeshArray.WorldToGUIPoint (YXCanvas.canvas.camera2d, transform.position, true);
		Vector3 shootP=YXMeshArray.WorldToGUIPoint (YXCanvas.canvas.camera2d, shootPos.transform.position, true);
		shootDirection = (shootP-planePos).normalized;
		return shootDirection;
	}

	private float createBulletTime;
	void createBullets(){
		if (!fire) {
			return;
		}
		if (Time.time - createBulletTime > 0.2f) {
			createBulletTime = Time.time;
			// Needs shootPos, which init creates only when bs is set. The force is 200 times the
			// unit world direction from the plane to shootPos.
			GameObject bullet=(GameObject)GameObject.Instantiate((UnityEngine.Object)yxpublic.Resources_Load ("prefab/sprite/bullet",yxpublic.hzprefab));
			bullet.transform.position=shootPos.transform.position;
			bullet.transform.rotation = transform.rotation;
			shootDirection = (shootPos.transform.position-transform.position).normalized;
			bullet.GetComponent<Rigidbody2D>().AddForce(shootDirection * 200);
		}
	}

	// Update is called once per frame
	void Update () {
		YXCanvas canvas = YXCanvas.canvas;
		switch (YXCanvas.canvas.pointerState) {
		case -1:
			break;
		case 1:
		case 3:

			if (!firstMove) {
				return;
			}
			endPos = YXMeshArray.GUIToWorldPoint (YXCanvas.canvas.camera2d, new Vector3 (canvas.dragX, canvas.dragY, 0), true);

			// State 0 resets the tracked point to the press position. States 1 and 3 then move the
			// tracked point toward the drag point and shift the plane by the same amount, so the
			// plane follows the drag's motion. With moveSpeed 20 and a 0.016 s frame, t is 0.32,
			// which covers 32% of the remaining gap. Lerp clamps t at 1, so frames of 0.05 s or
			// longer close the gap fully.
			Vector3 lerpPos = Vector3.Lerp (startPos, endPos, moveSpeed * Time.deltaTime);

			Vector3 newpos = lerpPos - startPos;
			startPos = lerpPos;

			Vector3 curPos = transform.position;
			curPos += newpos;

			transform.position = curPos;
			if (bs != null) {
				bs.setpos (YXMeshArray.WorldToGUIPoint (YXCanvas.canvas.camera2d, curPos, true));
			}
			break;
		case 0:

			firstMove = true;
			endPos = startPos = YXMeshArray.GUIToWorldPoint (YXCanvas.canvas.camera2d, new Vector3 (canvas.px, canvas.py, 0), true);
			break;
		case 2:
			break;
		}
		createBullets ();
	}
	void OnGUI(){
		if (YXCanvas.isRun ()) {
			run (YXGraphics.g);

		}
	}
	void run(YXGraphics g){
		if (bs != null) {

			// paint bs on 0,0
			bs.paint (g, new Vector3(0,0,0), false, 0, false, true);

			bs.run (true, false);

			// show the bs action collides
			if (showActionBox) {
				float[] rect = new float[4];
				bs.getActionCollides (rect, -1, -1, true);
				g.setColor (0xff0000, 255);
				g.drawRect (rect [0], rect [1], rect [2], rect [3], 0,true,true);
			}
		}
	}
		
	public static void addMovePlane(BrewGameSprite testbs){
		movePlane mp = testbs.unity2dFrameGameObject.GetComponent<movePlane> ();
		if (mp == null) {
			mp = testbs.unity2dFrameGameObject.AddComponent <movePlane>();
		}
		mp.bs = testbs;
		mp.init ();
	}
}
