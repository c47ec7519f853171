using UnityEngine;

using System.Collections.Generic;

public class Disable_All_Unlock_All : MonoBehaviour {

    public List<GameObject> AB;

    // Use this for initialization
    void Start()
    {
        // Same rule keyed on Is_Purchase_All, the unlock-all flag: when it is 1, every listed object
        // is hidden at scene start.
        if (PlayerPrefs.GetInt("Is_Purchase_All", 0) == 1)
        {
            Disable_All_Buttons();
        }
    }

    public void Disable_All_Buttons()
    {
        for (int i = 0; i < AB.Count; i++)
        {
            AB[i].SetActive(false);
        }
    }
}
