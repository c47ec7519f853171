/*
 * At Start, logs one Google Analytics screen: Screen_Name when isManual is set, otherwise "Mission
 * N" from Selected_Level (default 1).
 */
using UnityEngine;

public class AnalyticsCode : MonoBehaviour {


    public bool isManual;
    public GoogleAnalyticsV4 googleAnalytics;

    public string Screen_Name;
    void Start()
    {
        if (isManual)
        {
            googleAnalytics.LogScreen(Screen_Name);
        }
        else {
            googleAnalytics.LogScreen("Mission " + PlayerPrefs.GetInt("Selected_Level", 1));
        }
    }
}
