using UnityEngine;

/// <summary>The main menu screen; its buttons are in UI_gaodianwar_MainMenu_cn on the frame.</summary>
public class UI_gaodianwar_MainMenu : UI_gaodianwar_Screen
{
    public UI_gaodianwar_MainMenu(Scene scen1) : base(scen1)
    {
    }

    protected override void initFrame(GameObject frame)
    {
        UI_gaodianwar_MainMenu_cn cn = frame.GetComponentInChildren<UI_gaodianwar_MainMenu_cn>();
        if (cn != null) cn.mainMenu = this;
    }
}
