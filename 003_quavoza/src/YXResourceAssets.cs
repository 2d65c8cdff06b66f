using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unity serializes the public list, so objects assigned to it are referenced by this component.
/// </summary>
public class YXResourceAssets : MonoBehaviour
{
	public List <UnityEngine.Object> allObject = new List<UnityEngine.Object> ();
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}
}
