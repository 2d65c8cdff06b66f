using UnityEngine;

 public class YXSDK : MonoBehaviour
{

	/// <summary>
	/// Static, so a single value is shared for the whole process.
	/// </summary>
	public static string umengDeviceId { get; set; }
    // Use this for initialization

	void Start ()
	{
        

	}

    // Update is called once per frame
    void Update()
	{
		

	}

}
