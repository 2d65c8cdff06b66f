/*
 * Keeps sprite state for 2D frame-based animation, 3D sprites and Unity 2D sprites, and manages
 * these sprites through three shared static lists. Templates in maxSpriteType load data and images
 * once, keyed by data file name and image name. The per-index createSprite clones a template,
 * which shares its YXSpriteData, and fills the clone from per-index tables read through
 * mvs.getYXVar. Each frame, run advances the frame timer and frame index, and paint draws the
 * current action frame, either directly or through drawObject and a persistent GameObject. Frame
 * attributes are read from allActionFrameAttributes: [0] delay, [1] and [2] draw offsets, [3]
 * transform, [4] to [7] collision rect, [9] free-rect count, and [10] frame slot when present.
 */
using UnityEngine;
using System.Collections;
using quavoza;

public class BrewGameSprite : YXBaseSprite
{

    /// <summary>
    /// Anchor of the current frame slot saved by setAnchor, so that restoreAnchor can put it back.
    /// </summary>
    public Vector2 oldAnchor;
    /// <summary>
    /// True only after a setAnchor call that succeeded; restoreAnchor checks it and then clears it.
    /// </summary>
    public bool setAnchoring;
    public static bool create3DAsynchronousIng = false;

	/// <summary>
	/// Four floats kept as public state.
	/// </summary>
	public float[] lerpPos = new float[4];

	/// <summary>
	/// Replacement images returned by getImage in place of yxd.cutImg; they are used only while
	/// otherImgIndex is not -1.
	/// </summary>
	Image[] otherImg;
    int otherImgIndex = -1;

	/// <summary>
	/// 使用静态的数据
	/// </summary>
	public BrewGameSprite(bool createOhterData) //自己造数据的
	{
		// Type 0 resets everything. When createOhterData is true, it also creates a fresh
		// SpriteOtherData; otherwise sod stays null. yxd is not set here, so clone and the other
		// constructors assign it afterwards.
		init(0, createOhterData);
	}

	/// <summary>
	/// Public flag; set to false at creation.
	/// </summary>
	public bool createImageInDraw = false;

    /// <summary>
    /// Set only by clone. A clone shares its template's yxd, so dispose skips disposing yxd when
    /// this is true.
    /// </summary>
    public bool isclone;

    /// <summary>
    /// When true, run advances one frame on every call and ignores the frame delay.
    /// </summary>
    public bool addSpeed;

    /// <summary>
    /// The load parameters are passed to YXSpriteData. zoomImage then rescales the cut image when
    /// zoomimg is set, and the flag is stored so that a later lazy createImage can zoom the same
    /// way.
    /// </summary>
    public BrewGameSprite(bool isunity2dSprite,
                          string dataFileName1,
                          string imgFileName = null,
                          bool createOhterData = true,
                          bool zoomimg = false,
                          float srcWidth1 = -1,
                          float srcHeight1 = -1,
                          float desWidth1 = -1,
                          float desHeight1 = -1,
                          int p3 = 0,
						  bool asynchronous1 = false,
	                      bool autoZoom = true,
	                      string rootFolderName = null,
	                      int cutTotal = 1)
    {
        // Set before YXSpriteData is built, because this sprite is passed to it and it receives
        // the same flag.
        isUnity2dSprite = isunity2dSprite;
		yxd = new YXSpriteData(this, isunity2dSprite, dataFileName1, imgFileName, srcWidth1, srcHeight1, desWidth1, desHeight1, p3, asynchronous1, autoZoom, rootFolderName, cutTotal);
        init(0, createOhterData);
        if (zoomimg)
        {
            zoomImage();
        }
        yxd.zommImg = zoomimg;
    }


	/// <summary>
	/// Builds from byte arrays that are already loaded and from sprite tables, not from file names.
	/// init and zooming follow the same order as in the file-name constructor.
	/// </summary>
	public BrewGameSprite(bool isunity2dSprite, 
	                      string dataFileName1, string imgFileName, byte[] dataFile, byte[] imgFile, 
						  object[] allSprites,
						  int[][] unity2dSprites1,
	                      bool createOhterData = true, 
	                      bool zoomimg = false, 
	                      int p3 = 0,
	                      bool asynchronous1 = false)
	{
		isUnity2dSprite = isunity2dSprite;
		yxd = new YXSpriteData(this, isunity2dSprite, dataFileName1, imgFileName, dataFile, imgFile, p3, asynchronous1, allSprites, unity2dSprites1);
		init(0, createOhterData);
		if (zoomimg)
		{
			zoomImage();
		}
		yxd.zommImg = zoomimg;
	}

    /// <summary>
    /// Templates created by the lookup createSprite and by getTypeSprite. Each holds loaded data
    /// that clones share.
    /// </summary>
    public static Vector maxSpriteType = new Vector();//最大类型
    /// <summary>
    /// Instances that paintAllSprite and runAllSprite walk in order. getSpriteFromAddress also
    /// searches this list.
    /// </summary>
    public static Vector allSprites = new Vector();//全部 
    /// <summary>
    /// Sprites registered by setLinkSprite with addToOtherSprite; dispose removes a sprite from
    /// here.
    /// </summary>
    public static Vector otherSprites = new Vector();//其他 

    /// <summary>
    /// Loaded frame and action data. Clones share the template's instance by reference.
    /// </summary>
    public YXSpriteData yxd;
    public SpriteOtherData sod;
    public LinkSpriteData lsd;

	public bool canShow = true;

	public bool canChangeFrame = false;

    public bool cycle = true;

	public bool isplayactonend = false;

	/// <summary>
	/// Index into the action tables; setActionTo and setActionToActionType set it.
	/// </summary>
	public int actionIndex = 0;

	/// <summary>
	/// Frame within the current action. run advances it, and it wraps to 0 only while cycle is
	/// true.
	/// </summary>
	int actionFrameIndex = 0;

	/// <summary>
	/// Time gathered toward the current frame's delay, held in a one-element array. It is passed to
	/// MathC.updataTime and reset to 0 whenever the frame steps or the action changes.
	/// </summary>
	public long[] actionFrameDelay = new long[1];

	/// <summary>
	/// Integer screen position. The free-rect and collision helpers add it to local rects.
	/// </summary>
	int x = 0, y = 0;

    float z = 0;

	public int direction = 0;

    public int moveTodirection = 0;

	/// <summary>
	/// Current action type. The actionTypes table maps it, together with direction, to actionIndex.
	/// </summary>
	int actionType = 0;

    public int speed = 2;

    /// <summary>
    /// Copies of speed, narrowed to sbyte by setSpeed and init.
    /// </summary>
    public sbyte[] speeds = new sbyte[2];

    public int spIndex = -1;

	public int spType = 0;          //武将,强盗,装饰... //sprite's spType

	public int aiType = 0;

	public sbyte moveType = 0;

	public int life;

	public int maxlife;  //最大生命值

	public bool isbyattack;

	public int attackzi;

	public int addAttackzi;

    public short attackArea;     //攻击范围

    public bool deaddisappear = true;   //是否死后消失

    public bool canDestroy = true;

	public int frameDelayOff = 0;

    public bool isActive = false;

	public int state=0;

	/// <summary>
	/// Set to 0 by init.
	/// </summary>
	public sbyte moveSpType = 0;

    public YX3DSprite sp3d;

	 public GameObject sp2dObject;

    public bool isUnity2dSprite = false;

    /// <summary>
    /// Zoom used by getZoomRate for Unity 2D sprites. The mesh array's zoom is used otherwise.
    /// </summary>
    Vector2 unity2dzoomRate = Vector2.one;

    /// <summary>
    /// Marks tempMeshList, the next field, as not serialized.
    /// </summary>
    [System.NonSerialized]

    System.Collections.Generic.List<Mesh> tempMeshList = new System.Collections.Generic.List<Mesh>();

    /// <summary>
    /// Type 0 is a full reset: it rebuilds or drops sod, and resets identity, AI, speed and attack
    /// fields and the replacement image. Types 0 and 1 both reset animation state, position and
    /// direction, and re-init sod if present. Any other type changes nothing.
    /// </summary>
    public void init(int type, bool createOhterData)
    {
        if (type == 0)
        {

            if (createOhterData)
            {
                sod = new SpriteOtherData(this);
            }
            else
            {
                sod = null;
            }
            lsd = null;
            spIndex = -1;
            moveType = 0;
            spType = 0;
            aiType = 0;
            canShow = true;
            isActive = false;
            deaddisappear = true;
            canDestroy = true;
            frameDelayOff = 0;
            speed = 2;
            // speeds mirrors speed, narrowed to sbyte.
            speeds[0] = speeds[1]=(sbyte)speed;
            attackArea = 0;
            attackzi = addAttackzi = 0;
            moveSpType = 0;

            otherImg = null;
            otherImgIndex = -1;
        }
        if (type == 0 || type == 1)
        {

            cycle = true;

        	isplayactonend = false;

			actionIndex = 0;

			actionFrameIndex = 0;

			actionFrameDelay[0] = 0;

			x = 0;

			y = 0;

			direction = 0;

            moveTodirection = 0;

			actionType = 0;

			canChangeFrame = false;

			state = 0;

            // sod is re-initialised only after it may have been created above in the type 0
            // branch.
            if (sod != null)
            {
                sod.init();
            }
        }
    }
	/// <summary>
	/// Reference resolution that setReferSizeAndZoomRate divides the screen size by.
	/// </summary>
	public Vector2 referSize = new Vector2(1136,640);

	/// <summary>
	/// Zoom is screen size over reference size on each axis; for example, a width of 2272 over 1136
	/// gives an x zoom of 2.
	/// </summary>
	public void setReferSizeAndZoomRate(Vector2 size)
	{
		referSize = size;
		setZoomRate(yxpublic.pwidth() / referSize.x, yxpublic.pheight() / referSize.y);
	}

	/// <summary>
	/// Disposes every sprite in allSprites and in maxSpriteType and empties both lists, then
	/// disposes the sprites in otherSprites.
	/// </summary>
	public static void clearAllSprite()//清除掉全部的sprite
	{
		for (int i = 0; i < allSprites.size(); i++)
		{
			BrewGameSprite bs1 = (BrewGameSprite)allSprites.elementAt(i);
			if (bs1 != null)
			{
				bs1.dispose();
			}
        }
		// Cleared only after the loop, so indices stay stable while each sprite is disposed.
		allSprites.removeAllElements();
		for (int i = 0; i < maxSpriteType.size(); i++)
		{
			BrewGameSprite bs1 = (BrewGameSprite)maxSpriteType.elementAt(i);
			if (bs1 != null)
			{
				bs1.dispose();
			}
		}
		maxSpriteType.removeAllElements();
		// Walks backwards because dispose removes the sprite from otherSprites. A forward loop
		// would skip the element that moves into the freed slot.
		for (int i = otherSprites.size() - 1; i >= 0; i--)
		{
			BrewGameSprite bs1 = (BrewGameSprite)otherSprites.elementAt(i);
			if (bs1 != null)
			{
				bs1.dispose();
			}
		}
	}

    /// <summary>
    /// Loads the cut image lazily on the first call, using the image name plus ".png". When loading
    /// fails, canCreateImg becomes false, so later calls return null without trying again.
    /// </summary>
    public Image createImage()
    {
        if (yxd.cutImg == null && yxd.canCreateImg)
        {
			string cutPng = yxd.imageName + ".png";
			yxd.cutImg = Image.createImage(cutPng, false, false, false);

            // zoomImage runs only when loading succeeded and the sprite data asks for zooming.
            if (yxd != null && yxd.cutImg != null && yxd.zommImg)
            {
                zoomImage();
            }
            if (yxd.cutImg == null)
            {
                yxd.canCreateImg = false;
            }
        }
        return yxd.cutImg;
    }

