/*
 * Builds and caches one mesh of textured tiles that covers only the part of a tiled map inside its
 * view, with every tile cut from the map's single cut image and drawn with material 0. Each
 * drawFrame overload first drops frames that have no map layer entry, then passes on to the base
 * drawing code. getSelectMesh rebuilds a frame's vertex and UV arrays only when that frame's cache
 * is empty. It builds triangle indices separately for mirror 1 and for all other mirror values.
 * Both passes walk the same visible tile range and must skip the same empty cells, so the indices
 * line up with the vertices.
 */
using UnityEngine;

namespace quavoza
{
    /// <summary>
    /// YXMap网格数组（每次只画屏幕显示的内容，一次性发送120*80个四边形，共一个贴图；）多个贴图请使用YXMeshArrayMapFreeRect
    /// </summary>
    public class YXMeshArrayMap : YXMeshArray
    {
        /// <summary>
        /// Count passed to initMeshArray here, and by YXMeshArrayMapFreeRect when its map uses load
        /// type 1.
        /// </summary>
        public const int layerTotal = 4;
        /// <summary>
        /// Supplies the view rectangle, tile size, map size, per-frame layer entries (mapShow) and
        /// the cut image used by every method below.
        /// </summary>
        private YXEditMap map;

        /// <summary>
        /// YXMap网格数组
        /// </summary>
        /// <param name="map1">需要操作的map</param>
        public YXMeshArrayMap(YXEditMap map1)
        {
            this.map = map1;
            initMeshArray(YXMeshArrayMap.layerTotal);
        }

        public override void drawFrame(YXGraphics camera, int selectFrame, float x, float y, float z, int transform, Vector2 anchor, bool addZ, bool drawNow, bool onlyChange)
        {
            // Frames past the end of mapShow, or frames whose entry is null, draw nothing. A
            // negative selectFrame is not checked here.
            if (selectFrame >= this.map.mapShow.Length || this.map.mapShow[selectFrame] == null)
            {
                return;
            }
            base.drawFrame(camera, selectFrame, x, y, z, transform, anchor, addZ, drawNow, onlyChange);
        }

        public override void drawFrame(YXGraphics camera, int selectFrame, float x, float y, float z, int transform, bool addZ, bool drawNow, bool onlyChange, Vector3 addAngles, bool transformPos = true, GameObject obj1 = null, float addAngle = 0)
        {
            if (selectFrame >= this.map.mapShow.Length || this.map.mapShow[selectFrame] == null)
            {
                return;
            }
            base.drawFrame(camera, selectFrame, x, y, z, transform, addZ, drawNow, onlyChange, addAngles, transformPos, obj1,addAngle);
        }

        public override void drawFrame(YXGraphics camera, int selectFrame, float x, float y, float z, Quaternion rotion, int mirror, bool addZ, bool drawNow, bool onlyChange, GameObject obj1 = null)
        {
            if (selectFrame >= this.map.mapShow.Length || this.map.mapShow[selectFrame] == null)
            {
                return;
            }
            base.drawFrame(camera, selectFrame, x, y, z, rotion, mirror, addZ, drawNow, onlyChange, obj1);
        }

        /// <summary>
        /// 获取一个Mesh的范围,x,y是相对于每个Mesh的，如果转向的时候调用需要加上位置值。
        /// </summary>
        /// <param name="selectFrame"></param>
        /// <returns></returns>
        public override float[] getMeshBounds(int selectFrame)
        {
            int vx = map.viewX;
            int vy = map.viewY;
            // Start is the view origin snapped down to a tile edge by integer division. For
            // example, viewX 250 with clipWidth 100 gives 200. Size is the view size plus one
            // extra tile, so partly visible tiles at both edges are covered: viewWidth 800 gives
            // 900.
            float[] bounds = new float[] { vx / map.clipWidth * map.clipWidth, vy / map.clipHeight * map.clipHeight, map.viewWidth + map.clipWidth, map.viewHeight + map.clipHeight };
            // Caps the width and height with values taken from the map's total column and row
            // counts. This keeps views near the far edge from asking for tiles past the end of the
            // map.
            bounds[2] = Mathf.Min(bounds[2], map.clipWidth * map.mapTotalLine - (vx / map.clipWidth));
            bounds[3] = Mathf.Min(bounds[3], map.clipHeight * map.mapTotalRow - (vy / map.clipHeight));
            return bounds;
        }

        public override Material getMaterial(int selectFrame)
        {
            // Every frame shares material 0 because all tiles come from one image.
            return material[0];
        }

        public override Image getImage(int selectFrame, int select = 0)
        {
            return map.cutMapImage;
        }

        public override void setMaterial(int selectFrame)
        {
            // The material is created once, and the cut image's texture is bound only on that
            // first call.
            if (material[0] == null)
            {
                createMaterial(0);
                material[0].SetTexture("_MainTex", getImage(selectFrame, 0).getImage());
            }
        }

