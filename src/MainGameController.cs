/*
 * MainGameController is the singleton that holds the current play-through's GameState and the
 * GlobalSave kept across play-throughs, and writes both with BinaryFormatter under
 * Utils.SAVE_ROOT_PATH. Start methods build a DateInfo, set BlockToLoad and CommandIndexToLoad,
 * and hand the scene to TransitionManager.SwipeIn. LoadIntoScene then restores variables and runs
 * that block on the scene's flowchart. While a date is active, listeners on static Fungus command
 * events copy dialog, stage, camera, music, position and points into currentDadDate. After a date,
 * FinishDate folds its scores into the run totals, and FinishedDateAndScoreScreen updates Steam
 * progress and picks the next scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Cryptography;
using Fungus;
using MoreMountains.InfiniteRunnerEngine;
using System.Runtime.Serialization.Formatters.Binary;
using InControl;
using UnityEngine;
using UnityEngine.Analytics;

public class MainGameController : SingletonDad<MainGameController>
{
	public GameState currentGameState; 
 	/// <summary>
 	/// Prefixed to every file name read or written here, so the global save lives in
 	/// "ver1_global.biz" and saves are named "ver1_….dad".
 	/// </summary>
 	string fileVersion = "ver1_";

	private string globalFilename = "global.biz";
	public GlobalSave _globalSave;
	/// <summary>
	/// The first read loads the global save from disk, or creates and writes a default one; later
	/// reads return the cached object.
	/// </summary>
	public GlobalSave GlobalSave {
		get {
			if (_globalSave == null) {
				_globalSave = CheckForGlobalSave();
			}
			return _globalSave;
		}
	}

	/// <summary>
	/// Creates the save directory if needed. If the global file is missing, a new GlobalSave is
	/// written at once, so the file exists after the first call. Otherwise the file is
	/// deserialized, and an unreadable file or one holding another type throws to the caller.
	/// </summary>
	public GlobalSave CheckForGlobalSave() {
		GlobalSave r;
		string path = Utils.SAVE_ROOT_PATH;

		if (!Directory.Exists(path))
			Directory.CreateDirectory(path); //If no save directory, create it

		string fileName = fileVersion + globalFilename;
		string file = Utils.CombinePath(path, fileName);

		if (!File.Exists(file)) {
			r = new GlobalSave();
			BinaryFormatter binForm = new BinaryFormatter();
			using (FileStream fileCreator = File.Create(file))
				binForm.Serialize(fileCreator, r);
		}
		else {
			BinaryFormatter binForm = new BinaryFormatter();
			// The binder is consulted when the stored type names are mapped back to types while
			// reading.
			binForm.Binder = new Utils.SaveBinder();
			using (FileStream fileReader = File.Open(file, FileMode.Open))
				r = (GlobalSave)binForm.Deserialize(fileReader);
		}
		return r;
	}

	// This saves the global save
	public void SaveGlobalSave() {
		string path = Utils.SAVE_ROOT_PATH;

		if (!Directory.Exists(path))
			Directory.CreateDirectory(path);

		string fileName = fileVersion + globalFilename;
		string file = Utils.CombinePath(path, fileName);

		BinaryFormatter binForm = new BinaryFormatter();
		using (FileStream fileCreator = File.Create(file))
			binForm.Serialize(fileCreator, GlobalSave);
	}

	/// <summary>
	/// Autosaves rotate through seven slots, Auto_Save_0 to Auto_Save_6, overwriting the oldest.
	/// The index is not persisted, so each new controller starts again at slot 0.
	/// </summary>
	private int AutoSaveIndex;
	private const int AutoSaveListMax = 7;
	/// <summary>
	/// Stamps the state with time, autosave flag and thumbnail before choosing a file name, so the
	/// serialized state carries all three. For example, the third autosave of a session writes
	/// "ver1_Auto_Save_2.dad". A manual save is named with a yy-MM-dd-HH-mm-ss timestamp plus the
	/// scrubbed player name, so two manual saves in the same second under the same name share one
	/// file.
	/// </summary>
	public void Save(bool autoSave = false) {
		// The indicator is optional, and DontRequireReceiver keeps SendMessage from logging an
		// error when nothing handles the message.
		var indicator = GameObject.Find("SaveMenu");
		if (indicator != null)
			indicator.SendMessage("ActivateSaveIndicator", SendMessageOptions.DontRequireReceiver);

		string path = Utils.SAVE_ROOT_PATH;

		if (!Directory.Exists(path))
			Directory.CreateDirectory(path);

		currentGameState.lastPlayed = DateTime.Now;
		currentGameState.autoSave = autoSave;
		currentGameState.thumbnailByteArray = TakeThumbnailScreenshot();

		string fileNameForSaveType;
		if (autoSave) {
			fileNameForSaveType = "Auto_Save_" + AutoSaveIndex;
			AutoSaveIndex +=1;
			if (AutoSaveIndex >= AutoSaveListMax)  {
				AutoSaveIndex = 0;
			}
		}
		else {
			fileNameForSaveType = currentGameState.lastPlayed.ToString("yy-MM-dd-HH-mm-ss") + Utils.ScrubStringForFileSystemAndLetters(currentGameState.playerName);
		}

		string fileName = fileVersion + fileNameForSaveType + ".dad";
		// Set before serializing, so the saved state records its own file name.
		currentGameState.lastSaveFileName = fileName;
		string file = Utils.CombinePath(path, fileName);
		Debug.Log("Saved: " + file);

		BinaryFormatter binForm = new BinaryFormatter();
		using (FileStream fileCreator = File.Create(file))
			binForm.Serialize(fileCreator, currentGameState);
	}

	/// <summary>
	/// Renders the main camera once into an offscreen 177x100 texture and reads the pixels back as
	/// PNG bytes. This requires a Camera.main.
	/// </summary>
	public byte[] TakeThumbnailScreenshot() {
		int width = 177;
		int height = 100;
		RenderTexture renderTexture = new RenderTexture(width, height, 24);
		Camera.main.targetTexture = renderTexture;
		Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
		Camera.main.Render();
		RenderTexture.active = renderTexture;
		texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		// Both the camera target and the active render texture are cleared, so the camera draws to
		// the screen again before the temporary textures are destroyed.
		Camera.main.targetTexture = null;
		RenderTexture.active = null;
		UnityEngine.Object.Destroy(renderTexture);
		var data = texture.EncodeToPNG();
		UnityEngine.Object.Destroy(texture);
		return data;
	}

	/// <summary>
	/// Running blocks on the current flowchart are stopped first, so they cannot keep changing
	/// state while it is being replaced.
	/// </summary>
	public void LoadGame(GameState newGameState) {
		if (Flowchart != null && Flowchart.HasExecutingBlocks()) {
			Flowchart.StopAllBlocks();
		}
		currentGameState = newGameState;

		currentGameState.LoadGame();
	}

	private Dictionary<string, Variable> variableMap;
	/// <summary>
	/// A save without a current date has one rebuilt from the scene name: "IntroPart2" gives
	/// DadName "Intro" and date 2, and "JosephDate3" gives "Joseph" and 3. Names with neither
	/// pattern get only sceneName, and int.Parse throws if the text after the marker is not a
	/// number.
	/// </summary>
	public void LoadIntoScene() {
		if (currentGameState.currentDadDate == null) {
			string sceneName = currentGameState.currentScene;
			DateInfo info = new DateInfo();
			if (sceneName.Contains("Intro")) {
				info.DadName = "Intro";
				info.dateNumber = int.Parse(sceneName.Substring(sceneName.IndexOf("Part") + 4));
			}
			else if (sceneName.IndexOf("Date") > 0) {
				info.DadName = sceneName.Substring(0, sceneName.IndexOf("Date"));
				info.dateNumber = int.Parse(sceneName.Substring(sceneName.IndexOf("Date") + 4));
			}
			info.sceneName = currentGameState.currentScene;
			currentGameState.currentDadDate = info;
		}

		// Restores the saved stage, camera and dialog state only when this flag is set; it is off
		// by default.
		if (SetGameStateOnLoad) {
			currentGameState.currentDadDate.fungusState.SetGameState();

		}
		currentGameState.SetVarState();
		var flow = Utils.GetFlowchart();
		// BlockToLoad and CommandIndexToLoad must already hold the target, since the start methods
		// set them before SwipeIn. The flowchart is cached for LoadGame's stop check.
		flow.ExecuteBlock(BlockToLoad, CommandIndexToLoad);
		_flowchart = flow;
	}

	//This is the begining of the game, and subsequent loading scene calls.
	public void StartNewGame() {
		Debug.Log("START NEW GAME");

		string path = Utils.CombinePath("Audio", "SFX", "intro_whoosh_05");
		AudioClip clip =  Resources.Load(path, typeof(AudioClip)) as AudioClip;
		FungusManager.Instance.MusicManager.PlaySound(clip);

		currentGameState = new GameState();

		DateInfo info = new DateInfo();
		info.DadName = "Intro";
		info.dateNumber = 1;
		info.sceneName = "IntroPart1";
		currentGameState.currentDadDate = info;
		BlockToLoad = "START";
		CommandIndexToLoad = 0;
		TransitionManager.Instance.SwipeIn(info.sceneName, true, BlockToLoad, CommandIndexToLoad, true);
	}

	/// <summary>
	/// Records up to two endings, read from the string variables DadEndingKey and AmandaEndingKey,
	/// without duplicating entries. Each call counts one more finish and appends the current
	/// dadsona to HallOfDads, then writes the global save.
	/// </summary>
	public void EndGame() {
		if (currentGameState.stringFungusVars.ContainsKey("DadEndingKey")) {
			string endingName = currentGameState.stringFungusVars["DadEndingKey"];
			if (!GlobalSave.CompletedEndings.Contains(endingName)) {
				GlobalSave.CompletedEndings.Add(endingName);
				Debug.Log("DAD ENDING: " + endingName);
			}
		}

		if (currentGameState.stringFungusVars.ContainsKey("AmandaEndingKey")) {
			string endingName = currentGameState.stringFungusVars["AmandaEndingKey"];
			if (!GlobalSave.CompletedEndings.Contains(endingName)) {
				GlobalSave.CompletedEndings.Add(endingName);
				Debug.Log("AMAND ENDING: " + endingName);
			}
		}
			

		GlobalSave.NewDadPlus = true;
		GlobalSave.TimesFinished +=1;
		// A deserialized GlobalSave may hold no list here, so one is created before appending.
		if (GlobalSave.HallOfDads == null) {
			GlobalSave.HallOfDads = new List<Dadsona>();
		}
		GlobalSave.HallOfDads.Add(currentGameState.dadsona);
		SaveGlobalSave();
	}

	/// <summary>
	/// The date number comes from the run's date history, so a Joseph date numbered 2 loads scene
	/// "JosephDate2", the pattern LoadIntoScene parses back.
	/// </summary>
	public void StartNewDate(string dadName) {
		int dateNumber = currentGameState.dateHistory.CalculateDatesForDad(dadName);
		string levelName = dadName + "Date" + dateNumber;
		var dateInfo = new DateInfo();
		dateInfo.DadName = dadName;
		dateInfo.dateNumber = dateNumber;
		dateInfo.sceneName = levelName;
		currentGameState.currentDadDate = dateInfo;
		dateInfo.AddPoints(dadName, "Nad", 0);

		BlockToLoad = "START";
		CommandIndexToLoad = 0;
		TransitionManager.Instance.SwipeIn(levelName, true, BlockToLoad, CommandIndexToLoad, true);
	}

	public void StartEpilgoue() {
		// Percentages are computed before the Epilogue scene is requested.
		currentGameState.SetPercentagePoints();

		DateInfo info = new DateInfo();
		info.DadName = "Epilogue";
		info.dateNumber = 1;
		info.sceneName = "Epilogue";
		currentGameState.currentDadDate = info;
		BlockToLoad = "START";
		CommandIndexToLoad = 0;
		TransitionManager.Instance.SwipeIn(info.sceneName, true, BlockToLoad, CommandIndexToLoad, true);
	}

	/// <summary>
	/// Adds each entry of this date's scores into the run totals, creating a DatePoints for a dad
	/// seen for the first time. Entries are keyed by the value's DadName, not by the dictionary
	/// key. The date is then stored uniquely in the global history, which is saved, and moved into
	/// the run history. The game-state file is not written here.
	/// </summary>
	public void FinishDate() {
		Debug.Log("FINISHD THE DATE!");
		currentGameState.currentDadDate.DateScores.LogStringToObjDictionary();
		currentGameState.TotalDatePoints.LogStringToObjDictionary();

		foreach (var kv in currentGameState.currentDadDate.DateScores) {
			var dadName = kv.Value.DadName;
			var dpoints = kv.Value;
			Debug.Log(currentGameState.currentDadDate.DateScores.ToString());
			if (currentGameState.TotalDatePoints.ContainsKey(dadName)) {
				currentGameState.TotalDatePoints[dadName].DebugString();
				currentGameState.TotalDatePoints[dadName].Add(kv.Value);
			}
			else {
				currentGameState.TotalDatePoints.Add(dadName, new DatePoints(dadName));
				currentGameState.TotalDatePoints[dadName].Add(kv.Value);
			}
			currentGameState.TotalDatePoints[dadName].DebugString();
		}
		currentGameState.TotalDatePoints.LogStringToObjDictionary();

		GlobalSave.AllDadDateHistory.AddUniqueDate(currentGameState.currentDadDate);
		SaveGlobalSave();

        currentGameState.dateHistory.EndDate(currentGameState.currentDadDate);
		// With no current date, every listener that checks currentDadDate ignores events until the
		// next date starts.
		currentGameState.currentDadDate = null;

		BlockToLoad = "START";
		CommandIndexToLoad = 0;
	}

	/// <summary>
	/// Returns null when no object has that name or it has no Character component.
	/// </summary>
	public Fungus.Character FindCharacterByName(string characterName) {
		var obj = GameObject.Find(characterName);

		if(obj != null) {
			return obj.GetComponent<Fungus.Character>();
		}
		return null;
	}

	public Stage FindStage() {
		return FindObjectOfType<Fungus.Stage>();
	}

	//CHANGE EVENTS FOR STATE

	void SubscribeToEvents() {
		TransitionManager.SceneLoadedEvent += SceneLoaded;
		Portrait.PortraitChangedEvent += PortraitChangedListener;
		ExpressionChange.OnChangedEvent += FacialExpressionChangedListener;
		Command.OnCommandEvent += CommandBlockListener;
		MoveToView.CameraMovedEvent += CameraMovedListener;
		FadeToView.CameraMovedEvent += CameraMovedListener;
		PlayMusic.CueMusicEvent += MusicSetListener;
		StopMusic.CueMusicEvent += MusicSetListener;
		SetVariable.SetVariableEvent += SetVariableListener;
		//DadPoints
		AddDad.DadPointsEvent += DadPointsListener;
		AddDaddy.DadPointsEvent += DadPointsListener;
		AddBad.DadPointsEvent += DadPointsListener;
		AddBaddy.DadPointsEvent += DadPointsListener;
		AddNad.DadPointsEvent += DadPointsListener;
		//Dialog states
		SetSayDialog.SetEvent += SetSayDialogListener;
		SetMenuDialog.SetEvent += SetMenuDialogListener;

		EndGameFlag.EndGameEvent += EndGameFlag_EndGameEvent;
	}

	void UnsubscribeFromEvents() {
		TransitionManager.SceneLoadedEvent -= SceneLoaded;
		Portrait.PortraitChangedEvent -= PortraitChangedListener;
		ExpressionChange.OnChangedEvent -= FacialExpressionChangedListener;
		Command.OnCommandEvent -= CommandBlockListener;
		MoveToView.CameraMovedEvent -= CameraMovedListener;
		FadeToView.CameraMovedEvent -= CameraMovedListener;
		PlayMusic.CueMusicEvent -= MusicSetListener;
		StopMusic.CueMusicEvent -= MusicSetListener;
		SetVariable.SetVariableEvent -= SetVariableListener;
		//DadPointsCheck
		AddDad.DadPointsEvent -= DadPointsListener;
		AddDaddy.DadPointsEvent -= DadPointsListener;
		AddBad.DadPointsEvent -= DadPointsListener;
		AddBaddy.DadPointsEvent -= DadPointsListener;
		AddNad.DadPointsEvent -= DadPointsListener;
		//Dialog states
		SetSayDialog.SetEvent -= SetSayDialogListener;
		SetMenuDialog.SetEvent -= SetMenuDialogListener;

		EndGameFlag.EndGameEvent -= EndGameFlag_EndGameEvent;
	}

	void EndGameFlag_EndGameEvent() {
		EndGame();
	}

	/// <summary>
	/// Dialog choices are recorded only while a date is active, so they are lost between dates.
	/// </summary>
	void SetSayDialogListener(string dialogName) {
		if (currentGameState.currentDadDate != null) {
			currentGameState.currentDadDate.fungusState.currentSayDialogUI = dialogName;
		}
	}

	void SetMenuDialogListener(string dialogName) {
		if (currentGameState.currentDadDate != null) {
			currentGameState.currentDadDate.fungusState.currentMenuDialogUI = dialogName;
		}
	}

	void PortraitChangedListener(PortraitOptions o) {
		if (o != null && currentGameState.currentDadDate != null) {
			currentGameState.currentDadDate.fungusState.SaveStageStatePortrait(o);
		}
	}

	void FacialExpressionChangedListener(string _character , string _expression) {
		if (currentGameState.currentDadDate != null) {
			currentGameState.currentDadDate.fungusState.SaveStageStateFacialExpression(_character, _expression);
		}
	}

	/// <summary>
	/// Menu commands are not recorded as the current position, so a restore resumes at the last
	/// command that was not a Menu.
	/// </summary>
	void CommandBlockListener(string blockName, int commandIndex, Type type) {
		Debug.Log("Current Block: " + blockName + " Command Index:" + commandIndex + " Type :" + type);
		if (currentGameState.currentDadDate != null && type != typeof(Menu)) {
			currentGameState.currentDadDate.fungusState.currentBlockName = blockName;
			currentGameState.currentDadDate.fungusState.currentCommandIndex = commandIndex;
		}
	}
		
	void CameraMovedListener(View targetView) {
		Debug.Log("CameraListener");
		if (currentGameState.currentDadDate != null) {
			Debug.Log("CameraListener SET");
			currentGameState.currentDadDate.fungusState.SaveCameraState(targetView);
		}
	}

	void MusicSetListener(string clipName) {
		if (currentGameState.currentDadDate != null) {
			currentGameState.currentDadDate.fungusState.SaveSong(clipName);
		}
	}

	/// <summary>
	/// Unlike the other listeners, this one records variables even when no date is active.
	/// </summary>
	void SetVariableListener(Variable v) {
		currentGameState.SaveVar(v);
	}

	/// <summary>
	/// Points raised outside a date, or before any state exists, are dropped.
	/// </summary>
	void DadPointsListener(string name, string pointType, int points) {
		if (currentGameState != null && currentGameState.currentDadDate != null) {
			currentGameState.currentDadDate.AddPoints(name, pointType, points);
		}
	}

	/// <summary>
	/// Not subscribed in SubscribeToEvents; callers must invoke it directly.
	/// </summary>
	public void DadPointsMinMaxListener(string name, int min, int max) {
		if (currentGameState != null && currentGameState.currentDadDate != null) {
			currentGameState.currentDadDate.SetMinMaxPoints(name, min, max);
		}
	}


	/// <summary>
	/// Increments the global date stat, then sets per-dad achievement progress from the global
	/// history. Counts are first reset for every name in Utils.DAD_NAMES. The dad just dated is
	/// updated with overwrite false, and all other dads with true. The all-dates target is the
	/// dictionary's entry count times DatesPerDad: with six names and three dates each, the goal is
	/// 18.
	/// </summary>
	public void FinishedDateAndScoreScreen(DateInfo lastDate) {

		SteamManager.IncrementStat("STAT_DATES");

		//Gather Consecutive Location Data
		int allDatesPlayed = 0;
		DateHistory history = GlobalSave.AllDadDateHistory;
		for (int i = 0; i < Utils.DAD_NAMES.Length; i++) {
			_dateCountsInternalAll[Utils.DAD_NAMES[i]] = 0;
		}

		foreach (var kv in history.DadDateMap) {
			var name = kv.Key;
			var datesPlayed = kv.Value.Count;
			_dateCountsInternalAll[kv.Key] = datesPlayed;
			allDatesPlayed += datesPlayed;
			if (datesPlayed > 0) {
				string earned = "ACHIEVEMENT_DATE_" + name.ToUpperInvariant();
				string prog = "STAT_DATES_" + name.ToUpperInvariant() + "_U";
				bool overwrite = lastDate.DadName != name;
				SteamManager.SetAchievementProgress(earned, prog, datesPlayed, Utils.DatesPerDad, overwrite);
			}
		}

		SteamManager.SetAchievementProgress("ACHIEVEMENT_DATE_ALL", "STAT_DATES_U", allDatesPlayed, _dateCountsInternalAll.Count * Utils.DatesPerDad, true);

		//Gather Current Location Data (multiple plays at one location)
		DateHistory current = currentGameState.dateHistory;
		for (int i = 0; i < Utils.DAD_NAMES.Length; i++) {
			_dateCountsInternal[Utils.DAD_NAMES[i]] = 0;
		}

		// Grows the list to DatesPerDad + 1 entries, so a dad's date count, from 0 to DatesPerDad,
		// is a valid index. The list is then zeroed for this run. A dad with more dates than
		// DatesPerDad would index past the end.
		while(_firstSecondThirdDatesCount.Count <= Utils.DatesPerDad) {
			_firstSecondThirdDatesCount.Add(0);
		}
		for (int i = 0; i < _firstSecondThirdDatesCount.Count; i++) {
			_firstSecondThirdDatesCount[i] = 0;
		}

		int allCurrentDates = 0;
		int maxCount = 0;
		int minCount = Utils.DatesPerDad;
		int dadsUsed = 0;

		foreach (var kv in current.DadDateMap) {
			var name = kv.Key;
			var numberOfDates = kv.Value.Count;
			_dateCountsInternal[kv.Key] = numberOfDates;
			_firstSecondThirdDatesCount[numberOfDates] += 1;//Track how many dads at 1st 2nd and 3rd
			allCurrentDates += numberOfDates;

			if (numberOfDates > maxCount) {
				maxCount = numberOfDates;
			}
			if (numberOfDates < minCount) {
				minCount = numberOfDates;
			}

			dadsUsed += 1;
		}

		string amC = "AmandaCrying";
		string amA = "AmandaAccepted";
		string wH = "WalkMaryHome";

		currentGameState.SetPercentagePoints();

			// The first matching branch wins. A third date always leads to the epilogue, and an
			// unvisited AmandaAccepted scene always comes next otherwise. Joseph's second date
			// always goes to WalkMaryHome, taking the salon transition only if AmandaCrying is
			// unvisited.
			if (lastDate.dateNumber == 3) {
				StartEpilgoue();
			}
			else if (currentGameState.GetSceneVisited(amA) == 0) {
				TransitionManager.Instance.SwipeIn(amA, true, "START", 0, true);
			}
			else if (lastDate.dateNumber == 2 && lastDate.DadName == "Joseph") {
				if (currentGameState.GetSceneVisited(amC) == 0) {
					currentGameState.SetFungusVar("AmandaCryingTransition", 2); //Salon transition
				}
				TransitionManager.Instance.SwipeIn(wH, true, "START", 0, true);
			}
			//FORCING TALK SCENES
			else if (lastDate.dateNumber == 2 && currentGameState.GetSceneVisited(amC) == 0) {
				TransitionManager.Instance.SwipeIn(amC, true, "START", 0, true);
			}
			else if (_firstSecondThirdDatesCount[2] + _firstSecondThirdDatesCount[3] >= 2 && currentGameState.GetSceneVisited(wH) == 0) {
				currentGameState.SetFungusVar("AmandaCryingTransition", 0); //directly to mary's
				TransitionManager.Instance.SwipeIn(wH, true, "START", 0, true);
			}
			else {
				// An empty block name is passed, so no START block is requested for level select.
				TransitionManager.Instance.SwipeIn("ShittyLevelSelect", true, String.Empty, 0, true);
			}
	}

	/// <summary>
	/// A blank GameState exists from the start, so listeners and saves have a state before any game
	/// is started or loaded.
	/// </summary>
	void Awake() {
		SubscribeToEvents();
		currentGameState = new GameState();
	}

	void OnDisable() {
		UnsubscribeFromEvents();
	}

	void Update() {
	}

	private Flowchart _flowchart;

	void SceneLoaded() {
		NewSceneEntered();
	}

	public void NewSceneEntered() {
	}

	/// <summary>
	/// Date counts per dad across all play-throughs, rebuilt by FinishedDateAndScoreScreen.
	/// </summary>
	private Dictionary<string, int> _dateCountsInternalAll = new Dictionary<string, int>();
	/// <summary>
	/// Date counts per dad for the current run only.
	/// </summary>
	private Dictionary<string, int> _dateCountsInternal = new Dictionary<string, int>();
	/// <summary>
	/// Maps a date count to how many dads are at it. The constructor argument is only a capacity,
	/// so the list starts empty and is filled on first use.
	/// </summary>
	private List<int> _firstSecondThirdDatesCount = new List<int>(Utils.DatesPerDad);

	/// <summary>
	/// Created on first access and then reused.
	/// </summary>
	public DadVoiceMap VoiceMap {
		get {
			if (_voiceMap == null) {
				_voiceMap = new DadVoiceMap();
			}
			return _voiceMap;
		}
	}

	private DadVoiceMap _voiceMap;

	/// <summary>
	/// Set only by LoadIntoScene, so it is null until a scene has been loaded that way.
	/// </summary>
	public Flowchart Flowchart {
		get {
			return _flowchart;
		}
	}

	private Block currentBlock;
	private string currentBlockName;
	private int currentCommandIndex;

	/// <summary>
	/// Block name and command index that LoadIntoScene runs. The start methods reset them to START
	/// and 0, and FinishDate resets them as well.
	/// </summary>
	public string BlockToLoad;
	public bool SetGameStateOnLoad = false;
	public int CommandIndexToLoad;
}
