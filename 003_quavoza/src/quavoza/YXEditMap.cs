/*
 * Loads a tile map from a compressed data file and holds its tile layers, collision layers,
 * free-placed objects and a scrolling view rectangle. The constructor reads records in a fixed
 * order through one shared cursor. It scales sizes by the scale vector, builds tile source
 * offsets, remaps and deduplicates free-object image numbers, and then places the view at the
 * origin. It creates the two mesh helpers last. Afterwards the view methods move viewX/viewY
 * inside the map bounds, paint hands each layer to the mesh helpers, and the query methods turn
 * pixel or row/line coordinates into collision values tested against the tile type lists in
 * cutDataIndex.
 */
using System;
using UnityEngine;

namespace quavoza {
/// <summary>
/// All state is public fields. The two mesh helpers receive this instance at the end of
/// construction, so every field is filled before they are built.
/// </summary>
public class YXEditMap
{
	/// <summary>
	/// Load type 0 loads each free-object image as its own file into freeRectImage. Load type 1
	/// instead resolves each image slot to a row of a cut table read with an atlas image, stored in
	/// unityImgCuts.
	/// </summary>
	public const int MAPLoadType_0 = 0;
	public const int MAPLoadType_1 = 1;
	public const int freeRect2Max = 2;
    
	/// <summary>
	/// Copied from the constructor's setZ1; the constructor calls setZ when it is true.
	/// </summary>
	public bool setZPos = false;
    public Image cutMapImage;//切割小图
    public int cutMapImageTrueWidth;
    public int cutMapImageTrueHeight;
    public int cutRowTotal;
    public int cutLineTotal;
    /// <summary>
    /// Row-major over cutRowTotal x cutLineTotal cells; each entry packs the cell's source y in the
    /// high 16 bits and its source x in the low 16 bits.
    /// </summary>
    public int[] cutImageIndex;//切割小图的位置 每个小图片有行列索引
    public int mapTotalRow;//总行数
    public int mapTotalLine;//总列数
    /// <summary>
    /// Assigned from the constructor's cutMapcutType: isMask matches cell values against rows 0 and
    /// 1, and isBalk matches unpacked collision values against row 2.
    /// </summary>
    public int[][] cutDataIndex;//地图信息[]
    /// <summary>
    /// Indexed [layer][row][line]; stored tile numbers are offset by off, so after subtracting off
    /// a stored 0 becomes negative and draws nothing.
    /// </summary>
    public short[][][] mapShow;//背景\前景\动态
    /// <summary>
    /// Indexed [layer][row][line]; getBalkIndex packs the same cell of layers 0, 1 and 2 into one
    /// int.
    /// </summary>
    public sbyte[][][] mapData;//[背景物件结果][前景][空属性],数据结果
    public int[][] freeLayer;//自由图层
    /// <summary>
    /// Indexed [layer][object][field]. Fields 0-3 and 7-8 are scaled at load and field 1 feeds
    /// setZ. Field 5 holds a 0-based image slot after construction, or -1 when the object has no
    /// image.
    /// </summary>
    public short[][][] freeRect;//自由物件
    public short[][] speFreeRect;//特殊处理的物件
    /// <summary>
    /// Filled by setZ with one two-element array per object, of which only element 0 is written.
    /// </summary>
    public float[][][] freeRect2;//用一个2维 存放FreeRect[i][j][1](主要是为 物件的Z坐标上);
    /// <summary>
    /// getFreeRectsImageIndex returns -1 while this is null.
    /// </summary>
    public int[] freeRectImageIndex;//所有装入自由物件的图片索引 即为装在MAP的图片索引
    public Image[] freeRectImage;//所有自由物件的不重复图片数组
    public int freeRectImageLength;//自由物件图片个数
    /// <summary>
    /// Subtracted from stored tile values before they index cutImageIndex; the constructor sets it
    /// to 1.
    /// </summary>
    public int off;
    
    public int backColor;//背景色
    public int clipWidth;//切割小图的宽
    public int clipHeight;
    public int clipWidth2;
    public int clipHeight2;
    /// <summary>
    /// Pixel size of the whole map after scaling. In canMove and moveViewX, -1 means no bound when
    /// unlimited is true.
    /// </summary>
    public int unlimitedMapWidth;//-1 为任意
    public int unlimitedMapHeight;
    public int mapClipWidth;
    public int mapClipHeight;
    /// <summary>
    /// The constructor forces this to false unless autoFill is true.
    /// </summary>
    public bool unlimited;//是否允许走出map
    public bool autoFill;//空行是否自动用背景色补齐
    /// <summary>
    /// moveViewX/moveViewY set the time to 10 and store the unclamped speed here when called with
    /// inertia.
    /// </summary>
    public short xTime;
    public short yTime;
    public float xSpeed;
    public float ySpeed;
    public float maxXSpeed;
    public float maxYSpeed;
    /// <summary>
    /// Top-left corner and size of the visible rectangle in map pixels; setViewToPosition passes
    /// the corner to YXCanvas.set2dCameraPos.
    /// </summary>
    public int viewX;//可视范围
    public int viewY;
    public int viewWidth;
    public int viewHeight;
    
