/*
 * Plain holder for a position, a rotation and a local scale, with no behavior.
 */
using UnityEngine;

namespace quavoza
{
    public class Matrix4x4Attribute
    {
        public Vector3 posM;
        public Quaternion rotationM;
        public Vector3 localScaleM;
    }
}
