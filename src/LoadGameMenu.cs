/*
 * Builds the list of saved games. It reads every .dad file in the save folder, sorts the saves
 * newest first by lastPlayed, and replaces the children of contentLocation with one SavedGameUI
 * row per save. SaveMenuController calls RefreshList after a save. Outside a parent named
 * "SaveMenu", the list also builds itself on Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class LoadGameMenu : MonoBehaviour {

	public Transform contentLocation;
	public GameObject menuItem;
	public List<GameState> saveFilesList;

	void Start(){
		// Under the save menu, SaveMenuController.LoadMenu fills the list on first open.
		if (transform.parent.name!="SaveMenu")
			RefreshList ();
	}

	void Update () {

	}

	public List<GameState> FindAllSaves(){
		string save_location = Utils.SAVE_ROOT_PATH;
        string[] files = System.IO.Directory.GetFiles (save_location, "*.dad");
        List<GameState> list = new List<GameState> ();
		foreach (string file in files){
			// Utils.Load throws when a file names a type its binder refuses, and that exception
			// ends the whole scan.
			GameState savedItem = Utils.Load(file);
			list.Add (savedItem);
		}
		list.Sort (delegate(GameState x, GameState y){
			// Comparing y against x gives descending order, so the most recently played save comes
			// first.
			return y.lastPlayed.CompareTo(x.lastPlayed);
		});
		return list;
	}

	public void RefreshList(){
		Debug.Log ("refreshing saves list");
		saveFilesList = FindAllSaves ();
		// Children are gathered into a list first and destroyed afterwards. Destroy takes effect
		// at the end of the frame, so old rows vanish on the next frame.
		List<GameObject> children_to_destroy = new List<GameObject> ();
		foreach (Transform child in contentLocation){
			children_to_destroy.Add(child.gameObject);
		}
		children_to_destroy.ForEach(child => Destroy(child));

		foreach (GameState save in saveFilesList){
			GameObject saveMenuItem = Instantiate (menuItem);
			SavedGameUI saveMenuItemScript=saveMenuItem.GetComponent<SavedGameUI> ();
			saveMenuItemScript.LoadStub (save);
			// Setting transform.parent keeps the world transform, so the scale is reset to one
			// afterwards to undo any scaling from the parent.
			saveMenuItemScript.gameObject.transform.parent = contentLocation;
			saveMenuItemScript.gameObject.transform.localScale = Vector3.one;
		}
	}

}
