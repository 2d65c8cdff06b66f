/*
 * Named integer slots and paths shared across the game, held in one class with no methods. The
 * VAR_ constants name positions 0 through 284 in a global variable list whose length YXVAR_TOTAL_
 * records. The static indexs array lists a separate ascending set of positions, from 0 to 275,
 * inside that same range. Every other group of constants is its own enumeration starting at zero,
 * so the same numbers recur across groups with unrelated meanings. Only indexs, VAR_FILEDATANAME
 * and YXVAR_TOTAL_ are mutable state; everything else is const and is copied into callers when
 * they compile.
 */
using UnityEngine;

/*  全局变量列表
    所有需要替换的全局变量列表.
    在替换之前需要预定义一个常量名
    例如: public const int VAR_spriteSpeed = 21;          // 敌人速度
    在需要替换的文件中这样调用:
        ...
        (256 % yxvar.VAR_spriteSpeed)
        ...
    在将来的工程中替换变量索引值在此文件中改.
    在整个游戏中只能有一个地方存储变量列表数组.
    请尽量遵守此约定

    版本兼容性约定:

        当文件格式在升级时刻尽量要求在文件结尾上添加.以免版本更新后数据列表不正确!
 */

public class yxvar
{
    //数组解释 0 maptoIndex  256 cutToIndex
    public static int[] indexs = {

//1
//////////////////////////////////////////////////////////////////////
////      Cut
//////////////////////////////////////////////////////////////////////

        0,1,2,3,4,5,6,7,8,
        10,11,12,

//2  数组解释 0 maptoIndex  256 cutToIndex
        36,37,
//3
        39,40,
//4
        42,43,
//5  数组解释 0 maptoIndex  256 cutToIndex
//6 minitype 256 maxType 
        45,48,
//7  数组解释 0:SpriteMapCutType 
//256:SpriteMapCutType 
        50,52,53,
//8  解释 0:SpriteSort   256:SpriteSortName
        54,56,
//9  解释 0:gameAreaCutType   256:gameAreaGridx
        57,62,63,
//解释 0:resImageSize01
        65,
//解释 0 destroyTotal  256:SpecialIntervalTypeTotal
        85,

//Y真 0 direction 256 moveSp 512 moveSpf 768 firstMoveSp
        87,88,
        93,
        102,103,
        112,113,
        122,123,
        124,
        130,
        138,

        144,
        145,

        146,147,
        151,
        152,153,
        154,
        170,171,
        173,174,

        222,

        258,
        265,
        275
    
        };

    /// <summary>
    /// Static rather than const, so any code can reassign this path at run time and every later
    /// reader sees the new value. Unlike the const root paths near the end of the class, it names a
    /// single file with its extension rather than a folder ending in a slash.
    /// </summary>
    public static string VAR_FILEDATANAME  = "Resources/MyBytes/yxvar.dat";
    /// <summary>
    /// The highest VAR_ constant below is VAR_warPublicChar at 284, so every VAR_ slot satisfies 0
    /// ≤ slot &lt; 285 and fits an array of this length; the largest entry in indexs, 275, fits as
    /// well. A new VAR_ entry numbered 285 would be out of range until this total is raised. Being
    /// a mutable static, the total can be changed at run time, unlike the const slot numbers.
    /// </summary>
    public static int YXVAR_TOTAL_ = 285;

 
    /// <summary>
    /// C# copies const values into every referencing assembly at compile time, so renumbering an
    /// existing VAR_ slot only reaches callers that are rebuilt. Slots 0 to 8 here also appear as
    /// the first nine entries of indexs.
    /// </summary>
    public const int VAR_mapIndexTo = 0;
    public const int VAR_cutIndexTo = 1;
    public const int VAR_cutMapcutType = 2;

    public const int VAR_menuSet = 3;
    public const int VAR_menuColor = 4;

    /// <summary>
    /// The four menu order slots run 5 to 8 as main select, main image, pause select, pause image,
    /// so each pause slot is its main-menu counterpart plus 2, e.g. VAR_mainMenuImageOrder 6 + 2 =
    /// 8 = VAR_PauseMenuImageOrder.
    /// </summary>
    public const int VAR_mainMenuSelectOrder = 5;
    public const int VAR_mainMenuImageOrder = 6;
    public const int VAR_PauseMenuSelectOrder = 7;
    public const int VAR_PauseMenuImageOrder = 8;
    public const int VAR_publicChar = 9;

    /// <summary>
    /// Slots 10, 11 and 12 have no VAR_ name; those numbers are listed in indexs instead, so the
    /// named sprite slots resume at 13.
    /// </summary>
    public const int VAR_spriteMapPos = 13;

    /// <summary>
    /// Slots 14 through 35 form one unbroken run of sprite properties, so VAR_spriteName + k names
    /// the k-th of them for k from 0 to 21; for example 14 + 7 = 21 = VAR_spriteSpeed, and 14 + 21
    /// = 35 = VAR_spriteAddLifeTime.
    /// </summary>
    public const int VAR_spriteName = 14;
    public const int VAR_spriteCanDestroy = 15;
    public const int VAR_spriteCType = 16;
    public const int VAR_spriteDisappear = 17;
    public const int VAR_spriteActionDirection = 18;
    public const int VAR_spriteActionType = 19;
    public const int VAR_spriteFirstActionTypeIndex = 20;

    public const int VAR_spriteSpeed = 21;          // 敌人速度
    public const int VAR_spriteDeadTypeIndex = 22;


    public const int VAR_spriteLinkName = 23;
    public const int VAR_spriteLife = 24;           // 敌人生命值
    public const int VAR_spriteAttack = 25;         // 敌人攻击力
    public const int VAR_spriteAttackArea = 26;     // 敌人攻击范围
    public const int VAR_spriteAttackDelay = 27;    // 敌人攻击间隔

    public const int VAR_spritePrice = 28;          // 敌人价格

    public const int VAR_spriteBulletType = 29;
    public const int VAR_spriteBulletBoom = 30;
    public const int VAR_spriteBulletDelay = 31;


    public const int VAR_spritePaintOrder = 32;
    public const int VAR_spriteDirection = 33;      // 敌人方向
    public const int VAR_spriteMoveDelay = 34;

    public const int VAR_spriteAddLifeTime = 35;

    /// <summary>
    /// Slots 36 and 37 are skipped before this one and appear in indexs; the same holds for 39 and
    /// 40 before VAR_spriteAttackLookArea and for 42 and 43 before VAR_publicSet.
    /// </summary>
    public const int VAR_spriteMoveType = 38;       //敌人移动形式，及面向方向ID


    public const int VAR_spriteAttackLookArea = 41;     // 敌人攻击视野范围



    /// <summary>
    /// This is a slot number in the variable list; the PUBLIC_SET_ constants further down are a
    /// separate numbering from 0 to 14. Both are plain int, so passing one where the other is
    /// expected compiles but addresses a different entry.
    /// </summary>
    public const int VAR_publicSet = 44;


    /// <summary>
    /// Slot 45 before this pair and slot 48 after it carry no VAR_ name and are listed in indexs;
    /// the MOVE_SP_TYPE_ values further down are type numbers, not slots.
    /// </summary>
    public const int VAR_spriteMoveSpType = 46;  //移动特效
    public const int VAR_spriteZoomSprite = 47;  //放大像素，让画面更清晰
    public const int VAR_resImgName = 49;

