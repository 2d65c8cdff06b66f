/*
 * Keeps process-wide settings as static fields on one class. initPvs resets them to defaults and
 * builds integer lookup tables through getRotion, and dispose passes the class's arrays to Del.
 * Integer constants name the connection states and 31 string slots. Every member is static, so all
 * callers share one copy. initPvs must run before LFsinTable, LFtanTable, MathC_tempClip or
 * jianhuaban are read, because those stay null until it does.
 */
namespace quavoza
{
public class pvs
{
	/// <summary>
	/// The download states use 0–5 and 13–15 and the score-list states use 6–12. No two constants
	/// share a value, and all fit in a byte, so a field such as isConnectDownType can hold any of
	/// them.
	/// </summary>
	public const int ConnectDownType_init = 0;
	public const int ConnectDownType_tisi = 1;
	public const int ConnectDownType_start = 2;
	public const int ConnectDownType_run = 3;
	public const int ConnectDownType_success = 4;
	public const int ConnectDownType_fail = 5;
	public const int ConnectScoreType_tisi = 6;
	public const int ConnectScoreType_start = 7;
	public const int ConnectScoreType_run = 8;
	public const int ConnectScoreType_startdownlist = 9;
	public const int ConnectScoreType_downlist = 10;
	public const int ConnectScoreType_success = 11;
	public const int ConnectScoreType_fail = 12;
	public const int ConnectDownType_noMoreDiskSpace = 13;
	public const int ConnectDownType_cancel = 14;
	public const int ConnectDownType_getMaxScore = 15;
	/// <summary>
	/// A packed color that getTransColor returns either as stored or with its byte order reversed;
	/// initPvs sets it to 0.
	/// </summary>
	public static int transColor;
	public static long testFrameTime;
	public static bool greatwallaiyouxibooked;
	public static int smsEncodingType;
	public static int urlBrowserType;
	public static int sendsmsType;
	public static int addSpeedGrade;
	public static int simplyGrade;
	public static int hardGrade;
	public static bool isdemo;
	public static bool useStartAction;
	public static bool releasePointerinDrag;
	public static bool addPointerArea;
	public static byte mapBufferType;
	public static byte changeScreenType;
	public static int mustsydisk;
	public static bool suffix;
	public static bool usemediaplay;
	public static int soundStateType;
	public static bool useTelephoneShow;
	public static byte volumeshow;
	public static bool publicstringisexist;
	public static int volumeIndex;
	public static bool useSelfSetKey;
	public static bool doubledownkey;
	public static int keysetzi;
	public static int setkeyindex;
	public static byte istestgame;
	public static bool useVirtualKey;
	public static int ringrestore;
	public static bool ringdelres;
	public static bool quitapping;
	public static bool useloopchecksound;
	public static bool noUseLRUD;
	public static int fontMoveSpeed;
	public static int ladiantime;
	public static bool pointrun;
	public static bool canusecm;
	public static bool isscm;
	public static int l_line;
	public static int ckey;
	public static bool monochromatic;
	public static bool slowpendown;
	public static bool slowkeydown;
	public static bool isSceneIng;
	public static bool flipnoexit;
	public static bool pinto;
	public static bool drawImageWidthNoClip;
	public static bool createImageInDraw;
	public static bool noalphaColor;
	public static bool noreversal;
	public static bool espinIncomingTelegram;
	public static int LdQuitGameTime;
	public static bool bossing;
	public static bool isTestGame;
	public static bool incomingTelegram;
	public static bool useTransColor;
	public static bool canuseAlpha;
	public static bool bigFont;
	public static int setDelayFps;
	public static long delayTime;
	public static bool useexpkey;
	public static int[] keyset;
	public static int[] penset;
	public static int[] pensetoff;
	public static int[] jianhuaban;
	public static bool shakeOpening;
	public static bool soundOpening;
	public static bool oldOpenSound;
	public static bool canuseShake;
	public static bool canuseSound;
	public static bool canuseAttackSound;
	public static bool ismusic;
	public static bool showNetTiSi;
	public static bool isConnectSuccess;
	public static bool showConnectTiSi;
	public static byte isConnectDownType;
	public static int connectTimes;
	public static bool connectSuccessReturns;
	public static bool connectDowninit;
	public static int downscenefirst;
	public static byte connectfistType;
	public static int downloaddisk;
	public static int end;
	public static bool cantran;
	public static byte[] plte;
	public static byte[] trns;
	public static byte[] idat;
	public static int[] crc_table;
	public static int toplistindex;
	public static int topscore;
	public static int allProductTotal;
	public static bool showProductSuggest;
	public static bool mustQuitApp;
	public static int nightdead;
	public static int MathCclipStringIndex;
	public static int[] MathC_tempClip;
	public static int MathC_shakeMap;
	public static int LFAccuracy;
	public static int LFAccuracy2;
	public static long LFPI;
	public static long LFdeg180;
	public static int[] LFsinTable;
	public static int[] LFtanTable;
	/// <summary>
	/// These lengths are fixed when the type loads: 50 script entries, 3 volume levels and 100
	/// scores. initPvs overwrites the contents but keeps these same arrays.
	/// </summary>
	public static int[] greatWall_platformidscript = new int[50];
	public static int[] allvolume = new int[3];
	public static int[] allScore = new int[100];
	/// <summary>
	/// The PVSTR_ indices below run from 0 to 30 with no gaps, so this count of 31 can size an
	/// array indexed by them.
	/// </summary>
	public const int _PVStr_LEN_ = 31;
	public const int PVSTR_versionlog_ = 0;
	public const int PVSTR_openmusictisi = 1;
	public const int PVSTR_payshow = 2;
	public const int PVSTR_netshow1 = 3;
	public const int PVSTR_netshow2 = 4;
	public const int PVSTR_netshow5 = 5;
	public const int PVSTR_netshow6 = 6;
	public const int PVSTR_netshow7 = 7;
	public const int PVSTR_goexit = 8;
	public const int PVSTR_goback = 9;
	public const int PVSTR_gook = 10;
	public const int PVSTR_goqx = 11;
	public const int PVSTR_makeing = 12;
	public const int PVSTR_nomemory = 13;
	public const int PVSTR_fgcd = 14;
	public const int PVSTR_wjd = 15;
	public const int PVSTR_goMainMenu = 16;
	public const int PVSTR_help = 17;
	public const int PVSTR_about = 18;
	public const int PVSTR_justistestgame1 = 19;
	public const int PVSTR_justistestgame2 = 20;
	public const int PVSTR_continueGame = 21;
	public const int PVSTR_sendIng = 22;
	public const int PVSTR_sendIngOver = 23;
	public const int PVSTR_congsi = 24;
	public const int PVSTR_sendMessageTo = 25;
	public const int PVSTR_sendMessageData = 26;
	public const int PVSTR_sendShow = 27;
	public const int PVSTR_sendIngSuccess = 28;
	public const int PVSTR_DownSuccess = 29;
	public const int PVSTR_receivedIng = 30;
	
