/*
 * Runs a timed particle effect that can repeat. Awake puts it on a named layer at a fixed z depth.
 * Start on the first instance makes a hidden copy of itself to act as a template. Update counts
 * time up to maxLifeTime; when the time is up, a looping instance destroys its children, spawns an
 * active copy of the template in its own place, hands the template on and then removes itself,
 * while a non-looping one simply destroys itself. Copies get canCreateNew set to false, so they
 * never make templates of their own.
 */
using System.Collections.Generic;
using UnityEngine;
using quavoza;
public class YXEffectControlOld : MonoBehaviour
{
    /// <summary>
    /// Hidden inactive template shared by every generation of a looping effect. It is null on
    /// instances that never made or received one, and those instances never respawn.
    /// </summary>
    private Transform cloneObject = null;
    public bool loop = true;
    private float curTime = 0f;
    public string LayerName = "effect";
    public float zpos = -14f;
    public float scaleParticleSize = 1f;

    /// <summary>
    /// Private and not serialized, so Instantiate does not copy it: it starts true on every copy
    /// and has to be cleared by hand.
    /// </summary>
    private bool canCreateNew = true;
    public float maxLifeTime = 2f;
    // Use this for initialization

    void Awake()
    {
        quavoza.MathC.setLayer(gameObject, quavoza.MathC.getNameToLayer(LayerName), true);

        Vector3 p = this.transform.position;
        p.z = zpos;
        transform.position = p;
        
    }

    void Start()
    {
        if (loop && canCreateNew)
        {
            cloneObject = GameObject.Instantiate(gameObject).transform;
            cloneObject.position = this.transform.position;
            // Deactivated at once so the template's Start and Update never run; its canCreateNew
            // flag is cleared below, before it could ever be read.
            cloneObject.gameObject.SetActive(false);
            cloneObject.name = "temp";
            cloneObject.parent = this.transform.parent;

            YXEffectControlOld yxEffectControl = cloneObject.GetComponent<YXEffectControlOld>();
            yxEffectControl.canCreateNew = false;
        }
        setParticleSize();
    }
    //设置特效粒子的大小
    void setParticleSize()
    {
        var ps = this.GetComponent<ParticleScaler>();

        if (ps == null)
        {
            ps = this.gameObject.AddComponent<ParticleScaler>();
        }
        ps.setSize(scaleParticleSize);


    }


    #region//////移除combine的子节点

    /// <summary>
    /// Collects the children into a list first, because destroying them while enumerating the
    /// Transform would change the sequence being walked.
    /// </summary>
    void removeChild(Transform trans)
    {
        List<Transform> itemList = new List<Transform>();
        foreach (Transform item in trans)
        {
            itemList.Add(item);
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            DestroyImmediate(itemList[i].gameObject);
        }
    }
    #endregion

    #region///转换父节点
    void setChildToOther(Transform src, Transform des)
    {
        List<Transform> itemList = new List<Transform>();
        foreach (Transform item in src)
        {
            itemList.Add(item);
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].parent = des;
        }
        DestroyImmediate(src.gameObject);
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
        // A zero maxLifeTime turns the timer off, so the effect neither repeats nor destroys
        // itself.
        if (this.maxLifeTime == 0)
            return;
 
        if (curTime >= maxLifeTime)
        {
            curTime = 0;
            // Example: with maxLifeTime 2 and loop on, a fresh copy replaces this one about every
            // two seconds, and each copy starts its own curTime at zero.
            if (loop)
            {
                if (cloneObject != null)
                {
                    this.removeChild(this.transform);
                    GameObject newgo = (GameObject)GameObject.Instantiate(cloneObject.gameObject, transform.position, transform.rotation);
                    newgo.transform.localScale = this.transform.localScale;
                    
                    newgo.SetActive(true);
                    YXEffectControlOld yxEffect = newgo.GetComponent<YXEffectControlOld>();
                    yxEffect.canCreateNew = false;


                    // cloneObject is private, so Instantiate leaves it null on the copy; passing
                    // it on keeps the chain looping.
                    yxEffect.cloneObject = this.cloneObject;


                    newgo.transform.parent = this.transform.parent;
                    newgo.transform.localScale = this.transform.localScale;
                    newgo.name = this.gameObject.name;

                    quavoza.yxpublic.Destroy(this.gameObject, false, 0f);

                }
            }
            else
            {
                DestroyImmediate(this.gameObject);//最后一次播放的时候销毁自己
            }

        }
        curTime += Time.deltaTime;
    }
}