	/// <summary>
	/// Releases owned resources in order: list membership, sprite data (not for clones), sod, link
	/// data, the 3D sprite (only when yxpublic.clear3DSprite allows), GameObjects, and detached
	/// meshes.
	/// </summary>
	public override void dispose()
	{
		otherSprites.removeElement(this);

        // Clones share the template's yxd. Disposing it here would break the template and every
        // other clone of it.
        if (!isclone)
        {
            if (yxd != null)
            {
                yxd.dispose();
            }
            yxd = null;
        }

        if (sod != null)
        {
            sod.dispose();
            sod = null;
        }

        if (lsd != null)
		{
            lsd.dispose();
            lsd = null;
        }

        if (sp3d != null && yxpublic.clear3DSprite)
		{
            sp3d.dispose();
            sp3d = null;
        }

         if (sp2dObject != null)
        {
            yxpublic.Destroy(sp2dObject);
            sp2dObject = null;
        }

        clearTempMeshList();

         if (unity2dFrameGameObject != null)
        {
            yxpublic.Destroy(unity2dFrameGameObject);
        }
    }

    /// <summary>
    /// Hides the sprite, sets life to 0 and writes sod.attribute[5] and [0]. sod must exist,
    /// because it is not null-checked.
    /// </summary>
    public void commitSuicide()
    {
        setVisible(false);
        life = 0;
        sod.attribute[5] = -1;
        sod.attribute[0] = 2;
    }

	/// <summary>
	/// Destroys every mesh queued by clearFrame and empties the list. An empty list returns at
	/// once.
	/// </summary>
	public void clearTempMeshList()
	{
		if (tempMeshList.Count <= 0)
			return;
		
		for (int i=0;i<tempMeshList.Count;i++)
		{
			yxpublic.Destroy(tempMeshList[i]);
		}
		tempMeshList.Clear();
	}

	//读取图片完成前的,3D sprite 是否在异步载入中
	public static bool isAsynchronous(int taspindex)
	{
		// Per-sprite-index flags from the mvs table; taspindex must be within its length.
		bool[] asynchronousArr1 = (bool[])mvs.getYXVar(92);
		return asynchronousArr1[taspindex];
	}

	/// <summary>
	/// Per-index value from the mvs table. createSprite passes it through as the p3 load argument.
	/// </summary>
	public static sbyte spriteType3dOr2d(int taspindex)
	{
		sbyte[] spriteType1 = (sbyte[])mvs.getYXVar(89);
		return spriteType1[taspindex];
	}

	/// <summary>
	/// Coroutine that clears YX3DSprite.tempSprites and waits for the named 3D sprite to load on
	/// the canvas's coroutine runner. Only then does it clear create3DAsynchronousIng.
	/// </summary>
	public static IEnumerator createSprite3dGameObject(int taspIndex)
	{
		YX3DSprite.tempSprites = null;
		string[] spriteNames = (string[])mvs.getYXVar(14);
		string name1 = spriteNames[taspIndex];

		// The yield waits until the nested load coroutine finishes, so the flag below is cleared
		// only after loading.
		yield return YXCanvas.canvas.StartCoroutine(YX3DSprite.yb_asynchronousloadUnity3dSprite(name1));

		create3DAsynchronousIng = false;
	}

    /// <summary>
    /// 设计的时候需要使用的
    /// </summary>
    public static BrewGameSprite createSprite(int taspindex, int cx1, int cy1, bool createObject = false, string objectname = null, string spriteFileName = null, bool setSize = true, Camera camera = null, bool is2dCamera = true)
	{
        // Zoom and size arguments are -1 and false unless the table below has an entry for this
        // index.
        bool createOhterData= true;
        bool zoomimg = false;
        int srcWidth = -1;
        int srcHeight = -1;
        int desWidth = -1;
        int desHeight = -1;
        if (mvs.getYXVar(47) != null)
        {
            short[][] canclicks = (short[][])mvs.getYXVar(47);
            short[] canclick = canclicks[taspindex];
            if (canclick != null)
            {
                // The per-index short array is read as: [0] == 1 for zooming, then source width
                // and height, then destination width and height.
                zoomimg = canclick[0] == 1;
                srcWidth = canclick[1];
                srcHeight = canclick[2];
                desWidth = canclick[3];
                desHeight = canclick[4];
            }
        }
        sbyte[] viewChange = (sbyte[])mvs.getYXVar(22);//视觉变换
        sbyte[] initActionIndex = (sbyte[])mvs.getYXVar(20);
        sbyte[] initializeActionType = (sbyte[])mvs.getYXVar(33);
        bool[] actionFrameend = (bool[])mvs.getYXVar(17);
        bool[] isallcreat = (bool[])mvs.getYXVar(15);
        int[] spriteLife = (int[])mvs.getYXVar(24);//精灵生命
        int[] xAttack = (int[])mvs.getYXVar(25);
        int[] freeRect = (int[])mvs.getYXVar(26);
        int[] spType = (int[])mvs.getYXVar(16);
        int[][] attackda = (int[][])mvs.getYXVar(27);
        int[] delaytimes = (int[])mvs.getYXVar(28);//延时
        int[][] attackSpeeds = (int[][])mvs.getYXVar(34);//攻击速度
        sbyte[] isallowsoverturn = (sbyte[])mvs.getYXVar(38);
        sbyte[] spriteType = (sbyte[])mvs.getYXVar(41);


        // The table name can be overridden by spriteFileName; the index-based tables are still
        // read with taspindex.
        string[] spriteNames = (string[])mvs.getYXVar(14);
        string spName = spriteNames[taspindex];
		if (spriteFileName != null)
			spName = spriteFileName;


		BrewGameSprite bs = null;
		// Gets a clone of the template for this name and adds it to allSprites; the lookup
		// template is created if needed.
		bs = createSprite(spName, null, taspindex,createOhterData, zoomimg, srcWidth, srcHeight, desWidth, desHeight, spriteType3dOr2d(taspindex), isAsynchronous(taspindex));
        bs.spIndex = taspindex;
        bs.setpos(new Vector2(cx1, cy1));
        string[] animationArray = (string[])mvs.getYXVar(23);
        if (animationArray != null)
        {
            string otherSp = animationArray[taspindex];
            if (otherSp != null)
            {
                // Links the sprite named in the table, using scale, without adding this sprite to
                // otherSprites.
                bs.setLinkSprite(otherSp,true,false);
            }
        }
        int[] SpeedValue = (int[])mvs.getYXVar(21);
        if (SpeedValue != null)
        {
            bs.setSpeed(SpeedValue[taspindex]);
        }
        else
        {
            bs.setSpeed(2);
        }

	    if (viewChange != null)
	    {
            bs.sod.attribute[5] = viewChange[taspindex];
	    }
	    else
	    {
            bs.sod.attribute[5] = 0;
	    }

	    if (initActionIndex != null)
	    {
		    // The first table supplies the action type and the second goes in as the direction,
		    // with change mode 0.
		    sbyte type = initActionIndex[taspindex];
		    sbyte type2 = initializeActionType[taspindex];
            bs.setActionToActionType(type, 0, type2);
	    }
	    else
	    {
            bs.setActionToActionType(0, 0, 0);
	    }

        if (spType != null)
        {
            bs.spType = spType[taspindex];
        }
        // These three tables and isallowsoverturn below are read without a null check, so they
        // must be present for this index.
        bs.deaddisappear = actionFrameend[taspindex];
        bs.canDestroy = isallcreat[taspindex];
		if (spriteLife != null)
		{
            bs.life = bs.maxlife = spriteLife[taspindex];
		}

		if (xAttack != null)
		{
            bs.attackzi = xAttack[taspindex];
            bs.addAttackzi = 0;
        }

        bs.attackArea = 0;
		if (freeRect != null)
		{
            bs.attackArea = (short)freeRect[taspindex];
        }
        if (attackda != null)
        {
            int[] att = attackda[taspindex];
            bs.sod.attribute64[5] = att[0];
            bs.sod.attribute64[6] = att[1];
        }
        // Picks a value from the minimum in [5] plus MathC.getrandom of the span. For example, a
        // minimum of 10 and a maximum of 20 give 10 + MathC.getrandom(10). This runs even when the
        // table is absent and [5] and [6] keep their earlier values.
        bs.sod.attribute64[4] = bs.sod.attribute64[5] + MathC.getrandom((int)(bs.sod.attribute64[6] - bs.sod.attribute64[5]));
        bs.sod.attribute64[3] = 0;
        if (attackSpeeds != null)
        {
            int[] aSpeed = attackSpeeds[taspindex];
            bs.sod.attribute64[11] = aSpeed[0];        //攻击速度
            bs.sod.attribute64[12] = aSpeed[1];               
        }
        // Same pattern for the pair in [11] and [12], stored in [10], with [9] reset to 0.
        bs.sod.attribute64[10] = bs.sod.attribute64[11] + MathC.getrandom((int)(bs.sod.attribute64[12] - bs.sod.attribute64[11]));
        bs.sod.attribute64[9] = 0;
        bs.sod.attribute[6] = 0;
        if (delaytimes != null)
        {
            bs.sod.attribute[6] = delaytimes[taspindex];                 //延时休息
        }
        bs.sod.attribute[4] = 0;
		sbyte[] colourChanges = (sbyte[])mvs.getYXVar(32);
        bs.sod.attribute[7] = 0;
        if (colourChanges != null)
        {
            bs.sod.attribute[7] = colourChanges[taspindex];
        }
        bs.moveType = isallowsoverturn[taspindex];
        if (spriteType != null)
        {
            bs.sod.attribute[17] = spriteType[taspindex];
        }
        else
        {
            // 10 is used for [17] when the per-index table is absent.
            bs.sod.attribute[17] = 10;
        }
		if (bs.sp3d != null)
		{
			bs.sp3d.init();
		}
        if (bs.sod != null)
        {
            // Runs after all sod attributes above are filled in.
            bs.sod.initWidthScript();
		}
		if (setSize)
		{
			bs.setSize(camera, is2dCamera);
		}

		if (createObject)
		{
			// Uses the position set by setpos above, so the GameObject is created at (cx1, cy1).
			bs.createObject(bs.x, bs.y, bs.z, objectname);
		}
		return bs;
	}

    /// <summary>
    /// 清除掉所有的原始模板
    /// </summary>
    public static void clearTypeSprite()
    {
        for (int i = 0; i < maxSpriteType.size(); i++)
        {
            BrewGameSprite typeSprite = (BrewGameSprite)maxSpriteType.elementAt(i);
            if (typeSprite == null)
                continue;
            bool canDel = true;
            Vector[] allVs = { allSprites, otherSprites }; 
            for (int j = 0; j < allVs.Length; j++)
            {
                Vector allv = allVs[j];
                for (int k = 0; k < allv.size(); k++)
                {
                    BrewGameSprite sprite = (BrewGameSprite)allv.elementAt(k);
                    if (sprite == null)
                        continue;
                    if (typeSprite != null && typeSprite.yxd == sprite.yxd)
                    {
                        canDel = false;
                        break;
                    }
                    else if (typeSprite.yxd.dataFileName != null && typeSprite.yxd.dataFileName.Equals(sprite.yxd.dataFileName)
                        && typeSprite.yxd.imageName != null && typeSprite.yxd.imageName.Equals(sprite.yxd.imageName))
                    {
                        canDel = false;
                        break;
                    }
                    else if (sprite.lsd != null && sprite.lsd.linkSprite != null)
                    {
                        for (int m = 0; m < sprite.lsd.linkSpriteTotal; m++)
                        {
                            if (sprite.lsd.linkSprite[m] == null)
                                continue;
                            if (sprite.lsd.linkSprite[m] == typeSprite)
                            {
                                canDel = false;
                                break;
                            }
                        }
                    }
                    if (!canDel)
                        break;
                }
                if (!canDel)
                    break;
            }
            if (canDel)
            {
                typeSprite.dispose();
                maxSpriteType.removeElementAt(i);
                // Steps back after removal so the element that shifts into index i is checked
                // next.
                i--;
            }
        }

    }
    /// <summary>
    /// Clones the template for the file and adds the clone to allSprites. When p3 is 0 and the
    /// template has no action table yet, the table is built from the mvs data for sindex. It is
    /// then copied to every sprite in allSprites with the same image name.
    /// </summary>
    private static BrewGameSprite createSprite(string datafilename, string imgfilename1, int sindex, bool createOhterData, bool zoomimg, int srcWidth1, int srcHeight1, int desWidth1, int desHeight1, int p3, bool asynchronous1)//精灵小类
    {
        int[] index = { -1 };
        BrewGameSprite tempSprite = createSprite(datafilename, index, imgfilename1, createOhterData, zoomimg, srcWidth1, srcHeight1, desWidth1, desHeight1, true, p3, asynchronous1);
        allSprites.add(tempSprite);
        // index[0] is filled by the lookup createSprite with the template's position in
        // maxSpriteType.
        if (index[0] != -1 && p3 == 0)
        {
            BrewGameSprite typeSprite = (BrewGameSprite)maxSpriteType.elementAt(index[0]);
            if (typeSprite.yxd.actionTypes == null)
            {
                int[] actionLen = new int[1];
                int[] directionLen = new int[1];
                byte[][] actions1 = getActionData(datafilename, actionLen, directionLen, sindex);
                typeSprite.yxd.setActionType(actions1, actionLen[0], directionLen[0], true);
                // Clones made before the table existed share yxd or a matching image name, so they
                // receive the new table here too.
                for (int j = 0; j < allSprites.size(); j++)
                {
                    BrewGameSprite sp = (BrewGameSprite)allSprites.elementAt(j);
                    if (sp == null)
                    {
                        continue;
                    }
                    if (typeSprite.yxd.imageName.Equals(sp.yxd.imageName))
                    {
                        sp.yxd.actionTypes = typeSprite.yxd.actionTypes;
                    }
                }
            }
        }
        return tempSprite;
    }

