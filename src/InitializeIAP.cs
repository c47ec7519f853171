/*
 * At Start, initializes Unity IAP with three non-consumable product ids, using the Unity_IAP
 * component on this object as the listener.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class InitializeIAP : MonoBehaviour {

    void Start() {
        string _Google_PlayStore_Key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        string[] _CatalogProductIds = {"purchasealllevelsriversandexcavator2","removeadsriversandexcavator2","unlockallriversandexcavator2"};

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in _CatalogProductIds) builder.AddProduct(id, ProductType.NonConsumable);
        UnityPurchasing.Initialize(GetComponent<Unity_IAP>(), builder);

    }
}
