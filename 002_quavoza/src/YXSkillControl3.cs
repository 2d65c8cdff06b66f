/// <summary>The effects a role shows for its skill attack; everything is in YXSkillControl.</summary>
public class YXSkillControl3 : YXSkillControl
{
}
