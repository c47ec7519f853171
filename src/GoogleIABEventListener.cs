/*
 * An empty MonoBehaviour that declares only a parameterless constructor and has no behavior.
 */
using UnityEngine;

public class GoogleIABEventListener : MonoBehaviour {

    public GoogleIABEventListener()
    {
    }
}
