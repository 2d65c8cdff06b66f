/*
 * Destroys a bullet once its GUI-space y drops below zero, or when it hits an enemy that can
 * explode.
 */
using UnityEngine;
using quavoza;

public class ClearBullet : MonoBehaviour {

	// Use this for initialization
	float time;
	void Start () {
		time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 guiPos = YXMeshArray.WorldToGUIPoint (YXCanvas.canvas.camera2d, transform.position, true);
		if (guiPos.y < 0) {
			Destroy (gameObject);
		}
	}


	/// <summary>
	/// The enemy is looked up two levels above the collider's object. That grandparent must have
	/// the "Enemy" tag and a PlaneExplosion_h component.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		Transform otherParent= other.gameObject.transform;
		Transform parentOfOtherParent =otherParent.parent;
		if (parentOfOtherParent != null) {
			otherParent= parentOfOtherParent.parent;
			if(otherParent!=null ){
				if(otherParent.tag=="Enemy")
				{
					PlaneExplosion_h pl=otherParent.GetComponent<PlaneExplosion_h>();
					if(pl!=null){
						pl.explosion ();
						yxpublic.Destroy (this.gameObject);
					}
				}
			}
		}
	}
}
