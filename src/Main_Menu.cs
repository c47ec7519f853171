/*
 * Runs the main menu: level lock icons, level selection, help and exit panels, the store, and the
 * rating link. Progress comes from the Total_Levels preference. Clicking a level saves
 * Selected_Level, logs an analytics event, and loads scene 2 through Loading_Manager; the store
 * button loads scene 3.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Main_Menu : MonoBehaviour {

    public List<Image> Img_Locks;

    public int Total_Levels;
    public GameObject Loading_Screen;
    public GameObject Panel_Main_Menu;
    public GameObject Panel_Level_Selection;

    public GameObject Panel_Help;
    public GameObject Panel_Exit;

    public GoogleAnalyticsV4 GAV4;


    public Transform Panel_Levels;
    public List<float> Poss;

    void Start()
    {
        Check_Levels();
        On_Back();
    }

    void Check_Levels()
    {
        Total_Levels = PlayerPrefs.GetInt("Total_Levels", 0);

        // Example: with Total_Levels 3, locks 0 through 3 are hidden. Img_Locks needs at least 30
        // entries.
        for (int i = 0; i <= 29; i++)
        {
            if (i <= Total_Levels)
            {
                Img_Locks[i].gameObject.SetActive(false);
            }
        }

        if (Total_Levels < 30)
        {
            // Polls every 0.5 s so that a later change to Total_Levels shows up without reloading;
            // polling stops once 30 or more levels are recorded.
            Invoke("Check_Levels", 0.5f);
        }
    }

    public void On_Play()
    {

        Panel_Main_Menu.SetActive(false);
        Panel_Level_Selection.SetActive(true);

        Vector3 Pos = Panel_Levels.position;
        // Moves the level strip to the x stored for the last unlocked level. Max keeps the index
        // at 0 when Total_Levels is 0; for example, Total_Levels 5 uses Poss[4].
        Pos.x = Poss[Mathf.Max(Total_Levels - 1, 0)];
        Panel_Levels.position = Pos;
    }

    public void On_Back()
    {
        Panel_Main_Menu.SetActive(true);
        Panel_Level_Selection.SetActive(false);
    }

    //Load Selected Level
    public void On_Level_Clicked(int level_num)
    {
        // Allows one level past the saved progress: with Total_Levels 3, levels up to 4 load.
        if (level_num <= Total_Levels + 1)
        {
            GAV4.LogEvent(new EventHitBuilder().SetEventCategory("Button Hit").SetEventAction("Mission " + level_num + " Click"));
            Loading_Screen.SetActive(true);

            PlayerPrefs.SetInt("Selected_Level", level_num);
            PlayerPrefs.Save();

            FindObjectOfType<Loading_Manager>().Load_Level(2, 0.1f, true);
        }
    }

    public void On_Click_Help() {
        Panel_Help.SetActive(true);
    }

    public void On_Help_Panel() {
        Panel_Help.SetActive(false);
    }

    public void On_Click_Exit() {
        Panel_Exit.SetActive(true);
    }

    public void On_Exit_YES() {
        Application.Quit();
    }
    public void On_Exit_NO() {
        Panel_Exit.SetActive(false);
    }

    public void On_Store() {
        Loading_Screen.SetActive(true);
        FindObjectOfType<Loading_Manager>().Load_Level(3, 0.2f, false);
    }


    #region Rate US
    //Launch Default Pages on Button Click

    public void On_Click_Rate_Us()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.riversand.excavator2");
    }
    #endregion

}
