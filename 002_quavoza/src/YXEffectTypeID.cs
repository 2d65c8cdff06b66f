/*
 * Plain data holder for an effect's id, resource path and template flag; its callbacks do no work.
 */
using UnityEngine;
using quavoza;
public class YXEffectTypeID : MonoBehaviour
{
    public bool isTempletGameObject = false;
    public int id;
    public string resPath;

    void Start()
    {


    }

    void Update()
    {


    }

    void OnDestroy()
    {
        if (YXCanvas.quitAppIng)
            return;
 

    }

}
