// Stand-in for the Unity engine: audio (AudioClip, AudioSource) that plays nothing but keeps playback state and timing.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class AudioClip : Object
	{
		/// <summary>Seconds; a stand-in clip lasts 1 s unless told otherwise.</summary>
		public float length = 1f;
	}

	/// <summary>Playback runs on unscaled time: isPlaying stays true until the clip's length (over the pitch) has
	/// passed, or for ever when looping. PlayOneShot records each clip in oneShots.</summary>
	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		bool playing, paused;
		float startedAt, pausedPos;

		static float Now { get { return Time.unscaledTime; } }
		float Length { get { return clip == null ? 0f : clip.length; } }
		float Elapsed { get { return paused ? pausedPos : (Now - startedAt) * Mathf.Abs(pitch); } }

		public bool isPlaying { get { return playing && !paused && clip != null && (loop || Elapsed < Length); } }

		void OnEnable() { if (playOnAwake && clip != null) Play(); }
		void OnDisable() { Stop(); }

		public void Play() { if (clip == null) return; playing = true; paused = false; startedAt = Now; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) oneShots.Add(clip); }
		public void Stop() { playing = paused = false; }
		public void Pause() { if (!isPlaying) return; pausedPos = Elapsed; paused = true; }
	}
}