    /// <summary>
    /// Slots 50, 52 and 53 around the image entries have no VAR_ name and appear in indexs.
    /// </summary>
    public const int VAR_resImgCuts = 51;

    public const int VAR_resImgCutBuffer = 54;


    public const int VAR_scenMapIndex = 55;


    /// <summary>
    /// Slots 56 and 57 before the message block appear in indexs; the four message fields then run
    /// consecutively from 58 to 61, and 62 and 63 after them are in indexs again.
    /// </summary>
    public const int VAR_messageName = 58;
    public const int VAR_messagePrice = 59;
    public const int VAR_messageAttribute = 60;
    public const int VAR_messageEspData = 61;


    /// <summary>
    /// VAR_skillExp at 64 and VAR_skillMoney at 66 are not adjacent: 65 lies between them and is
    /// listed in indexs.
    /// </summary>
    public const int VAR_skillExp = 64;
    public const int VAR_skillMoney = 66;

    /// <summary>
    /// From 66 through 84 the slots run without gaps but mix skill, sprite and goods values;
    /// numeric order does not follow subject, e.g. VAR_skillResumeTime at 71 sits after the goods
    /// money and experience slots.
    /// </summary>
    public const int VAR_spriteExp = 67;
    public const int VAR_SpriteMoney = 68;
    public const int VAR_goodsMoney = 69;
    public const int VAR_goodsExp = 70;
    public const int VAR_skillResumeTime = 71;

    public const int VAR_goodsPriceName = 72;
    public const int VAR_goodsPricePercent = 73;

    public const int VAR_skillActionIndex = 74;

    public const int VAR_skillAuto = 75;

    /// <summary>
    /// The eight skill slots are consecutive, so skill n for n from 0 to 7 is VAR_skill0 + n; for n
    /// = 3 that gives 76 + 3 = 79 = VAR_skill3. An n of 8 would give 84, which is VAR_goodsIndex3,
    /// not a ninth skill.
    /// </summary>
    public const int VAR_skill0 = 76;
    public const int VAR_skill1 = 77;
    public const int VAR_skill2 = 78;
    public const int VAR_skill3 = 79;
    public const int VAR_skill4 = 80;
    public const int VAR_skill5 = 81;
    public const int VAR_skill6 = 82;
    public const int VAR_skill7 = 83;

    public const int VAR_goodsIndex3 = 84;


    /// <summary>
    /// Slot 85 before this one and slots 87 and 88 after it appear only in indexs.
    /// </summary>
    public const int VAR_yxnetShow = 86;

    /// <summary>
    /// The four 3D sprite slots 89 to 92 are consecutive, while VAR_spriteType3DspriteSize at 137
    /// and VAR_spriteType3DAnimationSpeed at 148 sit elsewhere, so stepping from 89 by one reaches
    /// only these four.
    /// </summary>
    public const int VAR_spriteType3D = 89;
    public const int VAR_spriteType3DFirstRotion = 90;
    public const int VAR_spriteType3DisStatic = 91;
    public const int VAR_spriteType3Dasynchronous = 92;

    /// <summary>
    /// The attack area fields repeat in three blocks with a stride of 10: a field of block b is its
    /// _0 value plus 10 × b. For example VAR_attackAreaSpeed_0 is 97, so block 2 gives 97 + 20 =
    /// 117 = VAR_attackAreaSpeed_2. Slot 93 before the first block is in indexs.
    /// </summary>
    public const int VAR_attackAreaSort_0 = 94;
    public const int VAR_attackAreaRate_0 = 95;
    public const int VAR_attackAreaDirection_0 = 96;
    public const int VAR_attackAreaSpeed_0 = 97;
    public const int VAR_attackAreaSpeedadd_0 = 98;
    public const int VAR_attackAreaSpeedadd1_0 = 99;
    public const int VAR_attackAreadisappear_0 = 100;
    public const int VAR_attackAreadchangecolor_0 = 101;

    /// <summary>
    /// Slots 102 and 103 between blocks 0 and 1 carry no VAR_ name and appear in indexs; with them
    /// the stride of 10 holds.
    /// </summary>
    public const int VAR_attackAreaSort_1 = 104;
    public const int VAR_attackAreaRate_1 = 105;
    public const int VAR_attackAreaDirection_1 = 106;
    public const int VAR_attackAreaSpeed_1 = 107;
    public const int VAR_attackAreaSpeedadd_1 = 108;
    public const int VAR_attackAreaSpeedadd1_1 = 109;
    public const int VAR_attackAreadisappear_1 = 110;
    public const int VAR_attackAreadchangecolor_1 = 111;

    /// <summary>
    /// Slots 112 and 113 sit the same way between blocks 1 and 2, and 122, 123 and 124 after block
    /// 2 are also in indexs.
    /// </summary>
    public const int VAR_attackAreaSort_2 = 114;
    public const int VAR_attackAreaRate_2 = 115;
    public const int VAR_attackAreaDirection_2 = 116;
    public const int VAR_attackAreaSpeed_2 = 117;
    public const int VAR_attackAreaSpeedadd_2 = 118;
    public const int VAR_attackAreaSpeedadd1_2 = 119;
    public const int VAR_attackAreadisappear_2 = 120;
    public const int VAR_attackAreadchangecolor_2 = 121;


    /// <summary>
    /// Slots 125 to 129 are consecutive; 130, which follows them, is listed in indexs.
    /// </summary>
    public const int VAR_attackscompose = 125;

    public const int VAR_attackskillexp = 126;
    public const int VAR_attackskillexpfile = 127;
    public const int VAR_attackskillexphitfile = 128;
    public const int VAR_attackskillplaystart = 129;

    public const int VAR_enemyskillmask = 131;
    public const int VAR_enemyskillreset = 132;
    /// <summary>
    /// The three pointer rest slots 133 to 135 are consecutive, so block b uses
    /// VAR_attackPointerRest_0 + b, matching the _0 to _2 numbering of the attack area blocks
    /// above.
    /// </summary>
    public const int VAR_attackPointerRest_0 = 133;
    public const int VAR_attackPointerRest_1 = 134;
    public const int VAR_attackPointerRest_2 = 135;

    public const int VAR_u0_spriteSkill = 136;

    public const int VAR_spriteType3DspriteSize = 137;

    /// <summary>
    /// The five screen slots run 139 to 143 without gaps; slot 138 before them is in indexs.
    /// </summary>
    public const int VAR_deviceWidth = 139;
    public const int VAR_deviceHeight = 140;
    public const int VAR_baseWidth = 141;
    public const int VAR_baseHeight = 142;
    public const int VAR_screenZoom = 143;

    /// <summary>
    /// Slots 144, 146 and 147 around this one are listed in indexs and have no VAR_ name.
    /// </summary>
    public const int VAR_musicBack = 145;



    public const int VAR_spriteType3DAnimationSpeed = 148;


    /// <summary>
    /// The server address and socket take adjacent slots 149 and 150; 151 and 152 after them appear
    /// in indexs.
    /// </summary>
    public const int VAR_server_ip = 149;
    public const int VAR_server_socket = 150;

