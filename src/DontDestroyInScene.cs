using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps this object alive across scene loads only while the active scene is one of the names in
/// sceneNames. In any other scene it destroys itself.
/// </summary>
public class DontDestroyInScene : MonoBehaviour
{
	public string[] sceneNames;
	
	// Use this for initialization
	void Awake ()
	{
		// The check runs at creation and again after each scene load, so the object is removed
		// when a scene not in the list becomes active.
		Check();
	}

	void OnLevelWasLoaded ()
	{
		Check();
	}

	void Check ()
	{
		// if the current scene is among the names we've gathered, don't destroy this object
		if (sceneNames.Contains(SceneManager.GetActiveScene().name))
		{
			// DontDestroyOnLoad applies only to root objects, so this object needs to sit at the
			// root of the hierarchy.
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
