using UnityEngine;

/// <summary>
///  YXAnimator用 需要绑定到动画器中
/// </summary>
public class YXAnimatorBehaviour : StateMachineBehaviour
{
    float normalizedTime1 = 0;
    public YXAnimator yxanimator;
    string enterClipName;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        normalizedTime1 = 0;
        if (yxanimator != null)
        {
            AnimationInfo[] infos = animator.GetCurrentAnimationClipState(layerIndex);
            string clipName=null;
            if (infos != null && infos.Length > 0)
            {
                 clipName = infos[0].clip.name;
            }
            enterClipName = clipName;
            if (yxanimator.OnStateEnter != null)
            {
                yxanimator.OnStateEnter(yxanimator, clipName);
            }
        }
    }

    /// <summary>
    /// Called by YXAnimator.Update; it turns off YXAnimator's own polling so events are not
    /// reported twice.
    /// </summary>
    public virtual void setYXAnimator(YXAnimator yxanimator1)
    {
        yxanimator = yxanimator1;
        yxanimator.useStateMachineBehaviour = true;
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // The state's normalizedTime grows by 1 each loop, for example 0.0, 1.0, 2.0.
        float t = stateInfo.normalizedTime;
        // OnStateOver fires once per full loop; normalizedTime1 is reset on each state entry.
        if (t - normalizedTime1 >= 1.0f)
        {

            if (yxanimator != null && yxanimator.OnStateOver != null)
            {
                yxanimator.OnStateOver(yxanimator, enterClipName);
            }

            normalizedTime1 = Mathf.Floor(t);
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (yxanimator != null && yxanimator.OnStateExit != null)
        {
            yxanimator.OnStateExit(yxanimator, enterClipName);
        }
    }


}
