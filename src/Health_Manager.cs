/*
 * Tracks vehicle health starting from 100. Each Decrease_Health call plays the crash sound,
 * subtracts Damage_Amount, updates the bar, and starts blinking at 25 or below; at 0 or below it
 * calls Game_Manager.Check_End_Health.
 */
using UnityEngine;
using UnityEngine.UI;


public class Health_Manager : MonoBehaviour {

    public Image Health_Bar;
    public float Damage_Amount;
    public float Health;
    public AudioSource Sound_Crash;
    public Blink_Script BS;

	void Start () {
        Health = 100;

        if (PlayerPrefs.GetInt("Purchase_Upgrade_Vehicle", 0) == 1)
        {
            print("Vehicles are upgraded. Damage will be 25% less");
            // Example: a Damage_Amount of 20 becomes 15.
            Damage_Amount *= 0.75f;
        }
	}

    public void Decrease_Health() {
        Sound_Crash.Play();

        if (Health > 0) { Health -= Damage_Amount; } else { Health = 0; }
        Health_Bar.fillAmount = Health * 0.01f;

        if (Health <= 25) {
            BS.Start_Blink();
        }

        if (Health <= 0)
        {
           Camera.main.GetComponent<Game_Manager>().Check_End_Health();
        }
    }
	
}