    /// <summary>
    /// The view corner at the last mesh reset; notifyUpDataMesh compares it to viewX/viewY in
    /// whole-tile steps.
    /// </summary>
    public int oldviewX;//记录老的可视范围
    public int oldviewY;
	/// <summary>
	/// Load type 1 only. For each image slot this holds the cut-table row whose element 0 matched
	/// the image number; elements 3 and 4 are read as width and height.
	/// </summary>
	public int[][] unityImgCuts = null;
    public Image unityCutImg;
	public int mapLoadType= MAPLoadType_0;
    public YXMeshArrayMap yxmesharray;
    public YXMeshArrayMapFreeRect yxmesharrayFreeRect;
    //由于外部与这地图的坐标系统不符, 这里更新freeRect数据都要转化成地图所用坐标系统<主要是扩大画出的倍数>
    public YXEditMap(int mapIndex, string mapfileName, int viewW, int viewH, bool unlimiteds, bool autoFills,
        int backColors,bool useshowmask, Vector2 scale, int[][] imgNewToIndex,int[][] cutIndexTo,int[][] cutMapcutType
		,bool zommimg, int mapLoadType1, bool alignWidthClipRect = false, bool setZ1 = false)
    {
      
        setZPos = setZ1;
		mapLoadType = mapLoadType1;
		int[][] tmpunityImgCuts = null;
		
		// In load type 1 the cut table sits in a separate file in the map file's folder, and the
		// atlas image is loaded before the map data itself.
		if(mapLoadType == MAPLoadType_1)
		{
			string loadfilename =MathC.getFilePath(mapfileName);
			loadfilename +="yxunitymapcut.data";
			InputStream input = new InputStream(loadfilename);
			byte[] alldata = input.getBytes();
			// A one-element array used as a read cursor that loadArrayFromByteArray advances past
			// each record.
			int[] loadbegin = { 0 };
			tmpunityImgCuts = (int[][])YXConversion.loadArrayFromByteArray(alldata, loadbegin);
			input.close();
			input = null;
			
			unityCutImg =Image.createImage(yxpublic.resImages(false)+"yxunitymapcut.png",false,false,false, null, 0,true);
		}
		
		freeLayer = null;
        mapShow = null;//地图背景块
        mapData = null;//地图 block properties and physical maps
        freeRect = null;//自由物件
        freeRect2 = null;//平行2维
        speFreeRect = null;//特殊
        cutDataIndex = null;
        cutImageIndex = null;
		freeRectImageIndex = null;//所有装入自由物件的图片索引 即为装在MAP的图片
        freeRectImage = null;
        freeRectImageLength = 0;
        off = 1;
        backColor = backColors;
        autoFill = autoFills;
        // unlimited can only be true when autoFill is also true.
        if (!autoFill) unlimited = false;
        else unlimited = unlimiteds;
        
        int loadfilesuccess = 0;
		BrewGameGzip brewgz = new BrewGameGzip();
		brewgz.start(mapfileName, null);
		// Shared cursor for every later read. Records come in this order: flag, freeLayer, tile
		// image list or sheet name, header, mapShow, mapData, freeRect, then speFreeRect only when
		// freeRect is non-null.
		int[] begins = new int[1];
		sbyte[] islsautorefresh = (sbyte[])YXConversion.loadArrayFromByteArray(brewgz.datas, begins);
		// Element 0 of the first record selects the format: 1 means a list of per-tile image
		// numbers follows, anything else means a single tile sheet name follows.
		loadfilesuccess = islsautorefresh[0];
		freeLayer = (int[][])YXConversion.loadArrayFromByteArray(brewgz.datas, begins);
		// Columns 2 and 4 are scaled by x and columns 3 and 5 by y; columns 0 and 1 keep their
		// stored values.
		if(freeLayer!=null){
			for (int i = 0; i < freeLayer.Length; i++) {
				freeLayer[i][2] = (int)(freeLayer[i][2] * scale.x);
				freeLayer[i][3] = (int)(freeLayer[i][3] * scale.y);
				freeLayer[i][4] = (int)(freeLayer[i][4] * scale.x);
				freeLayer[i][5] = (int)(freeLayer[i][5] * scale.y);
			}
		}
		
		object indexs = null;
		int[] allMapImageCutNameIndex = null;
		bool oldmapdata = false;
		if(loadfilesuccess == 1)
		{
			oldmapdata=true;
			
            // The list is kept until the clip size is known, because the strip image built from it
            // is sized by clipWidth and clipHeight.
            indexs = YXConversion.loadArrayFromByteArray(brewgz.datas, begins);

          } else
        {
            object loadcutdataname = YXConversion.loadArrayFromByteArray(brewgz.datas, begins);
            String light = (String)loadcutdataname;
			String loadimgpath = null;
			if(light!=null){ 
				loadimgpath = light+".png";
				cutMapImage=Image.createImage(yxpublic.resImages(false) + loadimgpath, false, false, false, null, 0,true);
				
				// With zommimg the sheet is resized by the scale vector, so its source rectangles
				// line up with the scaled clipWidth and clipHeight.
				if(zommimg){
					int wimg = cutMapImage.getWidth(false);
					int himg = cutMapImage.getHeight(false);
					cutMapImage=Image.zoomImage(cutMapImage, (int)(wimg * scale.x), (int)(himg * scale.y), false);
				}
			}else
				cutMapImage = null;

        }//else2

        // Header layout: [0] tile width, [1] tile height, [2] column count, [3] row count, and
        // optionally [4] and [5] the true sheet width and height. The pixel size computed here is
        // still unscaled and is scaled after mapShow is read.
        allMapImageCutNameIndex = (int[])YXConversion.loadArrayFromByteArray(brewgz.datas, begins);
        if(allMapImageCutNameIndex != null && allMapImageCutNameIndex.Length > 3 ) {
        	mapTotalRow = allMapImageCutNameIndex[3];
            mapTotalLine = allMapImageCutNameIndex[2];
            unlimitedMapWidth = allMapImageCutNameIndex[0] * mapTotalLine;
            unlimitedMapHeight = allMapImageCutNameIndex[1] * mapTotalRow;
            if(allMapImageCutNameIndex.Length > 5 )
            {
            	cutMapImageTrueWidth = allMapImageCutNameIndex[4];
            	cutMapImageTrueHeight = allMapImageCutNameIndex[5];
            }
        }
        // When the header record is null, the 16x16 fallback below applies.
        if (allMapImageCutNameIndex != null)
        {
        	// Example: header tile width 32 and scale.x 1.5 give clipWidth 48 and clipWidth2 24.
        	clipWidth = allMapImageCutNameIndex[0];
        	clipWidth = (int)(clipWidth * scale.x);
        	
            clipWidth2 = clipWidth / 2;
            
            clipHeight = allMapImageCutNameIndex[1];
            clipHeight = (int)(clipHeight * scale.y);
            
            clipHeight2 = clipHeight / 2;
        }
        else
        {
            clipWidth = 16;
            clipWidth2 = 8;
            clipHeight = 16;
            clipHeight2 = 8;
        }
		// The old format stacks one tile per image into a vertical strip, the image at position x
		// going to y = clipHeight*x. Unless the header gives true sizes, five 48x48 tiles make a
		// 48x240 strip with cutRowTotal 5 and cutLineTotal 1.
		if(oldmapdata)
		{
            int[] cutimgnames = (int[])indexs;
            int gi = cutimgnames.Length;
            cutMapImage =Image.createImage(clipWidth, clipHeight * gi,false,0,false, null, true);
			for(int x = 0;x < gi; x++)
			{
                string ggg = yxpublic.resImages(false) + "yxmap" + cutimgnames[x] + ".png";
                Image tmpImg = Image.createImage(ggg,false,false,false, null, 0,true);
                cutMapImage.drawImageClip(tmpImg, 0, 0, clipWidth, clipHeight, 0, clipHeight * x, -1, -1, 0, false);
                tmpImg =null;
			}
			// Commits the pixels drawn into the strip before it is used as a drawing source.
			cutMapImage.img.Apply(false);
		}
        if (cutMapImage != null)
        {
        	// Header sizes take priority; a zero means none were given, so the image's own size is
        	// used.
        	if(cutMapImageTrueWidth == 0)
            	cutMapImageTrueWidth = cutMapImage.getWidth(false);
            if(cutMapImageTrueHeight == 0)
            	cutMapImageTrueHeight = cutMapImage.getHeight(false);
            cutRowTotal = cutMapImageTrueHeight / clipHeight;
            cutLineTotal = cutMapImageTrueWidth / clipWidth;
        }
        else
        {
            // With no tile image, cutImageIndex stays null because there are no cells.
            cutRowTotal = cutLineTotal = 0;
            cutMapImageTrueWidth = cutMapImageTrueHeight = 1;
        }
		mapShow = (short[][][])YXConversion.loadArrayFromByteArray(brewgz.datas, begins);
        // Each non-null layer overwrites the row and column counts from the header, so the last
        // non-null layer decides them; the counts are read from row 0 of that layer.
        for (int i = 0; i < mapShow.Length; i++)
        {
            if (mapShow[i] != null)
            {
                mapTotalRow = mapShow[i].Length;
                mapTotalLine = mapShow[i][0].Length;
            }
        }
        // With a header the pixel size is header tile size times header counts, then scaled: 32 x
        // 20 columns = 640, and at scale.x 1.5 that becomes 960. Without a header it is the scaled
        // clip size times the counts taken from mapShow.
        if(allMapImageCutNameIndex != null && allMapImageCutNameIndex.Length > 3 ) {
        	unlimitedMapWidth = (int)(unlimitedMapWidth * scale.x);
            unlimitedMapHeight = (int)(unlimitedMapHeight * scale.y);
        } else {
            unlimitedMapWidth = mapTotalLine * clipWidth;
            unlimitedMapHeight = mapTotalRow * clipHeight;

        }

        int cutimglength = cutRowTotal * cutLineTotal;
        if (cutimglength>0)
        {
            cutImageIndex = new int[cutimglength];
            int cutimgrow  = 0;
            int cutimgindex = 0;
            for (; cutimgrow < cutRowTotal; cutimgrow++)
            {
                for (int cutimgline = 0; cutimgline < cutLineTotal; cutimgline++)
                {
                    cutImageIndex[cutimgindex] = cutimgrow * clipHeight << 16 | cutimgline * clipWidth;
                    cutimgindex++;
                }
            }

        } else
            cutImageIndex = null;
        mapData = (sbyte[][][])YXConversion.loadArrayFromByteArray(brewgz.datas, begins);
        freeRect = (short[][][])YXConversion.loadArrayFromByteArray(brewgz.datas, begins);
        // The speFreeRect record is only present in the stream when a freeRect record was read.
        if (freeRect != null)
            speFreeRect = (short[][])YXConversion.loadArrayFromByteArray(brewgz.datas, begins);
		
        // Called after the last record is read.
        brewgz.end();//输入流关闭

        int freeRectImageLengthcurren = 0;
		// Maps a remapped image number (0..999) to its 1-based slot, where 0 means the number has
		// not been seen yet; image numbers must stay below 1000.
		short[] freeRectImageAlls = new short[1000];
		for(int k = 0; k < 1000; k++) freeRectImageAlls[k] = 0;
        if (freeRect!=null)
		foreach (short[][] all in freeRect)
        {
			if(all!=null)
			foreach (short[] all2 in all)
            {
                all2[0] = (short)(all2[0] * scale.x);
                all2[1] = (short)(all2[1] * scale.y);
                all2[2] = (short)(all2[2] * scale.x);
                all2[3] = (short)(all2[3] * scale.y);
                all2[7] = (short)(all2[7] * scale.x);
                all2[8] = (short)(all2[8] * scale.y);

				// A stored 0 in field 5 means no image, and it becomes -1.
				if(all2[5] != 0)
				{
                    short[] index1 = { all2[5] };
                    // The number first passes through imgNewToIndex; the result then indexes
                    // freeRectImageAlls.
                    setMapImageIndexToIndex(index1, imgNewToIndex);
                    all2[5] = index1[0];
                    // Slots are handed out in first-seen order. For example, images 7, 3, 7 get
                    // slots 0, 1, 0, leaving freeRectImageAlls[7] = 1 and freeRectImageAlls[3] =
                    // 2.
                    if (freeRectImageAlls[all2[5]] == 0)
                    {
                        freeRectImageLengthcurren++;
                        freeRectImageAlls[all2[5]] = (short)(freeRectImageLengthcurren);
                        all2[5] = (short )(freeRectImageLengthcurren-1);
                    }
					else {
                        all2[5] = (short )(freeRectImageAlls[all2[5]]-1);
                    }
				} else 
				{
					all2[5] =-1;
				}
            }
		}
		// The loop walks image numbers in ascending order but writes each one at its slot minus 1,
		// so freeRectImage follows first-seen order, not numeric order.
		if(mapLoadType == MAPLoadType_0)
		{
			freeRectImageLength = freeRectImageLengthcurren;
	        if (freeRectImageLength > 0)
	        {
	            freeRectImage = new Image[freeRectImageLength];
	            for (int i = 0; i < 1000; i++)
	            {
	                if (freeRectImageAlls[i] != 0)
	                {
	                   
	                    String imagename = null;
	                    
	                    {
	                        bool isfind = false;
	                        if (cutIndexTo != null)
	                        {
	                            // cutIndexTo[mapIndex] is a flat list of (image number, file
	                            // number) pairs. The first pair whose first element matches
	                            // overrides the default name "cut<number>.png".
	                            int[] tmpallcut = cutIndexTo[mapIndex];
	                            for (int z = 0; z < cutIndexTo[mapIndex].Length; z += 2)
	                            {
	                                if (tmpallcut[z] == i)
	                                {
	                                    imagename = "cut" + tmpallcut[z + 1] + ".png";
	                                    isfind = true;
	                                    break;
	                                }
	                            } //for
	                        } //if
	                        if (!isfind)
	                            imagename = "cut" + i + ".png";
	                    }
	                    freeRectImage[freeRectImageAlls[i] - 1] = Image.createImage(yxpublic.resImages(false) + imagename, false, false,false, null, 0,true);
	                        
	                    
	                } //if
	            } //for
	        } //if
			
		}else if(mapLoadType == MAPLoadType_1)
		{
			freeRectImageLength = freeRectImageLengthcurren;
	        if (freeRectImageLength > 0)
	        {	
	        	// Same override lookup as load type 0, after which the slot takes the cut-table
	        	// row whose element 0 equals the resolved number; a slot stays null when no row
	        	// matches.
	        	unityImgCuts= new int[freeRectImageLength][];
				for (int i = 0; i < 1000; i++)
				{
				    if (freeRectImageAlls[i] != 0)
					{
						int imgnameindex = i;
						if (cutIndexTo != null)
						{
						    int[] tmpallcut = cutIndexTo[mapIndex];
						    for (int z = 0; z < cutIndexTo[mapIndex].Length; z += 2)
						    {
								if (tmpallcut[z] == i)
								{
								    imgnameindex = tmpallcut[z + 1];
								    break;
								}
						    } //for
						} //if
						
						for(int xx = 0;xx < tmpunityImgCuts.Length; xx++)
						{
							if(tmpunityImgCuts[xx][0] == imgnameindex)
							{
								int allcutindex = freeRectImageAlls[i] - 1;
							   	unityImgCuts[allcutindex] = tmpunityImgCuts[xx];
								break;
							}
						}
						
					} //if
				} //for
			}
		}
		
        viewWidth = viewW;
        viewHeight = viewH;
        // Rounds the view size up to whole tiles: viewW 100 with clipWidth 48 gives 96, which is
        // below 100, so the width becomes 144.
        if (alignWidthClipRect)
        {
        	viewWidth = viewW / clipWidth * clipWidth;
        	if(viewWidth < viewW)
        		viewWidth += clipWidth;
        	viewHeight = viewH / clipHeight * clipHeight;
        	if(viewHeight < viewH)
        		viewHeight += clipHeight;
        }
        mapClipWidth = unlimitedMapWidth;
        mapClipHeight = unlimitedMapHeight;
        // Anchor 20 takes the position directly, so the view starts at 0,0 and the camera is set
        // to it.
        setViewToPosition(0, 0, 20);
        
       	cutDataIndex = cutMapcutType;

       	// These assignments only clear the constructor's local parameters; the callers' arrays are
       	// not affected.
       	imgNewToIndex =null;
       	cutIndexTo = null;
		
		
		// Created after every field is set, since each helper is handed this instance.
		yxmesharray = new YXMeshArrayMap(this);
		yxmesharrayFreeRect = new YXMeshArrayMapFreeRect(this,new Vector2(scale.x,scale.y));
        // setZ needs freeRect and getHeight, both of which are ready by this point.
        if (setZ1)
		{
			setZ();
		}
    }//YXEditMap
	
