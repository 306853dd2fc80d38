using UnityEngine;

public class EventManager_GUI : MonoBehaviour
{
    // Use this for initialization
    void Awake ()
    {
        // Removes its whole GameObject on load.
        Destroy(gameObject);
    }
}
