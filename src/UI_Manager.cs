/*
 * Switches the mission canvases between play, pause, win, lose and loading, and pauses by setting
 * the time scale to zero. Win and lose add their reward to the saved money, log the result through
 * the analytics object and show the totals. Win also raises the saved highest level when
 * Level_Number exceeds it. Restart, next, main menu and store restore the time scale and pass a
 * scene index to the loading manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Manager : MonoBehaviour
{
    public GameObject Canvas_In_Game, Canvas_Controls, Canvas_Pause, Canvas_Win, Canvas_Lose, Canvas_Loading;
    public GoogleAnalyticsV4 GAV4;
    public int Level_Number;
    public Text T_Total_Money, T_Current_Reward;
    public int Reward_Win;
    public int Reward_Lose=200;

    /// <summary>
    /// Every canvas starts hidden.
    /// </summary>
    void Start()
    {
        Canvas_In_Game.SetActive(false);
        Canvas_Controls.SetActive(false);
        Canvas_Pause.SetActive(false);
        Canvas_Win.SetActive(false);
        Canvas_Lose.SetActive(false);
        Canvas_Loading.SetActive(false);

    }

    private void Update()
    {
        // Return wins only while the mission is being played: not paused, prompted or ended.
        if (Input.GetKeyUp(KeyCode.Return) && Canvas_In_Game.activeSelf && Time.timeScale > 0)
        {
            On_Win();
        }
    }

    public void On_Pause()
    {
        Canvas_In_Game.SetActive(false);
        Canvas_Controls.SetActive(false);
        Canvas_Pause.SetActive(true);
        GAV4.LogEvent (new EventHitBuilder().SetEventCategory("Button Hit").SetEventAction("Pause"));
        // A time scale of 0 stops physics and scaled time, and it also blocks the Return shortcut
        // in Update until On_Resume sets it back to 1.
        Time.timeScale = 0;
    }
    public void On_Resume()
    {
        Canvas_In_Game.SetActive(true);
        Canvas_Controls.SetActive(true);
        Canvas_Pause.SetActive(false);
        Time.timeScale = 1;
    }
    public void On_Win()
    {


        GAV4.LogEvent(new EventHitBuilder().SetEventCategory("Mission Result").SetEventAction("Mission " + Camera.main.GetComponent<Mission_Manager>().Selected_Mission.ToString () + " Completed"));

        Canvas_In_Game.SetActive(false);
        Canvas_Controls.SetActive(false);
        Canvas_Win.SetActive(true);
        // For example, 1000 saved plus a Reward_Win of 500 saves and shows 1500.
        int Money = PlayerPrefs.GetInt("Current_Money", 0);
        Money += Reward_Win;

        // This keeps the highest level reached. A stored 3 becomes 5 after winning level 5, and
        // replaying level 2 leaves it at 5.
        if (PlayerPrefs.GetInt("Total_Levels") < Level_Number)
        {
            PlayerPrefs.SetInt("Total_Levels", Level_Number);
        }

        PlayerPrefs.SetInt("Current_Money", Money);

        PlayerPrefs.Save();
        T_Current_Reward.alignment = TextAnchor.MiddleRight;
        T_Current_Reward.text = "Mission Reward : $" +Reward_Win.ToString () + "  ";

        T_Total_Money.text = "You Have : $" + Money.ToString();
    }

    public void On_Lose()
    {
        GAV4.LogEvent(new EventHitBuilder().SetEventCategory("Mission Result").SetEventAction("Mission " + Camera.main.GetComponent<Mission_Manager>().Selected_Mission.ToString() + " Failed"));

        Canvas_In_Game.SetActive(false);
        Canvas_Controls.SetActive(false);
        Canvas_Lose.SetActive(true);
        int Money = PlayerPrefs.GetInt("Current_Money", 0);
        // A lost mission still pays Reward_Lose, which defaults to 200.
        Money += this.Reward_Lose;

        PlayerPrefs.SetInt("Current_Money", Money);

        PlayerPrefs.Save();
        T_Current_Reward.text = "Mission Reward : $" +Reward_Lose.ToString ();
        T_Total_Money.text = "You Have : $" + Money.ToString();
    }
    public void On_Restart()
    {
        Time.timeScale = 1.0f;
        Canvas_Loading.SetActive(true);
        // Reloads the current scene by its build index after a 1.5 s delay.
        FindObjectOfType<Loading_Manager>().Load_Level(Application.loadedLevel, 1.5f, true);
    }
    public void On_Main_Menu()
    {
        Time.timeScale = 1.0f;
        Canvas_Loading.SetActive(true);
        FindObjectOfType<Loading_Manager>().Load_Level(1, 0.0f, false);
    }
    public void On_Next()
    {
        Time.timeScale = 1.0f;
        // Stores the next mission number and then reloads the current scene; Weather_System reads
        // this value for the skybox.
        PlayerPrefs.SetInt("Selected_Level", Camera.main.GetComponent<Mission_Manager>().Selected_Mission + 1);
        PlayerPrefs.Save();
        On_Restart();
    }
    public void On_Store()
    {
        Time.timeScale = 1.0f;
        Canvas_Loading.SetActive(true);
        FindObjectOfType<Loading_Manager>().Load_Level(3, 0.0f, false);
    }
}
