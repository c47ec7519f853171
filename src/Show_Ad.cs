/*
 * Only the instance on the object named Canvas_InGameUI survives Awake; any other instance
 * destroys itself. That instance increments a static level counter. Every PlaysPerAd levels (every
 * level, with PlaysPerAd 1) it shows an interstitial 0.15 s later; otherwise it only hides the
 * black screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Show_Ad : MonoBehaviour {

    int PlaysPerAd = 1;
    public static int LvlsPlayed;

	// Use this for initialization
	void Awake () {

        if (name != "Canvas_InGameUI") {
            Destroy(this);
            return;
        } 

        print(name);
        LvlsPlayed++;

        if (LvlsPlayed == PlaysPerAd)
        {
            LvlsPlayed = 0;
            Invoke("Show_Ad_Now", 0.15f);
        }
        else {
            Invoke("Hide_Black_Screen", 0.15f);
        }
	}

    void Show_Ad_Now()
    {
        print("Observe : Show Interstitial Called");
        Ad.ShowInterstitial();
    }
    void Hide_Black_Screen() {
        print("Observe : Hide Black Screen Called");
        Ad.HideBlackScreen();
    }
}
