/*
 * Chooses the skybox from the saved level: Selected_Level 1 uses the first material.
 */
using UnityEngine;
using System.Collections.Generic;

public class Weather_System : MonoBehaviour
{
    public List<Material> Mat_Sky;

    void Awake()
    {
        RenderSettings.skybox = Mat_Sky[PlayerPrefs.GetInt("Selected_Level") - 1];
    }
}
