using UnityEngine;

/// <summary>Holds the Android activity for platform calls while the game runs; nothing on other platforms.</summary>
public class AndroidTools
{
    public AndroidJavaObject currentActivity;

    public AndroidTools()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
    }

    public void dispose()
    {
        if (currentActivity != null)
        {
            currentActivity.Dispose();
            currentActivity = null;
        }
    }
}