	/// <summary>
	/// Returns the stored tile value minus off, or -1 when the map or the layer is missing; a
	/// stored 0 also yields -1.
	/// </summary>
	public int getCutMapImageIndex(int layer,int row,int line){
		if(mapShow==null) return -1;
		short[][] dbs = mapShow[layer];
		if(dbs==null)
			return -1;
		short sss = dbs[row][line];
		return sss - off;
	}
	
	/// <summary>
	/// Resets the mesh only when the view crosses a tile boundary. With clipWidth 48, moving from
	/// 40 to 47 keeps 0 == 0 and does nothing, while moving to 50 gives 1 and triggers the reset.
	/// It returns early while the mesh has no vertices.
	/// </summary>
	public void notifyUpDataMesh(){
		if(yxmesharray.meshVertice==null) return;
		if(oldviewX / clipWidth != viewX / clipWidth
			|| oldviewY / clipHeight != viewY / clipHeight){
				yxmesharray.setMeshArrayToNULL();
				oldviewX = viewX;
				oldviewY = viewY;
		}
	}
	
	/// <summary>
	/// Drops references and disposes both mesh helpers; the null checks let a second call skip the
	/// helpers.
	/// </summary>
	public void dispose(){
		if(freeLayer != null)
		{
			freeLayer = null;
		}
		if (cutMapImage != null)
		{
			cutMapImage = null;
		}
		mapShow = null;//background maps
		mapData = null;//other maps
		freeRect = null;
		freeRect2 = null;
		speFreeRect = null;
		
		cutDataIndex = null;
        cutImageIndex = null;
        if (freeRectImage != null)
        {
        	for(int i = 0,len = freeRectImageLength; i < len; i++)
        	{
        		freeRectImage[i] = null;
        	}
        	freeRectImage = null;
        }
		freeRectImageIndex = null;
		
		if(yxmesharray!=null)
		{
			yxmesharray.dispose();
			yxmesharray = null;
		}
		
		if(yxmesharrayFreeRect!=null)
		{
			yxmesharrayFreeRect.dispose();
			yxmesharrayFreeRect=null;
		}
		if(unityCutImg!=null)
		{
			unityCutImg = null;
		}
	}
	