    /// <summary>
    /// Unflattens the action list for sindex into actions by directions. directionLen[0] and
    /// actionLen[0] are output values. For example, 8 entries with 4 directions give 2 actions, and
    /// actions[1][2] takes entry 6. directionLens[sindex] must not be 0.
    /// </summary>
    public static byte[][] getActionData(string datafilename, int[] actionLen, int[] directionLen, int sindex)
    {
        byte[][] actions = null;
        int[][] sa = (int[][])mvs.getYXVar(19);
        int[] directionLens = (int[])mvs.getYXVar(18);
        directionLen[0] = directionLens[sindex];
        int[] ach = sa[sindex];
        actionLen[0] = sa[sindex].Length / directionLen[0];
        
        actions = new byte[actionLen[0]][];

        for (int i = 0; i < actionLen[0]; i++)
        {
            actions[i] = new byte[directionLen[0]];
            for (int j = 0; j < directionLen[0]; j++)
            {
                actions[i][j] = (byte)ach[(i * directionLen[0] + j)];
            }
        }
        return actions;
    }

    /// <summary>
    /// Like the static variant, but it takes a ready-made action table. It sets canDelActions[0] to
    /// false when the template takes that table, and returns the new sprite's index in allSprites.
    /// </summary>
    private int createSprite(string datafilename, byte[][] actions, int actionLen, int directionLen, bool[] canDelActions, bool setActionType, int p3, bool asynchronous1)//精灵小类
    {
        int[] index = { -1 };
        BrewGameSprite tempSprite = createSprite(datafilename, index, null, true, false, -1, -1, -1, -1, true, p3, asynchronous1);
        allSprites.add(tempSprite);
        if (index[0] != -1)
        {
            BrewGameSprite typeSprite = (BrewGameSprite)maxSpriteType.elementAt(index[0]);
            if (typeSprite.yxd.actionTypes == null)
            {
                typeSprite.yxd.setActionType(actions, actionLen, directionLen, setActionType);
                canDelActions[0] = false;
                for (int i = 0; i < allSprites.size(); i++)
                {
                    BrewGameSprite sp = (BrewGameSprite)allSprites.elementAt(i);
                    if (sp == null)
                    {
                        continue;
                    }
                    if (typeSprite.yxd.imageName.Equals(sp.yxd.imageName))
                    {
                        sp.yxd.actionTypes = typeSprite.yxd.actionTypes;
                    }
                }
            }
        }

        return allSprites.size() - 1;
    }

	/// <summary>
	/// Returns the template with the same image and data file names, or creates and registers one.
	/// No clone is made and no names are trimmed.
	/// </summary>
	public static BrewGameSprite getTypeSprite(string datafilename, string imgfilename1, bool createOhterData, bool zoomimg, float srcWidth1, float srcHeight1, float desWidth1, float desHeight1, bool asynchronous1)
	{

        for (int i = 0; i < maxSpriteType.size(); i++)
        {
            BrewGameSprite sp = (BrewGameSprite)maxSpriteType.elementAt(i);
            // Inside the search, a null image name takes the data file name. With no templates
            // yet, the constructor gets the null as given.
            if (imgfilename1 == null)
                imgfilename1 = datafilename;
            if (imgfilename1.Equals(sp.yxd.imageName) && datafilename.Equals(sp.yxd.dataFileName))
            {
                return sp;
            }
        }
		BrewGameSprite tempSprite = new BrewGameSprite(false, datafilename,  imgfilename1,  createOhterData, zoomimg, srcWidth1, srcHeight1, desWidth1, desHeight1, 0, asynchronous1);
        maxSpriteType.add(tempSprite);
		return tempSprite;
	}

	/// <summary>
	/// 创建精灵类型
	/// </summary>
	static BrewGameSprite createSprite(string datafilename, int[] cloneIndex, string imgfilename1, bool createOhterData, bool zoomimg, int srcWidth1, int srcHeight1, int desWidth1, int desHeight1, bool cloneType, int p3, bool asynchronous1)
    {

        if (datafilename != null)
        {
            datafilename = datafilename.Trim();
        }
        if (imgfilename1 != null)
        {
            imgfilename1 = imgfilename1.Trim();
        }
        for (int i = 0; i < maxSpriteType.size(); i++)
        {
            BrewGameSprite sp = (BrewGameSprite)maxSpriteType.elementAt(i);
            if (imgfilename1 == null)
                imgfilename1 = datafilename;
            if (imgfilename1.Equals(sp.yxd.imageName) && datafilename.Equals(sp.yxd.dataFileName))
            {
                cloneIndex[0] = i;
                if (cloneType)
                    return clone(sp);
                else
                    return sp;
            }
        }
        BrewGameSprite tempSprite = new BrewGameSprite(false, datafilename, imgfilename1, createOhterData, zoomimg, srcWidth1, srcHeight1, desWidth1, desHeight1, p3, asynchronous1);
        maxSpriteType.add(tempSprite);
        cloneIndex[0] = maxSpriteType.size() - 1;
        if (cloneType)
        {
            BrewGameSprite tbgs = clone(tempSprite);
            return tbgs;
        }
        return tempSprite;
    }

	/// <summary>
	/// Makes a new sprite that shares sp's yxd and copies its animation, position, direction and
	/// speed state. It gets a fresh sod from the constructor, its own YX3DSprite for 3D types, and,
	/// for Unity 2D, an instantiated copy of sp's frame GameObject. Null input returns null.
	/// </summary>
	public static BrewGameSprite clone(BrewGameSprite sp, bool createUnity2dGameObject = true)
	{
        if (sp == null)
        {
            return null;
        }
        BrewGameSprite tempSprite = new BrewGameSprite(true);
        tempSprite.isUnity2dSprite = sp.isUnity2dSprite;
        tempSprite.unity2dzoomRate = sp.unity2dzoomRate;
        tempSprite.spIndex = sp.spIndex;
        tempSprite.yxd = sp.yxd;
        tempSprite.isclone = true;

        tempSprite.actionIndex = sp.actionIndex;
        tempSprite.actionFrameIndex = sp.actionFrameIndex;
        tempSprite.x = sp.x;
        tempSprite.y = sp.y;
        tempSprite.direction = sp.direction;
        tempSprite.moveTodirection = sp.moveTodirection;
        tempSprite.actionType = sp.actionType;
        tempSprite.speed = sp.speed;
        tempSprite.speeds[0] = sp.speeds[0];
        tempSprite.speeds[1] = sp.speeds[1];
        tempSprite.frameDelayOff = sp.frameDelayOff;

        // yxd is dereferenced before the null test below, so sp must have sprite data.
        if (tempSprite.yxd.is3dType == 1)
        {
			bool asynchrnousLoadSp = false;
			if(tempSprite.yxd != null)
			{
				asynchrnousLoadSp = tempSprite.yxd.asynchronous;
			}
            tempSprite.sp3d = new YX3DSprite(tempSprite,asynchrnousLoadSp);
        }
        if (tempSprite.isUnity2dSprite && createUnity2dGameObject)
        {
            tempSprite.unity2dFrameGameObject = GameObject.Instantiate(sp.unity2dFrameGameObject) as GameObject;
        }
        return tempSprite;

    }

    /// <summary>
    /// Appends sp and returns its index in allSprites.
    /// </summary>
    public static int cloneToAllSprites(BrewGameSprite sp)
    {
        allSprites.add(sp);
        return allSprites.size() - 1;
    }

	/// <summary>
	/// Truncates toward zero: 1.7 gives 1 and -1.7 gives -1.
	/// </summary>
	public void setFrameDelayOff(float add)
	{
		frameDelayOff = (int)add;
	}

    /// <summary>
    /// -1 for either argument uses the current action type or direction, then looks up
    /// actionTypes[type][direction].
    /// </summary>
    public int getActionIndexFromActionType(int actionType1 = -1, int direction1 = -1)
    {
        if (actionType1 == -1)
        {
            actionType1 = this.actionType;
        }
        if (direction1 == -1)
        {
            direction1 = this.direction;
        }
        int actionIndex1 = yxd.actionTypes[actionType1][direction1];
        return actionIndex1;
    }

	/// <summary>
	/// 动作的总数量 -> actionTotal
	/// </summary>
	public int getActionSize()
	{
		return yxd.actionTotal;
	}

	/// <summary>
	/// 获得当前动作下的动作帧动作帧 -> actionFrameTotals[]
	/// </summary>
	public int getActionTotal(int actionIndex1)
	{
		// -1 uses the current action.
		if (actionIndex1 == -1)
		{
			actionIndex1 = this.actionIndex;
		}
		return yxd.actionFrameTotals[actionIndex1];
	}

	/// <summary>
	/// 延时时间 -> allActionFrameAttributes[][][0]
	/// </summary>
	public int getDelayTimes(int actionIndex1, int actionFrameIndex1)
	{
		if (actionIndex1 == -1)
		{
			actionIndex1 = this.actionIndex;
		}
		if (actionFrameIndex1 == -1)
		{
			actionFrameIndex1 = this.actionFrameIndex;
		}
		int de = yxd.allActionFrameAttributes[actionIndex1][actionFrameIndex1][0] + frameDelayOff;
		if (de < 0)
		{
			de = 0;
		}
		return de;
	}

	/// <summary>
	/// Paints every sprite in allSprites, in list order, with no added angles.
	/// </summary>
	public static void paintAllSprite(YXGraphics g)
	{
		for (int i = 0; i < allSprites.size(); i++)
		{
            BrewGameSprite sp = (BrewGameSprite)allSprites.elementAt(i);                //class[] for sprites
            sp.paint(g,Vector3.zero);
		}
	}

	/// <summary>
	/// Runs every sprite in allSprites, in list order, with default arguments.
	/// </summary>
	public static void runAllSprite()
	{
		for (int i = 0; i < allSprites.size(); i++)
		{
            BrewGameSprite sp = (BrewGameSprite)allSprites.elementAt(i);                //class[] for sprites
			sp.run();
		}
	}

