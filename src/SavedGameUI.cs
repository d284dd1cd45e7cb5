/*
 * One row in the load list. LoadStub fills the labels and a thumbnail sprite from a GameState,
 * ContinueGame passes that state to MainGameController, and DeleteSelf removes the save file and
 * the row. PromptDelete and TriggerDelete only drive the animator. TriggerDelete also rebuilds the
 * layout on every frame from then on, so the list reflows while the row animates.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System.IO;

public class SavedGameUI : MonoBehaviour {

	public Text playerName;
	public Text lastLocation;
	public Text lastPlayed;
	public Image playerAvatar;
	public RectTransform AutoSaveTag;
	public GameState gameState;
	public Animator anim;
	DateTime lastPlayedTimestamp;
	bool forceRelayout = false;
	RectTransform rect;
	Texture2D tex;
	Sprite sprit;

	void Start(){
	}

	void Awake(){
		rect=GetComponent<RectTransform> ();
	}

	void Update(){
		if (forceRelayout) {
			LayoutRebuilder.MarkLayoutForRebuild (rect);
		}
	}

	/// <summary>
	/// The texture and sprite made in LoadStub belong to this row and are freed with it.
	/// </summary>
	void OnDestroy(){
		Destroy (sprit);
		Destroy (tex);
	}

	public void LoadStub(GameState dto){
		gameState = dto;
		playerName.text = dto.playerName;
		if (dto.currentScene == "ShittyLevelSelect") {
			lastLocation.text = "Dadbook";
		} else {
			// For example, "Level2Park" becomes "Level2 Park" after SplitCamelCase and then "Level
			// 2 Park" after SplitNumbers.
			lastLocation.text = SplitNumbers (SplitCamelCase (dto.currentScene));
		}
		lastPlayed.text = dto.lastPlayed.ToString ();
        // This is a 1x1 texture. LoadImage replaces its size and pixels with the decoded
        // thumbnail, so the sprite rect reads tex.width and tex.height afterwards.
        tex = new Texture2D(1, 1, TextureFormat.RGB24, false);
        tex.LoadImage(dto.thumbnailByteArray);
        sprit = Sprite.Create (tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		playerAvatar.sprite = sprit;

		// The tag is only ever switched on here, because each refresh builds new rows.
		if (dto.autoSave) {
			AutoSaveTag.gameObject.SetActive (true);
		}
	}

	public void ContinueGame(){
		MainGameController main = SingletonDad<MainGameController>.Instance;
		main.LoadGame(gameState);
	}

	public void DeleteSelf(){
		// The file path is rebuilt from the save root and the file name stored in the state.
		string pathToDelete = Utils.CombinePath (new string[] { Utils.SAVE_ROOT_PATH , gameState.lastSaveFileName});
		File.Delete (pathToDelete);
		Destroy (this.gameObject);
	}

	public static string SplitCamelCase(string input) {
		// Puts a space before every capital letter and trims the leading one, so "ParkBench"
		// becomes "Park Bench".
		return Regex.Replace(input, "([A-Z])", " $1").Trim();
	}

	public static string SplitNumbers(string input) {
		return Regex.Replace(input, "([0-9])", " $1").Trim();
	}

	public void PromptDelete(bool flag)
	{
		anim.SetBool("PromptDelete", flag);
	}

	public void TriggerDelete()
	{
		anim.SetTrigger ("Delete");
		forceRelayout = true;
	}
}
