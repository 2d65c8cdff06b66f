/*
 * Shared UI and player-state helper that owns one notice popup, one loading overlay and the energy
 * regeneration clock. Start builds the popup and overlay only when their static fields are still
 * null, so every later instance reuses them. showNotice stores a payload and two callbacks in
 * static fields, and each button handler hides the popup, fires the stored callback once and then
 * clears it. Update drives restoreEnergy every frame, and restore1 credits offline time measured
 * by loadFromPlayerPrefs from the timestamp that saveToPlayerPrefs writes on
 * YXInitGame.SaveRecords. addGoodsToPackage turns item table rows into changes on GDW_PlayerPrefs
 * counters.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using quavoza;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.EventSystems;

public class GDW_PublicDefine : MonoBehaviour
{
    /// <summary>
    /// 加载条alpha
    /// </summary>
    public const float loadPrefab_alpha = 0.8f;
    /// <summary>
    /// Frame time gathered toward one second; restoreEnergy resets it to 0 on each whole-second
    /// tick.
    /// </summary>
    private float curEnergyTime;
    /// <summary>
    /// Whether the regeneration countdown has been set up for the current energy; clearing it makes
    /// the next frame call restore1 again.
    /// </summary>
    private bool isActive = false;
    /// <summary>
    /// Whole seconds counted since the last energy grant, compared against EnergyRestoreDelay.
    /// </summary>
    private float addEnergyTime;
    /// <summary>
    /// 计算从之前到现在经过的时间
    /// </summary>
    private float passTime;
    /// <summary>
    /// Offline seconds left over after whole delays were credited; it seeds addEnergyTime once and
    /// is then zeroed.
    /// </summary>
    private float initaddEnergyTime;
    public static GameObject noticePrefab;
    public static Transform noticePrefabAward;
    public static Action<object> noticeCloseCallBack;
    public static Action<object> noticeOkCallBack;
    public static GameObject zfbObject;
    public static GameObject wxObject;
    public static GameObject jfObject;
    public static Text jfzfText;
    /// <summary>
    /// One payload shared by all popups, so a new showNotice replaces whatever an unanswered popup
    /// was holding.
    /// </summary>
    static object callBackData;
    public static GameObject againButton;
    public static GameObject loadPrefab;
    public static YXNewUIYXMaskImageControl loadPrefab_ynmi;
    public static RawImage loadPrefab_ri;
    public static GameObject loadPrefab_img;

    /// <summary>
    /// Energy seen when the countdown was last set up; any change made elsewhere, such as spending
    /// or items, restarts the countdown.
    /// </summary>
    int oldEnergy;
    /// <summary>
    /// 将倒计时时间保存到本地
    /// </summary>
    public void saveToPlayerPrefs()
    {
        // Millisecond timestamp that loadFromPlayerPrefs later subtracts from the current time.
        GDW_PlayerPrefs.save("currentTimeMillis", YXSystem.currentTimeMillis());
    }
    /// <summary>
    /// 从本地读取倒计时
    /// </summary>
    public void loadFromPlayerPrefs()
    {
        string st = PlayerPrefs.GetString("yxgaodianwar_currentTimeMillis");
        // A missing or one-character string leaves passTime unchanged, so no offline time is
        // credited.
        if (st != null && st.Length > 1)
        {
            long lastTimeMillis = long.Parse(st);
            long timeDiff = YXSystem.currentTimeMillis() - lastTimeMillis;
            // A timestamp 90,000 ms old gives passTime 90 seconds.
            passTime = timeDiff / 1000f;
        }
    }

    void Start()
    {
        YXInitGame.SaveRecords += saveToPlayerPrefs;
        // Because the field is static, only the first instance to start builds the popup, and the
        // buttons stay bound to that instance's handlers.
        if (noticePrefab == null)
        {
            noticePrefab = yxpublic.Resources_LoadGameObject("gaodianwar/UI/UI_gaodianwar_Notice.prefab");
            noticePrefab.transform.SetParent(paintCanvas.getCanvasTransform(0, 4));
            RectTransform rt = noticePrefab.GetComponent<RectTransform>();
            rt.anchoredPosition = Vector2.zero;
            rt.name = "Notice";
            noticePrefabAward = noticePrefab.transform.FindChild("mianban/award");
            EventTriggerListener.Get(noticePrefab.transform.FindChild("1/guanbi").gameObject).onClick = YXOnButtonClose;
            EventTriggerListener.Get(noticePrefab.transform.FindChild("2/again").gameObject).onClick = YXOnButtonOk;
            zfbObject = noticePrefab.transform.FindChild("mianban/4/zfb").gameObject;
            wxObject = noticePrefab.transform.FindChild("mianban/4/wx").gameObject;
            jfObject = noticePrefab.transform.FindChild("mianban/4/jf").gameObject;
            jfzfText = jfObject.transform.FindChild("HeroName").GetComponent<Text>();
            EventTriggerListener.Get(zfbObject).onClick = YXOnButtonZFB;
            EventTriggerListener.Get(wxObject).onClick = YXOnButtonWX;
            EventTriggerListener.Get(jfObject).onClick = YXOnButtonJF;
            // All three payment buttons and the popup start hidden; showNotice decides which to
            // reveal.
            zfbObject.SetActive(false);
            wxObject.SetActive(false);
            jfObject.SetActive(false);
            noticePrefab.SetActive(false);
            againButton = noticePrefab.transform.FindChild("2/again").gameObject;
        }
        if (loadPrefab == null)
        {
            loadPrefab = yxpublic.Resources_LoadGameObject("gaodianwar/UI/UI_gaodianwar_Loading.prefab");
            loadPrefab.transform.SetParent(paintCanvas.getCanvasTransform(0, 4));
            RectTransform rt = loadPrefab.GetComponent<RectTransform>();
            rt.anchoredPosition = Vector2.zero;
            rt.name = "Loading";
            loadPrefab_ynmi = loadPrefab.GetComponentInChildren<YXNewUIYXMaskImageControl>();
            loadPrefab_ynmi.alpha = loadPrefab_alpha;
            loadPrefab_ri = loadPrefab.transform.FindChild("ScreenImg").GetComponent<RawImage>();
            loadPrefab_img = loadPrefab.transform.FindChild("Image").gameObject;
            loadPrefab.SetActive(false);
            // Scene-change paint hooks go to YXLoadUI, which calls userPaint and endPaint on this
            // instance.
            YXLoadUI.userPaint = userPaint;
            YXLoadUI.endPaint = endPaint;
        }
        // Runs after setup so passTime is ready before the first restoreEnergy reaches restore1.
        loadFromPlayerPrefs();
    }
    /// <summary>
    /// 显示或隐藏加载条（同时也可以设置截图）
    /// </summary>
    /// <param name="show"></param>
    /// <param name="texture"></param>
    public static void showLoading(bool show, Texture texture = null)
    {
        // Showing gives the translucent mask over the spinner image; hiding does not deactivate
        // the overlay but makes the mask opaque and shows the raw image, which holds a screenshot
        // if one was given.
        if (show)
        {
            loadPrefab.SetActive(true);
            setLoadAlpha(loadPrefab_alpha);
            loadPrefab_ri.gameObject.SetActive(false);
            loadPrefab_ynmi.gameObject.SetActive(true);
            loadPrefab_img.SetActive(true);
        }
        else
        {
            setLoadAlpha(1);
            loadPrefab_ri.gameObject.SetActive(true);
            loadPrefab_img.SetActive(false);
        }
        if (texture != null)
        {
            loadPrefab_ri.texture = texture;
        }
    }
    /// <summary>
    /// 设置加载条alpha
    /// </summary>
    /// <param name="alpha"></param>
    public static void setLoadAlpha(float alpha = 1)
    {
        // Returns early when called before any Start has created the overlay.
        if (loadPrefab == null)
        {
            return;
        }
        loadPrefab_ynmi.alpha = alpha;
    }
    /// <summary>
    /// 切换场景时加载图片显示
    /// </summary>
    /// <param name="g"></param>
    public void userPaint(YXGraphics g)
    {
        loadPrefab.SetActive(true);
    }
    /// <summary>
    /// 加载另一个场景时隐藏图片
    /// </summary>
    public void endPaint()
    {
        loadPrefab.SetActive(false);
        // Puts back the first texture from the YXResource on the same object, dropping any
        // screenshot set by showLoading.
        loadPrefab_ri.texture = loadPrefab_ri.GetComponent<YXResource>().allTextures[0];
        loadPrefab_img.SetActive(true);
    }

    /// <summary>
    /// 恢复默认游戏
    /// </summary>
    public static void restoreDefault()
    {
        // Only game types 1 and 2 restore sceneIndex from oldSceneIndex; every type ends at 0.
        if (GDW_PlayerPrefs.gameType == 2)
        {

            GDW_PlayerPrefs.sceneIndex = GDW_PlayerPrefs.oldSceneIndex;
        }
        else if (GDW_PlayerPrefs.gameType == 1)
        {
            GDW_PlayerPrefs.sceneIndex = GDW_PlayerPrefs.oldSceneIndex;
        }
        GDW_PlayerPrefs.gameType = 0;
    }
    /// <summary>
    /// 关闭弹出框
    /// </summary>
    public void YXOnButtonClose(GameObject go)
    {
        noticePrefab.SetActive(false);
        // Clearing after the call keeps a second click from firing it again; with no close
        // callback, callBackData stays until the next showNotice.
        if (noticeCloseCallBack != null)
        {
            noticeCloseCallBack(callBackData);
            callBackData = null;
            noticeCloseCallBack = null;
        }
    }
    /// <summary>
    /// 确定按钮回调函数
    /// </summary>
    public void YXOnButtonOk(GameObject go)
    {
        noticePrefab.SetActive(false);
        if (noticeOkCallBack != null)
        {
            noticeOkCallBack(callBackData);
            callBackData = null;
            noticeOkCallBack = null;
        }
    }

    /// <summary>
    /// Expects callBackData to be an int array of length at least four and writes 2 into index 3
    /// before passing it to the OK callback.
    /// </summary>
    public void YXOnButtonJF(GameObject go)
    {
        noticePrefab.SetActive(false);
        if (noticeOkCallBack != null)
        {
            int[] datasss = (int[])callBackData;
            datasss[3] = 2;
            noticeOkCallBack(datasss);
            callBackData = null;
            noticeOkCallBack = null;
        }
    }

    /// <summary>
    /// Same as the JF handler but writes 1 into index 3.
    /// </summary>
    public void YXOnButtonWX(GameObject go)
    {
        noticePrefab.SetActive(false);
        if (noticeOkCallBack != null)
        {
            int[] datasss = (int[])callBackData;
            datasss[3] = 1;
            noticeOkCallBack(datasss);
            callBackData = null;
            noticeOkCallBack = null;
        }
    }

    /// <summary>
    /// Passes callBackData on unchanged, unlike the WX and JF handlers.
    /// </summary>
    public void YXOnButtonZFB(GameObject go)
    {
        noticePrefab.SetActive(false);
        if (noticeOkCallBack != null)
        {
            noticeOkCallBack(callBackData);
            callBackData = null;
            noticeOkCallBack = null;
        }
    }
    /// <summary>
    /// Passing an instance of this as showNotice data turns on the award panel.
    /// </summary>
    public class YXNoticeDatas
    {
        public object data;
    }
    /// <summary>
    /// 物品包里添加物品
    /// </summary>
    /// <param name="goodsIndex"></param>
    /// <param name="count"></param>
    public static void addGoodsToPackage(int goodsIndex, int count)
    {
        // Rows of table 251 are indexed by goodsIndex minus one; column 0 is the category and
        // column 1 the amount. Example: row {6, 100} with count 3 adds 300 money.
        int[][] goodsInit = (int[][])mvs.getYXVar(251, true);
        int[] goodsUseNum = (int[])mvs.getYXVar(217, true);
        int goodsID = goodsIndex - 1;
        int[] goods = goodsInit[goodsID];
        // A row of just {-1} has no effect.
        if (goods.Length == 1 && goods[0] == -1)
            return;
        switch (goods[0])
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                // Slots 1 to 5; a goodsUseNum of 0 applies to all five, otherwise only to that
                // slot, so 3 touches only mixItemAttribute[2].
                for (int i = 1; i < 6; i++)
                {
                    if (goodsUseNum[goodsID] == 0 || goodsUseNum[goodsID] == i)
                        GDW_PlayerPrefs.mixItemAttribute[i - 1][goods[0]] += goods[1] * count;
                }
                break;
            case 5:
                GDW_PlayerPrefs.energy += goods[1] * count;
                break;
            case 6:
                GDW_PlayerPrefs.money += goods[1] * count;
                break;
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
                // Categories 7 to 11 map onto mixGoods indexes 0 to 4.
                GDW_PlayerPrefs.mixGoods[goods[0] - 7] += goods[1] * count;
                break;
            case 12:
                GDW_PlayerPrefs.diamond += goods[1] * count;
                break;
            case 13:
                // A bundle row lists pairs of item index and amount, each added by recursion with
                // its own amount, not multiplied by count.
                for (int i = 1; i < goods.Length; i += 2)
                {
                    addGoodsToPackage(goods[i], goods[i + 1]);
                }
                break;
            case 14:
                // Marks the single cloth numbered goods[1], counting from 1, as owned.
                for (int i = 1; i < 6; i++)
                {
                    if (goodsUseNum[goodsID] == 0 || goodsUseNum[goodsID] == i)
                        GDW_PlayerPrefs.starLevelCloth[i - 1][goods[1] - 1] = 1;
                }
                break;
            case 15:
                GDW_PlayerPrefs.skillButtonTimes[0] += goods[1] * count;
                break;
            case 16:
                GDW_PlayerPrefs.skillButtonTimes[1] += goods[1] * count;
                break;
            case 17:
                GDW_PlayerPrefs.skillButtonTimes[2] += goods[1] * count;
                break;
            case 18:
                // Marks cloths 1 through goods[1] as owned in each matching slot.
                for (int i = 1; i < 6; i++)
                {
                    if (goodsUseNum[goodsID] == 0 || goodsUseNum[goodsID] == i)
                        for (int j = 1; j <= goods[1]; j++)
                            GDW_PlayerPrefs.starLevelCloth[i - 1][j - 1] = 1;
                }
                break;
            case 19:
                // Adds the same amount to all five mixGoods entries.
                for (int i = 0; i < 5; i++)
                {
                    GDW_PlayerPrefs.mixGoods[i] += goods[1] * count;
                }
                break;
        }
    }
    /// <summary>
    /// 显示弹出框
    /// </summary>
    /// <param name="noticeString"></param>
    /// <param name="closeCallBack"></param>
    /// <param name="okCallBack"></param>
    /// <param name="data"></param>
    public static void showNotice(string noticeString, Action<object> closeCallBack, Action<object> okCallBack, object data)
    {
        // This title switches to the payment layout: three payment buttons shown, award panel and
        // again button hidden, body text cleared.
        if (noticeString.Equals("付费提示"))
        {
            zfbObject.SetActive(true);
            wxObject.SetActive(true);
            jfObject.SetActive(true);
            noticePrefabAward.gameObject.SetActive(false);
            againButton.SetActive(false);
            noticeString = string.Empty;
        }
        else
        {
            zfbObject.SetActive(false);
            wxObject.SetActive(false);
            jfObject.SetActive(false);
            againButton.SetActive(true);
            if (data != null && data is YXNoticeDatas)
            {
                noticePrefabAward.gameObject.SetActive(true);
            }
            else
            {
                noticePrefabAward.gameObject.SetActive(false);
            }
        }
        YXbaseUIInterFace.playAudio(0, null);
        Transform pt = noticePrefab.transform.parent;
        noticePrefab.transform.SetParent(pt);
        RectTransform rt = noticePrefab.GetComponent<RectTransform>();
        rt.anchoredPosition = Vector2.zero;
        // Overwrites any callbacks still waiting from an earlier popup.
        callBackData = data;
        noticeCloseCallBack = closeCallBack;
        noticeOkCallBack = okCallBack;
        Text notice1 = noticePrefab.transform.FindChild("3/Text_Info").gameObject.GetComponent<Text>();
        notice1.text = noticeString;
        noticePrefab.SetActive(true);
    }

    void Update()
    {
        restoreEnergy();
        // maxMoney keeps the highest money seen, checked once per frame.
        if (GDW_PlayerPrefs.maxMoney < GDW_PlayerPrefs.money)
        {
            GDW_PlayerPrefs.maxMoney = GDW_PlayerPrefs.money;
        }
    }
    /// <summary>
    /// 获取恢复整体时间
    /// </summary>
    /// <returns></returns>
    public static string getAllRestoreTime()
    {
        // Formats as minutes:seconds with zero-padded seconds; 125.7 truncates to 125 and gives
        // "2:05".
        if (GDW_PlayerPrefs.EnergyRestoreTime <= 0)
        {
            return string.Empty;
        }
        else
        {
            int time1 = (int)GDW_PlayerPrefs.EnergyRestoreTime;
            int minus = time1 / 60;
            int second = time1 % 60;
            if (second < 10)
            {
                return minus + ":" + 0 + "" + second;
            }
            else
            {
                return minus + ":" + second;
            }
        }
    }
    /// <summary>
    /// 恢复能量
    /// </summary>
    public void restoreEnergy()
    {
        if (GDW_PlayerPrefs.energy < GDW_PlayerPrefs.maxEnergy)
        {
            // On the first frame below max, or after energy changed elsewhere, recompute the total
            // time, seed the second counter from leftover offline seconds and skip ticking this
            // frame.
            if (isActive == false || oldEnergy != GDW_PlayerPrefs.energy)
            {
                oldEnergy = GDW_PlayerPrefs.energy;
                isActive = true;
                restore1();
                curEnergyTime = 0;
                addEnergyTime = initaddEnergyTime;
                initaddEnergyTime = 0;
                return;
            }
            // Ticks at most once per second; frame time beyond one second is dropped when
            // curEnergyTime resets to 0.
            if (curEnergyTime < 1)
            {
                curEnergyTime += Time.deltaTime;
                return;
            }
            addEnergyTime += 1;
            curEnergyTime = 0;
            // Every EnergyRestoreDelay ticks grants EnergyRestoreValue; the change in energy then
            // makes the next frame recompute through the branch above.
            if (addEnergyTime >= GDW_PlayerPrefs.EnergyRestoreDelay)
            {
                addEnergyTime = 0;
                GDW_PlayerPrefs.energy += GDW_PlayerPrefs.EnergyRestoreValue;
            }
            if (GDW_PlayerPrefs.EnergyRestoreTime > 0)
            {
                GDW_PlayerPrefs.EnergyRestoreTime -= 1;
            }
            else
            {
                // When the countdown has run out but energy is still below max, recompute it.
                isActive = false;
                restore1();
            }
        }
        else
        {
            // At or above max, the countdown is cleared once and then left alone.
            if (isActive == true)
            {
                //记得归零
                isActive = false;
                GDW_PlayerPrefs.EnergyRestoreTime = 0f;
            }
        }
    }

    private void restore1()
    {
        // Offline time is credited only once, since passTime is zeroed below even when energy was
        // already full.
        if (passTime > 0)
        {
            if (GDW_PlayerPrefs.energy < GDW_PlayerPrefs.maxEnergy)
            {
                // With passTime 250, delay 60 and value 1: getTime is 10, energy gains (int)(4.17)
                // = 4, and 10 seconds carry into the next grant.
                float getTime = (int)passTime % (int)GDW_PlayerPrefs.EnergyRestoreDelay;
                GDW_PlayerPrefs.energy += (int)((passTime / (int)GDW_PlayerPrefs.EnergyRestoreDelay) * (int)GDW_PlayerPrefs.EnergyRestoreValue);
                if (GDW_PlayerPrefs.energy > GDW_PlayerPrefs.maxEnergy)
                {
                    GDW_PlayerPrefs.energy = GDW_PlayerPrefs.maxEnergy;
                }
                initaddEnergyTime = getTime;
            }
            passTime = 0;
        }
        // Seconds until full is missing energy divided by value times delay; max 20, energy 16,
        // value 1, delay 60 gives 240. Energy above max makes this negative, so it is clamped to
        // 0.
        GDW_PlayerPrefs.EnergyRestoreTime = ((int)GDW_PlayerPrefs.maxEnergy - (int)GDW_PlayerPrefs.energy) / (float)GDW_PlayerPrefs.EnergyRestoreValue * (int)GDW_PlayerPrefs.EnergyRestoreDelay;
        if (GDW_PlayerPrefs.EnergyRestoreTime <= 0)
        {
            GDW_PlayerPrefs.EnergyRestoreTime = 0f;
        }
    }
    /// <summary>
    /// 获得成就图片
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public static Sprite getAchievementSprite(int itemId, string path = "gaodianwar/dynamicLoad/AchievementImg/")
    {
        // First looks for a sprite named item_<id> in the atlas png, then falls back to the other
        // createSprite overload with the per-item path, the vector (0,1) and the atlas .bytes
        // file.
        Sprite sprite = quavoza.Image.createSprite(path + "allimgs/allimg.png", "item_" + itemId);
        if (sprite == null)
        {
            sprite = quavoza.Image.createSprite(path + "item_" + itemId, new Vector2(0, 1), path + "allimgs/allimg.bytes", null);
        }
        return sprite;
    }
    /// <summary>
    /// 获得物品图片
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public static Sprite getItemSprite(int itemId, string path = "gaodianwar/dynamicLoad/ItemImg/")
    {
        // Same lookup as getAchievementSprite, with a different default folder.
        Sprite sprite = quavoza.Image.createSprite(path + "allimgs/allimg.png", "item_" + itemId);
        if (sprite == null)
        {
            sprite = quavoza.Image.createSprite(path + "item_" + itemId, new Vector2(0, 1), path + "allimgs/allimg.bytes", null);
        }
        return sprite;
    }
}
