// Stand-in for UnityEngine audio: AudioSource, AudioClip, AudioListener and UnityEngine.Audio mixers; all plain (engine not available here).
using System;

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }

	public class AudioMixer : Object
	{
		/// One group named like the asked path.
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			AudioMixerGroup group = new AudioMixerGroup();
			group.name = subPath;
			return new AudioMixerGroup[] { group };
		}
	}
}

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object
	{
		public float length = 1f;
		public bool UnloadAudioData() { return true; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying;
		public float spatialBlend;
		public bool spatialize;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode;
		public Audio.AudioMixerGroup outputAudioMixerGroup;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
