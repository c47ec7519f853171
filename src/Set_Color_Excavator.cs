/*
 * At Start, tints both excavator renderers' shared materials with the color at the saved
 * Selected_Excavator index. That index defaults to 0 when nothing has been saved.
 */
using UnityEngine;
using System.Collections.Generic;

public class Set_Color_Excavator : MonoBehaviour {

	public Renderer Excavator_1;
	public Renderer Excavator_2;

	public List<Color> Col_Excavator;

	// Use this for initialization
	void Start () 
	{

		Excavator_1.sharedMaterial.color = Col_Excavator[PlayerPrefs.GetInt("Selected_Excavator",0)];
		Excavator_2.sharedMaterials[2].color = Col_Excavator[PlayerPrefs.GetInt("Selected_Excavator",0)];

	}
	

}
