/*
 * Spawns the Rewired input manager prefab from Resources, then each frame draws player 0's two
 * turn axes as a debug line from the origin.
 */
using UnityEngine;
using Rewired; 

public class RewireTest01 : MonoBehaviour
{
	private Rewired.Player m_player;

	void Start ()
	{
		LoadRewiredInputManager(); 

		// Player 0 is fetched only after the manager prefab is instantiated.
		m_player = ReInput.players.GetPlayer(0);

		// Switches this player's enabled maps from those selected by 0 to those selected by 2.
		m_player.controllers.maps.SetMapsEnabled(false, 0);
		m_player.controllers.maps.SetMapsEnabled(true, 2);
    }

	private void LoadRewiredInputManager()
	{
        GameObject resource = Resources.Load<GameObject>(ResourceCollection.Input.RewiredInputManager);
		Instantiate (resource);
	}

	void Update ()
	{
		float steer = m_player.GetAxis("TurnHorizontal");
        float direction = m_player.GetAxis("TurnVertical");

		Debug.DrawLine (Vector3.zero, new Vector3(steer, 0f, direction));
	}
}
