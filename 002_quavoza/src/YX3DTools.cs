/*
 * Rotation helpers. One sets this object's rotation to the turn from one direction to another. The
 * static one turns a given object toward a target by a limited angle per call.
 */
using UnityEngine;

public class YX3DTools : MonoBehaviour {


	public GameObject end;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void FromToRotation(Vector3 dir1,Vector3 dir2)
	{
		transform.rotation = Quaternion.FromToRotation (dir1, dir2);
	}

	public static void rotionToObjectUpdate(GameObject rotionObject, GameObject targets, float speed)
	{
		Vector3 vv1 = rotionObject.transform.position;
		Quaternion quaternion = rotionObject.transform.rotation;
		
		Vector3 vv2 = targets.transform.position;
		Vector3 vv3 = (vv2 - vv1).normalized;

		Quaternion qu = Quaternion.LookRotation (vv3);

		// The turn is capped at speed degrees per second times frame time. For example, speed 90
		// at 0.02 s per frame turns at most 1.8 degrees per call, so calling it every Update gives
		// a steady turn.
		rotionObject.transform.rotation = Quaternion.RotateTowards(quaternion,qu,speed*Time.deltaTime);
	}
}
