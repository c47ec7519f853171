using UnityEngine;
using UnityEngine.Purchasing;

public class InitializeIAP : MonoBehaviour {

    void Start() {
        string _Google_PlayStore_Key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        string[] _CatalogProductIds = {"purchasealllevelsriversandexcavator2","removeadsriversandexcavator2","unlockallriversandexcavator2"};

    }
}
