/*
 * Fits a 2D GUI object to a camera: it resets z, sets the layer and a screen-derived scale, and
 * can save its position as GUI coordinates and restore it. Update runs every frame, in the editor
 * too, and does each setup step once, guarded by the initData, initSize and initSizeWidthCamera
 * flags. The static activeAll switch turns all of it off. The camera-dependent step is delegated
 * to the static YXUnity2dSize_initSizeWidthCamera1 callback, which receives the parent transform
 * and this component. initSizeAndPos performs the layer, scale, position and rotation setup for a
 * given camera.
 */
using UnityEngine;
using System;
using quavoza;

[ExecuteInEditMode]
public class YXUnity2dSize : MonoBehaviour
{
	public static bool activeAll = true;

	public bool initData = false;
	public bool initSize = false;
	public bool initSizeWidthCamera = false;
	public Camera camera = null;

	public Vector2 scaleSzie = Vector2.one;
	public Vector3 firstPos = Vector3.zero;
	public Vector3 firstRotion = Vector3.zero;
	public string LayerName = "YX2DGUI";
	[HideInInspector]
	public Vector3 centerRotion = Vector3.zero;
	public static Action<Transform,YXUnity2dSize> YXUnity2dSize_initSizeWidthCamera1;

	private void Awake()
	{
		// Setting the flag here makes the camera callback run on the first Update after each load.
		initSizeWidthCamera= true;
	}
	// Use this for initialization
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
		if (!activeAll)
				return;
		if (!enabled)
				return;
		if (!initData)
			initData1();
		if (!initSize)
			initSize1();
		if (initSizeWidthCamera)
		{
			initSizeWidthCamera1();
			initSizeWidthCamera = false;
		}
	}

	public void initSizeWidthCamera1()
	{
		if (!activeAll)
				return;
		if (YXUnity2dSize_initSizeWidthCamera1 != null)
		{
			Transform parent = gameObject.transform.parent;
			YXUnity2dSize_initSizeWidthCamera1(parent,this);
		}
	}

	public void saveToFirstPos()
	{
		if (!activeAll)
			return;
		Vector3 poss = transform.position;
		// The camera is searched for under the parent, so the object must have a parent with a
		// camera among its children.
		Camera c = transform.parent.GetComponentInChildren<Camera>();
		firstPos = YXMeshArray.WorldToGUIPoint(c, poss);
		firstPos.z = 0;
		firstRotion = transform.rotation.eulerAngles;
	}

	public void loadFromFirstPos()
	{
		if (!activeAll)
			return;
		Camera c = transform.parent.GetComponentInChildren<Camera>();
		Vector3 gp = YXMeshArray.GUIToWorldPoint(c,firstPos);
		gp.z = 0;
		transform.position = gp;
		transform.rotation = Quaternion.Euler (firstRotion);

	}

	
	public void initData1()
	{
		if (!activeAll)
				return;
		Vector3 poss = transform.position;
		poss.z = -9;
		transform.position = poss;
		initData = true;
		Debuger.Log("initData:z坐标复位");
	}

	public void initSize1()
	{
		if (!activeAll)
				return;
		MathC.setLayer(gameObject,MathC.getNameToLayer(LayerName),true);
		
		transform.localScale = YXMeshArray.TransformSizeFromScreenToWorld (camera, new Vector2 (1, 1));
		initSize = true;
		Debuger.Log("initSize:图层和大小复位");
	}


	public void initSizeAndPos(Camera ca,bool initSizeWidthCamera1 = false)
	{
		if (!activeAll)
				return;
		MathC.setLayer (gameObject, MathC.getNameToLayer (LayerName),true);
		Vector3 scaleSize = YXMeshArray.TransformSizeFromScreenToWorldWidthCameraSize (ca, new Vector2 (1, 1));
		initSize = true;
		scaleSize.x *= scaleSzie.x;
		scaleSize.y *= scaleSzie.y;
		// A z scale of 0 flattens the object onto its plane.
		scaleSize.z = 0;
		transform.localScale = scaleSize;
		initSizeWidthCamera= initSizeWidthCamera1;
		
		Vector3 poss = transform.position;
		poss.x = firstPos.x;
		poss.y = firstPos.y;
		poss.z = 0;

		// firstPos y is counted from the top of the screen, so it is flipped against pixelHeight.
		// For example, y 100 on a 720-pixel-high camera becomes screen y 620.
		poss.y = ca.pixelHeight - poss.y;
		Vector3 poss2 = ca.ScreenToWorldPoint (poss);
		transform.position = poss2;
		
		transform.rotation = Quaternion.Euler (firstRotion);
	
		// A child named yxCenterRotion acts as a pivot. The two swap places in the hierarchy, the
		// pivot is rotated to centerRotion so this object turns around it, and then they swap
		// back.
		Transform centerr = transform.FindChild ("yxCenterRotion");
		if (centerr != null) {
			centerr.parent = transform.parent;
			transform.parent = centerr;
			transform.localScale = Vector3.one;
			centerr.rotation = Quaternion.Euler (centerRotion);
			transform.parent = centerr.parent;
			centerr.parent = transform;
			centerr.localScale = Vector3.one;
		}

		Debuger.Log("initSize2:图层大小和位置复位");
	}
}