    public	void paint(YXGraphics g,Vector3 addAngles,bool showFreeRect=false,float z=0,bool drawNow=false,bool onlyChange=true,bool clearMesh=false,bool updataLast=false,bool createObject=false,string objectsName=null,bool objectDraw=false,float addAngle = 0)
	{
		// Hidden sprites draw nothing, including their links and sod.
		if (!canShow)
		{
			return;
		}
        if (lsd != null)
        {
            // Link sprites painted with true come before the main frame and those with false come
            // after, so they layer behind and in front.
            lsd.paintLinkSp(g,true, z, drawNow, onlyChange);
        }
        // When a persistent sp2dObject exists, runObject drives it, so the frame is drawn here
        // only if objectDraw forces it.
        if (objectDraw || sp2dObject == null)
        {
            drawActionFrame(g, actionIndex, actionFrameIndex, this.x, this.y, showFreeRect, addAngles, z, drawNow, onlyChange, clearMesh, updataLast, createObject, objectsName, addAngle);
        }
        
        if (lsd != null)
        {
            lsd.paintLinkSp(g,false, z, drawNow, onlyChange);
        }

		if (showFreeRect)
		{
            // Shows the current collision rect, zoomed and moved to the sprite's position.
            float[] collidesRects = new float[4];
            getActionCollides(collidesRects, -1, -1, true);
            g.drawRect((collidesRects[0]),
                       (collidesRects[1]), 
                       (collidesRects[2]), 
                       (collidesRects[3]));
		}

        if (sod != null)
        {
            sod.paint(g, addAngles, showFreeRect, z, drawNow, onlyChange, clearMesh, updataLast, createObject, objectsName, objectDraw, addAngle);
        }
    }

    public void drawActionFrame(YXGraphics g, int selectAction, int selectFame, int x, int y, bool showFreeRect, Vector3 addAngles, float z = 0, bool drawNow = false, bool onlyChange = false, bool clearMesh = false, bool updataLast = false, bool createObject = false, string objectsName = null, float addAngle = 0)
    {
        // Draws one action frame. Unity 2D sprites activate the child of unity2dFrameGameObject
        // named after the frame slot and update its sorting order. Other sprites go through
        // drawFrame, using the frame's transform from attribute [3].
        if (yxd != null && yxd.allActionFrameAttributes != null)
        {
            int actionFrameIndex = getActionFrameToFrameIndex(selectAction, selectFame);
            if (isUnity2dSprite)
            {
                if (unity2dFrameGameObject == null)
                {
                    return;
                }
                // Children are named with the frame slot number. A frame without slot [10] gives
                // -1, and no child matches it.
                Transform tran = unity2dFrameGameObject.transform.FindChild(actionFrameIndex + string.Empty);
                if (tran != null)
                {
                    // Only one frame child is active at a time. The previous one is turned off
                    // when the slot changes.
                    if (unity2dBeforeFrameObject != tran)
                    {
                        if (unity2dBeforeFrameObject != null)
                        {
                            unity2dBeforeFrameObject.SetActive(false);
                        }
                        unity2dBeforeFrameObject = tran.gameObject;
                        tran.gameObject.SetActive(true);
                    }
                    tran.gameObject.SetActive(true);
                    int cacCount = tran.GetChildCount();
                    for (int i = 0; i < cacCount; i++)
                    {
                        Transform temCac = tran.GetChild(i);
                        SpriteRenderer temCacSprite = temCac.gameObject.GetComponent<SpriteRenderer>();
                        // Every SpriteRenderer under the frame gets the current value from
                        // yxpublic.getUnity2dZ(). Each child must have a SpriteRenderer.
                        temCacSprite.sortingOrder = yxpublic.getUnity2dZ();
                    }
                }
                return;
            }
            drawFrame(g, actionFrameIndex, x, y, yxd.allActionFrameAttributes[selectAction][selectFame][3], addAngles, z, drawNow, onlyChange, clearMesh, updataLast, selectAction, selectFame, createObject, objectsName, addAngle);
		}
    }

	/// <summary>
	/// 获得帧对应layaout中的Index,如果layaout无配置返回-1
	/// </summary>
    public int getActionFrameToFrameIndex(int selectAction = -1,int selectFame=-1)
    {

        if (yxd.allActionFrameAttributes != null)
        {
            if (selectAction == -1)
            {
                selectAction = actionIndex;
            }
            if (selectFame == -1)
            {
                selectFame = this.actionFrameIndex;
            }
            int actionFrameIndex = yxd.allActionFrameAttributes[selectAction][selectFame].Length;
            if (actionFrameIndex > 10)
            {
                actionFrameIndex = yxd.allActionFrameAttributes[selectAction][selectFame][10];
            }
            else
            {
                actionFrameIndex = -1;
            }
            return actionFrameIndex;
        }
        return -1;
    }

    /// <summary>
    /// Advances animation by one tick. It waits out the current frame's delay, then steps the
    /// frame. At the last frame it wraps to 0 when cycle is true and marks the action as ended. It
    /// then updates the GameObject and sod.
    /// </summary>
    public void run(bool objectrun = true, bool setPos = false)
    {
        if (yxd == null)
        {
            return;
        }
        if (yxd.allActionFrameAttributes == null)
        {
            return;
        }

        // Same clamped delay as getDelayTimes, computed inline.
        int frameDelay = yxd.allActionFrameAttributes[actionIndex][actionFrameIndex][0] + frameDelayOff;
        if (frameDelay < 0)
        {
            frameDelay = 0;
        }

        bool nextFrame = false;
        if (addSpeed)
        {
            nextFrame = true;
        }
        else
        {
            nextFrame = MathC.updataTime(actionFrameDelay, frameDelay, true);
        }

		if (nextFrame)
		{
			// Link sprites advance only on ticks where this sprite changes frame, so they stay in
			// step with it.
			if(lsd != null)
			{
				lsd.runLinkSp();
			}
			canChangeFrame = true;
			actionFrameDelay[0] = 0;
			// For example, with 4 frames: frames 0 to 2 step up; at frame 3 it wraps to 0 when
			// cycle is true, or stays at 3 when cycle is false. isplayactonend is true in both
			// cases.
			if (actionFrameIndex < yxd.actionFrameTotals[actionIndex] - 1)
			{
				isplayactonend = false;
				actionFrameIndex++;
            }
			else
			{
				if(cycle)
				{
					actionFrameIndex = 0;
				}
				isplayactonend = true;
			}
		}
		else
		{
			// canChangeFrame is true only on the tick that stepped, and isUpdataFrame reports it.
			canChangeFrame = false;
		}
       if (objectrun)
        {
            runObject(setPos);
        }
        if (sod!=null)
        {
            sod.run();
        }
    }

	/// <summary>
	/// 3D sprites ask their animation controller; 2D sprites report the end flag set by run. times
	/// applies only to 3D.
	/// </summary>
	public override bool isPlayActionEnd(int times=1)
	{
		if (yxd.is3dType == 1)
		{
			return sp3d.ybc.isPlayActionEnd(times);
		}
		else
		{
			return isplayactonend;
		}
    }

    public bool isUpdataFrame()
    {
        return canChangeFrame;
    }

    /// <summary>
    /// Type 0 restarts on a different index. On the same index it only clears the end flag when at
    /// frame 0 with no gathered delay. Type 1 changes only at that start point and keeps the frame.
    /// Type 2 always restarts.
    /// </summary>
    public override void setActionTo(int actionIndex1, int type)
    {
        switch (type)
        {
            case 0:
                if (actionIndex != actionIndex1) 
                {
                    actionIndex = actionIndex1;
                    actionFrameIndex = 0;
                    actionFrameDelay[0] = 0;
					isplayactonend = false;
                }else
				{
					if(actionFrameIndex == 0 && actionFrameDelay[0] == 0)
					{
						actionIndex = actionIndex1;
						isplayactonend = false;
                    }
				}
                break;
            case 1:
				if (actionFrameIndex == 0 && actionFrameDelay[0] == 0)
				{
					actionIndex = actionIndex1;
					isplayactonend = false;
				}

                break;
            case 2:
                actionIndex = actionIndex1;
                actionFrameIndex = 0;
                actionFrameDelay[0] = 0;
				isplayactonend = false;
                break;
        }
    }

    /// <summary>
    /// 获得当前动作
    /// </summary>
    public int getActionType()
    {
        // 3D sprites report sp3d's action type when sp3d exists.
        if (yxd.is3dType == 1)
        {
            if (sp3d != null)
                return sp3d.getActionType();
            else
                return actionType;
        }
        else
        {
            return actionType;
        }
    }

    /// <summary>
    /// -1 uses the current type or direction. 3D sprites record the type and hand the change to
    /// sp3d. 2D sprites map type and direction through actionTypes, then apply change mode type: 0
    /// when the index differs or the animation is at its start, 1 only at its start, and 2 always.
    /// Each change restarts at frame 0 and clears the end flag.
    /// </summary>
    public void setActionToActionType(int actionType1 = -1, int type = 0, int direction1 = -1, bool setCycle1=false,bool cycles=true)
    {

        if (actionType1 == -1)
        {
            actionType1 = this.actionType;
        }
        if (direction1 == -1)
        {
            direction1 = this.direction;
        }
        if (yxd.is3dType == 1)
        {
            this.actionType = actionType1;
            sp3d.setActionToActionType(actionType1, type);
            return;
        }
        int actionIndex2 = yxd.actionTypes[actionType1][direction1];
        switch (type)
        {
            case 0:
                if (actionIndex != actionIndex2 || (actionFrameIndex == 0 && actionFrameDelay[0] == 0))//当动作不等或现在动作侦与延时为0时候才改变
                { 
                    actionIndex = actionIndex2;

				    actionFrameIndex = 0;
				    actionFrameDelay[0] = 0;

                    this.actionType = actionType1;
                    this.direction = direction1;
                    isplayactonend = false;
                    // setCycle runs only when the action really changed.
                    if (setCycle1)
                    {
                        setCycle(cycles);
                    }
                }
                break;
            case 1:
                if (actionFrameIndex == 0 && actionFrameDelay[0] == 0)                 //当前现在动作侦与延时为0时候才改变
                {
                    actionIndex = actionIndex2;

					actionFrameIndex = 0;
					actionFrameDelay[0] = 0;

                    this.actionType = actionType1;
                    this.direction = direction1;
                    isplayactonend = false;
                    if (setCycle1)
                    {
                        setCycle(cycles);
                    }
                }

                break;
            case 2:
                actionIndex = actionIndex2;
			    actionFrameIndex = 0;
			    actionFrameDelay[0] = 0;

                this.actionType = actionType1;
                this.direction = direction1;
                isplayactonend = false;
                if (setCycle1)
                {
                    setCycle(cycles);
                }
                break;
        }
    }

    /// <summary>
    /// A replacement image wins when one is set; otherwise the shared cut image is returned.
    /// </summary>
    public Image getImage()
    {
        if (otherImg != null && otherImgIndex != -1)
        {
            return otherImg[otherImgIndex];
        }
        return yxd.cutImg;
    }
		
    /// <summary>
    /// Draws slot selectFrame with an explicit anchor, skipping empty slots.
    /// </summary>
    public void drawFrameAnchor(YXGraphics camera, int selectFrame, float x, float y, int transform, Vector2 anchor, float z = 0, bool drawNow = false, bool onlyChange = false)
    {
        if (yxd.frames[selectFrame] != null)
        {
            yxd.yxmesharray.drawFrame(camera,selectFrame, x, y, z, transform, anchor, true, drawNow, onlyChange);
        }
    }


	/// <summary>
	/// 运行物体
	/// yxmesharray.drawObjects很重要
	/// </summary>
	public void runObject(bool setPos = false)
    {
        if (sp2dObject != null)
        {
            drawObject(Vector3.zero, x, y, z, setPos: setPos, createObject: true, drawNow: true, onlyChange: true);
        }
    }

    /// <summary>
    /// 对象创建物体
    /// </summary>
    public void createObject(float x, float y, float z, string objectsName = null)
    {
        drawObject(Vector3.zero, x, y, z, objectsName, true, createObject: true, drawNow: true, onlyChange: true);
		yxd.yxmesharray.setMeshArrayToNULL();
		drawObject(Vector3.zero, x, y, z, objectsName, true, createObject: true, drawNow: true, onlyChange: true);
    }


