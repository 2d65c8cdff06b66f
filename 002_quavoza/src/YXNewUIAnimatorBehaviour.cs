/*
 * Reports animator playback to YXNewUIAnimatorControl. On state entry it sends PlayStart with the
 * layer's first current clip name, and each time normalizedTime advances a further whole loop it
 * sends PlayEnd with that same name.
 */
using UnityEngine;
public class YXNewUIAnimatorBehaviour : StateMachineBehaviour
{
    float normalizedTime1 = 0f;
    public YXNewUIAnimatorControl control;
    string enterClipName;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        normalizedTime1 = 0;
        if (control != null)
        {
            AnimationInfo[] infos = animator.GetCurrentAnimationClipState(layerIndex);
            string name = null;
            if (infos != null && infos.Length > 0)
            {
                name = infos[0].clip.name;
            }
            enterClipName = name;
            control.gameObject.SendMessage("PlayStart", name, SendMessageOptions.DontRequireReceiver);
        }

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        float nTime = stateInfo.normalizedTime;
        if (nTime - normalizedTime1 >= 1.0f)
        {
            if (control != null)
            {
                control.gameObject.SendMessage("PlayEnd", enterClipName, SendMessageOptions.DontRequireReceiver);
            }
            // The baseline snaps to the completed loop count, so 1.02 sets it to 1 and the next
            // PlayEnd comes at 2.0.
            normalizedTime1 = Mathf.Floor(nTime);
        }
    }
}
