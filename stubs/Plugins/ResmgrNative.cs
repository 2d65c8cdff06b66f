// Stand-in for the ResmgrNative resource updater (with its LocalVersion list) that resdown.cs drives, not that
// library: it reads the server's version list over HTTP (HttpClient), compares it with the local cache list, downloads
// the files that changed into the persistent data folder and reports progress. Callbacks run on the game's thread,
// from Update.
//
// Version list format (the server's <url>/allver.ver.txt and the local <persistentDataPath>/unityRes/vercache.ver.txt),
// UTF-8 text, one file per line, fields separated by '|':
//     group|name|hash|size
// group: the download group (e.g. "unityscript", or a platform folder such as "android"; compared without case);
// name: the file's path under the server url, which is also its path under <persistentDataPath>/unityRes/;
// hash: any version string (a content hash or a number), a file is downloaded when it differs from the local one;
// size: the file's size in bytes. Blank lines and lines starting with '#' are skipped.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

public class LocalVersion
{
    public class ResInfo
    {
        public string group, name, hash;
        public long size;

        /// <summary>Queues the download of this file; onDown gets it and null, or the error. saveVersion: write the local list after it.</summary>
        public void Download(Action<ResInfo, Exception> onDown, bool saveVersion)
        {
            ResmgrNative.Instance.Enqueue(this, onDown, saveVersion);
        }
    }

    public readonly Dictionary<string, ResInfo> files = new Dictionary<string, ResInfo>();
    public string path;

    public static LocalVersion Parse(string text)
    {
        LocalVersion v = new LocalVersion();
        foreach (string raw in text.Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            string[] f = line.Split('|');
            if (f.Length < 4) throw new FormatException("version list line needs group|name|hash|size: " + line);
            v.files[f[1]] = new ResInfo { group = f[0], name = f[1], hash = f[2], size = long.Parse(f[3]) };
        }
        return v;
    }

    public static LocalVersion Load(string path)
    {
        LocalVersion v = File.Exists(path) ? Parse(File.ReadAllText(path, Encoding.UTF8)) : new LocalVersion();
        v.path = path;
        return v;
    }

    /// <summary>Writes the list (all groups; group names the one that changed).</summary>
    public void SaveGroup(string group)
    {
        StringBuilder sb = new StringBuilder("# group|name|hash|size\n");
        foreach (ResInfo r in files.Values) sb.Append(r.group).Append('|').Append(r.name).Append('|').Append(r.hash).Append('|').Append(r.size).Append('\n');
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
    }
}

public class ResmgrNative
{
    public class TaskState
    {
        public int taskcount, downloadcount, failcount;
        public void Clear() { taskcount = downloadcount = failcount = 0; }
    }

    static ResmgrNative instance;
    public static ResmgrNative Instance { get { return instance ?? (instance = new ResmgrNative()); } }

    public const string remoteListName = "allver.ver.txt", localListName = "vercache.ver.txt", cacheFolderName = "unityRes";
    public readonly TaskState taskState = new TaskState();
    public LocalVersion verLocal, verRemote;
    /// <summary>Called once when a download fails.</summary>
    public Action TaskFail;
    public string url, cacheFolder;

    static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
    readonly ConcurrentQueue<Action> mainThread = new ConcurrentQueue<Action>();
    readonly Queue<Action> pending = new Queue<Action>();
    int maxTask = 1, active;
    bool failed;
    Action onTasksFinished;
    string currentLink;

    /// <summary>
    /// Reads the server list at url and the local list, then calls onInit (null, or the error). maxTask: downloads run
    /// at once. checkFiles: local entries whose file is gone from the cache folder count as not downloaded.
    /// </summary>
    public void BeginInit(Action<string> info, string url, Action<Exception> onInit, List<string> groups, int maxTask, bool checkFiles)
    {
        this.url = url.TrimEnd('/') + "/";
        this.maxTask = Math.Max(1, maxTask);
        cacheFolder = Path.Combine(Application.persistentDataPath, cacheFolderName);
        failed = false;
        if (info != null) info("读取版本列表");
        string listUrl = this.url + remoteListName;
        currentLink = listUrl;
        http.GetStringAsync(listUrl).ContinueWith(t => mainThread.Enqueue(() =>
        {
            Exception err = t.Exception != null ? t.Exception.GetBaseException() : null;
            if (err == null)
            {
                try
                {
                    verRemote = LocalVersion.Parse(t.Result);
                    verLocal = LocalVersion.Load(Path.Combine(cacheFolder, localListName));
                    if (checkFiles)
                        foreach (LocalVersion.ResInfo r in new List<LocalVersion.ResInfo>(verLocal.files.Values))
                            if (!File.Exists(Path.Combine(cacheFolder, r.name))) verLocal.files.Remove(r.name);
                    if (info != null) info("比较版本");
                }
                catch (Exception e) { err = e; }
            }
            onInit(err);
        }));
    }

    /// <summary>The server's files in groups that are missing locally or whose hash differs; count gets their number.</summary>
    public IEnumerable<LocalVersion.ResInfo> GetNeedDownloadRes(List<string> groups, ref int count)
    {
        List<LocalVersion.ResInfo> list = new List<LocalVersion.ResInfo>();
        if (verRemote != null)
            foreach (LocalVersion.ResInfo r in verRemote.files.Values)
            {
                if (!groups.Exists(g => string.Equals(g, r.group, StringComparison.OrdinalIgnoreCase))) continue;
                LocalVersion.ResInfo local;
                if (!verLocal.files.TryGetValue(r.name, out local) || local.hash != r.hash) list.Add(r);
            }
        count = list.Count;
        return list;
    }

    internal void Enqueue(LocalVersion.ResInfo res, Action<LocalVersion.ResInfo, Exception> onDown, bool saveVersion)
    {
        taskState.taskcount++;
        pending.Enqueue(() =>
        {
            string link = url + res.name, file = Path.Combine(cacheFolder, res.name);
            currentLink = link;
            active++;
            http.GetByteArrayAsync(link).ContinueWith(t =>
            {
                Exception err = t.Exception != null ? t.Exception.GetBaseException() : null;
                if (err == null)
                {
                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                        File.WriteAllBytes(file, t.Result);
                    }
                    catch (Exception e) { err = e; }
                }
                mainThread.Enqueue(() =>
                {
                    active--;
                    if (err == null)
                    {
                        taskState.downloadcount++;
                        verLocal.files[res.name] = new LocalVersion.ResInfo { group = res.group, name = res.name, hash = res.hash, size = res.size };
                        if (saveVersion) verLocal.SaveGroup(res.group);
                    }
                    else
                    {
                        taskState.failcount++;
                        if (!failed) { failed = true; if (TaskFail != null) TaskFail(); }
                    }
                    if (onDown != null) onDown(res, err);
                });
            });
        });
    }

    /// <summary>Calls onFinish once every queued download has ended, unless one failed (TaskFail was called instead).</summary>
    public void WaitForTaskFinish(Action onFinish)
    {
        onTasksFinished = onFinish;
    }

    /// <summary>Runs finished work's callbacks, starts queued downloads, and passes the address being fetched to linkPath.</summary>
    public void Update(Action<string> linkPath)
    {
        Action a;
        while (mainThread.TryDequeue(out a)) a();
        while (active < maxTask && pending.Count > 0) pending.Dequeue()();
        if (linkPath != null && currentLink != null) linkPath(currentLink);
        if (onTasksFinished != null && active == 0 && pending.Count == 0)
        {
            Action done = onTasksFinished;
            onTasksFinished = null;
            if (!failed) done();
        }
    }
}
