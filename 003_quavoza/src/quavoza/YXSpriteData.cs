/*
 * Loads a binary sprite table, from bytes or from a file looked up first under a persistent path
 * and then under a root folder, into jagged arrays of frames, cut rectangles, collision and free
 * rectangles, action frames, names and extended attributes. It then builds lookup dictionaries and
 * either a mesh array or Unity Sprite objects from that data. Parsing is one forward pass in
 * readSprite, in which sizes from the file and the caller set a source-to-target scale applied to
 * coordinates as they are read. After parsing, modifyFrames expands cuts that carry a fill type
 * into several cuts through fillBack and upDataFrame, and callers can use those same methods to
 * edit frames at runtime. The last slot of frames is a scratch frame that
 * upDataLastFrameFromActionFrame and upDataLastFrameFromSelectFrame fill while caching the last
 * selection, and each frame edit discards that frame's mesh through yxmesharray.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace quavoza
{
    /// <summary>
    /// 精灵数据
    /// </summary>
    public class YXSpriteData
    {
        /** 数据数据的扩展属性的存储容器*/
        private Dictionary<long, YXSpriteExtendAttribute> exAttributeDictionary;	//使用数据的扩展属性时才会使用该容器

        /// <summary>
        /// Multiplier that keeps frame groups apart in the extended-attribute key, which is itemId
        /// + id * (frameIndex + 1). For example, itemId 7 in frame 2 gives 7 + 30000000000 =
        /// 30000000007. Keys from different frames cannot collide as long as item ids stay between
        /// 0 and this constant.
        /// </summary>
        private const long id = 10000000000L;

        /** 是否使用精灵默认材质 */
        public static bool useSpriteDefaultMateral;

        /** 版本号 */
        public int version = 0;

        /** 是否清除全部的动作类型 */
        public bool clearActionType = false;

        /** 是否存在分割图片在变换图片中 */
        public bool existTransFormImage = false;

        /** 数据文件名 */
        public string dataFileName = null;

        /** 图片文件名 */
        public string imageName = null;

        /** 切割图对象 */
        public Image cutImg = null;

        /** 切割图对象其它的图片(除第一张图片外的全部图片) */
        public Image[] cutImgOthers = null;

        #region 成员变量

        /** 是否允许创建图片动画  */
        public bool canCreateImg = false;

        /** 帧总数,包括clearFrame字段都为首帧    */
        public short frameTotals;

        /** clearFrame指向的分割图索引  起始索引[frame][cutFrame][10]  */
        public float[][][] frames;

        /** 帧碰撞矩形   */
        public short[][] framsCollides;

        /** 空白区域帧(透明的区域)   */
        public short[][][] frameFreeRects;

        /** 空白区域帧每帧的长度   */
        public short[] frameFreeRectsLens;
        #endregion

        /// <summary>
        /// 动作帧数
        /// </summary>
        public short actionTotal;

        /** 每帧的属性:起始索引[action][actionIndex][12],actionIndex为动作的帧索引  */
        public short[][][] allActionFrameAttributes;

        /** 动作切割帧数组[action][actionIndex][subFrame][10] */
        public float[][][][] allActionFrameCuts;

        /** 动作总数数组 [action]为动作数*/
        public short[] actionFrameTotals;

        /** 动作碰撞数组[action][actionIndex][allActionFrameAttributes[4]][subFrame][5] */
        public short[][][][] allActionRects;

        /// <summary>
        /// 数据文件动作类型(可自定义指定)
        /// 可自定义一级目录动作类型和下一级目录动作[cutIndex][0或1][actionIndex]
        /// 一级目录动作类型代表如[0]是:上下左右的动作可以定义所有动作类型
        /// 下一级指定代表如[0][0]为上:是所有动作中的多个动作可以指定
        /// </summary>
        public byte[][] actionTypes;

        /// <summary>
        /// 数据动作的一级类型总长度,如上下左右移动的动作总长度：4
        /// </summary>
        public int actionTypesLen;

        /// <summary>
        /// 数据动作的方向总长度,如上下左右移动的移动方向总长度：2
        /// </summary>
        public int directionLen;

        /// <summary>
        /// 数据动作的名字
        /// </summary>
        public string[] actionName;

        /// <summary>
        /// 数据动作帧的名字
        /// </summary>
        public string[] frameName;

        /// <summary>
        /// 数据动作帧名字字典
        /// </summary>
        public Dictionary<string, int> frameNamedictionary;

        /// <summary>
        /// 数据帧切割名(按帧数组长度->帧切割数组长度)
        /// </summary>
        public string[][] allFrameCutName;

        /// <summary>
        /// 数据帧切割字典(按帧数组长度->帧切割字典)
        /// </summary>
        public Dictionary<string, int>[] allFrameCutNameDictionary;

        /// <summary>
        /// 数据帧矩形名(按帧数组长度->帧矩形数组长度)
        /// </summary>
        public string[][] allFrameRectName;

        /// <summary>
        /// 数据帧矩形字典(按帧数组长度->帧矩形字典)
        /// </summary>
        public Dictionary<string, int>[] allFrameRectNameDictionary;

        /// <summary>
        /// 精灵数据的扩展属性
        /// </summary>
        public YXSpriteExtendAttribute[][] extendAttribute;

        /// <summary>
        /// 精灵数据帧索引
        /// </summary>
        public int frameIndex;

        /// <summary>
        /// 添加属性的名字
        /// </summary>
        public string[] allAddAttributeName;

        /// <summary>
        /// 添加属性的名字的长度
        /// </summary>
        public int allAddAttributeNameLen;

        /// <summary>
        /// 添加属性的名字的索引
        /// </summary>
        public short[] allAddAttributeNameIndex;

        /// <summary>
        /// 数据动作帧属性(一个三维数据[action][actionindex][allAddAttributeName.len])
        /// </summary>
        public int[][][] allAddAttribute;

        /// <summary>
        /// 数据动作帧的切割属性(一个三维数据[frame][cut][allAddAttributeName.len])
        /// </summary>
        public int[][][] allFrameCutAttribute;

        /// <summary>
        /// 数据原始宽度 每帧动画的原始宽度
        /// </summary>
        public float srcWidth = 1;

        /// <summary>
        /// 数据放大宽度  大于0时放大 小于0时缩小 等于0为原始大小
        /// clearFrame字段帧的宽度
        /// </summary>
        public float desWidth = 1;

        /// <summary>
        /// 数据原始高度  每帧动画的原始高度
        /// </summary>
        public float srcHeight = 1;

        /// <summary>
        /// 数据放大高度  大于0时放大 小于0时缩小 等于0为原始大小
        /// clearFrame字段帧的高度
        /// </summary>
        public float desHeight = 1;

        /// <summary>
        /// 缩小了图像时为true
        /// </summary>
        public bool zommImg = false;

        #region mesh
        //原始值
        /// <summary>
        /// 数据原始宽度 每帧动画的原始宽度
        /// </summary>
        public float oldSrcWidth;

        /// <summary>
        /// 数据放大宽度  大于0时放大 小于0时缩小 等于0为原始大小
        /// clearFrame字段帧的宽度
        /// </summary>
        public float oldDesWidth;

        /// <summary>
        /// 数据原始高度  每帧动画的原始高度
        /// </summary>
        public float oldSrcHeight;

        /// <summary>
        /// 数据放大高度  大于0时放大 小于0时缩小 等于0为原始大小
        /// clearFrame字段帧的高度
        /// </summary>
        public float oldDesHeight;

        /// <summary>
        /// Mesh cache built at the end of readSprite only when the table is not loaded as Unity 2D
        /// sprites, so it is null in the Unity 2D path and for the non-zero 3D-type constructors.
        /// The edit methods check it for null before discarding a mesh, but
        /// getVerticesAndUvsPoints, getImgIndex, getUV and getRect require it to be set.
        /// </summary>
        public YXMeshArraySprite yxmesharray;

        /** 是 3d精灵true  还是2d精灵 false */
        public int is3dType = 0;

        /** 异步加载 */
        public bool asynchronous = false;

        /** unity的精灵对象 */
        public Sprite[][] unity2dSprites;
        #endregion

        /// <summary>
        /// Owning sprite. initUnity2dSprite stores the root GameObject on it and hands it the
        /// camera, so it must be set before the Unity 2D path runs; the byte-only constructor
        /// leaves it null.
        /// </summary>
        public YXBaseSprite sp;

        /** 是否存在帧 */
        public bool existFrames = true;

        /** 上一次更新的帧 */
        private int oldUpDataFrame = -1;

        /** 上一次更新的动作 */
        private int oldUpDataAction = -1;

        /// <summary>
        /// Parses a table straight from bytes with no image and no size overrides. Because the
        /// Unity 2D flag is passed as true, no mesh array is built, and since initUnity2dSprite is
        /// not called here no Sprite objects exist either.
        /// </summary>
        public YXSpriteData(byte[] dataFile)
        {
            this.YXSpriteData1(true, null, null, dataFile, null);
        }

        /// <summary>
        /// 默认是2d精灵
        /// YXSpriteData创建  return YXSprite
        /// YXSpriteData构造函数
        /// </summary>
        /// <param name="sp1"></param>
        /// <param name="dataFileName1"></param>
        /// <param name="imgFileName"></param>
        public YXSpriteData(YXBaseSprite sp1, bool isunity2dSprite, string dataFileName1, string imgFileName, byte[] dataFile, byte[] imgFile, int p3, bool asynchronous1, object[] allSprites, int[][] unity2dSprites1)
        {
            // Owner, type and async flag are stored before parsing because initUnity2dSprite reads
            // sp during construction.
            this.sp = sp1;
            this.is3dType = p3;
            this.asynchronous = asynchronous1;
            // Only type 0 parses data; any other is3dType value just resets the tables and records
            // the names, leaving frames null.
            if (p3 == 0)
            {
                this.YXSpriteData1(isunity2dSprite, dataFileName1, imgFileName, dataFile, imgFile);
                if (isunity2dSprite)
                {
                    // allSprites and unity2dSprites1 supply prebuilt Sprite objects; when
                    // allSprites is null, each cut gets a new Sprite cut out of cutImg instead.
                    this.initUnity2dSprite(allSprites, unity2dSprites1);
                }
            }
            else
            {
                init();
                // With no image name given, the image name falls back to the data file name.
                if (imgFileName != null)
                {
                    this.imageName = imgFileName;
                }
                else
                {
                    this.imageName = dataFileName1;
                }
                this.dataFileName = dataFileName1;
            }
        }

        /// <summary>
        /// 默认是2d精灵
        /// YXSpriteData创建  return YXSprite
        /// YXSpriteData构造函数
        /// </summary>
        /// <param name="sp1"></param>
        /// <param name="dataFileName1"></param>
        /// <param name="imgFileName"></param>
        /// <param name="srcWidth1"></param>
        /// <param name="srcHeight1"></param>
        /// <param name="desWidth1"></param>
        /// <param name="desHeight1"></param>
        /// <param name="p3"></param>
        /// <param name="asynchronous1"></param>
        /// <param name="autoZoom"></param>
        /// <param name="rootFolderName"></param>
        /// <param name="cutTotal">总的切割总数对应多图合一</param>
        public YXSpriteData(YXBaseSprite sp1, bool isunity2dSprite, string dataFileName1, string imgFileName, float srcWidth1, float srcHeight1, float desWidth1, float desHeight1, int p3, bool asynchronous1, bool autoZoom, string rootFolderName, int cutTotal = 1)
        {
            this.sp = sp1;
            this.is3dType = p3;
            this.asynchronous = asynchronous1;
            // Size arguments of -1 keep the values from the file, and cutTotal is the number of
            // images the cuts span, which a count stored in the file can replace.
            if (p3 == 0)
            {
                this.YXSpriteData1(isunity2dSprite, dataFileName1, imgFileName, srcWidth1, srcHeight1, desWidth1, desHeight1, autoZoom, rootFolderName, cutTotal);
                if (isunity2dSprite)
                {
                    // Passing null for both arrays makes initUnity2dSprite build every Sprite from
                    // cutImg, so the image must have been found by the loader.
                    this.initUnity2dSprite(null,null);
                }
            }
            else
            {
                init();
                if (imgFileName != null)
                {
                    this.imageName = imgFileName;
                }
                else
                {
                    this.imageName = dataFileName1;
                }
                this.dataFileName = dataFileName1;
            }
        }

        public static bool checkRepeat = true;

        /// <summary>
        ///  数据扩展属性
        /// </summary>
        /// <returns></returns>
        public Dictionary<long, YXSpriteExtendAttribute> getExAttributeDictionary()
        {
            // Returns the live dictionary, not a copy; it is null until a table with an
            // extended-attribute block has been read, and again after dispose.
            return exAttributeDictionary;
        }

        /// <summary>
        /// 通过帧索引和图片索引查找id
        /// </summary>
        /// <param name="frameIndex"></param>
        /// <param name="id1"></param>
        /// <returns></returns>
        public YXSpriteExtendAttribute getYXSpriteExtendAttribute(int frameIndex, long id1)
        {
            // A null dictionary means the table carried no trailing attribute block.
            if (exAttributeDictionary == null)
            {
                return null;
            }
            // Rebuilds the key used at load time, where frameIndex is the outer index of
            // extendAttribute. For example, id1 5 with frameIndex 0 gives 5 + 10000000000 =
            // 10000000005. Entries whose itemId was 0 or repeated within a frame were never added,
            // so they return null.
            long i = id1 + YXSpriteData.id * (frameIndex + 1);
            if (exAttributeDictionary.ContainsKey(i))
            {
                YXSpriteExtendAttribute ea = exAttributeDictionary[i];
                return ea;
            }

            return null;
        }

        /// <summary>
        /// Returns the input itself when copyFrame is false, so target and source share the same
        /// outer and inner arrays and an edit through one shows in the other. With copyFrame true,
        /// new cut arrays are allocated and filled with YXSystem.arraycopy, one level deep. Null
        /// input gives null.
        /// </summary>
        public float[][] copyFrames(float[][] tempFrames, bool copyFrame = false)
        {
            if (tempFrames == null)
            {
                return null;
            }
            if (!copyFrame)
            {
                return tempFrames;
            }
            float[][] tempFrames2 = new float[tempFrames.Length][];
            for (int i = 0; i < tempFrames.Length; i++)
            {
                tempFrames2[i] = new float[tempFrames[i].Length];
                YXSystem.arraycopy(tempFrames[i], 0, tempFrames2[i], 0, tempFrames2[i].Length);
            }
            return tempFrames2;
        }

        /// <summary>
        /// 从动作帧更新到最后一帧
        /// </summary>
        /// <param name="selectAction"></param>
        /// <param name="selectFame"></param>
        public void upDataLastFrameFromActionFrame(int selectAction, int selectFame, int type = 0, bool copyFrame = false)
        {
            //缓存(v1.0.8)
            int lastFrame = frames.Length - 1;
            // Cache check: the update is skipped when the scratch frame already has mesh vertices,
            // type is 0, and the same action and frame were requested last time; any nonzero type
            // forces a refresh. The markers are stored before the data test below, so a request
            // whose cuts are missing is still remembered.
            if (yxmesharray != null && yxmesharray.meshVertice[lastFrame] != null && type == 0 && oldUpDataAction == selectAction && oldUpDataFrame == selectFame)
            {
                return;
            }
            oldUpDataFrame = selectFame;
            oldUpDataAction = selectAction;

            // Action cuts exist only when kzFlash was on while reading; otherwise the scratch
            // frame keeps its previous data.
            if (allActionFrameCuts != null && allActionFrameCuts[selectAction] != null && allActionFrameCuts[selectAction][selectFame] != null)
            {
                // Action cut arrays hold nine floats, not ten, so the scratch frame gets the drawn
                // size in slots 7 and 8 but no fill-type slot.
                frames[lastFrame] = copyFrames(allActionFrameCuts[selectAction][selectFame],copyFrame);
                if (framsCollides[lastFrame] == null)
                {
                    framsCollides[lastFrame] = new short[4];
                }
                // Attribute slots 4 to 7 are the collision rectangle, the same slots readSprite
                // scales by width (4, 6) and height (5, 7) under autoZoom. They become the scratch
                // frame's four collision values.
                for (int i = 0; i < 4; i++)
                {
                    framsCollides[lastFrame][i] = allActionFrameAttributes[selectAction][selectFame][4+ i];
                }
                if (yxmesharray != null)
                {
                    // The scratch frame's mesh is dropped so that it is rebuilt from the new cuts.
                    yxmesharray.setMeshArrayToNULL(lastFrame);
                }
            }
        }

        /// <summary>
        /// 从selectFrame帧更新到最后一帧
        /// </summary>
        /// <param name="frameIndex"></param>
        public void upDataLastFrameFromSelectFrame(int frameIndex,int type = 0, bool copyFrame = false)
        {
            //缓存(v1.0.8)
            int lastFrame = frames.Length - 1;
            // Same cache rule as the action variant, with action -1 marking that the scratch frame
            // came from a plain frame. This keeps a frame request from matching an earlier action
            // request that used the same frame number.
            if (yxmesharray != null && yxmesharray.meshVertice[lastFrame] != null && type == 0 && oldUpDataAction == -1 && oldUpDataFrame == frameIndex)
            {
                return;
            }
            oldUpDataFrame = frameIndex;
            oldUpDataAction = -1;

            // Example: with 5 loaded frames, frames.Length is 6 and lastFrame is 5, so frameIndex
            // 2 copies frame 2 into slot 5.
            frames[lastFrame] = copyFrames(frames[frameIndex], copyFrame);
            // The collision array is copied from the source frame, not shared.
            framsCollides[lastFrame] = framsCollides[frameIndex] == null ? null : (short[])framsCollides[frameIndex].Clone();
            if (yxmesharray != null)
            {
                yxmesharray.setMeshArrayToNULL(lastFrame);
            }
        }

        /// <summary>
        /// 将当前帧清除成0
        /// </summary>
        /// <param name="frameIndex"></param>
        /// <param name="cutIndex"></param>
        public void clearFrame(int frameIndex, int cutIndex)
        {
            // Sets the cut slot to null rather than zeroing its values. initUnity2dSprite and
            // creatUnity2dFrame skip null cuts, getVerticesAndUvsPoints returns null for one, and
            // fillBack uses this method to drop the cut it has replaced.
            frames[frameIndex][cutIndex] = null;
        }

        /// <summary>
        /// 更新帧中的数据
        /// type 0全覆盖  1后面插入一段数组 2在当前帧修改 
        /// </summary>
        /// <param name="upframes"></param>
        public void upDataFrame(float[][] upframes, int frameIndex, int type = 0)
        {
            // Type 0 stores the caller's array itself. Types 1 and 2 feed each row to
            // ArrayOp.updataArray, passing true only for type 2. Any other type leaves the data
            // alone, but the frame's mesh is still discarded.
            switch (type)
            {
                case 0:
                    {
                        frames[frameIndex] = upframes;
                        break;
                    }
                case 1:
                case 2:
                    {
                        for (int i = 0; i < upframes.Length; i++)
                        {
                            frames[frameIndex] = ArrayOp.updataArray(upframes[i], frames[frameIndex], type == 2);
                        }
                        break;
                    }
            }

            if (yxmesharray != null)
            {
                yxmesharray.setMeshArrayToNULL(frameIndex);
            }
        }

        /// <summary>
        /// 更新帧中的数据  返回是否成功
        /// type 0全覆盖  1切割后面插入一段数组 2切割当前帧修改
        /// </summary>
        /// <param name="upframes"></param>
        /// <param name="cutIndex">-1设置全部图片</param>
        public bool upDataFrame(float[] upframes, int frameIndex, int cutIndex, int type, bool repeat, bool resetMesh)
        {
            // Returns false without touching the frame or the mesh for null input or a rejected
            // repeat, so the result tells callers whether anything changed.
            if (upframes == null) {
                return false;
            }

            // The repeat check is skipped when the caller passes repeat true or when the static
            // checkRepeat is false.
            if (!repeat && checkRepeat && ArrayOp.inArray(upframes, frames[frameIndex]))
            {
                return false;
            }
            bool res = false;
            // cutIndex -1 ignores type and merges the array into the whole frame with
            // ArrayOp.updataArray.
            if (cutIndex == -1)
            {
                frames[frameIndex] = ArrayOp.updataArray(upframes, frames[frameIndex], true);
                res = true;
            }
            else
            {
                switch (type)
                {
                    // Type 0 overwrites one existing cut in place, so cutIndex must already be
                    // within the frame.
                    case 0:
                        {
                            frames[frameIndex][cutIndex] = upframes;
                            res = true;
                            break;
                        }
                    case 1:
                        {
                            // Type 1 gives ArrayOp.insertArray the position cutIndex, and type 2
                            // gives it cutIndex + 1, one slot later.
                            frames[frameIndex] = ArrayOp.insertArray(upframes, frames[frameIndex], true, cutIndex);
                            if (allFrameCutName != null)
                            {//追加一个切割名字
                                // A null name is inserted at the same position so that
                                // allFrameCutName keeps one entry per cut. The dictionary is then
                                // rebuilt because the cuts after the insert change index.
                                allFrameCutName[frameIndex] = ArrayOp.insertArray((string)null, allFrameCutName[frameIndex], true, cutIndex);
                                addToallFrameCutDictionary(frameIndex);
                            }
                            res = true;
                            break;
                        }
                    case 2:
                        {
                            frames[frameIndex] = ArrayOp.insertArray(upframes, frames[frameIndex], true, cutIndex +1);
                            if (allFrameCutName != null)
                            {//追加一个切割名字
                                allFrameCutName[frameIndex] = ArrayOp.insertArray((string)null, allFrameCutName[frameIndex], true, cutIndex+1);
                                addToallFrameCutDictionary(frameIndex);
                            }
                            res = true;
                            break;
                        }
                }
            }
            // With resetMesh false, fillBack can make many edits and discard the mesh once at the
            // end.
            if (res && resetMesh)
            {//是否更新网格
                upDataMesh(frameIndex);
            }
            return res;
        }

        /// <summary>
        /// 将数据帧里mesh网格清除重新刷新
        /// </summary>
        public void upDataMesh(int frameIndex)
        {
            // Only discards the cached mesh for the frame; frame data is unchanged, and nothing
            // happens when no mesh array exists.
            if (yxmesharray != null)
            {
                yxmesharray.setMeshArrayToNULL(frameIndex);
            }
        }

        /// <summary>
        /// 清除
        /// </summary>
        public void dispose()
        {
            // Images are disposed first, then the mesh array, then the dictionaries and extended
            // attributes. Frame tables stay allocated, so frame data can still be read afterwards,
            // while the name lookups return -1.
            if (cutImg != null)
            {
                cutImg.dispose();
                cutImg = null;
            }
            if (cutImgOthers != null)
            {
                for (int j = 0; j < cutImgOthers.Length; j++)
                {
                    if (cutImgOthers[j] != null)
                    {
                        cutImgOthers[j].dispose();
                        cutImgOthers[j] = null;
                    }
                }
                cutImgOthers = null;
            }

            if (yxmesharray != null)
            {
                yxmesharray.dispose();
                yxmesharray = null;
            }

            if (frameNamedictionary != null)
            {
                frameNamedictionary.Clear();
                frameNamedictionary = null;
            }

            if (exAttributeDictionary != null)
            {
                exAttributeDictionary.Clear();
                exAttributeDictionary = null;
            }

            if (allFrameRectNameDictionary != null)
            {
                for (int i = 0; i < allFrameRectNameDictionary.Length; i++)
                {//帧矩形
                    if (allFrameRectNameDictionary[i] != null)
                    {
                        allFrameRectNameDictionary[i].Clear();
                    }
                }
                allFrameRectNameDictionary = null;
            }
            if (allFrameCutNameDictionary != null)
            {//切割图帧名字
                for (int i = 0; i < allFrameCutNameDictionary.Length; i++)
                {
                    if (allFrameCutNameDictionary[i] != null)
                    {
                        allFrameCutNameDictionary[i].Clear();
                    }
                }
                allFrameCutNameDictionary = null;
            }

            // Each attribute is disposed; only the outer reference is dropped, and the inner
            // arrays are not cleared.
            if (extendAttribute != null)
            {
                for (int i = 0; i < extendAttribute.Length; i++)
                {
                    if (extendAttribute[i] != null)
                    {
                        for (int k = 0; k < extendAttribute[i].Length; k++)
                        {
                            YXSpriteExtendAttribute tempea = extendAttribute[i][k];
                            if (tempea == null)
                            {
                                continue;
                            }
                            tempea.dispose();
                        }
                    }
                }
                extendAttribute = null;
            }

            // The Sprite objects are destroyed through yxpublic.Destroy; the GameObjects built by
            // initUnity2dSprite are not touched here.
            if (unity2dSprites != null)
            {
                for (int i = 0; i < unity2dSprites.Length; i++)
                {
                    if (unity2dSprites[i] == null)
                    {
                        continue;
                    }
                    for (int j = 0; j < unity2dSprites[i].Length; j++)
                    {
                        yxpublic.Destroy(unity2dSprites[i][j]);
                    }
                }
            }
        }

        #region 3D格式数据
        /// <summary>
        /// Byte-based loader. The image bytes, when given, become cutImg before parsing, because
        /// readSprite uses cutImg's width and height as the target size.
        /// </summary>
        public void YXSpriteData1(bool isunity2dSprite, string dataFileName1, string imgFileName, byte[] dataFile, byte[] imgFile)
        {
            bool kzwh = false;
            init();
            BrewGameGzip bg = new BrewGameGzip();

            if (imgFileName != null)
            {
                imageName = imgFileName;
            }
            else
            {
                imageName = dataFileName1;
            }
            dataFileName = dataFileName1;

            if (imgFile != null)
            {
                cutImg = Image.createImage(imgFile);
            }
            // Size overrides of -1 keep the file sizes and autoZoom is false, so only source rects
            // are scaled. imageName is passed as the base name for extra images, which are looked
            // up as name_1, name_2 and so on.
            readSprite(bg, dataFile, ref kzwh, imageName, isunity2dSprite, -1, -1, -1, -1, false);
        }
        #endregion

        #region 数据格式数据

        /// <summary>
        /// YXSprite构造函数
        /// 精灵数据表构造函数
        /// </summary>
        /// <param name="imgFileName"></param>
        /// <param name="autoZoom">原始大小缩放到目标大小时 是否放在帧的宽高同时缩放</param>
        /// <param name="rootFolderName">数据文件的目录名</param>
        /// <param name="cutTotal">总的切割总数意味有一个zip包生成多个图</param>
        public void YXSpriteData1(bool isunity2dSprite, string dataFileName1, string imgFileName, float srcWidth1, float srcHeight1, float desWidth1, float desHeight1, bool autoZoom, string rootFolderName, int cutTotal = 1)
        {
            // kzwh is set by readSprite for versions 3000 and up; here it is a local and is not
            // used after parsing.
            bool kzwh = false;
            init();
            BrewGameGzip bg = new BrewGameGzip();
            try
            {
                if (imgFileName != null)
                {
                    imageName = imgFileName;
                }
                else
                {
                    imageName = dataFileName1;
                }
                dataFileName = dataFileName1;

                string rootImgFolderName = null;/** 图像目录 配合formDir使用  创建图像对象*/

                // Image.findImage takes both folder names by reference, so rootFolderName may
                // change here before it builds the fallback data path below, and rootImgFolderName
                // gets the base name used for extra images.
                cutImg = Image.findImage(imageName, ref rootFolderName, ref rootImgFolderName);

                //绝对路径
                string name = yxpublic.getAbsolutePersistentUnityResPath(dataFileName + yxpublic.hzbytes, 2, yxpublic.useTruePath, -1, 0);
                //读取一份存储的绝对路径
                byte[] dataFile = InputStream.readFile(name);
                // A data file found under the persistent path wins. Only when that read returns
                // null does parsing fall back to rootFolderName + dataFileName1, which readSprite
                // opens by name.
                if (dataFile != null)
                {
                    //读取绝对路径
                    readSprite(bg, dataFile, ref kzwh, rootImgFolderName, isunity2dSprite, srcWidth1, srcHeight1, desWidth1, desHeight1, autoZoom, cutTotal);
                }
                else
                {
                    //读取原有的resource/ 路径
                    string formname = null;
                    formname = rootFolderName + dataFileName1;

                    readSprite(bg, formname, ref kzwh, rootImgFolderName, isunity2dSprite, srcWidth1, srcHeight1, desWidth1, desHeight1, autoZoom, cutTotal);
                }
            }
            catch (Exception e)
            {
                // Any exception is only logged, leaving the object with whatever init and
                // readSprite managed to fill in.
                Log.p(e.ToString());
            }
        }

        /// <summary>
        /// 读取数据格式
        /// </summary>
        /// <param name="bg"></param>
        /// <param name="dname">文件名或数据</param>
        /// <param name="kzwh"></param>
        /// <returns></returns>
        public void readSprite(BrewGameGzip bg, object dname, ref bool kzwh, string asn2, bool isunity2dSprite, float srcWidth1, float srcHeight1, float desWidth1, float desHeight1, bool autoZoom, int cutTotal = 1)
        {
            // Reads the table in one forward pass. Whether a field is present and how long it is
            // depend on values read before it, so reordering any read shifts all later data.
            try
            {
                // A string is opened as a named resource with the hzbytes extension, and a byte
                // array is read directly.
                if (dname is string)
                {
                    bg.start((string)dname, yxpublic.hzbytes);
                }
                else if (dname is byte[])
                {
                    bg.start((byte[])dname);
                }
                // The first short is a version (1000 or more), a header marker, or, in the oldest
                // layout, the transform-image flag itself.
                int vision = bg.readShort();
                version = 0;
                bool kzFlash = true;//兼容非flash的数据格式
                // A first value of 999 is followed by five shorts that are read and discarded, and
                // then by the real version value.
                if (vision == 999)
                {
                    int[] tips = new int[5];
                    for (int i = 0; i < 5; i++)
                    {
                        tips[i] = bg.readShort();
                    }
                    vision = bg.readShort();
                }
                // Example: 3001 sets kzwh, reads the kzFlash byte and reads the image-count list;
                // 2000 reads only the kzFlash byte; 1500 reads neither; a value below 1000 skips
                // the whole size header.
                if (vision >= 1000)
                {
                    version = vision;
                    if (version >= 3000)
                    {
                        // kzwh selects ten shorts per frame cut instead of seven.
                        kzwh = true;
                    }
                    if (version >= 2000)
                    {
                        // A zero byte here turns kzFlash off, so the per-action cut arrays are
                        // neither allocated nor read later.
                        int tt = bg.read() ;
                        if (tt == 0)
                        {
                            kzFlash = false;
                        }
                    }
                    if (version >= 3001)
                    {
                        // Each entry overwrites cutTotal, so the last short read decides the image
                        // count; a count of 0 keeps the caller's value.
                        int moreGifIndexSize = (int)bg.readShort();
                        for (int i = 0; i < moreGifIndexSize; i++)
                        {
                            cutTotal = bg.readShort();
                        }
                    }
                    //图片总数
                    if (cutTotal > 1 )
                    {
                        // Extra images are named after asn2 with _1, _2 and so on. With cutTotal 3
                        // that is two lookups, and cutImg stays the first image.
                        cutImgOthers = new Image[cutTotal - 1];
                        for (int i = 1; i < cutTotal; i++)
                        {
                            cutImgOthers[i-1] = Image.findImage(asn2 + "_" + i);
                        }
                    }

                    //原始宽
                    oldSrcWidth = srcWidth = bg.readShort();
                    //放大宽
                    if (this.cutImg != null)
                    {
                       // The target width is the loaded image's width when there is one; otherwise
                       // it is the file's source width, which gives a scale factor of 1. The old*
                       // copies keep these values before the caller's overrides below.
                       oldDesWidth = desWidth = this.cutImg.getWidth();
                    }
                    else
                    {
                       oldDesWidth = desWidth = srcWidth;
                    }
                    //原始高
                    oldSrcHeight = srcHeight = bg.readShort();
                    //放大高
                    if (this.cutImg != null)
                    {
                        oldDesHeight = desHeight = this.cutImg.getHeight();
                    }
                    else
                    {
                        oldDesHeight = desHeight = srcHeight;
                    }
                    // -1 keeps the current value and any other value overrides it; the scale
                    // applied below is des/src. Example: a file source width of 100 with an image
                    // 200 wide doubles every scaled x value.
                    if (srcWidth1 != -1)
                    {
                        srcWidth = srcWidth1;
                    }
                    if (srcHeight1 != -1)
                    {
                        srcHeight = srcHeight1;
                    }
                    if (desWidth1 != -1)
                    {
                        desWidth = desWidth1;
                    }
                    if (desHeight1 != -1)
                    {
                        desHeight = desHeight1;
                    }
                    if (cutTotal > 1)
                    {
                        // With several images, all four sizes collapse to the source size, so
                        // des/src is 1 and coordinates are kept as read.
                        oldSrcWidth = srcWidth = oldDesWidth = desWidth = srcWidth;
                        oldSrcHeight = srcHeight = oldDesHeight = desHeight = srcHeight;
                    }

                    // In versioned files, the transform flag follows the size header; in the
                    // oldest layout it was the first short.
                    existTransFormImage = (int)bg.readShort() == 1;
                }
                else
                {
                    existTransFormImage = (int)vision == 1;
                }

                //总共的帧数 包括clearFrame字段为首帧
                frameTotals = bg.readShort();
                // One more slot than the stored count is allocated. The extra last slot is never
                // read from the file and serves as the scratch frame. Example: 5 stored frames
                // give frames.Length 6, and the loops below stop at frameTotals - 1 = 5.
                if (frameTotals != 0)
                {
                    frameTotals++;
                    this.frames = new float[frameTotals][][];
                    this.framsCollides = new short[frameTotals][];
                    for (int i = 0; i < frameTotals - 1; i++)
                    {
                        // l counts shorts for this frame's cuts; 0 leaves frames[i] and
                        // framsCollides[i] null.
                        int l = (int)bg.readShort();
                        if (l == 0)
                        {//没有帧数          
                            continue;
                        }
                        // Four collision values come first. They are scaled only under autoZoom,
                        // indices 0 and 2 by width and 1 and 3 by height, then truncated to short.
                        framsCollides[i] = new short[4];
                        float tt = 0;
                        for (int j = 0; j < 4; j++)
                        {
                            tt = bg.readShort();
                            if (autoZoom)
                            {
                                switch (j)
                                {
                                    case 0:
                                    case 2:
                                        tt = (tt * this.desWidth) / this.srcWidth;
                                        break;
                                    case 1:
                                    case 3:
                                        tt = (tt * this.desHeight) / this.srcHeight;
                                        break;
                                }
                            }

                            framsCollides[i][j] = (short)tt;
                        }

                        int frameCut;
                        if (kzwh)
                        {
                            // Example: l 20 gives 2 cuts when kzwh is set (ten shorts each), and l
                            // 14 gives 2 cuts without it (seven shorts each).
                            frameCut = l / 10;
                        }
                        else
                        {
                            frameCut = l / 7;
                        }

                        this.frames[i] = new float[frameCut][];
                        for (int j = 0; j < frameCut; j++)
                        {
                            // Each cut gets ten floats: 0-3 the source rect in the image, 4-5 the
                            // target position, 6 stored as read, 7-8 the drawn width and height,
                            // and 9 the fill type used by modifyFrames.
                            this.frames[i][j] = new float[10];
                            tt = 0;
                            //切割完参数
                            for (int k = 0; k < 7; k++)
                            {
                                tt = bg.readShort();

                                // Source x and y and target x and y grow by 1, while source width
                                // and height shrink by 2, trimming one unit from each edge of the
                                // source. Example: x 10 with w 20 becomes x 11 with w 18.
                                switch (k)
                                {
                                    case 0:
                                    case 1:
                                    case 4:
                                    case 5:
                                        tt += 1;
                                        break;
                                    case 2:
                                    case 3:
                                        tt -= 2;
                                        break;
                                }

                                //在此兼容原编辑器的切割参数 未4开头的参数
                                float yttt = tt;

                                // The source rect is always scaled to the loaded image size, while
                                // the target position is scaled only under autoZoom.
                                switch (k)
                                {
                                    case 0:
                                    case 2:
                                        tt = (tt * this.desWidth) / this.srcWidth;
                                        break;
                                    case 4:
                                        if (autoZoom)
                                        {
                                            tt = (tt * this.desWidth) / this.srcWidth;
                                        }
                                        break;
                                    case 1:
                                    case 3:
                                        tt = (tt * this.desHeight) / this.srcHeight;
                                        break;
                                    case 5:
                                        if (autoZoom)
                                        {
                                            tt = (tt * this.desHeight) / this.srcHeight;
                                        }
                                        break;
                                }

                                this.frames[i][j][k] = tt;
                                // The drawn size starts as the adjusted source width or height,
                                // scaled only under autoZoom; yttt holds the value before scaling.
                                if (k == 2)
                                {
                                    this.frames[i][j][7] = autoZoom ? tt : yttt;
                                }
                                else if (k == 3)
                                {
                                    this.frames[i][j][8] = autoZoom ? tt : yttt;
                                }
                            }
                            //新版有的扭曲的参数
                            float ttt = 1;
                            float ttt2 = 1;
                            // Newer layouts add two stretch percentages and a fill type. For
                            // example, 150 becomes 1.5, which turns a drawn width of 18 into 27.
                            // Older layouts use a factor of 1 and fill type 0.
                            if (kzwh)
                            {
                                ttt = (float)bg.readShort()/100;
                                ttt2 = (float)bg.readShort()/100;
                                //extendOperation默认为0
                                this.frames[i][j][9] = (float)bg.readShort();
                            }

                            this.frames[i][j][7] *= ttt;
                            this.frames[i][j][8] *= ttt2;
                        }
                    }
                }
                else
                {
                    // An empty table still gets one slot, which is the scratch frame, and
                    // existFrames records that nothing was loaded.
                    frameTotals = 1;
                    this.frames = new float[frameTotals][][];
                    this.framsCollides = new short[frameTotals][];
                    this.existFrames = false;
                }

                //空白区域帧长度
                int freeFrameLen = bg.readShort();
                // Free rects are read per frame index, five shorts each; under autoZoom only the
                // first four are scaled and the fifth is kept as read.
                if (freeFrameLen != 0)
                {
                    this.frameFreeRects = new short[freeFrameLen][][];
                    this.frameFreeRectsLens = new short[freeFrameLen];
                    //空白区域帧内容
                    for (int i = 0; i < freeFrameLen; i++)
                    {
                        //每帧空白区域长度
                        frameFreeRectsLens[i] = (short)bg.readShort();
                        if (frameFreeRectsLens[i] == 0)
                        {  //无空白区域帧   
                            continue;
                        }
                        this.frameFreeRects[i] = new short[frameFreeRectsLens[i]][];
                        //空白区域
                        for (int j = 0; j < frameFreeRectsLens[i]; j++)
                        {
                            this.frameFreeRects[i][j] = new short[5];
                            float tt = 0;
                            for (int k = 0; k < 5; k++)
                            {
                                tt = bg.readShort();
                                if (autoZoom)
                                {
                                    switch (k)
                                    {
                                        case 0:
                                        case 2:
                                            tt = ((tt * this.desWidth) / this.srcWidth);
                                            break;
                                        case 1:
                                        case 3:
                                            tt = ((tt * this.desHeight) / this.srcHeight);
                                            break;
                                    }
                                }
                                this.frameFreeRects[i][j][k] = (short)tt;
                            }
                        }
                    }
                }

                //动作帧总数
                this.actionTotal = bg.readShort();
                // Actions come next. An action whose length short is 0 keeps null entries, and its
                // frame total stays 0.
                if (actionTotal != 0)
                {
                    this.allActionFrameAttributes = new short[this.actionTotal][][];
                    if (kzFlash)
                    {
                        this.allActionFrameCuts = new float[this.actionTotal][][][];
                    }
                    this.actionFrameTotals = new short[this.actionTotal];

                    //动作切割帧的参数
                    int cutTT = 10;
                    // Attribute rows hold ten shorts, or eleven from version 2000 on, to hold the
                    // extra value at index 10.
                    if (version >= 2000)
                    {
                        cutTT = 11;
                    }

                    //读取动作帧
                    for (int i = 0; i < this.actionTotal; i++)
                    {
                        //数据的动作帧长度
                        int actionFrameLen = bg.readShort();
                        if (actionFrameLen == 0)
                        {
                            continue;
                        }

                        //动作帧总数
                        int actionFrameTotal = bg.readShort();
                        this.actionFrameTotals[i] = (short)actionFrameTotal;
                        //动作帧属性
                        this.allActionFrameAttributes[i] = new short[actionFrameTotal][];
                        //动作帧切割属性
                        if (kzFlash)
                        {
                            this.allActionFrameCuts[i] = new float[actionFrameTotal][][];
                        }

                        //读取动作帧的属性
                        for (int j = 0; j < actionFrameTotal; j++)
                        {
                            // Nine shorts are read per action frame. Indices 1, 4 and 6 are scaled
                            // by width and 2, 5 and 7 by height under autoZoom. Index 8 holds this
                            // frame's cut count, and index 9 is filled later from the action-rect
                            // block.
                            this.allActionFrameAttributes[i][j] = new short[cutTT];
                            float tt = 0;
                            //xywh偏移xy 刚体帧xywh
                            for (int k = 0; k < 9; k++)
                            {
                                tt = bg.readShort();
                                if (autoZoom)
                                {
                                    switch (k)
                                    {
                                        case 1:
                                        case 4:
                                        case 6:
                                            tt = (tt * this.desWidth) / this.srcWidth;
                                            break;
                                        case 2:
                                        case 5:
                                        case 7:
                                            tt = (tt * this.desHeight) / this.srcHeight;
                                            break;
                                    }
                                }
                                this.allActionFrameAttributes[i][j][k] = (short)tt;
                            }
                            if (version >= 2000)
                            {
                                this.allActionFrameAttributes[i][j][10] = bg.readShort();
                            }

                            //切割帧总数
                            int cutTotal2 = this.allActionFrameAttributes[i][j][8];
                            // Cuts are read only when kzFlash is on; with it off, the reader
                            // expects no cut data at this point.
                            if (kzFlash)
                            {
                                //动作帧切割属性
                                this.allActionFrameCuts[i][j] = new float[cutTotal2][];
                                //读取动作帧切割属性
                                for (int j1 = 0; j1 < cutTotal2; j1++)
                                {
                                    // Action cuts have nine floats and no fill type. Unlike frame
                                    // cuts they get no +1/-2 adjustment, and slots 0-6 go through
                                    // a short cast. Example: width 15 scaled by 150/100 becomes
                                    // 22.5, which is stored as 22 in slot 2 and as 22.5 in slot 7
                                    // under autoZoom.
                                    this.allActionFrameCuts[i][j][j1] = new float[9];
                                    //切割属性总数
                                    tt = 0;
                                    for (int k = 0; k < 7; k++)
                                    {
                                        tt = bg.readShort();
                                        float yttt = tt;
                                        switch (k)
                                        {
                                            case 0:
                                            case 2:
                                                tt = (tt * this.desWidth) / this.srcWidth;
                                                break;
                                            case 4:
                                                if (autoZoom)
                                                {
                                                    tt = (tt * this.desWidth) / this.srcWidth;
                                                }
                                                break;
                                            case 1:
                                            case 3:
                                                tt = (tt * this.desHeight) / this.srcHeight;
                                                break;
                                            case 5:
                                                if (autoZoom)
                                                {
                                                    tt = (tt * this.desHeight) / this.srcHeight;
                                                }
                                                break;
                                        }
                                        this.allActionFrameCuts[i][j][j1][k] = (short)tt;
                                        //兼容老文件库
                                        if (k == 2)
                                        {
                                            this.allActionFrameCuts[i][j][j1][7] = autoZoom ? tt : yttt;
                                        }
                                        else if (k == 3)
                                        {
                                            this.allActionFrameCuts[i][j][j1][8] = autoZoom ? tt : yttt;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //动作碰撞矩形
                int actionRectsLen = bg.readShort();
                // Each action frame's rect count is written back into its attribute row at index
                // 9, so this block addresses the same actions and action frames as the attribute
                // block. Each rect has five shorts, and the first four are scaled under autoZoom.
                if (actionRectsLen != 0)
                {
                    allActionRects = new short[actionRectsLen][][][];
                    //遍历索引
                    for (int i = 0; i < actionRectsLen; i++)
                    {//遍历碰撞矩形
                        int arcLen = bg.readShort();
                        allActionRects[i] = new short[arcLen][][];
                        for (int j = 0; j < arcLen; j++)
                        {
                            //动作帧的碰撞矩形长度
                            int xtsr = bg.readShort();
                            allActionFrameAttributes[i][j][9] = (short)xtsr;
                            allActionRects[i][j] = new short[xtsr][];
                            //遍历碰撞矩形
                            for (int k = 0; k < xtsr; k++)
                            {
                                allActionRects[i][j][k] = new short[5];
                                float kkt = 0;
                                for (int k1 = 0; k1 < 5; k1++)
                                {
                                    kkt = bg.readShort();
                                    if (autoZoom)
                                    {
                                        switch (k1)
                                        {
                                            case 0:
                                            case 2:
                                                kkt = ((kkt * this.desWidth) / this.srcWidth);
                                                break;
                                            case 1:
                                            case 3:
                                                kkt = ((kkt * this.desHeight) / this.srcHeight);
                                                break;
                                        }
                                    }
                                    allActionRects[i][j][k][k1] = (short)kkt;
                                }
                            }
                        }
                    }
                }

                //剩余长度
                if (bg.getAvailableLength() > 0)
                {
                    // Trailing data is optional. Three flag bytes say which name blocks follow, in
                    // the order cut names, frame names, action names.
                    bool cutNameExist = bg.read() == 1;//存在切割名字
                    bool frameNameExist = bg.read() == 1;//存在帧名字
                    bool actionFrameNameExist = bg.read() == 1;//存在动作帧名字

                    if (cutNameExist)
                    {//存在切割名字
                        // Names exist only for loaded frames. Each frame has a presence byte, then
                        // each cut has a presence byte and a UTF string. Cut name arrays are sized
                        // from frames[f], so they line up with the cut indices.
                        this.allFrameCutName = new string[frameTotals][];
                        this.allFrameRectName = new string[frameTotals][];
                        for (int f = 0; f < this.frameTotals - 1; f++)
                        {//帧
                            if (bg.read() == 0)
                            {//该存在切割名字
                                allFrameCutName[f] = null;
                            }
                            else
                            {
                                allFrameCutName[f] = new string[this.frames[f].Length];
                                for (int f1 = 0; f1 < this.frames[f].Length; f1++)
                                {//切割图
                                    if (bg.read() == 0)
                                    {//该存在切割名字
                                        allFrameCutName[f][f1] = null;
                                    }
                                    else
                                    {
                                        allFrameCutName[f][f1] = bg.readUTF();
                                    }
                                }
                            }
                            if (bg.read() == 0)
                            {//该存在碰撞矩形名字
                                allFrameRectName[f] = null;
                            }
                            else
                            {
                                // Rect names per frame are sized by frameFreeRectsLens[f], the
                                // free-rect count read earlier, so their indices match
                                // frameFreeRects.
                                allFrameRectName[f] = new string[this.frameFreeRectsLens[f]];
                                for (int f1 = 0; f1 < this.frameFreeRectsLens[f]; f1++)
                                {//碰撞矩形
                                    if (bg.read() == 0)
                                    {//该存在碰撞矩形名字
                                        allFrameRectName[f][f1] = null;
                                    }
                                    else
                                    {
                                        allFrameRectName[f][f1] = bg.readUTF();
                                    }
                                }
                            }
                        }
                    }

                    if (frameNameExist)
                    {//存在帧名字
                        // Frame names are sized to frameTotals, so the scratch slot has a null
                        // name.
                        this.frameName = new string[frameTotals];
                        for (int f = 0; f < this.frameTotals - 1; f++)
                        {//帧
                            if (bg.read() == 0)
                            {//该存在动作名字
                                frameName[f] = null;
                            }
                            else
                            {
                                frameName[f] = bg.readUTF();
                            }
                        }
                    }

                    if (actionFrameNameExist)
                    {//存在动作帧名字
                        this.actionName = new string[actionTotal];
                        for (int i = 0; i < this.actionTotal; i++)
                        {
                            if (bg.read() == 0)
                            {//该存在动作名字
                                actionName[i] = null;
                            }
                            else
                            {
                                actionName[i] = bg.readUTF();
                            }
                        }
                    }
                }

                //剩余长度
                if (bg.getAvailableLength() > 0)
                {
                    // Whatever remains is the extended-attribute block, decoded with
                    // YXConversion.loadArrayFromByteArray; the one-element pianyi array is passed
                    // to every call as the shared read position.
                    byte[] bts = new byte[bg.getAvailableLength()];
                    bg.read(bts, 0, bts.Length);
                    int[] pianyi = new int[1];

                    int[] kkk = (int[])YXConversion.loadArrayFromByteArray(bts, pianyi);

                    // The first decoded int array gives the number of frame groups, and each group
                    // starts with its entry count. Each entry then holds an item id, a type,
                    // string parameters, int parameters and one extra string, in that order.
                    extendAttribute = new YXSpriteExtendAttribute[kkk[0]][];
                    exAttributeDictionary = new Dictionary<long, YXSpriteExtendAttribute>();

                    for (int i = 0; i < extendAttribute.Length; i++)
                    {
                        int[] kkk1 = (int[])YXConversion.loadArrayFromByteArray(bts, pianyi);
                        extendAttribute[i] = new YXSpriteExtendAttribute[kkk1[0]];
                        for (int j = 0; j < kkk1[0]; j++)
                        {
                            // Entries are created even when their fields decode to null, so
                            // extendAttribute[i][j] is set for every entry read.
                            extendAttribute[i][j] = new YXSpriteExtendAttribute(0, i, j);

                            long[] kkk2 = (long[])YXConversion.loadArrayFromByteArray(bts, pianyi);
                            if (kkk2 != null)
                            {
                                extendAttribute[i][j].itemId = kkk2[0];
                                // Id 0 is not registered. A repeated id within the same frame
                                // group is logged and the first entry is kept, since
                                // Dictionary.Add would throw on the duplicate key.
                                if (extendAttribute[i][j].itemId != 0)
                                {
                                    long i1 = YXSpriteData.id * (i + 1);
                                    if (exAttributeDictionary.ContainsKey(extendAttribute[i][j].itemId + i1))
                                    {
                                        Debuger.Log("id重复:" + i + "," + j + ",", Debuger.MONO);
                                    }
                                    else
                                    {
                                        exAttributeDictionary.Add(extendAttribute[i][j].itemId + i1, extendAttribute[i][j]);
                                    }
                                }
                            }
                            int[] kkk3 = (int[])YXConversion.loadArrayFromByteArray(bts, pianyi);
                            if (kkk3 != null)
                            {
                                extendAttribute[i][j].type = kkk3[0];
                            }
                            string[] kkk4 = (string[])YXConversion.loadArrayFromByteArray(bts, pianyi);
                            if (kkk4 != null)
                            {
                                extendAttribute[i][j].stringParametric = kkk4;
                            }

                            extendAttribute[i][j].intParametric = (int[])YXConversion.loadArrayFromByteArray(bts, pianyi);
                            extendAttribute[i][j].exParametric = (string)YXConversion.loadArrayFromByteArray(bts, pianyi);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and loading continues: the stream is closed, and the later
                // steps run on whatever was read.
                Log.p(e.ToString());
            }
            bg.end();
            // modifyFrames runs before the mesh array is built, so the mesh sees the expanded
            // cuts.
            modifyFrames();

            if (isunity2dSprite == false)
            {
                // The mesh array receives this object and the image count.
                yxmesharray = new YXMeshArraySprite(this, cutTotal);
            }

            //帧名字去掉括号后放入字典
            if (frameName != null)
            {
                //创建字典
                this.frameNamedictionary = new Dictionary<string, int>();
                for (int i = 0; i < frameName.Length; i++)
                {
                    if (frameName[i] != null)
                    {
                        // When MathC.clipString returns a value, it replaces the stored name, so
                        // lookups must use that form. A repeated name makes Dictionary.Add throw,
                        // and this code runs outside the try above.
                        object tt = MathC.clipString(frameName[i], "(", ")");
                        if (tt != null)
                        {
                            frameName[i] = (string)tt;
                        }
                        frameNamedictionary.Add(frameName[i], i);
                    }
                }
            }
            if (this.allFrameRectName != null)
            {//矩形
                // Rect and cut dictionaries map each non-null name to its index in that frame.
                // Frames without names keep a null dictionary, which the lookups answer with -1.
                this.allFrameRectNameDictionary = new Dictionary<string, int>[this.allFrameRectName.Length];
                for (int i = 0; i < this.allFrameRectName.Length; i++)
                {//帧
                    if (allFrameRectName[i] != null)
                    {
                        this.allFrameRectNameDictionary[i] = new Dictionary<string, int>();
                        for (int j = 0; j < this.allFrameRectName[i].Length; j++)
                        {
                            if (this.allFrameRectName[i][j] != null)
                            {
                                allFrameRectNameDictionary[i].Add(allFrameRectName[i][j], j);
                            }
                        }
                    }
                }
            }


            if (this.allFrameCutName != null)
            {//切割图
                this.allFrameCutNameDictionary = new Dictionary<string, int>[this.allFrameCutName.Length];
                for (int i = 0; i < this.allFrameCutName.Length; i++)
                {//遍历帧
                    if (allFrameCutName[i] != null)
                    {
                        this.allFrameCutNameDictionary[i] = new Dictionary<string, int>();
                        //从切割名字为key放入字典
                        for (int j = 0; j < this.allFrameCutName[i].Length; j++)
                        {//遍历切割图
                            if (this.allFrameCutName[i][j] != null)
                            {
                                allFrameCutNameDictionary[i].Add(allFrameCutName[i][j], j);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds one frame's name-to-index map after its cuts moved. It refreshes only a
        /// dictionary built at load and does nothing when none exists.
        /// </summary>
        public void  addToallFrameCutDictionary(int frameIndex)
        {
            if (allFrameCutName != null && allFrameCutName[frameIndex] != null)
            {
                if (allFrameCutNameDictionary == null || allFrameCutNameDictionary[frameIndex] == null)
                {
                    return;
                }
                // Clearing first drops entries whose cut indices changed, so each name maps to its
                // current index.
                this.allFrameCutNameDictionary[frameIndex].Clear();
                //从切割名字为key放入字典
                for (int k = 0; k < this.allFrameCutName[frameIndex].Length; k++)
                {//遍历
                    if (allFrameCutName[frameIndex][k] != null)
                    {
                        allFrameCutNameDictionary[frameIndex].Add(allFrameCutName[frameIndex][k], k);
                    }
                }
            }
        }
        #endregion

        ////////////////////////动态属性////////////////////////////////

        /// <summary>
        /// 通过切割名字得到切割索引
        /// </summary>
        /// <param name="frameIndex"></param>
        /// <param name="rectName">切割名字</param>
        /// <returns></returns>
        public int frameCutNameToFrameCutIndex(int frameIndex, string rectName)
        {
            // Returns -1 for a null name, a frame index out of range, a frame without cut names,
            // or an unknown name.
            if (rectName == null)
            {
                return -1;
            }
            if (allFrameCutNameDictionary == null || frameIndex < 0 || frameIndex >= allFrameCutNameDictionary.Length  || allFrameCutNameDictionary[frameIndex] == null)
            {
                return -1;
            }
            if (allFrameCutNameDictionary[frameIndex].ContainsKey(rectName))
            {
                int ui = allFrameCutNameDictionary[frameIndex][rectName];
                return ui;
            }

            return -1;
        }

        ////////////////////////////////////////////////////////////////
        /// <summary>
        /// 通过帧名字得到帧索引
        /// </summary>
        /// <param name="frameName"></param>
        /// <returns></returns>
        public int getFrameIndex(string frameName)
        {
            // Names are stored in the form left by readSprite's clipping, so the caller must pass
            // that form to get a match.
            if (frameNamedictionary == null)
            {
                return -1;
            }
            if (frameNamedictionary.ContainsKey(frameName))
            {
                int i = frameNamedictionary[frameName];
                return i;
            }
            return -1;
        }

        ////////////////////////动态属性////////////////////////////////
        /// <summary>
        /// 通过碰撞矩形名字得到碰撞矩形索引
        /// </summary>
        /// <param name="frameIndex"></param>
        /// <param name="rectName">碰撞矩形名字</param>
        /// <returns></returns>
        public int frameRectNameToFrameRectIndex(int frameIndex, string rectName)
        {
            // Same rules as the cut lookup, but indices refer to the frame's free rects rather
            // than to its cuts.
            if (rectName == null)
            {
                return -1;
            }
            if (allFrameRectNameDictionary == null || frameIndex < 0 || frameIndex >= allFrameRectNameDictionary.Length  || allFrameRectNameDictionary[frameIndex] == null)
            {
                return -1;
            }
            if (allFrameRectNameDictionary[frameIndex].ContainsKey(rectName))
            {
                int ui = allFrameRectNameDictionary[frameIndex][rectName];
                return ui;
            }

            return -1;
        }

        ////////////////////////原始数据兼容性设置////////////////////////////////
        private void modifyFrames()
        {
            if (frames == null) {
                return;
            }
            // Every cut with a nonzero fill type in slot 9 is replaced by the pieces that fillBack
            // builds. The pieces have fill type 0, so they are not expanded again.
            for (int i = 0; i < frames.Length; i++)
            {
                if (frames[i] == null){
                    continue;
                }
                for (int j = 0; j < frames[i].Length; j++)
                {
                    // fillBack inserts the pieces right after cut j and nulls cut j, so j moves
                    // forward by the growth in length and the loop's j++ reaches the next original
                    // cut. Example: cut 1 of [a,b,c] split into 3 tiles gives [a,null,t1,t2,t3,c];
                    // the length grows by 3, j becomes 4 and then 5, which is c.
                    if (frames[i][j][9] != 0)
                    {
                        int len = frames[i].Length;
                        //切割矩形重复(原编辑器扭曲)
                        fillBack(i, j, false, (int)frames[i][j][9]);
                        //切割了多少
                        len = frames[i].Length - len;
                        //继续
                        j += len;
                    }
                }
            }
        }

        /// <summary>
        /// fill the src rect to des rect
        /// </summary>
        /// <param name="frameIndex">current frame</param>
        /// <param name="frameCutIndex">current frame cut </param>
        /// <param name="resetMesh">myself to dispose mesh</param>
        /// <param name="type">
        /// 0 clear
        /// 1 扭曲 (originally only available in their own editor)
        /// 2 平铺
        /// 3 垂直
        /// 4 水平
        /// </param>
        /// <param name="desPos">x,y,w,h scale</param>
        public void fillBack(int frameIndex, int frameCutIndex, bool resetMesh, int type, float[] desPos = null)
        {
            // srcPos is taken before any insert, and desPos defaults to the cut's target x and y
            // and its drawn width and height. Each piece is ten floats with fill type 0.
            float[] srcPos = frames[frameIndex][frameCutIndex];
            if (desPos == null)
            {
                desPos = new float[4] { srcPos[4], srcPos[5], srcPos[7], srcPos[8] };
            }
            // addCutIndex tracks the last cut written. Each type-2 upDataFrame inserts after it,
            // so the pieces stay in order right after the original cut.
            int addCutIndex = frameCutIndex;
            switch (type)
            {
                // Rewrites the cut in place with the given target and fill type 0, making it a
                // plain cut. No piece is inserted, so the original is not cleared.
                case 0:
                    {//清除成静态
                        float[] upframe = new float[10] { srcPos[0], srcPos[1], srcPos[2], srcPos[3], 
                    desPos[0], desPos[1], 0f,
                    desPos[2],
                    desPos[3], 0f };
                        this.upDataFrame(upframe, frameIndex, addCutIndex, 0, false, false);
                        break;
                    }
                // Nine-slice fill: the source is split into a 3x3 grid of integer-sized cells
                // stored row by row in pos. The top and bottom rows and the left and right columns
                // are placed once, and the middle row and column repeat to fill the target.
                case 1:
                    {//统一放大了所以 必须按2 来修改
                        float[][] pos = new float[9][];
                        // Example: a 30x30 source at (x, y) gives 10x10 cells, with pos[0] at (x,
                        // y), pos[1] at (x+10, y), and so on up to pos[8] at (x+20, y+20).
                        int w = (int)(srcPos[2] / 3);
                        int h = (int)(srcPos[3] / 3);
                        int row = 0;
                        for (int i = 0, j = 0; i < srcPos[3]; i += h)
                        {
                            for (int ik = 0; ik < srcPos[2]; ik += w)
                            {
                                //需要4个 tips:最后一个用小数
                                pos[j] = new float[4] { srcPos[0] + ik, srcPos[1] + i, w, h };
                                j++;
                                if (j >= 9)
                                {
                                    break;
                                }
                            }
                            if (j >= 9)
                            {
                                break;
                            }
                        }
                        float jj = 0f;
                        // jj is the row offset. At i = 6 the code checks whether the bottom row
                        // still fits after another middle row, and if so steps i back to 3 to emit
                        // the middle row again. Example: target height 50 with 10-high cells puts
                        // the top row at 0, middle rows at 10, 20 and 30, and the bottom row at 40
                        // = desPos[3] - pos[3][3].
                        for (int i = 0; i < 9; i += 3)
                        {
                            jj += i >= 3 ? pos[i - 3][3] : 0f;

                            if (i == 6)
                            {
                                if (jj < desPos[3] - pos[i][3])
                                {
                                    jj -= i >= 3 ? pos[i - 3][3] : 0f;
                                    i -= 3;
                                    jj += i >= 3 ? pos[i - 3][3] : 0f; ;
                                }
                                else
                                {
                                    jj = desPos[3] - pos[i - 3][3];
                                }

                            }
                            float[] upframe1 = new float[10] {
                    pos[i][0],pos[i][1],pos[i][2],pos[i][3],
                    desPos[0],desPos[1] + jj,0f,
                    pos[i][2],
                    pos[i][3],0f };
                            this.upDataFrame(upframe1, frameIndex, addCutIndex, 2, false, false);
                            addCutIndex++;

                            // Middle pieces run from one cell width in until the right column
                            // would start. Example: target width 50 with 10-wide cells places
                            // middle pieces at 10, 20 and 30 and the right piece at 40.
                            for (int ik = (int)pos[0][2]; ik < desPos[2] - pos[2][2]; ik += (int)pos[0][2])
                            {
                                float[] upframe2 = new float[10] {
                        pos[i+1][0],pos[i+1][1],pos[i+1][2],pos[i+1][3],
                        desPos[0] + ik,desPos[1]+ jj,0f,
                        pos[i+1][2],
                        pos[i+1][3],0f };
                                this.upDataFrame(upframe2, frameIndex, addCutIndex, 2, false, false);
                                addCutIndex++;
                            }

                            float xx = desPos[0] + desPos[2] - pos[i + 2][2];
                            float[] upframe3 = new float[10] {
                    pos[i+2][0],pos[i+2][1],pos[i+2][2],pos[i+2][3],
                        xx,desPos[1]+ jj,0f,
                    pos[i+2][2],
                    pos[i+2][3],0f };
                            // When the target is narrower than the left and right cells together,
                            // the right piece uses only the right half of its source cell, placed
                            // flush with the target's right edge.
                            if (xx < desPos[0] + pos[i][2])
                            {
                                float ww = pos[i + 2][2] / 2;
                                xx = (desPos[0] + desPos[2]) - ww;
                                upframe3 = new float[10] {
                        pos[i+2][0] + ww,pos[i+2][1],ww,pos[i+2][3],
                        xx,desPos[1]+ jj,0f,
                        ww,
                        pos[i+2][3],0f };
                            }
                            this.upDataFrame(upframe3, frameIndex, addCutIndex, 2, false, false);
                            addCutIndex++;
                        }
                        break;
                    }
                // Tiles the whole source across the target, row by row. The last row and column
                // get a shorter drawn size while the source rect stays whole. Example: target
                // width 25 with source width 10 gives tiles at 0, 10 and 20 with drawn widths 10,
                // 10 and 5.
                case 2:
                    {//平铺
                        for (int i = 0; i < desPos[3]; i += (int)srcPos[3])
                        {
                            float h = srcPos[3];
                            if (i + h > desPos[3])
                            {
                                h = desPos[3] - i;
                            }
                            for (int j = 0; j < desPos[2]; j += (int)srcPos[2])
                            {
                                float w = srcPos[2];
                                if (j + w > desPos[2])
                                {
                                    w = desPos[2] - j;
                                }
                                float[] upframe = new float[10] { srcPos[0], srcPos[1], srcPos[2], srcPos[3], desPos[0] + j, desPos[1] + i, 0f,
                            w,
                            h, 0f };
                                this.upDataFrame(upframe, frameIndex, addCutIndex, 2, false, false);
                                addCutIndex++;
                            }
                        }
                        break;
                    }
                // Steps across the target width in source-width columns, each drawn at the full
                // target height; the last column's drawn width is cut to what remains.
                case 3:
                    {//垂直
                        float h = desPos[3];
                        for (int j = 0; j < desPos[2]; j += (int)srcPos[2])
                        {
                            float w = srcPos[2];
                            if (j + w > desPos[2])
                            {
                                w = desPos[2] - j;
                            }
                            float[] upframe = new float[10] { srcPos[0], srcPos[1], srcPos[2], srcPos[3], desPos[0] + j, desPos[1], 0f,
                            w,
                            h, 0f };
                            this.upDataFrame(upframe, frameIndex, addCutIndex, 2, false, false);
                            addCutIndex++;
                        }
                        break;
                    }
                // Steps down the target height in source-height rows, each drawn at the full
                // target width; the last row's drawn height is cut to what remains.
                case 4:
                    {//水平
                        for (int i = 0; i < desPos[3]; i += (int)srcPos[3])
                        {
                            float h = srcPos[3];
                            if (i + h > desPos[3])
                            {
                                h = desPos[3] - i;
                            }
                            float w = desPos[2];
                            float[] upframe = new float[10] { srcPos[0], srcPos[1], srcPos[2], srcPos[3], desPos[0], desPos[1] + i, 0f,
                            w,
                            h, 0f };
                            this.upDataFrame(upframe, frameIndex, addCutIndex, 2, false, false);
                            addCutIndex++;
                        }
                        break;
                    }
            }
            //由于原编辑器fill参数错误则index+6=index还是原来那块切割
            if (addCutIndex != frameCutIndex)
            {//切了数据了
                // The original cut is nulled only when pieces were inserted after it, since the
                // pieces now carry its image.
                this.clearFrame(frameIndex, frameCutIndex);
            }
            // modifyFrames passes false, because it runs before the mesh array exists.
            if (resetMesh)
            {
                upDataMesh(frameIndex);
            }
        }

        /// <summary>
        /// 清除了是否变换图片
        /// </summary>
        private void init()
        {
            // Called first by every loading path, so an object starts from empty tables. Sizes
            // reset to 1, which keeps des/src at 1 until a file supplies sizes. version,
            // yxmesharray, unity2dSprites and the name dictionaries are not reset here.
            this.clearActionType = false;
            this.cutImg = null;
            this.imageName = null;
            this.dataFileName = null;
            this.existTransFormImage = false;
            this.frameTotals = 0;
            this.frames = null;
            this.framsCollides = null;
            this.frameFreeRects = null;
            this.frameFreeRectsLens = null;
            this.actionTotal = 0;
            this.allActionFrameAttributes = null;
            this.allActionFrameCuts = null;
            this.actionFrameTotals = null;
            this.allActionRects = null;
            this.actionTypes = null;
            this.actionName = null;
            this.frameName = null;
            this.allFrameCutName = null;
            this.allFrameRectName = null;
            this.allAddAttributeName = null;
            this.allAddAttributeNameLen = 0;
            this.allAddAttribute = null;
            this.allFrameCutAttribute = null;
            this.allAddAttributeNameIndex = null;
            this.srcWidth = 1;
            this.desWidth = 1;
            this.srcHeight = 1;
            this.desHeight = 1;
            this.zommImg = false;
        }

        /// <summary>
        /// 将动作类型和元件动态属性提取出来 每个数据表都需要调用
        /// </summary>
        /// <param name="actionTypes1"></param>
        /// <param name="actionTypeslen1"></param>
        /// <param name="directionlen1"></param>
        /// <param name="setType"></param>
        public void setActionType(byte[][] actionTypes1, int actionTypeslen1, int directionlen1, bool setType)
        {
            // Stores the arrays by reference, so later changes by the caller show through.
            this.actionTypes = actionTypes1;
            this.actionTypesLen = actionTypeslen1;
            this.directionLen = directionlen1;
            this.clearActionType = setType;
        }

        /// <summary>
        /// 得到切割图总数
        /// </summary>
        /// <returns></returns>
        public int getCutTotal()
        {
            // Counts cutImg plus the extra images; for example, two extra images give 3. The count
            // comes from the array length, so entries left null by a failed lookup still count.
            int cutTotal = cutImgOthers==null?1:cutImgOthers.Length+1;
            return cutTotal;
        }
        /// <summary>
        /// 得到该帧切割图的顶点坐标和图片中的坐标
        /// </summary>
        /// <param name="selectFrame"></param>
        /// <param name="k"></param>
        /// <returns></returns>
        public float[][] getVerticesAndUvsPoints(int selectFrame,int k)
        {
            // Requires yxmesharray. Returns two arrays of eight floats, holding four x,y corners
            // in the order drawn below: [0] is the target quad from cut slots 4-5 and the drawn
            // size in 7-8 (or 2-3 for short arrays), and [1] is the source rect in image pixels. A
            // null cut returns null.
            float[] bounds = yxmesharray.getMeshBounds(selectFrame);
            //顶点数据
            List<Vector3> vertices1 = new List<Vector3>();
            //将图片n等分分割的原始矩形数据(n=1时 等于frames[i][j][9]的数据 无序的)详细看业务逻辑
            List<Vector2> uvs = new List<Vector2>();
            float[] stageBounds = new float[6];
            float[] xy = new float[2];

            float[][] tempres = new float[2][];

            float[] vf2 = frames[selectFrame][k];
            if (vf2 == null)
            {
                return null;
            }
            for (int i = 0; i < 4; i++)
            {
                stageBounds[i] = vf2[i];
                if (i < 2)
                {
                    xy[i] = vf2[i + 4];
                    if (vf2.Length > 7)
                    {
                        stageBounds[4 + i] = vf2[7 + i];
                    }
                    else
                    {
                        stageBounds[4 + i] = vf2[2 + i];
                    }
                }
            }

            //------------------------------------------------------------
            //取4个顶点数据
            //--------------------------------------
            //链接成一个矩形数据
            //
            //1--------2
            //|        |
            //|        |
            //|        |
            //0--------3

            if (vf2.Length > 7)
            {
                // Example: a target at (5, 8) drawn 20 by 30 gives the corners (5, 38), (5, 8),
                // (25, 8) and (25, 38). y grows downward, so corner 0 is the lower left.
                tempres[0] = new float[8] {  xy[0], xy[1] + stageBounds[5],  xy[0], xy[1], xy[0] + stageBounds[4], xy[1], xy[0] + stageBounds[4], xy[1] + stageBounds[5] };
            }
            else
            {
                tempres[0] = new float[8] { xy[0], xy[1] + stageBounds[3], xy[0], xy[1], xy[0] + stageBounds[2], xy[1], xy[0] + stageBounds[2], xy[1] + stageBounds[3] };
            }
            // The source corners use the same order from slots 0-3, so index 2 and 3 of this array
            // are the source rect's top-left x and y.
            tempres[1] = new float[8] { stageBounds[0], stageBounds[1] + stageBounds[3],
                                                stageBounds[0], stageBounds[1], 
                                                stageBounds[0] + stageBounds[2], stageBounds[1],
                                                stageBounds[0] + stageBounds[2], stageBounds[1] + stageBounds[3] };
            return tempres;
        }

        /// <summary>
        /// Finds which side-by-side image holds the cut from its source x (index 2 of the source
        /// array) by summing image widths from the left. Example: two images 256 wide with x 300
        /// give index 1. On an exact border such as 256 both ranges match, and the later image wins
        /// because the loop keeps going. This must run before getUV, which overwrites that x.
        /// </summary>
        public int getImgIndex(float[][] verticesAndUvsPoints, int selectFrame)
        {
            int imgIndex = 0;
            int cutTotal = getCutTotal();
            int index = 2;
            if (cutTotal > 1)
            {
                int i = 0;
                int newIndex = 0;
                int newIndex2 = 0;
                //遍历图片分割总数
                for (; i < cutTotal; i++)
                {
                    int w = yxmesharray.getImage(selectFrame, i).getWidth();
                    newIndex2 += w;
                    if (verticesAndUvsPoints[1][index] >= newIndex && verticesAndUvsPoints[1][index] <= newIndex2)
                    {
                        imgIndex = i;
                    }
                    newIndex = newIndex2;
                }
            }
            else
            {
                imgIndex = 0;
            }
            return imgIndex;
        }

        /// <summary>
        /// Turns source corner 1 into a UV and writes it back into the array in place. With several
        /// images, u is the image index plus the fraction across that image: widths 256 and x 300
        /// give 1 + 44/256 ≈ 1.17. With one image, u is x divided by the image width. v is flipped
        /// because source y counts from the top: y 128 in a 512-high image gives 0.75.
        /// </summary>
        public Vector3 getUV(float[][] verticesAndUvsPoints, int selectFrame)
        {
            float imgW = yxmesharray.getImageWidth(selectFrame);
            float imgH = yxmesharray.getImageHeight(selectFrame);
            float u = 0;
            int cutTotal = getCutTotal();
            int index = 2;
            if (cutTotal > 1)
            {
                int i = 0;
                int newIndex = 0;
                int newIndex2 = 0;
                //遍历图片分割总数
                for (; i < cutTotal; i++)
                {
                    int w = yxmesharray.getImage(selectFrame, i).getWidth();
                    newIndex2 += w;
                    if (verticesAndUvsPoints[1][index] >= newIndex && verticesAndUvsPoints[1][index] <= newIndex2)
                    {
                        u = (i + (verticesAndUvsPoints[1][index] - newIndex) / w);
                    }
                    newIndex = newIndex2;
                }
            }
            else
            {
                u = verticesAndUvsPoints[1][index] / imgW;
            }

            float v = verticesAndUvsPoints[1][index + 1] / imgH;
            //原始坐标为左上角
            v = 1 - v;
            verticesAndUvsPoints[1][index] = u;
            verticesAndUvsPoints[1][index + 1] = v;
            Vector3 uv = new Vector3(verticesAndUvsPoints[1][index], verticesAndUvsPoints[1][index + 1]);
            return uv;
        }

        /// <summary>
        /// 返回该帧对应图片中的区域
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public Rect getRect(int selectFrame, int i, float[][] verticesAndUvsPoints = null)
        {
            // Order matters: getImgIndex must read the pixel x before getUV replaces it, and both
            // work on the same array.
            if (verticesAndUvsPoints == null)
            {
                verticesAndUvsPoints = getVerticesAndUvsPoints(selectFrame, i);
            }
            int imgIndex = getImgIndex(verticesAndUvsPoints,  selectFrame);
            Image img  = yxmesharray.getImage(selectFrame, imgIndex);
            Vector3 uv = getUV(verticesAndUvsPoints, selectFrame);
            // Taking the fraction of u drops the image index and leaves the position inside the
            // chosen image. Example: u 1.17 with a 256-wide image gives x ≈ 44.
            uv.x = uv.x % 1f;
            uv.y = uv.y % 1f;
            Rect r = new Rect();
            r.x = uv.x * img.getWidth();
            r.y = (1 - uv.y) * img.getHeight();
            // Width and height come from the source corners at indices 0, 1, 4 and 5, which getUV
            // leaves untouched.
            r.width = verticesAndUvsPoints[1][4] - verticesAndUvsPoints[1][0];
            r.height = verticesAndUvsPoints[1][1] - verticesAndUvsPoints[1][5];

            // y is measured from the bottom of cutImg, as in Unity rects. Example: height 512, top
            // 128 and rect height 64 give 512 - 128 - 64 = 320.
            r.y = cutImg.getHeight() - (1 - uv.y) * img.getHeight() - r.height;

            return r; 
        }

        /// <summary>
        /// 创建一个unity3d的精灵数据
        /// </summary>
        /// <returns></returns>
        public void initUnity2dSprite(object[] allSprites, int[][] unity2dSprites1)
        {
            // The owner's root GameObject is reused when it already exists; otherwise it is
            // created and named after the data file.
            if (sp.unity2dFrameGameObject == null)
            {
                sp.unity2dFrameGameObject = new GameObject();
                sp.unity2dFrameGameObject.name = dataFileName;
            }


            Camera c = null;
            // There is one Sprite array per frame slot, and the scratch slot stays null because it
            // holds no loaded cuts at this point.
            unity2dSprites = new Sprite[this.frames.Length][];
            for (int i = 0; i < this.frames.Length; i++)
            {
                if (this.frames[i] == null)
                {
                    continue;
                }
                unity2dSprites[i] = new Sprite[this.frames[i].Length];
                for (int j = 0; j < unity2dSprites[i].Length; j++)
                {
                    if (this.frames[i][j] == null)
                    {
                        continue;
                    }
                    Rect rect = new Rect();
                    rect.x = this.frames[i][j][0];
                    // Source y is flipped to Unity's bottom-up texture space. Example: image
                    // height 512, y 100 and height 50 give 362.
                    rect.y = this.cutImg.getHeight() - this.frames[i][j][1] - this.frames[i][j][3];
                    rect.width = this.frames[i][j][2];
                    rect.height = this.frames[i][j][3];
                    // With prebuilt sprites, unity2dSprites1[i][j] is the index into allSprites
                    // for this cut, and the as cast yields null if that entry is not a Sprite.
                    if (allSprites != null) {
                        unity2dSprites[i][j] = (allSprites[unity2dSprites1[i][j]] as Sprite);
                    }
                    else
                    { 
                        // The pivot Vector2.up is the sprite's top-left corner, which matches the
                        // top-left origin of the frame data.
                        unity2dSprites[i][j] = Sprite.Create((Texture2D)cutImg.getImage(), rect, Vector2.up);
                    }
                }

                // Each loaded frame gets a container named by its frame index, holding one child
                // per cut, under the owner's root object.
                GameObject frameG = new GameObject();
                frameG.name = i + "";
                frameG.SetActive(false);//自己动态加载 不加载就不显示    
                c = creatUnity2dFrame(frameG, i);
                frameG.transform.parent = sp.unity2dFrameGameObject.transform;
            }
            // c is the camera returned for the last loaded frame, or null when no frame was
            // loaded.
            sp.addSizeControl(c);
        }

        /// <summary>
        /// 创建一个unity3d的精灵数据
        /// </summary>
        /// <returns></returns>
        public Camera creatUnity2dFrame(GameObject parent, int frameIndex)
        {
            Camera c = null;
            // Camera lookup order: the canvas camera, then an object named YX2DCamera, then the
            // same name under /initGame, and finally any Camera in the scene.
            if (YXCanvas.canvas != null)
            {
                c = YXCanvas.canvas.camera2d;
            }
            else
            {
                GameObject canvaGo = GameObject.Find("YX2DCamera");
                if (canvaGo == null)
                {
                    canvaGo = GameObject.Find("/initGame/YX2DCamera");
                }

                if (canvaGo != null)
                {
                    c = canvaGo.GetComponent<Camera>();
                }
                else
                {
                    //查找场景中的摄像机
                    c = UnityEngine.Object.FindObjectOfType<Camera>();
                }
            }

            // One child GameObject per non-null cut, named by its cut index, carrying a
            // SpriteRenderer and a BoxCollider2D.
            for (int j = 0; j < this.frames[frameIndex].Length; j++)
            {
                if (this.frames[frameIndex][j] == null)
                {
                    continue;
                }
                GameObject cutG = new GameObject();
                cutG.name = j + "";

                SpriteRenderer sr = cutG.AddComponent<SpriteRenderer>();
                sr.sprite = unity2dSprites[frameIndex][j];

                // Materials are swapped only in the editor. With the JPG flag and
                // useSpriteDefaultMateral set, it uses meshMaterial9 with the alpha texture set on
                // _MainTex2 if an alpha image is named, and meshMaterial8 otherwise. Without
                // useSpriteDefaultMateral it uses meshMaterial10. With the JPG flag off and
                // useSpriteDefaultMateral set, the renderer keeps its default material.
                if (yxpublic.isUnityEditor())
                {
                    if (YXBaseSprite.isUnityEditorJpg)
                    {
                        if (useSpriteDefaultMateral)
                        {
                            if (YXBaseSprite.UnityEditorJpgAlphaImgName != null)
                            {
                                string materalName2 = "Assets/Resources/yxMeshMaterial/meshMaterial9.mat";
                                Material tm = yxpublic.LoadMainAssetAtPath(materalName2) as Material;
                                sr.material = tm;
                                Texture tTexture = yxpublic.LoadMainAssetAtPath(YXBaseSprite.UnityEditorJpgAlphaImgName) as Texture;
                                tm.SetTexture("_MainTex2", tTexture);
                            }
                            else
                            {
                                string materalName2 = "Assets/Resources/yxMeshMaterial/meshMaterial8.mat";
                                Material tm = yxpublic.LoadMainAssetAtPath(materalName2) as Material;
                                sr.material = tm;
                            }
                        }
                        else
                        {
                            string materalName2 = "Assets/Resources/yxMeshMaterial/meshMaterial10.mat";
                            Material tm = yxpublic.LoadMainAssetAtPath(materalName2) as Material;
                            sr.material = tm;
                        }
                    }
                    else
                    {
                        if (!useSpriteDefaultMateral)
                        {
                            string materalName2 = "Assets/Resources/yxMeshMaterial/meshMaterial10.mat";
                            Material tm = yxpublic.LoadMainAssetAtPath(materalName2) as Material;
                            sr.material = tm;
                        }
                    }
                }

                // The position is the cut's target point converted to world space relative to the
                // world point of the GUI origin, then divided by the value from
                // TransformSizeFromScreenToWorld(c, true, 100).
                Vector3 zeroV3 = YXMeshArray.GUIToWorldPoint(c, new Vector3(0, 0, 0), false);
                // The collider is added after the sprite is assigned, so Unity sizes it to the
                // sprite's bounds.
                BoxCollider2D bc = cutG.AddComponent<BoxCollider2D>();
                float scale = YXMeshArray.TransformSizeFromScreenToWorld(c, true, 100);
                Vector3 v3 = YXMeshArray.GUIToWorldPoint(c, new Vector3(this.frames[frameIndex][j][4], this.frames[frameIndex][j][5], 0), false);
                v3 -= zeroV3;
                //设置偏移量
                cutG.transform.position = v3;
                //点击事件计算方式只用计算position不计算中心点轴的偏移量
                Vector3 tempV31 = cutG.transform.position;
                tempV31 /= scale;
                cutG.transform.position = tempV31;
                //出发了sprite再设置
                float temp = this.frames[frameIndex][j][7] / this.frames[frameIndex][j][2];
                // The scale stretches the sprite from source size to drawn size; for example, a
                // source width of 10 drawn at 25 gives 2.5.
                float temp2 = this.frames[frameIndex][j][8] / this.frames[frameIndex][j][3];
                //设置宽高  重写设置框的方法 防止SpriteData数据批量处理
                cutG.transform.localScale = new Vector3(temp, temp2, 0);
                // Assigning transform.parent keeps the world position and scale just set, and
                // Unity adjusts the local values to the parent.
                cutG.transform.parent = parent.transform;
            }

            return c;
        }
    }

}
