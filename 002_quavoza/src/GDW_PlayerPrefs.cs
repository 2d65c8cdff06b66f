using System;
using UnityEngine;
using quavoza;

/// <summary>
/// The battle game's saved progress. init() loads it from PlayerPrefs once per run and hooks the
/// whole set into YXInitGame.SaveRecords, so it is written back whenever the game saves. Every value
/// is stored as a string under "yxgaodianwar_" + its name (arrays as comma-separated numbers).
/// </summary>
public static class GDW_PlayerPrefs
{
    public const string KEY_PREFIX = "yxgaodianwar_";
    const int ROLE_COUNT = 5;
    const int STAR_COUNT = 5;

    /// <summary>0 normal missions, 1 endless, 2 live mode (GDW_PublicDefine.restoreDefault).</summary>
    public static int gameType;
    public static int sceneIndex, oldSceneIndex;
    public static int energy, maxEnergy = 30;
    public static int money, maxMoney, diamond;
    /// <summary>Seconds until energy is full again; GDW_PublicDefine counts it down.</summary>
    public static float EnergyRestoreTime;
    /// <summary>Seconds per restore step and energy per step.</summary>
    public static int EnergyRestoreDelay = 300, EnergyRestoreValue = 1;
    /// <summary>Step of the new-player guide: 0 on a first run (the battle then shows its guide and
    /// sets 6); -1 means no guide is running.</summary>
    public static int newGuidIndex;
    public static int LiveModeCurWave, LiveModeMaxWave, curEndless;
    public static int killManCount, killBossCount;

    /// <summary>Per hero (type - 1): level and star level, both 1-based.</summary>
    public static int[] RolesLevel = fill(ROLE_COUNT, 1), starLevel = fill(ROLE_COUNT, 1);
    /// <summary>Mixing goods held (goods types 7 to 11) and the three skill buttons' charges.</summary>
    public static int[] mixGoods = new int[5], skillButtonTimes = new int[3];
    /// <summary>Stars cleared per star type, in total and at best in one tap.</summary>
    public static int[] killStarCount = new int[ROLE_COUNT], oneTimesKillStarCount = new int[ROLE_COUNT];
    /// <summary>Per hero: item bonus to attack, defend, life, critical and dodge.</summary>
    public static int[][] mixItemAttribute = fill2(ROLE_COUNT, 5);
    /// <summary>Per hero: which star-level outfits are owned (1 = owned).</summary>
    public static int[][] starLevelCloth = fill2(ROLE_COUNT, STAR_COUNT);

    // Skill strength per star level (index starLevel - 1), in percent: heal, stun chance, shield,
    // critical chance, dodge chance and damage over time. These are rules, not saved progress.
    public static readonly int[] lifeData = { 20, 25, 30, 35, 40 };
    public static readonly int[] pauseData = { 30, 35, 40, 45, 50 };
    public static readonly int[] defendData = { 50, 60, 70, 80, 100 };
    public static readonly int[] CriticalData = { 5, 8, 11, 14, 17 };
    public static readonly int[] DodgeData = { 5, 7, 9, 11, 13 };
    public static readonly int[] dotData = { 20, 25, 30, 35, 40 };

    static bool loaded;

    /// <summary>
    /// Loads the saved progress the first time it is called; later calls keep the values in memory.
    /// A first run starts from the public set (start money, energy restore time) with full energy.
    /// </summary>
    public static void init()
    {
        if (loaded)
        {
            return;
        }
        loaded = true;
        YXInitGame.SaveRecords += saveAll;
        int[] publicSet = (int[])mvs.getYXVar(yxvar.VAR_publicSet);
        if (publicSet != null && publicSet.Length > yxvar.PUBLIC_SET_energyAddTime)
        {
            money = publicSet[yxvar.PUBLIC_SET_MONEY];
            EnergyRestoreDelay = Math.Max(1, publicSet[yxvar.PUBLIC_SET_energyAddTime]);
        }
        energy = maxEnergy;
        gameType = load("gameType", gameType);
        sceneIndex = load("sceneIndex", sceneIndex);
        oldSceneIndex = load("oldSceneIndex", oldSceneIndex);
        energy = load("energy", energy);
        money = load("money", money);
        maxMoney = load("maxMoney", money);
        diamond = load("diamond", diamond);
        newGuidIndex = load("newGuidIndex", newGuidIndex);
        LiveModeCurWave = load("LiveModeCurWave", LiveModeCurWave);
        LiveModeMaxWave = load("LiveModeMaxWave", LiveModeMaxWave);
        curEndless = load("curEndless", curEndless);
        killManCount = load("killManCount", killManCount);
        killBossCount = load("killBossCount", killBossCount);
        load("RolesLevel", RolesLevel);
        load("starLevel", starLevel);
        load("mixGoods", mixGoods);
        load("skillButtonTimes", skillButtonTimes);
        load("killStarCount", killStarCount);
        load("oneTimesKillStarCount", oneTimesKillStarCount);
        for (int i = 0; i < ROLE_COUNT; i++)
        {
            load("mixItemAttribute" + i, mixItemAttribute[i]);
            load("starLevelCloth" + i, starLevelCloth[i]);
        }
    }

    /// <summary>Stores v as a string under "yxgaodianwar_" + key, the key GDW_PublicDefine reads back.</summary>
    public static void save(string key, long v)
    {
        PlayerPrefs.SetString(KEY_PREFIX + key, v.ToString());
    }

    static void save(string key, int[] v)
    {
        PlayerPrefs.SetString(KEY_PREFIX + key, string.Join(",", v));
    }

    static void saveAll()
    {
        save("gameType", gameType);
        save("sceneIndex", sceneIndex);
        save("oldSceneIndex", oldSceneIndex);
        save("energy", energy);
        save("money", money);
        save("maxMoney", maxMoney);
        save("diamond", diamond);
        save("newGuidIndex", newGuidIndex);
        save("LiveModeCurWave", LiveModeCurWave);
        save("LiveModeMaxWave", LiveModeMaxWave);
        save("curEndless", curEndless);
        save("killManCount", killManCount);
        save("killBossCount", killBossCount);
        save("RolesLevel", RolesLevel);
        save("starLevel", starLevel);
        save("mixGoods", mixGoods);
        save("skillButtonTimes", skillButtonTimes);
        save("killStarCount", killStarCount);
        save("oneTimesKillStarCount", oneTimesKillStarCount);
        for (int i = 0; i < ROLE_COUNT; i++)
        {
            save("mixItemAttribute" + i, mixItemAttribute[i]);
            save("starLevelCloth" + i, starLevelCloth[i]);
        }
        PlayerPrefs.Save();
    }

    static int load(string key, int def)
    {
        int v;
        return int.TryParse(PlayerPrefs.GetString(KEY_PREFIX + key), out v) ? v : def;
    }

    /// <summary>Overwrites the leading entries of array with the saved numbers, if any.</summary>
    static void load(string key, int[] array)
    {
        string s = PlayerPrefs.GetString(KEY_PREFIX + key);
        if (string.IsNullOrEmpty(s))
        {
            return;
        }
        string[] parts = s.Split(',');
        for (int i = 0; i < parts.Length && i < array.Length; i++)
        {
            int v;
            if (int.TryParse(parts[i], out v)) array[i] = v;
        }
    }

    static int[] fill(int n, int v)
    {
        int[] a = new int[n];
        for (int i = 0; i < n; i++) a[i] = v;
        return a;
    }

    static int[][] fill2(int n, int m)
    {
        int[][] a = new int[n][];
        for (int i = 0; i < n; i++) a[i] = new int[m];
        return a;
    }
}