    /// <summary>
    /// First finds the minimum and maximum of field 1 across all objects, both starting at 0. Each
    /// value is then shifted by the negated minimum and maximum plus 50 per non-null layer already
    /// seen, divided by a quarter of the map height (integer division of getHeight), and negated.
    /// Example: min -200, max 0 and height 800 give an offset of 200 and a divisor of 200. An
    /// object at -100 in the first layer then gets (-100 + 200) / 200 = 0.5, and -0.5 is stored.
    /// </summary>
    public void setZ()
    {
        if (freeRect != null)
        {
			freeRect2 = new float[freeRect.Length][][];
			float minHeight = 0;
			float maxHeight = 0;
			for(int i=0;i<freeRect.Length;i++)
			{
				if (freeRect != null && freeRect[i] != null)
				{
					for(int j=0;j<freeRect[i].Length;j++)
					{
						if (freeRect[i][j][1] < minHeight)
						{
							minHeight = freeRect[i][j][1];
						}
						if (freeRect[i][j][1] > maxHeight)
						{
							maxHeight = freeRect[i][j][1];
						}
					}
				}
			}
			minHeight = -minHeight;
			maxHeight = -maxHeight;
			float oneHeight = getHeight()/4;
			float layerHeightz = 0;
            for (int i=0;i<freeRect.Length;i++)
			{
				// The continue skips the 50-unit layer step, so null layers add no offset.
				if (freeRect[i] == null)
					continue;
				freeRect2[i] = new float[freeRect[i].Length][];
				for(int j=0;j<freeRect2[i].Length;j++)
				{
					freeRect2[i][j] = new float[2];
					float arrZ = freeRect[i][j][1] ;
					// For layer 1 the value is taken half of field 3 higher before the shifts.
					if (i==1)
					{
						arrZ -= freeRect[i][j][3]/2;
					}
					arrZ += minHeight;//让坐标从0开始
					arrZ += maxHeight; //让坐标永远为正
					arrZ += layerHeightz;//层偏移
					arrZ /=  oneHeight;
					arrZ = -arrZ;//映射到-1到1  -1 距离摄像机最近  1 最远
					freeRect2[i][j][0] = arrZ;
				}
				
				layerHeightz += 50;
			}
        }
    }
	
   

    /// <summary>
    /// Each row holds a new number at [0] followed by the old numbers it replaces. The loop keeps
    /// going after a replacement, so later rows see the new value and chained remaps apply: with
    /// rows {5,2} and {9,5}, an input of 2 becomes 5 and then 9.
    /// </summary>
    public void setMapImageIndexToIndex(short[] index, int[][] imgNewToIndex)
    {
        if(imgNewToIndex==null)return;
		for (int i = 0; i < imgNewToIndex.Length; i++)
        {

            int[] all = imgNewToIndex[i];
            for (int j = 1; j < imgNewToIndex[i].Length; j++)
                if (all[j] == index[0])
                {
                    index[0] = (short)all[0];
                    break;
                }

        }
    }