    public const int VAR_uispAndUispresName = 153;



    /// <summary>
    /// The effect entries do not repeat with a fixed stride: the run type slots are 157, 161 and
    /// 166, four apart and then five apart, because VAR_Effect_data takes 165 between the second
    /// and third sets. A slot for set n therefore cannot be computed from set 0 with one
    /// multiplier; each has its own constant.
    /// </summary>
    public const int VAR_Effect_Id = 155;
    public const int VAR_Effect_name0 = 156;
    public const int VAR_Effect_runType0 = 157;
    public const int VAR_Effect_zoom0 = 158;
    public const int VAR_Effect_link0 = 159;
    public const int VAR_Effect_posName0 = 160;

    public const int VAR_Effect_runType1 = 161;
    public const int VAR_Effect_zoom1 = 162;
    public const int VAR_Effect_link1 = 163;
    public const int VAR_Effect_posName1 = 164;

    public const int VAR_Effect_data = 165;

    public const int VAR_Effect_runType2 = 166;
    public const int VAR_Effect_zoom2 = 167;
    public const int VAR_Effect_link2 = 168;
    public const int VAR_Effect_posName2 = 169;

    /// <summary>
    /// Slots 170, 171, 173 and 174 around VAR_yxGameName are in indexs.
    /// </summary>
    public const int VAR_yxGameName = 172;

    public const int VAR_MJ_fanExample = 175;


    public const int VAR_JM_comboTotal = 176;
    public const int VAR_JM_addCombo = 177;


    /// <summary>
    /// The level entries run 178 to 188 without gaps. Each item kind keeps a min and a max rate in
    /// adjacent slots, min first: 183 and 184 for misitem, 186 and 187 for noritem.
    /// </summary>
    public const int VAR_level_limit = 178;
    public const int VAR_level_coin = 179;
    public const int VAR_level_diamond = 180;
    public const int VAR_level_exp = 181;
    public const int VAR_level_misitem = 182;
    public const int VAR_misitem_ratemin = 183;
    public const int VAR_misitem_ratemax = 184;

    public const int VAR_level_noritem = 185;
    public const int VAR_noritem_ratemin = 186;
    public const int VAR_noritem_ratemax = 187;

    public const int VAR_level_produce_id = 188;
    /// <summary>
    /// The particle slots 189 to 206 continue straight into the Projecter, Achievement and Item
    /// slots, so the run from 189 through 221 has no gap; slot 222 after it is in indexs.
    /// </summary>
    public const int VAR_particle_name = 189;
    public const int VAR_particle_layer = 190;
    public const int VAR_particle_z = 191;
    public const int VAR_particle_rotion = 192;
    public const int VAR_particle_loop = 193;
    public const int VAR_particle_handDestroy = 194;
    public const int VAR_particle_AllTime = 195;
    public const int VAR_particle_ParticleScalerSize = 196;
    public const int VAR_particle_Length = 197;
    public const int VAR_particle_ImageSize = 198;
    public const int VAR_particle_CameraSize = 199;
    public const int VAR_particle_EffectSize = 200;
    public const int VAR_particle_RunVelocity = 201;
    public const int VAR_particle_RunDeltaTime = 202;
    public const int VAR_particle_RestTime = 203;
    public const int VAR_particle_YXEffectOnDestroy = 204;
    public const int VAR_particle_id = 205;
    public const int VAR_particle_isTempletType = 206;

    /// <summary>
    /// The name and folder slots alternate, name then folder, so each folder is its name + 1 and
    /// VAR_Projecter_name2 is VAR_Projecter_name + 2.
    /// </summary>
    public const int VAR_Projecter_name = 207;
    public const int VAR_Projecter_Folder = 208;
    public const int VAR_Projecter_name2 = 209;
    public const int VAR_Projecter_Folder2 = 210;

    public const int VAR_Achievement_index = 211;
    public const int VAR_Achievement_Name = 212;
    public const int VAR_Achievement_Type = 213;
    public const int VAR_Achievement_GoldPrice = 214;


    public const int VAR_Item_Index = 215;
    public const int VAR_Item_Name = 216;
    public const int VAR_Item_Type = 217;
    public const int VAR_Item_Unlock = 218;
    public const int VAR_Item_Price = 219;
    public const int VAR_Item_Mix = 220;
    public const int VAR_Item_Resource = 221;


    public const int VAR_Mission_EnemyGroup1 = 223;
    public const int VAR_Mission_Density = 224;
    public const int VAR_Mission_Gold = 225;
    public const int VAR_Mission_Diamond = 226;
    public const int VAR_Mission_BoxCount = 227;
    public const int VAR_Mission_BoxID = 228;
    public const int VAR_Mission_Resource = 229;

    /// <summary>
    /// Role stats come in pairs, with the base value at an even slot and its UP value one above it,
    /// e.g. VAR_Role_AttackPoint 232 and VAR_Role_AttackPointUP 233; the pattern holds from 232 to
    /// 241.
    /// </summary>
    public const int VAR_Role_RoleType = 230;
    public const int VAR_Role_Name = 231;
    public const int VAR_Role_AttackPoint = 232;
    public const int VAR_Role_AttackPointUP = 233;
    public const int VAR_Role_DefendPoint = 234;
    public const int VAR_Role_DefendPointUP = 235;
    public const int VAR_Role_HealthPoint = 236;
    public const int VAR_Role_HealthPointUP = 237;
    public const int VAR_Role_CriticalPoint = 238;
    public const int VAR_Role_CriticalPointUP = 239;
    public const int VAR_Role_DodgePoint = 240;
    public const int VAR_Role_DodgePointUP = 241;
    public const int VAR_Role_Info = 242;
    public const int VAR_Role_Resource = 243;

    /// <summary>
    /// From 244 onward Skill, Role, Item, Achievement and Mission slots are interleaved, so a
    /// slot's number says nothing about its subject and each must be reached through its own
    /// constant.
    /// </summary>
    public const int VAR_Skill_Name = 244;
    public const int VAR_Skill_Type = 245;
    public const int VAR_Role_SkillSpecial = 246;
    public const int VAR_Role_AttackAmend = 247;
    public const int VAR_Role_AttackManCount = 248;
    public const int VAR_Role_BossType = 249;
    public const int VAR_Skill_Round = 250;
    public const int VAR_Item_Effect = 251;
    public const int VAR_Achievement_Condition = 252;
    public const int VAR_Item_Info = 253;
    public const int VAR_Item_ShopType = 254;
    public const int VAR_Item_Discount = 255;
    public const int VAR_Mission_Energy = 256;
    public const int VAR_Mission_Trigger = 257;

    /// <summary>
    /// Slot 258 before the talk entries, 265 before VAR_Item_buyTimes and 275 before the sound
    /// entries are the last three values in indexs.
    /// </summary>
    public const int VAR_Talk_Data = 259;
    public const int VAR_Talk_Mission = 260;
    public const int VAR_Talk_Trigger = 261;

    public const int VAR_Award_Type = 262;
    public const int VAR_Award_Package = 263;

    public const int VAR_Mission_FirstChess = 264;
    public const int VAR_Item_buyTimes = 266;

