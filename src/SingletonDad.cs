using UnityEngine;

/// <summary>
/// Base of the game's managers: Instance finds the one object of T, or makes it, and keeps it
/// across scene loads.
/// </summary>
public class SingletonDad<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<T>();
				if (_instance == null) {
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
}
