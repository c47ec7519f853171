/*
 * At Start, gives the truck's material the texture at the saved Selected_Truck index, 0 by
 * default.
 */
using UnityEngine;
using System.Collections.Generic;

public class Set_Color_Truck : MonoBehaviour {

	public Renderer Obj_Truck;

	public List<Texture> T_Truck;

	// Use this for initialization
	void Start () 
	{

		Obj_Truck.material.mainTexture = T_Truck[PlayerPrefs.GetInt("Selected_Truck",0)];

	}
	

}
