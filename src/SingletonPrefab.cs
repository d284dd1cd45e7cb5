using UnityEngine;

/// <summary>
/// Base of managers that come from a prefab: Instance finds the one object of T, or makes it from
/// the prefab of the same name under Resources.
/// </summary>
public class SingletonPrefab<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<T>();
				if (_instance == null) {
					GameObject prefab = Resources.Load<GameObject>(typeof(T).Name);
					_instance = Instantiate(prefab).GetComponent<T>();
				}
			}
			return _instance;
		}
	}
}
