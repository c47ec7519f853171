// Jobs 1 to 5: the start, the menu, sound, and loading with ads between scenes.
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test inherits Game's constructor, so the engine, ad state and purchases are reset before it
/// runs and the order of tests does not matter.
/// </summary>
public class MenuTests : Game
{
    [Fact]
    public void Start_loads_the_menu_after_half_a_second_and_keeps_the_persistent_objects()
    {
        // Scene 0 is still loaded at 0.4 s and scene 1 is loaded by 0.6 s, so the splash delay
        // must end between the two waits or one of the asserts fails.
        Application.LoadLevel(0);
        Wait(0.4f);
        Assert.Equal(0, Application.loadedLevel);
        Wait(0.2f);
        Assert.Equal(1, Application.loadedLevel);
        // Active reads activeInHierarchy, so each of these objects and all of its parents must be
        // on in the menu scene.
        Assert.True(Active("Main_Menu") && Active("Loading_Manager") && Active("IAP"));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Contains("Banner ad shows at Bottom", Out.ToString());
        // Game's constructor sets Ad.interstitial to null, so a loaded interstitial here must have
        // been created during this start.
        Assert.True(Ad.interstitial.IsLoaded());
        Assert.Contains("Purchasing initialized", Out.ToString());
    }

    [Fact]
    public void A_level_up_to_one_past_the_saved_count_loads_with_its_choice_saved()
    {
        // A saved count of 3 opens missions up to 4, one past the count, so Lock_4 is expected
        // hidden and Lock_5 still shown.
        PlayerPrefs.SetInt("Total_Levels", 3);
        Menu();
        var menu = Get<Main_Menu>("Main_Menu");
        Assert.False(Find("Lock_4").activeSelf);
        Assert.True(Find("Lock_5").activeSelf);
        Run("tap Main_Menu On_Play");
        Assert.True(Active("Panel_Level_Selection") && !Active("Panel_Main_Menu"));
        // The level panel's x must equal entry 2 of Poss once 3 levels are done; the test compares
        // only against the stored value.
        Assert.Equal(menu.Poss[2], menu.Panel_Levels.position.x);
        Run("tap Main_Menu On_Back");
        Assert.True(Active("Panel_Main_Menu") && !Active("Panel_Level_Selection"));

        // Level 5 is past 3 + 1, so the scene index stays 1 after 0.2 s; level 4 is then accepted,
        // and scene 2 must load within the same 0.2 s.
        Run("tap Main_Menu On_Level_Clicked 5");
        Wait(0.2f);
        Assert.Equal(1, Application.loadedLevel);
        Run("tap Main_Menu On_Level_Clicked 4");
        Assert.Contains("Analytics event: Button Hit / Mission 4 Click", Out.ToString());
        // This is checked straight after the tap, before any Wait, so the loading screen has to
        // appear within the tap itself.
        Assert.True(Active("Loading_Screen"));
        Wait(0.2f);
        Assert.Equal(4, PlayerPrefs.GetInt("Selected_Level"));
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(Active("Mission_4"));
    }

    [Fact]
    public void Locks_follow_a_saved_count_that_changes_while_the_menu_is_open()
    {
        Menu();
        Assert.True(Find("Lock_2").activeSelf);
        // Lock_2 starts shown. Raising the saved count while the menu is open and waiting 0.5 s
        // expects the locks to refresh without a scene reload.
        PlayerPrefs.SetInt("Total_Levels", 1);
        Wait(0.5f);
        Assert.False(Find("Lock_2").activeSelf);
    }

