/*
 * Moves an object along a path by tweening a single 0-1 value, percentage, and placing the object
 * at that fraction every frame. The path comes from the movePath transforms when they are set.
 * Otherwise it comes from the nodes of an iTweenPath, turned into world points and control points
 * in Start. Toggling start resumes the slide toward 1 or pauses it, and reset returns to 0.
 * sliderTo runs the underlying ValueTo, whose updates reach SlidePercentage on the callback
 * object. While lookDirection is on, the object is also turned each frame toward a second path,
 * toward a point just ahead on its own path, or toward the next node.
 */
using UnityEngine;
using quavoza;

public class YXITweenPathLerp : MonoBehaviour {
    public bool start;
    /// <summary>
    /// Last value of start seen by Update; a mismatch with start is how a change of the toggle is
    /// detected.
    /// </summary>
    private bool oldstart;
    public bool reset;
    /// <summary>
    /// Flipped by allComplete under pingPong looping, so the look-ahead in the lookAt overloads
    /// points back along the path.
    /// </summary>
    private bool changeDirection;
    // Use this for initialization
    //移动时间
    public float allTime = 5f;
    //延时
    public float delayTime = 0;
    //yxageapth 移动路线
    public iTweenPath yxorbitPath;
    //transfrom数组 移动路线
    public Transform[] movePath;
    /// <summary>
    /// World positions of the iTweenPath nodes, the control-point path generated from them, and
    /// each node's value from iTween.getPercent on that path; all three are filled only in Start,
    /// and only when yxorbitPath is set.
    /// </summary>
    private Vector3[] movePosition;
    private Vector3[] movePositionPath;
    private float[] movePostionRate;

    //是否启用相机方向
    public bool lookDirection = true;
    //transfrom数组 方向
    public Transform[] lookPath;
    //方向目标
    public GameObject lookTarget;
    //移动式样
    public iTween.EaseType easeMoveType = iTween.EaseType.easeInOutCubic;
    //循环类型
    public iTween.LoopType loopMoveType = iTween.LoopType.none;
    //移动对象
    public GameObject moveObject;

    //回调物体
    public GameObject callBackGameObject;
    //移动比例（0-1）
    public float percentage;
    //看向的方式
    public int LookType=0;

	void Start () {
	    // Node offsets are shifted by the path's transform position to get world points, and the
	    // same points are then located on the generated path to record each node's fraction, in
	    // the 0-1 scale that lookAt(float) compares with percentage.
	    if(yxorbitPath!=null){
            movePosition = yxorbitPath.nodes.ToArray();
            for (int i = 0; i < movePosition.Length; i++)
            {
                movePosition[i] += yxorbitPath.transform.position;
            }
            movePositionPath = iTween.PathControlPointGenerator(movePosition);
            movePostionRate = new float[movePosition.Length];
            for (int i = 0; i < movePosition.Length; i++)
            {
                movePostionRate[i] = iTween.getPercent(movePositionPath, true, movePosition[i], true);
            }
        }
        // Empty move or callback objects default to this game object. SlidePercentage must reach
        // this component, so the callback object normally stays this one.
        if (moveObject == null)
        {
            moveObject = gameObject;

        }
        if (callBackGameObject == null)
        {
            callBackGameObject = gameObject;
        }
	}

    /// <summary>
    /// Rewinds to 0. sliderTo(0) replaces any running tween with one that holds at 0. Setting
    /// oldstart opposite to start forces the next Update to act on start again: a true start
    /// restarts the slide toward 1, and a false start stops the holding tween.
    /// </summary>
    void init()
    {
        percentage = 0;
        sliderTo(0, allTime);
        oldstart =! start;
        changeDirection = false;
    }

