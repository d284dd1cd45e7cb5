using UnityEngine;
using System;
using System.Collections.Generic;
using Fungus;


/// <summary>
/// Class designed to save and restore the state of a Fungus game as it was played
/// when a player saved their game session
/// </summary>
[Serializable]
public class FungusGameState
{
    //FUNGUS GAME STATE

    //A mapping of character names to their current state, to stage in our scene
    public Dictionary<string, ActorState> StageMap;
    //A list of all attributes that changed, in order of how they changed
    public List<ActorState> ActorList;

    //Attribute to store the last actor card to be moved or changed, whose state was saved last during the game
    public ActorState currentActor;
    //Attribute to store the last facial expression a character has undergone, whose state was saved last during the game
    public ActorState currentExpression;

    /*
     * We will need to save the game everytime a say/menu command has been executed or
     * a player chose an option from a menu, so keep track of the following.  Also,
     * keep track of what current dialog block and what command index we were last on.
     */

    //Fungus variables that are used to keep track of game logic, player choice, etc
    public Dictionary<string, string> stringFungusVars;
    /// <summary>
    /// Holds Fungus float variables by name, kept apart from the string ones so each can be
    /// serialized as a plain dictionary.
    /// </summary>
    public Dictionary<string, float> floatFungusVars;

    //As well as the camera position, rotation, viewport size, and which stage it was on
    public string targetViewName;
    /// <summary>
    /// Stored as serializable wrappers because Unity's Vector3 and Quaternion are not marked
    /// serializable for the save format.
    /// </summary>
    public SerializableVector3 targetViewPosition;
    public SerializableQuaternion targetViewRotation;
    public float targetViewSize;

    //Which Block was running when we saved the game
    public string currentBlockName;

    //Which command index in that block we string our game's state
    public int currentCommandIndex;

    //Which music track was currently playing
    public string currentMusicPlaying;

    //Whichever dialog boxes was active at the time
    public string currentSayDialogUI;
    public string currentMenuDialogUI;

    /// <summary>
    /// Constructor
    /// </summary>
    public FungusGameState()
    {
        // All collections start empty rather than null, so the Save methods can add to them
        // without a null check.
        StageMap = new Dictionary<string, ActorState>();
        stringFungusVars = new Dictionary<string, string>();
        floatFungusVars = new Dictionary<string, float>();
        ActorList = new List<ActorState>();
        // A fresh state points at the "START" block, command 0, so loading an unsaved game begins
        // at the top.
        currentBlockName = "START";
        currentCommandIndex = 0;
    }

    /// <summary>
    /// Set the game state based on this saved state
    /// </summary>
    public void SetGameState()
    {
        //Restore the game to the proper place
        SetCameraState();
        // The camera is placed before portraits are shown, and the dialogs are chosen before
        // music, so the scene is ready before anything is heard.
        SetStageState();
        SetSayDialog();
        SetMenuDialog();

        //Check if we need to change the music
        SetSong();
    }

    /// <summary>
    /// Clear all characters from facial and stage states
    /// </summary>
    public void ClearStage()
    {
        // Clearing the map alone would leave ActorList still holding the removed actors, so both
        // are cleared together.
        StageMap.Clear();

        //Clear all actors/change list
        ActorList.Clear();
        Utils.LogStringToObjDictionary(StageMap);
    }

    /// <summary>
    /// Save the current camera view/position
    /// </summary>
    public void SaveCameraState(View targetView)
    {
        // Only the view's name is kept for logging; restoring uses the stored position, rotation
        // and size, not a lookup by name.
        this.targetViewName = targetView.name;
        this.targetViewPosition = targetView.transform.position;
        this.targetViewRotation = targetView.transform.rotation;
        this.targetViewSize = targetView.ViewSize;
    }

