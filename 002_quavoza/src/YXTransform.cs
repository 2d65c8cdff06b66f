/*
 * Keeps a GameObject's world transform and an inspector-facing screen position and scale in sync
 * in both directions. Each Update decides the direction per value. If `ScreenPosition` or
 * `ScreenScale` differ from the last values pushed, or if the canvas render mode or camera changed
 * for an object under the canvas root, the screen values are converted to world position and
 * localScale. Otherwise, any movement of the world transform is read back into the screen values.
 * Scale is corrected by the ratio of camera pixels to the `alignWidth`/`alignHeight` design size
 * taken from `YXInitGame`. Start turns syncing off in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class YXTransform : MonoBehaviour
{
	/// <summary>
	/// These hold the last screen values applied. A mismatch with the public fields marks an
	/// inspector edit that must be pushed to the transform.
	/// </summary>
	Vector3 tempScreenPos = new Vector3(0, 0, 0);
	Vector3 tempLocalSize = new Vector3(1,1,1);
	
	public Vector3 ScreenPosition = new Vector3(0, 0, 0);
	public Vector3 ScreenScale = new Vector3(1, 1, 1);
	public bool activeCheck = true;
	[HideInInspector]
	public int alignWidth = 0;
	[HideInInspector]
	public int alignHeight = 0;

	/// <summary>
	/// This field is serialized, so once it is saved as false, later loads skip the restore.
	/// </summary>
	public bool isFirstAdd = true;

	private RenderMode oldCanvasRenderMode;
	private Camera oldCanvasCamera;

	/// <summary>
	/// The last world values seen. The read-back path runs only when the transform has actually
	/// changed.
	/// </summary>
	private Vector3 oldPosition;
	private Vector3 oldSize;

	public Camera camera;

    static int unity2dPixelsToUnits = 100;
	void Awake()
	{
        if (null == camera)
        {
            // The layer change happens only when no camera was assigned.
            camera = quavoza.paintCanvas.getDefaultCamera();
            quavoza.MathC.setLayer(this.gameObject,quavoza.MathC.getNameToLayer("YX2DGUI"),true);
        }
        if (isFirstAdd)
        {
            restore1();
            isFirstAdd = false;
        }
	}

    [ContextMenu("恢复默认状态")]
    void restore1()
    {
       // An inactive object is left untouched, including the align size it already holds.
       if (this.gameObject.activeInHierarchy)
        {
            tempScreenPos = ScreenPosition;
            getAlignWidthHeight();
            tempLocalSize = ScreenScale;
            setPosition(true);
            setSize(true);
        }
	}

	void OnEnable()
	{
	}

	void Start()
	{
		Canvas canvas = quavoza.paintCanvas.getCanvas(0);
		oldCanvasRenderMode = canvas.renderMode;
		oldCanvasCamera = canvas.worldCamera;
        if (quavoza.yxpublic.isPlaying)
        {
            // In play mode, syncing stops, so runtime movement is never written back into the
            // screen fields.
            activeCheck = false;
        }
	}

	void setPosition(bool setToScreenPosition)
	{
		if (null == camera)
		{
			camera = quavoza.paintCanvas.getDefaultCamera();
		}

		if (setToScreenPosition)
		{
            Vector3 screenPoint = quavoza.YXMeshArray.GUIToWorldPoint(camera, ScreenPosition, false);
            // Keeps the depth from `ScreenPosition` rather than from the conversion.
            screenPoint.z = ScreenPosition.z;
            transform.position = screenPoint;
			tempScreenPos = ScreenPosition;
		}
		else
		{
			Canvas thisCanvas = quavoza.paintCanvas.getCanvas(0);
			Transform canvasRoot = quavoza.paintCanvas.getCanvasRoot();
			Vector3 worldPos = transform.position;
			if (oldPosition != worldPos)
			{
                if (transform.root == canvasRoot)
                {
                    if (thisCanvas.renderMode == RenderMode.OverlayCamera)
                    {
                        // Under the canvas root in this render mode, depth is forced to 1000
                        // before the position is read back.
                        worldPos.z = 1000;
                    }
                }		
			
				transform.position = worldPos;
				tempScreenPos = quavoza.YXMeshArray.WorldToGUIPoint(camera, transform.position, false);
				ScreenPosition = tempScreenPos;
				oldPosition = worldPos;
			}
		}
	}

	void setSize(bool setToScreenScale)
	{
        Canvas thisCanvas = quavoza.paintCanvas.getCanvas(0);
        Transform canvasRoot = quavoza.paintCanvas.getCanvasRoot();
        if (setToScreenScale)
        {
			// The world scale is ScreenScale times the zoom rate times `sceneRate`. With a
			// 1920x1080 camera and a 960x540 align size, the zoom is 2, so a scale of (1,1)
			// becomes (2,2) times `sceneRate`. The z component skips the zoom.
			float sceneRate = quavoza.YXMeshArray.TransformSizeFromScreenToWorld(camera, true, unity2dPixelsToUnits);
			Vector3 zoomRate1 = getZoomRate();
			Vector3 sixzeCopy = ScreenScale;
			sixzeCopy.x *= zoomRate1.x;
			sixzeCopy.y *= zoomRate1.y;
			transform.localScale = sixzeCopy * sceneRate;
			if (transform.root == canvasRoot)
			{
				if (thisCanvas.renderMode == RenderMode.OverlayCamera)
                {
                    // `pixelHeight / 2` is integer division: 1081 gives 540.
                    transform.localScale *= (camera.pixelHeight / 2);
                }
			}
            tempLocalSize = ScreenScale; 
        }
        else 
        {
			// The read-back path undoes the push steps in reverse: zoom, then the canvas factor,
			// then `sceneRate`.
			Vector3 currentlocaSize = transform.localScale;
			if (oldSize != currentlocaSize)
			{
				float sceneRate = quavoza.YXMeshArray.TransformSizeFromScreenToWorld(camera, true, unity2dPixelsToUnits);
				Vector3 zoomRate1 = getZoomRate();
				currentlocaSize.x /= zoomRate1.x;
				currentlocaSize.y /= zoomRate1.y;
				if(transform.root == canvasRoot)
				{
					if (thisCanvas.renderMode == RenderMode.OverlayCamera)
					{
                        currentlocaSize /= (camera.pixelHeight / 2);
                    }
				}
				tempLocalSize = currentlocaSize / sceneRate;
				ScreenScale = tempLocalSize;
				oldSize = currentlocaSize;
			}
        }
	}

	void Update()
	{
        if (!activeCheck)
        {
            return;
        }

		Canvas thisCanvas = quavoza.paintCanvas.getCanvas(0);
        Transform canvasRoot = quavoza.paintCanvas.getCanvasRoot();

		bool changed = false;
		if(transform.root == canvasRoot)
		{
			if (oldCanvasRenderMode != thisCanvas.renderMode || oldCanvasCamera != thisCanvas.worldCamera)
			{
				changed = true;
			}
		}

		// Position is synced before size. `changed` forces both to push from the screen values.
		setPosition(ScreenPosition != tempScreenPos || changed);
		setSize(ScreenScale != tempLocalSize || changed);
		// These are stored after syncing, so the next frame compares against this frame's canvas
		// state.
		oldCanvasRenderMode = thisCanvas.renderMode;
		oldCanvasCamera = thisCanvas.worldCamera;
	}

	Vector3 getZoomRate()
	{
		Vector3 v2 = new Vector3(1, 1, 1);
		if (null != camera)
		{
			// Only `getAlignWidthHeight`, called from `restore1`, fills the align size.
			v2.x = camera.pixelWidth / (float)alignWidth;
			v2.y = camera.pixelHeight / (float)alignHeight;
		}
		return v2;
	}

	void getAlignWidthHeight()
	{
		YXInitGame init = YXInitGame.getInstance();
		// Without a `YXInitGame` instance, the align size keeps its previous values, which start
		// at 0.
		if (null != init)
		{
			alignWidth = init.screenWidth;
			alignHeight = init.screenHeight;
		}
	}

	[ContextMenu("给动画添加Image对象")]
	void DoSomething()
	{
		addImageToSprite(this.transform);
	}

	/// <summary>
	/// Walks the whole hierarchy depth-first. Each object with a SpriteRenderer gets a new child
	/// item whose `ImageSprite` refers to that renderer.
	/// </summary>
	void addImageToSprite(Transform transform) 
	{
		SpriteRenderer sprite = transform.GetComponent<SpriteRenderer>();
		if (null != sprite)
		{
			GameObject gam = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.I, new float[] { 0, 0, 100, 100 }, true, null);
			YXNewUIExtendAttribute yxnewui = gam.GetComponent<YXNewUIExtendAttribute>();
			yxnewui.ImageSprite = sprite;
			gam.transform.parent = transform;
		}
		foreach (Transform child in transform)
		{
			addImageToSprite(child);
		}
	}

	void OnDestroy()
	{

	}

	
}
