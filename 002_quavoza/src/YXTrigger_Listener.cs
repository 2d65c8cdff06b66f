using UnityEngine;

public class YXTrigger_Listener : MonoBehaviour {

	public YXTrigger_Listener()
	{		

	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides the base-class pattern; a subclass that needs the cleanup must call it itself.
	/// </summary>
	public void OnDestroy()
	{
	}
}
