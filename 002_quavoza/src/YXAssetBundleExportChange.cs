/*
 * Restores asset references on this object's components. Each is loaded from a saved path: an
 * animator controller with per-state clip overrides, sprites for a UI Image and a SpriteRenderer,
 * a RawImage texture and a Text font. In play mode Awake runs the restore and then YXSystem.gc.
 * Because of ExecuteInEditMode, restoreToFirst can also be called in the editor. After each pass
 * the component destroys itself, so its path fields only serve that one restore.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using quavoza;

/**
 * 还原这个物体的图片资源
 */
[ExecuteInEditMode]
public class YXAssetBundleExportChange : MonoBehaviour {

	//按状态栏右上角编辑器操作后才会更新这个值
	public string AnimatorFilePath;
    /// <summary>
    /// NonSerialized, so this reference is not saved with the scene or prefab and is null after
    /// loading.
    /// </summary>
    [NonSerialized]
	public RuntimeAnimatorController oldrac = null;
	public string[] AnimationClipName;

	public string uiImageSpriteFilePath;
	[NonSerialized]
	public Sprite oldUiImageSprite = null;
	public string uiImageSpriteName;
	
	public string spriteRenderSpriteFilePath;
	[NonSerialized]
	public Sprite oldSpriteRenderSprite = null;
	public string spriteRenderSpriteName;

	public string rawImageSpriteFilePath;
	[NonSerialized]
	public Texture oldRawImageSprite = null;

	public string fontFilePath;
	[NonSerialized]
	public Font oldFont = null;
	// Use this for initialization
	public void Awake () {
		if (!yxpublic.isPlaying)
				return;
		restoreToFirst ();
		YXSystem.gc ();
	}

	public void restoreToFirst()
	{
		// A path only counts if it is longer than one character; a null or one-character path
		// skips that component entirely.
		if (AnimatorFilePath != null && AnimatorFilePath.Length > 1) {
			Animator am = gameObject.GetComponent<Animator>();
			if(am != null)
			{
				RuntimeAnimatorController rac = yxpublic.Resources_Load( AnimatorFilePath,false,typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
				if (rac != null) {
					am.runtimeAnimatorController = rac;
				}
				// Clip overrides are applied only in play mode; in the editor only the controller
				// itself is reassigned.
				if(yxpublic.isPlaying)
				{
					AnimatorOverrideController aoc = YXAnimator.getAnimatorOverrideController(am);
					for(int i = 0 ;i <AnimationClipName.Length;i++)
					{
						if(AnimationClipName[i] != null)
						{
							// Each entry is split on commas: part 0 is the state or clip name to
							// override and part 1 is the clip's load path. For example,
							// "run,anim/run2" overrides "run" with the clip at anim/run2; entries
							// with fewer than two parts load nothing.
							string[] strs = MathC.clipString(AnimationClipName[i],",");
							if(strs != null && strs.Length > 1)
							{
								AnimationClip acc = yxpublic.Resources_Load(strs[1], false, typeof(AnimationClip)) as AnimationClip;
								YXAnimator.settAnimatorControllerClip(aoc,strs[0],acc );
							}
							// The override controller is reassigned after every non-null entry,
							// including entries that loaded no clip.
							YXAnimator.setOverrideController(am,aoc);
						}
					}
				}
			}
		}
        if (uiImageSpriteFilePath != null && uiImageSpriteFilePath.Length > 1)
        {
			UnityEngine.UI.Image uii = gameObject.GetComponent<UnityEngine.UI.Image>();
			if(uii != null)
			{
				Sprite sp = quavoza.Image.createSprite(uiImageSpriteFilePath,uiImageSpriteName);
				if(sp != null)
					uii.sprite = sp;
			}
        }
		if (spriteRenderSpriteFilePath != null && spriteRenderSpriteFilePath.Length > 1) {
			SpriteRenderer srr = gameObject.GetComponent<SpriteRenderer>();
			if(srr != null)
			{
				Sprite sp = quavoza.Image.createSprite(spriteRenderSpriteFilePath,spriteRenderSpriteName);
				if(sp != null){
					srr.sprite = sp;
				}
			}
		}
		if (rawImageSpriteFilePath != null && rawImageSpriteFilePath.Length > 1) {
			RawImage rii = gameObject.GetComponent<RawImage>();
			if(rii != null)
			{
				Texture txt = yxpublic.Resources_Load(rawImageSpriteFilePath,false,typeof(Texture)) as Texture;
				if(txt != null)
					rii.texture = txt;
			}
		}

		if (fontFilePath != null && fontFilePath.Length > 1) {
			Text text = gameObject.GetComponent<Text>();
			if(text != null)
			{
				Font str = yxpublic.Resources_Load(fontFilePath,false,typeof(Font)) as Font;
				if(str != null)
					text.font = str;
			}
		}

		// Play mode goes through yxpublic.Destroy. In the editor DestroyImmediate is used, because
		// Unity does not allow deferred Destroy outside play mode.
		if(yxpublic.isPlaying)
			yxpublic.Destroy(this, false);
		else
			DestroyImmediate(this);
	}
}