    /// <summary>
    /// Clamps to 0..maxLine-1; a maxLine of 0 yields -1.
    /// </summary>
    public int getNormLine(int line, int maxLine)
    {
        if (line < 0)
            line = 0;
        if (line >= maxLine)
            line = maxLine - 1;
        return line;
    }
    public int getNormRow(int row, int maxRow)
    {
        if (row < 0)
            row = 0;
        if (row >= maxRow)
            row = maxRow - 1;
        return row;
    }
    /** * 回复到原始位置* @param x* @param y*/
    public void setViewToPosition(int x, int y, int anchor,bool autoToBottom = false)
    {
        // Anchors other than 0 and 20 are converted through MathC and clamped into the map.
        // Anchors 0 and 20 place the corner as given without clamping.
        if (anchor != 0 && anchor != 20)
        {
            viewX = MathC.getAnchorX(x, viewWidth, anchor);
            viewY = MathC.getAnchorY(y, viewHeight, anchor);
            if (viewX < 0)
                viewX = 0;
            else if (viewX + viewWidth > mapClipWidth)
                viewX = mapClipWidth - viewWidth;
            // This second check catches maps narrower than the view: with mapClipWidth 300,
            // viewWidth 400 and viewX 10, the previous step gives -100 and this resets it to 0.
            if (viewX < 0)
                viewX = 0;

            if (viewY < 0)
                viewY = 0;
            else if (viewY + viewHeight > mapClipHeight)
                viewY = mapClipHeight - viewHeight;
        }
        else
        {
            viewX = x;
            viewY = y;
        }
		// For a map shorter than the view this aligns the map's bottom with the view's bottom: a
		// view of 480 over a map of 400 gives viewY -80.
		if(autoToBottom && mapClipHeight < viewHeight)
		{
			viewY = 0;
			viewY -= viewHeight - mapClipHeight;
		}
        YXCanvas.set2dCameraPos(viewX, viewY);
    }

    /** *玩家不能出界 * @param direction * @param speed * @return*/
    public bool canMove(int direction, int speed)
    {
        // Cases 0 and 2 test the lower edge and cases 1 and 3 the upper edge, on x and y
        // respectively. speed is added as given, so a test toward lower coordinates needs a
        // negative speed. The bounds come from unlimitedMapWidth/Height even when unlimited is
        // false, and any other direction returns false.
        switch (direction)
        {
            case 0:
                if (unlimited && unlimitedMapWidth == -1)
                    return true;
                return viewX + speed >= 0;
            case 1:
                if (unlimited && unlimitedMapWidth == -1)
                    return true;
                return viewX + speed + viewWidth <= unlimitedMapWidth;
            case 2:
                if (unlimited && unlimitedMapHeight == -1)
                    return true;
                return viewY + speed >= 0;
            case 3:
                if (unlimited && unlimitedMapHeight == -1)
                    return true;
                return viewY + speed + viewHeight <= unlimitedMapHeight;
            default:
                return false;
        }
    }
    /** * 自动让某点始终显示在屏幕的一半的位置上* @param rect* @param speedX* @param speedY*/
    public bool moveViewTo(int[] rects, int speedX, int speedY)
    {
        // On each axis nothing moves when the point is within one step of either quarter line of
        // the view. Otherwise the view steps up when the point lies past the lower quarter line,
        // and down when it does not. After the step the caller's array is changed: the point is
        // pulled back onto the quarter line if the view passed it.
        bool move = false;
        bool move2 = false;
        if (Mathf.Abs(rects[0] - (viewX + viewWidth / 4)) < speedX ||
                Mathf.Abs(rects[0] - (viewX + viewWidth * 3 / 4)) < speedX)
        {
            move = false;
        }
        else if (rects[0] > viewX + viewWidth / 4)
        {
            move = moveViewX(speedX, false);
            if (rects[0] < viewX + viewWidth / 4)
                rects[0] = viewX + viewWidth / 4;
        }
        else if (rects[0] < viewX + viewWidth * 3 / 4)
        {
            move = moveViewX(-speedX, false);
            if (rects[0] > viewX + viewWidth * 3 / 4)
                rects[0] = viewX + viewWidth * 3 / 4;
        }
        if (Mathf.Abs(rects[1] - (viewY + viewHeight / 4)) < speedY ||
                Mathf.Abs(rects[1] - (viewY + viewHeight * 3 / 4)) < speedY)
        {
            move2 = false;
        }
        else if (rects[1] >= viewY + viewHeight / 4)
        {
            move2 = moveViewY(speedY, false);
            if (rects[1] < viewY + viewHeight / 4)
                rects[1] = viewY + viewHeight / 4;

        }
        else if (rects[1] <= viewY + viewHeight * 3 / 4)
        {
            move2 = moveViewY(-speedY, false);
            if (rects[1] > viewY + viewHeight * 3 / 4)
                rects[1] = viewY + viewHeight * 3 / 4;
        }
        return move || move2;
    }
    /** * @param speed * @param inertia * @param x * @param y * @param anchor * @param sameTime * @return true if the view did not move.*/
    public bool moveViewTo(int speed, bool inertia, int x, int y, int anchor, bool sameTime)
    {
        // Non-default anchors turn the target into a clamped top-left corner. Each call makes at
        // most one step per axis, and without sameTime the y axis only steps when x did not. With
        // sameTime both axes step in the same call and the result reflects only the y step.
        if (anchor != 0 && anchor != 20)
        {
            x = MathC.getAnchorX(x, viewWidth, anchor);
            y = MathC.getAnchorY(y, viewHeight, anchor);
            if (x < 0)
                x = 0;
            else if (x + viewWidth > mapClipWidth)
                x = mapClipWidth - viewWidth;
            if (y < 0)
                y = 0;
            else if (y + viewHeight > mapClipHeight)
                y = mapClipHeight - viewHeight;
        }
        bool move = false;
        if (!move && viewX + speed < x)
            move = moveViewX(speed, inertia);
        if (!move && viewX - speed > x)
            move = moveViewX(-speed, inertia);
        if (sameTime)//是否同时y轴移动 即true之前不能继续移动y轴
            move = false;
        if (!move && viewY + speed < y)
            move = moveViewY(speed, inertia);
        if (!move && viewY - speed > y)
            move = moveViewY(-speed, inertia);
        return !move;
    }
    /** * @param speed * @param inertia * @return true if the screen is still scrolling.*/
    public bool moveViewX(int speed, bool inertia = false)
    {
        // speed is clamped to plus or minus clipWidth per call, so 100 with clipWidth 48 moves 48.
        // A step that would cross the bound is rejected whole rather than shortened, so the view
        // can stop up to one step short of the edge. The method returns true only when viewX
        // changed.
        if (speed == 0)
            return false;
        if (inertia)
        {
            xTime = 10;
            xSpeed = speed;
            maxXSpeed = speed;
        }
        if (speed > clipWidth)
            speed = clipWidth;
        else if (speed < -clipWidth)
            speed = -clipWidth;
        if (unlimited)
        {
            if (unlimitedMapWidth != -1)
            {
                if (viewX + speed >= 0 && viewX + speed + viewWidth <= unlimitedMapWidth)
                    viewX += speed;
                else
                    return false;
            }
            else
                viewX += speed;
        }
        else if (viewX + speed >= 0 && viewX + speed + viewWidth <= mapClipWidth)
            viewX += speed;
        else
            return false;
        return true;
    }

