/*
 * Holds up to four effect prefabs in Skill, plus a blunt replacement object, with parallel arrays
 * giving each slot's layer, birth and end position, trajectory, repeat count and play time.
 * cloneSkill and cloneBluntObject instantiate a prefab, restore its original name, multiply its
 * scale by sf and set its layer through MathC.setLayer, using either the given name or a default
 * from layersName.
 */
using UnityEngine;


/// <summary>
/// 攻击框-特效预设
/// </summary>
public class YXSkillControl : MonoBehaviour
{
    /// <summary>
    /// 特效在整个过程中的位置类型
    /// </summary>
    public enum YXSkillPos
    {
        SrcStand,
        SrcAttackRoot,
        TargetStand,
        TargetGroupStand,
        ScreenLeftTop,
        ScreenCenter,
    }
    /// <summary>
    /// 特效在整个过程中的轨迹
    /// </summary>
    public enum YXSkillOrbit
    {
        origin,
        srcToDes,
        straightLine,
        parabola,
    }
    /// <summary>
    /// 特效完备时需要替换的骰子
    /// </summary>
    public GameObject bluntObject = null;
    /// <summary>
    /// 最多个特效
    /// </summary>
    public GameObject[] Skill = new GameObject[4];
    /// <summary>
    /// 特效的层名
    /// </summary>
    public string[] layersName = new string[] { "dice", "YXSphere" };
    /// <summary>
    /// 特效的层下标
    /// </summary>
    public string[] layers = new string[] { "角色上方", "角色下方" };
    /// <summary>
    /// 特效层
    /// </summary>
    public int[] layersIndex = new int[] { 0, 1 };
    /// <summary>
    /// 特效的层
    /// </summary>
    public int[] SkillLayer = new int[4];
    /// <summary>
    /// 特效的出生位置
    /// </summary>
    public YXSkillPos[] Skill_BirthPos = new YXSkillPos[4];
    //特效的结束位置
    public YXSkillPos[] Skill_EndPos = new YXSkillPos[4];
    //特效的轨迹
    public YXSkillOrbit[] Skill_Orbit = new YXSkillOrbit[4];

    //特效播放的次数
    public int[] Skill_round = new int[4];
    /// <summary>
    /// These per-slot arrays share Skill's index, so they should stay the same length as Skill
    /// (four by default).
    /// </summary>
    public float[] playTimes = new float[4];


    void Start()
    {

    }

    #region///复制预设体
    public GameObject cloneSkill(int index, float sf = 2, string layerName = null)
    {
        // Returns null when Skill or the slot is empty; an index past the end of the array throws
        // instead of returning null.
        if (Skill == null || Skill[index] == null)
        {
            return null;
        }
        GameObject skill = GameObject.Instantiate(Skill[index]) as GameObject;
        // Instantiate appends "(Clone)" to the name; assigning it again keeps the prefab's name.
        skill.name = Skill[index].name;
        Vector3 scale = skill.transform.localScale;
        // Example: the default sf of 2 turns a prefab scale of (1,1,1) into (2,2,2).
        skill.transform.localScale = scale * sf;

        if (layerName != null)
        {
            quavoza.MathC.setLayer(skill, quavoza.MathC.getNameToLayer(layerName), true);
        }
        else
        {
            // SkillLayer holds an index into layersName, so a SkillLayer[index] of 1 selects
            // "YXSphere" and 0 selects "dice".
            quavoza.MathC.setLayer(skill, quavoza.MathC.getNameToLayer(layersName[SkillLayer[index]]), true);
        }
        return skill;

    }
    #endregion

    #region///复制骰子

    public GameObject cloneBluntObject(float sf = 2, string layerName = null)
    {
        if (bluntObject == null)
        {
            return null;
        }
        GameObject skill = GameObject.Instantiate(bluntObject) as GameObject;
        skill.name = bluntObject.name;
        Vector3 scale = skill.transform.localScale;
        skill.transform.localScale = scale * sf;

        if (layerName != null)
        {
            quavoza.MathC.setLayer(skill, quavoza.MathC.getNameToLayer(layerName), true);
        }
        else
        {
            // With no layer name given, the blunt object always goes on layersName[0], which is
            // "dice" by default.
            quavoza.MathC.setLayer(skill, quavoza.MathC.getNameToLayer(layersName[0]), true);
        }
        return skill;

    }
    #endregion

    // Update is called once per frame
    void Update()
    {

    }



}
