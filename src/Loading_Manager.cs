/*
 * Drives scene loading and the screens shown around it. Load_Level shows the loading screen, waits
 * Delay seconds through Invoke, and then loads the scene asynchronously. After the load,
 * isGameScene decides whether the button screen appears or both screens are hidden. Show_Ad_Now
 * alternates ad types, with Black_Screen covering the game until an ad path removes it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Loading_Manager : MonoBehaviour {

    public AsyncOperation async;
    public GameObject Loading_Screen;
    public GameObject Black_Screen;
    public GameObject Button_Screen;
    public bool isGameScene;
    public int LvlToLoad;

    /// <summary>
    /// Counts Show_Ad_Now calls and resets to 0 whenever a video is attempted. The order is
    /// interstitial (count 1), then video (count 2, reset), and so on.
    /// </summary>
    int PlayNumber;

    void Start()
    {
        Loading_Screen.SetActive(false);
    }

    public void Load_Level(int LevelNumber, float Delay, bool ShowBlack = false)
    {
        isGameScene = ShowBlack;

        Loading_Screen.SetActive(true);

        LvlToLoad = LevelNumber;
        // Invoke looks the method up by name, so Load_Now must keep that exact name.
        Invoke("Load_Now", Delay);
    }

    void Load_Now()
    {
        StartCoroutine(Load_Level_Dynamically(LvlToLoad));
    }

    IEnumerator Load_Level_Dynamically(int LevelToLoad)
    {
        async = SceneManager.LoadSceneAsync(LevelToLoad);

        while (!async.isDone)
        {
            print(async.progress);
            yield return null;
        }
    }

    void OnLevelWasLoaded()
    {
        // isGameScene still holds the ShowBlack value that was passed to Load_Level.
        if (isGameScene)
        {
            Button_Screen.SetActive(true);

        }
        else
        {
            Loading_Screen.SetActive(false);
            Button_Screen.SetActive(false);
        }
    }

    public void Show_Ad_Now()
    {
        PlayNumber++;
        Black_Screen.SetActive(true);
        Loading_Screen.SetActive(false);
        Button_Screen.SetActive(false);

        if (PlayNumber > 1)
        {
            PlayNumber = 0;
            Show_Skippable_Video_Ad();
        }
        else
        {
            Ad.ShowInterstitial();
        }
    }

    void Show_Skippable_Video_Ad() {
        if (PlayerPrefs.GetInt("Purchase_No_Ads", 0) == 0)
        {

            if (Advertisement.IsReady("defaultZone"))
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = Give_Free_Time;

                Advertisement.Show("defaultZone", options);

            }
            else
            {
                // When no video is ready, an interstitial is used instead; its own paths remove
                // the black screen.
                Ad.ShowInterstitial();
            }
        }
        else
        {
            Black_Screen.SetActive(false);
        }
    }

    void Give_Free_Time(ShowResult result)
    {
        // Every result only lifts the cover; nothing is granted.
        switch (result)
        {
            case ShowResult.Finished:
                
                Black_Screen.SetActive(false);
                break;
            case ShowResult.Failed:

                Black_Screen.SetActive(false);
                break;
            case ShowResult.Skipped:
                Black_Screen.SetActive(false);
                break;
        }
    }
}