    public const int VAR_warPublicDefine = 267;

    public const int VAR_Mission_BossType = 268;

    public const int VAR_Role_ChangeType = 269;
    public const int VAR_Award_EndlessPackage = 270;

    public const int VAR_Mission_anger = 271;
    public const int VAR_Mission_INfo = 272;
    public const int VAR_Mission_Level = 273;
    public const int VAR_Role_ModeType = 274;

    public const int VAR_Sound_Name = 276;
    public const int VAR_Sound_Info = 277;
    public const int VAR_Sound_Loop = 278;

    public const int VAR_Sound_volume = 279;

    public const int VAR_Achievement_Resource = 280;

    public const int VAR_GameUIIndexName = 281;
    public const int VAR_Mission_FirstAnger = 282;
    public const int VAR_Mission_angerSkill2 = 283;

    /// <summary>
    /// VAR_warPublicChar is the highest slot, 284, which is YXVAR_TOTAL_ − 1; a slot numbered 285
    /// would need the total raised to 286 to stay in range.
    /// </summary>
    public const int VAR_warPublicChar = 284;

//////////////////////////////////////////////////////////////////////
////      movesp小地图 敌人定义             开始
//////////////////////////////////////////////////////////////////////
    // _SPRITE_INDEX_
    //----------------------------------------

    public const int PUBLIC_SET_MAX_LIFE = 0;           // 最大生命

    /// <summary>
    /// The PUBLIC_SET_ constants number 0 to 14 on their own, apart from the VAR_ slots;
    /// PUBLIC_FOLDER at 14 drops the SET prefix but continues the same sequence.
    /// </summary>
    public const int PUBLIC_SET_FIRSTSCENE = 1;         // 开始的地图索引

    public const int PUBLIC_SET_BULLET_BASE = 2;        // 子弹索引基数
    public const int PUBLIC_SET_MAX_BULLET_TOTAL_INDEX = 3;// 最多子弹总数

    public const int PUBLIC_SET_240_Map_SRC = 4;        // 240分辨率底图原始路径 -
    public const int PUBLIC_SET_240_Map_DES = 5;        // 240分辨率底图最后路径 -
    public const int PUBLIC_SET_128_Map_DES = 6;        // 128分辨率底图最后路径 -
    public const int PUBLIC_SET_ZOOM_240_MAPIMG = 7;        // 240分辨率底图压缩比例 -
    public const int PUBLIC_SET_ZOOM_128_MAPIMG = 8;        // 128分辨率底图压缩比例 -

    public const int PUBLIC_SET_MONEY = 9;              //开始金钱
    public const int PUBLIC_SET_energyAddTime = 10;     //体力时间
    public const int PUBLIC_SET_baoxiang = 11;          //宝箱价格

    public const int PUBLIC_SET_Price = 12;             //价格系数

    public const int PUBLIC_SET_monsterFlashTime = 13;    
    public const int PUBLIC_FOLDER = 14;

    /// <summary>
    /// Sprite kind indices run 0 to 15; the trailing comments mark the player at 9, a building at
    /// 10, a bullet at 11 and a civilian at 13, so the monster indices are not one contiguous
    /// range.
    /// </summary>
    public const int _SPRITE_INDEX_XIAONANHAI = 0;              //怪
    public const int _SPRITE_INDEX_default = 1;                 //怪
    public const int _SPRITE_INDEX_QIANGBING = 2;               //怪
    public const int _SPRITE_INDEX_GONGSHOU = 3;                //怪
    public const int _SPRITE_INDEX_ZHONGJIA = 4;                //怪
    public const int _SPRITE_INDEX_XINZHANG = 5;                //怪
    public const int _SPRITE_INDEX_BINGDONGGONGJIAN = 6;        //怪
    public const int _SPRITE_INDEX_CIKE = 7;                    //怪
    public const int _SPRITE_INDEX_JINJIAWUSHI = 8;             //怪

    public const int _SPRITE_INDEX_JIANXIN = 9;                 //玩家

    public const int _SPRITE_INDEX_MEN = 10;                    //建筑
    public const int _SPRITE_INDEX_ZIDAN = 11;                  //子弹

    public const int _SPRITE_INDEX_SHUBOSS = 12;                    //最大的怪
    public const int _SPRITE_INDEX_XIAOZHU = 13;                    //平民
    public const int _SPRITE_INDEX_MOGU = 14;                   //怪

    public const int _SPRITE_INDEX_YEZHUREN = 15;                   //普通怪


//------------------------------------------------------------
    public const int _SPRITE_MOVE_LAND = 0;         //移动方式  陆地
    /// <summary>
    /// The move type is a two-value choice, land 0 and air 1, numbered apart from the sprite
    /// indices above.
    /// </summary>
    public const int _SPRITE_MOVE_AIR = 1;          //移动方式  天空

//////////////////////////////////////////////////////////////////////
////      movesp小地图 敌人定义             结束
//////////////////////////////////////////////////////////////////////
    public const int PUBLIC_Char_noprompt = 0;
    /// <summary>
    /// The PUBLIC_Char_ entries run from 0 to 77 with no gaps, so a table indexed by them needs at
    /// least 78 entries; PUBLIC_Char_PVSTR_zsy3 at 77 is the last.
    /// </summary>
    public const int PUBLIC_Char_gameNoGoods = 1;
    public const int PUBLIC_Char_gameWin = 2;
    public const int PUBLIC_Char_gameStart = 3;
    public const int PUBLIC_Char_gameOver = 4;

    public const int PUBLIC_Char_connectnomorediskspace = 5;
    public const int PUBLIC_Char_connectnosuccess = 6;
    public const int PUBLIC_Char_connecting = 7;
    public const int PUBLIC_Char_connectingdown = 8;


    public const int PUBLIC_Char_sceneNoOpen = 9;

    public const int PUBLIC_Char_startGame = 10;
    public const int PUBLIC_Char_continueGame = 11;
    public const int PUBLIC_Char_setGame = 12;
    public const int PUBLIC_Char_help = 13;
    public const int PUBLIC_Char_about = 14;
    public const int PUBLIC_Char_quit = 15;
    public const int PUBLIC_Char_connectshow = 16;
    public const int PUBLIC_Char_ranktop = 17;
    public const int PUBLIC_Char_scene = 18;
    public const int PUBLIC_Char_gameback = 19;
    public const int PUBLIC_Char_gomain = 20;
    public const int PUBLIC_Char_buttonMenu = 21;
    public const int PUBLIC_Char_buttonBuy = 22;
    public const int PUBLIC_Char_buttonUpdata = 23;
    public const int PUBLIC_Char_char1 = 24;
    public const int PUBLIC_Char_char2 = 25;
    public const int PUBLIC_Char_char3 = 26;
    public const int PUBLIC_Char_rankindex = 27;
    public const int PUBLIC_Char_score = 28;
    public const int PUBLIC_Char_gameNameTop = 29;
    public const int PUBLIC_Char_gameNameBottom = 30;
    public const int PUBLIC_Char_changeSoundState = 31;
    public const int PUBLIC_Char_scoreClear = 32;
    public const int PUBLIC_Char_buttonChange = 33;
    public const int PUBLIC_Char_newGame = 34;
    public const int PUBLIC_Char_suggest = 35;
    public const int PUBLIC_Char_gamebuy = 36;
    public const int PUBLIC_Char_buyok = 37;
    public const int PUBLIC_Char_nomoneny = 38;
    public const int PUBLIC_Char_nomoregoods = 39;
    public const int PUBLIC_Char_allprice = 40;
    public const int PUBLIC_Char_goodsprice = 41;

