/*
 * Links a clone to its original (originalTransform), or an original to its clone
 * (overrideTransform), so that enabling, disabling and destroying one is repeated on the other.
 * Before acting on the partner, it clears the partner's notify flag. The partner's own callback
 * then skips that one event, resets the flag and does not echo back. On disable, a clone can
 * instead put the original back in its place and destroy itself.
 */
using UnityEngine;
using System.Reflection;
public class YXNewUICanvasConnect : MonoBehaviour {
    public int cloneType = 0;
    public Transform originalTransform;
    public Transform overrideTransform;
    public bool restoreOnDisable = true; //设置是否还原回克隆之间。
    public bool notify  =true;
    void Start () {
	
	}
	void Update () {
	
	}
    void OnDisable() {
        // notify is false when this event was caused by the partner; the flag is reset and nothing
        // is passed on.
        if (!notify)
        {
            notify = true;
            return;
        }
        if (originalTransform != null)
        {
            originalTransform.gameObject.GetComponent<YXNewUICanvasConnect>().notify = false;
            // restore is scheduled through Invoke with no delay instead of being called directly
            // here.
            if (restoreOnDisable)
            {
                //尽量还原再销毁
                Invoke("restore",0);
            }
            else
            {
                originalTransform.gameObject.SetActive(false);
            }
        }
        else
        {
            if (overrideTransform != null)
            {
                overrideTransform.gameObject.GetComponent<YXNewUICanvasConnect>().notify = false;
                overrideTransform.gameObject.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Called only by name through Invoke, so renaming it breaks the deferred restore.
    /// </summary>
    [ObfuscationAttribute(Exclude = true)]
    void restore() {
        // Cleared so that the DestroyImmediate below runs OnDestroy without destroying the
        // original.
        notify = false;
        if (originalTransform != null)
        {
            originalTransform.parent = transform.parent;
            YXNewUIExtendAttribute.inserObject(originalTransform.gameObject, gameObject);
            DestroyImmediate(gameObject);
            YXNewUICanvasConnect connect = originalTransform.GetComponent<YXNewUICanvasConnect>();
            quavoza.yxpublic.Destroy(connect);
        }
    }
    //显示激活
    void OnEnable() {
        if (!notify)
        {
            notify = true;
            return;
        }
        if (originalTransform != null)
        {
            originalTransform.gameObject.GetComponent<YXNewUICanvasConnect>().notify = false;
            originalTransform.gameObject.SetActive(true);
        }
        else
        {
            if (overrideTransform != null)
            {
                overrideTransform.gameObject.GetComponent<YXNewUICanvasConnect>().notify = false;
                overrideTransform.gameObject.SetActive(true);
            }
        }
    }
    void OnDestroy() {
        if (!notify)
        {
            notify = true;
            return;
        }

        if (originalTransform != null)
        {
            originalTransform.gameObject.GetComponent<YXNewUICanvasConnect>().notify = false;
            quavoza.yxpublic.Destroy(originalTransform.gameObject);

        }
        else
        {
            if (overrideTransform != null)
            {
                overrideTransform.gameObject.GetComponent<YXNewUICanvasConnect>().notify = false;
                quavoza.yxpublic.Destroy(overrideTransform.gameObject);

            }
        }
    }
}
