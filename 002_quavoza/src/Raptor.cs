/*
 * On start, track 1 plays "empty", then queues "gungrab" to begin after a 2-second delay.
 */
using UnityEngine;
using Spine;

public class Raptor : MonoBehaviour {
	public Raptor () {}

	public void Start () {
		SkeletonAnimation skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeletonAnimation.state.SetAnimation(1, "empty", false);
		skeletonAnimation.state.AddAnimation(1, "gungrab", false, 2);
	}
}