    public const int PUBLIC_Char_noGoods = 42;
    /// <summary>
    /// Goods names take 43 to 49, so goods name n is PUBLIC_Char_goodsName0 + n for n from 0 to 6;
    /// n = 7 would give 50, which is PUBLIC_Char_baseByAttack.
    /// </summary>
    public const int PUBLIC_Char_goodsName0 = 43;
    public const int PUBLIC_Char_goodsName1 = 44;
    public const int PUBLIC_Char_goodsName2 = 45;
    public const int PUBLIC_Char_goodsName3 = 46;
    public const int PUBLIC_Char_goodsName4 = 47;
    public const int PUBLIC_Char_goodsName5 = 48;
    public const int PUBLIC_Char_goodsName6 = 49;
    

    public const int PUBLIC_Char_baseByAttack = 50;

    public const int PUBLIC_Char_fgcd = 51;
    public const int PUBLIC_Char_goMainMenu = 52;
    public const int PUBLIC_Char_quitApp = 53;

    public const int PUBLIC_Char_maxMoney = 54;
    public const int PUBLIC_Char_buySuccessed = 55;
    public const int PUBLIC_Char_buyFail = 56;

    public const int PUBLIC_Char_maxZi = 57;

    public const int PUBLIC_Char_gameexp = 58;
    public const int PUBLIC_Char_gameexp2 = 59;
    public const int PUBLIC_Char_gameexp3 = 60;

    public const int PUBLIC_Char_jieshuan = 61;

    public const int PUBLIC_Char_fuhuo1 = 62;

    public const int PUBLIC_Char_ybsuccessed = 63;
    public const int PUBLIC_Char_ybsuccessed2 = 64;
    public const int PUBLIC_Char_xiulian = 65;
    public const int PUBLIC_Char_buttonSelect = 66;

    public const int PUBLIC_Char_ybsuccessed3 = 67;

    public const int PUBLIC_Char_buttonNext = 68;

    public const int PUBLIC_Char_buttonCZ = 69;


    public const int PUBLIC_Char_PVSTR_openmusictisi = 70;
    public const int PUBLIC_Char_PVSTR_gook = 71;
    public const int PUBLIC_Char_PVSTR_goqx = 72;
    public const int PUBLIC_Char_PVSTR_makeing = 73;
    public const int PUBLIC_Char_PVSTR_goback = 74;
    public const int PUBLIC_Char_PVSTR_zsy1 = 75;
    public const int PUBLIC_Char_PVSTR_zsy2 = 76;
    public const int PUBLIC_Char_PVSTR_zsy3 = 77;

    /// <summary>
    /// These three values are their own numbering, even though 0 and 1 also appear among the
    /// _SPRITE_INDEX_ constants with other meanings.
    /// </summary>
    public const int _ADAPTATION_128_BULLETINDEX_ = 10;//128下的子弹类型
    public const int _ADAPTATION_128_HEROINDEX_ = 0;
    public const int _ADAPTATION_128_ENEMYINDEX_ = 1;

    /// <summary>
    /// This total equals the number of MOVE_SP_TYPE_ values below, 0 to 3, so a valid type t
    /// satisfies 0 ≤ t &lt; 4; adding a MOVE_SP_TYPE_4 needs the total raised to 5.
    /// </summary>
    public const int MOVE_SP_TYPE_TOTAL = 4;//特殊特技

    public const int MOVE_SP_TYPE_0 = 0;//运算模式
    public const int MOVE_SP_TYPE_1 = 1;//多面动画
    public const int MOVE_SP_TYPE_2 = 2;
    public const int MOVE_SP_TYPE_3 = 3;

    public const int MAP_DIRECTION_45_ = 0;//地图移动方式 斜向45度

    //----------------------------------------
//=======================================================
/////////////////////////////////////////////////////////////////////
////     fdj       开始
/////////////////////////////////////////////////////////////////////
    public const int mr_fdj = 0;

    /// <summary>
    /// The mr_ image indices from 0 to 39 and the block after them from 40 to 91 form one gapless
    /// sequence, so ui_numberLife at 91 is the highest image index and 92 is the next free one.
    /// </summary>
    public const int mr_mainmenuback = 1;
    public const int mr_mainmenutitle = 2;
    public const int mr_mainmenutitle176 = 3;
    public const int mr_mainmenushow = 4;
    public const int mr_mainmenubutton = 5;
    public const int mr_menuselectchar = 6;
    public const int mr_mainmenuselectarrow = 7;
    public const int mr_leftrightbuttonback = 8;
    public const int mr_buttonchar = 9;
    public const int mr_pausemenubutton = 10;
    public const int mr_setchar = 11;
    public const int mr_setsoundcloseopenchar = 12;
    public const int mr_arrow1 = 13;
    public const int mr_gameintroductioncorner = 14;
    public const int mr_gameintroductionframe = 15;
    public const int mr_gameintroductionbody = 16;
    public const int mr_gametisicorner = 17;
    public const int mr_gametisiframe = 18;
    public const int mr_gametisibody = 19;
    public const int mr_gametitle = 20;
    public const int mr_gameback = 21;
    public const int mr_gamepauseback = 22;
    public const int mr_gametaskbottom = 23;
    public const int mr_gametasktop = 24;
    public const int mr_gameintroductioncorner2 = 25;
    public const int mr_gameintroductionframe2 = 26;
    public const int mr_menuselectsign = 27;
    public const int mr_topratedchar = 28;
    public const int mr_topratedselectnumber = 29;
    public const int mr_topratednumber = 30;
    public const int mr_downlog = 31;
    public const int mr_volumechar = 32;
    public const int mr_number1 = 33;
    public const int mr_win1 = 34;
    public const int mr_over1 = 35;
    public const int mr_cj1 = 36;
    public const int mr_mainmenucorner = 37;
    public const int mr_titletop1 = 38;
    public const int mr_zhezhao = 39;


