/*
 * Base class whose virtual hooks do nothing or return a fixed value, so subclasses override only
 * what they need.
 */
namespace quavoza {
    using UnityEngine;
public class YXBaseSprite {
  public static bool isUnityEditorJpg;
  public static string UnityEditorJpgAlphaImgName;
  public GameObject unity2dFrameGameObject;
  public GameObject unity2dBeforeFrameObject;
  public YXBaseSprite() {}

  /// <summary>
  /// Returns the array it was given, so returnCopy has no effect at this level.
  /// </summary>
  public virtual float[] localPosToWorld(float[] pos,bool returnCopy=false) {
    return pos;
  }

  public virtual void dispose() {}

  public virtual bool isPlayActionEnd(int times=1) {
    return false;
  }

  public virtual void setActionTo(int actionIndex1,int type) {}

  public virtual void initData1() {}

  public virtual void initSize1() {}

  public virtual void addSizeControl(Camera camera) {}
}
}