    /** * @param speed * @return true if the screen is still scrolling.*/
    public bool moveViewY(int speed, bool inertia = false)
    {
        // Same rules as moveViewX on the vertical axis, clamped to plus or minus clipHeight and
        // bounded by unlimitedMapHeight or mapClipHeight.
        if (speed == 0)
            return false;
        if (inertia)
        {
            yTime = 10;
            ySpeed = speed;
            maxYSpeed = speed;
        }
        if (speed > clipHeight)
            speed = clipHeight;
        else if (speed < -clipHeight)
            speed = -clipHeight;
        if (unlimited)
        {
            if (unlimitedMapHeight != -1)
            {
                if (viewY + speed >= 0 && viewY + speed + viewHeight <= unlimitedMapHeight)
                    viewY += speed;
                else
                    return false;
            }
            else
                viewY += speed;
        }
        else if (viewY + speed >= 0 && viewY + speed + viewHeight <= mapClipHeight)
            viewY += speed;
        else
            return false;
        return true;
    }

    public void drawIndex(YXGraphics g, int index, int x, int y)
    {  
		// After subtracting off, a negative index draws nothing. The source x is the low 16 bits
		// sign-extended by << 16 >> 16, and the source y is the high 16 bits.
		index = index - off;
		if(index < 0) return;
		g.drawRegion(cutMapImage, cutImageIndex[index] << 16 >> 16, 
			cutImageIndex[index] >> 16, clipWidth, clipHeight, 
			0, x, y, 0,Vector3.zero, cutMapImageTrueWidth, cutMapImageTrueHeight,
			true,0,true,0,
			false);
    }//--
	
	/// <summary>
	/// Same unpacking as above, but copies the cell into another Image at x, y instead of a
	/// graphics context.
	/// </summary>
	public void drawIndex(Image g, int index, int x, int y)
    {  
		index = index - off;
		if(index < 0) return;
		g.drawImageClip(cutMapImage, cutImageIndex[index] << 16 >> 16, 
			cutImageIndex[index] >> 16, clipWidth, clipHeight, 
			 x, y, -1, -1, 0, true);
    }//--

	
	
    /// <summary>
    /// Places cell [row][line] at line*clipWidth, row*clipHeight.
    /// </summary>
    public void drawIndex(YXGraphics g, short[][] data, int row, int line)
    {
        drawIndex(g, data[row][line], line * clipWidth, row * clipHeight);
    }
    /// <summary>
    /// Linear search over the first freeRectImageLength entries; returns -1 when there is no match
    /// or the array is null.
    /// </summary>
    public int getFreeRectsImageIndex(int imgNameIndex)
	{
		if (freeRectImageIndex == null)return -1;
        for (int i=0;i< freeRectImageLength;i++)
			if(imgNameIndex == freeRectImageIndex[i])
				return i;
		
		return -1;
	}

    public Image getFreeRectsImage(int imgIndex)
    {
        if (freeRectImage == null) return null;

        return freeRectImage[imgIndex];
    }
	/// <summary>
	/// Load type 1 reads the size from elements 3 and 4 of the slot's cut-table row; load type 0
	/// asks the loaded image.
	/// </summary>
	public int getFreeRectImageWidth(int freeRectImageIndex)
	{
		if(mapLoadType==MAPLoadType_1)
		{
			return unityImgCuts[freeRectImageIndex][3];
		}
		return freeRectImage[freeRectImageIndex].getWidth(false);
	}
	public int getFreeRectImageHeight(int freeRectImageIndex)
	{
		if(mapLoadType==MAPLoadType_1)
		{
			return unityImgCuts[freeRectImageIndex][4];
		}
		return freeRectImage[freeRectImageIndex].getHeight(false);
	}
	
	
	
	
	
    /// <summary>
    /// The view offsets are zeroed, so positions go to the mesh helper without subtracting the view
    /// corner.
    /// </summary>
    public void drawFreeRects(YXGraphics g, int mapIndex, int x, int y,bool checkInView,float layerIndex ,bool onlyChange,bool drawObject,bool oneTimes)
    {
		
        int viewX2 = viewX;
        int viewY2 = viewY;
		viewX2 = viewY2 = 0;
		// In load type 1 the whole layer is drawn as one unit by layer index. drawObjects is
		// raised only for that call, and oneTimes skips drawing once the helper already holds a
		// game object for the layer.
		if(mapLoadType==MAPLoadType_1)
		{
			if(drawObject)
			{
				if(!oneTimes || (oneTimes
				&& yxmesharrayFreeRect.getGameObject(mapIndex) == null))
				{
					yxmesharrayFreeRect.drawObjects = true;
					yxmesharrayFreeRect.drawFrame(g, mapIndex,  x-viewX2,  y-viewY2,  layerIndex, 0,  Vector2.zero,true,false,onlyChange);
					yxmesharrayFreeRect.drawObjects = false;
				}
			}else
			{
			yxmesharrayFreeRect.drawFrame(g, mapIndex,  x-viewX2,  y-viewY2,  layerIndex, 0,  Vector2.zero,true,false,onlyChange);
			}
			
		} else
		{
			// In load type 0 each object with an image slot is drawn at fields 7 and 8 plus x, y.
			// With checkInView, objects whose image rectangle misses the view are culled.
			short[][][] dd =  freeRect ;
			
        	if(dd != null && dd[mapIndex] != null)
        	{
	            for (int i = 0; i < freeRect[mapIndex].Length; i++)
	            {
	                if (dd[mapIndex][i][5]!=-1 &&  freeRectImage[dd[mapIndex][i][5]] != null)
	                {
	                    int width = getFreeRectImageWidth(dd[mapIndex][i][5]);
						int height = getFreeRectImageHeight(dd[mapIndex][i][5]);
	                    if (checkInView)
	                    {
	                        if (inView(dd[mapIndex][i][7] + x,
	                                   dd[mapIndex][i][8] + y,
	                                   width, height))
	                        {
								yxmesharrayFreeRect.drawFrame(g, dd[mapIndex][i][5],  dd[mapIndex][i][7]+x-viewX2,dd[mapIndex][i][8]+y-viewY2,  layerIndex, 0,  Vector2.zero,true,false,onlyChange);
	                            
	                        }
	                    }
	                    else
	                    {
							yxmesharrayFreeRect.drawFrame(g, dd[mapIndex][i][5],  dd[mapIndex][i][7]+x-viewX2,dd[mapIndex][i][8]+y-viewY2,  layerIndex, 0,  Vector2.zero,true,false,onlyChange);
	                    }
	                }
	            }
			}
			
		}
		
   	}
	
    //自由物件的绘制(已经排好序的)
    public void paint(YXGraphics g, int x, int y, int index = -1, bool onlyChange = false, float z = 0, bool drawObject = false, bool oneTimes = false)
    {
		// All view offsets are zeroed, so both helpers draw at x, y. With index -1 the four layers
		// are drawn in order, each layer's tiles followed by its free objects, and culling is
		// always on.
		int viewX1 = oldviewX;
        int viewY1 = oldviewY;
        int viewX2 = viewX;
        int viewY2 = viewY;
		viewX2 = viewY2 = viewX1 = viewY1 = 0;
		if(index != -1)
		{
			yxmesharray.drawFrame(g, index,  viewX1-viewX2+x,  viewY1-viewY2+y,  z, 0,  Vector2.zero,true,false,onlyChange);
			drawFreeRects(g,index,x,y,true,z,onlyChange,drawObject,oneTimes);
			
		}else
		{
			for(int i=0;i<4;i++){
				yxmesharray.drawFrame(g, i,  viewX1-viewX2+x,  viewY1-viewY2+y,  z, 0,  Vector2.zero,true,false,onlyChange);
				drawFreeRects(g,i,x,y,true,z,onlyChange,drawObject,oneTimes);
			}
		}
    }

