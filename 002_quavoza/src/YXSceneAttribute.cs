/*
 * Builds 2D scene maps from binary layout files, fits them to a camera, and keeps that camera
 * inside the map. The static readPsdMap overloads load each layout through quavoza helpers into
 * sprite children. They tile several layouts into a grid with blocker objects for empty cells, and
 * call addYXSceneAttributeToGameObject to attach this component with a bounding collider and
 * anchor positions. The static setSceneObject stores fit settings on the component and applies
 * them through setSceneObject1, and the instance replays them once on enable or start. Each frame,
 * Update lets the moveCamera delegate move the camera and undoes the move on a blocker hit, then
 * LateUpdate refreshes sizes and clamps the camera between the anchors.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 注意:此脚本YXSceneAttribute必须在脚本YXCameraAddPoint之后执行
/// </summary>
public class YXSceneAttribute : MonoBehaviour {
	/// <summary>
	/// Child objects with exactly this name act as blockers: the grid readPsdMap creates them for
	/// -1 cells, Start1 switches their colliders with activeCollide, and Update tests them while
	/// moving.
	/// </summary>
	private const string yxbalk= "yxbalk";
	/// <summary>
	/// Called from Update every frame a camera is set, before the blocker test; the camera position
	/// is saved before the call so a blocked move can be undone.
	/// </summary>
	public delegate void MOVECAMERA(YXSceneAttribute ys);
	public YXAnchor yxanchors;
	public BoxCollider2D sceneBoundBoxCollider2D;
	/// <summary>
	/// Unscaled map size in pixels, as given to addYXSceneAttributeToGameObject; boundSize2D is
	/// derived from it.
	/// </summary>
	public Vector2 BoundImgSize2D=Vector2.one;
	/// <summary>
	/// BoundImgSize2D multiplied by localScaleSize, so still in pixel-sized units;
	/// clampCameraInMaps compares it with the camera's pixel width and height.
	/// </summary>
	public Vector2 boundSize2D=Vector2.one;
	/// <summary>
	/// World-space span from anchor 1 (top left) to anchor 2 (bottom right), refreshed by
	/// getBoundSize(2).
	/// </summary>
	public Vector2 boundSize3D=Vector2.one;
	/// <summary>
	/// Scene scale with the screen-to-world factor divided out; for a fit scale of 0.5 and a factor
	/// of 0.01 the transform scale is 0.005 while this stays 0.5.
	/// </summary>
	public Vector3 localScaleSize=Vector3.one;
	[HideInInspector]
	public float cameraZoomSize=10;
	public Camera camera;
	
	public enum SCALE_TYPE {
		NoScale=0,//不缩放
		scaleToCamera,//以图片宽高自动缩放画布大小至主相机的宽高
		scaleToScreenSize,//以图片宽高自动缩放画布大小至设定的屏幕尺寸
		scaleToScreenSizeHeight,//以图片宽高自动缩放画布大小至设定的屏幕高度
		scaleToScreenSizeWidth,//以图片宽高自动缩放画布大小至设定的屏幕宽度
		scaleToScreenSizeAutoFit,//以图片宽高自动缩放画布大小至设定的屏幕尺寸,并自动缩小至宽或者高的边界处
		scaleHeight,//以原始值缩放图片的宽度，自动缩放图片高度，高度将适配指定的屏幕尺寸
		scaleWidth,//以原始值缩放图片的高度，自动缩放图片宽度，宽度将适配指定的屏幕尺寸
		scaleWidthScreenSize,//以屏幕尺寸设置缩放图片的宽高
	}
	
	/// <summary>
	/// The first* fields hold the fit settings saved by the static setSceneObject, with ratio-based
	/// position and size kept unscaled; the private setSceneObject replays them when isSetDefault
	/// is true.
	/// </summary>
	public SCALE_TYPE firstFitType;
	public bool firstIsRatio;
	public float[] firstScreenPos;
	public float[] firstScreenSize;
	public float[] firstAnchor;
	public string firstLayerName;
	public Camera firstCamera;
	/// <summary>
	/// Set when the static setSceneObject has just applied the layout, so the one-time init in
	/// OnEnable or Start does not apply it twice; as a private field Unity does not serialize it,
	/// so it reads false on a freshly loaded object.
	/// </summary>
	private bool skipStart=false;
	[HideInInspector]
	public bool isSetDefault;
	
	
	/// <summary>
	/// When true, LateUpdate recomputes boundSize2D and boundSize3D every frame so scale or anchor
	/// changes made elsewhere are picked up.
	/// </summary>
	public bool autoUpdateBoundSize=true;
	/// <summary>
	/// Per-edge switches for clampCameraInMaps; with all four false LateUpdate skips the clamp.
	/// </summary>
	public bool ClampLeft=true;
	public bool ClampRight=true;
	public bool ClampTop=true;
	public bool ClampBottom=true;

	/// <summary>
	/// Pixels per world unit; map pixel sizes are divided by it, e.g. 1024 px at 100 gives 10.24
	/// units.
	/// </summary>
	public int unity2dPixelsToUnits= 100;

	/// <summary>
	/// Camera orthographic size and pixel height seen at the last recompute of ScreenToWorldXS; a
	/// change in either triggers a new one.
	/// </summary>
	private float oldCameraOrthographicSize;
	private int oldCameraPixelHeight;
    /// <summary>
    /// Cached screen-to-world factor from getScreenToWorldXS, multiplied into the scene's
    /// localScale.
    /// </summary>
    private float ScreenToWorldXS = 1;

    public string createObjectName = "scene";
    public Object[] createDataFiles = new Object[5];
    public int[] createMapIndexs = new int[2];

    /// <summary>
    /// Applied once by Start1 to the camera's YXCameraAddPoint and to the blocker colliders.
    /// </summary>
    public bool activeCollide=false;

	public  enum SCENE_STATE
	{
		DEFAULT=0,
		MOVEING=1,
	}
	/// <summary>
	/// Only MOVEING makes Update test blockers; DEFAULT does nothing after calling moveCamera.
	/// </summary>
	public SCENE_STATE state=SCENE_STATE.DEFAULT;
	public MOVECAMERA moveCamera;
	
	/// <summary>
	/// Guards the one-time setup so whichever of OnEnable and Start runs first performs it.
	/// </summary>
	public bool exzoom=false;
	/// <summary>
	/// Total size in pixels of the last grid built by the multi-map readPsdMap; shared by every
	/// instance.
	/// </summary>
	public static Vector2 AllSceneBounds;
	/// <summary>
	/// Chooses the sortingOrder sequence in the single-map readPsdMap for all maps loaded
	/// afterwards.
	/// </summary>
	public static bool layerIsNegative=false;
	void OnEnable () {
		if (!exzoom) {
			// setSceneObject runs before Start1 so that, when saved settings are replayed, camera
			// is already assigned when Start1 reads it.
			setSceneObject();
			Start1();
			exzoom=true;
		}
	}
    void Awake()
    {
        // Awake runs before OnEnable, so the anchors exist before the fit code and getBoundSize(2)
        // index allAnchors.
        if (yxanchors == null)
        {
            yxanchors = new YXAnchor(gameObject);
        }
    }
    void Start () {
		if (!exzoom) {
			setSceneObject();
			Start1();
			exzoom=true;
		}
	}
	
	/// <summary>
	/// Passes activeCollide to the camera's YXCameraAddPoint and to each blocker child, enabling a
	/// blocker's collider and making it a trigger together, or turning both off.
	/// </summary>
	private void Start1()
	{
		if (camera!=null) {
			YXCameraAddPoint cap=camera.GetComponent<YXCameraAddPoint>();
			if(cap!=null)
			{
				cap.setTriggerCollide(activeCollide);
			}
		}
		
		// Iterating a Transform visits direct children only, so blockers must sit directly under
		// the scene, as the grid readPsdMap places them.
		foreach (Transform tran in transform) {
			if (tran.name.Equals(yxbalk)) {
				Collider2D c2d=tran.gameObject.GetComponent<Collider2D>();
				if(c2d!=null)
				{
					c2d.enabled=activeCollide;
					c2d.isTrigger=activeCollide;
				}
			}
		}
	}
	
	void Update () {
		if (camera!=null) {
			// Saved before moveCamera runs; restoring it is how a move into a blocker is
			// cancelled.
			Vector3 position=camera.transform.position;
			if(moveCamera!=null)
			{
				moveCamera(this);
			}
			switch (state) {
			case SCENE_STATE.MOVEING:
				foreach(Transform tran in transform)
				{
					if(tran.name.Equals(yxbalk))
					{
						Collider2D c2d=tran.gameObject.GetComponent<Collider2D>();
						if(c2d!=null)
						{
							YXCameraAddPoint cap=camera.GetComponent<YXCameraAddPoint>();
							// The first blocker the camera touches stops the scan; the camera must
							// carry YXCameraAddPoint in this state, as it is used here without a
							// null check.
							if(cap.isOnTriggerEnter2D(c2d))
							{
                                camera.transform.position = position;
								break;
							}
						}
					}
				}
				break;
			case SCENE_STATE.DEFAULT:
				break;
			}
		}
	}
	
	/// <summary>
	/// Runs after every Update, so clamping sees the camera after moveCamera and any blocker undo.
	/// </summary>
	void LateUpdate()
	{
		if (camera == null)
			return;

		if(autoUpdateBoundSize)
		{
    		// Refreshes boundSize2D from the current scale and boundSize3D from the anchors before
    		// clampCameraInMaps compares against boundSize2D.
    		getBoundSize(1);
    		getBoundSize(2);
		}
		if(ClampLeft||ClampTop||ClampRight||ClampBottom)
		clampCameraInMaps(camera);
	}
	
	[ContextMenu("重置为初始属性")]
	public void reset()
	{
		// Clearing skipStart lets the saved first* settings be applied again, even right after a
		// static setSceneObject call.
		skipStart=false;
		setSceneObject();
	}
	
	[ContextMenu("给子对象绑定PolygonCollider2D碰撞框")]
	public void addPolygonCollider2D()
	{
		addPolygonCollider2D(transform,0);
	}
	
	[ContextMenu("给子对象绑定BoxCollider2D碰撞框")]
	public void addBoxCollider2D()
	{
		addPolygonCollider2D(transform,1);
	}
	
	[ContextMenu("清除BoxCollider2D碰撞框")]
	public void clearCollider2D()
	{
		addPolygonCollider2D(transform,2);
	}
	
	/// <summary>
	/// Walks the whole hierarchy below the given transform; type 0 gives each sprite a
	/// PolygonCollider2D, 1 a BoxCollider2D, and 2 only removes. Objects without a SpriteRenderer
	/// keep their colliders but are still searched.
	/// </summary>
	private void addPolygonCollider2D(Transform transform,int type)
	{
		foreach (Transform tran in transform) {
			// Skipping here also skips the recursion, so nothing under the anchor object is
			// touched.
			if(tran.name.Equals("yxanchors"))
				continue;
			SpriteRenderer ts2=tran.GetComponent<SpriteRenderer>();
			if(ts2!=null)
			{
				Collider2D _Collider2D=tran.gameObject.GetComponent<Collider2D>();
				if(_Collider2D!=null)
				{
					// Only the first Collider2D is removed before adding, so a sprite ends with
					// one new collider when it had at most one before.
					DestroyImmediate(_Collider2D);
				}
				if(type==0){
					_Collider2D=tran.gameObject.AddComponent<PolygonCollider2D>();
				}
				else if(type==1)
				{
					_Collider2D=tran.gameObject.AddComponent<BoxCollider2D>();
				}
				else if(type==2)
				{
					DestroyImmediate(_Collider2D);
				}
				
			}
			addPolygonCollider2D(tran,type);
		}
	}
	
	[ContextMenu("删除子对象绑定的碰撞框")]
	public void removeMeshCollider()
	{
		removeMeshCollider(transform);
	}
	
	/// <summary>
	/// Removes the first Collider2D from every descendant, including blockers and anything under
	/// yxanchors, and adds nothing.
	/// </summary>
	private void removeMeshCollider(Transform transform)
	{
		foreach (Transform tran in transform) {
			Collider2D _Collider2D=tran.gameObject.GetComponent<Collider2D>();
			if(_Collider2D!=null)
			{
				DestroyImmediate(_Collider2D);
			}
			removeMeshCollider(tran);
		}
	}
	

	/// <summary>
	/// Tiles several layouts into one scene: map[i][j] indexes psdMapName, and -1 leaves an empty
	/// blocker cell. Tiles are placed by passing the shared bounds array to the single-map
	/// overload, which moves each tile to bounds[0..1] and writes its size into bounds[2..3].
	/// </summary>
	public static GameObject readPsdMap(string[] psdMapName,int[][] map,string imgPathName=null,bool addYXSceneAttribute=true,GameObject parentGo=null,int sortingLayerID=0,int unity2dPixelsToUnits1= 100)
	{
		if(parentGo==null)
		{
			parentGo=new GameObject();
			parentGo.transform.name="Scene";
			parentGo.transform.localScale=Vector3.one;
		}
		
		float[] bounds=null;
		float tempX=0,tempY=0;
		float maxWidth=0,maxHeight=0;
		// Rows run from the last to the first, so the last row is laid at y = 0 and map[0] ends up
		// on top.
		for(int i=map.Length-1;i>-1;i--)
		{
			for(int j=0;j<map[i].Length;j++)
			{
				GameObject tempGo=null;
				if(map[i][j]!=-1)
				{
					// Child maps get no YXSceneAttribute of their own; only the parent receives
					// one below.
					tempGo=readPsdMap(psdMapName[map[i][j]],ref bounds,false,imgPathName,sortingLayerID,unity2dPixelsToUnits1);
				}
				else
				{
					// An empty cell takes the size of the tile read before it, because bounds
					// still holds that tile's width and height; its disabled trigger box waits for
					// Start1 to apply activeCollide.
					tempGo=new GameObject();
					tempGo.transform.name=yxbalk;
					BoxCollider2D b=tempGo.AddComponent<BoxCollider2D>();
					b.size=new Vector2(bounds[2],bounds[3]);
					b.isTrigger=true;
					tempGo.transform.position=new Vector3(tempX+bounds[2]/2, tempY+bounds[3]/2, 0);
					b.enabled=false;
				}
				// Each cell advances x by the last known tile width; e.g. 1024 px tiles at 100
				// pixels per unit step 10.24 units.
				tempX+=bounds[2];
				bounds[0]=tempX;
				bounds[1]=tempY;
                if (tempX > maxWidth)
                {
                    maxWidth = tempX;
                }
                if (tempGo != null)
                {
                    tempGo.transform.parent = parentGo.transform;
                }
			}
			// Row height is the height left in bounds by the row's last cell; x returns to 0 for
			// the next row.
			tempY+=bounds[3];
			tempX=0;
			bounds[1]=tempY;
			bounds[0]=tempX;
			if(tempY>maxHeight)
			{
				maxHeight=tempY;
			}
		}
		if(addYXSceneAttribute)
		{
    		// Totals are converted back to pixels because addYXSceneAttributeToGameObject divides
    		// by pixels per unit again.
    		addYXSceneAttributeToGameObject(parentGo, maxWidth * unity2dPixelsToUnits1, maxHeight * unity2dPixelsToUnits1, unity2dPixelsToUnits1);
		}
		AllSceneBounds.x=maxWidth * unity2dPixelsToUnits1;
		AllSceneBounds.y=maxHeight * unity2dPixelsToUnits1;
		return parentGo;
	}
	

    /// <summary>
    /// Reads one binary layout resource and builds a GameObject with one sprite child per record.
    /// The stream starts with map width and height as ints; each record is a UTF name, two shorts
    /// used as the sprite's top-left pixel position, and two floats used as its scale. Returns null
    /// when the name is null or the resource does not load.
    /// </summary>
    public static GameObject readPsdMap(string psdMapName, ref float[] bounds, bool addYXSceneAttribute = true, string imgPathName = null, int sortingLayerID = 0, int unity2dPixelsToUnits1 = 100)
    {
        if (psdMapName == null)
        {
            return null;
        }

        // A leading slash is stripped before the name is used for both the resource load and the
        // image folder.
        if (psdMapName.StartsWith("/"))
        {
            psdMapName = psdMapName.Substring(1);
        }

        string goName = quavoza.MathC.getFileNameNoExtend(psdMapName);

        if (imgPathName == null)
        {
            // With no image folder given, the map's directory is trimmed by one character, passed
            // to getFilePath again, and img/ appended; image files are then looked up under that
            // folder.
            imgPathName = quavoza.MathC.getFilePath(psdMapName);
            imgPathName = imgPathName.Substring(0, imgPathName.Length - 1);
            imgPathName = quavoza.MathC.getFilePath(imgPathName) + "img/";
        }
        TextAsset mapTxt = quavoza.yxpublic.Resources_Load(psdMapName, true, typeof(TextAsset)) as TextAsset;
        if (mapTxt == null)
        {
            return null;
        }
        quavoza.InputStream inp = new quavoza.InputStream(mapTxt.bytes);

        List<string> imgNames = new List<string>();
        List<string> imgShowNames = new List<string>();
        List<float[]> imgAttributes = new List<float[]>();
        int mapWidth = inp.readInt();
        int mapHeight = inp.readInt();

        while (inp.available() > 0)
        {
            string temp0 = (string)inp.readUTF();
            string imgNameIndex = temp0;
            string showName = temp0;
            string temp = (string)quavoza.MathC.clipString(temp0, "[", "]");
            string[] attributes = null;
            // Slots: 0 unused, 1 the M flag, 2 and 3 scale, 4 the R rotation in degrees, 5 and 6
            // the top-left position in pixels measured from the map's top edge.
            float[] imgAttribute = new float[7];
            Vector2 txsize = new Vector2(inp.readShort(), inp.readShort());
            Vector2 pixel_perunity = new Vector2(inp.readFloat(), inp.readFloat());

            imgAttribute[2] = pixel_perunity.x;
            imgAttribute[3] = pixel_perunity.y;
            imgAttribute[5] = txsize.x;
            imgAttribute[6] = txsize.y;

            if (temp != null)
            {
                // The bracketed attribute block is removed from the image name, and its contents
                // are split on commas into tokens.
                imgNameIndex = quavoza.MathC.replace(temp0, "[", "]", string.Empty, true, false);
                showName = imgNameIndex;

                attributes = quavoza.MathC.clipString(temp, ",");
                string[] attNames = new string[] { "NAME", "M", "W", "H", "R" };
                string[] attValues = new string[] { "0", "0", "0", "0", "0" };

                for (int i = 0; i < attributes.Length; i++)
                {
                    for (var j = 0; j < attNames.Length; j++)
                    {
                        // Each token is matched against NAME, M, W, H and R by prefix, the first
                        // match wins, and the rest of the token becomes its value; e.g. W150 gives
                        // 150. Absent keys stay "0".
                        if (attributes[i].StartsWith(attNames[j]))
                        {
                            attributes[i] = quavoza.MathC.replace(attributes[i], attNames[j], string.Empty);
                            attValues[j] = attributes[i];
                            break;
                        }
                    }
                }

                attributes = attValues;
                for (int i = 0; i < attributes.Length; i++)
                {
                    if (i == 0)
                    {
                        // NAME only renames the object; the string "0" means no name was given.
                        imgAttribute[i] = 0;
                        if (!attributes[0].Equals("0"))
                        {
                            showName = attributes[i];
                        }
                    }
                    else
                    {
                        int temp1 = Integer.parseInt(attributes[i]);
                        if (i == 2 || i == 3)
                        {
                            // W and H are percentages that replace the stored scale only when
                            // non-zero, e.g. W150 sets the x scale to 1.5.
                            if (temp1 != 0)
                            {
                                imgAttribute[i] = temp1;
                                imgAttribute[i] /= 100;
                            }
                        }
                        else
                        {
                            imgAttribute[i] = temp1;
                        }
                    }
                }

            }

            // A comma in the image name separates a display name from the file name, and this
            // overrides any NAME value.
            string[] imgTemp = quavoza.MathC.clipString(imgNameIndex, ",");
            if (imgTemp.Length > 1)
            {
                imgNameIndex = imgTemp[1];
                showName = imgTemp[0];
            }
            imgNames.Add(imgNameIndex);
            imgShowNames.Add(showName);
            imgAttributes.Add(imgAttribute);
        }
        inp.close();

        GameObject scenObject = new GameObject();

        scenObject.name = goName;
        float zIndex = 0;
        for (int i = 0; i < imgNames.Count; i++)
        {
            float[] imgAttribute = imgAttributes[i];

            GameObject temp;
            // Pivot (0,1) puts the sprite's origin at its top-left corner, matching the top-left
            // pixel position used next.
            temp = quavoza.Image.createImageObject((imgPathName + imgNames[i] + ".png"), new Vector2(0, 1), (imgPathName + "allimgs/allimg.bytes"), null, -15, "SceneCamera2D");
            temp.transform.localScale = new Vector3(imgAttribute[2], imgAttribute[3], 0);

            temp.name = imgShowNames[i];

            // Pixel y counts down from the map's top, so it is flipped against mapHeight; e.g.
            // height 1000, y 200 and 100 pixels per unit give 8.
            temp.transform.position = new Vector3(imgAttribute[5] / unity2dPixelsToUnits1, (mapHeight - imgAttribute[6]) / unity2dPixelsToUnits1, zIndex);
            SpriteRenderer imgeSprite = temp.GetComponent<SpriteRenderer>();

            if (imgeSprite.sprite.name == null || imgeSprite.sprite.name.Length < 1)
            {
                imgeSprite.sprite.name = imgNames[i];
            }

            Vector3 spriteCenter = imgeSprite.bounds.center;

            // A temporary parent at the sprite's bounds center makes the rotation turn the image
            // about its center instead of its top-left pivot; reparenting to the scene keeps the
            // rotated world pose, then the helper is destroyed.
            GameObject tempparent = new GameObject();

            tempparent.transform.position = spriteCenter;
            tempparent.transform.localScale = Vector3.one;
            temp.transform.parent = tempparent.transform;

            // A non-zero M flag turns the image 180 degrees about Y and flips the sign of the R
            // rotation.
            tempparent.transform.rotation = Quaternion.Euler(0,imgAttribute[1]==0?0:-180  , imgAttribute[1] == 0 ? -imgAttribute[4] : imgAttribute[4]);
            temp.transform.parent = scenObject.transform;

            DestroyImmediate(tempparent);

            // Earlier records always get the higher sortingOrder: 0, -1, -2 ... in negative mode,
            // or Count down to 1 otherwise.
            if (layerIsNegative)
            {
                imgeSprite.sortingOrder = -i;
            }
            else {
            imgeSprite.sortingOrder = imgNames.Count - i;
            }
            imgeSprite.sortingLayerID = sortingLayerID;
        }
        // A null bounds starts a new array with this map's size in units; otherwise the map is
        // moved to the grid position in bounds[0..1] and its size is written to bounds[2..3] for
        // the caller to advance by.
        if (bounds == null)
        {
            bounds = new float[]{0, 0, (float)mapWidth / unity2dPixelsToUnits1, (float)mapHeight / unity2dPixelsToUnits1 };
        }
        else
        {
            Vector3 p = scenObject.transform.position;
            p.x = bounds[0];
            p.y = bounds[1];
            scenObject.transform.position = p;
            bounds[2] = (float)mapWidth / unity2dPixelsToUnits1;
            bounds[3] = (float)mapHeight / unity2dPixelsToUnits1;
        }
        if (addYXSceneAttribute)
        {
            addYXSceneAttributeToGameObject(scenObject, mapWidth, mapHeight, unity2dPixelsToUnits1);
        }
        return scenObject;
    }
	

	/// <summary>
	/// Gives a scene object its bounds: a disabled BoxCollider2D sized in units, this component
	/// with the pixel sizes, and the anchor positions. mapWidth and mapHeight are in pixels.
	/// </summary>
	public static void addYXSceneAttributeToGameObject(GameObject scenObject, float mapWidth, float mapHeight, int unity2dPixelsToUnits1 = 100)
	{
		BoxCollider2D sbc = scenObject.GetComponent<BoxCollider2D>();
		if(sbc==null)
		{
			sbc=scenObject.AddComponent<BoxCollider2D>();
		}
		sbc.size=new Vector2(mapWidth/unity2dPixelsToUnits1, mapHeight/unity2dPixelsToUnits1);
		// Offsetting by half the size puts the box's lower-left corner at the object's origin;
		// e.g. 2048x1536 px at 100 gives size (20.48, 15.36) and offset (10.24, 7.68).
		sbc.offset=new Vector2(sbc.size.x/2,sbc.size.y/2);
		sbc.enabled=false;
		YXSceneAttribute ys=scenObject.GetComponent<YXSceneAttribute>();
		if(ys==null)
		{
			ys=scenObject.AddComponent<YXSceneAttribute>();
		}
		ys.BoundImgSize2D=new Vector2(mapWidth,mapHeight);
		ys.boundSize2D=ys.BoundImgSize2D;
		ys.sceneBoundBoxCollider2D=sbc;
		ys.unity2dPixelsToUnits=unity2dPixelsToUnits1;
		if(ys.yxanchors==null)
		{
			ys.yxanchors=new YXAnchor(scenObject);
		}
		if(ys.yxanchors!=null)
		{
			// Anchor 0 goes to the box center, 1 to the top-left corner and 2 to the bottom-right
			// corner, in world space; clampCameraInMaps and getBoundSize(2) read anchors 1 and 2.
			ys.yxanchors.allAnchors[0].transform.position=sbc.offset;
			ys.yxanchors.allAnchors[1].transform.position=new Vector2(0, sbc.size.y);
			ys.yxanchors.allAnchors[2].transform.position=new Vector2(sbc.size.x, 0);
			ys.getBoundSize(2);
		}
	}
	
	/// <summary>
	/// 适应Image绘制的地图场景-->（注意：如果背景图较大时，屏幕尺寸应为相机的宽高）
	/// </summary>
	/// <param name="scenObject">Scen object.</param>
	/// <param name="screenRect">Screen rect.</param>
	/// <param name="layerName">Layer name.</param>
	/// <param name="camera">Camera.</param>
	public static void setSceneObject(GameObject scenObject,float[] screenRect,string layerName = "SceneCamera2D", Camera camera = null)
	{
		// Shortcut with absolute values: screenRect holds x, y, width and height in pixels, placed
		// at z 0 with anchor (0,0), and always saved as the default.
		setSceneObject(scenObject, true, SCALE_TYPE.scaleToScreenSize, false, new float[]{screenRect[0],screenRect[1],0},new float[]{screenRect[2],screenRect[3]}, new float[2], layerName, camera);
	}
	
	/// <summary>
	/// 适应Image绘制的地图场景-->（注意：如果背景图较大时，屏幕尺寸应为相机的宽高）
	/// </summary>
	/// <param name="scenObject">Scen object.</param>
	/// <param name="saveToDefault">If set to <c>true</c> save to default.</param>
	/// <param name="fitType">Fit type.</param>
	/// <param name="isRatio">If set to <c>true</c> is ratio.</param>
	/// <param name="screenPos1">说明：这个位置是基于相机宽高的比例，值区间[-1,1]  默认为（0，0，-15）</param>
	/// <param name="screenSize1">Screen size1.</param>
	/// <param name="anchor1">Anchor1.</param>
	/// <param name="layerName">Layer name.</param>
	/// <param name="camera">Camera.</param>
	public static void setSceneObject(GameObject scenObject, bool saveToDefault = true, SCALE_TYPE fitType = SCALE_TYPE.scaleToScreenSize, bool isRatio = true, float[] screenPos1 = null, float[] screenSize1 = null, float[] anchor1 = null, string layerName = "SceneCamera2D", Camera camera = null)
	{
		if (scenObject == null)
						return;
		YXSceneAttribute ys = scenObject.GetComponent<YXSceneAttribute>();
		// Saving stores copies of the arguments; in ratio mode, missing values become position
		// (0,0,-15), full size (1,1) and anchor (0,0).
		if (saveToDefault) {
						ys.firstFitType = fitType;
						ys.firstIsRatio = isRatio;
						ys.firstScreenPos = CloneFloats(screenPos1);
						if (ys.firstIsRatio && ys.firstScreenPos == null) {
								ys.firstScreenPos = new float[] { 0, 0, -15 };
						}
						ys.firstScreenSize = CloneFloats(screenSize1);
						if (ys.firstIsRatio && ys.firstScreenSize == null) {
								ys.firstScreenSize = new float[] {1,1};
						}
						ys.firstAnchor = CloneFloats(anchor1);
						if (ys.firstIsRatio && ys.firstAnchor == null) {
								ys.firstAnchor = new float[2];
						}
						ys.firstLayerName = layerName;
						if (camera == null) {
								ys.firstCamera = getDefaultCamera();
						} else {
								ys.firstCamera = camera;
						}
						ys.isSetDefault = true;
						// skipStart keeps OnEnable or Start from applying the same settings a
						// second time.
						ys.skipStart = true;
				}
				// Fresh copies are passed because setSceneObject1 scales the position and size
				// arrays in place; without them the saved ratios would be multiplied by the camera
				// size again on each replay.
				setSceneObject1 (scenObject, ys, fitType, isRatio, CloneFloats (screenPos1), CloneFloats (screenSize1), CloneFloats (anchor1), layerName, camera);
	}
	
	/// <summary>
	/// Pushes each direct child 0.1 further along negative z than the one before, in child order:
	/// 0, -0.1, -0.2 ...
	/// </summary>
	public static void setAllItemLayer(GameObject scenObject)
	{
		float i=0;
		foreach(Transform tran in scenObject.transform)
		{
			Vector3 v=tran.position;
			v.z-=i;
			i+=0.1f;
			tran.position=v;
		}
	}
	
	
	
	/// <summary>
	/// Fits the scene into a screen rectangle: scale from fitType, world factor from
	/// getScreenToWorldXS, then a position that places the rectangle's anchor point at screenPos.
	/// The camera is assigned before the scale step because getScreenToWorldXS reads it.
	/// </summary>
	private static void setSceneObject1(GameObject scenObject,YXSceneAttribute ys, SCALE_TYPE fitType = SCALE_TYPE.NoScale, bool isRatio1 = true, float[] screenPos1 = null,float[] screenSize1 = null, float[] anchor1 = null, string layerName = "SceneCamera2D",Camera camera=null)
	{
		float width= ys.BoundImgSize2D.x;
		float height = ys.BoundImgSize2D.y;
		if (camera == null) {
						camera = getDefaultCamera ();
				}
		ys.camera = camera;
		bool isSetParent = false;
		// A camera parented under the scene is detached while the scene is scaled and moved so it
		// is not carried along, then reattached at the end.
		if (camera.transform.parent == scenObject.transform) {
			camera.transform.parent = null;
			isSetParent = true;
		}
		// For every fit except scaleWidthScreenSize, a missing size means the full camera in
		// pixels, and ratio sizes are multiplied by the camera's pixel size; for
		// scaleWidthScreenSize the size is the scale itself, defaulting to (1,1).
		if(fitType!=SCALE_TYPE.scaleWidthScreenSize)
		{
			if (screenSize1 == null || screenSize1.Length == 0) {
				screenSize1 = new float[]{camera.pixelWidth,camera.pixelHeight};
			} else if (isRatio1) {
				screenSize1 [0] *= camera.pixelWidth;
				screenSize1 [1] *= camera.pixelHeight;
			}
		}else if(screenSize1 == null || screenSize1.Length == 0)
		{
			screenSize1 = new float[]{1,1};
		}
		if (screenPos1 == null || screenPos1.Length == 0) {
						screenPos1 = new float[] { 0, 0, -15 };
		} 
		else if(isRatio1)
		{
			screenPos1[0]*=camera.pixelWidth;
			screenPos1[1]*=camera.pixelHeight;
		}
		if (anchor1 == null || anchor1.Length == 0) {
						anchor1 = new float[2];
				}

		Vector3 screenScale = Vector3.one;
		switch (fitType) 
		{
		case SCALE_TYPE.NoScale:
			break;
		case SCALE_TYPE.scaleToCamera:
			Vector3 screenScaleTemp=new Vector3 (camera.pixelWidth/width,camera.pixelHeight/height,0);
			screenScale.x*=screenScaleTemp.x;
			screenScale.y*=screenScaleTemp.y;
			break;
		case SCALE_TYPE.scaleToScreenSize:
			Vector3 screenScaleTemp1=new Vector3 (screenSize1[0]/width,screenSize1[1]/height,0);
			screenScale.x*=screenScaleTemp1.x;
			screenScale.y*=screenScaleTemp1.y;
			break;
		case SCALE_TYPE.scaleToScreenSizeHeight:
			float lengthHeight = screenSize1[1]/height;
			screenScale.x*=lengthHeight;
			screenScale.y*=lengthHeight;
			break;
		case SCALE_TYPE.scaleToScreenSizeWidth:
			float lengthWidth = screenSize1[0]/width;
			screenScale.x*=lengthWidth;
			screenScale.y*=lengthWidth;
			break;
		// Takes the smaller of the two ratios so the whole image fits; e.g. a 2000x1000 image into
		// 800x600 gives 0.4 and 0.6, so 0.4 and an 800x400 result.
		case SCALE_TYPE.scaleToScreenSizeAutoFit:
			float length=1;
			Vector3 screenScaleTemp2=new Vector3 (screenSize1[0]/width,screenSize1[1]/height,0);
			if(screenScaleTemp2.x>screenScaleTemp2.y)
			{
				length=screenScaleTemp2.y;
			}
			else 
			{
				length=screenScaleTemp2.x;
			}
			screenScale.x*=length;
			screenScale.y*=length;
			break;
		case SCALE_TYPE.scaleHeight:
			Vector3 screenScaleTemp3=new Vector3 (1,screenSize1[1]/height,0);
			screenScale.x*=screenScaleTemp3.x;
			screenScale.y*=screenScaleTemp3.y;
			break;
		case SCALE_TYPE.scaleWidth:
			Vector3 screenScaleTemp4=new Vector3 (screenSize1[0]/width,1,0);
			screenScale.x*=screenScaleTemp4.x;
			screenScale.y*=screenScaleTemp4.y;
			break;
		case SCALE_TYPE.scaleWidthScreenSize:
			screenScale.x*=screenSize1[0];
			screenScale.y*=screenSize1[1];
			break;
		}
				ys.localScaleSize = screenScale;
		// localScaleSize keeps the pixel scale while the transform gets it times the
		// screen-to-world factor; getBoundSize(1) divides that factor back out.
		scenObject.transform.localScale = (screenScale * ys.getScreenToWorldXS());
		float sWidth = width * screenScale.x;
		float sHeight = height * screenScale.y;
				ys.boundSize2D = new Vector2 (sWidth, sHeight);
				quavoza.MathC.setLayer (scenObject, quavoza.MathC.getNameToLayer (layerName), true);
		// The anchor shifts the rectangle so that fraction of the scaled size lies before
		// screenPos; e.g. screenPos (400,300), size 800x400 and anchor (0.5,0.5) give (0,500)
		// before GUIToWorldPoint.
		Vector3 tempPos = new Vector3 (screenPos1 [0] - sWidth * anchor1 [0],screenPos1 [1] + sHeight *(1- anchor1 [1]));
				Vector3 screenPosPosition = quavoza.YXMeshArray.GUIToWorldPoint (camera, tempPos);
		// Depth comes straight from screenPos[2], which is -15 when no position was given.
		screenPosPosition.z = screenPos1[2];
		scenObject.transform.position = screenPosPosition;
		Vector3 tempPos1 = new Vector3 (screenPos1 [0],screenPos1 [1]);
		Vector3 p = quavoza.YXMeshArray.GUIToWorldPoint (camera, tempPos1);
		if(ys.yxanchors!=null)
		{
			// Anchor 3 marks the unshifted screenPos in world space.
			ys.yxanchors.allAnchors[3].transform.position=p;
			ys.getBoundSize(1);
			ys.getBoundSize(2);
		}
		if (isSetParent) {
			camera.transform.parent = scenObject.transform;
		}

	}

    /// <summary>
    /// 获取场景地图的尺寸
    /// </summary>
    /// <param name="sizeType">sizeType【0-原始图片尺寸】【1-缩放后的尺寸】【2-锚点的尺寸】</param>
    /// <returns></returns>
	public Vector2 getBoundSize(int sizeType=0)
	{
		// 0 returns the stored pixel size; 1 recomputes the scale from the transform and returns
		// the scaled size; 2 measures the world span between anchors 1 and 2; any other value
		// returns (1,1).
		switch (sizeType) 
		{
		case 0:
			return BoundImgSize2D;
		case 1:
			localScaleSize = transform.localScale / getScreenToWorldXS ();
			boundSize2D.x = BoundImgSize2D.x * localScaleSize.x;
			boundSize2D.y = BoundImgSize2D.y * localScaleSize.y;
			return boundSize2D;
		case 2:
			boundSize3D.x = yxanchors.allAnchors [2].transform.position.x - yxanchors.allAnchors [1].transform.position.x;
			boundSize3D.y = yxanchors.allAnchors [1].transform.position.y - yxanchors.allAnchors [2].transform.position.y;
			return boundSize3D;
		}
		return Vector2.one;
	}
	/// <summary>
	/// Prefers the SceneCamera2D object under the root /initGame, otherwise any active Camera in
	/// the scene, or null if there is none.
	/// </summary>
	private static Camera getDefaultCamera()
	{
		Camera c = null;
		GameObject go=GameObject.Find("/initGame/SceneCamera2D");
		if(go!=null)
		{
			c=go.GetComponent<Camera>();
		}
		else
		{
			c=(Camera)FindObjectOfType(typeof(Camera));
		}
		return c;
	}
	/// <summary>
	/// Replays the saved first* settings unless skipStart is set, passing copies so the saved
	/// arrays keep their ratio values; does nothing when no defaults were saved.
	/// </summary>
	private void setSceneObject()
	{
		if (skipStart)
			return;
		if (isSetDefault) {
						setSceneObject (gameObject, false, firstFitType, firstIsRatio, CloneFloats (firstScreenPos), CloneFloats (firstScreenSize), CloneFloats (firstAnchor), firstLayerName, firstCamera);
				}
	}
	/// <summary>
	/// Element-by-element copy; null stays null so callers fall back to their own defaults.
	/// </summary>
	private static float[] CloneFloats(float[] temps)
	{
		if (temps != null) {
			float[] retmps=new float[temps.Length];
			for(int i=0;i<retmps.Length;i++)
			{
				retmps[i]=temps[i];
			}
			return retmps;
		}
		return null;
	}

    /// <summary>
    /// Recomputes only when the camera's orthographic size or pixel height changed since the last
    /// call. The factor is measured at orthographic size 1 and multiplied by cameraZoomSize, and
    /// the camera is left at cameraZoomSize; if that differs from the old size, the next call
    /// recomputes once more and then settles. Requires camera to be set.
    /// </summary>
    public float getScreenToWorldXS()
    {
        if (oldCameraOrthographicSize != camera.orthographicSize || oldCameraPixelHeight != camera.pixelHeight)
        {
            oldCameraOrthographicSize = camera.orthographicSize;
            oldCameraPixelHeight = camera.pixelHeight;
            camera.orthographicSize = 1;
            ScreenToWorldXS = quavoza.YXMeshArray.TransformSizeFromScreenToWorld(camera, true, unity2dPixelsToUnits) * cameraZoomSize;
            camera.orthographicSize = cameraZoomSize;
        }
        return ScreenToWorldXS;
    }

	/// <summary>
	/// Keeps the camera view, given by the left-top and right-bottom anchors of its
	/// YXCameraAddPoint, in line with map anchors 1 and 2. Distances from the camera to its view
	/// edges are kept, so a clamped edge moves the camera by the overshoot; e.g. a camera at x 4
	/// with its view left edge at -1 and the map left edge at 0 moves to 5.
	/// </summary>
	private void clampCameraInMaps(Camera camera)
	{
		if (camera == null)
						return;
		YXCameraAddPoint cap = camera.GetComponent<YXCameraAddPoint>();
		if (cap == null)
						return;
		Vector3 leftAnchors=yxanchors.allAnchors[1].transform.position;
		Vector3 rightAnchors=yxanchors.allAnchors[2].transform.position;
		Vector3 LCAChors=cap.yxanchors.allAnchors[1].transform.position;
		Vector3 RCAchors=cap.yxanchors.allAnchors[2].transform.position;
 
		Transform cameraTran=camera.transform;
		Vector3 pos=cameraTran.position;
		if (ClampLeft || ClampRight)
		{
			float xLeft=pos.x - LCAChors.x; 
			float xRight= RCAchors.x-pos.x; 
			// When the view is wider than the map the test flips: the map is kept inside the view
			// rather than the view inside the map. Right is applied after left, so it wins if both
			// fire.
			if(camera.pixelWidth > boundSize2D.x)
			{
				if(ClampLeft && LCAChors.x > leftAnchors.x)
				{
					pos.x=leftAnchors.x + xLeft;
				}
				
				if(ClampRight && RCAchors.x < rightAnchors.x)	
				{
					pos.x=rightAnchors.x - xRight;
				}
			}
			else
			{
				if(ClampLeft && LCAChors.x < leftAnchors.x)
				{
					pos.x=leftAnchors.x + xLeft;
				}
				
				if(ClampRight && RCAchors.x > rightAnchors.x)	
				{
					pos.x=rightAnchors.x - xRight;
				}
			}
		}
		if (ClampTop || ClampBottom)
		{
			// Larger y is up: anchor 1 gives the top edge and anchor 2 the bottom. As
			// horizontally, a view taller than the map keeps the map inside it, and bottom wins
			// over top.
			float yTop=LCAChors.y - pos.y; 
			float yBottom= pos.y -RCAchors.y; 
			if(camera.pixelHeight > boundSize2D.y)
			{
				
				if(ClampTop && LCAChors.y < leftAnchors.y)
				{
					pos.y=leftAnchors.y - yTop;
				}
				
				if(ClampBottom && RCAchors.y > rightAnchors.y)	
				{
					pos.y=rightAnchors.y + yBottom;
				}
			}
			else
			{
				if(ClampTop && LCAChors.y > leftAnchors.y)
				{
					pos.y=leftAnchors.y - yTop;
				}
				
				if(ClampBottom && RCAchors.y < rightAnchors.y)	
				{
					pos.y=rightAnchors.y + yBottom;
				}
			}

		}
		cameraTran.position=pos;
	}
}
