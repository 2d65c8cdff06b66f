/// <summary>
/// The battle's names for data-table slots read with mvs.getYXVar. They are the role table's slots
/// in yxvar (one row per role type, in the order of GDW_THEROLETYPE), so both names read the same
/// data: GDW_Sprite looks a role up in GDW_THEROLETYPE and reads the same row of the other tables.
/// </summary>
public static class YXVariable
{
    /// <summary>int[]: the role type of each row.</summary>
    public const int GDW_THEROLETYPE = yxvar.VAR_Role_RoleType;
    /// <summary>string[]: display name per row.</summary>
    public const int GDW_ROLENAME = yxvar.VAR_Role_Name;
    /// <summary>int[][] per row, one column per star level: base value (CONST) and growth per level (MOVE).</summary>
    public const int GDW_CONSTATTACK = yxvar.VAR_Role_AttackPoint;
    public const int GDW_MOVEATTACK = yxvar.VAR_Role_AttackPointUP;
    public const int GDW_CONSTDEFEND = yxvar.VAR_Role_DefendPoint;
    public const int GDW_MOVEDEFEND = yxvar.VAR_Role_DefendPointUP;
    public const int GDW_CONSTMAXLIFE = yxvar.VAR_Role_HealthPoint;
    public const int GDW_MOVEMAXLIFE = yxvar.VAR_Role_HealthPointUP;
    public const int GDW_CONSTCRITICAL = yxvar.VAR_Role_CriticalPoint;
    public const int GDW_MOVECRITICAL = yxvar.VAR_Role_CriticalPointUP;
    public const int GDW_CONSTDODGE = yxvar.VAR_Role_DodgePoint;
    public const int GDW_MOVEDODGE = yxvar.VAR_Role_DodgePointUP;
    /// <summary>int[]: the skill number of each row (also the list of skills GDW_SKILL searches).</summary>
    public const int GDW_SKILL_TYPE = yxvar.VAR_Skill_Type;
    public const int GDW_SKILL = yxvar.VAR_Skill_Type;
    /// <summary>int[]: rounds a skill lasts, indexed by skill number - 1.</summary>
    public const int GDW_SKILL_ROND = yxvar.VAR_Skill_Round;
    /// <summary>int[]: skill attack correction per row, in percent.</summary>
    public const int GDW_SKILL_ATTACK_AMEND = yxvar.VAR_Role_AttackAmend;
    /// <summary>int[][]: {min, max} targets of a group attack per row.</summary>
    public const int GDW_ATTCKENMEYS_COUNT = yxvar.VAR_Role_AttackManCount;
    /// <summary>int[][]: a row's skill specials; a hero's skill attack takes its kill-star bonus from it.</summary>
    public const int GDW_Skill_TheAd = yxvar.VAR_Role_SkillSpecial;
}