	// Update is called once per frame
	void Update () {
        if(reset){
            init();
            reset = false;
        }
        // Runs only when start has changed. True slides from the current percentage toward 1, so a
        // paused slide resumes where it stopped; false stops the tween and leaves percentage where
        // it was.
        if (start != oldstart)
        {
            if (start)
            {
                sliderTo(1, allTime);
            }
            else
            {
                // Stops only the tweens on moveObject.
                iTween.Stop(moveObject);
            }
            oldstart = start;
        }
	   // Negative values are raised to 0 before placement; values above 1 are passed on unchanged.
	   if(percentage<0)
        {
            percentage = 0;
        }
	   // movePath takes priority. The generated path is used only when movePath is null or empty,
	   // with false passed because its control points were already generated in Start.
	   if(!setObjectOnPathPosition(moveObject,movePath,percentage)){
       setObjectOnPathPosition(moveObject,movePositionPath, percentage,false);
       }
       if (lookDirection)
       {
           // Moves lookTarget along lookPath at the same fraction; nothing happens here when
           // either of them is missing.
           if(!setObjectOnPathPosition(lookTarget, lookPath, percentage)){
              
            }
           // Facing falls back only when lookPath is null or empty: LookType 0 aims at the
           // generated path just ahead, and any other value aims at the next node, which needs the
           // arrays filled from yxorbitPath.
           if (!lookAt(lookPath, percentage))
           {
               if (LookType == 0)
               {
                   lookAt(movePositionPath, percentage,false);
               }
               else
               {
                   lookAt(percentage);
               }
                
           }
       }
	}

    void OnDrawGizmos()
    {
        // Draws movePath in magenta and lookPath in cyan, with a sphere at each node up to the
        // first null one and the connecting curve only when no node is null. canDraw is reassigned
        // by the lookPath part, so the black line from moveObject to lookTarget depends on
        // lookPath alone.
        bool canDraw = false;
        if (movePath != null)
        {
            if (movePath.Length > 0)
            {
                canDraw = true;
                for (int i = 0; i < movePath.Length; i++)
                {
                    if(movePath[i] == null){
                        canDraw = false;
                        break;
                    }
                    Gizmos.color = Color.magenta;
                    Gizmos.DrawWireSphere(movePath[i].transform.position, 0.25f);
                }
                if (canDraw)
                {
                    iTween.DrawPath(movePath, Color.magenta);
                }
            }
        }
        
        if (lookPath != null && lookPath.Length > 0)
        {
            canDraw = true;
            for (int i = 0; i < lookPath.Length; i++)
            {
                if (lookPath[i] == null)
                {
                    canDraw = false;
                    break;
                }
                Gizmos.color = Color.cyan;
                Gizmos.DrawWireSphere(lookPath[i].transform.position, 0.25f);
            }
            if (canDraw)
            {
                iTween.DrawPath(lookPath, Color.cyan);
            }
        }
        else
        {
            canDraw = false;
        }

        if (canDraw && moveObject!=null && lookTarget!=null)
        {
            Gizmos.color = Color.black;
            Gizmos.DrawLine(moveObject.transform.position, lookTarget.transform.position);
            Gizmos.color = Color.cyan;
            Gizmos.DrawSphere(lookTarget.transform.position, 0.25f);
            
        }
    }

  

    /// <summary>
    /// 将对象固定在运动轨迹上
    /// </summary>
    /// <param name="gameObject">设置对象</param>
    /// <param name="path">运动轨迹</param>
    /// <param name="percentage">运动轨迹百分比  0到1</param>
    /// <returns></returns>
    public static bool setObjectOnPathPosition(GameObject gameObject, Transform[] path, float percentage)
    {
        // Returns false instead of placing when the object or path is missing or empty, which lets
        // Update fall back to the next path source.
        if (gameObject == null || path == null || path.Length < 1)
        {
            return false;
        }
        iTween.PutOnPath(gameObject, path, percentage);
        return true;
    }

    //与上方的方法基本相同  只不过预生成的路线
    public static bool setObjectOnPathPosition(GameObject gameObject, Vector3[] path, float percentage, bool PathControlPointGeneratorPath)
    {
        // The bool is passed straight to iTween.PutOnPath; Update passes false for the path built
        // by PathControlPointGenerator.
        if (gameObject == null || path == null || path.Length < 1)
        {
            return false;
        }
        iTween.PutOnPath(gameObject, path, percentage, PathControlPointGeneratorPath);
        return true;
    }


    /// <summary>
    /// 获取对象在运动轨迹的位置
    /// </summary>
    /// <param name="path">运动轨迹</param>
    /// <param name="percentage">运动轨迹百分比  0到1</param>
    /// <returns></returns>
    public static Vector3 getPositionOnPath(Transform[] path, float percentage)
    {
        // A missing or empty path yields Vector3.zero rather than a point on the path.
        if (path == null  || path == null || path.Length < 1)
        {
            return Vector3.zero;
        }
        return iTween.PointOnPath(path, percentage);
    }
    //与上方的方法相同  只不过预生成路线
    public static Vector3 getPositionOnPath(Vector3[] path, float percentage, bool PathControlPointGeneratorPath)
    {
        // Same Vector3.zero fallback; the bool is forwarded to iTween.PointOnPath unchanged.
        if (path == null || path == null || path.Length < 1)
        {
            return Vector3.zero;
        }
        return iTween.PointOnPath(path, percentage, PathControlPointGeneratorPath);
    }

