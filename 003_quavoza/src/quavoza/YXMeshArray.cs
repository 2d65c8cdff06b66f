using System.Collections.Generic;
using UnityEngine;

namespace quavoza
{
    /// <summary>
    /// Base of the mesh arrays (image, sprite, map, free-rect map): one mesh per frame, built from
    /// cuts of one texture. Vertices are in frame pixels divided by the frame bounds' size, so the
    /// draw matrix scales a frame by the world size of its bounds; GUI y runs down, world y up.
    /// The anchor (a fraction of the bounds, y down) is the point placed at the draw position.
    /// Mirrors rotate 180 degrees about y and use the reversed triangle lists.
    /// </summary>
    public class YXMeshArray
    {
        public delegate void SetZposHandler(ref float z, int part);
        public delegate void SetTrianglesSortHandler(ref int[] tris, int sort);
        public delegate void TransformPointHandler(ref List<Vector3> screenPointer, ref List<Vector2> uvs, int extraParameter);

        public Material[] material;
        public int MaterialIndex;
        public int cutTotal = 1;
        /// <summary>The layer argument of Graphics.DrawMesh.</summary>
        public int showLayer;
        public Vector3[][] meshVertice;
        public Vector2[][] meshUV;
        public int[][] meshTriangles;
        public int[][] mirrorMeshTriangles;
        public Mesh[] mesh;
        public Mesh[] mirrorMesh;
        public Vector3[] meshSize;
        public Matrix4x4 meshM4 = Matrix4x4.identity;
        public GameObject[] objMesh;
        /// <summary>When set, a draw places the frame's GameObject instead of drawing the mesh.</summary>
        public bool drawObjects;
        /// <summary>When set, a draw only builds the meshes.</summary>
        public bool onlyCreate;
        public string firstShaderName;
        /// <summary>When set, draws are rotated about the parent's position by its rotation.</summary>
        public Matrix4x4Attribute parentMatrix4x4Attribute;
        /// <summary>Position, rotation and scale of the last draw.</summary>
        public Matrix4x4Attribute curMatrix4x4Attribute = new Matrix4x4Attribute();
        public SetZposHandler setZpos;
        public SetTrianglesSortHandler setTrianglesSort;
        /// <summary>Called for each quad (in frame pixels) whose extra parameter is not 0.</summary>
        public TransformPointHandler transformPoint;

        private Vector2[] anchors;
        private int[] shaderMirror;
        private Vector2 zoomRate = Vector2.one;

        /// <summary>
        /// Makes room for n frames. Arrays only grow, so cached frames survive a later, smaller call.
        /// </summary>
        public void initMeshArray(int n)
        {
            if (mesh != null && mesh.Length >= n)
            {
                return;
            }
            System.Array.Resize(ref material, n);
            System.Array.Resize(ref meshVertice, n);
            System.Array.Resize(ref meshUV, n);
            System.Array.Resize(ref meshTriangles, n);
            System.Array.Resize(ref mirrorMeshTriangles, n);
            System.Array.Resize(ref mesh, n);
            System.Array.Resize(ref mirrorMesh, n);
            System.Array.Resize(ref meshSize, n);
            System.Array.Resize(ref objMesh, n);
            System.Array.Resize(ref anchors, n);
            System.Array.Resize(ref shaderMirror, n);
        }

        public virtual void dispose()
        {
            destroyAll(mesh);
            destroyAll(mirrorMesh);
            destroyAll(material);
            destroyAll(objMesh);
            material = null;
            meshVertice = null;
            meshUV = null;
            meshTriangles = null;
            mirrorMeshTriangles = null;
            mesh = null;
            mirrorMesh = null;
            meshSize = null;
            objMesh = null;
            anchors = null;
            shaderMirror = null;
        }

