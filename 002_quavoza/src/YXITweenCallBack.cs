/*
 * Receives iTween callbacks sent by name to a callback object, and writes each start, update and
 * completion value to the Unity console.
 */
using UnityEngine;

public class YXITweenCallBack : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void segmentStarted(string textToDisplay)
    {
        Debug.Log(textToDisplay);
    }

    void segmentUpdated(string method)
    {


        Debug.Log(method);

    }
    void allComplete(string method)
    {
       

        Debug.Log(method);

    }

    void valueUpdated(Vector3 newCoordinates)
    {
        Debug.Log(newCoordinates.ToString());
    }
}
