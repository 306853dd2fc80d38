/*
 * On each Space press, logs four messages and loads the Route asset "Routes/testRoute" from
 * Resources into a field.
 */
using UnityEngine;

public class TestLoadReferenceOnSO : MonoBehaviour
{
    private Route prefab;

	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        { 
            Console.LogMessage("balala");
            Console.LogMessage("balala");
            Console.LogMessage("balala");
            Console.LogMessage("balala");
            // Resources.Load gives null when no Route exists at that path.
            prefab = Resources.Load<Route>("Routes/testRoute");
        }	
	}
}
