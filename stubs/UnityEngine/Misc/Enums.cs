// Stand-in for Unity's HideFlags and Space enums (Unity can't be had here): the values src names, with Unity's numbers.
namespace UnityEngine
{
	[System.Flags]
	public enum HideFlags
	{
		HideAndDontSave = 61
	}

	public enum Space
	{
		Self = 1
	}
}
