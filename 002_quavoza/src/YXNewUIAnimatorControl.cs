/*
 * Drives a group of UI Animators as one button. OnButtonClick toggles each animator's state
 * integer between close and open and fires a trigger, while OnButtonClickTrigger fires a different
 * trigger. Clip completion is reported as PlayEnd messages to this GameObject. OnEnable wires this
 * control into any YXNewUIAnimatorBehaviour found on the animators; only when none is found does
 * Update poll each animator's layer 0 clip and normalizedTime itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class YXNewUIAnimatorControl : MonoBehaviour
{
    /// <summary>
    /// animatorsName runs parallel to animators. Entry i names the state cross-faded to on click,
    /// and the list may be shorter than animators or hold nulls.
    /// </summary>
    public List<Animator> animators = new List<Animator>();
    public List<string> animatorsName = new List<string>();
    public enum YXUIAnimatorState
    {
        close,
        open,
        click,
    }
    public bool useStateMachineBehaviour = false;
    public bool isModifyType = true;

    public string activeState = "activeState";
    public string state = "state";

    public string OnButtonClickTrigger_ = "buttonClick";

    public string OnButtonClick_ = "OnButtonClick";

    /// <summary>
    /// Per-animator polling state, sized to animators in OnEnable. Adding animators later without
    /// re-enabling would make Update index past these lists.
    /// </summary>
    List<bool> OnStateEnterIn = new List<bool>();
    List<bool> OnStateExitIn = new List<bool>();
    List<float> normalizedTime = new List<float>();
    List<string> oldClipName =new List<string>();
    public List<string> stateClipName = new List<string>();
    void Start()
    {

    }
    void OnEnable()
    {
        useStateMachineBehaviour = false;
        OnStateEnterIn.Clear();
        OnStateExitIn.Clear();
        normalizedTime.Clear();
        oldClipName.Clear();
        for(int i=0;i<animators.Count;++i)
        {
            OnStateEnterIn.Add(true);
            OnStateExitIn.Add(true);
            normalizedTime.Add(0f);
            oldClipName.Add(null);
            // stateClipName is only padded, never cleared, so values set in the inspector survive
            // re-enabling.
            if (stateClipName.Count < i + 1)
            {
                stateClipName.Add(null);
            }
        }
        for (int i = 0; i < animators.Count; ++i)
        {
            if (animators[i] == null)
                continue;
            YXNewUIAnimatorBehaviour yXNewUIAnimatorBehaviour = animators[i].GetBehaviour<YXNewUIAnimatorBehaviour>();
            if (yXNewUIAnimatorBehaviour != null)
            {
                yXNewUIAnimatorBehaviour.control = this;
                // A single animator with the behaviour turns off polling for all of them.
                useStateMachineBehaviour = true;
            }
        }
    }
    void Update()
    {
        if (!useStateMachineBehaviour)
        {
            for (int i = 0; i < animators.Count; ++i)
            {
                if (animators[i] == null)
                    continue;
                Animator ani = animators[i];
                AnimationInfo[] infos = ani.GetCurrentAnimationClipState(0);
                string name = null;
                if (infos != null && infos.Length>0)
                {
                    name = infos[0].clip.name;
                    // A clip change resets the flags and the normalizedTime baseline, so PlayEnd
                    // can fire again for the new clip.
                    if (oldClipName[i] != name)
                    {
                        OnStateEnterIn[i] = true;
                        OnStateExitIn[i] = true;
                        oldClipName[i] = name;
                        normalizedTime[i] = 0f;
                    }
                    //clip动画播放时取得归一化时间
                    AnimatorStateInfo info = YXBaseAnimatorControl.getStateInfo(ani, 0, false);
                    float oldTime = info.normalizedTime;
                    float delTime = oldTime - normalizedTime[i];
                    //当clip动画第1次被播放时
                    if (OnStateEnterIn[i])
                    {
                        OnStateEnterIn[i] = false;

                    }
                    // A rise of 0.9 or more since the baseline counts as a finished pass, and the
                    // baseline then moves up. For example, 0.95 from a baseline of 0 counts, and
                    // the next pass needs 1.85.
                    if (delTime >= 0.9f)
                    {
                        normalizedTime[i] = oldTime;
                    }
                    //当clip动画第1次播放完毕时
                    if (OnStateExitIn[i])
                    {
                        if (delTime >= 0.9f)
                        {
                            bool play = false;
                            if (stateClipName != null)
                            {
                                // PlayEnd is sent at most once per clip, and only for a clip whose
                                // name matches stateClipName[i] or, when isModifyType is set, one
                                // fixed clip name.
                                play = (stateClipName[i] != null && name != null && name.Equals(stateClipName[i]));
                            }
                            if (!play && isModifyType)
                            {
                                play = name.Equals("AnNiu_KaiShiYouXi_DianJiYingHua");
                            }
                            if (play)
                            {
                                gameObject.SendMessage("PlayEnd", name, SendMessageOptions.DontRequireReceiver);
                            }
                            OnStateExitIn[i] = false;
                        }
                    }
                }
            }
        }
    }

    public void OnButtonClick()
    {
        for (int i = 0; i < animators.Count; ++i)
        {
            if (animators[i] == null)
                continue;
            // Only close and open are toggled. click or any other value keeps its state but still
            // receives the trigger.
            YXUIAnimatorState ss = (YXUIAnimatorState)animators[i].GetInteger(state);
            switch (ss)//toggle
            {
                case YXUIAnimatorState.close:
                    animators[i].SetInteger(state, (int)YXUIAnimatorState.open);
                    break;
                case YXUIAnimatorState.open:
                    animators[i].SetInteger(state, (int)YXUIAnimatorState.close);
                    break;
            }
            animators[i].SetTrigger(OnButtonClick_);
            if (i < animatorsName.Count)
            {
                if (animatorsName[i] != null)
                {
                    // A cross-fade of zero duration jumps straight to the named state.
                    animators[i].CrossFade(animatorsName[i], 0);
                }
            }
        }
    }
    public void OnButtonClickTrigger()
    {
        for (int i = 0; i < animators.Count; ++i)
            if (animators[i] != null)
                animators[i].SetTrigger(OnButtonClickTrigger_);
    }
}
