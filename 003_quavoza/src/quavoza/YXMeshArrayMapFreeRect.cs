/*
 * Builds and caches one frame's mesh in one of two ways, chosen by the map's mapLoadType. With
 * load type 1, each entry of freeRect for the frame places one cut from unityImgCuts as a scaled
 * quad, all from the single image unityCutImg and material 0. With any other load type, each frame
 * is a single quad showing the whole image freeRectImage[frame], with its own material. Vertex and
 * UV arrays are cached per frame. Triangle lists are cached per frame, separately for mirror 1 and
 * for other mirror values. The vertex pass and the triangle pass apply the same filter to cuts, so
 * their quad counts match.
 */
using UnityEngine;

namespace quavoza
{
    /// <summary>
    /// YXMap网格数组（每次只画屏幕显示的内容，一次性发送120*80个四边形，共一个贴图；）现在可以连续的多个贴图了
    /// </summary>
    public class YXMeshArrayMapFreeRect : YXMeshArray
    {
        private YXEditMap map;
        /// <summary>
        /// Multiplies the width and height of each placed cut in load type 1. The source rectangle
        /// used for UVs is not scaled.
        /// </summary>
        private Vector2 scaleRate = new Vector2(1.0f, 1.0f);

        /// <summary>
        /// YXMap网格数组
        /// </summary>
        /// <param name="map1">需要操作的map</param>
        public YXMeshArrayMapFreeRect(YXEditMap map1, Vector2 scaleRate1)
        {
            this.scaleRate = scaleRate1;
            map = map1;
            // Load type 1 sets MaterialIndex to 1 and uses the layerTotal slot count. Any other
            // type gets one slot per free-rect image.
            if (map.mapLoadType == 1)
            {
                MaterialIndex = 1;
                initMeshArray(YXMeshArrayMap.layerTotal);
            }
            else
            {
                initMeshArray(map.freeRectImageLength);
            }
        }

        /// <summary>
        /// 获取一个Mesh的范围
        /// </summary>
        /// <param name="selectFrame"></param>
        /// <returns></returns>
        public override float[] getMeshBounds(int selectFrame)
        {
            if (map.mapLoadType == 1)
            {
                // Load type 1 gives every frame the same bounds, one map clip in size.
                var r = new float[] { 0, 0, map.mapClipWidth, map.mapClipHeight };
                return r;
            }
            else
            {
                var i = getImage(selectFrame, 0);
                // Other load types take the bounds from the frame's own image size.
                float[] bounds = new float[] { 0, 0, i.getWidth(true), i.getHeight(true) };
                return bounds;
            }
        }

        public override Material getMaterial(int selectFrame)
        {
            if (map.mapLoadType == 1)
            {
                // Load type 1 shares material 0 for all frames, which matches setMaterial forcing
                // frame 0.
                return material[0];
            }
            else
            {
                return material[selectFrame];
            }
        }

        public override Image getImage(int selectFrame, int select = 0)
        {
            if (map.mapLoadType == 1)
            {
                return map.unityCutImg;
            }
            else
            {
                return map.freeRectImage[selectFrame];
            }
        }

        public override void setMaterial(int selectFrame)
        {
            if (map.mapLoadType == 1)
            {
                // Redirects every frame to slot 0, so the base class sets up only one shared
                // material for load type 1.
                selectFrame = 0;
            }
            base.setMaterial(selectFrame);
        }

