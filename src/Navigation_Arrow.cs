using UnityEngine;

/// <summary>
/// Holds the transform the player is driving; the vehicles set it when they take control and the
/// minimap camera follows it.
/// </summary>
public class Navigation_Arrow : MonoBehaviour
{
    public Transform Destination_Target;
}