    /// <summary>
    /// 绘制物体 
    /// </summary>
    public int drawObject(Vector3 addAngles, float x, float y, float z = 0, string objectsName = null, bool setPos = true, int transform = -1, int actionIndex = -1, int actionFrameIndex = -1, int selectFrame = -1, bool createObject = false, YXGraphics camera = null, bool drawNow = false, bool onlyChange = false)
    {
        if (yxd.frames == null)
        {
            return -1;
        }
        // setPos moves the sprite before drawing, so the coordinates become its stored position.
        if (setPos)
            setpos(new Vector3(x, y, z));
        if (actionIndex == -1)
        {
            actionIndex = this.actionIndex;
        }
        if (actionFrameIndex == -1)
        {
            actionFrameIndex = this.actionFrameIndex;
        }
        if (transform == -1)
        {
            transform = yxd.allActionFrameAttributes[actionIndex][actionFrameIndex][3];

        }
        if (selectFrame == -1)
        {
            selectFrame = yxd.allActionFrameAttributes[actionIndex][actionFrameIndex].Length;
            if (selectFrame > 10)
            {
                selectFrame = yxd.allActionFrameAttributes[actionIndex][actionFrameIndex][10];
            }
            else
            {
                selectFrame = -1;
            }
        }

        if (camera == null)
        {
            camera = YXGraphics.g;
        }

        // While the camera is clipping GUI, the update only refreshes meshes, and the clipping
        // pass below trims the slot's entries.
        bool onlyUpdataMesh = camera.isGuiClipIng;

        // Frames with cut data are built with transform 0 and without the per-frame offsets. Other
        // frames need a source slot plus the last slot, so fewer than 2 slots return -1.
        if (yxd.allActionFrameCuts != null && yxd.allActionFrameCuts[actionIndex] != null && yxd.allActionFrameCuts[actionIndex][actionFrameIndex] != null)
        {
            yxd.upDataLastFrameFromActionFrame(actionIndex, actionFrameIndex, 0, onlyUpdataMesh);
            transform = 0;
        }
        else
        {
            if (yxd.frames.Length < 2)
            {
                return -1;
            }

            yxd.upDataLastFrameFromSelectFrame(selectFrame, 1, onlyUpdataMesh);
            if (yxd.allActionFrameAttributes != null)
            {
                Vector2 rate = yxd.yxmesharray.getZoomRate();
                // Offsets from attributes [1] and [2] are scaled by the mesh zoom; for example, an
                // offset of 5 at zoom 2 moves 10.
                x += yxd.allActionFrameAttributes[actionIndex][actionFrameIndex][1] * rate.x;
                y += yxd.allActionFrameAttributes[actionIndex][actionFrameIndex][2] * rate.y;
            }
        }
        if (onlyUpdataMesh)
        {
            int len = yxd.frames.Length - 1;
            if (yxd.frames[len] != null)
            {
                for (int i = 0; i < yxd.frames[len].Length; i++)
                {
                    // Entries wholly outside the clip are nulled, and clipFrames trims the rest in
                    // place.
                    if (!this.clipFrames(yxd.frames[len][i]))
                    {
                        yxd.frames[len][i] = null;
                    }
                }
            }
        }
        if (createObject)
        {
            // Builds the template object for the last slot once and keeps it inactive. Instances
            // are made from it.
            if (yxd.yxmesharray.objMesh == null || yxd.yxmesharray.objMesh[this.yxd.frames.Length - 1] == null)
            {

                yxd.yxmesharray.createGameobject(this.yxd.frames.Length - 1, Vector2.zero, objectsName == null ? null : objectsName + "_father");
                yxd.yxmesharray.objMesh[this.yxd.frames.Length - 1].SetActive(false);
            }

            if (sp2dObject == null)
            {
                // sp2dObject is instantiated once and then reused on every later draw.
                sp2dObject = GameObject.Instantiate(yxd.yxmesharray.objMesh[this.yxd.frames.Length - 1]) as GameObject;
                sp2dObject.SetActive(true);
                if (objectsName != null)
                {
                    sp2dObject.name = objectsName;
                }
            }
            // drawObjects is true only around this call, so the mesh array draws into the
            // GameObject just for it.
            yxd.yxmesharray.drawObjects = true;

            yxd.yxmesharray.drawFrame(camera, this.yxd.frames.Length - 1, x, y, z, transform, true, drawNow: drawNow, onlyChange: onlyChange, addAngles: addAngles, drawNow2: false, gameObject: sp2dObject);

            yxd.yxmesharray.drawObjects = false;
        }
        else
        {
            yxd.yxmesharray.drawFrame(camera, this.yxd.frames.Length - 1, x, y, z, transform, true, drawNow: drawNow, onlyChange: onlyChange, addAngles: addAngles, drawNow2: false, gameObject: null);
        }
        
        return this.yxd.frames.Length - 1;
    }

	/// <summary>
	/// Draws slot selectFrame. It goes through drawObject when frames are not cached, when an
	/// object is wanted, when GUI clipping is on, or when updataLast is set. Otherwise it draws the
	/// slot directly, with the scaled offsets of the given action frame. clearMesh then frees the
	/// slot's frame and mesh after drawing.
	/// </summary>
	public void drawFrame(YXGraphics camera, int selectFrame, float x, float y, int transform, Vector3 addAngles, float z=0, bool drawNow = false, bool onlyChange = true, bool clearMesh = false, bool updataLast = false, int selectAction = -1, int selectActionFame = -1, bool createObject = false,string objectsName=null,float addAngle = 0)
	{
        int objectIndex = selectFrame;
        if (clearMesh)
        {
            // A mesh that is about to be cleared is not drawn immediately.
            drawNow = false;
        }
        if (!yxd.existFrames || createObject||camera.isGuiClipIng)
        {
            updataLast = true;
        }
        if (updataLast)
        {
            objectIndex = drawObject(addAngles, x, y, z, objectsName, setPos: false, transform: transform, actionIndex: selectAction, actionFrameIndex: selectActionFame, selectFrame: selectFrame, camera: camera, drawNow: drawNow, onlyChange: onlyChange, createObject: createObject);
        }
        else
        {
            // Empty slots draw nothing.
            if (yxd.frames[selectFrame] == null)
            {
                return;
            }
            if (yxd.allActionFrameAttributes != null)
            {
                Vector2 rate = yxd.yxmesharray.getZoomRate();
                x += yxd.allActionFrameAttributes[selectAction][selectActionFame][1] * rate.x;
                y += yxd.allActionFrameAttributes[selectAction][selectActionFame][2] * rate.y;
            }
            yxd.yxmesharray.drawFrame(camera, selectFrame, x, y, z, transform, true, drawNow: drawNow, onlyChange: onlyChange, addAngles: addAngles, addAngle: addAngle);
        }


		if (clearMesh && objectIndex != -1)
		{
            // Clears slot selectFrame, updates its mesh and queues the mesh for destruction in
            // tempMeshList.
            clearFrame(selectFrame,true,true);
		}
	}

    /// <summary>
    /// Draws a slot with an explicit rotation and mirror flag, skipping empty slots.
    /// </summary>
    public void drawFrame(YXGraphics camera, int selectFrame, float x, float y,  Quaternion rotion,int mirror,bool addZ, float z = 0, bool drawNow = false, bool onlyChange = false)
    {
        if (yxd.frames[selectFrame] != null)
        {
            yxd.yxmesharray.drawFrame(camera, selectFrame, x, y,z, rotion, mirror, addZ, drawNow: drawNow, onlyChange: onlyChange);
        }
    }

	/// <summary>
	/// Returns the stored rect itself, not a copy, or null when rectIndex is outside the slot's
	/// count.
	/// </summary>
	public short[] getFrameFreeRect(int rectIndex, int frameIndex1)
	{
		if (rectIndex < 0 || rectIndex >= yxd.frameFreeRectsLens[frameIndex1])
		{
			return null;
		}
        short[] returnData = yxd.frameFreeRects[frameIndex1][rectIndex];
        return returnData;
    }

    /// <summary>
    /// 获取指定帧的freeRect的拷贝
    /// </summary>
    /// <param name="rectIndexName"></param>
    /// <param name="frameIndex1"></param>
    /// <param name="normal">按比例计算（绘制比例）</param>
    public float[] getFrameFreeRectCopy(string rectIndexName, int frameIndex1, bool normal = false, bool localPos = true)
    {
        short[] data = getFrameFreeRect(rectIndexName, frameIndex1);
        if (data == null)
        {
            return null;
        }
        float[] returnData = new float[data.Length];
        YXSystem.arraycopy(data, 0, returnData, 0, data.Length);
        if (normal)
        {
            Vector2 rate = getZoomRate();
            returnData[0] *= rate.x;
            returnData[1] *= rate.y;
            returnData[2] *= rate.x;
            returnData[3] *= rate.y;
        }
        if (!localPos)
        {
            returnData[0] += getX();
            returnData[1] += getY();
        }
        return returnData;
    }

    /// <summary>
    /// Same as the name-based copy, except that zoom comes from the mesh array rather than
    /// getZoomRate.
    /// </summary>
    public float[] getFrameFreeRectCopy(int rectIndex, int frameIndex1, bool normal = false, bool localPos = true)
    {
        short[] data = getFrameFreeRect(rectIndex, frameIndex1);
        if (data == null)
        {
            return null;
        }
        float[] returnData = new float[data.Length];
        YXSystem.arraycopy(data, 0, returnData, 0, data.Length);
        if (normal)
        {
            Vector2 rate = yxd.yxmesharray.getZoomRate();
            returnData[0] *= rate.x;
            returnData[1] *= rate.y;
            returnData[2] *= rate.x;
            returnData[3] *= rate.y;
        }
        if (!localPos)
        {
            returnData[0] += getX();
            returnData[1] += getY();
        }
        return returnData;
    }
		
    /// <summary>
    /// 获取指定动作下的指定freeRect对应的rect名称
    /// </summary>
    public short[] getFrameFreeRect(string rectIndexName, int frameIndex1)
    {
        if (yxd.allFrameRectName == null || frameIndex1 >= yxd.allFrameRectName.Length)
        {
            return null;
        }
        if (frameIndex1 < 0 || frameIndex1 >= yxd.allFrameRectName.Length)
        {
            return null;
        }
        int rectIndex = yxd.frameRectNameToFrameRectIndex(frameIndex1, rectIndexName);
        if (rectIndex == -1)
        {
            return null;
        }
        return getFrameFreeRect(rectIndex, frameIndex1);

    }

	/// <summary>
	/// Returns cut rect rectIndex of slot frameIndex1, or a copy when copy is true. It returns null
	/// only past the end of the slot.
	/// </summary>
	public float[] getFrameRect(int rectIndex,int frameIndex1, bool copy = false)
	{
        if (rectIndex >= yxd.frames[frameIndex1].Length)
        {
            return null;
        }
        float[] selectRect = yxd.frames[frameIndex1][rectIndex];
		if (copy)
		{
			float[] returnRect = new float[selectRect.Length];
			YXSystem.arraycopy(selectRect, 0, returnRect, 0, returnRect.Length);
			return returnRect;
		}
		return selectRect;
    }

	/// <summary>
	/// 获取图片的区域(绝对坐标),图片初始化后不可修改才有效
	/// </summary>
	public float[] getFrameRect(string rectIndexName, int frameIndex1, bool copy = false)
	{
		if (yxd.allFrameCutName == null || frameIndex1 >= yxd.allFrameCutName.Length)
		{
			return null;
		}
		int rectIndex = yxd.frameCutNameToFrameCutIndex(frameIndex1, rectIndexName);
		if (rectIndex == -1)
		{
			return null;
		}
		return getFrameRect(rectIndex, frameIndex1,copy);
	}

	public int getFrameRectLen(int frameIndex1)
	{
		return yxd.frames[frameIndex1].Length;
	}

    /// <summary>
    /// Hands the new rect data to yxd.upDataFrame and returns its result.
    /// </summary>
    public bool setFrameRect(float[] upframes, int frameIndex, int cutIndex, int type, bool repeat, bool resetMesh)
    {
        return yxd.upDataFrame(upframes, frameIndex, cutIndex, type, repeat, resetMesh);
    }

    public void updataMesh(int frameIndex)
    {
        yxd.upDataMesh(frameIndex);
    }

