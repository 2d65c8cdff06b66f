/*
 * Draws an editor outline for up to two EdgeCollider2D components on this object while its
 * drawColliderPath switch is on. Because of ExecuteInEditMode, OnDrawGizmos runs in the Scene view
 * without entering play mode.
 */
using UnityEngine;
namespace quavoza
{
    [ExecuteInEditMode]
    public class YXEdgeCollider2D : MonoBehaviour
    {
        iTweenPath iTweenPaths;
        public bool drawColliderPath =false;	
        private void Awake()
        {
        }
        void Start()
        {
        }

        void Update()
        {

        }

        void OnDrawGizmos()
        {
            if (base.enabled && drawColliderPath)
            {
                drawEdgeCollider2D();
            }
        }

        public void drawEdgeCollider2D()
        {
            EdgeCollider2D[] edgeCollider2Ds = this.gameObject.GetComponents<EdgeCollider2D>();
            // Only position is added to each point, so rotation and scale are ignored. For
            // example, points (0,0), (1,0), (1,1) at position (5,2) draw segments (5,2)-(6,2) and
            // (6,2)-(6,3).
            Vector2 worldOffset = this.transform.position;
            // Only the first two colliders are drawn; any further EdgeCollider2D on the object is
            // not outlined.
            if (edgeCollider2Ds.Length > 0)
            {
                // The loop stops one short of the end because each segment joins point i to point
                // i+1. A single-point collider draws nothing.
                for (int i = 0; i < edgeCollider2Ds[0].points.Length - 1; i++)
                {
                    Debug.DrawLine(edgeCollider2Ds[0].points[i] + worldOffset, edgeCollider2Ds[0].points[i + 1] + worldOffset);
                }
            }
            if (edgeCollider2Ds.Length > 1)
            {
                for (int i = 0; i < edgeCollider2Ds[1].points.Length - 1; i++)
                {
                    Debug.DrawLine(edgeCollider2Ds[1].points[i] + worldOffset, edgeCollider2Ds[1].points[i + 1] + worldOffset);
                }
            }
        }
    }
}
