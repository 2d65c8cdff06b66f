/*
 * Fits an orthographic camera's size to the real screen, in edit mode as well as at run time.
 * Start places two child markers at the world points of the top-left and bottom-right corners of a
 * design resolution of pwidth by pheight. Update fits on its first run and again whenever the
 * screen size changes. It nudges orthographicSize until the real screen's top-left corner has the
 * same world x as the left marker, within 0.01. Two static helpers move a camera over a point and
 * log conversion values.
 */
using UnityEngine;
using quavoza;
using YXLayout = quavoza.YXGraphics;
[ExecuteInEditMode]
public class CameraScreenFit : MonoBehaviour {

	int oldScreenWidth;
	int oldScreenHeight;
	GameObject LEFT_TOP;
	GameObject RIGHT_BOTTOM;
	Camera ca;


	public int pwidth;
	public int pheight;
	void Start () {
		if (!enabled) {
			return;
		}
		oldScreenWidth = Screen.width;
		oldScreenHeight = Screen.height;


		ca=transform.gameObject.GetComponent<Camera>();
		if (ca == null) {
			return;
		}
		createAlignPoint (ca);
	
		setOgraphicSizeIndex = 0;
	}
	/// <summary>
	/// An existing child named "LEFT|TOP" or "RIGHT|BOTTOM" is reused before a new one is created,
	/// so repeated runs in edit mode keep one marker each. The marker is detached, moved to the
	/// world point and re-parented, and it keeps that world position under the camera.
	/// </summary>
	void createAlignPoint(Camera ca){

		// === left top
		Vector3 curPos = getWorldPos (ca,YXLayout.LEFT|YXLayout.TOP,false);
		Transform t;
		t = transform.FindChild ("LEFT|TOP");
		if (t == null) {
			LEFT_TOP =MathS.CreatBaseObject (5,curPos);
			LEFT_TOP.name = "LEFT|TOP";
		} else {
			LEFT_TOP = t.gameObject;
			LEFT_TOP.transform.parent = null;
		}
		LEFT_TOP.transform.position = curPos;
		LEFT_TOP.transform.parent = transform;

		// === right bottom
		curPos = getWorldPos (ca,YXLayout.RIGHT|YXLayout.BOTTOM,false);
		t = transform.FindChild ("RIGHT|BOTTOM");
		if (t == null) {
			RIGHT_BOTTOM =MathS.CreatBaseObject (5,curPos);
			RIGHT_BOTTOM.name = "RIGHT|BOTTOM";
		} else {
			RIGHT_BOTTOM = t.gameObject;
			RIGHT_BOTTOM.transform.parent = null;
		}
		RIGHT_BOTTOM.transform.position = curPos;
		RIGHT_BOTTOM.transform.parent = transform;
	}
	/// <summary>
	/// Bit 8 puts x at the full width and bit 1 puts it at half, using integer division, so 641
	/// gives 320; bit 8 wins if both are set, and with neither x is 0. Bits 32 and 2 do the same
	/// for y. The y value is then flipped, so with a height of 960 a value of 0 becomes 960. The
	/// returned z is always 0.
	/// </summary>
	Vector3 getWorldPos(Camera ca,int anchor,bool trueScreen=false){
		Vector3 pos = new Vector3 (0, 0, 0);
		int scW=0;
		int scH=0;
		if (!trueScreen) {
			scH = pheight;
			scW = pwidth;
		} else {
			scW = yxpublic.pwidth (trueScreen);
			scH = yxpublic.pheight (trueScreen);


		}
		if ((anchor & 8) == 8) {
			pos.x = scW;
		}else if ((anchor & 1) == 1) {
			pos.x = scW/2;
		}
		if ((anchor & 32) == 32) {
			pos.y = scH;

		}else if ((anchor & 2) == 2) {

			pos.y = scH /2;
		}

		pos.y = scH - pos.y;

		Vector3 world=ca.ScreenToWorldPoint (pos);
		world.z = pos.z;
		return world;

	}
	int setOgraphicSizeIndex;

