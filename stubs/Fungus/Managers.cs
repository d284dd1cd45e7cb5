// Replacement for the Fungus narrative library: FungusManager with its music, camera and save managers
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fungus
{
	// Made on first use on a GameObject "FungusManager" that is kept across scene loads.
	public class FungusManager : MonoBehaviour
	{
		static FungusManager instance;

		public MusicManager MusicManager { get; private set; }
		public CameraManager CameraManager { get; private set; }
		public SaveManager SaveManager { get; private set; }

		public static FungusManager Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject("FungusManager");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<FungusManager>();
					instance.MusicManager = go.AddComponent<MusicManager>();
					instance.CameraManager = go.AddComponent<CameraManager>();
					instance.SaveManager = go.AddComponent<SaveManager>();
				}
				return instance;
			}
		}

		internal static T FindOrMake<T>(T current, string objectName) where T : MonoBehaviour
		{
			if (current == null) current = FindObjectOfType<T>();
			if (current == null) current = new GameObject(objectName).AddComponent<T>();
			return current;
		}
	}

	public class MusicManager : MonoBehaviour
	{
		AudioSource source;

		void Awake()
		{
			source = GetComponent<AudioSource>();
			if (source == null) source = gameObject.AddComponent<AudioSource>();
		}

		// The same clip already playing is left alone; fadeDuration and atTime are not used.
		public void PlayMusic(AudioClip musicClip, bool loop, float fadeDuration, float atTime)
		{
			if (source.clip == musicClip && source.isPlaying) return;
			source.clip = musicClip;
			source.loop = loop;
			source.Play();
		}

		public void StopMusic()
		{
			source.Stop();
			source.clip = null;
		}

		public void PlaySound(AudioClip soundClip, float volume = 1f)
		{
			source.PlayOneShot(soundClip, volume);
		}

		public void SetAudioVolume(float volume, float duration, Action onComplete)
		{
			StopAllCoroutines();
			StartCoroutine(Fade(volume, duration, onComplete));
		}

		IEnumerator Fade(float to, float duration, Action onComplete)
		{
			float from = source.volume;
			for (float t = 0f; t < duration; t += Time.deltaTime)
			{
				source.volume = Mathf.Lerp(from, to, t / duration);
				yield return null;
			}
			source.volume = to;
			if (onComplete != null) onComplete();
		}

		public void ResetMusic()
		{
			StopAllCoroutines();
			StopMusic();
			source.volume = 1f;
		}
	}

	public class CameraManager : MonoBehaviour
	{
		public void PanToPosition(Camera camera, Vector3 position, Quaternion rotation, float size, float duration, Action arriveAction)
		{
			StopAllCoroutines();
			StartCoroutine(Pan(camera, position, rotation, size, duration, arriveAction));
		}

		public void PanToView(Camera camera, View view, float duration, Action arriveAction)
		{
			Transform t = view.transform;
			PanToPosition(camera != null ? camera : Camera.main, t.position, t.rotation, view.ViewSize, duration, arriveAction);
		}

		IEnumerator Pan(Camera camera, Vector3 position, Quaternion rotation, float size, float duration, Action arriveAction)
		{
			Transform t = camera.transform;
			Vector3 p0 = t.position;
			Quaternion r0 = t.rotation;
			float s0 = camera.orthographicSize;
			for (float e = 0f; e < duration; e += Time.deltaTime)
			{
				float k = e / duration;
				t.position = Vector3.Lerp(p0, position, k);
				t.rotation = Quaternion.Lerp(r0, rotation, k);
				camera.orthographicSize = Mathf.Lerp(s0, size, k);
				yield return null;
			}
			t.position = position;
			t.rotation = rotation;
			camera.orthographicSize = size;
			if (arriveAction != null) arriveAction();
		}
	}

	// Nothing in the game records Fungus save points, so the history is only counted.
	public class SaveManager : MonoBehaviour
	{
		public string StartScene;
		public int NumSavePoints;
		public int NumRewoundSavePoints;

		void Awake()
		{
			StartScene = SceneManager.GetActiveScene().name;
		}

		/// <summary>
		/// Rewind and FastForward only shift the two counters, with no check that a save point is
		/// left, whereas Fungus's SaveManager loads the save point it moves to.
		/// </summary>
		public void Rewind()
		{
			NumSavePoints--;
			NumRewoundSavePoints++;
		}

		public void FastForward()
		{
			NumRewoundSavePoints--;
			NumSavePoints++;
		}

		public void ClearHistory()
		{
			NumSavePoints = 0;
			NumRewoundSavePoints = 0;
		}

		public string GetDebugInfo()
		{
			return "Save points: " + NumSavePoints + ", rewound: " + NumRewoundSavePoints;
		}
	}
}
