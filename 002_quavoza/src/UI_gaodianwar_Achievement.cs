using UnityEngine;

/// <summary>The achievement screen; its buttons are in UI_gaodianwar_Achievement_cn on the frame.</summary>
public class UI_gaodianwar_Achievement : UI_gaodianwar_Screen
{
    public UI_gaodianwar_Achievement(Scene scen1) : base(scen1)
    {
    }

    protected override void initFrame(GameObject frame)
    {
        UI_gaodianwar_Achievement_cn cn = frame.GetComponentInChildren<UI_gaodianwar_Achievement_cn>();
        if (cn != null) cn.achievement = this;
    }
}
