using UnityEngine;

/// <summary>A hero standing in the main menu: tapping it makes it attack and opens the role screen.</summary>
public class MainUI_roleAI : MonoBehaviour
{
    /// <summary>Role type, 1 to 5.</summary>
    public int type;

    public void init(int index)
    {
        type = index + 1;
        GetComponent<GDW_Sprite>().setState(GDW_Sprite.SpriteState.stand, 2);
    }

    public void OnPointerClick()
    {
        GDW_Sprite sp = GetComponent<GDW_Sprite>();
        if (sp != null) sp.setState(GDW_Sprite.SpriteState.attack, 1);
        if (UI_gaodianwar_MainMenu_cn._instance != null) UI_gaodianwar_MainMenu_cn._instance.ShowRole();
    }
}
