/*
 * Frame animation on a SpriteRenderer. Each time maxFrameDelayTime elapses according to
 * MathC.updataTime, it steps to the next sprite in allFrame, wrapping to 0, and refits the
 * BoxCollider2D. Each frame's fitted size is cached in allFrameRect. The size is measured by
 * adding a temporary BoxCollider2D, which sizes itself to the new sprite, and then destroying it.
 */
using UnityEngine;
using System.Collections.Generic;
using quavoza;

[ExecuteInEditMode]
public class YXUnity2dSpriteFrameControl : MonoBehaviour {

	public SpriteRenderer spriteRenderer;

	public List<Sprite> allFrame = new List<Sprite>();
	private List<Vector2> allFrameRect = new List<Vector2>();

	private int frameIndex = 0;
	public int maxFrameDelayTime = 100;
	private long delayTime = 0;
	public bool showUpData = false;

	public void initAllFrame(object[] sprites){
		allFrame.Clear ();
		allFrameRect.Clear ();
		for(int i =0 ; i < sprites.Length ; i++){
			allFrame.Add(sprites[i] as Sprite);
			allFrameRect.Add(Vector2.zero);
		}
	}
	void Start () {
		allFrameRect.Clear ();
		for (int i = 0; i < allFrame.Count; i++) {
			allFrameRect.Add (Vector2.zero);
		}
		// Playback starts only after Start has run; until then Update returns before changing
		// frames.
		showUpData = true;
	}
	
	void Update () {
		if (allFrame.Count < 1)
			return;
		
		maxFrameDelayTime = Mathf.Clamp (maxFrameDelayTime, 0, 999999);
		if (frameIndex < 0) {
			frameIndex = 0;
		}
		if(showUpData)
		if (MathC.updataTime (ref delayTime, maxFrameDelayTime)) {
			if (frameIndex < allFrame.Count -1) {
				frameIndex ++;
			}else{
				frameIndex = 0;
			}
			if (frameIndex < allFrame.Count) {
				spriteRenderer.sprite = allFrame [frameIndex];
				BoxCollider2D boxCollider2D = gameObject.GetComponent<BoxCollider2D> ();
				// Vector2.zero marks a frame whose size is not cached yet; initAllFrame and Start
				// fill the cache with one zero per sprite. The object must already have a
				// BoxCollider2D here.
				if (allFrameRect [frameIndex] == Vector2.zero) {
					BoxCollider2D box2d = gameObject.AddComponent<BoxCollider2D> ();
					boxCollider2D.size = box2d.size;
					yxpublic.Destroy (box2d, true);
					allFrameRect [frameIndex] = boxCollider2D.size;
				} else {
					boxCollider2D.size = allFrameRect [frameIndex];
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
    }
}
