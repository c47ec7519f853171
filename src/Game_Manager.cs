/*
 * Handles running out of fuel or health during a mission. Either case pauses the game with
 * Time.timeScale 0. If a Unity Ads rewarded video is ready, it shows a prompt offering one;
 * otherwise the mission is lost. Show_Video_Ad hides both prompts and plays the video. Give_Reward
 * then restores fuel or health according to IsReward_Fuel, which the matching Check method set.
 * Wins and losses are passed on to the UI_Manager on the main camera.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game_Manager : MonoBehaviour {

    public GameObject Panel_Fuel;
    public GameObject Panel_Health;

    public GameObject Reward_Fuel;
    public GameObject Reward_Health;

    /// <summary>
    /// Check_End_Fuel sets this to true and Check_End_Health sets it to false; Give_Reward reads it
    /// to pick which resource to restore.
    /// </summary>
    public bool IsReward_Fuel;
    public Blink_Script BS;

    public int Total_Dumpsters;

    //Disable instructions for Excavator
    public Map_Follower MF;
    public GameObject Instruction1;
    public GameObject Instruction2;

    public Text T_Mission_Notif;

    void Awake () {
        print("Video Ad Ready ? : " + Advertisement.IsReady("rewardedVideoZone"));

        Disable_Instructions();
    }

    public void Disable_Instructions() {
        Instruction1.SetActive(false);
        Instruction2.SetActive(false);
    }

    public void Check_End_Fuel() {
        // The game stays paused here; only the Finished branch of Give_Reward sets timeScale back
        // to 1.
        Time.timeScale = 0;
        if(Advertisement.IsReady("rewardedVideoZone")) {
            IsReward_Fuel = true;
            Show_Prompt_Fuel();

            // Yes and No are found by name, and GameObject.Find only finds active objects, so the
            // panel must already be shown; On_Press_NO is attached to No each time this runs.
            GameObject.Find("Yes").GetComponent<RectTransform>().localScale = Vector3.one * 1.15f;
            GameObject.Find("No").AddComponent<On_Press_NO>();   
        } else {
            Mission_Failed();
        }
    }

    public void Check_End_Health()
    {
        Time.timeScale = 0;

        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            IsReward_Fuel = false;
            Show_Prompt_Health();

            GameObject.Find("Yes").GetComponent<RectTransform>().localScale = Vector3.one * 1.15f;
            GameObject.Find("No").AddComponent<On_Press_NO>();
        }
        else
        {
            Mission_Failed();
        }
    }

    public void Mission_Completed()
    {
        Camera.main.GetComponent<UI_Manager>().On_Win();
    }

    void Mission_Failed()
    {
        Camera.main.GetComponent<UI_Manager>().On_Lose();
    }

    public void Show_Prompt_Fuel() {
        Panel_Fuel.SetActive(true);
    }

    public void Show_Prompt_Health()
    {
        Panel_Health.SetActive(true);
    }

    public void Hide_Prompt_Fuel() {
        Panel_Fuel.SetActive(false);
    }

    public void Hide_Prompt_Health()
    {
        Panel_Health.SetActive(false);
    }

    public void Show_Video_Ad() {
        Hide_Prompt_Fuel();
        Hide_Prompt_Health();

        ShowOptions options = new ShowOptions();
        options.resultCallback = Give_Reward;

        Advertisement.Show("rewardedVideoZone", options);
    }

    /// <summary>
    /// Unity Ads calls this when the video ends. Only Finished restores and unpauses; Failed and
    /// Skipped lose the mission, as No on the prompt does.
    /// </summary>
    void Give_Reward(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Time.timeScale = 1;
                if (IsReward_Fuel)
                {
                    // Fuel is set to 120 and its manager is re-enabled.
                    Camera.main.GetComponent<Fuel_Manager>().Fuel_Amount = 120;
                    Reward_Fuel.SetActive(true);
                    Camera.main.GetComponent<Fuel_Manager>().enabled = true;
                }
                else {
                    // Health 100 fills the bar completely, matching Health_Manager's fillAmount =
                    // Health * 0.01.
                    Camera.main.GetComponent<Health_Manager>().Health = 100;
                    Reward_Health.SetActive(true);
                    Camera.main.GetComponent<Health_Manager>().Health_Bar.fillAmount = 1;
                }

                // Stops the low-level warning blink now that the value is restored.
                BS.Stop_Blink();
                break;
            case ShowResult.Failed:
                Mission_Failed();
                break;
            case ShowResult.Skipped:
                Mission_Failed();
                break;
        }
    }
}
