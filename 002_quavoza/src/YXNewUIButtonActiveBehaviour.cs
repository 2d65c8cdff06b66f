/*
 * State machine behaviour that makes control's button interactable each time the state finishes
 * another full loop. control is set by YXNewUIButtonActiveControl.OnEnable. OnStateEnter resets
 * the loop counter and records the current clip name.
 */
using UnityEngine;
public class YXNewUIButtonActiveBehaviour : StateMachineBehaviour
{
    private float normalizedTime1 = 0;
    public YXNewUIButtonActiveControl control;
    string enterClipName;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        normalizedTime1 = 0;
        if (control != null)
        {
            AnimationInfo[] infos = animator.GetCurrentAnimationClipState(layerIndex);
            string clipName = null;
            if (infos != null)
            {
                clipName = infos[0].clip.name;
            }
            enterClipName = clipName;
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        float normalizedTime = stateInfo.normalizedTime;
        // normalizedTime counts loops, so a gap of 1 from the stored whole number means a loop has
        // finished. At 2.3 with 1 stored, the button is activated and 2 is stored.
        if (normalizedTime - normalizedTime1 >= 1)
        {
            if (control != null)
            {
                if (control.activeButton != null)
                {
                    if (!control.activeButton.interactable)
                    {
                        control.activeButton.interactable = true;
                        control.gameObject.SendMessage("YXButtonActive", control, SendMessageOptions.DontRequireReceiver);
                    }
                }

            }
            normalizedTime1 = Mathf.Floor(normalizedTime);
        }
    }
}
