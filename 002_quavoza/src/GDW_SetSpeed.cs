using UnityEngine;
using quavoza;

public class GDW_SetSpeed : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setTime(float time1)
    {
        // A value of 0 pauses anything scaled by Time; this also stops restoreEnergy's
        // Time.deltaTime timer.
        Time.timeScale = time1;
    }
}
