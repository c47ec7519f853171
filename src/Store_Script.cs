/*
 * Runs the vehicle store. The player browses three truck textures and three excavator colors, buys
 * them with money saved in PlayerPrefs, picks one of each as selected, and buys the fuel and
 * upgrade extras. Truck_Number and Excavator_Number are the browsed indices, wrapped over 0..2,
 * while Selected_Truck and Selected_Excavator mirror the saved choice. Each purchase checks
 * Current_Money, deducts the price, writes the flag and the balance, saves, and then refreshes the
 * view through Set_Truck or Set_Excavator. Start loads the money and the selections, so it must
 * run before any button handler.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Store_Script : MonoBehaviour {
	
	public Renderer Obj_Excavator_1;
	public Renderer Obj_Excavator_2;
	public Renderer Obj_Truck;

	/// <summary>
	/// The index being previewed, 0 to 2. It differs from Selected_Excavator until Select_Excavator
	/// is pressed.
	/// </summary>
	public int Excavator_Number;
	public int Truck_Number;

	public GameObject Panel_Vehicle;
	public GameObject Panel_Other;

	public GameObject Button_Buy_Truck;
	public GameObject Button_Buy_Excavator;

	public GameObject Button_Select_Truck;
	public GameObject Button_Select_Excavator;

	public Text T_Truck;
	public Text T_Excavator;

	/// <summary>
	/// These colors, and the textures and price lists below, are indexed by the browsed number,
	/// which goes up to 2, so each list needs at least three entries.
	/// </summary>
	public List<Color> Col_Excavator;
	public List<Texture> Tex_Truck;

	public List<int> Price_Excavator;
	public List<int> Price_Truck;

	public Text T_Money;
	/// <summary>
	/// Working copy of the saved balance, loaded in Start and written back to the Current_Money key
	/// after each purchase.
	/// </summary>
	public int Current_Money;

	public Color Col_Active;
	public Color Col_Deactive;

	public Image Button_Vehicle;
	public Image Button_Other;

	public int Price_Upgrade_Vehicle;
	public int Price_Infinite_Fuel;

	public int Selected_Truck;
	public int Selected_Excavator;

	public GameObject Lock_Truck;
	public GameObject Lock_Excavator;

	public GameObject Button_Upgrade_Vehicle;
	public GameObject Button_Inf_Fuel;
	public GameObject Button_Unlock_All;


	/// <summary>
	/// When set, Start wipes the saved purchases, selections, level progress and money. The wipe
	/// runs after money and selections were loaded, so this visit still shows the values from
	/// before it.
	/// </summary>
	public bool DoReset;

	void Start()
	{


		// A stored 1 means fuel was bought earlier, so its buy button is hidden.
		if(PlayerPrefs.GetInt("Purchase_Infinite_Fuel") == 1)
		{
			
			Button_Inf_Fuel.SetActive(false);

		}

		Current_Money = PlayerPrefs.GetInt("Current_Money", 0);

		Select_Vehicle_Panel();

		Selected_Excavator = PlayerPrefs.GetInt("Selected_Excavator", 0);
		Selected_Truck = PlayerPrefs.GetInt("Selected_Truck", 0);
		
		// Browsing starts at the saved choice, so the first refresh shows that vehicle as
		// Selected.
		Excavator_Number = Selected_Excavator;
		Truck_Number = Selected_Truck;
		
		// A saved unlock-all flag grants every item again on each visit.
		if(PlayerPrefs.GetInt("Is_Purchase_All", 0) == 1)
			On_Purchase_Everything();
		

		if(DoReset) Reset_All();

		Set_Truck();
		Set_Excavator();
	}

	/// <summary>
	/// Restores the first-run state: only index 0 of each vehicle is owned and selected, no extras
	/// are owned, money and level progress are zero, then everything is saved.
	/// </summary>
	void Reset_All()
	{
		PlayerPrefs.SetInt("Is_Purchase_Truck_0", 1);
		PlayerPrefs.SetInt("Is_Purchase_Truck_1", 0);
		PlayerPrefs.SetInt("Is_Purchase_Truck_2", 0);
		
		PlayerPrefs.SetInt("Is_Purchase_Excavator_0", 1);
		PlayerPrefs.SetInt("Is_Purchase_Excavator_1", 0);
		PlayerPrefs.SetInt("Is_Purchase_Excavator_2", 0);
		
		PlayerPrefs.SetInt("Selected_Excavator", 0);
		PlayerPrefs.SetInt("Selected_Truck", 0);
		
		
		PlayerPrefs.SetInt("Purchase_Upgrade_Vehicle", 0);
		PlayerPrefs.SetInt("Purchase_Infinite_Fuel", 0);
		
		PlayerPrefs.SetInt("Purchase_No_Ads", 0);
		PlayerPrefs.SetInt("Is_Purchase_All", 0);
		PlayerPrefs.SetInt("Total_Levels", 0);
		PlayerPrefs.SetInt("Current_Money", 0);
		
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The active tab's button gets Col_Active and the other gets Col_Deactive, and only the
	/// matching panel is shown.
	/// </summary>
	public void Select_Vehicle_Panel()
	{

		Button_Vehicle.color = Col_Active;
		Button_Other.color = Col_Deactive;

		Panel_Vehicle.SetActive(true);
		Panel_Other.SetActive(false);
	}
	
	public void Select_Other_Panel()
	{
		
		Button_Other.color = Col_Active;
		Button_Vehicle.color = Col_Deactive;
		
		Panel_Vehicle.SetActive(false);
		Panel_Other.SetActive(true);
	}
	
	/// <summary>
	/// Wraps forward through 0, 1, 2 and back to 0.
	/// </summary>
	public void On_Truck_Next()
	{
		
		Truck_Number++;
		
		if(Truck_Number == 3)
			Truck_Number = 0;

		Set_Truck();
	}

	/// <summary>
	/// Wraps backward: going down from 0 gives -1, which is replaced by 2.
	/// </summary>
	public void On_Truck_Previous()
	{
		
		Truck_Number--;
		
		if(Truck_Number < 0)
			Truck_Number = 2;

		Set_Truck();
	}

	/// <summary>
	/// Saves the browsed truck as the choice. The refresh then shows it as Selected with both
	/// buttons hidden.
	/// </summary>
	public void Select_Truck()
	{

		Selected_Truck = Truck_Number;
		PlayerPrefs.SetInt("Selected_Truck", Selected_Truck);
		PlayerPrefs.Save();
		Set_Truck();
	}
	
	/// <summary>
	/// Buys only if the money covers the price; an equal amount is enough. With 500 money and a
	/// price of 300, 200 is left and Is_Purchase_Truck_N is set to 1. If the money is short,
	/// nothing changes.
	/// </summary>
	public void Purchase_Truck()
	{

		if(Current_Money >= Price_Truck[Truck_Number])
		{
			
			Current_Money -= Price_Truck[Truck_Number];
			PlayerPrefs.SetInt("Is_Purchase_Truck_" + Truck_Number, 1);
			PlayerPrefs.SetInt("Current_Money", Current_Money);
			PlayerPrefs.Save();
			Set_Truck();
		}
		
	}

	/// <summary>
	/// Sets the preview texture, then shows one of three states, checked in order: selected, owned
	/// but not selected, or locked with its price shown.
	/// </summary>
	void Set_Truck()
	{
		
		
		// Going through material rather than sharedMaterial gives this renderer its own material
		// instance.
		Obj_Truck.material.mainTexture = Tex_Truck[Truck_Number];
		
		if(Truck_Number == Selected_Truck)
		{
			Lock_Truck.SetActive(false);
			T_Truck.text = "Selected";
			Button_Buy_Truck.SetActive(false);
			Button_Select_Truck.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Is_Purchase_Truck_" + Truck_Number, 0) == 1)
		{
			Lock_Truck.SetActive(false);
			T_Truck.text = string.Empty;
			Button_Buy_Truck.SetActive(false);
			Button_Select_Truck.SetActive(true);
		}
		else
		{
			Lock_Truck.SetActive(true);
			T_Truck.text = "$" + Price_Truck[Truck_Number];
			Button_Buy_Truck.SetActive(true);
			Button_Select_Truck.SetActive(false);
		}
	
	}

	/// <summary>
	/// Same wrap as On_Truck_Next, for excavators.
	/// </summary>
	public void On_Excavator_Next()
	{
		
		Excavator_Number++;
		
		if(Excavator_Number == 3)
			Excavator_Number = 0;
		
		Set_Excavator();
	}
	
	public void On_Excavator_Previous()
	{
		
		Excavator_Number--;
		
		if(Excavator_Number < 0)
			Excavator_Number = 2;
		
		Set_Excavator();
	}
	
	public void Select_Excavator()
	{
		
		Selected_Excavator = Excavator_Number;
		PlayerPrefs.SetInt("Selected_Excavator", Selected_Excavator);
		PlayerPrefs.Save();
		Set_Excavator();
	}

	/// <summary>
	/// Same rule as Purchase_Truck, applied to the browsed excavator.
	/// </summary>
	public void Purchase_Excavator()
	{		
		
		if(Current_Money >= Price_Excavator[Excavator_Number])
		{
			print(Current_Money + " > " + Price_Excavator[Excavator_Number]);
			Current_Money -= Price_Excavator[Excavator_Number];
			PlayerPrefs.SetInt("Is_Purchase_Excavator_" + Excavator_Number, 1);
			PlayerPrefs.SetInt("Current_Money", Current_Money);
			PlayerPrefs.Save();
			Set_Excavator();
		}
		
	}
	void Set_Excavator()
	{
		
		// sharedMaterial changes the material asset for every renderer that uses it. The second
		// renderer is tinted through its material slot at index 2.
		Obj_Excavator_1.sharedMaterial.color = Col_Excavator[Excavator_Number];
		Obj_Excavator_2.sharedMaterials[2].color = Col_Excavator[Excavator_Number];
		
		if(Excavator_Number == Selected_Excavator)
		{
			print ("Excavator is selected");
			Lock_Excavator.SetActive(false);
			T_Excavator.text = "Selected";
			Button_Buy_Excavator.SetActive(false);
			Button_Select_Excavator.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Is_Purchase_Excavator_" + Excavator_Number, 0) == 1)
		{
			print ("Excavator is Purchased but not selected");
			Lock_Excavator.SetActive(false);
			T_Excavator.text = string.Empty;
			Button_Buy_Excavator.SetActive(false);
			Button_Select_Excavator.SetActive(true);
		}
		else
		{
			print ("Excavator is not purchased");
			Lock_Excavator.SetActive(true);
			T_Excavator.text = "$" + Price_Excavator[Excavator_Number];
			Button_Buy_Excavator.SetActive(true);
			Button_Select_Excavator.SetActive(false);
		}
		
	}

	/// <summary>
	/// On success the button hides, so it cannot be pressed again during this visit; on later
	/// visits Start hides it.
	/// </summary>
	public void On_Infinite_Fuel()
	{
		
		if(Current_Money >= Price_Infinite_Fuel)
		{
			
			Current_Money -= Price_Infinite_Fuel;
			PlayerPrefs.SetInt("Purchase_Infinite_Fuel", 1);
			PlayerPrefs.SetInt("Current_Money", Current_Money);
			PlayerPrefs.Save();
			
			Button_Inf_Fuel.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Works like On_Infinite_Fuel but sets the Purchase_Upgrade_Vehicle flag.
	/// </summary>
	public void On_Upgrade_Vehicle()
	{
		
		if(Current_Money >= Price_Upgrade_Vehicle)
		{
			
			Current_Money -= Price_Upgrade_Vehicle;
			PlayerPrefs.SetInt("Purchase_Upgrade_Vehicle", 1);
			PlayerPrefs.SetInt("Current_Money", Current_Money);
			PlayerPrefs.Save();
			Button_Upgrade_Vehicle.SetActive(false);
			
		}
		
	}

	/// <summary>
	/// Redraws the balance every frame, so a purchase shows at once.
	/// </summary>
	void Update()
	{

		T_Money.text = "You Have : $" + Current_Money;

	}



	/// <summary>
	/// Passes the request to the Unity_IAP found in the scene; this method changes no saved state
	/// itself.
	/// </summary>
	public void On_Ulock_All()
	{

		Object.FindObjectOfType<Unity_IAP>().BuyUnlockAll();

	}

	/// <summary>
	/// Loads scene index 1 through the scene's Loading_Manager, passing 0.2f and false.
	/// </summary>
	public void On_Main_Menu()
	{

		Object.FindObjectOfType<Loading_Manager>().Load_Level(1,0.2f,false);

	}

	/// <summary>
	/// Grants all trucks, all excavators and both extras, saves, refreshes both previews, and hides
	/// the extras and unlock-all buttons. The current selections stay as they are.
	/// </summary>
	public void On_Purchase_Everything()
	{

		PlayerPrefs.SetInt("Is_Purchase_Truck_0", 1);
		PlayerPrefs.SetInt("Is_Purchase_Truck_1", 1);
		PlayerPrefs.SetInt("Is_Purchase_Truck_2", 1);
		
		PlayerPrefs.SetInt("Is_Purchase_Excavator_0", 1);
		PlayerPrefs.SetInt("Is_Purchase_Excavator_1", 1);
		PlayerPrefs.SetInt("Is_Purchase_Excavator_2", 1);
		
		PlayerPrefs.SetInt("Purchase_Upgrade_Vehicle", 1);
		PlayerPrefs.SetInt("Purchase_Infinite_Fuel", 1);

		PlayerPrefs.Save();

		Set_Truck();
		Set_Excavator();

		Button_Inf_Fuel.SetActive(false);
		Button_Upgrade_Vehicle.SetActive(false);
		Button_Unlock_All.SetActive(false);
	}

}
