/*
 * Loads a fixed list of sound files when the component wakes and hands them out by enum value.
 * Awake fills a name table, stores the component in a static field, and loads each file under
 * soundPath into a parallel clip array. getAudioClip then indexes that array by the enum's integer
 * value, so callers need Awake to have run first.
 */
using System.Reflection;
using UnityEngine;
[Obfuscation(Exclude =true)]
public class YXSoundResources:MonoBehaviour
{
	/// <summary>
	/// Each member's position must match its entry in the name table inside Awake, because
	/// getAudioClip uses the enum value as the array index. For example, click is value 3 and reads
	/// the fourth name, click.wav, so add or reorder members only together with that table.
	/// </summary>
	public enum SoundClips
	{
		BMG_Battle_Mission01_23,
		BMG_MainMenu,
		BMG_StartGame,
		click,
		item_bomb,
		item_ray,
		item_trans,
		mc_THor_2gj_jz,
		SE_000_01,
		SE_000_02,
		SE_001,
		SE_002,
		SE_003,
		SE_004,
		SE_005,
		SE_006,
		SE_007,
		SE_008,
		SE_009,
		SE_010,
		SE_011,
		SE_012,
		SE_013,
		SE_014,
		SE_015,
		SE_016,
		SE_017,
		SE_018,
		SE_019,
		SE_020,
		SE_021,
		SE_022,
		SE_023,
		SE_024,
		SE_025,
		SE_026,
		SE_027,
		SE_028,
		SE_029,
		SE_030,
		SE_031,
		SE_032,
		SE_033,
		SE_034,
		SE_035,
		SE_036,
		SE_037,
		SE_038,
		SE_039,
		SE_040,
		SE_041,
		SE_042,
		SE_043,
		SE_044,
		SE_045,
		SE_046,
		SE_047,
		SE_048,
		UI_Button_Buy,
		UI_Button_LevelUp,
		UI_Button_Normal,
		UI_Frame_Notic,
		Mission_Win,
		Mission_Lose,
		SE_049
	}
	/// <summary>
	/// Set by Awake. It stays null until some instance has woken, and a later waking instance
	/// replaces it.
	/// </summary>
	public static YXSoundResources instance;
	private AudioClip[] AudioClips;
	private string[] AudioClipsName;
	/// <summary>
	/// Folder prefix joined to each file name with a slash, as in sounds/click.wav. Being a public
	/// field, it may be set in the Inspector before Awake reads it.
	/// </summary>
	public string soundPath="sounds";
	public void Awake()
	{
		AudioClipsName = new string[]{
			"BMG_Battle_Mission01_23.mp3",
			"BMG_MainMenu.mp3",
			"BMG_StartGame.mp3",
			"click.wav",
			"item_bomb.wav",
			"item_ray.wav",
			"item_trans.wav",
			"mc_THor_2gj_jz.wav",
			"SE_000_01.wav",
			"SE_000_02.wav",
			"SE_001.wav",
			"SE_002.wav",
			"SE_003.wav",
			"SE_004.wav",
			"SE_005.wav",
			"SE_006.wav",
			"SE_007.wav",
			"SE_008.wav",
			"SE_009.wav",
			"SE_010.wav",
			"SE_011.wav",
			"SE_012.wav",
			"SE_013.wav",
			"SE_014.wav",
			"SE_015.wav",
			"SE_016.wav",
			"SE_017.wav",
			"SE_018.mp3",
			"SE_019.wav",
			"SE_020.wav",
			"SE_021.mp3",
			"SE_022.wav",
			"SE_023.wav",
			"SE_024.wav",
			"SE_025.mp3",
			"SE_026.wav",
			"SE_027.wav",
			"SE_028.wav",
			"SE_029.wav",
			"SE_030.wav",
			"SE_031.mp3",
			"SE_032.wav",
			"SE_033.wav",
			"SE_034.wav",
			"SE_035.wav",
			"SE_036.mp3",
			"SE_037.wav",
			"SE_038.wav",
			"SE_039.wav",
			"SE_040.mp3",
			"SE_041.wav",
			"SE_042.wav",
			"SE_043.wav",
			"SE_044.wav",
			"SE_045.mp3",
			"SE_046.mp3",
			"SE_047.mp3",
			"SE_048.wav",
			"UI_Button_Buy.mp3",
			"UI_Button_LevelUp.mp3",
			"UI_Button_Normal.mp3",
			"UI_Frame_Notic.mp3",
			"Mission_Win.mp3",
			"Mission_Lose.mp3",
			"SE_049.mp3",
		};

		instance = this;
		if (AudioClipsName != null)
		{
			AudioClips = new AudioClip[AudioClipsName.Length];
			for(int i=0;i<AudioClipsName.Length;i++)
			{
				// Names keep their extension, so the loader receives a path such as
				// sounds/SE_018.mp3, and its result is cast to AudioClip.
				AudioClips[i] = (AudioClip)global::quavoza.yxpublic.Resources_Load(soundPath+"/"+AudioClipsName[i],true,typeof(UnityEngine.AudioClip));
			}
		}
	}
	public static YXSoundResources getInstance()
	{
		return instance;
	}
	/// <summary>
	/// Throws a NullReferenceException if Awake has not run, since AudioClips is still null.
	/// </summary>
	public AudioClip getAudioClip(SoundClips clipIndex)
	{
		return AudioClips[(int)clipIndex];
	}

}
