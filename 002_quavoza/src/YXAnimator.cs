/*
 * Plays clips on a Unity Animator by index or name and reports enter, loop-over and exit events
 * for the current clip through delegates. Whenever the assigned animator changes, Update reads
 * clip names from an override controller wrapped around it, then either passes the animator to
 * setYXAnimator or binds a YXAnimatorBehaviour found on it. That behaviour sets
 * useStateMachineBehaviour, which stops the per-frame polling here. Otherwise Update compares the
 * playing clip and its normalized time on layer 0 with stored values each frame to raise the
 * callbacks. Static helpers read and replace clips in an AnimatorOverrideController.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;


/************************************************************
 * Unity 动画器状态事情处理
    公开设置动画的属性Trigger 可以用来控制动画的状态
 */
[System.Reflection.ObfuscationAttribute(Exclude = true)]
[ExecuteInEditMode]				//在编辑模式下运行
public class YXAnimator : MonoBehaviour
{
    public object data;
    /// <summary>
    /// Last animator that Update processed; setting it to null forces Update to re-read clip names
    /// and rebind callbacks on its next run.
    /// </summary>
    Animator oldAnimator;
    public Animator animator;


    /// <summary>
    /// Filled by Update from the controller's original clip names; animationClipIndex indexes this
    /// array, and the chosen name is cross-faded to as a state name.
    /// </summary>
    public string[] AnimationClipName;  //动画的clip 相当于一个 lable
    public Action<YXAnimator, string> OnStateEnter;//动画进入的回掉
    /// <summary>
    /// Fires each time the current clip's normalized time advances 0.9 past the last loop mark, and
    /// for the previous clip on a clip change if its exit has not fired yet.
    /// </summary>
    public Action<YXAnimator, string> OnStateOver;//动画播放完一次的回掉
    /// <summary>
    /// Fires only once per clip: on its first completed pass, or on a clip change if it has not
    /// fired yet.
    /// </summary>
    public Action<YXAnimator, string> OnStateExit;//动画退出的回掉
    /// <summary>
    /// When set, Update calls this instead of binding a YXAnimatorBehaviour, so polling stays
    /// active unless the callee sets useStateMachineBehaviour.
    /// </summary>
    public Action<Animator> setYXAnimator;// 动画器初始化回掉
    public Action<int> YXAnimatorTrigger;

    public List<GameObject> YXAnimatorDestroyGameObjects;
    public List<GameObject> YXAnimatorActiveGameObjects;
    /// <summary>
    /// Update plays a clip whenever the two indices differ; -1 in both means nothing has been
    /// requested.
    /// </summary>
    int oldAnimationClipIndex = -1;
    public int animationClipIndex = -1;
    /// <summary>
    /// Per-clip flags that are re-armed on every clip change, so enter and exit are raised once per
    /// clip.
    /// </summary>
    bool OnStateEnterIn = true;
    bool OnStateExitIn = true;
    /// <summary>
    /// Loop mark in normalized time; progress is measured from here so that repeated loops can be
    /// detected.
    /// </summary>
    float normalizedTime = 0;
    string oldClipName = null;
    /// <summary>
    /// Reset to false in Awake and OnEnable and set to true again by
    /// YXAnimatorBehaviour.setYXAnimator when Update rebinds.
    /// </summary>
    public bool useStateMachineBehaviour = false;
    void Awake()
    {
        useStateMachineBehaviour = false;
        oldAnimator = null;
        oldAnimationClipIndex = -1;
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        // Runs Update at once so clip names are read and the callbacks are bound before the first
        // frame.
        Update();

    }

