/*
 * Draws this object's mesh with its material at any transform through Graphics.DrawMesh, without
 * moving the object. When requested, it reshapes the object to the screen once in LateUpdate via
 * YXMeshArray.MakeAsScreen.
 */
using UnityEngine;
using quavoza;
using System.Collections.Generic;

public class YXEffectActiveControl : MonoBehaviour {

    public GameObject activeEffectGameObject;
    [HideInInspector]
    public List<GameObject> effects = new List<GameObject>();

    float cc = 0;
    [HideInInspector]
    public bool MakeAsScreen = false;
    Matrix4x4 meshM4 = Matrix4x4.identity;
    MeshRenderer mr;
    MeshFilter _meshFilter;
    void Start()
    {
        this.mr = gameObject.GetComponent<MeshRenderer>();
        _meshFilter = gameObject.GetComponent<MeshFilter>();
    }

    void Update()
    {
    }

    

    public void DrawMesh(Vector3 woldPos,Quaternion rotion,Vector3 localScale,Camera ca = null)
    {
        // Start must have found both a MeshRenderer and a MeshFilter; otherwise drawing is
        // skipped.
        if ( null == _meshFilter || null == mr)
        {
            return;
        }
        if (null == ca)
        {
            ca = YXCanvas.canvas.camera2d;
        }
        // The single matrix field is rebuilt on every call.
        meshM4.SetTRS(woldPos, rotion, localScale);
        Mesh me = _meshFilter.sharedMesh;
        int layer = gameObject.layer;
        Graphics.DrawMesh(me, meshM4, mr.material , layer, ca);
    }

    /// <summary>
    /// These overloads fill in missing rotation or scale from this transform.
    /// </summary>
    public void DrawMesh(Vector3 woldPos, Quaternion rotion, Camera ca = null)
    {
        DrawMesh(woldPos, rotion, transform.localScale, ca);
    }

    public void DrawMesh(Vector3 woldPos,  Camera ca = null)
    {
        DrawMesh(woldPos, transform.rotation, transform.localScale, ca);
    }

    void LateUpdate()
    {
        if (MakeAsScreen)
        {
            YXMeshArray.MakeAsScreen(YXCanvas.canvas.camera2d,this.transform);
            // The flag resets after one pass, so each request reshapes only once.
            MakeAsScreen = false;
        }
    }

    void OnDestroy()
    {
        if (null != effects)
        {
            // On destroy, removes this object from its own effects list.
            effects.Remove(this.gameObject);
        }
    }
}