        /// <summary>
        /// 创建一个Mesh
        /// </summary>
        public override Mesh getSelectMesh(int selectFrame, int spTransform, int mirror, bool onlyChange, GameObject obj1 = null)
        {
            // Called with freeRectImageLength whatever the load type, before any cache is read.
            initMeshArray(map.freeRectImageLength);

            var img = getImage(selectFrame, 0);
            var m = getMesh(selectFrame, mirror, img);
            var tl1 = false;

            //处理mesh顶点坐标和uv
            if (meshVertice[selectFrame] == null)
            {
                //处理mesh顶点坐标和uv
                var trueImgWidth = getImageWidth(selectFrame);
                var trueImgHeight = getImageHeight(selectFrame);

                var bounds = getMeshBounds(selectFrame);

                var vertices = new System.Collections.Generic.List<Vector3>();
                var uvs = new System.Collections.Generic.List<Vector2>();
                var rect = bounds;
                var siters = new float[2];
                var pts = new float[2][];
                if (map.mapLoadType == 1)
                {
                    var srectRect = map.freeRect;
                    var freeRectAduvRect = map.freeRect2;
                    // A missing freeRect table, or a missing entry for this frame, leaves the
                    // vertex and UV lists empty.
                    if (srectRect != null && srectRect[selectFrame] != null)
                    {
                        int index = -1;
                        for (int n = 0; n < srectRect[selectFrame].Length; n++)
                        {
                            // Element 5 of an entry indexes unityImgCuts. Entries with index -1,
                            // an index out of range or a null cut are skipped, and the triangle
                            // pass skips them the same way.
                            index = srectRect[selectFrame][n][5];
                            if(index!=-1 && index<map.unityImgCuts.Length && map.unityImgCuts[index]!=null){
                                // A cut stores its source x, y, width and height in elements 1 to
                                // 4. Only the screen size is scaled: a width of 32 with
                                // scaleRate.x 2 gives a 64-wide quad.
                                var w = map.unityImgCuts[index][3] * scaleRate.x;
                                var h = map.unityImgCuts[index][4] * scaleRate.y;
                                // Elements 7 and 8 of the entry give the quad's screen position.
                                rect = new float[] { srectRect[selectFrame][n][7], srectRect[selectFrame][n][8], w, h };
                                pts[0] = new float[] { rect[0], rect[1] + rect[3], rect[0], rect[1], rect[0] + rect[2], rect[1], rect[0] + rect[2], rect[1] + rect[3] };
                                rect = new float[] { map.unityImgCuts[index][1], map.unityImgCuts[index][2], map.unityImgCuts[index][3], map.unityImgCuts[index][4] };
                                pts[1] = new float[] { rect[0], rect[1] + rect[3], rect[0], rect[1], rect[0] + rect[2], rect[1], rect[0] + rect[2], rect[1] + rect[3] };
                                // The last argument is element 0 of the matching freeRect2 entry,
                                // or 0 when there is no freeRect2 table.
                                setVerticeAndUVS(selectFrame, pts, 0, rect, siters, vertices, uvs, bounds, trueImgWidth, trueImgHeight, false, freeRectAduvRect == null ? 0 : freeRectAduvRect[selectFrame][n][0]);
                            }
                        }
                    }
                }
                else
                {
                    // siters is still (0, 0) at this point, so the whole image is placed as one
                    // quad at the origin, with UVs covering the bounds rectangle.
                    pts[0] = new float[] { siters[0], siters[1] + rect[3], siters[0], siters[1], siters[0] + rect[2], siters[1], siters[0] + rect[2], siters[1] + rect[3] };
                    pts[1] = new float[] { rect[0], rect[1] + rect[3], rect[0], rect[1], rect[0] + rect[2], rect[1], rect[0] + rect[2], rect[1] + rect[3] };
                    setVerticeAndUVS(selectFrame, pts, 0, rect, siters, vertices, uvs, bounds, trueImgWidth, trueImgHeight);
                }

                meshVertice[selectFrame] = null;
                meshVertice[selectFrame] = vertices.ToArray();
                meshUV[selectFrame] = null;
                meshUV[selectFrame] = uvs.ToArray();
                tl1 = true;
            }

            //处理mesh顶点绘制顺序
            if ((mirror != 1 && meshTriangles[selectFrame] == null) || (mirror == 1 && mirrorMeshTriangles[selectFrame] == null))
            {
                var tl = 0;
                // Two triangles per quad, 0-1-2 and 2-3-0, matching the corner order used for the
                // vertices.
                var tris = new int[6] { 0, 1, 2, 2, 3, 0 };
                var trisList = new System.Collections.Generic.List<int>();
                var r = getMeshBounds(selectFrame);

                if (map.mapLoadType == 1)
                {
                    var srectRect = map.freeRect;
                    if (srectRect != null && srectRect[selectFrame] != null)
                    {
                        int index = -1;
                        for (int n = 0; n < srectRect[selectFrame].Length; n++)
                        {
                            index = srectRect[selectFrame][n][5];
                            if (index != -1 && index < map.unityImgCuts.Length && map.unityImgCuts[index] != null)
                            {
                                for (int j = 0; j < tris.Length; j++)
                                {
                                    trisList.Add(tris[j] + tl);
                                }
                                // Four vertices are counted for each cut the vertex pass kept. For
                                // example, the second kept cut uses indices 4, 5, 6, 6, 7, 4.
                                tl = tl + 4;

                            }
                        }
                    }
                }
                else
                {
                    // Other load types always have exactly one quad, so the list is 0, 1, 2, 2, 3,
                    // 0.
                    for (int j = 0; j < tris.Length; j++)
                    {
                        trisList.Add(tris[j] + tl);
                    }
                    tl = tl + 4;

                }

                if (mirror != 1 && meshTriangles[selectFrame] == null)
                {
                    meshTriangles[selectFrame] = null;
                    meshTriangles[selectFrame] = trisList.ToArray();
                }
                else if (mirror == 1 && mirrorMeshTriangles[selectFrame] == null)
                {
                    mirrorMeshTriangles[selectFrame] = null;
                    mirrorMeshTriangles[selectFrame] = trisList.ToArray();
                    // The mirrored list is passed through MeshMirror after it is stored.
                    MeshMirror(mirrorMeshTriangles[selectFrame]);
                }
                tl1 = true;
            }

            // With onlyChange set, setMesh runs only when this call rebuilt vertices or triangles.
            if (!onlyChange || tl1)
            {
                setMesh(m, selectFrame, mirror, obj1);
            }
            return m;
        }
    }
}