    public void setScaleTime_0_1000(int time)
    {
        // Sets the global time scale for every object, not just this one: 1000 gives 1.0 and 500
        // gives 0.5.
        Time.timeScale = time / 1000.0f;
    }
    public void setActive(int active)
    {
        if (YXAnimatorActiveGameObjects != null)
        {
            for (int i = 0; i < YXAnimatorActiveGameObjects.Count; i++)
            {
                // Only 1 activates; every other value deactivates, both for the listed objects and
                // for this object.
                YXAnimatorActiveGameObjects[i].SetActive(active == 1);
            }
        }

        gameObject.SetActive(active == 1);
    }
    /// <summary>
    /// Resets all tracking so that the clip playing when the object is re-enabled counts as newly
    /// entered. Because oldClipName is null, no over or exit is raised for a clip from before the
    /// object was disabled.
    /// </summary>
    void OnEnable()
    {
        useStateMachineBehaviour = false;
        oldClipName = null;
        OnStateEnterIn = true;
        OnStateExitIn = true;


        oldAnimator = null;
        oldAnimationClipIndex = -1;
        normalizedTime = 0;
        Update();
    }

    // Use this for initialization
    void Start()
    {

    }

    public void setAnimatorTrigger(int data)
    {

        if (YXAnimatorTrigger != null)
        {
            YXAnimatorTrigger(data);
        }
    }

    /// <summary>
    /// 设置销毁动画
    /// </summary>
    public void setAnimatorOnDestroy()
    {
        if (YXAnimatorDestroyGameObjects != null)
        {
            for (int i = 0; i < YXAnimatorDestroyGameObjects.Count; i++)
            {
                quavoza.yxpublic.Destroy(YXAnimatorDestroyGameObjects[i], false, 0f);
            }
        }

        quavoza.yxpublic.Destroy(gameObject, false, 0f);
    }

