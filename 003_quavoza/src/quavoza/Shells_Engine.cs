// Bare declarations of the engine layer's missing classes, owned by the engine-layer helper; each is replaced by its own file.
namespace quavoza
{
    public class YXSpriteExtendAttribute { }
    public class Client { }
    public class CommunicationInterface { }
    public class YXMeshArray
    {
        public virtual void dispose() { }
        public virtual float[] getMeshBounds(int selectFrame) { return null; }
        public virtual UnityEngine.Material getMaterial(int selectFrame) { return null; }
        public virtual Image getImage(int selectFrame, int select = 0) { return null; }
        public virtual void setMaterial(int selectFrame) { }
        public virtual int getImageWidth(int selectFrame) { return 0; }
        public virtual UnityEngine.Mesh getSelectMesh(int selectFrame, int spTransform, int mirror, bool onlyChange, UnityEngine.GameObject obj1 = null) { return null; }
        public virtual void drawFrame(YXGraphics g, int selectFrame, float x, float y, float z, int transform, UnityEngine.Vector2 anchor, bool addZ, bool drawNow, bool onlyChange) { }
        public virtual void drawFrame(YXGraphics g, int selectFrame, float x, float y, float z, int transform, bool addZ, bool drawNow, bool onlyChange, UnityEngine.Vector3 addAngles, bool transformPos = true, UnityEngine.GameObject obj1 = null, float addAngle = 0) { }
        public virtual void drawFrame(YXGraphics g, int selectFrame, float x, float y, float z, UnityEngine.Quaternion rotion, int mirror, bool addZ, bool drawNow, bool onlyChange, UnityEngine.GameObject obj1 = null) { }
    }
    public class OutputStream { }
}
