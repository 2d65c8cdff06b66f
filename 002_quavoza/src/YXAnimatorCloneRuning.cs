/*
 * Gives this object its own instantiated copy of its Animator's controller on Awake, separate from
 * the shared asset.
 */
using UnityEngine;

public class YXAnimatorCloneRuning : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		Animator animator = GetComponent<Animator> ();
		if (animator != null) {
		animator.runtimeAnimatorController = GameObject.Instantiate(animator.runtimeAnimatorController) as RuntimeAnimatorController;
		} 
	}
}
