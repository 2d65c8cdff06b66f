/*
 * Checks a resource server and then downloads resource groups through ResmgrNative, showing status
 * text on screen while it runs. updateRes or Start calls init, which starts two coroutines on
 * YXCanvas.canvas. checkServer fetches the version list. stopCheckServer is a five-second timeout
 * that reports failure if no reply has come. After a reply, BeginInit hands off to OnInitFinish,
 * then Download1, then DownLoadFinish. Status strings and flags set along this path are read each
 * frame by Update and OnGUI.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using quavoza;
using UnityEngine;

public class resdown : MonoBehaviour
{
    public static string mainTxt = "vercache.ver.txt";
    public static string mainFolder = "unityRes";
    private enum resdownstate
    {
        OnInitFinish=0,
        DownLoadFinish,
    }
    /// <summary>
    /// Base address for every request; init lets YXInitGame.setResUpdateHttpURL replace it before
    /// any request is made.
    /// </summary>
    private static string URL = "http://203.0.113.10/unityRes/";
    /// <summary>
    /// Groups to sync: "unityscript" plus the platform path from yxpublic.getPlathFormPath(-1).
    /// Both BeginInit and GetNeedDownloadRes receive this same list.
    /// </summary>
    private List<string> synFile()
    {
        List<string> keepDown = new List<string>();
        keepDown.Add("unityscript");
        string path = yxpublic.getPlathFormPath(-1);
        keepDown.Add(path);
        return keepDown;
    }

    /// <summary>
    /// Raised with 0 once initialisation succeeds and downloading has been started, and with 1 when
    /// all downloads finish.
    /// </summary>
    public event Action<int> Callback;
    /// <summary>
    /// Needs a GameObject named "initGame" carrying a resdown component. Assigning Callback
    /// replaces any earlier handler rather than adding to it.
    /// </summary>
    public static void updateRes(Action<int> updataCallBack)
    {
        GameObject obj=GameObject.Find("initGame");
        resdown res = obj.GetComponent<resdown>();
        res.enabled = true;
        res.Callback = updataCallBack;
        res.init();
   }
    private bool isStartRunUpdata;
    private bool showConnectToServer;
    private bool connectSuccess;
    private Coroutine checkTimeout;
    private Coroutine checkRun;
    [NonSerialized]
    public bool inGameInit;
    /// <summary>
    /// An empty response body counts as a failed connection, just like the timeout does.
    /// </summary>
    public IEnumerator checkServer()
    {
        strState2 = "连接服务器";
        showConnectToServer = true;
        string ip = URL + "/allver.ver.txt";
        WWW www = new WWW(ip);
        yield return www;
        var bytes = www.bytes;
        // The timeout is stopped as soon as the request returns, so it cannot report failure after
        // a reply has arrived.
        quavoza.YXCanvas.canvas.StopCoroutine(checkTimeout);
        if (bytes.Length == 0)
        {
            www.Dispose();
            yield return StartCoroutine(stopConnect());
        }
        else
        {
            connectSuccess = true;
            www.Dispose();
            strState2 = "获取版本更新";
            isStartRunUpdata = true;
            List<string> wantdownGroup = synFile();
            ResmgrNative.Instance.BeginInit(setInfo, URL, OnInitFinish, wantdownGroup, 100,true);
            ResmgrNative.Instance.TaskFail = DownLoadFail;
        }
        yield return 0;
    }
    public void setInfo(string str)
    {
        strState2 = str;
    }
    public IEnumerator stopCheckServer()
    {
        yield return new WaitForSeconds(5);
        yield return StartCoroutine(stopConnect());
    }
    /// <summary>
    /// Does nothing once connectSuccess is set. Otherwise it stops checkRun so a late reply cannot
    /// start the update, then waits one second so the message is visible before failing.
    /// </summary>
    IEnumerator stopConnect()
    {
        if (!connectSuccess)
        {
            quavoza.YXCanvas.canvas.StopCoroutine(checkRun);
            strState2 = "服务器维修中,请稍后再试";
            yield return new WaitForSeconds(1);
            DownLoadFail();
            Log.p("连不上服务器,中断连接");
            yield return 0;
        }
    }

    /// <summary>
    /// Queues every needed download. GetNeedDownloadRes fills downLoadCount by ref, and
    /// totalLoadCount keeps that starting figure for progress text.
    /// </summary>
    IEnumerator Download1(Action<string> infos)
    {

        ResmgrNative.Instance.taskState.Clear();
        List<string> wantdownGroup = synFile();

        downLoadCount = 0;
        totalLoadCount = 0;
        var downlist = ResmgrNative.Instance.GetNeedDownloadRes(wantdownGroup, ref downLoadCount);
         totalLoadCount= downLoadCount;
        int cc = 0;
        int ta = 100;
        int cc2 = 0;
        indown = true;
        foreach (var d in downlist)
        {
            if (infos != null)
            {
                infos("创建连接:"+(cc+1) + "/总计" + totalLoadCount);
                yield return new WaitForSeconds(0.01f);
            }
            bool vv = false;
            // The second argument is true after each ta items and for the last item. With 250
            // items and ta 100, items 101 and 250 get true, and ta is rerolled at item 101.
            if (cc2 == ta||cc==totalLoadCount-1)
            {
                vv = true;
                ta = 100 + MathC.getrandomInt(0, 100, true);
                cc2 = 0;
            }
            d.Download(onDown,vv);
            cc++;
            cc2++;
        }
        // Registered only after every item has been queued.
        ResmgrNative.Instance.WaitForTaskFinish(DownLoadFinish);
        yield return 0;
    }
    private int downLoadCount;
    private int totalLoadCount;
   /// <summary>
   /// Counts down once per completion callback without looking at ep. When the count reaches zero,
   /// it saves the group of the item that finished last.
   /// </summary>
   public void onDown(LocalVersion.ResInfo lr, Exception ep)
    {
        downLoadCount--;
        if (downLoadCount == 0)
        {
            ResmgrNative.Instance.verLocal.SaveGroup(lr.group);
            if (downLoadCount == 0)
            {
                Log.p("下完");
            }
        }
    }

    /// <summary>
    /// On error, the status text is cleared and Callback is never raised. On success, Callback(0)
    /// fires right after Download1 starts, long before files arrive.
    /// </summary>
    private void OnInitFinish(Exception err)
    {
        if (err == null)
        {
            StartCoroutine(Download1(setInfo));
        }
        else
        {
            strState2 = null;
            strState = null;
            DownLoadFail();
            return;
        }
        if (Callback != null)
        {
            Callback(0);
        }
    }
    /// <summary>
    /// Clearing both flags stops Update and OnGUI. Failure is then reported through
    /// YXInitGame.resdownFailAction and the "resdownFail" message.
    /// </summary>
    private void DownLoadFail()
    {
        isStartRunUpdata = false;
        showConnectToServer = false;
        Debuger.Log("找不到服务器", Debuger.USER.NO_EXIST_ERROR);
        if (YXInitGame.resdownFailAction != null)
        {
            YXInitGame.resdownFailAction();
        }
        Messenger.Broadcast("resdownFail");
    }
    /// <summary>
    /// The component disables itself only when a Callback is set.
    /// </summary>
    private void DownLoadFinish()
    {
        
        isStartRunUpdata = false;
        showConnectToServer = false;
        indown = false;
        strState2 = "更新完成";
        if (Callback != null)
        {
            Callback(1);
            enabled = false;
        }
        if (YXInitGame.resdownSuccessedAction != null)
        {
            YXInitGame.resdownSuccessedAction();
        }
        Messenger.Broadcast("resdownSuccessed");
    }
    private string strState3=string.Empty;
    private string strState=string.Empty;
    private string strState2 = string.Empty;

    /// <summary>
    /// Receives the current path from ResmgrNative.Update and strips the URL prefix from it.
    /// </summary>
    public void getLinkPath(string path)
    {
        strState3 = path;
        strState3 = MathC.replace(strState3, URL, string.Empty, false);
    }
    List<Texture2D> loadedTexs = new List<Texture2D>();
     private bool indown;

     /// <summary>
     /// Returns one dot for each whole or partial unit below hztime, so 2.3 gives three dots.
     /// hztime grows by frame time and wraps to 0 once it passes 5.
     /// </summary>
     private string gethz()
     {
         string hzs = string.Empty;
         for (int i = 0; i < hztime; i++)
         {
             hzs += "。";
         }
         hztime += Time.deltaTime;
         if (hztime > 5)
         {
             hztime = 0;
         }
         return hzs;
     }
     private float hztime;
     private long time1;
     private long startTime1;
    /// <summary>
    /// Drives ResmgrNative every frame, but only after checkServer has started the update.
    /// </summary>
    void Update()
    {
        if (!isStartRunUpdata)
        {
            return;
        }

        ResmgrNative.Instance.Update(getLinkPath);
        if (indown)
        {
            strState = "资源更新:" + ResmgrNative.Instance.taskState.downloadcount + " /总计" + totalLoadCount;
        }
    }
    /// <summary>
    /// The first call fixes the start time. 3725 elapsed seconds formats as 1时:2分:5秒.
    /// </summary>
    public string getTimes()
    {
        int h = 0;
        int m = 0;
        int s = 0;
        if (startTime1 == 0)
        {
            startTime1 = YXSystem.currentTimeMillis();
        }
        time1 = (YXSystem.currentTimeMillis() - startTime1) / 1000;
        int bb = (int)time1;
        s = bb % 60;
        m = (bb / 60) % 60;
        h = bb/3600;
        string ss = h + "时:" + m + "分:" + s + "秒";
        return ss;
    }
    /// <summary>
    /// The elapsed-time line sits one font height below centre and appears only once strState has
    /// text, so timing starts from that frame.
    /// </summary>
    void OnGUI()
    {
        if (!isStartRunUpdata && !showConnectToServer)
        {
            return;
        }
        YXGraphics.g.setColor(0xffffff, 255);
        YXGraphics.g.setFontSize(15);
        YXGraphics.g.drawStringShadow(0xffffff, 0, 0, strState2, Screen.width / 2, Screen.height / 2, 33,false);
        
        YXGraphics.g.drawStringShadow(0xffffff, 0, 0, strState, Screen.width / 2, Screen.height / 2,  17,false);
        if (strState != string.Empty)
        {
            YXGraphics.g.drawStringShadow(0xffffff, 0, 0, "耗时:(" + getTimes() + ")", Screen.width / 2, Screen.height / 2 + YXGraphics.g.getFontSize(), 17,false);
        }

    }

    /// <summary>
    /// Both coroutines run on YXCanvas.canvas, which is why they are stopped through that same
    /// object.
    /// </summary>
    private void init()
    {
        YXInitGame.setResUpdateHttpURL(ref URL);
        checkRun = quavoza.YXCanvas.canvas.StartCoroutine(checkServer());
        checkTimeout = quavoza.YXCanvas.canvas.StartCoroutine(stopCheckServer());
    }

    /// <summary>
    /// With inGameInit set, the check starts without updateRes, so Callback stays unset unless
    /// assigned elsewhere.
    /// </summary>
    void Start()
    {
        if (inGameInit)
        {
            init();
        }
    }
}
