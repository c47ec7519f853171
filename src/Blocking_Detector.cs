/*
 * Starting 2 s after Start and then every 0.02 s, casts a ray along the main camera's view. It
 * makes the first hit object tagged Props transparent, and restores it through its
 * Reset_Visibility component once the ray hits something else or nothing.
 */
using UnityEngine;

public class Blocking_Detector : MonoBehaviour
{

    Camera_Positions CP;

    public Color Trans_Color;
    public Shader defaultShader;
    public Material transShader;
    public Color defaultColor;

    RaycastHit H;
    Transform Cam_Transform;
    public Renderer Current_Block;

    void Check_Blocking()
    {	
	    if (Physics.Raycast(Cam_Transform.position, Cam_Transform.forward, out H))
	    {	
		    if (H.collider.gameObject.tag == "Props")
		    {
                // Only one object is faded at a time; another Props object hit while one is faded
                // stays opaque until the current one is released.
                if (!Current_Block)
                {
                    Current_Block = H.collider.gameObject.GetComponent<Renderer>();
                    Current_Block.material.shader = transShader.shader;
                    Current_Block.material.color = Trans_Color;
                }
            }
            else
            {
                if (Current_Block)
                {
                    // Every Props object needs a Reset_Visibility component for this call.
                    Current_Block.GetComponent<Reset_Visibility>().Visible_Me();
                    Current_Block = null;
                }
            }
		}
        else
        {
            if (Current_Block)
            {
                Current_Block.GetComponent<Reset_Visibility>().Visible_Me();
                Current_Block = null;
            }
        }

        Invoke("Check_Blocking", 0.02f);
    }

    void Start()
    {
        Invoke("Check_Blocking", 2);
    }
    
    void Awake()
    {
        // Camera.main must exist when this component wakes.
        Cam_Transform = Camera.main.transform;
        CP = Camera.main.GetComponent<Camera_Positions>();
    }
    
}
