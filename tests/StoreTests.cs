// Jobs 18 and 19: the store with game money, and the in-app purchases through the billing stand-in.
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the store scene and the main menu through scripted taps, then checks PlayerPrefs keys,
/// the store script's fields and which UI objects are active. Each test seeds PlayerPrefs before
/// entering, because the store reads money and purchase flags when it opens. The vehicle tests
/// cover buying, selecting and index wrapping. Later tests cover the other panel, the unlock-all
/// flag, a reset on re-entry, and purchases that UnityPurchasing declines or approves depending on
/// ApprovePurchases.
/// </summary>
public class StoreTests : Game
{
    /// <summary>
    /// Opens the menu, taps its store button and waits 0.3 seconds so the store scene is loaded
    /// before any test looks objects up by name.
    /// </summary>
    void Store()
    {
        Menu();
        Run("tap Main_Menu On_Store");
        Wait(0.3f);
    }

    [Fact]
    public void Trucks_are_browsed_bought_and_selected_with_game_money()
    {
        // Money must be seeded before Store(), since the label is filled on entry and reads "You
        // Have : $3000".
        PlayerPrefs.SetInt("Current_Money", 3000);
        Store();
        var S = Get<Store_Script>("Store_Script");
        Assert.Equal("You Have : $3000", Get<Text>("T_Money").text);
        Assert.Equal("Selected", S.T_Truck.text);
        Run("tap Store_Script On_Truck_Next");
        // Truck 1 costs 2500 and starts locked, so only the buy button shows. Buying it leaves
        // 3000 - 2500 = 500, in both the label and Current_Money.
        Assert.Equal("$2500", S.T_Truck.text);
        Assert.True(Active("Lock_Truck") && Active("Button_Buy_Truck") && !Active("Button_Select_Truck"));
        Assert.Equal("Truck_Skin_2", S.Obj_Truck.material.mainTexture.name);
        Run("tap Store_Script Purchase_Truck");
        Assert.Equal("You Have : $500", Get<Text>("T_Money").text);
        Assert.Equal((500, 1), (PlayerPrefs.GetInt("Current_Money"), PlayerPrefs.GetInt("Is_Purchase_Truck_1")));
        Assert.True(Active("Button_Select_Truck") && !Active("Lock_Truck") && !Active("Button_Buy_Truck"));
        Run("tap Store_Script Select_Truck");
        Assert.Equal("Selected", S.T_Truck.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Selected_Truck"));
        // From truck 1, two Next taps go 1 to 2 and then wrap to 0. Previous from 0 wraps back to
        // 2.
        Run("tap Store_Script On_Truck_Next");
        Run("tap Store_Script On_Truck_Next");
        Assert.Equal(0, S.Truck_Number);
        Run("tap Store_Script On_Truck_Previous");
        Assert.Equal(2, S.Truck_Number);
    }

    [Fact]
    public void Excavators_wrap_and_too_little_money_buys_nothing()
    {
        PlayerPrefs.SetInt("Current_Money", 3500);
        Store();
        var S = Get<Store_Script>("Store_Script");
        // Previous from excavator 0 wraps to 2, and at that index the check expects
        // Obj_Excavator_1 tinted gray.
        Run("tap Store_Script On_Excavator_Previous");
        Assert.Equal(2, S.Excavator_Number);
        Assert.Equal(Color.gray, S.Obj_Excavator_1.sharedMaterial.color);
        // Excavator 2 costs 6000 but only 3500 is held, so the purchase changes neither the money
        // nor the excavator's flag.
        Run("tap Store_Script Purchase_Excavator");
        Assert.Equal(3500, S.Current_Money);
        Assert.Equal(0, PlayerPrefs.GetInt("Is_Purchase_Excavator_2"));
        Assert.Equal("$6000", S.T_Excavator.text);
        // Two Next taps move 2 to 0 to 1. Buying that excavator leaves 500 of the 3500, and
        // selecting it saves 1.
        Run("tap Store_Script On_Excavator_Next");
        Run("tap Store_Script On_Excavator_Next");
        Run("tap Store_Script Purchase_Excavator");
        Run("tap Store_Script Select_Excavator");
        Assert.Equal((500, 1), (S.Current_Money, PlayerPrefs.GetInt("Selected_Excavator")));
        Assert.Equal(Color.red, S.Obj_Excavator_2.sharedMaterials[2].color);
    }

    [Fact]
    public void Fuel_and_upgrade_are_bought_on_the_other_panel_and_back_goes_to_the_menu()
    {
        PlayerPrefs.SetInt("Current_Money", 4000);
        Store();
        Run("tap Store_Script Select_Other_Panel");
        Assert.True(Active("Panel_Other") && !Active("Panel_Vehicle"));
        Assert.Equal(Color.white, Get<Image>("Button_Other").color);
        // Only the upgrade takes effect here. Its flag becomes 1 and its button hides, while the
        // infinite-fuel flag stays 0 and its button stays.
        Run("tap Store_Script On_Upgrade_Vehicle");
        Run("tap Store_Script On_Infinite_Fuel");
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("Purchase_Upgrade_Vehicle"), PlayerPrefs.GetInt("Purchase_Infinite_Fuel")));
        Assert.False(Active("Button_Upgrade_Vehicle"));
        Assert.True(Active("Button_Inf_Fuel"));
        Run("tap Store_Script Select_Vehicle_Panel");
        Assert.True(Active("Panel_Vehicle") && !Active("Panel_Other"));
        Run("tap Store_Script On_Main_Menu");
        Wait(0.3f);
        // Leaving the store loads scene index 1.
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void Unlock_all_is_reapplied_on_entry_and_reset_clears_all()
    {
        // The unlock-all flag is set before entry, so the store reapplies it on opening. It writes
        // item flags and hides its offer buttons even with only 50 money.
        PlayerPrefs.SetInt("Is_Purchase_All", 1);
        PlayerPrefs.SetInt("Current_Money", 50);
        Store();
        Assert.Equal(1, PlayerPrefs.GetInt("Is_Purchase_Excavator_2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Purchase_Infinite_Fuel"));
        Assert.False(Find("Button_Unlock_All").activeSelf || Find("Button_Inf_Fuel").activeSelf);
        Run("tap Store_Script On_Truck_Next");
        Assert.True(Active("Button_Select_Truck"));

        // Registers a callback with Host that loads the store and sets DoReset on its script. The
        // next round trip through the menu then clears the purchase flags and money, while truck 0
        // stays owned.
        Host.Register(3, () => { Scenes.Store(); Find("Store_Script").GetComponent<Store_Script>().DoReset = true; });
        Run("tap Store_Script On_Main_Menu");
        Wait(0.3f);
        Run("tap Main_Menu On_Store");
        Wait(0.3f);
        Assert.Equal((0, 0, 1), (PlayerPrefs.GetInt("Is_Purchase_All"), PlayerPrefs.GetInt("Current_Money"), PlayerPrefs.GetInt("Is_Purchase_Truck_0")));
        Assert.Equal(0, PlayerPrefs.GetInt("Is_Purchase_Excavator_2"));
    }

