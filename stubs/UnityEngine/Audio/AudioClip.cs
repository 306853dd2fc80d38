// Stand-in for Unity's AudioClip (Unity can't be had here): a named asset with no sound data.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
