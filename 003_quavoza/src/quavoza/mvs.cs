/*
 * Keeps a process-wide cache, yxVar, of resource arrays read from a packed data file, one slot per
 * yxvar index. getYXVar and loadObject fill an empty slot on demand; the batch loadObject reads
 * every missing slot of a request in one call, and delObject empties slots so they load again
 * later. publicGameType holds compile-time build switches.
 */
using quavoza;
using UnityEngine;

namespace quavoza
{
	public class mvs : MonoBehaviour{
		public mvs(){}
		private static bool isTheFirst=true;
		public static object[] yxVar=new object[yxvar.YXVAR_TOTAL_];
		public static void initYxVarSize(){
			// The cache is reallocated only when missing or shorter than YXVAR_TOTAL_, and
			// reallocating drops every cached entry.
			if(yxVar==null || yxvar.YXVAR_TOTAL_>yxVar.Length){
				yxVar=null;
				yxVar=new object[yxvar.YXVAR_TOTAL_];
			}
		}
		public static void setSign(bool isSign1){
			YXConversion.setSign(isSign1);
		}
		public static bool getSign(){
			return YXConversion.getSign();
		}

		public static void dispose(){
			for(int i=0;i<yxvar.YXVAR_TOTAL_;i++){
				yxVar [i] = null;
			}
			// Afterwards yxVar is null, so loadObject returns null until initYxVarSize allocates
			// it again.
			yxVar = null;
		}
		//loadall 设置是否加载除了自动删除其他资源
		public static void setVar(bool loadall){
			int[] cindexs=new int[yxvar.YXVAR_TOTAL_];
			for(int i=0;i<yxvar.YXVAR_TOTAL_;i++){
				cindexs [i] = i;
			}
			if (yxvar.indexs != null) {
				for (int i = 0; i < yxvar.indexs.Length; i++) {
					// Indexes listed in yxvar.indexs become -1, which the batch loader skips; each
					// listed value must lie in 0 to YXVAR_TOTAL_ - 1.
					cindexs [yxvar.indexs [i]] = -1;
				}
			}

			if (loadall) {
				int[] sortIndex = null;
				int[] posIndex = null;
				loadObject (cindexs, yxvar.YXVAR_TOTAL_, null, ref sortIndex, ref posIndex);
			}
		}

		//根据索引获得资源数组
		public static object getYXVar(int index,bool initall = true){
			//必须初始化所有全局变量
			if (initall && yxVar [index] == null) {
				loadObject(index);
			}
			// When initall is false an empty slot comes back as null rather than being loaded.
			return yxVar [index];
		}

		//根据索引从文件加载资源数组 
		public static object loadObject(int objIndex){
			// Only the first load runs setVar(false); with false setVar never calls back into
			// loadObject, so this cannot recurse, and either overload clears the flag.
			if (isTheFirst) {
				// 如果不释放所有 之前此处的优化是不需要的，但是有些随机出场的怪物就会不需要时加载 需要时卸载
				setVar (false);
				isTheFirst = false;
			}
			if (yxVar == null) {
				return null;
			}
			if (objIndex >= yxvar.YXVAR_TOTAL_) {
				return null;
			}
			if (yxVar [objIndex] == null) {
				yxVar [objIndex] =YXConversion.loadArrayFromByteArray(objIndex);
			}
			return yxVar [objIndex];
		}

		//根据索引从文件加载资源数组(通过数组进行批量加载 速度较快)
		public static bool loadObject(int[] cindex, int cindeLen, object[] loadObjects, ref int[] sortIndex , ref int[] posIndex){
			if (isTheFirst) {
				setVar (false);
				isTheFirst = false;
			}
			if (cindex == null || cindeLen == 0 || yxVar == null) {
				return false;
			}
			int addLen = 0;
			// The first pass counts uncached, non-negative requests; an index requested twice
			// while missing is counted and loaded twice, and the later copy is kept.
			for (int i = 0; i < cindeLen; i++) {
				if (cindex [i] < 0)
					continue;
				if (yxVar [cindex [i]] == null) {
					addLen++;
				}
			}
			if (addLen == 0) {
				if (loadObjects != null) {
					for (int i = 0; i < cindeLen; i++) {
						if (cindex [i] < 0)
							continue;
						loadObjects [i] = yxVar [cindex [i]];
					}
				}
				return true;
			}
			int[] addIndex = new int[addLen];
			int h = 0;
			for (int i = 0; i < cindeLen; i++) {
				if (cindex [i] < 0)
					continue;
				if (yxVar [cindex [i]] == null) {
					addIndex [h] = cindex [i];
					h++;
				}
			}

			string fileName =yxpublic.getResourcesFolder( "Resources/MyBytes/yxvar.dat.bytes", true);
			// sortIndex and posIndex pass through to YXConversion by reference; addObjects[i] is
			// stored in slot addIndex[i].
			object[] addObjects = YXConversion.loadArrayFromByteArray (addIndex, fileName, ref sortIndex, ref posIndex);
			// On a failed read no slot changes and loadObjects is not written.
			if (addObjects == null) {
				addIndex = null;
				return false;
			}
			for (int i = 0; i < addLen; i++) {
				yxVar [addIndex [i]] = addObjects [i];
			}
			addIndex = null;
			addObjects = null;

			if (loadObjects != null) {
				// loadObjects mirrors cindex by position and is not written where cindex is
				// negative; for cindex {3, -1, 7} with only 7 cached, slot 3 alone is read and
				// loadObjects becomes {slot 3, unchanged, slot 7}.
				for (int i = 0; i < cindeLen; i++) {
					if (cindex [i] < 0)
						continue;
					loadObjects [i] = yxVar [cindex [i]];
				}
			}
			return true;
		}

