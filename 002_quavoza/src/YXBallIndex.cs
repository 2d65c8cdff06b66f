using UnityEngine;

/// <summary>
/// Holds a ball's sort order, index and position for other components to read.
/// </summary>
public class YXBallIndex : MonoBehaviour {
	public int sort;
	public int ballIndex;
	public Vector3 ballPos;
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
