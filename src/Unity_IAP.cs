/*
 * Starts purchases of three fixed product ids and records each completed one's unlock in
 * PlayerPrefs. Controller is set only when OnInitialized runs, so any Buy call made before that,
 * or after a failed initialization, just prints a failure.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Listens to the store for the three catalog products that InitializeIAP registers: starts their
/// purchases and saves what a completed purchase unlocks.
/// </summary>
public class Unity_IAP : MonoBehaviour, IStoreListener
{
    IStoreController Controller;

    public void BuyNoAds()
    {
        Buy("removeadsriversandexcavator2");
    }

    public void BuyAllLevels()
    {
        Buy("purchasealllevelsriversandexcavator2");
    }

    public void BuyUnlockAll()
    {
        Buy("unlockallriversandexcavator2");
    }

    void Buy(string Product_Id)
    {
        // Controller stays null until the store reports success, so an early tap is logged and
        // ignored.
        if (Controller == null)
        {
            print("Purchase of " + Product_Id + " failed: purchasing is not initialized");
            return;
        }
        Controller.InitiatePurchase(Product_Id);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        print("Purchasing initialized");
        Controller = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        print("Purchasing failed to initialize: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        string Product_Id = e.purchasedProduct.definition.id;

        if (Product_Id == "removeadsriversandexcavator2")
        {
            PlayerPrefs.SetInt("Purchase_No_Ads", 1);
            Ad.Hide_Banner();
        }
        else if (Product_Id == "purchasealllevelsriversandexcavator2")
        {
            // The saved level count is set to 30, which opens every level the menu reads from
            // Total_Levels.
            PlayerPrefs.SetInt("Total_Levels", 30);
        }
        else if (Product_Id == "unlockallriversandexcavator2")
        {
            PlayerPrefs.SetInt("Is_Purchase_All", 1);
            // The store grants its items at once when it is open; otherwise it does so on entry.
            Store_Script Store = FindObjectOfType<Store_Script>();
            if (Store)
            {
                Store.On_Purchase_Everything();
            }
        }

        // Saving here writes the unlock to disk at once, so it survives a quit before Unity's next
        // automatic save.
        PlayerPrefs.Save();
        print("Purchase of " + Product_Id + " completed");
        // Complete tells the store not to resend this purchase; an unmatched id is still
        // completed, with nothing saved.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        print("Purchase of " + i.definition.id + " failed: " + p);
    }
}
