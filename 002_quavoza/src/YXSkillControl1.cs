/// <summary>The effects a role shows for its normal attack; everything is in YXSkillControl.</summary>
public class YXSkillControl1 : YXSkillControl
{
}