    [Fact]
    public void The_billing_stand_in_declines_and_nothing_changes()
    {
        // ApprovePurchases is not set here, so both menu purchases fail with PaymentDeclined,
        // which is written to Out, and no flags or buttons change.
        Menu();
        Run("tap Button_No_Ads On_Click_Me");
        Run("tap Button_All_Levels On_Click_Me");
        Wait(0.4f);
        Assert.Contains("Purchase of removeadsriversandexcavator2 failed: PaymentDeclined", Out.ToString());
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Purchase_No_Ads"), PlayerPrefs.GetInt("Total_Levels")));
        Assert.True(Active("Button_No_Ads") && Active("Button_All_Levels"));
        Run("tap Main_Menu On_Store");
        Wait(0.3f);
        // The store's unlock-all is declined the same way: the flag stays 0 and its button stays
        // visible.
        Run("tap Store_Script On_Ulock_All");
        Assert.Equal(0, PlayerPrefs.GetInt("Is_Purchase_All"));
        Assert.True(Find("Button_Unlock_All").activeSelf);
    }

    [Fact]
    public void Approved_no_ads_and_all_levels_are_saved_and_take_effect()
    {
        Menu();
        // Approval is turned on before the taps, so both purchases complete at once. No-ads saves
        // 1, all-levels saves Total_Levels as 30, and the banner hides.
        UnityPurchasing.ApprovePurchases = true;
        Run("tap Button_No_Ads On_Click_Me");
        Run("tap Button_All_Levels On_Click_Me");
        Assert.Equal((1, 30), (PlayerPrefs.GetInt("Purchase_No_Ads"), PlayerPrefs.GetInt("Total_Levels")));
        Assert.Contains("Banner ad hides", Out.ToString());
        // After 0.6 seconds both purchase buttons are gone, level 30's lock is hidden and the
        // no-ads offer shows.
        Wait(0.6f);
        Assert.Null(Find("Button_No_Ads"));
        Assert.Null(Find("Button_All_Levels"));
        Assert.False(Find("Lock_30").activeSelf);
        Assert.True(Active("Offer_No_Ads"));
        // With no-ads owned, opening level 30 logs no interstitial.
        Run("tap Main_Menu On_Level_Clicked 30");
        Wait(0.4f);
        Assert.True(Active("Mission_30"));
        Assert.DoesNotContain("Interstitial ad shows", Out.ToString());
        // Going back to the menu swaps the no-ads offer for the unlock-all offer.
        Run("tap Main_Camera On_Main_Menu");
        Wait(0.1f);
        Assert.False(Active("Offer_No_Ads"));
        Assert.True(Active("Offer_Unlock_All"));
    }

    [Fact]
    public void Approved_unlock_all_grants_the_open_store_and_hides_its_offers()
    {
        Menu();
        UnityPurchasing.ApprovePurchases = true;
        Run("tap Main_Menu On_Store");
        Wait(0.3f);
        // An approved unlock-all writes item flags such as Is_Purchase_Truck_2 straight away,
        // hides its own and the upgrade buttons, and the menu then drops its unlock-all offer.
        Run("tap Store_Script On_Ulock_All");
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Is_Purchase_All"), PlayerPrefs.GetInt("Is_Purchase_Truck_2")));
        Assert.False(Find("Button_Unlock_All").activeSelf || Find("Button_Upgrade_Vehicle").activeSelf);
        Run("tap Store_Script On_Main_Menu");
        Wait(0.3f);
        Assert.False(Active("Offer_Unlock_All"));
    }
}
