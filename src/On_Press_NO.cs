/*
 * On click, hides this object's grandparent, then calls On_Lose on the main camera's UI_Manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class On_Press_NO : MonoBehaviour, IPointerClickHandler  {

	public void OnPointerClick (PointerEventData iPointerData) 
	{
		transform.parent.parent.gameObject.SetActive(false);
		Camera.main.GetComponent<UI_Manager>().On_Lose();
	}
	

}
