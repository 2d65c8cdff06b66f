/// <summary>The effects a role shows for its group attack; everything is in YXSkillControl.</summary>
public class YXSkillControl2 : YXSkillControl
{
}
