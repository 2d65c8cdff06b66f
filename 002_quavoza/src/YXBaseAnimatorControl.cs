using UnityEngine;

//角色动作控制类
// 用来进行动作封装　(以后使用的动作类都使用这个类来进行动作控制)
public class YXBaseAnimatorControl : MonoBehaviour
{

    public delegate void YXEventActionOver(BrewGameSprite bs, int oldType1, int curtype1);
    public bool canPlayFrame;	//记录状态是否播放完
    public BrewGameSprite bs;
    public Animator animator;
    AnimatorStateInfo stateInfo;
    int actionType = 0;//动作状态编号
    public int nextActionType;//下一个动作编号
    public YXEventActionOver actionOverEvent = null;//播放一次状态事件的处理事件
    public bool actionOverEventIsDefine = false;
    // Use this for initialization
    void Start()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
    }

    public void clone(YXBaseAnimatorControl b1)
    {
        canPlayFrame = b1.canPlayFrame;
        bs = b1.bs;
        if (animator != null)
        {
            // Reads b1.animator directly, so b1 must have an animator.
            animator.speed = b1.animator.speed;
        }
        actionType = b1.actionType;
        nextActionType = b1.nextActionType;

    }

    /// <summary>
    /// 获取animator状态信息
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="layerIndex"></param>
    /// <param name="isNext"></param>
    /// <returns></returns>
    public static AnimatorStateInfo getStateInfo(Animator animator, int layerIndex, bool isNext)
    {
        if (isNext)
        {
            return animator.GetNextAnimatorStateInfo(layerIndex);
        }
        else
        {
            return animator.GetCurrentAnimatorStateInfo(layerIndex);
        }
    }

    public static bool isActionType(AnimatorStateInfo stateInfo, string layerName, string stateName)
    {
        string name = layerName + "." + stateName;
        return stateInfo.IsName(name);
    }

    /// <summary>
    /// 是不是指定类型动作
    /// </summary>
    /// <param name="stateName"></param>
    /// <param name="isNext"></param>
    /// <returns></returns>
    public bool isActionType(string stateName, bool isNext)
    {

        stateInfo = getStateInfo(animator, 0, isNext);

        return isActionType(stateInfo, "Base Layer", stateName);
    }
    /// <summary>
    /// 是不是指定类型动作
    /// </summary>
    /// <param name="actionType"></param>
    /// <param name="isNext"></param>
    /// <returns></returns>
    public bool isActionType(int actionType, bool isNext)
    {

        stateInfo = getStateInfo(animator, 0, isNext);

        // Action states are named by their number, for example state "3" on the base layer.
        return isActionType(stateInfo, "Base Layer", "" + actionType);
    }

    /// <summary>
    /// 是否是指定类型动作
    /// </summary>
    /// <param name="actionType"></param>
    /// <returns></returns>
    public bool isActionType(int actionType)
    {
        if (animator == null)
        {
            return false;
        }
        // True when the current state matches, or when the next state in a transition matches.
        if (isActionType(actionType, false) || (!isActionType(actionType, false) && isActionType(actionType, true)))
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// 获取当前动作信息
    /// </summary>
    /// <returns>动作信息</returns>
    public static AnimationInfo[] getAnimationInfo(Animator animator, int layerIndex)
    {
        AnimationInfo[] infos = animator.GetCurrentAnimationClipState(layerIndex); ;

        return infos;
    }

    public float getPlayClipFrameLength(int clipIndex)
    {
        AnimationInfo[] infos = getAnimationInfo(animator, 0);
        if (infos != null && infos.Length > clipIndex)
        {
            // Frame count is length times frame rate: a 2-second clip at 30 fps gives 60.
            return infos[clipIndex].clip.length * infos[clipIndex].clip.frameRate;
        }
        return 0;
    }

    public float getPlayClipFrame(int clipIndex)
    {
        return getPlayClipFrameLength(clipIndex) * getPlayTimes(false);
    }

    /// <summary>
    /// 获取播放的时间
    /// </summary>
    /// <param name="trueTime"></param>
    /// <returns></returns>
    public float getPlayTimes(bool trueTime)
    {
        AnimatorStateInfo info = getStateInfo(animator, 0, false);
        float t = info.normalizedTime;

        if (trueTime)
        {
            return t;
        }
        // Keeps only the fractional part for looping clips, so 2.25 becomes 0.25; exact whole
        // numbers above 1 become 0.
        if (t > 1)
        {
            t -= (int)t;
        }
        return t;
    }

    /// <summary>
    /// 判断动作是否完成
    /// </summary>
    /// <returns><c>true</c> 动作已经完成, <c>false</c> 动作没有完成.</returns>
    /// <param name="times"></param>
    public bool isPlayActionEnd(int times)
    {
        // Uses raw normalized time, so times counts whole loops: 2 means two full plays.
        float Atime = getPlayTimes(true);

        if (Atime >= times)
        {
            return true;
        }
        return false;
    }

    void setState()
    {
        animator.SetInteger("actionType", actionType);
    }
    // Update is called once per frame
    void Update()
    {
        if (animator)
        {
            float playTime = getPlayTimes(false);
            // A pending action is applied when play time reads 0, at the start or after a reset,
            // or when the current clip is near its end, so a change waits until that point.
            if (playTime == 0 || playTime >= 0.9f)
            {
                //动作结束
                if (nextActionType != actionType)
                {
                    if (actionOverEvent != null)
                    {

                        actionOverEvent(bs, actionType, nextActionType);
                    }

                    actionType = nextActionType;
                    // The animator parameter "actionType" selects the state.
                    setState();
                    animator.ForceStateNormalizedTime(0f);
                    canPlayFrame = true;
                }
            }
        }
    }

    public void OnGUI()
    {
    }

    /// <summary>
    /// 将动作设置为指定的状态
    /// </summary>
    /// <param name="type">等于1的时候.动作播放完了才会变化</param>
    /// 
    public void setActionToActionType(int actionType1, int type)
    {
        if (animator != null)
        {
            if (type == 0)
            {
                if (nextActionType != actionType1)
                {
                    animator.ForceStateNormalizedTime(0f);
                    canPlayFrame = true;
                }
                else
                {
                    type = 1;
                }
            }
            else if (type == 2)
            {
                animator.ForceStateNormalizedTime(0f);
                canPlayFrame = true;
            }

            if (type == 1)
            {
                float playTime = getPlayTimes(false);

                if (playTime >= 0.9f)
                {
                    //动作插入进去
                    animator.ForceStateNormalizedTime(0f);
                    canPlayFrame = true;
                }

            }
            // The new action is always queued; Update sends it to the animator when play time is
            // 0 or the clip is near its end.
            nextActionType = actionType1;
        }
    }


    public int getActionType()
    {

        return actionType;
    }

    public void setAnimatorSpeed(float speed)
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        if (animator != null)
        {

            animator.speed = speed;
        }
    }
}