		//释放数组资源
		public static void delObject(int[] objIndexs, int objIndexsLen){
			if (yxVar == null) {
				return;
			}
			// objIndexsLen must not exceed the array length; negative entries are skipped.
			for (int i = 0; i < objIndexsLen; i++) {
				if (objIndexs [i] < 0)
					continue;
				if (yxVar [objIndexs [i]] != null) {
					yxVar [objIndexs [i]] = null;
				}
			}
		}

		/**根据枚举获得参数值**/
		public static int getPublicSet(int index){
			// Slot 44 is read as an int array, and 0 comes back if it cannot be loaded, so a
			// stored 0 and a failed load look alike.
			if (loadObject (44) != null) {
				int[] obj=(int[])yxVar[44];
				int val=obj[index];
				return val;
			}
			return 0;
		}

		/**根据枚举获得转向语句**/
		public static string getPublicChar(int index){
			// Slot 9 is read as a string array, with null when it cannot be loaded.
			if (loadObject (9) != null) {
				string[] obj=(string[])yxVar[9];
				return obj[index];
			}
			return null;
		}

		public static Vector getDatas(byte[] datas, int[] indexs=null) {
			int[] sortIndex = null;
			int[] posIndex = null;
			return YXConversion.loadArrayFromByteArrayVector(datas, indexs, ref sortIndex, ref posIndex);
		}
		public static byte[] saveDatas(Vector datas, int[] indexs=null) {
			int[] sortIndex = null;
			int[] posIndex = null;
			return YXConversion.saveArrayToByteArray(datas, indexs, ref sortIndex, ref posIndex);
		}
	}
	
	/// <summary>
	/// Compile-time switches; as constants, code that tests them is fixed when built.
	/// </summary>
	public class publicGameType {
		
		public const bool _SENDMESSAGE_XINYUAN_=false;
		public const bool AEE_SIMULATOR=true;
        public const bool YX_CONNECT_GAME_ = true;//连接平台 


		public const bool GREATWALL_Platformidscript=true;//是否长城平台
		public const bool _AIYOUXI_=false;//发送长城enent
		public const bool SPEC_SMS_INTERFACE = false;//统一接口 相应的打开moonsdk_script的fee_event
		public const bool _ENGLISH_GAME_=false;
		public const bool _SPAIN_GAME_=false;
		public const bool _GAME_TYPE_INDEX_SHIJIEDAZHAN_=true;
		public const bool _GAME_TYPE_INDEX_battletank_=true;//战地坦克游戏
		public const bool _GAME_YXRES_NAME_=true;

		public const bool Define_HAS_POINTER_EVENTS=true;
		public const  bool _AUTO_SAVE_=true;
		public const  bool _GAME_USE_ALPHA_CHANGE_SCENE=true;
		public const  bool _NET_CONNECT_=false;
		public const  bool _NET_CONNECT_GET_RES_=true;
		public const  bool _NET_CONNECT_GET_PERMIT_=false;
		public const  bool _SHOW_LAIDIAN_TISI_=true;//是否显示来电提示（离开主页面有效）

		public const  bool _OPEN_OLD_SPRITE_ATTRIBUTE_=false;
		public const bool _Open_yxsound_H_ = true;
		public const bool _Open_YXPath_H_ = false;
		public const bool _LEFTS_TO_1_=false;
		public const bool _UP_TO_2_=true;
		public const bool _RIGHTS_TO_3_=false;
		public const bool _LEFT_TO_4_=true;
		public const bool _FIRE_TO_5_=true;
		public const bool _RIGHT_TO_6_=true;
		public const bool _DOWN_TO_8_=true;
		public const bool _RIGHTS_TO_DEL_=true;
		public const bool _SHOW_POINTER_RECT=false;
		public const bool _PRINTF_getMemory_=false;
	}
}
