// Stand-in for Rewired's RewiredStandaloneInputModule (the Rewired plug-in can't be had here): keeps its repeat delay; the stand-in EventSystem delivers UI events.
using UnityEngine;

namespace Rewired.Integration.UnityUI
{
	public class RewiredStandaloneInputModule : MonoBehaviour
	{
		public float repeatDelay { get; set; }
	}
}