	void Update () {
		if (!enabled) {
			return;
		}
		if (ca == null) {
			return;
		}

		// A refit restarts when the width or the height differs from the last seen size.
		if (oldScreenWidth != Screen.width || oldScreenHeight != Screen.height) {
			setOgraphicSizeIndex = 0;
			oldScreenWidth = Screen.width;
			oldScreenHeight = Screen.height;
		}
		float precision = 0.01f; //定义精度，确保while循环终止

		// Each case ends by setting the index to 10, which no case matches, so one fit runs per
		// resize.
		switch (setOgraphicSizeIndex) {
		case 0://left
			Vector3 curLeftPos = LEFT_TOP.transform.position;//world
			Vector3 compareLeftPos = getWorldPos (ca,YXLayout.LEFT|YXLayout.TOP,true);

			// The step halves each time the x difference changes sign, so 0.01 becomes 0.005 after
			// the first overshoot and 0.0025 after the second. The whole search runs inside a
			// single frame.
			float leftStep = precision;
			bool leftWasBelow = curLeftPos.x < compareLeftPos.x;
			while (Mathf.Abs (curLeftPos.x - compareLeftPos.x) > precision) {

				bool leftBelow = curLeftPos.x < compareLeftPos.x;
				if (leftBelow != leftWasBelow) {
					leftStep *= 0.5f;
				}
				leftWasBelow = leftBelow;
				if (curLeftPos.x < compareLeftPos.x) {
						ca.orthographicSize += leftStep;
				}else if (curLeftPos.x > compareLeftPos.x) {
					ca.orthographicSize -= leftStep;
				}
				compareLeftPos = getWorldPos (ca,YXLayout.LEFT|YXLayout.TOP,true);
			}
			setOgraphicSizeIndex = 10;
			break;
		case 1://right
			Vector3 curRgihtPos = RIGHT_BOTTOM.transform.position;//world
			Vector3 compareRightPos = getWorldPos (ca,YXLayout.RIGHT|YXLayout.BOTTOM,true);
			// These loops move by a fixed precision step and never shrink it.
			while (Mathf.Abs (curRgihtPos.x - compareRightPos.x) > precision) {
				if (curRgihtPos.x < compareRightPos.x) {
					ca.orthographicSize -= precision;
				}else if (curRgihtPos.x > compareRightPos.x) {
					ca.orthographicSize += precision;
				}
				compareRightPos = getWorldPos (ca,YXLayout.RIGHT|YXLayout.BOTTOM,true);
			}
			setOgraphicSizeIndex = 10;
			break;
		case 2://top
			
			Vector3 curTopPos = LEFT_TOP.transform.position;//world
			Vector3 compareTopPos = getWorldPos (ca,YXLayout.LEFT|YXLayout.TOP,true);
			while (Mathf.Abs (curTopPos.y - compareTopPos.y) > precision) {
				if (curTopPos.y < compareTopPos.y) {
					ca.orthographicSize -= precision;
				}else if (curTopPos.y > compareTopPos.y) {
					ca.orthographicSize += precision;
				}
				compareTopPos = getWorldPos (ca,YXLayout.LEFT|YXLayout.TOP,true);
			}

			setOgraphicSizeIndex = 10;
			break;
		case 3://bottom
			
			Vector3 curBottomPos = RIGHT_BOTTOM.transform.position;//world
		
			Vector3 compareBottomPos = getWorldPos (ca,YXLayout.RIGHT|YXLayout.BOTTOM,true);
			while (Mathf.Abs (curBottomPos.y - compareBottomPos.y) > precision) {
				if (curBottomPos.y < compareBottomPos.y) {
					ca.orthographicSize -= precision;
				}else if (curBottomPos.y > compareBottomPos.y) {
					ca.orthographicSize += precision;
				}
				compareBottomPos = getWorldPos (ca,YXLayout.RIGHT|YXLayout.BOTTOM,true);
			}
			setOgraphicSizeIndex = 10;
			break;
		}
	}
	/// <summary>
	/// Copies the target's x and y onto the camera but keeps the camera's own z.
	/// </summary>
	public static void setCameraToGameObject(Camera camera,Vector3 gameObjectWorldPos){
		Vector3 cameraPos=camera.gameObject.transform.position;
		float z = cameraPos.z;
		cameraPos = gameObjectWorldPos;
		cameraPos.z = z;
		camera.gameObject.transform.position = cameraPos;
	}

	/// <summary>
	/// Sets nothing on the camera. It logs guiPos after a GUI-to-world-to-GUI round trip, then logs
	/// worldPos.y times the screen height, divided by twice windowCenter.y. windowCenter.y is half
	/// the height minus guiPos.y, so it is zero when guiPos.y is at mid-height.
	/// </summary>
	public static void getOrthographicSize(Camera camera,Vector2 guiPos,Vector3 worldPos){
		Vector2 windowCenter = new Vector2 (guiPos.x, -guiPos.y);

		windowCenter.x -=yxpublic.pwidth(!yxpublic.autofitCamera)/2;
		windowCenter.y +=yxpublic.pheight(!yxpublic.autofitCamera)/2;

		Vector3 currWindowCenter=YXMeshArray.GUIToWorldPoint(camera,guiPos,true);
		Debuger.Log(currWindowCenter.ToString(), Debuger.USER.YX);
		Vector3 gui=YXMeshArray.WorldToGUIPoint(camera,currWindowCenter,true);
		Debuger.Log(gui.ToString(), Debuger.USER.YX);
		float nowunitY=(worldPos.y*yxpublic.pheight(!yxpublic.autofitCamera))/(2*windowCenter.y) ;

		Debuger.Log (nowunitY,Debuger.USER.YX);
	}
}
