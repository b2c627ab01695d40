// Stand-in for UnityEngine.AudioListener: the ears of the scene, with the global volume and pause, stored.
namespace UnityEngine
{
	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
