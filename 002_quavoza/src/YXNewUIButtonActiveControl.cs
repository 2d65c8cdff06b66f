/*
 * Makes activeButton interactable when its animator's current clip reaches 90% of a play and that
 * clip matches stateClipName. If the animator has a YXNewUIButtonActiveBehaviour, OnEnable gives
 * it this control and the behaviour does the work. Otherwise Update polls layer 0 itself. On
 * activation, a YXButtonActive message is sent to this object with the control as its argument.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
//设置当动画播放完或者动画播放进度大于点时将按钮激活
public class YXNewUIButtonActiveControl : MonoBehaviour {
  
    public UnityEngine.UI.Button activeButton;//激活的按钮
    public Animator activeButtonAnimator;//按钮的Animator组件
    private float normalizedTime;
    public string stateClipName;
    private string oldClipName;
    private bool OnStateEnterIn =true;
    private bool OnStateExitIn = true;
    /// <summary>
    /// Set in OnEnable; when true, the polling in Update is turned off.
    /// </summary>
    public bool useStateMachineBehaviour;
    /// <summary>
    /// When true, one extra fixed clip name also counts as a match.
    /// </summary>
    public bool isModifyType =true;
    void Start () {
	
	}

    /// <summary>
    /// Resets all tracking so an object that is enabled again starts over from the current clip.
    /// </summary>
    void OnEnable() {
        useStateMachineBehaviour = false;
        oldClipName = null;
        OnStateEnterIn = true;
        OnStateExitIn = true;
        normalizedTime = 0;
        if (activeButtonAnimator != null) {
            YXNewUIButtonActiveBehaviour buttonBehaviour = activeButtonAnimator.GetBehaviour<YXNewUIButtonActiveBehaviour>();
            if (buttonBehaviour != null)
            {
                buttonBehaviour.control = this;
                useStateMachineBehaviour = true;
            }
        }
    }
	void Update () {
        string clipName = null;
        
        if (activeButtonAnimator != null)
        {
            if (!useStateMachineBehaviour)
            {//使用这个Update来自动监听动画状态
                AnimationInfo[] infos = activeButtonAnimator.GetCurrentAnimationClipState(0);
                
                if (infos != null && infos.Length > 0)
                {
                    clipName = infos[0].clip.name;
                    //动画更换
                    if (!string.Equals(oldClipName,clipName)) {
                        OnStateEnterIn = true;
                        OnStateExitIn = true;
                        oldClipName = clipName;
                        normalizedTime = 0;
                    }
                    AnimatorStateInfo stateInfo = YXBaseAnimatorControl.getStateInfo(activeButtonAnimator, 0, false);
                    float normalizedTime1 = stateInfo.normalizedTime;
                    // Progress since the last stored base: 1.95 with a base of 1.0 gives 0.95.
                    float curNormalizedTime = normalizedTime1 - normalizedTime;//脱离了点跳跃性改变动画时间 进行了新的计算动画运动值 这里计算出来的并不准确 故OnStateExitIn判断中使用了两个条件
                    if (OnStateEnterIn)
                    {//进入状态
                        OnStateEnterIn = false;
                    }
                    // Once 90% of a play has passed, the current time becomes the new base, so a
                    // looping clip is measured one loop at a time.
                    if (curNormalizedTime >= 0.9f)
                    {//用来保存中转状态点 这里的意思是有循环动画 这个不够准确 取决于update里的normalizedTime
                        normalizedTime = normalizedTime1;
                    }
                    // Runs once per clip, because OnStateExitIn stays false until the clip name
                    // changes.
                    if (OnStateExitIn)
                    {
                        if (curNormalizedTime >= 0.9f)
                        {//退出状态
                            // Matches only when both names are set and are equal.
                            bool stateNameIsEqu = stateClipName != null && clipName != null && clipName.Equals(stateClipName);//用来判断该动画名和预设动画名是否相等 true表示相等
                            if (!stateNameIsEqu && isModifyType) {
                                stateNameIsEqu = clipName.Equals("Map_UI_GuanKaJieSuo_LiangContinue");
                            }
                            if (stateNameIsEqu)
                            {//是相等的                            
                                // The message is sent only when the button is not yet
                                // interactable, so it goes out once per activation.
                                if (!activeButton.interactable)//按钮初始非激活可点击状态
                                {
                                    activeButton.interactable = true;//按钮激活
                                    gameObject.SendMessage("YXButtonActive", this, SendMessageOptions.DontRequireReceiver);//反馈信息告知
                                }
                            }
                            OnStateExitIn = false;
                        }

                    }
                }                
            }
        }
	}
}
