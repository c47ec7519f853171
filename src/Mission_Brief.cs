/*
 * Mission briefing panel. Start shrinks it to 0.85 scale and sets the description text size.
 * Close_Me starts the excavator if one is assigned, otherwise the truck, then shows the in-game
 * and control canvases and hides the panel's grandparent object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission_Brief : MonoBehaviour {

    public Truck_Simulator TS;
    public Excavator_Movement EM;

    public Text T_Description;
    public Text T_Title;

    // Use this for initialization
    void Start () {
        GetComponent<RectTransform>().localScale = Vector3.one * 0.85f;
        GameObject.Find("Text_Description").GetComponent<Text>().fontSize = 24;
    }

    public void Close_Me() {
       
        if (EM)
        {
            EM.Start_Now();
        }
        else if (TS)
        {
            TS.Start_Now();
        }

        Camera.main.GetComponent<UI_Manager>().Canvas_In_Game.SetActive(true);
        Camera.main.GetComponent<UI_Manager>().Canvas_Controls.SetActive(true);

        transform.parent.parent.gameObject.SetActive(false);
    }
}