    //////////////////////////////////////////////////////////////////////////
    ///  高屏战争
    ///////////////////////////////////////////////////////////////////////////
    public const int ic_01 = 40;
    public const int u_02_w01 = 41;
    public const int ic_06 = 42;
    public const int u_box_wb02 = 43;
    public const int u_05 = 44;
    public const int s_01 = 45;
    public const int wb_06 = 46;
    public const int s_02 = 47;
    public const int wb_07 = 48;
    public const int wb_04 = 49;
    public const int u_box_01 = 50;
    public const int u_box_02 = 51;
    public const int u_box_03 = 52;
    public const int ch_01 = 53;
    public const int u_box_min_01 = 54;
    public const int u_box_min_top = 55;
    public const int u_box_min_top_wb01 = 56;
    public const int ic_05 = 57;
    public const int u_06_num = 58;
    public const int fgf = 59;
    public const int fgf2 = 60;
    public const int u_box_wb03 = 61;
    public const int wb_02 = 62;
    public const int i_01 = 63;
    public const int wb_05 = 64;
    public const int u_10 = 65;
    public const int u_07_ch01 = 66;
    public const int u_11 = 67;
    public const int u_11a = 68;
    public const int u_08 = 69;
    public const int ic_02 = 70;
    public const int u_09 = 71;
    public const int ic_03 = 72;
    public const int u_12 = 73;
    public const int ic_04 = 74;
    public const int u_13 = 75;
    public const int u_07 = 76;
    public const int u_07_wb01 = 77;
    public const int yxalpha = 78;
    public const int u_22 = 79;
    public const int u_box_wb01 = 80;
    public const int u_19 = 81;
    public const int u_06 = 82;
    public const int u_box_min_wb01 = 83;
    public const int wb_01 = 84;
    public const int fgf3 = 85;
    public const int u_box_m_01 = 86;
    public const int u_box_m_02 = 87;
    public const int u_box_m_03 = 88;
    public const int renkoushangxian = 89;
    public const int u_06_wb01 = 90;

    public const int ui_numberLife = 91;

    /////////////////////////////////////////////////////////////////////
    ////     fdj       结束
    /////////////////////////////////////////////////////////////////////

    public const int mainMenu_startGame = 0;
    /// <summary>
    /// Main menu item identifiers run 0 to 14 with no gaps, fifteen in all.
    /// </summary>
    public const int mainMenu_continueGame = 1;
    public const int mainMenu_setKey = 2;
    public const int mainMenu_setGame = 3;
    public const int mainMenu_help = 4;
    public const int mainMenu_about = 5;
    public const int mainMenu_selectScene = 6;
    public const int mainMenu_quit = 7;

    public const int mainMenu_showOther = 8;
    public const int mainMenu_topRated = 9;
    public const int mainMenu_connect = 10;

    public const int mainMenu_view = 11;
    public const int mainMenu_moreGame = 12;
    public const int mainMenu_moreResDown = 13;

    public const int mainMenu_LogIn = 14;

    /// <summary>
    /// Pause menu identifiers 0 to 8 reuse numbers from the main menu set with different meanings,
    /// e.g. 1 is pauseMenu_setGame here but mainMenu_continueGame there, so a value from one set
    /// means something else in the other.
    /// </summary>
    public const int pauseMenu_goBack = 0;   //返回游戏
    public const int pauseMenu_setGame = 1;  //游戏设置
    public const int pauseMenu_help = 2;     //游戏帮助
    public const int pauseMenu_buy = 3;     //游戏购买
    public const int pauseMenu_newGame = 4;
    public const int pauseMenu_goMainMenu = 5;    //返回主菜单
    public const int pauseMenu_moreResDown = 6;
    public const int pauseMenu_view = 7;    //排行榜
    public const int pauseMenu_heroXL = 8;



    /// <summary>
    /// Connection status codes run 0 to 22 without gaps, ending with GAME_TYPE_ERROR; the message
    /// type constants that follow reuse the same numbers, so a status and a message type cannot be
    /// told apart by value alone.
    /// </summary>
    public const int CANT_LINK_CLIENT = 0;//无法连接  client
    public const int CLIENT_INPUTSTREAM_ERROR = 1;//client传入流接收错误
    public const int CLIENT_OUTPUTSTREAM_ERROR = 2;
    public const int CANT_LINK_SERVER_OUTTIME = 3;

    public const int SERVER_INPUTSTREAM_ERROR = 4;
    public const int SERVER_OUTPUTSTREAM_ERROR = 5;

    public const int CLIENT_LINK_SERVER_SUCCESS = 6;
    public const int SERVER_LINK_CLIENT_SUCCESS = 7;

    public const int WAIT_CLIENT_LINK_SERVER = 8;

    public const int SERVER_CLOSE_IN_WAIT = 9;
    public const int CLIENT_DISCONNECTION_SERVER = 10;

    public const int SERVER_Address_already_in_use = 11;

    public const int NOTONGBU = 12;

    public const int CONNECT_TIME_OUT = 13;

    public const int CLIENT_SEND_SUCCESS = 14;

    public const int SERVER_MAX_MAN = 15;

    public const int CONNECT_ING = 16;

    public const int CLIENT_LINK_SERVER_CONNECTING = 17;
    public const int CLIENT_CANCEL_CLOSETIME = 18;
    public const int CANT_LINK_SERVER = 19;
    public const int SERVER_DONT_ALLOW_CONNECT = 20;
    public const int RECEIVE_ERROR = 21;

    //如果客户端发来的上传数据类型不一致时服务器发送此状态通知客户端。
    public const int GAME_TYPE_ERROR = 22;


//网络 socket  类型

    public const int TYPE_LOGIN = 0;                //CS  [0 登录请求数据; 0 用户名; 1 密码;]
    //                                              SC  [0 登录请求数据  ;0 玩家id ;1 状态;]
    //                                              [ 1 状态; ]
    public const int TYPE_CONNECTED = 1;            //CS
    //                                          SC  [0 连接请求数据 ;0 设备最多可连接几个用户;  1 设备上已经连接几个用户; 2 定时通道时间 0时不发心跳包; 3 chanel name][ 1 状态; ]
    public const int TYPE_GAMESTART = 2;            //CS  [0 开始请求数据; 0 游戏类型 ; 1 当前房间人数; 2 需要几个人; 3 账号表名; 4 数据库表名; 5 可不可以上传数据[0可1不可] ;6 设置断线后离开时间0无限 ]
    //                                          SC  [0 开始请求数据;0 通知是否断线 ;]
    //                                              [ 1 状态; ]
    public const int TYPE_SUBMITTED = 3;        //CS
    //                                          SC  [0 注册请求数据;0 通知是否成功 1 消息;]
    //                                              [ 1 状态; ]
    public const int TYPE_VERIFICATION = 4;     // CS 
    //                                          SC  [0 验证请求数据;0 通知是否成功 1 消息;]
    //                                              [ 1 状态; ]
    public const int TYPE_SYNCHRONOUSDATA = 5;  //CS  [0 上传同步数据ID;  1...数据;]
    //                                          SC  [0 下载同步数据ID;  1...数据  2 玩家id]
    //                                              [1 状态;]

    public const int TYPE_GAME_SYNCHRONOUSDATA = 6;  //CS  [0 上传同步数据ID;  1...数据;]
    //                                          SC  [0 下载同步数据ID;  1...数据  2 玩家id]
    //                                              [1 状态;]

    public const int TYPE_HEARTBEAT = 7;//CS
    //                                          SC
    public const int TYPE_CSUSERATTRIBUTE = 8;//CS  [0 上传用户属性数据]
    //                                          SC
    public const int TYPE_USERDISCONNECT = 9;//CS
    //                                          SC

    public const int TYPE_SCUSERATTRIBUTE = 10;//  CS
    //                                          SC  [0 下载用户属性数据 0玩家ID]
    //                                              [1 状态;]

    //client单方面不想连接服务器并关闭通道时发送此通知。
    public const int TYPE_CLOSECONNECTED = 11;

    //在上传大量数据时接通此类型。
    public const int TYPE_SYNCHRONOUSDATAADDING = 12;

