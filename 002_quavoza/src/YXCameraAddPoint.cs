/*
 * Records a camera object's starting transform and orthographic size so they can be restored. It
 * builds a YXAnchor whose anchors mark the view: two at the camera position and two at world
 * points of the screen corners. A BoxCollider2D spanning those corners is added disabled.
 * setTriggerCollide turns it into a kinematic, gravity-free trigger, and isOnTriggerEnter2D checks
 * whether another collider covers any view corner.
 */
using UnityEngine;
using quavoza;

public class YXCameraAddPoint : MonoBehaviour
{
  public YXAnchor yxanchors;
  public BoxCollider2D boxCollider2D;
  Vector3 firstSize;
  Quaternion firstRotion;
  Vector3 firstPos;
  float orthographicSize;
  void Awake()
  {
    // The snapshot is taken before anchors are built, so later reset(true) calls return to the
    // Awake-time state. Anchors are only created when none were assigned in the inspector.
    reset(false);
    if (yxanchors == null)
    {
      yxanchors = new YXAnchor(gameObject);
      setanchor();
    }
  }
  /// <summary>
  /// With toFirst false, stores position, scale, rotation and, on a camera, orthographicSize. With
  /// true, writes those stored values back.
  /// </summary>
  public void reset(bool toFirst)
  {
    if(toFirst)
    {
      transform.position = firstPos;
      transform.localScale = firstSize;
      transform.rotation = firstRotion;
    }
    else
    {
      firstPos = transform.position;  
      firstSize = transform.localScale;
      firstRotion = transform.rotation;
    }
    Camera c1 = GetComponent<Camera>();
    if(c1!=null)
    {
      if(toFirst)
        c1.orthographicSize = orthographicSize;
      else
        orthographicSize = c1.orthographicSize;
    }
  }
  void setanchor()
  {
    yxanchors.allAnchors[0].transform.position = transform.position;
    yxanchors.allAnchors[3].transform.position = transform.position;
    Camera camera = gameObject.GetComponent<Camera>();
    // Anchor 1 maps GUI point (0,0) and anchor 2 maps (pixelWidth, pixelHeight). The box below
    // measures anchor2.x minus anchor1.x by anchor1.y minus anchor2.y, so corners (-4, 3) and (4,
    // -3) give an 8 by 6 size.
    yxanchors.allAnchors[1].transform.position = YXMeshArray.GUIToWorldPoint(camera, Vector3.zero,false);
    yxanchors.allAnchors[2].transform.position = YXMeshArray.GUIToWorldPoint(
      camera, new Vector3(camera.pixelWidth, camera.pixelHeight, 0f),false);
    MathC.setLayer(yxanchors.anchors, gameObject.layer, true);
    boxCollider2D = gameObject.GetComponent<BoxCollider2D>();
    if (boxCollider2D == null)
    {
      boxCollider2D = gameObject.AddComponent<BoxCollider2D>();
    }
    boxCollider2D.size = new Vector2(
      yxanchors.allAnchors[2].transform.position.x - yxanchors.allAnchors[1].transform.position.x,
      yxanchors.allAnchors[1].transform.position.y - yxanchors.allAnchors[2].transform.position.y);
    boxCollider2D.enabled = false;
  }

  void Update()
  {
  }
  public bool isOnTriggerEnter2D(Collider2D coll)
  {
    if(yxanchors != null)
    {
      Vector3[] points = new Vector3[4];
      points[0] = yxanchors.allAnchors[1].transform.position;
      points[1] = yxanchors.allAnchors[2].transform.position;
      // The two remaining corners combine the x of one anchor with the y of the other, completing
      // the rectangle.
      points[2] = new Vector3(points[1].x, points[0].y, 0f);
      points[3] = new Vector3(points[0].x, points[1].y, 0f);
      for (int i = 0; i < points.Length; i++)
      {
        if (coll.OverlapPoint(points[i]))
        {
          return true;
        }
      }
    }
    return false;
  }
  public void setTriggerCollide(bool active)
  {
    if(boxCollider2D!=null)
    {
      // A 2D trigger reports contacts only when a Rigidbody2D is involved. A kinematic body with
      // zero gravity provides one without physics moving the camera, and deactivating removes it
      // again.
      boxCollider2D.isTrigger = true;
      boxCollider2D.enabled = active;
      Rigidbody2D rig = gameObject.GetComponent<Rigidbody2D>();
      if (active)
      {
        if (rig == null)
        {
          rig = gameObject.AddComponent<Rigidbody2D>();
        }
        rig.isKinematic = true;
        rig.gravityScale = 0f;
      }
      else
      {
        if(rig!=null)
        {
          DestroyImmediate(rig);
        }
      }
    }
  }
}
