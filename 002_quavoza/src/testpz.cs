using UnityEngine;

public class testpz : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unity calls these only if one of the two colliders has a Rigidbody2D.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
	

		Debug.Log ("enter"+other.name);
	}
	void OnTriggerExit2D(Collider2D other){
	

		Debug.Log ("exit"+other.name);
	}
}