    /// <summary>
    /// 百分比朝向预定位置
    /// </summary>
    /// <param name="path">运动轨迹</param>
    /// <param name="percentage"></param>
    /// <returns></returns>
    public bool lookAt(Transform[] path, float percentage)
    {
        if (path == null  || path == null || path.Length < 1)
        {
            return false;
        }
        // Points moveObject's forward axis at the point on the transform path, unlike the other
        // two overloads, which set its up axis.
        moveObject.transform.LookAt(getPositionOnPath(path, percentage));
        return true;
    }

    //与上方的方法相同  只不过预生成路线
    public bool lookAt(Vector3[] path, float percentage, bool PathControlPointGeneratorPath)
    {
        if (path == null || path == null || path.Length < 1)
        {
            return false;
        }
        // Aims transform.up at a point 0.01 of the path ahead, or behind when changeDirection is
        // set, clamped to 0-1. Going forward from 0.995 gives 1.005, clamped to 1; going back from
        // 0.005 gives 0.
        float outDirection = 0.01f;
        if (changeDirection)
        {
            outDirection = -outDirection;
        }
        outDirection = percentage + outDirection;
        if (outDirection < 0)
        {
            outDirection = 0;
        }
        if (outDirection > 1)
        {
            outDirection = 1;
        }
        moveObject.transform.up = getPositionOnPath(path, outDirection, PathControlPointGeneratorPath) - moveObject.transform.position;
        return true;
    }

    /// <summary>
    ///  百分比朝向
    /// </summary>
    /// <param name="percentage">百分比 0-1</param>
    /// <returns></returns>
    public bool lookAt(float percentage)
    {
        Vector3 targetP = Vector3.zero;
        bool canLook = false;
        // Picks the nearest node in the direction of travel. Backward scans down from the
        // second-to-last node for a rate below percentage. Forward scans up from the first node
        // for a rate above it while percentage is below 1. With rates 0, 0.4 and 1 and percentage
        // 0.5, forward picks the last node and backward picks the middle one. When nothing matches
        // the facing is left as it was, and true is returned in every case.
        if (changeDirection)
        {
            for (int i = movePostionRate.Length - 2; i > -1; i--)
            {
                if (movePostionRate[i] < percentage)
                {
                    targetP = movePosition[i];
                    canLook = true;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < movePostionRate.Length ; i++)
            {
                if (movePostionRate[i] > percentage&&percentage<1)
                {
                    targetP = movePosition[i];
                    canLook = true;
                    break;
                }
            }
        }

        if (canLook)
        {
            moveObject.transform.up = targetP - (Vector3)moveObject.transform.position;
        }
        
        return true;
    }



    ////滑块数值改变->物体滑动
    public void sliderTo(float toPosition, float times = 2)
    {
        // Stopping first leaves only one tween driving percentage. The new one starts from the
        // current percentage, so resuming from 0.3 toward 1 covers the remaining 0.7 over the full
        // time given.
        iTween.Stop(moveObject);
        iTween.ValueTo(moveObject, iTween.Hash("from", percentage, "to", toPosition,
                    "time", times,"delay", delayTime, "easetype", easeMoveType, "looptype", loopMoveType + "",
                    "onstart", "segmentStarted", "onstartparams", "startValueTo", "onstarttarget", callBackGameObject,
                    "onupdate", "SlidePercentage", "onupdatetarget", callBackGameObject,
                    "oncomplete", "allComplete", "oncompleteparams", "endValueTo", "oncompletetarget", callBackGameObject));


    }
    void SlidePercentage(float p)
    {
        // Onupdate handler of the ValueTo in sliderTo; Update reads the stored value on its next
        // run.
        percentage = p;
    }
    void allComplete(string method)
    {
        // Under pingPong, each completion that arrives here flips the look direction, so the
        // facing follows the return leg.
        if (loopMoveType == iTween.LoopType.pingPong)
        {
            changeDirection = !changeDirection;
        }
        Debug.Log(method);

    }
}