    //当大量数据上传完毕时接通此类型。
    public const int TYPE_SYNCHRONOUSDATAADDOVER = 13;


    //所有玩家完成指定的步骤后，由当前出牌玩家发送接通此类型。
    public const int TYPE_CS_TURN_INTO_LANDHOLDER = 14;


    //所有玩家完成指定的步骤后，由当前出牌玩家发送接通此类型。
    public const int TYPE_CS_ABANDONMENT_LANDHOLDER = 15;


    //服务器发送地主是谁 0是第0序列的玩家
    public const int TYPE_SC_WHOISDIZU = 16;



    //地主摸牌放置自己面前 0  3 张牌
    public const int TYPE_SC_GETDIZU = 17;

    //CS
    //玩家放弃出牌
    public const int TYPE_CS_GIVEUPCARD = 18;
    //SC
    //通知其他玩家该玩家放弃出牌
    public const int TYPE_SC_GIVEUPCARD = 19;


    //SC
    //0 游戏结束
    public const int TYPE_SC_GAMEOVER = 20;

    //创建一个角色
    //[0 角色ID;]
    public const int TYPE_SC_GAME_CREATEPLAYER = 21;

    //更新角色元属性
    //[0 角色ID; 1 角色金钱; 2 角色倍率;]
    public const int TYPE_SC_GAME_PLAYERATTRIBUTE_UPDATE = 22;

    //开始游戏
    //[none]
    public const int TYPE_SC_GAME_GAMESTART = 23;

    //角色操作1
    //SC 发送结果
    public const int TYPE_SC_GAME_PLAYEROPERATE_TYPE1 = 24;

    //角色操作2
    //SC 发送结果
    public const int TYPE_SC_GAME_PLAYEROPERATE_TYPE2 = 25;



    /// <summary>
    /// UI screen identifiers run 0 to 25; _UISP_MAINMENU_ at 25 comes after the gaodianwar group,
    /// so the highest value does not carry that group's prefix.
    /// </summary>
    public const int _UISP_dfj_main = 0;
    public const int _UISP_dfj_help = 1;
    public const int _UISP_Game1_fm = 2;
    public const int _UISP_example = 3;
    public const int _UISP_MOVEMAP_ = 4;
    public const int _UISP_BIGMAP_ = 5;
    public const int _UISP_example_GameCover = 6;
    public const int _UISP_example_GamePlay = 7;

    public const int _UISP_gaodianwar_MainMenu = 8;
    public const int _UISP_gaodianwar_GamePlay = 9;
    public const int _UISP_gaodianwar_Achievement = 10;
    public const int _UISP_gaodianwar_GiftBag = 11;
    public const int _UISP_gaodianwar_RoleShow = 12;
    public const int _UISP_gaodianwar_Shop = 13;
    public const int _UISP_gaodianwar_LeveFailure = 14;
    public const int _UISP_gaodianwar_LeveWin = 15;
    public const int _UISP_gaodianwar_LeveInfo = 16;
    public const int _UISP_gaodianwar_BigMap = 17;
    public const int _UISP_gaodianwar_LiveMode = 18;
    public const int _UISP_gaodianwar_EndlessMode = 19;
    public const int _UISP_gaodianwar_RoleGift = 20;
    public const int _UISP_gaodianwar_RoleMode = 21;
    public const int _UISP_gaodianwar_GameCover = 22;
    public const int _UISP_gaodianwar_Help = 23;
    public const int _UISP_gaodianwar_History = 24;
    public const int _UISP_MAINMENU_ = 25;

    /// <summary>
    /// Resource layer indices run 0 to 21 with no gaps; RES_INDEX_AEGIS at 21 is the highest.
    /// </summary>
    public const int RES_INDEX_START_LAER = 0;
    public const int RES_INDEX_CENTER_LAER = 1;
    public const int RES_INDEX_END_LAER = 2;
    public const int RES_INDEX_STATE_LAER = 3;
    public const int RES_INDEX_OTHER_LAER = 4;
    public const int RES_INDEX_BUY_LAER = 5;
    public const int RES_INDEX_SCENE_LAER = 6;
    public const int RES_INDEX_GOODS_LAER = 7;
    public const int RES_INDEX_PUBLIC_LAER = 8;
    public const int RES_INDEX_FIGHTOVER_LAER = 9;
    public const int RES_INDEX_FIGHTWINUP_LAER = 10;
    public const int RES_INDEX_FIGHTFAIL_RELIVE_LAER = 11;
    public const int RES_INDEX_LOGIN_AWARD = 12;
    public const int RES_INDEX_PVP_SNATCH = 13;
    public const int RES_INDEX_SHOP = 14;//商城
    public const int RES_INDEX_TREASURE_CASE = 15;
    public const int RES_INDEX_EQUIPMENT_ICON = 16;
    public const int RES_INDEX_MAININGERFACE_RES = 17;
    public const int RES_INDEX_EQUIPMENT = 18;
    public const int RES_INDEX_ACTIVITY = 19;
    public const int RES_INDEX_BACKPACK = 20;
    public const int RES_INDEX_AEGIS = 21;//护盾

    /// <summary>
    /// Game UI frame identifiers run 0 to 64 without gaps across all the blocks below, despite the
    /// rule lines between them, so GAMEUIFRAME_PVP_MAGIC_CIRCLE at 64 is the highest and a table
    /// keyed by frame needs 65 entries.
    /// </summary>
    public const int GAMEUIFRAME_MOVEMAP = 0;//移动地图
    public const int GAMEUIFRAME_WORLDMAP = 1;//世界地图
    public const int GAMEUIFRAME_TOWN_1 = 2;
    public const int GAMEUIFRAME_HERO_ATTRIBUTE = 3;
    public const int GAMEUIFRAME_SCENE_SELECT = 4;
    public const int GAMEUIFRAME_SCENE_INTRODUCTION = 5;
    public const int GAMEUIFRAME_BUY = 6;
    public const int GAMEUIFRAME_ATTACKWITHMONSTER = 7;
    public const int GAMEUIFRAME_WIN = 8;
    public const int GAMEUIFRAME_WIN_UP = 9;
    public const int GAMEUIFRAME_FAIL_RELIVE = 10;
    public const int GAMEUIFRAME_FAIL = 11;

    public const int GAMEUIFRAME_LOGIN_AWARD = 12;//登陆奖励界面
    public const int GAMEUIFRAME_LOGIN_AWARD_GUIDE = 13;//登陆奖励提示界

    public const int GAMEUIFRAME_PVP_SNATCH = 14;//PVP夺取界面

    public const int GAMEUIFRAME_AWARD_MIXTURE = 15;//豪华自选大礼包

    public const int GAMEUIFRAME_SNATCH = 16;//夺取界面

    public const int GAMEUIFRAME_SHOP_GOODS = 17;

    public const int GAMEUIFRAME_SHOP_CHARGING_FOR_GAMES = 18;//游戏充值界面

    public const int GAMEUIFRAME_SHOP_PROMPT = 19;

    public const int GAMEUIFRAME_SHOP_PROMPT2 = 20;



    public const int GAMEUIFRAME_TREASURE_CASE = 21;//藏宝阁

    public const int GAMEUIFRAME_ACTIVITY_INTRODUCTION = 22;//活动介绍页面

