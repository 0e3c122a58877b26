// Stand-in for the engine's audio: sources record what they are asked to play and count as playing for the clip's length; no sound is made.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		private float until = -1f, left;
		private bool paused;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public readonly List<AudioClip> played = new List<AudioClip>();

		public bool isPlaying { get { return !paused && Time.time < until; } }

		public void PlayOneShot(AudioClip shot, float volumeScale)
		{
			played.Add(shot);
			if (shot != null) until = Math.Max(until, Time.time + shot.length);
		}

		public void Pause()
		{
			if (!isPlaying) return;
			paused = true;
			left = until - Time.time;
		}

		public void UnPause()
		{
			if (!paused) return;
			paused = false;
			until = Time.time + left;
		}
	}
}
