/*
 * Holds game-wide constants and static switches for timing, card counts and testing. It has no
 * logic, and init has an empty body.
 */
using System.Collections.Generic;

/// <summary>
/// 游戏公共类
/// </summary>
public class yxpublicClass{

    /**最长游戏时间*/
    public const int              GAME_MAX_TIME_COMPUTER = 1;

    public const int              GAME_OVER_WAIT_TIME = 5;//游戏结束等待时间

    /// <summary>
    /// Unlike the const values, GAME_MAX_TIME is a static field and can be changed at run time.
    /// </summary>
    public static int             GAME_MAX_TIME = 50;

    /**剩余牌数记4这张地主牌。超过这张牌时，发show消息要去掉，防止抓包成功*/
    public const int              LEAVE_CARDS_COUNT = 0;

    /// <summary>
    /// const fields are copied into the referencing code at compile time, so changing one requires
    /// rebuilding that code.
    /// </summary>
    public const bool             onlyManControlCanActive = true;
    
    public const bool             CompuberAutoGiveUpCards = true;

    //===================================================================================
    ///<summary>
    /// 以下 内容是测试和调试用的
    /// </summary>
    //===================================================================================
    public static List<string>    systemAnnouncement = new List<string>()                    ; //测试专用公告字串
    public static string          systemPrompt = string.Empty                                ; //系统提示字串
    public static bool            isTestMode = false;     //是否为测试模式
    public static bool            isDebugMode = false;    //是否为调试模式

    public static bool            isDebugMode_fxq = false; 

    public static bool            printCards = false; //是否输出牌的结果

    public static int             setLandHolderIndex = -1; //设置地主是谁，-1为不设置

    public static bool            setCardsToUser = false;//设置玩家的牌为

    public static bool            testComputerAi = false;

    
    public static bool            XP = true;//是否为xp系统，测试新功能使用

    public static string          JHDEBUGDZ = string.Empty;
    
    public static string          JHDEBUGDZ2 = string.Empty;

    public static int             controlManIndex = 0;//哪个玩家座位号受控制

    public static bool            manUseHighAi    = false;//玩家采用高级ai

    public static bool            use13558814765 = false;

    public static bool            debug_autoGiveUP = false; //调试 自动不出牌
    
    
    /// <summary>
    /// Does nothing; every field takes its value from its initialiser.
    /// </summary>
    public static void init(){
        
    }
}
