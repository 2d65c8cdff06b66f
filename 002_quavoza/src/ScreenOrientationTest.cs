using UnityEngine;

public class ScreenOrientationTest : MonoBehaviour
{
  // Use this for initialization
  void Start()
  {
    Screen.orientation = ScreenOrientation.Portrait;
  }

  // Update is called once per frame
  void Update()
  {

  }
  public void OnGUI()
  {
    if (GUI.Button(new Rect(100, 0, 150, 50), "屏幕翻转"))
    {
      // Sets the same Portrait value as Start, so it only brings the screen back after orientation
      // was changed elsewhere.
      Screen.orientation = ScreenOrientation.Portrait;
    }
  }
}
