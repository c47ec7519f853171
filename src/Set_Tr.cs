/*
 * On Awake, copies Number into Total_Dumpsters on the main camera's Game_Manager.
 */
using UnityEngine;

public class Set_Tr : MonoBehaviour {


	public int Number;
	void Awake()
	{
		Camera.main.GetComponent<Game_Manager>().Total_Dumpsters = Number;
	}
	
}