    [Fact]
    public void Help_and_exit_panels_and_store_links()
    {
        Menu();
        Run("tap Main_Menu On_Click_Help");
        Assert.True(Active("Panel_Help"));
        Run("tap Main_Menu On_Help_Panel");
        Assert.False(Active("Panel_Help"));
        Run("tap Main_Menu On_Click_Rate_Us");
        // Only the start of each store address is matched, so the ids after it can change without
        // breaking the test.
        Assert.Contains("Opening URL: https://play.google.com/store/apps/details?id=", Out.ToString());
        Run("tap Button_More_Games OnMoreGames_Click");
        Assert.Contains("Opening URL: https://play.google.com/store/apps/developer?id=", Out.ToString());
        Assert.Contains("Analytics event: Button Hit / More Games", Out.ToString());
        Run("tap Main_Menu On_Click_Exit");
        Assert.True(Active("Panel_Exit"));
        Run("tap Main_Menu On_Exit_NO");
        // No has to close the panel without asking to quit; only the later Yes sets QuitRequested.
        Assert.False(Active("Panel_Exit") || Host.QuitRequested);
        Run("tap Main_Menu On_Click_Exit");
        Run("tap Main_Menu On_Exit_YES");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void Sound_switches_off_and_on_and_is_saved()
    {
        Menu();
        var music = Get<AudioSource>("Audio_Manager");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(music.isPlaying);
        Run("tap Audio_Manager Switch_Audio_Status");
        Assert.Equal(0, AudioListener.volume);
        // The default of 1 in GetInt makes the assert fail if the key is never written, not only
        // if it holds 1.
        Assert.Equal(0, PlayerPrefs.GetInt("Audio_Status", 1));
        Assert.Equal("Audio_OFF", Get<Image>("Image_Button").sprite.name);
    }

    [Fact]
    public void Sound_saved_off_starts_silent_and_plays_when_turned_on()
    {
        // Saving 0 before Menu tests the value read when the scene starts, not a switch made
        // afterwards.
        PlayerPrefs.SetInt("Audio_Status", 0);
        Menu();
        var music = Get<AudioSource>("Audio_Manager");
        Assert.Equal(0, AudioListener.volume);
        Assert.False(music.isPlaying);
        Run("tap Audio_Manager Switch_Audio_Status");
        Assert.True(music.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("Audio_Status"));
        Assert.Equal("Audio_ON", Get<Image>("Image_Button").sprite.name);
    }

    [Fact]
    public void Game_load_keeps_the_loading_screen_and_ads_alternate_then_uncover()
    {
        Mission(1);
        Assert.True(Active("Loading_Screen") && Active("Button_Screen"));
        Assert.Equal(1, Count("Interstitial ad shows"));
        // Count splits the captured output on the phrase, so each show adds exactly one: 1 after
        // the load, 2 after the first tap.
        Run("tap Loading_Manager Show_Ad_Now");
        Assert.Equal(2, Count("Interstitial ad shows"));
        Assert.False(Active("Black_Screen") || Active("Loading_Screen") || Active("Button_Screen"));
        // The second tap is expected to show a video rather than an interstitial, so successive
        // calls alternate between the two kinds.
        Run("tap Loading_Manager Show_Ad_Now");
        Assert.Contains("Video ad shows (defaultZone): Finished", Out.ToString());
        Assert.False(Active("Black_Screen"));

        // An Ad that goes with its scene leaves no interstitial without handlers to the next one.
        var lm = Find("Loading_Manager");
        // Object.Destroy acts after a frame, so the 0.02 s wait removes the old Ad before a new
        // one is added; the third tap must still show exactly one more interstitial and uncover
        // the screen.
        Object.Destroy(lm.GetComponent<Ad>());
        Wait(0.02f);
        lm.AddComponent<Ad>();
        Run("tap Loading_Manager Show_Ad_Now");
        Assert.Equal(3, Count("Interstitial ad shows"));
        Assert.False(Active("Black_Screen"));
    }

    [Fact]
    public void Other_scenes_hide_the_loading_screen_and_show_ad_copies_remove_themselves()
    {
        Menu();
        // Get returns null because Canvas_Menu carries no Show_Ad, and with no interstitial
        // counted the menu runs no loading ads.
        Assert.Null(Get<Show_Ad>("Canvas_Menu"));
        Assert.Equal(0, Count("Interstitial ad shows"));
        Run("tap Main_Menu On_Store");
        Wait(0.3f);
        Assert.Equal(3, Application.loadedLevel);
        Assert.False(Active("Loading_Screen") || Active("Button_Screen"));
    }

    [Fact]
    public void No_ads_bought_shows_no_ad_and_still_uncovers()
    {
        // With Purchase_No_Ads saved as 1 before loading, no banner, interstitial or video line
        // may appear, since "ad shows (" matches both kinds, and Ad.interstitial stays null, yet
        // Black_Screen must still go.
        PlayerPrefs.SetInt("Purchase_No_Ads", 1);
        Mission(1);
        Run("tap Loading_Manager Show_Ad_Now");
        Run("tap Loading_Manager Show_Ad_Now");
        Assert.DoesNotContain("Banner ad shows", Out.ToString());
        Assert.DoesNotContain("ad shows (", Out.ToString());
        Assert.Null(Ad.interstitial);
        Assert.False(Active("Black_Screen"));
    }

    [Fact]
    public void A_video_not_ready_falls_back_to_the_interstitial()
    {
        // A null Outcome means no video is ready, so both taps fall back to interstitials: 1 on
        // load plus 2 taps gives 3.
        Advertisement.Outcome = null;
        Mission(1);
        Run("tap Loading_Manager Show_Ad_Now");
        Run("tap Loading_Manager Show_Ad_Now");
        Assert.DoesNotContain("Video ad shows", Out.ToString());
        Assert.Equal(3, Count("Interstitial ad shows"));
        Assert.False(Active("Black_Screen"));
    }
}
