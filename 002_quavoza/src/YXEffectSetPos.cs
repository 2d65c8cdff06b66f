/*
 * Each frame moves this object to where alignObject appears through alignCamera, by converting its
 * world position to a GUI point and back to world space through camera.
 */
using UnityEngine;
using quavoza;
public class YXEffectSetPos : MonoBehaviour
{

    public Camera alignCamera;
    public Camera camera;
    public Transform alignObject;
    void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        if (alignObject != null)
        {
            Vector3 pos = YXMeshArray.WorldToGUIPoint(alignCamera, alignObject.position, false);


            transform.position = YXMeshArray.GUIToWorldPoint(this.camera, pos, false);
     
        }
    }
}
