/*
 * Starts iTween animations on a target object from settings edited in the Inspector, and passes
 * their completion on to code through delegates. Setting start makes the next Update run reset.
 * That launches at most one move, one rotate and one scale tween plus an optional camera fade, all
 * sharing allTime and delayTime. Setting stop halts every tween on the target. Start, update and
 * completion messages are sent by name to callBackGameObject, which defaults to this object; the
 * RectTramsformTo mode and the delegate forwarding in allComplete depend on that default to reach
 * this component's own handlers.
 */
using System;
using UnityEngine;
using quavoza;
public class YXITweenLerp : MonoBehaviour {

    //移动类型
    public   enum MoveType
    {
        MoveNULL,
        ValueTo,
        MoveBy,
        MoveTo,
        RectTramsformTo
    }
    //旋转类型
    public  enum RotateType
    {
        RotateNULL,
        RotateBy,
        RotateTo
    }
    //缩放类型
    public  enum ScaleType
    {
        ScaleNULL,
        ScaleBy,
        ScaleTo
    }
    //移动
    public MoveType moveType;
    //旋转
    public RotateType rotateType;
    //缩放
    public ScaleType scaleType;
   
    //移动的坐标
    public Vector3 position = new Vector3(0, 2, 0);

    //旋转的方向
    public Vector3 rotion = new Vector3(0, 0, 1);

    //缩放的单位
    public Vector3 scale = new Vector3(1f, 1f, 1f);

    //总时间
    public float allTime = 2;
    //延时
    public float delayTime = 0;
   //移动的物体
    public GameObject targetObject;
    //回调物体
    public GameObject callBackGameObject;

    //移动式样
    public iTween.EaseType easeMoveType = iTween.EaseType.easeInExpo;
    //旋转式样
    public iTween.EaseType easeRotateType = iTween.EaseType.easeInExpo;
    //缩放式样
    public iTween.EaseType easeScaleType = iTween.EaseType.easeInExpo;
    //移动循环类型
    public iTween.LoopType loopMoveType = iTween.LoopType.none;
    //旋转循环类型
    public iTween.LoopType loopRotateType = iTween.LoopType.none;
    //缩放循环类型
    public iTween.LoopType loopScaleType = iTween.LoopType.none;
    //执行canmerFade
    public bool cameraFade;
    /// <summary>
    /// Set once the fade texture has been added, so later runs of reset reuse the existing fade
    /// instead of adding another one.
    /// </summary>
    private bool useCamerFade;
    public Texture2D cameraTexture;

    /// <summary>
    /// Chooses the fade direction in reset: false fades to 1, true fades back to 0. Nothing in this
    /// class changes it, so whoever starts the run sets the direction.
    /// </summary>
    public bool faded;
    /// <summary>
    /// One-shot triggers read by Update: start launches the tweens, stop halts them, and each flag
    /// is cleared after it has been handled.
    /// </summary>
    public bool start;
    public bool stop;

    //默认不销毁
    //移动完是否销毁
    public bool moveEndDestroy = false;
    /// <summary>
    /// Extra seconds added to allTime plus delayTime before this component's own game object is
    /// destroyed.
    /// </summary>
    public int addMmoveEndDestroyTime=0;


    //移动到结束后调用方法
    //对UGUI特殊处理。为了获取transform 当前位置
    public Action<Vector2> RectTramsformToCallBack=null;
    /// <summary>
    /// Both completion delegates get the oncompleteparams string, such as endMoveTo or endScaleBy.
    /// The second also receives this component, so one handler can serve several tween components.
    /// </summary>
    public Action<string> allCompleteCallBack=null;
    public Action<YXITweenLerp,string> allCompleteCallBack2 = null;
    // Use this for initialization
    void Start () {
      
       
    }
    /// <summary>
    /// iTween.Stop on a game object halts every tween on it, not only those started here; before
    /// reset has filled in targetObject this does nothing.
    /// </summary>
    private void stopRun()
    {
        if (targetObject != null)
        {
            iTween.Stop(targetObject);
        }
    }

