using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one mission object per level and activates the one chosen in the menu, so its
/// My_Mission_Data sets the mission up.
/// </summary>
public class Mission_Manager : MonoBehaviour
{
    public List<GameObject> Missions;
    public int Selected_Mission;

    void Awake()
    {
        // Levels count from 1, so level 1 is Missions[0]; nothing saved means level 1.
        Selected_Mission = PlayerPrefs.GetInt("Selected_Level", 1);
        Missions[Selected_Mission - 1].SetActive(true);
    }
}