	public static void  setTransColor(int argbColor, bool argb)
	{
	}
	/// <summary>
	/// With argb false the stored value comes back unchanged. With argb true its four bytes come
	/// back in reverse order, so 0x11223344 becomes 0x44332211: t_a=0x44, t_r=0x33, t_g=0x22,
	/// t_b=0x11.
	/// </summary>
	public static int getTransColor(bool argb)
	{
		if (argb)
		{
			// Shifting left and then arithmetically right isolates one byte but sign-extends it.
			// The & 0xFF masks in the return drop those extended bits, so a high byte such as 0xFF
			// stays 0xFF.
			int t_a = (transColor << 24) >> 24;
			int t_r = (transColor << 16) >> 24;
			int t_g = (transColor << 8) >> 24;
			int t_b = transColor >> 24;
			return ((t_a & 0xFF) << 24) | ((t_r & 0xFF) << 16) | ((t_g & 0xFF) << 8) | (t_b & 0xFF);
		}
		return transColor;
	}

	/// <summary>
	/// Resets every setting to its default and rebuilds the trig tables, so calling it again
	/// returns the shared state to a known start. keyset, penset and pensetoff are left null, so
	/// code must assign them before indexing.
	/// </summary>
	public static void initPvs()
	{
		setDelayFps = 100;
		testFrameTime = 0;
		for (int i = 0; i < pvs.greatWall_platformidscript.Length; i++)
		{
			// Every one of the 50 slots starts at -1 rather than 0.
			pvs.greatWall_platformidscript[i] = -1;
		}
		greatwallaiyouxibooked = false;
		smsEncodingType = 1;
		urlBrowserType = -1;
		sendsmsType = 0;
		// Runs early in the reset, so LFsinTable, LFtanTable and the LF scale values exist once
		// initPvs returns.
		getRotion();
		hardGrade = 0;
		addSpeedGrade = 0;
		simplyGrade = 0;
		isdemo = false;
		useStartAction = true;
		releasePointerinDrag = false;
		addPointerArea = true;
		mapBufferType = 0;
		changeScreenType = 0;
		mustsydisk = 1024;
		nightdead = 0;
		mustQuitApp = false;
		downloaddisk = 30000;
		allProductTotal = 0;
		showProductSuggest = false;

		suffix = false;
		usemediaplay = true;
		soundStateType = 0;

		useTelephoneShow = false;
		volumeshow = 0;

		connectfistType = 0;
		publicstringisexist = false;
		downscenefirst = 0;
		connectDowninit = false;
		connectSuccessReturns = false;

		// The three volume levels run from low to high, and volumeIndex 2 picks the last, 100.
		allvolume[0] = 50;
		allvolume[1] = 80;
		allvolume[2] = 100;
		volumeIndex = 2;

		toplistindex = 0;
		topscore = 0;
		// The bound 100 matches the length allScore was declared with, so every score is cleared.
		for (int i = 0; i < 100; i++)
			allScore[i] = 0;
		toplistindex = 0;

		connectTimes = 60000;

		useSelfSetKey = false;
		doubledownkey = false;
		keysetzi = 0;
		setkeyindex = -1;
		istestgame = 0;
		useVirtualKey = false;
		ringrestore = 0;
		ringdelres = false;
		showConnectTiSi = false;
		isConnectSuccess = false;
		isConnectDownType = 0;
		showNetTiSi = false;
		quitapping = false;
		useloopchecksound = true;

		noUseLRUD = false;
		ladiantime = 0;
		canusecm = false;
		fontMoveSpeed = 0;

		bigFont = false;

		canuseAlpha = true;

		pointrun = false;

		ckey = 0;
		flipnoexit = false;
		createImageInDraw = false;
		monochromatic = false;
		slowpendown = false;
		isSceneIng = false;
		slowkeydown = false;
		canuseSound = true;
		canuseShake = false;
		pinto = false;
		drawImageWidthNoClip = false;
		noalphaColor = false;
		noreversal = false;
		espinIncomingTelegram = false;
		LdQuitGameTime = 0;
		bossing = false;
		isTestGame = false;
		incomingTelegram = false;
		transColor = 0;
		ismusic = false;
		canuseAttackSound = false;
		delayTime = 0;
		useexpkey = false;
		keyset = null;
		penset = null;
		pensetoff = null;
		// Each call allocates a fresh 32-entry array and replaces the previous one.
		jianhuaban = new int[32];
		for (int i = 0; i < jianhuaban.Length; i++)
			jianhuaban[i] = 0;

		shakeOpening = true;
		soundOpening = false;
		// soundOpening is assigned on the line above, so oldOpenSound copies the new value, false.
		oldOpenSound = soundOpening;
		end = 0;
		cantran = true;
		plte = new byte[]{ 80, 76, 84, 69 };
		trns = new byte[]{ 116, 82, 78, 83 };
		idat = new byte[]{ 73, 68, 65, 84 };

		// A new 4-entry array is created here; until initPvs runs this field is null.
		MathC_tempClip = new int[4];
		MathC_shakeMap = -1;
	}

