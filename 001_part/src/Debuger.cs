/*
 * Wraps Unity's console logging behind a global switch and a per-user bitmask filter. Every Log,
 * LogError and LogWarning call first checks EnableLog. Unless the caller passes USER.all, it then
 * tests the caller's bit in the shared layerMask before forwarding to UnityEngine.Debug. The
 * setUserLog overloads rewrite that mask, and the new filter applies from the next log call on.
 */
using UnityEngine;

/// <summary>
/// 重写Unity的Log方法
/// </summary>
public class Debuger
{
    //是否允许调试输出，发布时是否关闭
    public static bool EnableLog = true;


    /// <summary>
    /// Each value is a bit position in layerMask; an alias shares the bit of the value it equals,
    /// so enabling one enables its twin, and all (-1) bypasses filtering.
    /// </summary>
    public enum USER
    {
        all = -1,

        yuanx = 0,
        mmh = 1,
        pc = 2,
        swc = 3,
        zxy = 4,
        mlc = 5,

        user6 = 6,
        user7 = 7,
        uesr8 = 8,
        uer9 = 9,
        user10 = 10,
        user11 = 11,
        user12 = 12,
        user13 = 13,
        user14 = 14,
        user15 = 15,
        user16 = 16,
        user17 = 17,
        user18 = 18,
        user19 = 19,
        user20 = 20,
        user21 = 21,
        user22 = 22,
        user23 = 23,
        user24 = 24,
        user25 = 25,
        user26 = 26,
        user27 = 27,
        user28 = 28,
        user29 = 29,
        user30 = 30,

        // Names the game's files use: aliases of the users above or of spare slots.
        ALL = all,
        YuanXing = yuanx,
        YX = yuanx,
        ZhengXinyu = zxy,
        LINLOG = 20,
        caixiong = 21,
        Eric = 22,
        MuXian = 23,
        demo = 24,
        NO_EXIST_ERROR = 25,
        占位符 = 26,
        MONO = 27,
    }

    /// <summary>The engine's user, as Debuger.MONO.</summary>
    public const USER MONO = USER.MONO;

    /// <summary>
    /// Bit n set means user n may log; starting at -1 sets every bit, so all users log until
    /// setUserLog narrows it.
    /// </summary>
    static int layerMask = (int)USER.all;

    /// <summary>
    /// 输出构思体验优化调试信息
    /// </summary>
    public static void Log(object message, USER user = USER.all)
    {
        Log(message, null, user);
    }

    public static void Log(object message, UnityEngine.Object context, USER user = USER.all)
    {
        if (EnableLog == false)
            return;

        if (user != USER.all)
        {
            // For pc (2) the test is layerMask & 4; with the default mask of -1 the result is
            // nonzero and the message prints.
            if ((layerMask & (1 << ((int)user))) == 0)
                return;
        }

        UnityEngine.Debug.Log(message, context);
    }

    /// <summary>
	/// 输出构思体验优化调试信息 --- Error级别(jira).
	/// </summary>
	/// <param name="message">Message.</param>
	public static void LogError(object message, USER user = USER.all)
    {
        LogError(message, null, user);
    }

    public static void LogError(object message, UnityEngine.Object context, USER user = USER.all)
    {
        if (EnableLog == false)
            return;

        if (user != USER.all)
        {
            if ((layerMask & (1 << ((int)user))) == 0)
                return;
        }


        UnityEngine.Debug.LogError(message, context);
    }

    /// <summary>
    /// 输出构思体验优化调试信息 --- Warning级别(jira).
    /// </summary>
    /// <param name="message">Message.</param>
    public static void LogWarning(object message, USER user = USER.all)
    {
        LogWarning(message, null, user);
    }

    public static void LogWarning(object message, UnityEngine.Object context, USER user = USER.all)
    {
        if (EnableLog == false)
            return;

        if (user != USER.all)
        {
            if ((layerMask & (1 << ((int)user))) == 0)
                return;
        }

        UnityEngine.Debug.LogWarning(message, context);
    }

    /// <param name="showUserLog">是否显示log：value 是否显示 USER 的log</param>
    public static void setUserLog(USER user, bool showUserLog = true)
    {
        if (user == USER.all)
        {
            layerMask = (int)USER.all;
            return;
        }

        int u = 1 << (int)user;

        // true keeps only this user's bit and hides everyone else; false sets every bit but this
        // one, e.g. swc (3) gives ~8.
        if (showUserLog)
            layerMask = u;
        else
            layerMask = ~u;
    }

    public static void setUserLog(USER[] user)
    {
        // Replaces the whole mask; a null array, or one naming only all, restores logging for
        // everyone.
        layerMask = setLayerMask1(user);
    }

    /// <summary>
    /// 返回值 需要显示的layer
    /// </summary>
    private static int setLayerMask1(USER[] layer)
    {
        if (layer == null)
            return (int)USER.all;

        int layerMask = (int)USER.all;
        int layerIndex = 0;

        bool hasLayer = false;
        for (int i = 0; i < layer.Length; i++)
        {
            layerIndex = (int)layer[i];

            // all contributes no bit here, so it cannot widen a list of named users.
            if (layerIndex == (int)USER.all)
            {
                layerIndex = 0;
            }
            else
            {
                layerIndex = 1 << layerIndex;
                hasLayer = true;
            }

            // The first element replaces the -1 start rather than OR-ing into it, which would
            // leave every bit set; for [pc, swc] the result is 4 | 8 = 12.
            if (i == 0)
                layerMask = layerIndex;
            else
                layerMask |= layerIndex;
        }

        // An empty array, or one holding only all, chooses no bit, so every user is shown.
        if (hasLayer == false)
            layerMask = (int)USER.all;

        return layerMask;
    }
}
