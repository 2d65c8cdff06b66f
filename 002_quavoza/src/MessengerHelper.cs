using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour
{
    void Awake()
    {
        // this is optional, but it will keep the object from being destroyed when a new level loads
        // so that newly loading levels can still access it
        DontDestroyOnLoad(gameObject);
    }

    public void OnLevelWasLoaded(int unused)
    {
        // This runs after every scene load, so listeners from the previous scene are cleared.
        Messenger.Cleanup();
    }
}
