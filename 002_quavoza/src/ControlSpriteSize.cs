/*
 * Scales a sprite from animator parameters while layer 0 of its animator is in the "Base Layer.3"
 * state. Start caches the Animator and the transform. In that state, each Update multiplies the
 * scale remembered on first entry by the scalex and scaley floats.
 */
using UnityEngine;
using quavoza;

public class ControlSpriteSize : MonoBehaviour 
{
  Animator animator;
  Transform transform;
  Vector3 first = Vector3.zero;
  public static AnimatorStateInfo getStateInfo(Animator animator, int layerIndex)
  {
    AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
    return stateInfo;
  }
  public static bool isLayerState(AnimatorStateInfo stateInfo, string layerName, string stateName)
  {
    string name = layerName + "." + stateName;
    bool b1 = stateInfo.IsName(name);
    return b1;
  }
  void Start()
  {
    animator = GetComponent<Animator>();
    transform = gameObject.transform;
  }

  // Update is called once per frame
  void Update()
  {
    if(animator==null)
    {
      return;
    }
    AnimatorStateInfo stateInfo =  getStateInfo(animator, 0);
    if (isLayerState(stateInfo, "Base Layer", "3"))
    {
      float sx = animator.GetFloat("scalex");
      float sy = animator.GetFloat("scaley");
      float sz = animator.GetFloat("scalez");
      Vector3 v1 = transform.localScale;
      // The first scale seen in state "3" becomes a fixed base, so the factors do not compound
      // across frames. For example, a base x of 2 with scalex 1.5 gives 3 on every frame.
      if (first == Vector3.zero)
        first = v1;
      v1.x = first.x*sx;
      v1.y = first.y*sy;
      transform.localScale = v1;
    }
  }
}