    public const int GAMEUIFRAME_ACTIVITY_TOP_LIST = 23;//活动排行榜

    /////////////////////////////////////
    public const int GAMEUIFRAME_EQUIPMENT = 24;//装备 

    public const int GAMEUIFRAME_EVOLUTION = 25;//进化

    public const int GAMEUIFRAME_ACTIVITY_AWARD = 26;//活动领取奖励

    /////////////////////////////////////
    public const int GAMEUIFRAME_AEGIS_INTRODUCTION = 27;//护盾装备界面

    public const int GAMEUIFRAME_AEGIS_SELECT = 28;//护盾镶嵌页面

    public const int GAMEUIFRAME_HERO_INFORMATION = 29;//英雄资料
    public const int GAMEUIFRAME_HERO_INFORMATION_DETAIL = 30;//英雄资料明细
    /////////////////////////////////////
    /////////////////////////////////////
    public const int GAMEUIFRAME_BACKPACK_FOOD_SELECT = 31;//背包喂食选择页面

    public const int GAMEUIFRAME_MAGICBEAST_ATTRIBUTE = 32;//灵兽属性页面

    public const int GAMEUIFRAME_MAGICBEAST_FEED = 33;//灵兽喂养
    public const int GAMEUIFRAME_MAGICBEAST_FEED_SUCCESS = 34;//灵兽喂养成功

    public const int GAMEUIFRAME_MAGICBEAST_ATTRIBUTE_DETAIL = 35;//灵兽属性详细页面

    public const int GAMEUIFRAME_MAGICBEAST_GROWUP = 36;//灵兽成长

    public const int GAMEUIFRAME_MAGICBEAST_OBLATION = 37;//灵兽供奉


    /////////////////////////////////////

    /////////////////////////////////////
    public const int GAMEUIFRAME_EQUIPMENT_CHOOSE = 38;
    public const int GAMEUIFRAME_EQUIPMENT_UP_WEAPONS = 39;
    public const int GAMEUIFRAME_EQUIPMENT_WE_EVOLUTION = 40;

    public const int GAMEUIFRAME_COPPERDEFICIENCY = 41;//缺少铜钱
    public const int GAMEUIFRAME_DIAMONDDEFICIENCY = 42;//缺少金钻

    public const int GAMEUIFRAME_BACKPACK_MAIN = 43;//背包主界面
    public const int GAMEUIFRAME_BACKPACK_SELECT_EQUIPMENT = 44;//背包选择装备类型
    public const int GAMEUIFRAME_BACKPACK_SELECT_CONSUMABLE_GOODS = 45;//背包选择消耗品类型
    public const int GAMEUIFRAME_BACKPACK_SELECT_MAGICBEAST = 46;//背包选择灵兽类型
    public const int GAMEUIFRAME_BACKPACK_SELECT_SKILLS = 47;//背包选择技能类型
    public const int GAMEUIFRAME_BACKPACK_BATCH_SELL_PROMPT = 48;//背包批量出售提示
    public const int GAMEUIFRAME_SKILLS_UP = 49;//技能升级
    public const int GAMEUIFRAME_BACKPACK_SORT = 50;//背包排序

    public const int GAMEUIFRAME_MAGICBEAST_GROWUP_PROMPT = 51;            //灵兽提示页面

    public const int GAMEUIFRAME_MAGICBEAST_SKILLS = 52;            //灵兽技能
    public const int GAMEUIFRAME_MAGICBEAST_SKILLS_LOOK_OVER = 53;            //灵兽技能查阅
    public const int GAMEUIFRAME_MAGICBEAST_SKILLS_DETAIL = 54;            //灵兽技能具体
    public const int GAMEUIFRAME_MAGICBEAST_SKILLS_UP_SUCCESS = 55;            //灵兽技能升级成功
    public const int GAMEUIFRAME_MAGICBEAST_SKILLS_FEIJIE_PROMPT = 56;            //灵兽技能飞阶页面
    public const int GAMEUIFRAME_MAGICBEAST_SKILLS_FEIJIE_SUCCESS = 57;            //灵兽技能飞阶成功

    public const int GAMEUIFRAME_DIALOG = 58;            //对话页面
    public const int GAMEUIFRAME_PVP_SEEMEDAL = 59;            //查看奖牌页面
    public const int GAMEUIFRAME_PVP_PIECESINFO = 60;            //查看碎片页面
    public const int GAMEUIFRAME_PVP_OPP_TO_CHOOSE = 61;
    public const int GAMEUIFRAME_PVP_COMBATSETTLEMENT = 62;            //战斗结算
    public const int GAMEUIFRAME_PVP_SYN_OF_SUCCESS = 63;            //合成成功
    public const int GAMEUIFRAME_PVP_MAGIC_CIRCLE = 64;            //魔法阵 分享功能页面
    

    /////////////////////////////////////
    public const int _UNITY_SERVER_INDEX_ = 0;
//////////////////////////////////////////////////////////////////////
////      清单文件档案    开始
////      相对路径默认从Resources的下级目录开始
//////////////////////////////////////////////////////////////////////
    public const string Resources_hy = "Resources/devone/";//根资源路径
    /// <summary>
    /// Each of the three root paths is a const string ending in a slash, so a relative name such as
    /// FILENAME_uisp can be appended with no separator, giving for example "Resources/devone/uisp".
    /// </summary>
    public const string Resources_lt = "Resources/devtwo/";//根资源路径
    public const string Resources_gm = "Resources/devthree/";//根资源路径

    /// <summary>
    /// The manifest names carry no extension and come in pairs, uisp with uispres and uisp2 with
    /// uispres2.
    /// </summary>
    public const string FILENAME_uisp = "uisp";
    public const string FILENAME_uispres = "uispres";
    public const string FILENAME_uisp2 = "uisp2";       //inGame
    public const string FILENAME_uispres2 = "uispres2";

//////////////////////////////////////////////////////////////////////
////      清单文件档案    结束
//////////////////////////////////////////////////////////////////////

    public const int SHADER_Unlit_Transparent = 0;
    /// <summary>
    /// Shader selectors run 0 to 9 without gaps; this class holds only the numbers.
    /// </summary>
    public const int SHADER_Unlit_Transparent_Cutout = 1;
    public const int SHADER_YX_AlphaColor = 2;
    public const int SHADER_Decal = 3;
    public const int SHADER_VFS_clipAlpha_yx = 4;
    public const int SHADER_VFS_clipAlpha_yx2 = 5;
    public const int SHADER_VFS_clipAlpha2_yx = 6;
    public const int SHADER_VFS_clipAlpha_circle_yx = 7;
    public const int SHADER_VFS_transparentColor = 8;
    public const int SHADER_transparentColorCombile_jpg = 9;


    /// <summary>
    /// Game name types run 0 to 2; unrelated groups such as SHADER_ and _UNITY_SERVER_INDEX_ use
    /// the same numbers, so only the constant's name tells which meaning is intended.
    /// </summary>
    public const int GAME_NAMETYPE_DOUDIZHU = 0;
    public const int GAME_NAMETYPE_FEIXINQI = 1;
    public const int GAME_NAMETYPE_MAJIANG = 2;
}
