// Stand-in for the engine's legacy Animation component: it keeps its clips and plays nothing; a clip counts as playing for its length.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		private float until = -1f;

		public bool isPlaying { get { return Time.time < until; } }
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

		public bool Play(string animation)
		{
			if (!clips.TryGetValue(animation, out AnimationClip clip) || clip == null) return false;
			until = Time.time + clip.length;
			return true;
		}
	}
}
