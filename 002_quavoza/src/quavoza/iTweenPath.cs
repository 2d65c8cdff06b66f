/*
 * Stores a named path as a list of node offsets relative to its transform, registers it in a
 * static lookup under its lowercase name when enabled, and hands the nodes back through GetPath.
 * Editor helpers grow or shrink the node list toward nodeCount, keeping removed positions in
 * oldNodes for reuse, and draw the path as a gizmo. Context-menu commands sample the path into
 * EdgeCollider2D points in one of three forms. These are one edge, two edges offset to either side
 * by distance, or two children named yxcircle0 and yxcircle1 that each carry one edge with its own
 * layer and tag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using quavoza;
namespace quavoza
{
    //[ExecuteInEditMode] is required to read path data in edit mode

    [ExecuteInEditMode]
    [System.Serializable]
    public class iTweenPath : MonoBehaviour
    {
        public string
            pathName = string.Empty; //The name of the path

        public Color pathColor = Color.cyan;
        /// <summary>
        /// Holds node positions saved by removeNode; addNode takes from it before inventing new
        /// positions.
        /// </summary>
        public List<Vector3> oldNodes = new List<Vector3>();

        /// <summary>
        /// Node positions as offsets from this transform; GetPath and the gizmo add the transform
        /// position, or centerPos when drawing with setCenter.
        /// </summary>
        public List<Vector3> nodes = new List<Vector3>
                                         {
                                             new Vector3(-0.5f, 0.0f, 0.0f),
                                             new Vector3(0.5f, 0.0f, 0.0f)
                                         };  
        /// <summary>
        /// Marker objects kept in step with nodes by createNodesObject; Awake strips their collider
        /// and mesh components.
        /// </summary>
        public   List<GameObject> nodesObject;
        /// <summary>
        /// Target node count that addNode and removeNode move the nodes list toward.
        /// </summary>
        public int nodeCount = 0;
        public bool initialized = false;
        public string initialName = string.Empty;
        /// <summary>
        /// When set, the gizmo draws the path around centerPos instead of around this transform's
        /// position.
        /// </summary>
        public bool setCenter = false;
        public Vector3 centerPos = new Vector3();
        public bool drawPath = true;
        public bool dynamicSnapshotCollider = false;
        public bool drawColliderPath = false;
        public ColliderOPTIONS colliderOptions = ColliderOPTIONS.other;
        public enum ColliderOPTIONS
        {
            one,
            two,
            other
        }
        //path采样精度
        public int xs = 4;
        /// <summary>
        /// Distance from each segment's midpoint to each of the two offset edge points built by
        /// getNormalPos.
        /// </summary>
        public float distance = 0.1f;

        //  Store paths by name in a hashtable...
        public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

     

        private void Awake()
        {
            // DestroyImmediate is used because the class also runs in edit mode, where Destroy is
            // not allowed.
            if (nodesObject != null)
            {
                for (int i = 0; i < nodesObject.Count; i++)
                {

                    Collider c = nodesObject[i].GetComponent<Collider>();

                    if (c != null)
                    {
                        DestroyImmediate(c);
                    }

                    MeshRenderer m = nodesObject[i].GetComponent<MeshRenderer>();

                    if (m != null)
                    {
                        DestroyImmediate(m);
                    }

                    MeshFilter f = nodesObject[i].GetComponent<MeshFilter>();

                    if (f != null)
                    {
                        DestroyImmediate(f);
                    }
                }
            }
        }

        //创建 线段中间点位置对象
        private void createNodesObject()
        {
            if (nodesObject == null)
            {
                nodesObject = new List<GameObject>();

            }
            //移除不存在对象
            bool removeOk;
            removeOk = true;
            // Removes destroyed markers one at a time and rescans after each removal, because
            // RemoveAt shifts the later indices.
            while (removeOk)
            {
                removeOk = false;
                for (int i = 0; i < nodesObject.Count; i++)
                {
                    if (nodesObject[i] == null)
                    {
                        nodesObject.RemoveAt(i);
                        removeOk = true;
                        break;
                    }
                }
            }


            // Existing markers are moved onto their nodes' world positions only when there are no
            // more markers than nodes.
            if (nodesObject.Count <= nodes.Count)
            {
                for (int i = 0; i < nodesObject.Count; i++)
                {

                    nodesObject[i].transform.position = nodes[i] + transform.position;
                }

            }

            // Missing markers are created for the remaining nodes, named by their index, parented
            // here and scaled to 0.3; surplus markers are then destroyed from the end.
            while (nodesObject.Count < nodes.Count)
            {
                GameObject go = MathS.CreatBaseObject(2, nodes[nodesObject.Count]);
                go.name = nodesObject.Count + "";
                nodesObject.Add(go);
                go.transform.parent = transform;
                go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            }

            while (nodesObject.Count > nodes.Count)
            {
                DestroyImmediate(nodesObject[nodesObject.Count - 1]);
                nodesObject.RemoveAt(nodesObject.Count - 1);
            }
        }

        //保存路线
        void OnEnable()
        {
            // Keys are the lowercase name. A different instance already under that key is
            // replaced, so the most recently enabled path wins. A free key gets this instance, and
            // if this instance is already stored under an existing key nothing changes.
            if (!paths.ContainsValue(this) && paths.ContainsKey(pathName.ToLower()))
            {

                paths[pathName.ToLower()] = this;


            }
            else if (!paths.ContainsKey(pathName.ToLower()))
            {

                paths.Add(pathName.ToLower(), this);


            }

        }

        public void addNode()
        {
            if (nodeCount > nodes.Count)
            {
                for (int i = 0; i < nodeCount - nodes.Count; i++)
                {
                    // An added node is taken from oldNodes at the same index when removeNode saved
                    // one there; otherwise it repeats the last node with z set to 0.
                    if (oldNodes.Count > nodes.Count)
                    {
                        nodes.Add(oldNodes[nodes.Count]);
                    }
                    else
                    {
                        // The new node copies the last local node, so it stays relative to the
                        // transform.
                        Vector3 backPos = nodes[nodes.Count - 1];
                        backPos.z = 0;
                        nodes.Add(backPos);
                    }
                }
            }
        }
        public void removeNode()
        {
            if (nodeCount < nodes.Count)
            {
                // Before trimming, every current node is copied into oldNodes, which grows as
                // needed, so a later addNode restores the same positions. With 5 nodes and
                // nodeCount 3, nodes 3 and 4 are removed but stay in oldNodes[3] and oldNodes[4].
                int tmpCount = nodes.Count - nodeCount;
                while (oldNodes.Count < nodes.Count)
                {
                    oldNodes.Add(new Vector3());
                }
                for (int i = 0; i < nodes.Count; i++)
                {
                    oldNodes[i] = nodes[i];
                }

                nodes.RemoveRange(nodes.Count - tmpCount, tmpCount);
            }
        }

        public void drawEdgeCollider2D()
        {
            // Draws at most the first two EdgeCollider2D components, offsetting their points by
            // this transform's x and y. Debug.DrawLine lines last one frame, so this is repeated
            // from OnDrawGizmos.
            EdgeCollider2D[] e = gameObject.GetComponents<EdgeCollider2D>();
            Vector2 pos = (Vector2)transform.position;
            if (e.Length > 0)
            {
                for (int i = 0; i < e[0].points.Length-1; i++)
                {
                    Debug.DrawLine((Vector3)(e[0].points[i] + pos), (Vector3)(e[0].points[i+1] + pos));
                }
            }
            if (e.Length > 1)
            {
                for (int i = 0; i < e[1].points.Length-1; i++)
                {
                    Debug.DrawLine((Vector3)(e[1].points[i] + pos), (Vector3)(e[1].points[i + 1] + pos));
                }
            }
        }
        /////////////////////////////////////////////////////////////
        //Called only in Editor
        /////////////////////////////////////////////////////////////
        /// <summary>
        /// Runtime drawing of path using Lines
        /// </summary>
        void OnDrawGizmos()
        {
            // The path and collider lines are drawn only while yxpublic.isPlaying is false.
            if (yxpublic.isPlaying)
            {
                return;
            }
            if (this.enabled)
            {
                if (drawPath && nodes.Count > 0)
                {
                    iTween.DrawPath(nodes.ToArray(), pathColor, setCenter ? centerPos : transform.position);
                }

                if (drawColliderPath)
                {
                    drawEdgeCollider2D();
                }
            }
        }

        /// <summary>
        /// Get a path by name(requested name) in a specific encoding format & return the path in the requested format...
        /// </summary>
        /// <param name="requestedName">Path name to look for</param>
        /// <param name="localPos">Modifier for where path is requested from, true if in local space or false if in global space</param>
        /// <returns>The path as an array of Vector3s</returns>
        public static Vector3[] GetPath(string requestedName,bool localPos=true)
        {
            // Lookup ignores case because keys are stored lowercase. With localPos true each node
            // is shifted by the registered path's transform position, giving world points; false
            // returns the raw offsets. A missing name logs a message and returns null, so callers
            // must check for null.
            requestedName = requestedName.ToLower();

            if (paths.ContainsKey(requestedName))
            {
                Vector3[] result = paths[requestedName].nodes.ToArray();
                if (localPos)
                {
                    for (int i = 0; i < result.Length; i++)
                    {
                        Vector3 p = result[i];
                        p += paths[requestedName].transform.position;
                        result[i] = p;
                    }
                }



                return result;

            }

            Debuger.Log("No path with that name exists! Are you sure you wrote it correctly?", Debuger.USER.all);
            return null;
        }




        [ContextMenu("生成一条碰撞边")]
        public void YXInvoke_oneEdgeCollider2D()
        {
            // Reuses the first EdgeCollider2D or adds one, then fills it with points from
            // iTween.getPathCollider sampled with xs.
            EdgeCollider2D e = gameObject.GetComponent<EdgeCollider2D>();
            if (e == null)
            {
                e = gameObject.AddComponent<EdgeCollider2D>();
            }

            List<Vector2> list = iTween.getPathCollider(nodes.ToArray(), xs);
            for (int i = 0; i < list.Count; i++)
            {
                Vector3 v = list[i];
                v.z = 0;
                list[i] = v;
            }
            e.points = list.ToArray();

            // Every EdgeCollider2D after the first is destroyed, so exactly one edge remains.
            EdgeCollider2D[] edges = gameObject.GetComponents<EdgeCollider2D>();
            for (int i = 1; i < edges.Length; i++)
            {
                DestroyImmediate(edges[i]);
            }
        }
        public void YXInvoke_twoEdgeCollider2D()
        {
            YXInvoke_twoEdgeCollider2D(true);
        }
        [ContextMenu("生成两条碰撞边")]
        public void YXInvoke_twoEdgeCollider2D (bool clearyxcircle) {
            // Clearing removes the yxcircle0 and yxcircle1 children left by the child-object
            // command.
            if (clearyxcircle)
            {   //移除自动生成对象
                for (int i = 0; i < 2; i++)
                {
                    Transform t = gameObject.transform.FindChild("yxcircle" + i);
                    if (t != null)
                    {
                        DestroyImmediate(t.gameObject);
                    }
                }
            }
            YXInvoke_oneEdgeCollider2D();
            
            // After the single sampled edge is rebuilt, components are added until three exist.
            // The first supplies the source points and is destroyed at the end, leaving one edge
            // per side.
            EdgeCollider2D[] edges = gameObject.GetComponents<EdgeCollider2D>();
            if (edges == null || edges.Length < 1)
            {
                return;
            }
            while (edges.Length < 3)
            {
               gameObject.AddComponent<EdgeCollider2D>();
               edges = gameObject.GetComponents<EdgeCollider2D>();
            }
            Vector2[] source = edges[0].points;
            List<Vector2> l1 = new List<Vector2>();
            List<Vector2> l2 = new List<Vector2>();
            // Each segment contributes one point on each side of its midpoint, so N sampled points
            // give N-1 points per edge.
            for (int i = 0; i < source.Length - 1; i++)
            {
                Vector3[] tmp = getNormalPos(source[i], source[i + 1]);
                l1.Add(tmp[0]);
                l2.Add( tmp[1]);

            }
            edges[1].points = l1.ToArray();
            edges[2].points = l2.ToArray();
            DestroyImmediate(edges[0]);

        }


        [ContextMenu("生成gameobject碰撞边")]
        public void YXInvoke_otherEdgeCollider2D()
        {
            // Builds the two offset edges on this object without clearing children. Each edge is
            // then moved onto a child named yxcircle plus its index, creating the child, its
            // EdgeCollider2D and its YXEdgeCollider2D as needed, and the edge is removed from this
            // object.
            YXInvoke_twoEdgeCollider2D(false);

            EdgeCollider2D[] edges = gameObject.GetComponents<EdgeCollider2D>();
            for(int i = 0; i < edges.Length; i++)
            {
                Transform t = gameObject.transform.FindChild("yxcircle"+i);
                if(t==null){
                    t=new GameObject(){name="yxcircle"+i,transform={parent=gameObject.transform}}.transform;
                }
                EdgeCollider2D colider2d= t.GetComponent<EdgeCollider2D>();
                if (colider2d == null)
                {
                    colider2d = t.gameObject.AddComponent<EdgeCollider2D>();
                }
                YXEdgeCollider2D yxEdgeCollider2d = t.GetComponent<YXEdgeCollider2D>();
                if (yxEdgeCollider2d == null)
                {
                    yxEdgeCollider2d = t.gameObject.AddComponent<YXEdgeCollider2D>();
                }


                yxEdgeCollider2d.drawColliderPath=true;

                iTweenPath iTP = t.GetComponent<iTweenPath>();
                if (iTP != null)
                {
                    DestroyImmediate(iTP);
                }
                colider2d.points = edges[i].points;
                // The child is placed at this object's position, so the copied local points keep
                // the same world shape.
                t.position=gameObject.transform.position;
                // Layers and tags named yxcircle0 and yxcircle1 must be defined in the project
                // settings for these assignments to succeed.
                t.gameObject.layer = LayerMask.NameToLayer("yxcircle" + i);
                t.gameObject.tag = "yxcircle" + i;
                DestroyImmediate(edges[i]);
            }
        }

        public Vector3[] getNormalPos(Vector3 startPos, Vector3 endPos)
        {
            // Crossing the segment with midPos - downPos, which points along -z for midpoints at z
            // 0, gives a perpendicular in the XY plane. For start (0,0,0) and end (2,0,0), mid is
            // (1,0,0) and the cross product is (0,20,0), normalized to (0,1,0). With distance 0.1
            // the result is (1,-0.1,0) and (1,0.1,0). A zero-length segment gives a zero normal,
            // so both points land on the midpoint.
            Vector3 midPos = startPos + (endPos - startPos) / 2;
            Vector3 downPos = new Vector3(midPos.x, midPos.y, 10);
            Vector3 normal = Vector3.Cross(endPos - startPos, midPos - downPos).normalized;
            return new Vector3[] { (midPos -normal*distance), (midPos + normal*distance)  };
        }
    }
}