	/// <summary>
	/// Both helpers are null after dispose, so this must be called before it.
	/// </summary>
	public void setActive(bool isactive){
		yxmesharray.setActive(isactive);
		yxmesharrayFreeRect.setActive(isactive);
	}
	
    public void paintHole(int x, int y, int r)
    {
    }

    /// <summary>
    /// Called once per tick and forwards to keyInertia.
    /// </summary>
    public void run()
    {
        keyInertia();
    }


    public void keyInertia()
    {
       
    }
    

	
    /// <summary>
    /// Covers mapClipHeight / clipHeight rows and mapClipWidth / clipWidth columns, so data must
    /// have at least that many; each value goes through drawIndex and its off subtraction.
    /// </summary>
    public void drawMap(YXGraphics g, int x, int y, sbyte[][] data)
    {
        for (int row = 0; row < mapClipHeight / clipHeight; row++)
        {
            sbyte[] lrows = data[row];
            for (int line = 0; line < mapClipWidth / clipWidth; line++)
            {
                drawIndex(g, lrows[line], x + line * clipWidth, y + row * clipHeight);
            }
        }
    }

    /// <summary>
    /// Outlines one cell: red with the value printed when the collision value is above 0, black
    /// otherwise; it returns when the layer is missing.
    /// </summary>
    public void drawbalk(YXGraphics g, int row, int line, int x1, int y1, int maptype)
    {
        sbyte[][][] dd = mapData;
        if (dd == null || dd[maptype] == null)
            return;
        if (dd[maptype][row][line] > 0)
        {
            g.setColor(0xff0000, 255);
            g.drawRect(x1, y1, clipWidth, clipHeight, 0, false, true,false, 0);
            String text = dd[maptype][row][line] + "";
            g.drawString(text, x1, y1, 20);
        }
        else
        {
            g.setColor(0, 255);
            g.drawRect(x1, y1, clipWidth, clipHeight, 0, false, true,false, 0);
        }
    }

    /// <summary>
    /// maptype 0..2 picks a layer, and any other value changes nothing. isbalk writes the collision
    /// layer in mapData, otherwise the tile layer in mapShow. Only the upper bounds are checked,
    /// and the sbyte cast wraps values, so 200 is stored as -56.
    /// </summary>
    public void changeBalk(int maptype, bool isbalk, int row, int line, int todata, bool flash)
    {
        sbyte[][] srcarray = null;
        short[][] destarray = null;

        short[][] a0 = mapShow[0];
        short[][] a1 = mapShow[1];
        short[][] a2 = mapShow[2];
        sbyte[][] b0 = mapData[0];
        sbyte[][] b1 = mapData[1];
        sbyte[][] b2 = mapData[2];
        //mask
        switch (maptype)
        {
            case 0:
                if (isbalk)
                    srcarray = b0;
                else
                    destarray = a0;
                break;
            case 1:
                if (isbalk)
                    srcarray = b1;
                else
                    destarray = a1;
                break;
            case 2:
                if (isbalk)
                    srcarray = b2;
                else
                    destarray = a2;
                break;
        }
        if (isbalk)
        {
            if (srcarray != null)
            {
                if(row < mapTotalRow && line <mapTotalLine )
					srcarray[row][line] = (sbyte)todata;
            }
        }
        else
        {
            if (destarray != null)
            {
				if( row < mapTotalRow && line <mapTotalLine )
                	destarray[row][line] = (short)todata;
            }
        }
    }

    /// <summary>
    /// Wraps into 0..mapTotalRow-1 with 10 rows: 23 becomes 3, -3 becomes 7 and -10 becomes 0.
    /// </summary>
    public int transformRow(int row)
    {
        if (row >= mapTotalRow)
            row = row % mapTotalRow;
        else if (row < 0)
        {
            row = row % mapTotalRow;
            if (row != 0)
                row = mapTotalRow + row;
        }

        return row;
    }
    /// <summary>
    /// Same wrapping over mapTotalLine columns.
    /// </summary>
    public int transformLine(int line)
    {
        if (line >= mapTotalLine)
            line = line % mapTotalLine;
        else if (line < 0)
        {
            line = line % mapTotalLine;
            if (line != 0)
                line = mapTotalLine + line;
        }
        return line;
    }
    /// <summary>
    /// Gives the unlimited pixel size when unlimited is set, otherwise the clipped size; setZ
    /// divides a quarter of the height.
    /// </summary>
    public int getWidth()
    {
        if (unlimited)
            return unlimitedMapWidth;
        else
            return mapClipWidth;
    }
    public int getHeight()
    {
        if (unlimited)
            return unlimitedMapHeight;
        else
            return mapClipHeight;
    }
    public Image getCutImage()
    {
        return cutMapImage;
    }

    /// <summary>
    /// Tests layer 2 at pixel coordinates.
    /// </summary>
    public bool isMask(int x, int y)
    {
        return isMask(x, y, 2, false);
    }

    /// <summary>
    /// Negative coordinates clamp to 0 and large ones to the last cell. Returns true when the cell
    /// value appears in cutDataIndex row 0 or row 1; layers cannot be null-checked before mapData
    /// itself exists.
    /// </summary>
    public bool isMask(int x, int y, int indexlayer, bool isrowline)
    {
        sbyte[][][] mapData1 = mapData;
        sbyte[][] dbs = mapData1[indexlayer];

        if (cutDataIndex == null)
            return false;
        int[][] cuttype = cutDataIndex;
        if (dbs == null)
            return false;
        if (x < 0) x = 0;
        if (y < 0) y = 0;

        int lines = 0;
        int rows = 0;
        
        if(isrowline)
        {
        	lines = x;
        	rows = y;
        }else
        {
	        lines = x / clipWidth;
	        rows = y / clipHeight;
		}
		
        if (lines >= mapTotalLine) lines = mapTotalLine - 1;
        if (rows >= mapTotalRow) rows = mapTotalRow - 1;
        //cutDataIndex[0]为黑色 可掉落空间值
        for (int i = 0; i < cutDataIndex[0].Length; i++)
            if (dbs[rows][lines] == cuttype[0][i])
            {
                return true;
            }

        for (int i = 0; i < cutDataIndex[1].Length; i++)
            if (dbs[rows][lines] == cuttype[1][i])
                return true;

        return false;
    }
    /// <summary>
    /// Coordinates outside the map return checkInmap instead of a lookup. getBalkIndex takes the
    /// column first, hence line before row.
    /// </summary>
    public bool isBalkInRL(int row, int line, bool checkInmap, int exclude1, int exclude2)
    {
        if (row < 0 || row >= mapTotalRow) return checkInmap;
        if (line < 0 || line >= mapTotalLine) return checkInmap;
        int balkindex = getBalkIndex(line, row, true);
        return isBalk(balkindex, exclude1, exclude2);
    }

