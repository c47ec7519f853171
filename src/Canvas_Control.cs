/*
 * Hides TargetCanvas whenever this object is enabled.
 */
using UnityEngine;

public class Canvas_Control : MonoBehaviour
{
    public GameObject TargetCanvas;
    void OnEnable() { TargetCanvas.SetActive(false); }
}
