/*
 * On Awake, records the renderer's starting material color and shader. Visible_Me puts both back,
 * and it runs on every scene load. S stays null if there was no Renderer, and then nothing is
 * restored.
 */
using UnityEngine;

public class Reset_Visibility : MonoBehaviour {

	public Color C;
	public Shader S;

	void Awake()
	{
		if(GetComponent<Renderer>())
		{

			 C =  GetComponent<Renderer>().material.color;
			 S = GetComponent<Renderer>().material.shader;

		}

	}

	void OnLevelWasLoaded()
	{


		Visible_Me();

	}

	public void Visible_Me()
	{

		if(S)
		{
			GetComponent<Renderer>().material.color = C;
			GetComponent<Renderer>().material.shader = S;
		}
		
		
	}


}
