/*
 * Removes this object once the stored Purchase_No_Ads equals 1, polling every 0.3 s until then.
 * Its click handler asks the scene's Unity_IAP to buy ad removal.
 */
using UnityEngine;

public class Check_No_Ads : MonoBehaviour
{

    void Start()
    {
        Check_Again();
    }

    void Check_Again()
    {
        if (PlayerPrefs.GetInt("Purchase_No_Ads", 0) == 1)
        {
            Destroy(gameObject);
        }
        else
        {
            Invoke("Check_Again", 0.3f);
        }
    }

    public void On_Click_Me()
    {
        FindObjectOfType<Unity_IAP>().GetComponent<Unity_IAP>().BuyNoAds();
    }

}
