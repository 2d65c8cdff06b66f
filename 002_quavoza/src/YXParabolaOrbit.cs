/*
 * Moves the object to worldTargetPosition along a jump arc. A generated parent GameObject is
 * tweened linearly to the target while the object itself rises by MaxHeight and falls back over
 * the same MaxTime. Setting start cancels any running tween or pending repeat and starts a new
 * jump; later jumps first reset to the position captured in Start. When the parent arrives,
 * endMove raises Complete and, if loop is set, jumps again after delayTime.
 */
using UnityEngine;
public class YXParabolaOrbit : MonoBehaviour
{
    public Vector3 worldTargetPosition;//目标位置
    public bool setDirection;
    public bool start;
    Vector3 firstPos;
    GameObject parent;

    public bool loop = true;
    public float delayTime = 1;
    public float MaxHeight = 0.2f;
    public float MaxTime = 0.7f;

    Vector3 oldPos;
    private float checkDirectionTime;

    bool isStartMoveIng;
    private void Awake()
    {

    }
    void Start()
    {
        firstPos = transform.position;
        oldPos = transform.position;
    }

    void move()
    {
        if (parent != null)
        {
            // The second relative tween is delayed by half of MaxTime so the fall begins as the
            // rise ends, bringing y back to its start height: with MaxHeight 0.2 and MaxTime 0.7,
            // the object goes up 0.2 in 0.35s, then down 0.2 in 0.35s.
            quavoza.iTween.MoveBy(gameObject, quavoza.iTween.Hash("y", MaxHeight, "time", MaxTime / 2, "easeType", quavoza.iTween.EaseType.easeOutQuad));
            quavoza.iTween.MoveBy(gameObject, quavoza.iTween.Hash("y", -MaxHeight, "time", MaxTime / 2, "delay", MaxTime / 2, "easeType", quavoza.iTween.EaseType.easeInCubic));

            // oncompletetarget sends endMove to this object rather than the parent, with the
            // string "endMove" as its argument.
            quavoza.iTween.MoveTo(parent, quavoza.iTween.Hash("position", worldTargetPosition, "time", MaxTime, "easeType", quavoza.iTween.EaseType.linear, "oncomplete", "endMove", "oncompleteparams", "endMove", "oncompletetarget", gameObject));
            isStartMoveIng = true;
        }
    }

    void Update()
    {
        if (start)
        {
            quavoza.iTween oldAni = this.GetComponent<quavoza.iTween>();
            if (oldAni != null)
            {
                DestroyImmediate(oldAni);
            }
            quavoza.iTween.Stop(gameObject);
            CancelInvoke("allComplete");

            init();
            move();
            start = false;

            oldPos = new Vector3(transform.parent.position.x, transform.position.y, transform.position.z);
        }

        if (setDirection && isStartMoveIng)
        {
            // The facing is resampled roughly every 0.01 seconds. Its x comes from the parent,
            // which carries the horizontal travel, and its y from this object's arc.
            if (checkDirectionTime < 0.01f)
                checkDirectionTime += Time.deltaTime;
            else
            {
                checkDirectionTime = 0;
                Vector3 newPos = new Vector3(transform.parent.position.x, transform.position.y, transform.position.z);
                if (child0 == null)
                {
                    child0 = transform.GetChild(0);
                }
                if (child0 != null)
                {
                    child0.up = newPos - oldPos;
                }
                oldPos = newPos;
            }

        }
    }

    Transform child0

;
    void init()
    {
        if (parent == null)
        {
            parent = new GameObject();
            parent.name = gameObject.name;
            parent.transform.parent = transform.parent;
            parent.transform.localScale = Vector3.one;
            parent.transform.position = transform.position;
            // Reparenting lets the parent's move and this object's vertical tween combine into one
            // curved path.
            transform.parent = parent.transform;
        }
        else
        {
            parent.transform.position = firstPos;
            transform.position = firstPos;

        }
    }

    void endMove(string method)
    {
        isStartMoveIng = false;
        if (Complete != null)
        {
            Complete(method);
        }
        if (loop)
        {//自动发射再进行一次跳动
            // A delayed invoke is used only as a timer, so allComplete runs after delayTime.
            Invoke("allComplete", delayTime);
        }
    }

    void allComplete()
    {
        init();
        move();
    }

    public System.Action<string> Complete;
}