    /// <summary>
    /// Set the camera state based on the saved stats
    /// </summary>
    void SetCameraState()
    {
        Camera mainCamera = Camera.main;
        if (mainCamera == null)
        {
            // Falls back to any camera when none is tagged as main; if there is none at all, the
            // next line throws.
            mainCamera = UnityEngine.Object.FindObjectOfType<UnityEngine.Camera>();
        }

        //If the camera is the game camera, don't even bother
        if(mainCamera.name.Equals("gamecamera", StringComparison.InvariantCultureIgnoreCase))
        {
            // A camera named "gamecamera" (any case) is left where it is and no pan is done.
            return;
        }

        // A zero duration makes the pan snap into place instead of animating.
        float lerpToPositionDuration = 0f;

        //Rectify Position
        Debug.Log("Target View Name: " + this.targetViewName);

        FungusManager.Instance.CameraManager.PanToPosition(mainCamera,
            this.targetViewPosition, this.targetViewRotation,
            this.targetViewSize, lerpToPositionDuration,
            FinishedCameraCommand);
    }

    /// <summary>
    /// Method to callback when the camera is done
    /// </summary>
    void FinishedCameraCommand()
    {
    }

    /// <summary>
    /// Save the game's dialog box state
    /// </summary>
    /// <param name="sayDialog">The name of the SayDialog box</param>
    public void SaveSayDialog(string sayDialog)
    {
        currentSayDialogUI = sayDialog;
    }

    /// <summary>
    /// Save the game's dialog box state
    /// </summary>
    /// <param name="menuDialog">The name of the MenuDialog box</param>
    public void SaveMenuDialog(string menuDialog)
    {
        currentMenuDialogUI = menuDialog;
    }

    /// <summary>
    /// Set the active say dialog
    /// </summary>
    public void SetSayDialog()
    {
        // The stored value is a GameObject name; if no object with that name exists, the active
        // say dialog is left unchanged.
        GameObject sayDBox = GameObject.Find(currentSayDialogUI);

        SayDialog currentSayDialog = null;
        if (sayDBox != null)
        {
            currentSayDialog = sayDBox.GetComponent<SayDialog>();
        }

        if (currentSayDialog != null)
        {
            SayDialog.ActiveSayDialog = currentSayDialog;
        }
    }

    /// <summary>
    /// Set the active menu dialog
    /// </summary>
    public void SetMenuDialog()
    {
        // Same rule as SetSayDialog: an unknown or missing name leaves the current menu dialog
        // active.
        GameObject menuDBox = GameObject.Find(currentMenuDialogUI);

        MenuDialog currentMenuDialog = null;
        if (menuDBox != null)
        {
            currentMenuDialog = menuDBox.GetComponent<MenuDialog>();
        }

        if (currentMenuDialog != null)
        {
            MenuDialog.ActiveMenuDialog = currentMenuDialog;
        }
    }

    /// <summary>
    /// Save the stage state
    /// </summary>
    /// <param name="o">Portrait options for monitoring character, pose, facing, position</param>
    public void SaveStageStatePortrait(PortraitOptions o)
    {
        //Make sure all bases are covered, shouldn't happen, but in case
        if (o.character != null && o.portrait != null)
        {
            // Each character keeps one ActorState in StageMap; the same object is updated in place
            // and appended again to ActorList, so ActorList can hold one instance many times.
            ActorState actorHolder;

            //Grab in existing instance of this character if we have one
            if (StageMap.ContainsKey(o.character.name))
            {
                actorHolder = StageMap[o.character.name];
            }
            else
            {
                actorHolder = new ActorState();
                StageMap.Add(o.character.name, actorHolder);
            }

            //Now update it if we need to
            actorHolder.CharacterName = o.character.name;
            // Only the portrait's name is saved; SetStageState looks it up again with GetPortrait.
            actorHolder.Pose = o.portrait.name;

            MainGameController mainGameController = SingletonDad<MainGameController>.Instance;

            Stage stageContainingActor = 
                mainGameController.FindStage();

            actorHolder.StageLocation = 
                stageContainingActor.GetPositionName(o.toPosition);

            // Stored as the enum's name so SetStageState can read it back with Enum.Parse;
            // renaming an enum member breaks older saves.
            actorHolder.Facing = o.facing.ToString();

            //Add this change to the list
            this.ActorList.Add(actorHolder);

            this.currentActor = actorHolder;
        }
    }

