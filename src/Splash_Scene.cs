/*
 * Half a second after Start, loads the scene at build index 1.
 */
using UnityEngine;

public class Splash_Scene : MonoBehaviour {

	void Start()
	{
		Invoke("Load_Now",0.5f);

	}

	void Load_Now()
	{
		Application.LoadLevel(1);

	}
	
}
