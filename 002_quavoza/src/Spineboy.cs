/*
 * Plays a Spine skeleton's "jump" after a 2-second delay, then loops "run". It logs animation
 * events and track ends, and a mouse click restarts the jump at once.
 */
using UnityEngine;
using Spine;

public class Spineboy : MonoBehaviour {
	private SkeletonAnimation skeletonAnimation;

	public Spineboy () {}

	public void Start () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();

		skeletonAnimation.state.Event += new Spine.AnimationState.EventDelegate(Event);
		// Logs the entry that is current on the ended track.
		skeletonAnimation.state.End += delegate (Spine.AnimationState state, int trackIndex) {
			Debuger.Log("start: " + state.GetCurrent(trackIndex), Debuger.USER.YX);
		};

		skeletonAnimation.state.AddAnimation(0, "jump", false, 2);
		skeletonAnimation.state.AddAnimation(0, "run", true, 0);
	}

	public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e) {
		Debuger.Log(trackIndex + " " + state.GetCurrent(trackIndex) + ": event " + e + ", " + e.Int, Debuger.USER.YX);
	}

	/// <summary>
	/// Unity only calls OnMouseDown on an object that has a collider.
	/// </summary>
	public void OnMouseDown () {
		skeletonAnimation.state.SetAnimation(0, "jump", false);
		skeletonAnimation.state.AddAnimation(0, "run", true, 0);
	}
}
