using System;
using UnityEngine;
using quavoza;

/// <summary>
/// Base of the battle game's prefab screens. A screen's frame is the prefab
/// gaodianwar/UI/&lt;class name&gt;.prefab, kept for reuse; it slides in when shown, and loading ends
/// when the slide does. A screen capture started from a screen (CaptureScreenToImage(index)) ends
/// by loading screen index behind the captured picture.
/// </summary>
public class UI_gaodianwar_Screen : YXbaseUIInterFace
{
    public const string UIFolder = "gaodianwar/UI/";

    public UI_gaodianwar_Screen(Scene scen1) : base(scen1, false, "", 0)
    {
    }

    public override void init(int type, Delegate sendNews1 = null)
    {
        scen.pc.homeKey = backKey;
        setUIGroupTo(UIFolder);
        setFrameTo(GetType().Name, false, null, true);
        openLoadOver();
        initFrame(curFrameObj);
        activeFrame(true);
        LoadingMoveUI();
    }

    /// <summary>Hooks the screen's frame up to this screen.</summary>
    protected virtual void initFrame(GameObject frame)
    {
    }

    public override void captureImageBack(object screenImage, object obj)
    {
        base.captureImageBack(screenImage, obj);
        setUITo((int)obj, 2, false, true, null, true, true);
    }
}
