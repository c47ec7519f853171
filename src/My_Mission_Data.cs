/*
 * Sets up the main camera for one mission when this object awakes. An assigned Excavator_Movement
 * takes priority; otherwise the Truck_Simulator is used. The chosen vehicle is handed to the
 * Input_Control's MB, and the camera is moved and turned to match that vehicle's Cam_Position. The
 * rewards and mission number then go to UI_Manager, and the title and brief go to MB's text
 * fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class My_Mission_Data : MonoBehaviour {

	public int MissionNumber;
	public int RewardWin;
	public int RewardLose;
	public Truck_Simulator TS;
	public Excavator_Movement EM;
	public List<Transform> myTargets;
	public string Title;
	public string mBrief;

	void Awake()
	{

		if(EM)
		{

			Camera.main.GetComponent<Input_Control>().MB.EM = EM;
			Camera.main.transform.position = EM.Cam_Position.position;
			Camera.main.transform.eulerAngles = EM.Cam_Position.eulerAngles;
		}
		
		else
		{
			
			Camera.main.GetComponent<Input_Control>().MB.TS = TS;
			Camera.main.transform.position = TS.Cam_Position.position;
			Camera.main.transform.eulerAngles = TS.Cam_Position.eulerAngles;
		}


		Camera.main.GetComponent<UI_Manager>().Reward_Win = RewardWin;
		Camera.main.GetComponent<UI_Manager>().Reward_Lose = RewardLose;
		Camera.main.GetComponent<UI_Manager>().Level_Number = MissionNumber;

		// Title 
		Camera.main.GetComponent<Input_Control>().MB.T_Title.text = "Mission " + MissionNumber + "\n "+Title;

		// Description
		Camera.main.GetComponent<Input_Control>().MB.T_Description.text = mBrief;

	}


}
