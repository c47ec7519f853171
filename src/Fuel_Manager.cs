/*
 * Drains a 0 to 100 fuel tank each frame by Generic_Consumption plus speed times
 * Vehicle_Consumption. It shows the fuel on a slider and the speed as text, and starts the blink
 * warning below 20. It starts disabled until the excavator's OnEnable turns it on. At zero it asks
 * Game_Manager to check the end, then disables itself. Purchases reduce the rates or set them to
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fuel_Manager : MonoBehaviour{
	public float Fuel_Amount;
	public float Generic_Consumption;
	public float Vehicle_Consumption = 0.035f;

	public float Current_Speed;
	public Slider S_Fuel;

	public Blink_Script BS;
	public Text T_Speed;

	void Awake(){
		enabled = false;
		if (PlayerPrefs.GetInt ("Purchase_Upgrade_Vehicle", 0) == 1) {
			print ("Vehicles are upgraded. Fuel consumption will be 25% less");
			Vehicle_Consumption *= 0.75f;
		}
		if (PlayerPrefs.GetInt ("Purchase_Infinite_Fuel", 0) == 1) {
			print ("Infinite Fuel is purchased");
			Generic_Consumption = 0;
			Vehicle_Consumption = 0;
		}
	}
	void Start(){
		Fuel_Amount = 100;
	}
	public void On_Main_Menu(){
		FindObjectOfType<Loading_Manager> ().Load_Level (1, 0, false);
	}
	void Update () {
		if (Fuel_Amount > 0) {
			Fuel_Amount -= Generic_Consumption + Current_Speed * Vehicle_Consumption * Time.deltaTime;
			if (Fuel_Amount < 20 && !BS.enabled) {
				BS.Start_Blink ();
			}
		} else {
			Fuel_Amount=0;
			Camera.main.GetComponent<Game_Manager> ().Check_End_Fuel ();
			enabled = false;
		}
		T_Speed.text = "Speed :"+((int)Current_Speed).ToString()+" MPH";
		S_Fuel.value = Fuel_Amount*0.01f;
	}
}