    /// <summary>
    /// Save the stage state
    /// </summary>
    /// <param name="character">The CHaracter name for teh character whose portrait changed</param>
    /// <param name="expression">The FacialExpression name</param>
    public void SaveStageStateFacialExpression(string character, string expression)
    {
        ActorState actorHolder;

        //Grab in existing instance of this character if we have one
        if (StageMap.ContainsKey(character))
        {
            // A facial change updates the same ActorState that SaveStageStatePortrait uses, so
            // pose, position and expression stay together per character.
            actorHolder = StageMap[character];
        }
        else
        {
            actorHolder = new ActorState();
            StageMap.Add(character, actorHolder);
        }

        //Now update it if we need to
        actorHolder.CharacterName = character;
        actorHolder.FacialExpression = expression;

        //Add this change to the list
        this.ActorList.Add(actorHolder);

        this.currentExpression = actorHolder;
    }

    /// <summary>
    /// Set the portraits on the stage
    /// </summary>
    void SetStageState()
    {
        MainGameController mainGameController = SingletonDad<MainGameController>.Instance;

        Stage stage = mainGameController.FindStage();

        // Every saved character is put back at once, each from its last saved pose, position and
        // facing.
        foreach (KeyValuePair<string, ActorState> entry in StageMap)
        {
            //Grab the actual character and portrait
            Character character =
                mainGameController.FindCharacterByName(entry.Key);

            //If we don't have this character, that's OK.  Maybe in the
            //next scene.  We moved ahead in order to have them saved as
            //the last actor modified.  An actor saved only through
            //SaveStageStateFacialExpression has no pose, position or
            //facing to put back, so it is left as the scene has it.
            if(character == null || entry.Value.Facing == null)
            {
                continue;
            }

            PortraitOptions options = new PortraitOptions(true);
            options.character = character;
            options.replacedCharacter = null;
            options.portrait = character.GetPortrait(entry.Value.Pose);
            options.display = DisplayType.Show;
            // Position is kept by name and resolved against the current stage, so the saved name
            // must exist on this stage.
            options.toPosition = stage.GetPosition(entry.Value.StageLocation);
            
            options.facing = (FacingDirection)System.Enum.Parse(
                typeof(FacingDirection), entry.Value.Facing);

            // All durations are zero and moving is off, so portraits show up in place at once
            // rather than animating in.
            options.fadeDuration = 0f;
            options.moveDuration = 0f;
            options.move = false;
            options.shiftIntoPlace = false;
            options.waitUntilFinished = false;

            //Run the stage command to toggle the facing and the facial
            //expression
            stage.RunPortraitCommand(options, FinishedPortraitCommand);
        }
    }

    /// <summary>
    /// Method to callback when this stage command is done
    /// </summary>
    void FinishedPortraitCommand()
    {
    }

    /// <summary>
    /// Save the song
    /// </summary>
    /// <param name="clipName">Name of the clip that's playing</param>
    public void SaveSong(string clipName)
    {
        currentMusicPlaying = clipName;
    }

    /// <summary>
    /// Set a song, if one is playing
    /// </summary>
    public void SetSong()
    {
        //Bail if nothing is meant to be playing
        if (this.currentMusicPlaying == null || this.currentMusicPlaying == "STOP")
        {
            // "STOP" is the value meaning the music was stopped, so nothing is loaded.
            return;
        }

        MusicManager musicManager = FungusManager.Instance.MusicManager;
        // The clip has to be under Resources/Audio/Music with exactly the saved name; if it is not
        // found, the music is left unchanged.
        string path = Utils.CombinePath("Audio", "Music", this.currentMusicPlaying);

        AudioClip clip = Resources.Load<AudioClip>(path);

        if (clip != null)
        {
            // Stopping first makes the restored track start from the beginning, even if the same
            // clip is already playing.
            musicManager.StopMusic();
            musicManager.PlayMusic(clip, true, 1f, 0f);
        }
    }
}