	public static void  Del(object obj)
	{
	}

	/// <summary>
	/// Passes each array field to Del one at a time; the fields keep their references here.
	/// </summary>
	public static void  dispose()
	{
		Del(plte);
		Del(trns);
		Del(idat);
		Del(crc_table);
		Del(MathC_tempClip);
		Del(keyset);
		Del(jianhuaban);
		Del(penset);
		Del(pensetoff);
		Del(LFsinTable);
		Del(LFtanTable);
	}

	public static void  getRotion()
	{
		// This table has 91 entries, indices 0 to 90, on the same 1000 scale as LFAccuracy. It
		// rises from 0 to 1000, and the last two entries are both 1000; index 30 holds 500, which
		// equals LFAccuracy2.
		LFsinTable = new int[]{0, 17, 35, 52, 70, 87, 105, 122, 139, 156, 174, 191, 208, 225, 242, 259, 276, 292, 309, 326, 342, 358, 375, 391, 407, 423, 438, 454, 469, 485, 500, 515, 530, 545, 559, 574, 588, 602, 616, 629, 643, 656, 669, 682, 695, 707, 719, 731, 743, 755, 766, 777, 788, 799, 809, 819, 829, 839, 848, 857, 866, 875, 883, 891, 899, 906, 914, 921, 927, 934, 940, 946, 951, 956, 961, 966, 970, 974, 978, 982, 985, 988, 990, 993, 995, 996, 998, 999, 999, 1000, 1000};
		// This table also has 91 entries on the 1000 scale: index 45 holds 1000. The values grow
		// quickly toward the end, and the final two entries repeat 57290, so index 90 returns a
		// finite value.
		LFtanTable = new int[]{0, 17, 35, 52, 70, 87, 105, 123, 141, 158, 176, 194, 213, 231, 249, 268, 287, 306, 325, 344, 364, 384, 404, 424, 445, 466, 488, 510, 532, 554, 577, 601, 625, 649, 675, 700, 727, 754, 781, 810, 839, 869, 900, 933, 966, 1000, 1036, 1072, 1111, 1150, 1192, 1235, 1280, 1327, 1376, 1428, 1483, 1540, 1600, 1664, 1732, 1804, 1881, 1963, 2050, 2145, 2246, 2356, 2475, 2605, 2747, 2904, 3078, 3271, 3487, 3732, 4011, 4331, 4705, 5145, 5671, 6314, 7115, 8144, 9514, 11430, 14301, 19081, 28636, 57290, 57290};
		LFAccuracy = 1000;
		// Integer division gives 500, half the scale.
		LFAccuracy2 = LFAccuracy / 2;
		LFPI = 3141;
		// 180 × 1000 = 180000, which puts this value on the same scale as LFPI, 3141.
		LFdeg180 = 180 * LFAccuracy;
	}
	
}
}
