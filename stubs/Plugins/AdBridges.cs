// Stand-in for the game's ad-SDK bridges (Google AdMob's demo script, AnZhi, BaiTong and the WanPu/default handler), not
// those SDKs: no network, no account. show(type, show) records the request and shows nothing. The game gates every
// call by YXInitGame.noAd() itself.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The ad requests made through the bridges, oldest first: bridge name, ad type, show or hide.</summary>
public static class AdRequests
{
    public struct Request { public string bridge; public int type; public bool show; }
    public static readonly List<Request> log = new List<Request>();
    internal static void Record(string bridge, int type, bool show)
    {
        log.Add(new Request { bridge = bridge, type = type, show = show });
        Debug.Log("[ad] " + bridge + " " + (show ? "show " : "hide ") + type + " (no ads in this build)");
    }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static void show(int type, bool show) { AdRequests.Record("AdMob", type, show); }
}

public static class AnZiFeiwWarControl
{
    public static void show(int type, bool show = true) { AdRequests.Record("AnZhi", type, show); }
}

public static class BaiTongControl
{
    public static void show(int type, bool show) { AdRequests.Record("BaiTong", type, show); }
}

public static class YXDefaultAD
{
    public static void show(int type, bool show) { AdRequests.Record("WanPu", type, show); }
}
