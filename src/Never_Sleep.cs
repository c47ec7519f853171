using UnityEngine;

public class Never_Sleep : MonoBehaviour
{

    /// <summary>
    /// Forcly Stops Device Sleeping
    /// Device Will never sleep. Good practice to stop this function after menu and kicking in with game. 
    /// </summary>
    // Use this for initialization
    void Start()
    {
        // This setting lasts for the whole app, and nothing here restores it.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }


}
