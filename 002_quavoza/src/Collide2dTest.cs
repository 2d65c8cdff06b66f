using UnityEngine;

public class Collide2dTest : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown (0)) {
			// The leading slash requires this object to be at the scene root with a YXorbitCamera
			// child.
			Camera cmain = GameObject.Find ("/"+gameObject.name+"/YXorbitCamera").GetComponent<Camera> ();
			Vector2 touchPos= cmain.ScreenToWorldPoint ( Input.mousePosition);


			RaycastHit2D hit=Physics2D.Raycast(touchPos, Vector2.zero);
			if (hit.collider != null) Debug.Log (hit.transform.name);
		}
	}
}