        /// <summary>
        /// 创建一个Mesh
        /// </summary>
        public override Mesh getSelectMesh(int selectFrame, int spTransform, int mirror, bool onlyChange, GameObject obj1 = null)
        {
            // A frame with no layer entry gets no mesh, and the caches are left untouched.
            if (map.mapShow[selectFrame] == null)
            {
                return null;
            }
            initMeshArray(YXMeshArrayMap.layerTotal);

            var img = getImage(selectFrame);
            var m = getMesh(selectFrame, mirror, img);
            var tl1 = false;

            // Same snapped origin as in getMeshBounds. vx1 and vy1 step in whole tiles from here,
            // so each tile's vertex position lands on a tile edge.
            var stX = map.viewX / map.clipWidth * map.clipWidth;
            var stY = map.viewY / map.clipHeight * map.clipHeight;

            // Vertices and UVs are rebuilt only when this frame's cache is empty. tl1 records that
            // a rebuild happened, so setMesh runs even in onlyChange mode.
            if (meshVertice[selectFrame] == null)
            {
                //了节约效率，先裁剪，确保不为null的情况下再处理，因为很多都是为null跳过就可以了

                var trueImgWidth = map.cutMapImageTrueWidth;
                var trueImgHeight = map.cutMapImageTrueHeight;

                var bounds = getMeshBounds(selectFrame);

                var vertices = new System.Collections.Generic.List<Vector3>();
                var uvs = new System.Collections.Generic.List<Vector2>();
                float[] rect = null;
                var siters = new float[2];
                var pts = new float[2][];
                // n walks tile columns (mapTotalLine) and i walks rows (mapTotalRow). Each loop
                // stops at the map edge or at the end of the bounds width or height, whichever
                // comes first.
                for (int n = map.viewX / map.clipWidth, vx1 = stX; n < map.mapTotalLine && vx1 < stX + bounds[2]; n++, vx1 += map.clipWidth)
                {
                    for (int i = map.viewY / map.clipHeight, vy1 = stY;
                        i < map.mapTotalRow && vy1 < stY + bounds[3];
                        i++, vy1 += map.clipHeight)
                    {
                        // A negative index marks an empty cell, which adds no quad. The triangle
                        // pass below must skip exactly the same cells.
                        var index = map.getCutMapImageIndex(selectFrame, i, n);
                        if (index < 0)
                        {
                            //这里和非切割方式的Mesh会产生偏移量，因为跳过而没加上四边形，请不要移除.并且现在改的越来越不适合BitmapLibrary了
                            continue;
                        }

                        // cutImageIndex packs a tile's source position in the cut image: the low
                        // 16 bits (sign-extended) give x and the high bits give y. For example,
                        // 3*65536+2 gives x 2 and y 3.
                        rect = new float[] { map.cutImageIndex[index] << 16 >> 16, map.cutImageIndex[index] >> 16, map.clipWidth, map.clipHeight };
                        // Screen corners of the tile, in this order: (x, y+h), (x, y), (x+w, y),
                        // (x+w, y+h). pts[1] lists the source rectangle's corners in the same
                        // order, so each corner pairs with its UV.
                        pts[0] = new float[] { vx1, vy1 + map.clipHeight, vx1, vy1, vx1 + map.clipWidth, vy1, vx1 + map.clipWidth, vy1 + map.clipHeight };
                        pts[1] = new float[] { rect[0], rect[1] + rect[3], rect[0], rect[1], rect[0] + rect[2], rect[1], rect[0] + rect[2], rect[1] + rect[3] };
                        setVerticeAndUVS(selectFrame, pts, spTransform, rect, siters, vertices, uvs, bounds, trueImgWidth, trueImgHeight);
                    }
                }
                meshVertice[selectFrame] = null;
                meshVertice[selectFrame] = vertices.ToArray();
                meshUV[selectFrame] = null;
                meshUV[selectFrame] = uvs.ToArray();
                tl1 = true;
            }
            
            // Triangle indices are cached separately for mirror 1 and for other mirror values, so
            // switching mirror reuses whichever list is already built.
            if ((mirror != 1 && meshTriangles[selectFrame] == null) || (mirror == 1 && mirrorMeshTriangles[selectFrame] == null))
            {
                var tl = 0;
                // Two triangles per quad, 0-1-2 and 2-3-0, over the four corners in the order set
                // above.
                var tris = new int[6] { 0, 1, 2, 2, 3, 0 };
                var trisList = new System.Collections.Generic.List<int>();
                var bounds = getMeshBounds(selectFrame);
                for (int n = map.viewX / map.clipWidth, vx1 = stX; n < map.mapTotalLine && vx1 < stX + bounds[2]; n++, vx1 += map.clipWidth)
                {
                    for (int i = map.viewY / map.clipHeight, vy1 = stY;
                        i < map.mapTotalRow && vy1 < stY + bounds[3];
                        i++, vy1 += map.clipHeight)
                    {
                        var index = map.getCutMapImageIndex(selectFrame, i, n);
                        if (index < 0)
                        {
                            continue;
                        }
                        for (int j = 0; j < tris.Length; j++)
                        {
                            trisList.Add(tris[j] + tl);
                        }
                        // Each kept tile is counted as four vertices. For example, the third kept
                        // tile uses indices 8, 9, 10, 10, 11, 8.
                        tl = tl + 4;
                    }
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
                    // The mirrored list is passed through MeshMirror after it is stored in
                    // mirrorMeshTriangles.
                    MeshMirror(mirrorMeshTriangles[selectFrame]);
                }
                tl1 = true;
            }
            
            // With onlyChange set, the mesh is pushed to setMesh only when vertices or triangles
            // were rebuilt in this call. Otherwise the mesh is returned as it stands.
            if (!onlyChange || tl1)
            {
                setMesh(m, selectFrame, mirror, obj1);
            }
            return m;
        }
    }
}
