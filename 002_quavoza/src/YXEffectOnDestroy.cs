/*
 * Gives an effect a lifetime and end-of-life notifications. Start copies destroyTime into
 * LeaveLifeTime. With destroyBeforeTime zero, Unity's delayed Destroy removes the object;
 * otherwise LateUpdate counts LeaveLifeTime down, raises EffectDestroyBefore once it reaches
 * destroyBeforeTime and destroys the object at zero. OnDestroy then sends onDestroySendMessage to
 * onDestroySendToGameObject and invokes EffectOnDestroy, unless the application is quitting.
 */
using UnityEngine;
using quavoza;
public class YXEffectOnDestroy : MonoBehaviour
{
    public float destroyBeforeTime = 0f;
    [HideInInspector]
    public float LeaveLifeTime = 0f;
    public delegate void EffectOnDestroy1(GameObject gameObject);
    public EffectOnDestroy1 EffectOnDestroy;
    public EffectOnDestroy1 EffectDestroyBefore;
    #region/////
    /// <summary>
    /// 销毁的时候要调用的函数
    /// 使用方法：
    /// 销毁的时候通知到go，并调用message函数，所有的子节点都执行此函数
    /// GameObject go;
    /// string message；
    /// func(){
    ///    YXEffectOnDestroy yxEffectOnDestroy = YXEffectOnDestroy.GetComponent();
    ///    yxEffectOnDestroy.onDestroySendToGameObject = go;
    ///    yxEffectOnDestroy.onDestroySendMessage = message;
    /// }
    /// 
    /// //接收函数
    /// effectDestroy(GameObject gameObject)
    /// {
    ///    print(gameObject.name);
    /// }
    /// </summary>
    /// 

    public float destroyTime = 0f;
    public string onDestroySendMessage = "effectDestroy";
    public GameObject onDestroySendToGameObject = null;
    #endregion
    void Start()
    {
        if (destroyTime != 0)
        {
            LeaveLifeTime = destroyTime;
            if (destroyBeforeTime == 0)
            {
                Destroy(this.gameObject, destroyTime);
            }
        }
    }
    void Update()
    {

    }
    #region///////销毁时调用func
    void LateUpdate()
    {
        if (LeaveLifeTime > 0f)
        {
            LeaveLifeTime -= Time.deltaTime;
            // Fires on every frame from this point until the count passes zero, not just once. For
            // example, destroyTime 3 with destroyBeforeTime 0.5 calls it each frame for the last
            // half second; with destroyBeforeTime zero it fires only on the frame the count
            // crosses zero.
            if (LeaveLifeTime <= destroyBeforeTime)
            {
                if (EffectDestroyBefore != null)
                {
                    EffectDestroyBefore(this.gameObject);
                }
            }

            if (destroyBeforeTime != 0)
            {
                if (LeaveLifeTime <= 0)
                {
                    Destroy(this.gameObject);
                }
            }

        }
    }


    public void setOnDestroy(GameObject go, string message)
    {
        onDestroySendToGameObject = go;
        onDestroySendMessage = message;
    }
    void OnDestroy()
    {
        if (YXCanvas.quitAppIng)
            return;
        if (onDestroySendToGameObject != null)
        {
            // DontRequireReceiver skips a target that has no matching method without error; the
            // destroyed object is passed as the argument.
            onDestroySendToGameObject.SendMessage(onDestroySendMessage, this.gameObject, SendMessageOptions.DontRequireReceiver);
        }

        if (EffectOnDestroy != null)
        {
            EffectOnDestroy(this.gameObject);
        }


    }

    #endregion//

    #region 

    /// <summary>
    /// Looks on the object itself first, then in its children, and returns null if neither has the
    /// component.
    /// </summary>
    public static YXEffectOnDestroy GetComponent(GameObject activeEffectGameObject)
    {
        YXEffectOnDestroy yxEffectOnDestroy = activeEffectGameObject.GetComponent<YXEffectOnDestroy>();
        if (yxEffectOnDestroy == null)
        {
            yxEffectOnDestroy = activeEffectGameObject.GetComponentInChildren<YXEffectOnDestroy>();
        }
        return yxEffectOnDestroy;
    }
    #endregion
}