    public bool isBalk(int balkIndex)
    {
        return isBalk(balkIndex, -9999, -9999);
    }
    /// <summary>
    /// Unpacks three sign-extended 8-bit fields: the top byte (layer 0), bits 16-23 (layer 1) and
    /// the low byte (layer 2). Values 3, -1, 5 pack to 0x03FF0005 and unpack back to 3, -1, 5. Any
    /// field found in cutDataIndex row 2 makes it true, except fields equal to an exclude value. An
    /// exclude of -9999 never equals an 8-bit field, so it excludes nothing.
    /// </summary>
    public bool isBalk(int balkIndex, int exclude1, int exclude2)
    {
        if (cutDataIndex == null)
            return false;

        int[][] cuttype = cutDataIndex;

        if (cutDataIndex[2].Length == 0)
            return false;

        int maptype = balkIndex >> 24;
        int maptype2 = balkIndex << 8 >> 24;
        int maptype3 = balkIndex << 24 >> 24;
        int[] maptypes = { maptype, maptype2, maptype3 };

        for (int i = 0; i < 3; i++)
            for (int j = 0; j < cutDataIndex[2].Length; j++)
            {
                if (maptypes[i] == exclude1 || maptypes[i] == exclude2)
                    continue;
                if (maptypes[i] == cuttype[2][j])
                    return true;
            }
        return false;
    }
    /// <summary>
    /// Converts pixels with xToLine/yToRow unless isRowLine is set. A single point is tested
    /// directly, and a vertical or horizontal run is scanned cell by cell from its larger end down.
    /// Any diagonal returns true without a lookup. The shape tests compare the unconverted inputs.
    /// </summary>
    public bool havaBalkInLine(int startX, int startY, int endX, int endY, bool isRowLine)
    {
        int lstartX = 0;
        int lstartY = 0;
        int lendX = 0;
        int lendY = 0;
        
        if (isRowLine)
        {
        	lstartX = startX;
        	lstartY = startY;
        	lendX = endX;
        	lendY = endY;
        } else
        {
	        lstartX = xToLine(startX);
	        lstartY = yToRow(startY);
	        lendX = xToLine(endX);
	        lendY = yToRow(endY);
		}
        int balkIndex = getBalkIndex(lstartX, lstartY, true);
        if (startX == endX && startY == endY)
        {
            if (isBalk(balkIndex, -9999, -9999))
                return true;
            else
                return false;
        }
        if (startX == endX)
        {
            int ssy = Mathf.Min(lstartY , lendY);
            for (int i = Math.Max(lstartY , lendY), ii = ssy; i >= ii; i--)
            {
                balkIndex = getBalkIndex(lstartX, i, true);
                if (isBalk(balkIndex, -9999, -9999))
                    return true;
            }
            
        } else if (startY == endY)
        {
            int sxx = Mathf.Min(lstartX, lendX);
            for (int i = Mathf.Max(lstartX, lendX), ii = sxx; i >= ii; i--)
            {
                balkIndex = getBalkIndex(i, lstartY, true);
                if (isBalk(balkIndex, -9999, -9999))
                    return true;
            }
        } else
		{
			return true;
		}
        return false;


    }

    /// <summary>
    /// Clamps into the map, reads the same cell of all three collision layers, and lets a null
    /// layer contribute 0.
    /// </summary>
    public int getBalkIndex(int x, int y, bool isrowline)
    {
        if (x < 0) x = 0;
        if (y < 0) y = 0;

        int lines = 0;
        int rows = 0;
        
        if(isrowline)
        {
        	lines = x;
        	rows = y;
        }else
        {
	        lines = x / clipWidth;
	        rows = y / clipHeight;
		}
        if (lines >= mapTotalLine) lines = mapTotalLine - 1;
        if (rows >= mapTotalRow) rows = mapTotalRow - 1;

        int result1 = 0;
        int result2 = 0;
        int result3 = 0;
        sbyte[][][] mData = mapData;
        if (mData[0] == null)
            result1 = 0;
        else
            result1 = mData[0][rows][lines];
        if (mData[1] == null)
            result2 = 0;
        else
            result2 = mData[1][rows][lines];
        if (mData[2] == null)
            result3 = 0;
        else
            result3 = mData[2][rows][lines];


        // Layer 1 sits in bits 16..23 and bits 8..15 stay unused. result2 and result3 are
        // masked to their low byte so a negative value does not spill into the other fields.
        return result1 << 24 | (result2 & 0xff) << 16 | (result3 & 0xff);
    }

    /// <summary>
    /// Pixel to column, clamped into the map.
    /// </summary>
    public int toLine(int x)
    {
        int line = x / clipWidth;
        if (line < 0) line = 0;
        if (line >= mapTotalLine) line = mapTotalLine - 1;
        return line;
    }
    public int toRow(int y)
    {
        int row = y / clipHeight;
        if (row < 0) row = 0;
        if (row >= mapTotalRow) row = mapTotalRow - 1;
        return row;
    }
    /// <summary>
    /// Not clamped, and subtracts half a tile first: with clipWidth 48, x 100 gives (100 - 24) / 48
    /// = 1, and lineTox(1) returns 72, the tile center.
    /// </summary>
    public int xToLine(int x)
    {
        return (x - clipWidth2) / clipWidth;
    }
    public int yToRow(int y)
    {
		// Subtracts a full tile height: with clipHeight 48, y 100 gives 52 / 48 = 1, and rowToy(1)
		// returns 96, the bottom edge of row 1.
		return (y - clipHeight) / clipHeight;
        
    }
    public int lineTox(int line)
    {
		return line * clipWidth + clipWidth2;
    }
    public int rowToy(int row)
    {
		return row * clipHeight + clipHeight;
    }
    public bool inView(float x, float y, float w, float h)
    {
		
		// With autoExtrudeMesh the object size is stretched by the ratio of the two pwidth and
		// pheight results before the overlap test against the view rectangle.
		if(yxpublic.autoExtrudeMesh)
		{
			w = w * yxpublic.pwidth(true) / yxpublic.pwidth(false);
			h = h * yxpublic.pheight(true) / yxpublic.pheight(false);
		}
		
        return MathC.rectisCollide(x, y, w, h,  viewX,  viewY,  viewWidth, viewHeight);
    }
	public void setMapRectToBalk(int x,int y,int w,int h,int balkIndex ,int maptype)
	{
		sbyte[][][] dddd = mapData;
		if(dddd[maptype]!=null)
		{
			int beginLine = toLine(x);
			int endLine = toLine(x+w);
			int beginRow = toRow(y+h);
			int endRow = toRow(y);
			
			
			for(int i=beginLine;i<=endLine;i++)
				for(int j=beginRow;j>=endRow;j--)
					dddd[maptype][j][i] = (sbyte)balkIndex;
			
		}
	}
}
}
