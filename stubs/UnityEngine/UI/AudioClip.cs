// Stand-in for UnityEngine.AudioClip: a sound asset with its length and format. It holds no samples.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		int _samples, _channels = 1, _frequency = 44100;

		public int samples { get { return _samples; } }
		public int channels { get { return _channels; } }
		public int frequency { get { return _frequency; } }
		// Seconds: samples (frames per channel) over frequency.
		public float length { get { return _frequency > 0 ? _samples / (float)_frequency : 0f; } }

		// A silent clip of the given length in sample frames.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, _samples = Mathf.Max(0, lengthSamples), _channels = channels, _frequency = frequency };
		}
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return Create(name, lengthSamples, channels, frequency, false, stream);
		}
	}
}
