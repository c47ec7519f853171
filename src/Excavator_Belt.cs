/*
 * Scrolls the belt texture vertically in proportion to Excavator_Movement's Speed while that
 * component is enabled.
 */
using UnityEngine;

public class Excavator_Belt : MonoBehaviour
{

    Excavator_Movement EM;
    public Renderer Belts;

    void Awake()
    {
        EM = GetComponent<Excavator_Movement>();
    }

    void Update()
    {
        if (EM.enabled)
        {
            // The offset drops by Speed times 0.08 per second; for example, a Speed of 10 scrolls
            // 0.8 texture units a second.
            Belts.material.mainTextureOffset = new Vector2(0, Belts.material.mainTextureOffset.y - (EM.Speed * 0.08f * Time.deltaTime));
        }
    }

}