	/// <summary>
	/// 置空frameIndex下的frame
	///用了可能会报错
	/// </summary>
	public void clearFrame(int frameIndex, bool upData, bool clearMesh = false)
	{
        if (yxd == null || yxd.frames == null || frameIndex < 0 || frameIndex >= yxd.frames.Length)

        {
            return;
        }
        yxd.frames[frameIndex] = null;
        if (upData)
        {
            updataMesh(frameIndex);
        }
		if (clearMesh)
		{
			if (yxd.yxmesharray.mesh[frameIndex] != null)
			{
                tempMeshList.Add(yxd.yxmesharray.mesh[frameIndex]);
                yxd.yxmesharray.mesh[frameIndex] = null;
			}
			else if (yxd.yxmesharray.mirrorMesh[frameIndex] != null)
			{
                tempMeshList.Add(yxd.yxmesharray.mirrorMesh[frameIndex]);
                yxd.yxmesharray.mirrorMesh[frameIndex]=null;
			}
		}
    }

    /// <summary>
    /// Cut index for a name in a slot, or -1.
    /// </summary>
    public int getFrameRectIndex(string rectIndexName,int frameIndex1)
    {
        if (yxd.allFrameCutName == null || frameIndex1 >= yxd.allFrameCutName.Length)
        {
            return -1;
        }
        return yxd.frameCutNameToFrameCutIndex(frameIndex1, rectIndexName);
    }

    /// <summary>
    /// 添加一个设置
    /// </summary>
    public bool setFrameRect(float[] upframes, int frameIndex1, string rectIndexName, int type, bool repeat, bool resetMesh)
    {
        if (yxd.allFrameCutName == null || frameIndex1 >=yxd.allFrameCutName.Length)
        {
            return false;
        }
        int rectIndex = yxd.frameCutNameToFrameCutIndex(frameIndex1, rectIndexName);
        if (rectIndex == -1)
        {
            return false;
        }
        return yxd.upDataFrame(upframes, frameIndex1, rectIndex, type, repeat, resetMesh);
    }

    /// <summary>
    /// Free rect rectIndex of an action frame, counted by attribute [9]. It returns null for 3D
    /// sprites or when the index is past the count. -1 uses the current action or frame.
    /// </summary>
    public short[] getFreeRect(int rectIndex, int actionIndex1 = -1, int actionframeIndex1 = -1)
    {
        if (yxd.is3dType == 1)
        {
            return null;
        }
        if (actionIndex1 == -1)
        {
            actionIndex1 = this.actionIndex;
        }
        if (actionframeIndex1 == -1)
        {
            actionframeIndex1 = this.actionFrameIndex;
        }
        if (rectIndex >= yxd.allActionFrameAttributes[actionIndex1][actionframeIndex1][9])
        {
            return null;
        }

        short[] returnData = yxd.allActionRects[actionIndex1][actionframeIndex1][rectIndex];
        return returnData;
    }

    public int getFrameTotal()
    {
        return yxd.frameTotals;
    }

    /// <summary>
	/// 指动作内部的freeRect的数量
	/// </summary>
    public int getFreeRectTotal(int actionIndex1 = -1,int actionframeIndex1=-1)
    {
        if (actionIndex1 == -1)
        {
            actionIndex1 = this.actionIndex;
        }
        if (actionframeIndex1 == -1)
        {
            actionframeIndex1 = this.actionFrameIndex;
        }
		return yxd.allActionFrameAttributes[actionIndex1][actionframeIndex1][9];
	}

