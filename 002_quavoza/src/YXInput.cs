using UnityEngine;

/// <summary>
/// Input seen through the game's gates. While any gate is shut (enabled: a UI control holds the
/// pointer; loadEnabled: a screen is loading; userEnabled: the game locked input; newGuideEnabled:
/// the new-player guide waits for its own tap) no touch or button is reported.
/// </summary>
public static class YXInput
{
    public static bool enabled = true;
    public static bool loadEnabled = true;
    public static bool userEnabled = true;
    public static bool newGuideEnabled = true;

    static bool open
    {
        get { return enabled && loadEnabled && userEnabled && newGuideEnabled; }
    }

    public static int touchCount
    {
        get { return open ? Input.touchCount : 0; }
    }

    public static Touch GetTouch(int index)
    {
        return Input.GetTouch(index);
    }

    public static Vector3 mousePosition
    {
        get { return Input.mousePosition; }
    }

    public static bool GetMouseButton(int button)
    {
        return open && Input.GetMouseButton(button);
    }

    public static bool GetMouseButtonDown(int button)
    {
        return open && Input.GetMouseButtonDown(button);
    }

    public static bool GetMouseButtonUp(int button)
    {
        return open && Input.GetMouseButtonUp(button);
    }
}