    /// <summary>
    /// Fills in empty target and callback objects with this game object, then starts the tweens
    /// chosen by the three type fields. MoveNULL, RotateNULL and ScaleNULL match no case and start
    /// nothing. Each tween reports its own completion, so allComplete can arrive up to three times
    /// per run, each time with a different parameter.
    /// </summary>
    void reset()
    {
        if (targetObject == null)
        {
            targetObject = gameObject;
           
        }
        if (callBackGameObject == null)
        {
            callBackGameObject = gameObject;
        }

        //移动
        switch (moveType)
        {
            // Tweens a Vector2 from the current anchoredPosition to position with z dropped;
            // RectTramsformTovalueUpdated applies each value, so the target needs a RectTransform.
            // Appending "" hands iTween the ease and loop enums as their names.
            case MoveType.RectTramsformTo:
                RectTransform grTr= targetObject.GetComponent<RectTransform>();
                iTween.ValueTo(targetObject, iTween.Hash("from", grTr.anchoredPosition, "to",(Vector2) position,
            "time", allTime, "delay",delayTime, "easetype", easeMoveType + "", "looptype", loopMoveType + "",
            "onstart", "segmentStarted", "onstartparams", "startValueTo", "onstarttarget", callBackGameObject,
            "onupdate", "RectTramsformTovalueUpdated", "onupdatetarget", callBackGameObject,
            "oncomplete", "allComplete", "oncompleteparams", "endValueTo", "oncompletetarget", callBackGameObject));
                break;
            // ValueTo only produces values. It interpolates from the current world position to
            // position and passes each Vector3 to valueUpdated on the callback object, leaving the
            // transform untouched unless that handler moves it.
            case MoveType.ValueTo:
                iTween.ValueTo(targetObject, iTween.Hash("from", targetObject.transform.position, "to", position,
                    "time", allTime, "delay",delayTime, "easetype", easeMoveType + "", "looptype", loopMoveType + "",
                    "onstart", "segmentStarted", "onstartparams", "startValueTo", "onstarttarget", callBackGameObject,
                    "onupdate", "valueUpdated", "onupdatetarget", callBackGameObject,
                    "oncomplete", "allComplete", "oncompleteparams", "endValueTo", "oncompletetarget", callBackGameObject));
                break;
            // MoveBy treats position as an offset from where the object starts, while MoveTo below
            // treats it as a destination.
            case MoveType.MoveBy:
                iTween.MoveBy(targetObject, iTween.Hash("x", position.x, "y", position.y, "z", position.z, "time", allTime, "delay",delayTime,
                     "easetype", easeMoveType + "", "looptype", loopMoveType + "",
                     "onstart", "segmentStarted", "onstartparams", "startMoveBy", "onstarttarget", callBackGameObject,
                     "onupdate", "segmentUpdated", "onupdateparams", "MoveBying", "onupdatetarget", callBackGameObject,
                     "oncomplete", "allComplete", "oncompleteparams", "endMoveBy", "oncompletetarget", callBackGameObject));
                break;
            case MoveType.MoveTo:
                iTween.MoveTo(targetObject, iTween.Hash("x", position.x, "y", position.y, "z", position.z, "time", allTime, "delay",delayTime,
                    "easetype", easeMoveType + "", "looptype", loopMoveType + "",
                    "onstart", "segmentStarted", "onstartparams", "startMoveTo", "onstarttarget", callBackGameObject,
                    "onupdate", "segmentUpdated", "onupdateparams", "MoveToing", "onupdatetarget", callBackGameObject,
                    "oncomplete", "allComplete", "oncompleteparams", "endMoveTo", "oncompletetarget", callBackGameObject));
                break;
        }
       
        //旋转
        switch (rotateType)
        {
            // Rotation runs alongside any move tween on the same target, sharing its time and
            // delay but using its own ease and loop settings.
            case RotateType.RotateBy:
                iTween.RotateBy(targetObject, iTween.Hash("x", rotion.x, "y", rotion.y, "z", rotion.z, "time", allTime, "delay", delayTime,
                     "easetype", easeRotateType + "", "looptype", loopRotateType + "",
                     "onstart", "segmentStarted", "onstartparams", "startRotateBy", "onstarttarget", callBackGameObject, //values passed back to our "segmentStarted" method
                     "onupdate", "segmentUpdated", "onupdateparams", "RotateBying", "onupdatetarget", callBackGameObject,
                     "oncomplete", "allComplete", "oncompleteparams", "endRotateBy", "oncompletetarget", callBackGameObject));
                break;
            case RotateType.RotateTo:
                iTween.RotateTo(targetObject, iTween.Hash("x", rotion.x, "y", rotion.y, "z", rotion.z, "time", allTime, "delay", delayTime,
                      "easetype", easeRotateType + "", "looptype", loopRotateType + "",
                      "onstart", "segmentStarted", "onstartparams", "startRotateTo", "onstarttarget", callBackGameObject,
                      "onupdate", "segmentUpdated", "onupdateparams", "RotateToing", "onupdatetarget", callBackGameObject,
                      "oncomplete", "allComplete", "oncompleteparams", "endRotateTo", "oncompletetarget", callBackGameObject));
                break;
        }
       
        //缩放
       
        switch (scaleType)
        {
            // ScaleBy multiplies the current scale by scale, so the default (1,1,1) leaves it
            // unchanged; ScaleTo sets the scale outright.
            case ScaleType.ScaleBy:
                iTween.ScaleBy(targetObject, iTween.Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", allTime, "delay", delayTime,
                     "easetype", easeScaleType + "", "looptype", loopScaleType + "",
                     "onstart", "segmentStarted", "onstartparams", "startScaleBy", "onstarttarget", callBackGameObject,
                     "onupdate", "segmentUpdated", "onupdateparams", "ScaleBying", "onupdatetarget", callBackGameObject,
                     "oncomplete", "allComplete", "oncompleteparams", "endScaleBy", "oncompletetarget", callBackGameObject));
                break;
            case ScaleType.ScaleTo:
                iTween.ScaleTo(targetObject, iTween.Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", allTime, "delay", delayTime,
                    "easetype", easeScaleType + "", "looptype", loopScaleType + "",
                    "onstart", "segmentStarted", "onstartparams", "startScaleTo", "onstarttarget", callBackGameObject,
                    "onupdate", "segmentUpdated", "onupdateparams", "ScaleToing", "onupdatetarget", callBackGameObject,
                    "oncomplete", "allComplete", "oncompleteparams", "endScaleTo", "oncompletetarget", callBackGameObject));
                break;

        }
       
        //摄像机淡入淡出
        if (cameraFade)
        {
            if (!useCamerFade)
            {
                // Without a texture, a 1x1 ARGB32 texture is created for the fade.
                if (cameraTexture == null)
                {
                    cameraTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                    
                }
                iTween.CameraFadeAdd(cameraTexture, 200);

                useCamerFade = true;
            }

            // With faded false the overlay fades to fully opaque over allTime; with faded true it
            // fades back to transparent.
            if (!faded)
            {

                iTween.CameraFadeTo(1f, allTime);
            }
            else
            {

                iTween.CameraFadeTo(0f, allTime);
            }
        }
        //如果需要销毁gameObject
        if (moveEndDestroy)
        {
            // This destroys this component's game object, not targetObject, after delay, duration
            // and extra time combined. For example, allTime 2, delayTime 0.5 and
            // addMmoveEndDestroyTime 1 give 3.5 seconds, whether or not a looping tween is still
            // running.
            Destroy(gameObject, allTime+ delayTime+addMmoveEndDestroyTime);
        }
    }



    /// <summary>
    /// Onupdate handler for RectTramsformTo mode: writes each interpolated Vector2 to the target's
    /// anchoredPosition before notifying RectTramsformToCallBack, so the delegate sees the position
    /// already applied.
    /// </summary>
    void RectTramsformTovalueUpdated(Vector2 p)
    {
        RectTransform grTr = targetObject.GetComponent<RectTransform>();
        grTr.anchoredPosition = p;
        if (RectTramsformToCallBack != null)
        {
            RectTramsformToCallBack(p);
        }
    }


    /// <summary>
    /// Completion handler reached by name when callBackGameObject is this object; it forwards the
    /// iTween parameter to whichever delegates are set.
    /// </summary>
    void allComplete(string method)
    {

        if (allCompleteCallBack != null)
        {
            allCompleteCallBack(method);
        }

        if (allCompleteCallBack2 != null)
        {
            allCompleteCallBack2(this,method);
        }
    }
    // Update is called once per frame
    void Update () {
        // start is checked first, so if both flags are set in the same frame the tweens start now
        // and the stop is handled on the next frame.
        if (start)
        {
            reset();
            start = false;
        }
        else if (stop)
        {
            stopRun();
            stop = false;
        }
        
    }
}
