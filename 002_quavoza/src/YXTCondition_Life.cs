/// <summary>
/// Holds once the hero of RoleType falls to lifePercent of its max life or below. The battle hooks
/// YXOnLifeLose to that hero's life loss.
/// </summary>
public class YXTCondition_Life : YXBaseTriggerCondition
{
    public int RoleType;
    public int lifePercent = 50;

    public void YXOnLifeLose(GDW_Sprite sp)
    {
        if (sp.life * 100 <= sp.maxLife * lifePercent) setMet();
    }
}
