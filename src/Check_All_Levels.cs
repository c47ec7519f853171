/*
 * Removes this object once the stored Total_Levels reaches exactly 30, polling every 0.3 s until
 * then. Its click handler asks the scene's Unity_IAP to buy all levels.
 */
using UnityEngine;

public class Check_All_Levels : MonoBehaviour
{

    void Start()
    {
        Check_Again();
    }

    void Check_Again()
    {
        if (PlayerPrefs.GetInt("Total_Levels", 0) == 30)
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
        FindObjectOfType<Unity_IAP>().GetComponent<Unity_IAP>().BuyAllLevels();
    }

}