        private static void destroyAll(UnityEngine.Object[] objs)
        {
            if (objs == null)
            {
                return;
            }
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i] != null)
                {
                    UnityEngine.Object.Destroy(objs[i]);
                }
            }
        }

        /// <summary>{x, y, width, height} of a frame in pixels.</summary>
        public virtual float[] getMeshBounds(int selectFrame)
        {
            Image img = getImage(selectFrame, 0);
            return new float[] { 0, 0, img.getWidth(true), img.getHeight(true) };
        }

        public virtual Material getMaterial(int selectFrame)
        {
            return material[selectFrame];
        }

        public virtual Image getImage(int selectFrame, int select = 0)
        {
            return null;
        }

        public virtual int getImageWidth(int selectFrame)
        {
            Image img = getImage(selectFrame, 0);
            return img == null ? 0 : img.getWidth(true);
        }

        public virtual int getImageHeight(int selectFrame)
        {
            Image img = getImage(selectFrame, 0);
            return img == null ? 0 : img.getHeight(true);
        }

        /// <summary>
        /// Makes the frame's material once and binds the frame's image as its main texture.
        /// </summary>
        public virtual void setMaterial(int selectFrame)
        {
            if (material[selectFrame] == null)
            {
                createMaterial(selectFrame);
                Image img = getImage(selectFrame, 0);
                if (img != null)
                {
                    material[selectFrame].SetTexture("_MainTex", img.getImage());
                }
            }
        }

        /// <summary>
        /// A copy of the project material yxMeshMaterial/meshMaterial{MaterialIndex}, or an unlit
        /// transparent one when that material is not there. The first shader name is kept.
        /// </summary>
        public void createMaterial(int selectFrame)
        {
            Material template = yxpublic.Resources_Load("yxMeshMaterial/meshMaterial" + MaterialIndex + ".mat", false, typeof(Material)) as Material;
            material[selectFrame] = template != null ? new Material(template) : new Material(Shader.Find("Unlit/Transparent"));
            if (firstShaderName == null)
            {
                firstShaderName = material[selectFrame].shader.name;
            }
        }

        /// <summary>The shader of the frame's material, which is made if missing.</summary>
        public string getShaderName(int selectFrame)
        {
            setMaterial(selectFrame);
            return getMaterial(selectFrame).shader.name;
        }

        /// <summary>
        /// isMirror 1 draws the frame with a negative x scale, for cull-front shaders.
        /// </summary>
        public void setShader(int selectFrame, string shaderName, int isMirror)
        {
            setMaterial(selectFrame);
            Shader shader = Shader.Find(shaderName);
            if (shader != null)
            {
                getMaterial(selectFrame).shader = shader;
            }
            shaderMirror[selectFrame] = isMirror;
        }

        public void setAlpha(int selectFrame, float alpha)
        {
            setMaterial(selectFrame);
            Material mat = getMaterial(selectFrame);
            Color c = mat.color;
            c.a = alpha;
            mat.color = c;
        }

        /// <summary>
        /// Sets the colour (keeping the alpha of setAlpha) and the shader's added colour.
        /// </summary>
        public void setColor(int selectFrame, Color color, Color addColor)
        {
            setMaterial(selectFrame);
            Material mat = getMaterial(selectFrame);
            Color c = mat.color;
            c.r = color.r;
            c.g = color.g;
            c.b = color.b;
            mat.color = c;
            mat.SetColor("_AddColor", addColor);
        }

        public Vector2 getAnchor(int selectFrame)
        {
            return anchors[selectFrame];
        }

        /// <summary>
        /// True when the anchor changed; the frame's vertices are then rebuilt on the next draw.
        /// </summary>
        public bool setAnchor(int selectFrame, Vector2 anchor)
        {
            if (anchors[selectFrame] == anchor)
            {
                return false;
            }
            anchors[selectFrame] = anchor;
            meshVertice[selectFrame] = null;
            return true;
        }

        public Vector2 getZoomRate()
        {
            return zoomRate;
        }

        public void setZoomRate(Vector2 zoomRate1)
        {
            zoomRate = zoomRate1;
        }

        public virtual Mesh getSelectMesh(int selectFrame, int spTransform, int mirror, bool onlyChange, GameObject obj1 = null)
        {
            return null;
        }

        /// <summary>The cached mesh of a frame (mirrored or not), made on first use.</summary>
        public Mesh getMesh(int selectFrame, int mirror, Image img)
        {
            Mesh[] meshs = mirror == 1 ? mirrorMesh : mesh;
            if (meshs[selectFrame] == null)
            {
                meshs[selectFrame] = new Mesh();
                meshs[selectFrame].name = "YXMesh" + selectFrame + (mirror == 1 ? "_mirror" : "");
            }
            return meshs[selectFrame];
        }

        /// <summary>
        /// Adds one quad. pts[0] holds the four corners in frame pixels and pts[1] the same corners
        /// in the texture (pixels from its top-left), both in the order bottom-left, top-left,
        /// top-right, bottom-right. transform (0-7, as YXGraphics.TRANS_*) turns the texture inside
        /// the quad. Vertices are divided by the bounds' size and moved by the anchor; UVs are the
        /// texture pixels over texWidth/texHeight, v flipped. z is the quad's depth and halfTexel
        /// insets the UVs by half a texel. triangleSort is the quad's extra parameter for
        /// transformPoint (setTrianglesSort uses it in the triangle pass).
        /// </summary>
        public void setVerticeAndUVS(int selectFrame, float[][] pts, int transform, float[] rect, float[] xy, List<Vector3> vertices, List<Vector2> uvs,
            float[] bounds, float texWidth, float texHeight, bool halfTexel = false, float z = 0, int triangleSort = 0)
        {
            List<Vector3> quad = new List<Vector3>(4);
            List<Vector2> quadUV = new List<Vector2>(4);
            float sx0 = pts[1][2], sy0 = pts[1][3], sx1 = pts[1][4], sy1 = pts[1][1];
            if (halfTexel)
            {
                sx0 += 0.5f;
                sy0 += 0.5f;
                sx1 -= 0.5f;
                sy1 -= 0.5f;
            }
            // Corner k of the quad as a unit point (x right, y down).
            float[] cx = { 0, 0, 1, 1 };
            float[] cy = { 1, 0, 0, 1 };
            for (int k = 0; k < 4; k++)
            {
                quad.Add(new Vector3(pts[0][k * 2], pts[0][k * 2 + 1], z));
                // The texture point that the transform brings to this corner.
                float a = cx[k], b = cy[k], u, v;
                switch (transform)
                {
                    case 2: u = 1 - a; v = b; break;
                    case 1: u = a; v = 1 - b; break;
                    case 3: u = 1 - a; v = 1 - b; break;
                    case 5: u = b; v = 1 - a; break;
                    case 6: u = 1 - b; v = a; break;
                    case 7: u = 1 - b; v = 1 - a; break;
                    case 4: u = b; v = a; break;
                    default: u = a; v = b; break;
                }
                float px = sx0 + u * (sx1 - sx0);
                float py = sy0 + v * (sy1 - sy0);
                quadUV.Add(new Vector2(px / texWidth, 1 - py / texHeight));
            }
            if (transformPoint != null && triangleSort != 0)
            {
                transformPoint(ref quad, ref quadUV, triangleSort);
            }
            Vector2 anchor = anchors[selectFrame];
            for (int k = 0; k < quad.Count; k++)
            {
                Vector3 p = quad[k];
                vertices.Add(new Vector3(p.x / bounds[2] - anchor.x, -(p.y / bounds[3] - anchor.y), p.z));
                uvs.Add(quadUV[k]);
            }
        }

        /// <summary>Reverses the winding of every triangle, in place.</summary>
        public void MeshMirror(int[] tris)
        {
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                int t = tris[i + 1];
                tris[i + 1] = tris[i + 2];
                tris[i + 2] = t;
            }
        }

        /// <summary>
        /// Loads the frame's vertices, UVs and triangles into m and hands m to obj (or to the
        /// frame's own GameObject).
        /// </summary>
        public void setMesh(Mesh m, int selectFrame, int mirror, GameObject obj)
        {
            m.Clear();
            m.vertices = meshVertice[selectFrame];
            m.uv = meshUV[selectFrame];
            m.triangles = mirror == 1 ? mirrorMeshTriangles[selectFrame] : meshTriangles[selectFrame];
            m.RecalculateBounds();
            if (obj == null)
            {
                obj = objMesh[selectFrame];
            }
            if (obj != null)
            {
                MeshFilter mf = obj.GetComponent<MeshFilter>();
                if (mf != null)
                {
                    mf.sharedMesh = m;
                }
            }
        }

        /// <summary>Drops the cached vertices, UVs and triangles of every frame.</summary>
        public void setMeshArrayToNULL()
        {
            if (meshVertice == null)
            {
                return;
            }
            for (int i = 0; i < meshVertice.Length; i++)
            {
                setMeshArrayToNULL(i);
            }
        }

        public void setMeshArrayToNULL(int selectFrame)
        {
            meshVertice[selectFrame] = null;
            meshUV[selectFrame] = null;
            meshTriangles[selectFrame] = null;
            mirrorMeshTriangles[selectFrame] = null;
        }

        /// <summary>
        /// Builds the frame's material and mesh and its world size (bounds times the zoom rate)
        /// for the camera of g.
        /// </summary>
        public void createMeshs(YXGraphics g, int selectFrame, int mirror, bool onlyChange)
        {
            createMeshs(g, selectFrame, mirror, onlyChange, null);
        }

        private void createMeshs(YXGraphics g, int selectFrame, int mirror, bool onlyChange, GameObject obj1)
        {
            setMaterial(selectFrame);
            getSelectMesh(selectFrame, 0, mirror, onlyChange, obj1);
            float[] bounds = getMeshBounds(selectFrame);
            meshSize[selectFrame] = TransformSizeFromScreenToWorld(g.camera2d, new Vector2(bounds[2] * zoomRate.x, bounds[3] * zoomRate.y), true);
        }

        /// <summary>
        /// Rotation for a transform (0-7, as YXGraphics.TRANS_*): mirrors are 180 degrees about y
        /// (see getMirror), then the quarter turns about z plus addAngle, then addAngles.
        /// </summary>
        public Quaternion getQuaternion(int transform, Vector3 addAngles, float addAngle)
        {
            float deg = 0;
            switch (transform)
            {
                case 5: case 7: deg = -90; break;
                case 6: case 4: deg = 90; break;
                case 3: case 1: deg = 180; break;
            }
            Quaternion q = Quaternion.Euler(addAngles) * Quaternion.Euler(0, 0, deg + addAngle);
            if (getMirror(transform) == 1)
            {
                q = q * Quaternion.Euler(0, 180, 0);
            }
            return q;
        }

        /// <summary>1 for the mirrored transforms (1, 2, 4, 7), else 0.</summary>
        public int getMirror(int transform)
        {
            return (transform == 1 || transform == 2 || transform == 4 || transform == 7) ? 1 : 0;
        }

        public void createGameobject(int selectFrame)
        {
            createGameobject(selectFrame, getAnchor(selectFrame), null);
        }

        /// <summary>
        /// Makes a GameObject with a MeshFilter holding the frame's mesh and a MeshRenderer with its
        /// material, kept in objMesh.
        /// </summary>
        public void createGameobject(int selectFrame, Vector2 anchor, string name, bool isStatic = false)
        {
            setAnchor(selectFrame, anchor);
            setMaterial(selectFrame);
            GameObject go = new GameObject(name == null ? "YXMesh" + selectFrame : name);
            go.isStatic = isStatic;
            go.layer = showLayer;
            go.AddComponent<MeshFilter>();
            MeshRenderer r = go.AddComponent<MeshRenderer>();
            r.sharedMaterial = getMaterial(selectFrame);
            objMesh[selectFrame] = go;
            getSelectMesh(selectFrame, 0, 0, false, go);
        }

        public GameObject getGameObject(int selectFrame)
        {
            return objMesh == null ? null : objMesh[selectFrame];
        }

        public void setActive(bool isactive)
        {
            if (objMesh == null)
            {
                return;
            }
            for (int i = 0; i < objMesh.Length; i++)
            {
                if (objMesh[i] != null)
                {
                    objMesh[i].SetActive(isactive);
                }
            }
        }

        /// <summary>Places the frame's GameObject (made if missing) at GUI point x, y and depth z.</summary>
        public void setPos2d(int selectFrame, Camera camera, int x, int y, int z)
        {
            if (objMesh[selectFrame] == null)
            {
                createGameobject(selectFrame);
            }
            Vector3 pos = getWorldPos(camera, x, y);
            pos.z = z;
            objMesh[selectFrame].transform.position = pos;
        }

        /// <summary>Scales the frame's GameObject (made if missing) to cover the whole screen.</summary>
        public void setSizeToScreenSize(int selectFrame, Camera camera, int z)
        {
            if (objMesh[selectFrame] == null)
            {
                createGameobject(selectFrame);
            }
            objMesh[selectFrame].transform.localScale = screenSizeToWorldSize(camera, 0, 0, yxpublic.pwidth(true), yxpublic.pheight(true), z);
        }

        /// <summary>Draws with a one-off anchor; the previous anchor is restored afterwards.</summary>
        public virtual void drawFrame(YXGraphics g, int selectFrame, float x, float y, float z, int transform, Vector2 anchor, bool addZ, bool drawNow, bool onlyChange)
        {
            Vector2 anchor1 = getAnchor(selectFrame);
            if (setAnchor(selectFrame, anchor))
            {
                onlyChange = false;
            }
            drawFrame(g, selectFrame, x, y, z, transform, addZ, drawNow, onlyChange, Vector3.zero);
            setAnchor(selectFrame, anchor1);
        }

        /// <summary>
        /// Draws with a transform (0-7). drawNow2 (transformPos) moves x, y by the zoomed bounds so
        /// the turned frame covers the same rect as the plain one; gameObject receives the mesh when
        /// drawObjects is set.
        /// </summary>
        public virtual void drawFrame(YXGraphics g, int selectFrame, float x, float y, float z, int transform, bool addZ, bool drawNow, bool onlyChange, Vector3 addAngles,
            bool drawNow2 = true, GameObject gameObject = null, float addAngle = 0)
        {
            if (drawNow2)
            {
                float[] bounds = getMeshBounds(selectFrame);
                float w = bounds[2] * zoomRate.x, h = bounds[3] * zoomRate.y;
                switch (transform)
                {
                    case 5: x += h; break;
                    case 3: x += w; y += h; break;
                    case 6: y += w; break;
                    case 2: x += w; break;
                    case 7: x += h; y += w; break;
                    case 1: y += h; break;
                }
            }
            drawFrame(g, selectFrame, x, y, z, getQuaternion(transform, addAngles, addAngle), getMirror(transform), addZ, drawNow, onlyChange, gameObject);
        }

        /// <summary>
        /// Draws the frame at GUI point x, y (moved by the 2D camera offset and the scroll) with
        /// Graphics.DrawMesh, or DrawMeshNow when drawNow; with drawObjects it places the GameObject
        /// instead. addZ adds the next depth step of yxpublic.getZ to z.
        /// </summary>
        public virtual void drawFrame(YXGraphics g, int selectFrame, float x, float y, float z, Quaternion rotion, int mirror, bool addZ, bool drawNow, bool onlyChange, GameObject obj1 = null)
        {
            if (!YXCanvas.isRun(drawNow ? 1 : 0))
            {
                return;
            }
            if (YXGraphics.moveCamera)
            {
                x += YXCanvas.camera2dGUIX;
                y += YXCanvas.camera2dGUIY;
            }
            x -= g.scrollPos.x;
            y -= g.scrollPos.y;
            if (yxpublic.autoExtrudeMesh)
            {
                x = x * yxpublic.pwidth(true) / yxpublic.pwidth(false);
                y = y * yxpublic.pheight(true) / yxpublic.pheight(false);
            }
            Vector3 worldPos = getWorldPos(g.camera2d, x, y);
            worldPos.z = addZ ? z + yxpublic.getZ() : z;
            createMeshs(g, selectFrame, mirror, onlyChange, drawObjects ? obj1 : null);
            Mesh m = mirror == 1 ? mirrorMesh[selectFrame] : mesh[selectFrame];
            if (m == null || onlyCreate)
            {
                return;
            }
            if (parentMatrix4x4Attribute != null)
            {
                worldPos = parentMatrix4x4Attribute.posM + parentMatrix4x4Attribute.rotationM * (worldPos - parentMatrix4x4Attribute.posM);
                rotion = parentMatrix4x4Attribute.rotationM * rotion;
            }
            Vector3 scale = meshSize[selectFrame];
            if (shaderMirror[selectFrame] == 1)
            {
                scale.x = -scale.x;
            }
            curMatrix4x4Attribute.posM = worldPos;
            curMatrix4x4Attribute.rotationM = rotion;
            curMatrix4x4Attribute.localScaleM = scale;
            meshM4.SetTRS(worldPos, rotion, scale);
            if (drawObjects)
            {
                GameObject go = obj1;
                if (go == null)
                {
                    if (objMesh[selectFrame] == null)
                    {
                        createGameobject(selectFrame);
                    }
                    go = objMesh[selectFrame];
                }
                go.transform.position = worldPos;
                go.transform.rotation = rotion;
                go.transform.localScale = scale;
            }
            else if (drawNow)
            {
                getMaterial(selectFrame).SetPass(0);
                Graphics.DrawMeshNow(m, meshM4);
            }
            else
            {
                Graphics.DrawMesh(m, meshM4, getMaterial(selectFrame), showLayer, g.camera2d);
            }
        }

        // ---- GUI and world conversions. GUI points are pixels from the top-left; usePHeight
        // measures y against the whole screen (yxpublic.pheight(true)) rather than the camera's
        // own pixel height.

        private static float guiHeight(Camera camera, bool usePHeight)
        {
            return usePHeight ? yxpublic.pheight(true) : camera.pixelHeight;
        }

        public static Vector3 GUIToWorldPoint(Camera camera, Vector3 gui, bool usePHeight = false)
        {
            return camera.ScreenToWorldPoint(new Vector3(gui.x, guiHeight(camera, usePHeight) - gui.y, gui.z));
        }

        public static Vector3 WorldToGUIPoint(Camera camera, Vector3 world, bool usePHeight = false)
        {
            Vector3 s = camera.WorldToScreenPoint(world);
            s.y = guiHeight(camera, usePHeight) - s.y;
            return s;
        }

        /// <summary>World point of GUI point x, y after the anchor (YXGraphics LEFT/HCENTER/...) over w, h.</summary>
        public static Vector3 getWorldPos(Camera camera, float x, float y, float w = 0, float h = 0, int anchor = 0, bool usePHeight = true)
        {
            return GUIToWorldPoint(camera, new Vector3(MathC.getAnchorX(x, w, anchor), MathC.getAnchorY(y, h, anchor), 0), usePHeight);
        }

        /// <summary>The GUI point (anchored over w, h) whose world point is world; undoes getWorldPos.</summary>
        public static Vector3 getScreenPos(Camera camera, Vector3 world, float w, float h, int anchor)
        {
            Vector3 gui = WorldToGUIPoint(camera, world, true);
            gui.x = MathC.getAnchorX2(gui.x, w, anchor);
            gui.y = MathC.getAnchorY2(gui.y, h, anchor);
            return gui;
        }

        /// <summary>World size of the GUI rect x, y, w, h at screen depth z (z scale 1).</summary>
        public static Vector3 screenSizeToWorldSize(Camera camera, float x, float y, float w, float h, float z = 0)
        {
            return screenSizeToWorldSize(camera, x, y, w, h, z, true);
        }

        private static Vector3 screenSizeToWorldSize(Camera camera, float x, float y, float w, float h, float z, bool usePHeight)
        {
            Vector3 p0 = GUIToWorldPoint(camera, new Vector3(x, y, z), usePHeight);
            Vector3 p1 = GUIToWorldPoint(camera, new Vector3(x + w, y + h, z), usePHeight);
            return new Vector3(Mathf.Abs(p1.x - p0.x), Mathf.Abs(p1.y - p0.y), 1);
        }

        /// <summary>
        /// World size of one screen pixel times pixelsPerUnit: the scale that shows a Unity sprite
        /// of that many pixels per unit at one texel per pixel.
        /// </summary>
        public static float TransformSizeFromScreenToWorld(Camera camera, bool usePHeight = false, int pixelsPerUnit = 100)
        {
            return TransformSizeFromScreenToWorld(camera, Vector2.one, usePHeight).y * pixelsPerUnit;
        }

        /// <summary>World size of size screen pixels; a null camera means the 2D canvas camera.</summary>
        public static Vector3 TransformSizeFromScreenToWorld(Camera camera, Vector2 size, bool usePHeight = false)
        {
            if (camera == null)
            {
                camera = YXCanvas.canvas.camera2d;
            }
            return screenSizeToWorldSize(camera, 0, 0, size.x, size.y, 0, usePHeight);
        }

        /// <summary>World size of the camera's whole view times size.</summary>
        public static Vector3 TransformSizeFromScreenToWorldWidthCameraSize(Camera camera, Vector2 size)
        {
            return screenSizeToWorldSize(camera, 0, 0, camera.pixelWidth * size.x, camera.pixelHeight * size.y, 0, false);
        }

        /// <summary>World point of a Unity screen point (pixels from the bottom-left).</summary>
        public static Vector3 ScreenPosToWorld(Camera camera, Vector2 screen)
        {
            return camera.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0));
        }

        /// <summary>
        /// Centres the transform on the camera's view and scales it (x, y) to the view's world
        /// size, for a unit quad; its z position and z scale stay.
        /// </summary>
        public static void MakeAsScreen(Camera camera, Transform trans)
        {
            Vector3 pos = GUIToWorldPoint(camera, new Vector3(camera.pixelWidth / 2f, camera.pixelHeight / 2f, 0));
            pos.z = trans.position.z;
            trans.position = pos;
            Vector3 size = TransformSizeFromScreenToWorldWidthCameraSize(camera, Vector2.one);
            size.z = trans.localScale.z;
            trans.localScale = size;
        }
    }
}