	/// <summary>
	/// Fills posRect with the named cut rect moved by the sprite position, with size unchanged and
	/// no zoom. It returns false when the name is not found.
	/// </summary>
	public bool getFrameRect(float[] posRect, string selectIndexName, int frameIndex1)
	{
		float[] rects = getFrameRect(selectIndexName, frameIndex1);
		if (rects != null)
		{
			posRect[0] = x + rects[0];
			posRect[1] = y + rects[1];
			posRect[2] = rects[2];
			posRect[3] = rects[3];
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same for a named free rect. A null posRect returns false.
	/// </summary>
	public bool getFrameFreeRect(float[] posRect, string selectIndexName, int frameIndex1)
	{
		if (posRect == null)
		{
			return false;
		}
		short[] rects = getFrameFreeRect(selectIndexName, frameIndex1);
		if (rects != null)
		{
			posRect[0] = x + rects[0];
			posRect[1] = y + rects[1];
			posRect[2] = rects[2];
			posRect[3] = rects[3];
			return true;
		}
		return false;
	}

    /// <summary>
    /// Index-based form. posRect must not be null.
    /// </summary>
    public bool getFrameFreeRect(float[] posRect, int selectIndex, int frameIndex1)
    {
        short[] rects = getFrameFreeRect(selectIndex, frameIndex1);
        if (rects != null)
        {
            posRect[0] = x + rects[0];
            posRect[1] = y + rects[1];
            posRect[2] = rects[2];
            posRect[3] = rects[3];
            return true;
        }
        return false;
    }

    public bool getFrameFreeRect(int[] posRect, string selectIndexName, int frameIndex1)
    {
        short[] rects = getFrameFreeRect(selectIndexName, frameIndex1);
        if (rects != null)
        {

            posRect[0] = x + rects[0];
            posRect[1] = y + rects[1];
            posRect[2] = rects[2];
            posRect[3] = rects[3];
            return true;
        }
        return false;
    }

    public bool getFrameFreeRect(int[] posRect, int selectIndex, int frameIndex1)
    {
        short[] rects = getFrameFreeRect(selectIndex, frameIndex1);
        if (rects != null)
        {

            posRect[0] = x + rects[0];
            posRect[1] = y + rects[1];
            posRect[2] = rects[2];
            posRect[3] = rects[3];
            return true;
        }
        return false;
    }
		

    /// <summary>
    /// Action free rect moved by the sprite position into posRect. It returns false when missing or
    /// for 3D sprites.
    /// </summary>
    public bool getFreeRect(int[] posRect, int selectIndex, int actionIndex1 = -1, int actionframeIndex1 = -1)
    {
        short[] rects = getFreeRect(selectIndex, actionIndex1, actionframeIndex1);
        if (rects != null)
        {

            posRect[0] = x + rects[0];
            posRect[1] = y + rects[1];
            posRect[2] = rects[2];
            posRect[3] = rects[3];
            return true;
        }
        return false;
    }

    /// <summary>
    /// Collision data for a slot. Only the upper bound is checked.
    /// </summary>
    public	short[] getFrameCollides(int frameIndex1)
	{
        if (frameIndex1 >= yxd.frameTotals)
        {
            return null;
        }
        return yxd.framsCollides[frameIndex1];
	}
        
		
    /// <summary>
	/// 获得当前选中动作的碰撞属性
	/// </summary>
    public void getActionCollides(float[] collidesRects, int actionIndex1 = -1, int actionframeIndex1 = -1, bool autoZoom = false)
    {
        if (yxd.is3dType == 1)
        {
            return;
        }
        if (actionIndex1 == -1)
        {
            actionIndex1 = this.actionIndex;
        }
        if (actionframeIndex1 == -1)
        {
            actionframeIndex1 = this.actionFrameIndex;
        }
		for (int i = 0; i < 4; i++)
		{
			collidesRects[i] = yxd.allActionFrameAttributes[actionIndex1][actionframeIndex1][4 + i];
		}
		if(autoZoom)
		{
			Vector2 rate = getZoomRate();
			collidesRects[0] *= rate.x;
			collidesRects[1] *= rate.y;
			collidesRects[2] *= rate.x;
			collidesRects[3] *= rate.y;
		}
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
            {
                collidesRects[i] += x;
            }
            else if (i == 1)
            {
                collidesRects[i] += y;
            }
        }
    }
		
    /// <summary>
    /// Steps by speed only when no frame delay has gathered, so at most once per frame. 0 moves x
    /// down, 1 x up, 2 y down and 3 y up. Other directions move nothing but still return true.
    /// </summary>
    public bool move(int direction1)
	{
		if (actionFrameDelay[0] != 0)
		{
			return false;
		}
		if (direction1 == -1)
		{
			direction1 = this.direction;
		}
		switch (direction1)
		{
			case 0:
				x -= speed;
				break;
			case 1:
				x += speed;
				break;
			case 2:
				y -= speed;
				break;
			case 3:
				y += speed;
				break;
		}
        return true;
	}


    /// <summary>
    /// speeds takes the sbyte narrowing, so a speed of 200 stores -56 there while speed keeps 200.
    /// </summary>
    public void setSpeed(int speed1)
    {
        this.speed = speed1;
        speeds[0]=speeds[1]=(sbyte)speed;
    }

    public void setCycle(bool isCycle)
    {
        this.cycle = isCycle;
    }

    /// <summary>
    /// Replaces cutImg with a resized copy and disposes the old one. Size is width times desWidth
    /// over srcWidth. For example, 200 wide with 100 to 150 gives 300. When old and current source
    /// sizes differ, the width or height is first scaled by old source over old destination.
    /// </summary>
    public void zoomImage()
    {
        if (yxd != null && yxd.cutImg != null)
        {
            int width = yxd.cutImg.getWidth(false);
            int height = yxd.cutImg.getHeight(false);
            if (yxd.oldSrcWidth != yxd.srcWidth)
            {
                width = (int)(yxd.cutImg.getWidth(false) * yxd.oldSrcWidth / yxd.oldDesWidth);
            }
            if (yxd.oldSrcHeight != yxd.srcHeight)
            {
                height = (int)(yxd.cutImg.getHeight(false) * yxd.oldSrcHeight / yxd.oldDesHeight);
            }
            Image zoomed = Image.zoomImage(yxd.cutImg, (int)(width * yxd.desWidth / yxd.srcWidth), (int)(height * yxd.desHeight / yxd.srcHeight), false);
            yxd.cutImg.dispose();
            yxd.cutImg = zoomed;
        }
    }
		
    /// <summary>
    /// Extra attribute row for a cut in a slot, or null when the slot has none.
    /// </summary>
    public int[] getExtraFrameAddAttribute(int rectIndex1, int frameIndex1)
    {
        if (yxd.allAddAttribute == null || yxd.allAddAttribute[frameIndex1] == null)
        {
            return null;
        }
        int[] att = yxd.allAddAttribute[frameIndex1][rectIndex1];
        return att;
    }

    /// <summary>
    /// Cut attribute row, with the same null rules as above.
    /// </summary>
    public int[] getExtraFrameCutAttribute(int rectIndex1, int frameIndex1)
    {
        if (yxd.allFrameCutAttribute == null || yxd.allFrameCutAttribute[frameIndex1] == null)
        {
            return null;
        }
        int[] att = yxd.allFrameCutAttribute[frameIndex1][rectIndex1];
        return att;
    }

    /// <summary>
    /// getImage returns otherImg1[otherImgIndex1]. An index of -1 turns replacement off.
    /// </summary>
    public void setOtherImg(Image[] otherImg1, int otherImgIndex1)
    {
        this.otherImg = otherImg1;
        this.otherImgIndex = otherImgIndex1;
    }

    public bool haveSetOtherImg()
    {
        if (otherImgIndex != -1 && otherImg != null)
        {
            return true;
        }
        return false;
    }

    public void addLife(int add)
    {
        life += add;
    }

    /// <summary>
    /// Links are not set up for 3D types. With addToOtherSprite, the sprite joins otherSprites at
    /// most once.
    /// </summary>
    public void setLinkSprite(string dataFileName1, bool useScale, bool addToOtherSprite)
    {
        if (yxd.is3dType == 1)
            return;//不支持3D连接.
        LinkSpriteData.setLinkSprite(this, dataFileName1, useScale);
        if (addToOtherSprite && !otherSprites.contains(this))
        {
            otherSprites.add(this);
        }
    }

    /// <summary>
    /// Uses the object's hash code as an id. Null gives -1.
    /// </summary>
    public static int getSpriteAddress(BrewGameSprite bs)
    {
        if (bs == null)
        {
            return -1;
        }
        return bs.GetHashCode();
    }

    /// <summary>
    /// Linear search of allSprites for the first sprite whose hash code equals address.
    /// </summary>
    public static BrewGameSprite getSpriteFromAddress(int address)
    {
        if (address == -1)
            return null;
        for (int i = 0; i < allSprites.size(); i++)
        {
            BrewGameSprite bs = (BrewGameSprite)allSprites.elementAt(i);
            if (bs == null)
                continue;
            if (address == bs.GetHashCode())
            {
                return bs;
            }
        }
        return null;
    }

    public int getX()
	{
		return x;
	}

	public int getY()
	{
		return y;
	}

    /// <summary>
    /// 3D sprites report the z of their GameObject; others report the stored z.
    /// </summary>
    public float getZ()
    {
        if (yxd.is3dType == 1&&sp3d!=null)
        {
            return sp3d.sp.transform.position.z;
        }

        return z;
    }

	/// <summary>
	/// Moves to x1. A 3D sprite also moves its GameObject's world x. Otherwise the coverflicker
	/// entries shift by the same delta: moving from 10 to 15 adds 5 to each.
	/// </summary>
	public void setX(int x1)
	{
		int addss = x1 - this.x;
		this.x = x1;

        if (yxd.is3dType == 1 && sp3d != null)
        {
            Vector3 pos = sp3d.sp.transform.position;
            Vector3 world = YXMeshArray.getWorldPos(YXGraphics.g.camera2d, this.x, this.y, 0, 0, 0, true);
            pos.x = world.x;
            sp3d.sp.transform.position = pos;
        }
		else if (sod != null && sod.spriteattribute != null && sod.spriteattribute.coverflicker != null)
		{
			for (int i = 0; i < sod.spriteattribute.coverflicker.Length; i++)
			{
				if (sod.spriteattribute.coverflicker[i] == null)
				{
					continue;
				}
				sod.spriteattribute.coverflicker[i].setX(sod.spriteattribute.coverflicker[i].getX() + addss);
			}
		}
    }

    /// <summary>
    /// Same as setX on the y axis.
    /// </summary>
    public void setY(int y1)
	{
		int addss = y1 - this.y;
		this.y = y1;

        if (yxd.is3dType == 1 && sp3d != null)
        {
            Vector3 pos = sp3d.sp.transform.position;
            Vector3 world = YXMeshArray.getWorldPos(YXGraphics.g.camera2d, this.x, this.y, 0, 0, 0, true);
            pos.y = world.y;
            sp3d.sp.transform.position = pos;
        }
        else if (sod != null && sod.spriteattribute != null && sod.spriteattribute.coverflicker != null)
		{
			for (int i = 0; i < sod.spriteattribute.coverflicker.Length; i++)
			{
				if (sod.spriteattribute.coverflicker[i] == null)
				{
					continue;
				}
				sod.spriteattribute.coverflicker[i].setY(sod.spriteattribute.coverflicker[i].getY() + addss);
			}
		}
    }

    /// <summary>
    /// For 3D sprites, z is written straight to the GameObject, not converted through the camera.
    /// </summary>
    public void setZ(float z1)
    {
        this.z = z1;
        if (yxd.is3dType == 1 && sp3d != null)
        {
            Vector3 pos = sp3d.sp.transform.position;
            pos.z = z1;
            sp3d.sp.transform.position = pos;
        }
    }

	/// <summary>
	/// Saves the current slot's anchor and then sets the new one. It returns true when the mesh
	/// array rejects the anchor, and only on success does restoreAnchor become able to undo it.
	/// </summary>
	public bool setAnchor(Vector2 anchor)
	{
		int actionIndex1 = getActionFrameToFrameIndex();
		oldAnchor = yxd.yxmesharray.getAnchor(actionIndex1);
		Vector2 des = yxd.yxmesharray.getAnchor(actionIndex1);

		bool error = !yxd.yxmesharray.setAnchor(actionIndex1, anchor);

		setAnchoring = !error;

		return error;
	}

    /// <summary>
    /// Does nothing unless the last setAnchor succeeded. It restores the anchor of the slot current
    /// at call time.
    /// </summary>
    public void restoreAnchor()
    {
        if (setAnchoring)
        {
			int actionIndex1 = getActionFrameToFrameIndex();
			yxd.yxmesharray.setAnchor(actionIndex1,oldAnchor );
            setAnchoring = false;
        }
    }

    /// <summary>
    /// Applies the shader to index 0 of the mesh array. A null mesh array is skipped.
    /// </summary>
    public void setShader(string shaderName,int isMirror = 0)
    {
        if (yxd.yxmesharray == null)
        {
            return;
        }
        yxd.yxmesharray.setShader(0,shaderName, isMirror);
    }

    /// <summary>
    /// Rotates pos about centerPos through MathS.TransformPos and moves the sprite there. It
    /// returns the resulting angles, which paint can take as addAngles.
    /// </summary>
    public Vector3 setpos(Vector2 pos, Vector2 centerPos, Vector3 rotion)
    {
        Vector2 p1 = pos;
        Vector3 addAngles=Vector3.zero;
        MathS.TransformPos(ref p1, ref addAngles, centerPos, rotion);

        setpos(p1);
        
        return addAngles;
    }

	/// <summary>
	/// Accepts a Vector2 or a Vector3; only a Vector3 also sets z. Unity 2D sprites move their
	/// GameObject via GUIToWorldPoint and store truncated coordinates. Other sprites shift
	/// coverflicker entries by the delta, store x and y as ints, and move a 3D GameObject to the
	/// matching world point.
	/// </summary>
	public void setpos(object pos, int viewX = 0, int viewY = 0)
	{
        if (isUnity2dSprite)
        {
            Vector3 pos1 = Vector3.zero;
            if (pos is Vector2)
            {
                pos1.x = ((Vector2)pos).x;
                pos1.y = ((Vector2)pos).y;
            }
            else if (pos is Vector3)
            {
                pos1 = (Vector3)pos;
            }
            Vector3 pos2 = YXMeshArray.GUIToWorldPoint(YXGraphics.g.camera2d, pos1);
            // The world point keeps the GUI z unchanged.
            pos2.z = pos1.z;
            unity2dFrameGameObject.transform.position = pos2;

            this.x = ((int)pos1.x);
            this.y = ((int)pos1.y);
            this.z = ((int)pos1.z);
            return;
        }
		int viewx = viewX;
		int viewy = viewY;
		viewx = viewy = 0;

		float addx = 0;
		float addy = 0;
		float xx=0;
		float yy=0;
		float zz=0;
		bool z1 = false;
		// Deltas are taken before x and y are overwritten; for example, moving from (10, 10) to
		// (15, 8) shifts the entries by (5, -2).
		if (pos is Vector2)
		{
		    xx = ((Vector2)pos).x;
		    yy = ((Vector2)pos).y;
		    addx = xx - x;
		    addy = yy - y;
			z1 = false;
		}
		else if (pos is Vector3)
		{
		    xx = ((Vector3)pos).x;
		    yy = ((Vector3)pos).y;
		    addx = xx - x;
		    addy = yy - y;
		    zz = ((Vector3)pos).z;
			z1 = true;
		}

        if (sod != null && sod.spriteattribute != null && sod.spriteattribute.coverflicker != null)
        {
            for (int i = 0; i < sod.spriteattribute.coverflicker.Length; i++)
            {
                if (sod.spriteattribute.coverflicker[i] == null)
                {
                    continue;
                }
                sod.spriteattribute.coverflicker[i].x += (int)addx;
                sod.spriteattribute.coverflicker[i].y += (int)addy;
            }
        }
            this.x = (int)xx;
		    this.y = (int)yy;
		    if (z1)
		        this.z = (zz);

        if (yxd.is3dType == 1 && sp3d != null)
        {
            Vector3 pos1 = sp3d.sp.transform.position;
            Vector3 world = YXMeshArray.getWorldPos(YXGraphics.g.camera2d, this.x-viewx, this.y-viewy, 0, 0, 0, false);

            pos1.y = world.y;
            pos1.x = world.x;
            if (z1)
            {
                pos1.z = (zz);
            }
            sp3d.sp.transform.position = pos1;
        }
    }


	//Z 世界坐标与游戏系统 修改
	public void setSize(Camera ca, float width, float height, bool autofit = false)
	{
		if (yxd.is3dType == 1 && sp3d != null)
		{
			float rw = width;
			float rh = height;
			if (autofit)
			{
				rw *= YXCanvas.DeviceScale.x;
				rh *= YXCanvas.DeviceScale.y;
			}
			Vector3 des = YXMeshArray.screenSizeToWorldSize(ca, 0, 0, rw, rh);
			des.z = des.y;
			sp3d.sp.transform.localScale = des;
		}
	}

	/// <summary>
	/// Looks up the size entry for spIndex in the mvs table. Entries 0 to 2 apply to the 2D camera
	/// and entries 3 to 5 to the 3D camera when present. The third value of each group equal to 1
	/// turns on autofit. A null camera picks the matching YXGraphics camera.
	/// </summary>
	public void setSize(Camera camera =null,bool is2dCamera = true)
	{
		short[][] allsize = (short[][])mvs.getYXVar(137);
		if (allsize != null && allsize[spIndex] != null)
		{
			if (camera == null)
			{
                if (is2dCamera)
                    camera = YXGraphics.g.camera2d;
                else
                    camera = YXGraphics.g.camera3d;
			}
            if (is2dCamera)
                setSize(camera, allsize[spIndex][0], allsize[spIndex][1], allsize[spIndex][2] == 1);
            else if(allsize[spIndex].Length>3)
                setSize(camera, allsize[spIndex][3], allsize[spIndex][4], allsize[spIndex][5] == 1);
        }
	}

	/// <summary>
	/// 3D sprites also hide or show their GameObject, and sp3d must exist for them.
	/// </summary>
	public void setVisible(bool show)
	{
		canShow = show;
		if(yxd.is3dType == 1)
		{
			sp3d.setVisible(show);
		}
	}

	/// <summary>
	/// 3D sprites ask the animation controller and return false without one.
	/// </summary>
	public bool isActionType(int actiontype1)
	{
		if (yxd.is3dType == 1)
		{
			if (sp3d == null || sp3d.ybc == null)
				return false;
			return sp3d.ybc.isActionType(actiontype1);
		}
		else
		{
			return this.actionType == actiontype1;
		}
	}

    /// <summary>
    /// 获得动画当前帧索引按当前Clips片段,相当于获取了动作索引
    /// </summary>
    public float getActionFrameIndex(int clipIndex = 0)
    {
        if (yxd.is3dType == 1)
        {
            if (sp3d == null || sp3d.ybc == null)
                return 0;
            return sp3d.ybc.getPlayClipFrame(clipIndex);
        }
        else
        {
            return actionFrameIndex;
        }
    }

    /// <summary>
    /// 直接设置动作当前帧索引
    /// </summary>
    public void setActionFrameIndex(float in1)
    {
        actionFrameIndex = (int)in1;
    }

    /// <summary>
    /// 设置放大比
    /// </summary>
    public void setZoomRate(float xzoom, float yzoom)
    {
        if (yxd.yxmesharray != null)
        {
            yxd.yxmesharray.setZoomRate(new Vector2(xzoom, yzoom));
        }
        if (isUnity2dSprite)
        {
            unity2dzoomRate = new Vector2(xzoom, yzoom);
            Vector3 rate = unity2dFrameGameObject.transform.localScale;
            rate.x *= xzoom;
            rate.y *= yzoom;
            unity2dFrameGameObject.transform.localScale = rate;
        }
        else
        {
            if (lsd != null && lsd.linkSprite != null)
            {
                for(int i=0;i< lsd.linkSprite.Length;i++)
                {
                    if (lsd.linkSprite[i] != null)
                    {
                        lsd.linkSprite[i].yxd.yxmesharray.setZoomRate(new Vector2(xzoom, yzoom));
                    }
                }

            }
            if (sod != null && sod.spriteattribute != null)
            {
                sod.spriteattribute.setZoomRate();
            }
        }
    }

    /// <summary>
    /// Vector2 form. It updates the mesh and either the Unity 2D scale or the link sprites, and
    /// does not call sod.
    /// </summary>
    public void setZoomRate(Vector2 zoomRate)
    {
        if (yxd.yxmesharray != null)
        {
            yxd.yxmesharray.setZoomRate(zoomRate);
        }
        if (isUnity2dSprite)
        {
            unity2dzoomRate = zoomRate;
            Vector3 rate = unity2dFrameGameObject.transform.localScale;
            rate.x *= zoomRate.x;
            rate.y *= zoomRate.y;
            unity2dFrameGameObject.transform.localScale = rate;
        }
        else if (lsd != null && lsd.linkSprite != null)
        {
            for (int i = 0; i < lsd.linkSprite.Length; i++)
            {
                if (lsd.linkSprite[i] != null)
                {
                    lsd.linkSprite[i].yxd.yxmesharray.setZoomRate(zoomRate);
                }
            }
        }
    }

    /// <summary>
    /// Unity 2D sprites keep their own rate; others read the mesh array's.
    /// </summary>
    public Vector2 getZoomRate()
    {
        if (isUnity2dSprite)
        {
            return unity2dzoomRate;
        }
        return yxd.yxmesharray.getZoomRate();
    }

    /// <summary>
    /// Clips items against the current GUI clip rect, in this sprite's space.
    /// </summary>
    public bool clipFrames(float[] items)
    {
        return clipFrames(items, this);
    }

    /// <summary>
    /// Converts the GUI clip rect into uiSp's unzoomed local space and trims a frame entry in
    /// place: [4] and [5] position, [7] and [8] drawn size, [0] to [3] source region, scaled by
    /// source over drawn size. It returns false when clipping is on and the entry is wholly
    /// outside. Example: [4]=10, [7]=100, [2]=50, clip x 30 gives [0]+=10, [7]=80, [2]=40, [4]=30.
    /// </summary>
    public static bool clipFrames(float[] items, BrewGameSprite uiSp)
    {
        float xrate = items[2] / items[7];
        float yrate = items[3] / items[8];
        YXGraphics g1 = YXGraphics.g;
        float[] gClip = { g1.ClipX, g1.ClipY, g1.ClipWidth, g1.ClipHeight };
        float[] gClip1 = { g1.ClipX, g1.ClipY, g1.ClipWidth, g1.ClipHeight };
        uiSp.WorldPosToLocal(gClip);
        uiSp.WorldPosToLocal(gClip1);
        bool returnData = true;
        if (g1.isGuiClipIng)
        {
            if (MathC.rectisCollide(items[4], items[5], items[7], items[8], gClip[0], gClip[1], gClip[2], gClip[3]))
            {
                float w1 = gClip1[2];
                float h1 = gClip1[3];
                float offSet1 = gClip1[0] - items[4];
                // A positive offset means the entry starts left of the clip, so its left part is
                // cut. Otherwise the usable clip width shrinks by how far inside it the entry
                // starts.
                if (offSet1 > 0)
                {
                    items[0] += offSet1 * xrate;
                }
                else
                {
                    w1 += (int)offSet1;
                    offSet1 = 0;
                }
                items[7] -= offSet1;
                items[2] -= offSet1 * xrate;
                // Clamps the drawn size to the remaining clip width and keeps the source width in
                // proportion.
                if (items[7] > w1)
                {
                    items[7] = w1;
                    items[2] = w1 * xrate;
                }
                items[4] = Mathf.Max(gClip1[0], items[4]);

                // The same trimming on the y axis with [1], [3], [5] and [8].
                float offSet2 = gClip1[1] - items[5];
                if (offSet2 > 0)
                {
                    items[1] += offSet2 * yrate;
                }
                else
                {
                    h1 += offSet2;
                    offSet2 = 0;
                }
                items[8] -= offSet2;
                items[3] -= offSet2 * yrate;
                if (items[8] > h1)
                {
                    items[8] = h1;
                    items[3] = h1 * yrate;
                }
                items[5] = Mathf.Max(items[5], gClip1[1]);
            }
            else
            {
                returnData = false;
            }
        }

        return returnData;
    }

    /// <summary>
    /// Scales x, y, width and height by the mesh zoom, then adds the sprite position. For example,
    /// 10 at zoom 2 with x=100 gives 120. It changes pos in place unless returnCopy is set.
    /// </summary>
    public override float[] localPosToWorld(float[] pos, bool returnCopy = false)
    {
        if (pos == null)
        {
            return null;
        }
        Vector2 rate = yxd.yxmesharray.getZoomRate();
        float[] returnArr = pos;
        if (returnCopy)
        {
            returnArr = new float[pos.Length];
            YXSystem.arraycopy(pos, 0, returnArr, 0, pos.Length);
        }
        returnArr[0] *= rate.x;
        returnArr[1] *= rate.y;
        returnArr[2] *= rate.x;
        returnArr[3] *= rate.y;

        returnArr[0] += getX();
        returnArr[1] += getY();

        return returnArr;
    }

    /// <summary>
    /// Inverse of localPosToWorld: it subtracts the position first, then divides by zoom, so 120
    /// gives 10. Width and height are divided only when the array has more than two entries.
    /// </summary>
    public float[] WorldPosToLocal(float[] pos, bool returnCopy = false)
    {
        if (pos == null)
        {
            return null;
        }
        Vector2 rate = yxd.yxmesharray.getZoomRate();
        float[] returnArr = pos;
        if (returnCopy)
        {
            returnArr = new float[pos.Length];
            YXSystem.arraycopy(pos, 0, returnArr, 0, pos.Length);
        }

        returnArr[0] -= getX();
        returnArr[1] -= getY();

        returnArr[0] /= rate.x;
        returnArr[1] /= rate.y;

        if (returnArr.Length > 2)
        {
            returnArr[2] /= rate.x;
            returnArr[3] /= rate.y;
        }
        

        return returnArr;
    }

    /// <summary>
    /// Draws img into the region of the sprite's current image given by the cut rect of frameIndex
    /// and cutIndex. The cut must exist.
    /// </summary>
    public void drawImageToResImage(Image img, int x, int y, int width, int height, int frameIndex, int cutIndex, int filltype = 0, bool apply = false)
    {
        Image drawhere = getImage();
        float[] cutD = getFrameRect(cutIndex,frameIndex);
        drawhere.drawImageClip(img, x, y, width, height, (int)cutD[0], (int)cutD[1], (int)cutD[2], (int)cutD[3], filltype, apply);
    }

    /// <summary>
    /// The name is resolved to an index first. Unlike the index form, apply defaults to true.
    /// </summary>
    public void drawImageToResImage(Image img, int x, int y, int width, int height, int frameIndex, string cutIndexName, int filltype = 0, bool apply = true)
    {
        int cutIndex = getFrameRectIndex(cutIndexName, frameIndex);
        drawImageToResImage(img,  x,  y,  width,  height,  frameIndex,  cutIndex,  filltype, apply);
    }

	/// <summary>
	/// 重绘当前图片
	/// </summary>
	public void redraw()
	{
		getImage().img.Apply(false);
	}


    /// <summary>
    /// 2d设置图片
    /// </summary>
    public static void unity2d_setSpriteImage(GameObject gameObject, Sprite sprites)
    {
        SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
        if (sprite != null)
            sprite.sprite = sprites;
    }

    /// <summary>
    /// Adds a new YXUnity2dSize on each call, then initialises it.
    /// </summary>
    public override void initData1()
    {
        YXUnity2dSize sizeControl = unity2dFrameGameObject.AddComponent<YXUnity2dSize>();
        sizeControl.initData1();
    }

    /// <summary>
    /// Runs only if a YXUnity2dSize was added earlier by initData1.
    /// </summary>
    public override void initSize1()
    {
        YXUnity2dSize sizeControl = unity2dFrameGameObject.GetComponent<YXUnity2dSize>();
        if (sizeControl != null)
        {
            sizeControl.initSize1();
        }
    }

    /// <summary>
    /// Adds the size control at most once and fits it to the camera.
    /// </summary>
    public override void addSizeControl(Camera camera)
    {
        YXUnity2dSizeControl sizeControl = unity2dFrameGameObject.GetComponent<YXUnity2dSizeControl>();
        if (sizeControl == null)
        {
            sizeControl = unity2dFrameGameObject.AddComponent<YXUnity2dSizeControl>();
        }
        sizeControl.scaleToCamera(camera);
    }

    /// <summary>
    /// Builds a standalone SpriteRenderer GameObject from cut i of slot selectFrame. It uses the
    /// source image and rect that yxd gives for that cut, then multiplies its scale by the mesh
    /// zoom after Image.initGameObjectSize sets it up.
    /// </summary>
    public GameObject creatUnity2dSprite(int selectFrame, int i, Vector2 anchor, float z = -9, string layerName = "YX2DGUI", int sortingOrder = 0)
    {
        GameObject gameO = new GameObject();
        SpriteRenderer spriteRender = gameO.AddComponent<SpriteRenderer>();
        spriteRender.sortingOrder = sortingOrder;
        float[][] pp = yxd.getVerticesAndUvsPoints(selectFrame, i);
        int imgIndex = yxd.getImgIndex(pp, selectFrame);
        Image gI = yxd.yxmesharray.getImage(selectFrame, imgIndex);
        Rect rect = yxd.getRect(selectFrame, i, pp);
        spriteRender.sprite = Sprite.Create((Texture2D)gI.getImage(), rect, anchor);
        Image.initGameObjectSize(gameO, z, layerName);

        Vector2 rate = yxd.yxmesharray.getZoomRate();
        Vector3 oo = gameO.transform.localScale;
        oo.x *= rate.x;
        oo.y *= rate.y;

        gameO.transform.localScale = oo;
        return gameO;
    }


    /// <summary>
    /// Same, but it uses all of img as the sprite rect.
    /// </summary>
    public GameObject creatUnity2dSprite(Image img, Vector2 anchor, float z = -9, string layerName = "YX2DGUI", int sortingOrder = 0)
    {
        GameObject gameO = new GameObject();
        SpriteRenderer spriteRender = gameO.AddComponent<SpriteRenderer>();
        spriteRender.sortingOrder = sortingOrder;
        Rect rect = new Rect(0, 0, img.getWidth(false), img.getHeight(false));
        spriteRender.sprite = Sprite.Create((Texture2D)img.getImage(), rect, anchor);
        Image.initGameObjectSize(gameO, z, layerName);

        Vector2 rate = yxd.yxmesharray.getZoomRate();
        Vector3 oo = gameO.transform.localScale;
        oo.x *= rate.x;
        oo.y *= rate.y;

        gameO.transform.localScale = oo;
        return gameO;
    }

    /// <summary>
    /// Resolves the frame and cut names, returning null if either is unknown, and names the object
    /// after the cut.
    /// </summary>
    public GameObject creatUnity2dSprite(string frameName, string cutName, Vector2 anchor, float z = -9, string layerName = "YX2DGUI", int sortingOrder=0)
    {
        int frameIndex = yxd.getFrameIndex(frameName);
        if (frameIndex == -1)
        {
            return null;
        }
        int cutIndex = yxd.frameCutNameToFrameCutIndex(frameIndex, cutName);
        if (cutIndex == -1)
        {
            return null;
        }
        GameObject go = creatUnity2dSprite(frameIndex, cutIndex, anchor, z, layerName, sortingOrder);
        go.name = cutName;
        return go;
    }

    /// <summary>
    /// Frame given by index; -1 or an unknown cut name returns null.
    /// </summary>
    public GameObject creatUnity2dSprite(int frameNameIndex, string cutName, Vector2 anchor, float z = -9, string layerName = "YX2DGUI", int sortingOrder = 0)
    {
        if (frameNameIndex == -1)
        {
            return null;
        }
        int cutIndex = yxd.frameCutNameToFrameCutIndex(frameNameIndex, cutName);
        if (cutIndex == -1)
        {
            return null;
        }
        GameObject go = creatUnity2dSprite(frameNameIndex, cutIndex, anchor, z, layerName, sortingOrder);
        go.name = cutName;
        return go;
    }
}
