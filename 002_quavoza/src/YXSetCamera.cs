/*
 * Keeps an orthographic camera's size equal to its pixel height divided by the screen height, so a
 * full-screen camera gets 1. The value is recomputed only when either height changes, and the
 * zero-initialised cache forces a first computation.
 */
using UnityEngine;
using quavoza;

public class YXSetCamera:MonoBehaviour
{
  void Start()
  {
    ca = GetComponent<Camera>();
  }
  int fh0, fh1;
  Camera ca;
  void Update()
  {
    if (ca!=null)
    {
      if (fh0 != Screen.height || fh1 != ca.pixelHeight)
      {
        ca.orthographicSize = (float)ca.pixelHeight / Screen.height;
        fh0 = Screen.height;
        fh1 = ca.pixelHeight;
      }
    }
  }
}
