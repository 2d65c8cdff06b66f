/*
 * Plays one sound on request from the Update loop and can have its sound object removed once the
 * clip ends. Setting startPlay triggers a single call to playAudio or playAudioFromXLS according
 * to playType, and each of them creates soundObj if needed and hands it to
 * YXbaseUIInterFace.playAudio.
 */
using UnityEngine;

// 播发声音剧本：添加 YXSoundControl，并设置属性

public class YXSoundControl : MonoBehaviour
{
	
	public enum PlayType
	{
		YXSoundResources_SoundClips=0,
		AudioFromXLS_ID=1
	}
	public GameObject soundObj;
	public PlayType playType=PlayType.YXSoundResources_SoundClips;
	public int soundIndex=-1;
	public YXSoundResources.SoundClips soundClipIndex;
	private AudioSource audioSource;
	public bool startPlay=false;
	public bool destroyOnPlayEnd=true;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The flag is cleared even when AudioFromXLS_ID has soundIndex -1 and nothing plays.
		if (startPlay) {
			if(playType==PlayType.AudioFromXLS_ID)
			{
				if(soundIndex!=-1)
				{
					playAudioFromXLS(soundIndex);
				}
			}
			else if(playType==PlayType.YXSoundResources_SoundClips)
			{
				playAudio(soundClipIndex);
			}
			startPlay=false;
		}
	}
	/// <summary>
	/// 背景音乐
	/// </summary>
	/// <param name="soundClipIndex">Sound clip index.</param>
	public void playAudio(YXSoundResources.SoundClips soundClipIndex)
	{
		if (soundObj == null) {
			soundObj = new GameObject();
		}
		audioSource=YXbaseUIInterFace.playAudio(soundObj,soundClipIndex,false,1);
		destroyAudio (audioSource);
	}

	private void destroyAudio(AudioSource audioSource1)
	{
		if (destroyOnPlayEnd) {
						YXEffectOnDestroy eod = soundObj.GetComponent<YXEffectOnDestroy> ();
						if (eod == null) {
								eod = soundObj.AddComponent<YXEffectOnDestroy> ();
						}
						// The timer is set to the clip length in seconds, on the existing
						// YXEffectOnDestroy if one is present.
						eod.destroyTime = audioSource1.clip.length;
				}
	}
	/// <summary>
	/// 音效
	/// </summary>
	/// <param name="index">Index.</param>
	public void playAudioFromXLS(int index)
	{
		if (soundObj == null) {
			soundObj = new GameObject();
		}
		audioSource=YXbaseUIInterFace.playAudio(index,soundObj);
        destroyAudio(audioSource);
	}

	void OnDestroy()
	{
		// With destroyOnPlayEnd set, soundObj is left to its YXEffectOnDestroy timer; otherwise it
		// is removed along with this component.
		if (soundObj!=null&&!destroyOnPlayEnd) {
			quavoza.yxpublic.Destroy(soundObj);
		}
	}

}
