using UnityEngine;

/// <summary>The gift bag screen; its buttons are in UI_gaodianwar_GiftBag_cn on the frame.</summary>
public class UI_gaodianwar_GiftBag : UI_gaodianwar_Screen
{
    public UI_gaodianwar_GiftBag(Scene scen1) : base(scen1)
    {
    }

    protected override void initFrame(GameObject frame)
    {
        UI_gaodianwar_GiftBag_cn cn = frame.GetComponentInChildren<UI_gaodianwar_GiftBag_cn>();
        if (cn != null) cn.giftbag = this;
    }
}
