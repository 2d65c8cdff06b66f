/*
 * A Unity component that adds Time.deltaTime to curTime each frame while isActive, until curTime
 * reaches maxTime. It then calls Over once and, if destroyTimer is set, removes itself.
 * createTimer attaches and configures it through setTimer, and reset, pause and stop change the
 * curTime and isActive fields that Update reads.
 */
using System;
using UnityEngine;

/// <summary>
/// 触发器：定时器，基于当前游戏运行时间，不考虑Pause等逻辑，在游戏暂停后时候timeScale会影响该倒计时
/// </summary>
public class YXTrigger_Timer : YXTrigger
{
    /// <summary>
    /// Elapsed seconds, compared against maxTime in Update.
    /// </summary>
    private float curTime;

    public float maxTime;
    public bool destroyTimer;
    public System.Action<YXTrigger_Timer> Over;
    public bool isActive = true;
    #region 函数private
    public override void Awake()
    {
        base.Awake();
    }
    #endregion

    // 重置计时器，使得从头开始计时
    public void reset() {
        // isActive is left unchanged, so a paused or stopped timer stays idle after reset.
        curTime = 0;
    }

    // 暂停计时，使得计时器不进行，状态不变
    public void pause() {
        // No method here sets isActive back to true; resuming means assigning the public field.
        isActive = false;
    }

    // 停止计时，使得计时器不进行，状态变成未开始计数
    public void stop(bool destroy = false) {
        curTime = 0;
        isActive = false;
        if(destroy)
            DestroyImmediate(this);
    }
    #region 外接参数
    // 创建触发器
    public static YXTrigger_Timer createTimer(GameObject gos, float maxTime, bool destroyTimer, System.Action<YXTrigger_Timer> Over) {
        YXTrigger_Timer item = gos.AddComponent<YXTrigger_Timer>();
        item.setTimer(maxTime, destroyTimer, Over);
        return item;
    }
    public void setTimer(float maxTime, bool destroyTimer, System.Action<YXTrigger_Timer> Over) {
        this.maxTime = maxTime;
        this.destroyTimer = destroyTimer;
        this.Over = Over;
    }
    #endregion
    public void Update()
    {
        // Once curTime reaches maxTime this branch is skipped, so Over fires at most once until
        // reset.
        if (isActive && curTime < maxTime)
        {
            curTime += Time.deltaTime;
            // Only with a callback does reaching maxTime fire (and remove the component when
            // destroyTimer is set); without one, counting just stops once curTime reaches maxTime.
            if (curTime >= maxTime && Over != null)
            {
                Over(this);
                if (destroyTimer)
                    DestroyImmediate(this);
            }
        }
    }
}
