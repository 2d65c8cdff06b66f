/*
 * Stretches and turns an effect between two marker objects. Awake creates any missing start or end
 * marker as a child without a collider and, in play mode, hides both markers and sets startPlay.
 * Editor context-menu commands record the reference length, positions and scale, or restore them.
 * During play, Update reruns rotateToEndPos whenever the end marker has moved; that points start's
 * negative x axis at end and scales its x by the current distance divided by firstLength.
 */
using UnityEngine;
using quavoza;

/// <summary>
/// ExecuteInEditMode lets Awake build the markers while editing, but they are hidden and tracking
/// starts only in play mode.
/// </summary>
[ExecuteInEditMode]
/// <summary>
/// 传递给粒子效果旋转
/// </summary>
public class YXEffectRotate : MonoBehaviour
{
    public GameObject start;
    public GameObject end;
    //初始时记录的长度
    [HideInInspector]
    public float firstLength;
    //原始的起始点
    [HideInInspector]
    public Vector3 firstStartPos;
    //原始的终点
    [HideInInspector]
    public Vector3 firstEndPos;
    //原始的缩放
    [HideInInspector]
    public Vector3 fistScale = Vector3.one;
    public bool startPlay;

    public void Awake()
    {

        if (start == null)
        {
            start = MathS.CreatBaseObject(5, Vector3.zero);
            start.transform.parent = this.transform;
            start.name = "start";
            Collider coll = start.GetComponent<MeshCollider>();
            DestroyImmediate(coll);
        }

        if (end == null)
        {
            end = MathS.CreatBaseObject(5, Vector3.zero);
            end.transform.parent = this.transform;
            end.name = "end";
            Collider coll = end.GetComponent<MeshCollider>();
            DestroyImmediate(coll);
        }
        //隐藏start，end

        if (yxpublic.isPlaying)
        {
            MeshRenderer mr1 = start.GetComponent<MeshRenderer>();
            mr1.enabled = false;
            MeshRenderer mr2 = end.GetComponent<MeshRenderer>();
            mr2.enabled = false;
            startPlay = true;
        }

    }
    //保存此时的长度和位置
    [ContextMenu("保存初始信息")]
    void setFirstLength()
    {
        firstLength = Vector3.Distance(start.transform.position, end.transform.position);
        firstStartPos = start.transform.position;
        firstEndPos = end.transform.position;
        fistScale = start.transform.localScale;
    }
    //回复到原始的位置
    [ContextMenu("恢复到初始位置")]
    void restoreToFirstPos()
    {
        start.transform.position = firstStartPos;
        end.transform.position = firstEndPos;
        start.transform.rotation = Quaternion.identity;
        start.transform.localScale = fistScale;


    }
    [ContextMenu("旋转到指定位置")]
    void rotateToEndPos()
    {
        Vector3 forward = (end.transform.position - start.transform.position).normalized;
        float dis = Vector3.Distance(end.transform.position, start.transform.position);
        // Example: with firstLength 2, fistScale (1,1,1) and the markers now 3 apart, the x scale
        // becomes 1.5 while y and z keep the recorded scale. setFirstLength must have been run
        // first to give firstLength a value.
        float scale = dis / firstLength;
        Vector3 scaleVec = fistScale;
        scaleVec.x *= scale;
        start.transform.right = -forward;
        start.transform.localScale = scaleVec;

    }
    Vector3 oldEndPos;
    void Start()
    {
    }
    public void Update()
    {
        if (!startPlay)
            return;

        // Only movement of end triggers an update; moving start alone leaves the rotation and
        // stretch as they were.
        if (oldEndPos != end.transform.position)
        {
            oldEndPos = end.transform.position;
            rotateToEndPos();
        }

    }
}
