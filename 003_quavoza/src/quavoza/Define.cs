/*
 * Holds shared compile-time constants for the game: input key codes, frame-rate and feature
 * switches, size caps, slot numbers for per-sprite integer, 64-bit and boolean parameters, and
 * sprite type codes.
 */
using UnityEngine;
using quavoza;

namespace quavoza
{
	public class Define 
	{
	    /// <summary>
	    /// Key codes run from 10 to 19, one distinct value per key.
	    /// </summary>
	    public const int LEFT = 10;
		public const int RIGHT = 11;
		public const int UP = 12;
		public const int DOWN = 13;
		public const int FIRE = 14;
		public const int LEFTS = 15;
		public const int RIGHTS  = 16;
		public const int DEL = 17;
	    public const int STAR = 18;
	    public const int POUND = 19;
	    public const int DEFAULT_FPS = 100;
        /// <summary>
        /// These are const, so branches that test them are fixed at compile time and changing one
        /// needs the reading code recompiled.
        /// </summary>
        public const bool AutoTestScene = true;  // 自动测试
        public const bool NODead = false; // no dead.

        //移动平台 begin
        public const int showMask = -1;
        public const bool completemenu = true;
        public const bool timelag = false;//时光隧道开关
        public const bool test_FRAME = false;
        public const int SpriteM_MAX_MASK = 20;
        public const int SpriteM_MAX_FIND_PATH = 122;
        //移动平台 end

        public const int YXBS_INT_MAX_=50;      //整数参数个数
        public const int YXBS_INT64_MAX_ = 50;   //绝大部分不会用到 所以进行限制
        public const int YXBS_BOOLEAN_MAX_ = 50;   //绝大部分不会用到 所以进行限制


	    /// <summary>
	    /// These are slot numbers, not values, and the groups reuse the same numbers
	    /// (SPRITE_DEAD_DESTROY_ and SPRITE64_BULLET_SHOOT_DELAY_ are both 0), so a slot only has
	    /// meaning together with its group.
	    /// </summary>
	    public const int SPRITE_DEAD_DESTROY_=0;//死亡时间到后继续停留时间
		public const int SPRITE_BULLET_ACTIONINDEX_=1;//子弹动画index
		public const int SPRITE_BULLET_DEAD_ACTIONINDEX_=2;//子弹死亡动画index
		public const int SPRITE_BULLET_BOOM_=3;//子弹是否爆炸
		public const int SPRITE_MAXLIFE_=4;//最大血量
		public const int SPRITE_DEADACTION_=5;//怪物死亡的动画index
		public const int SPRITE_REWARD_=6;//杀死该怪物 并获得该物体
		public const int SPRITE_DRAW_ORDER_=7;//绘制层数
		public const int SPRITE_BOSS_CREATE_=8;//boss出场方式
		public const int SPRITE_MOVETOPOS_=9;//停留一帧
		public const int	SPRITE_MOVETOPOS_END_=10;//移动结束是否杀死自己
		public const int	SPRITE_TEIXIAO_ACTION_=11;//特效参数	动作index
		public const int	SPRITE_TEIXIAO_ACTIONFRAME_=12;//特效参数	动作循环帧数
		public const int	SPRITE_TEIXIAO_X_=13;//特效参数	作x轴偏移量
		public const int	SPRITE_TEIXIAO_Y_=14;//特效参数	y轴偏移量
		public const int	SPRITE_BULLET_DEAD_TYPE_=15;//子弹消失类型
		public const int	SPRITE_selectBase_Index_=16;//如果该动画是指定坐标 选择基坐标类型 0:屏幕坐标 1:图层坐标 2自动查找建筑 3自动查找碉堡 4mapMask区域 5pMapMask 6yxplist
		public const int	SPRITE_AttackLookArea_=17;//攻击主角的区域


		public const int	SPRITE64_BULLET_SHOOT_DELAY_=0;
		public const int	SPRITE64_BULLET_SHOOT2_DELAY_=1;
		public const int	SPRITE64_BULLET_SHOOT2_DELAY1_=2;
		public const int	SPRITE64_ATTACK_DELAY_=3;
		public const int	SPRITE64_ATTACK_DELAY_CUR_=4;
		public const int	SPRITE64_ATTACK_DELAY_MIN_=5;
		public const int	SPRITE64_ATTACK_DELAY_MAX_=6;
		public const int	SPRITE64_CHANGE_STATE_TIMER_=7;	
		public const int	SPRITE64_CHANGE_STATE2_TIMER_=8;	
		public const int	SPRITE64_MOVE_DELAY_=9;	
		public const int	SPRITE64_MOVE_DELAY_CUR_ =10;
		public const int	SPRITE64_MOVE_DELAY_MIN_ =11;
		public const int	SPRITE64_MOVE_DELAY_MAX_ =12;
		public const int	SPRITE64_TEIXIAO_DELAY_ =13;
		public const int	SPRITE64_ATTACK_DELAY_TOTAL_ =14;

		public const int SPRITEBOOLEAN_CANMOVE_=0;//能否移动
		public const int SPRITEBOOLEAN_BYCONTROL_=1;//人为可控制物体
		public const int SPRITEBOOLEAN_TEIXIAO_CANUSE_=2;//特效可用
		public const int SPRITEBOOLEAN_CANTSHOOT_=3;//能否攻击

		/// <summary>
		/// Unlike the rest this is a static array, not a constant, so any code can change its two
		/// entries at run time.
		/// </summary>
		public static int[] _MAP_FREERECT_ATTRIBUTE_LAER_={1,3};//默认 地板 重生 
		
		/// <summary>
		/// Sprite type codes run 0 to 8 with no gaps.
		/// </summary>
		public const int _SPTYPE_HERO_=0;//我方角色spritetype
		public const int _SPTYPE_ENEMY_=1;//敌方角色spritetype
		public const int _SPTYPE_BULLET_=2;//子弹spritetype
		public const int _SPTYPE_DOOR_=3;//门spritetype
		public const int _SPTYPE_FIRE_=4;//火spritetype
		public const int _SPTYPE_BOSS_=5;//boss spritetype
		public const int _SPTYPE_ENEMY_BUILD_=6;//敌方防御建筑
		public const int _SPTYPE_NEUTRAL_BUILD_=7;//中间防御建筑
		public const int _SPTYPE_HERO_BUILD_=8;//我方防御建筑
		
	}
}