    /// <summary>
    /// 设置动画器播放的index
    /// </summary>
    /// <param name="toIndex">To index.</param>
public void setAnimationClipIndex(int toIndex)
    {
        // The index is stored even without an animator, so Update plays it later because
        // oldAnimationClipIndex still differs.
        animationClipIndex = toIndex;
        if (animator != null)
        {
            if (AnimationClipName != null && animationClipIndex >= 0 && animationClipIndex < AnimationClipName.Length)
            {
                playAnimationClip(animator, AnimationClipName[animationClipIndex]);
            }

            // Marks the index as handled even when it is out of range, so Update does not retry
            // it.
            oldAnimationClipIndex = animationClipIndex;
        }
    }

/// <summary>
/// Uses the first matching name; if no name matches, or there is no animator or name list, the
/// index is left unchanged.
/// </summary>
public void setAnimationClipIndex(string clipname)
    {
        if (animator != null && AnimationClipName != null)
        {
            for (int i = 0; i < AnimationClipName.Length; i++)
            {
                if (AnimationClipName[i].Equals(clipname))
                {
                    animationClipIndex = i;
                    playAnimationClip(animator, AnimationClipName[animationClipIndex]);

                    oldAnimationClipIndex = animationClipIndex;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Logs the clip names, puts the clip from slot 1 over slot 0, installs the controller on the
    /// animator, and logs the effective names.
    /// </summary>
    public static void test(Animator animator)
    {
        AnimatorOverrideController controller = getAnimatorOverrideController(animator);

        quavoza.Log.p(getAnimatorControllerClipName(controller));

        AnimationClip clip = getAnimationClip(controller, 1);

        settAnimatorControllerClip(controller, 0, clip);
        setOverrideController(animator, controller);
        quavoza.Log.p(getAnimatorControllerClipName(controller, false));
    }
    // Update is called once per frame
    void Update()
    {
        if (oldAnimator != animator)
        {
            if (animator != null)
            {
                 // The wrapping controller is built only to read names and is not installed on the
                 // animator.
                 AnimatorOverrideController controller = getAnimatorOverrideController(animator);

                AnimationClipName = getAnimatorControllerClipName(controller);
            }

            oldAnimator = animator;

            if (setYXAnimator != null)
            {
                setYXAnimator(animator);
            }
            else
            {
                YXAnimatorBehaviour behaviour = animator.GetBehaviour<YXAnimatorBehaviour>();
                if (behaviour != null)
                {
                    behaviour.setYXAnimator(this);
                }
            }
        }

        if (animator != null)
        {
            // Plays an index set directly on the public field since the last frame.
            if (oldAnimationClipIndex != animationClipIndex)
            {
                if (AnimationClipName != null && animationClipIndex >= 0 && animationClipIndex < AnimationClipName.Length)
                {
                    playAnimationClip(animator, AnimationClipName[animationClipIndex]);
                }

                oldAnimationClipIndex = animationClipIndex;
            }

            // Polling runs only when no YXAnimatorBehaviour has claimed the events.
            if (!useStateMachineBehaviour)
            {
                AnimationInfo[] infos = animator.GetCurrentAnimationClipState(0);
                string clipName = null;
                if (infos != null)
                {
                    if (infos.Length > 0)
                    {
                        clipName = infos[0].clip.name;


                        if (oldClipName != clipName)
                        {
                            // On a clip change the old clip gets over and exit only if its exit
                            // has not fired yet; a clip that already finished a pass gets nothing
                            // more.
                            if (OnStateExitIn && oldClipName != null)
                            {
                                if (OnStateOver != null)
                                {
                                    OnStateOver(this, oldClipName);
                                }

                                if (OnStateExit != null)
                                {
                                    OnStateExit(this, oldClipName);
                                }
                            }

                            OnStateEnterIn = true;
                            OnStateExitIn = true;

                            oldClipName = clipName;
                            normalizedTime = 0;
                        }
                        AnimatorStateInfo info = YXBaseAnimatorControl.getStateInfo(animator, 0, false);
                        float t = info.normalizedTime;
                        // Progress since the last loop mark; for example, t 0.95 with mark 0 gives
                        // v 0.95.
                        float v = t - normalizedTime;




                        if (OnStateEnterIn)
                        {
                            if (OnStateEnter != null)
                            {
                                OnStateEnter(this, clipName);
                            }
                            OnStateEnterIn = false;
                        }

                        // When an over fires, the mark moves to floor(t + 0.1): t 0.95 gives 1, so
                        // the next over needs t of at least 1.9, and t 1.02 gives 1 as well.
                        if (v >= 0.9f) { if (OnStateOver != null) { OnStateOver(this, clipName); } normalizedTime = Mathf.Floor(t + 0.1f); }
                        // Exit shares the 0.9 threshold with the first over of the clip; later
                        // loops raise only over.
                        if (OnStateExitIn && v >= 0.9f)
                        {
                            if (OnStateExit != null)
                            {
                                OnStateExit(this, clipName);
                            }
                            OnStateExitIn = false;
                        }
                    }

                }

            }
        }
    }

    /// <summary>
    /// Returns layer 0's normalized time, reported as 1 once it passes 0.9. Any looped value such
    /// as 1.5 also returns 1 unless trueTime is set.
    /// </summary>
    public float getPlayTimes(bool trueTime = false)
    {
        AnimatorStateInfo info = YXBaseAnimatorControl.getStateInfo(animator, 0, false);
        float t = info.normalizedTime;

        if (trueTime)
        {
            return t;
        }
        if (t > 0.9f)
        {
            t = 1;
        }
        return t;
    }

    public static float getPlayTimes(Animator animator, bool trueTime = false)
    {
        AnimatorStateInfo info = YXBaseAnimatorControl.getStateInfo(animator, 0, false);
        float t = info.normalizedTime;

        if (trueTime)
        {
            return t;
        }
        if (t > 0.9f)
        {
            t = 1;
        }
        return t;
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateName">动画名称</param>
    public static void playAnimationClip(Animator animator, string stateName)
    {
        // Zero transition duration switches at once; the clip name must match a state name.
        animator.CrossFade(stateName, 0);
    }


    /// <summary>
    /// 播放器控制器
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="stateName"></param>
    /// <param name="transitionDuration"></param>
    /// <param name="layer"></param>
    public static void playAnimationClip(Animator animator, string stateName, float transitionDuration, int layer)
    {
       
        animator.CrossFade(stateName, transitionDuration, layer);
    }

    /// <summary>
    /// 获取χ文件下动画的名称
    /// </summary>
    /// <param name="overrideController"></param>
    /// <param name="originalClip"></param>
    public static string[] getAnimatorControllerClipName(AnimatorOverrideController overrideController, bool originalClip = true)
    {
        // With no controller this returns null, so Update leaves AnimationClipName null and
        // ignores index changes.
        if (overrideController == null)
            return null;
        AnimationClipPair[] lis_controller_clip_list = overrideController.clips;
        string[] lis_controller_clip_name = new string[lis_controller_clip_list.Length];
        for (int i = 0; i < lis_controller_clip_list.Length; i++)
        {
            if (originalClip)
            {
                lis_controller_clip_name[i] = lis_controller_clip_list[i].originalClip.name;
            }
            else
            {
                // With originalClip false, the override clip's name is given where one is set,
                // otherwise the original clip's name.
                lis_controller_clip_name[i] = lis_controller_clip_list[i].overrideClip != null ? lis_controller_clip_list[i].overrideClip.name : lis_controller_clip_list[i].originalClip.name;
            }
        }
        return lis_controller_clip_name;
    }



    /// <summary>
    /// 设置χ文件下动画的名称
    /// </summary>
    /// <param name="overrideController"></param>
    /// <param name="originalClipName"></param>
    /// <param name="overrideClip"></param>
    public static void settAnimatorControllerClip(AnimatorOverrideController overrideController, string originalClipName, AnimationClip overrideClip)
    {
        if (originalClipName == null)
        {
            return;
        }

        // Keyed by the original clip's name.
        overrideController[originalClipName] = overrideClip;
    }

    /// <summary>
    /// 获取动画
    /// </summary>
    /// <param name="overrideController"></param>
    /// <param name="originalClipName"></param>
    public static AnimationClip getAnimationClip(AnimatorOverrideController overrideController, string originalClipName)
    {
        if (originalClipName == null)
        {
            return null;
        }
        return overrideController[originalClipName];
    }


    /// <summary>
    /// 播放器控制器
    /// </summary>
    /// <param name="overrideController"></param>
    /// <param name="originalClipIndex"></param>
    public static AnimationClip getAnimationClip(AnimatorOverrideController overrideController, int originalClipIndex)
    {
        // Indices follow the order of overrideController.clips; negative or too large indices give
        // null.
        if (originalClipIndex < 0)
        {
            return null;
        }
        AnimationClipPair[] lis_controller_clip_list = overrideController.clips;
        if (originalClipIndex < lis_controller_clip_list.Length)
        {
            return overrideController[lis_controller_clip_list[originalClipIndex].originalClip];
        }

        return null;
    }

    /// <summary>
    /// 播放器控制器
    /// </summary>
    /// <param name="overrideController"></param>
    /// <param name="originalClipIndex"></param>
    /// <param name="overrideClip"></param>
    public static void settAnimatorControllerClip(AnimatorOverrideController overrideController, int originalClipIndex, AnimationClip overrideClip)
    {
        // Negative or too large indices are ignored without any error.
        if (originalClipIndex < 0)
        {
            return;
        }
        AnimationClipPair[] lis_controller_clip_list = overrideController.clips;
        if (originalClipIndex < lis_controller_clip_list.Length)
        {
            overrideController[lis_controller_clip_list[originalClipIndex].originalClip] = overrideClip;
        }

        return;
    }

    /// <summary>
    /// 播放器控制器
    /// </summary>
    /// <param name="animator"></param>
    public static AnimatorOverrideController getAnimatorOverrideController(Animator animator)
    {
        AnimatorOverrideController r_overrideController = null;

        RuntimeAnimatorController controller = animator.runtimeAnimatorController;

        if (controller == null)
        {
            return null;
        }

        // A new wrapper is made on each call and affects playback only after it is passed to
        // setOverrideController; an animator without a controller gives null.
        r_overrideController = new AnimatorOverrideController() { name = controller.name, runtimeAnimatorController = controller };

        return r_overrideController;

    }


    /// <summary>
    /// 播放器控制器
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="overrideController"></param>
    public static void setOverrideController(Animator animator, AnimatorOverrideController overrideController)
    {
        animator.runtimeAnimatorController = overrideController;
    }
}
