/*
 * Holds one save: player identity, dadsona, the date in progress, date history, cumulative points
 * per dad and a snapshot of Fungus flowchart variables. SaveVar and SaveVarState copy integer and
 * string flowchart variables into the two dictionaries. SetVarState and ContinueGame write stored
 * values back into the flowchart. SearchForNewKeys only fills gaps. LoadGame swipes into
 * currentScene and resumes the in-progress date's block when there is one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Fungus;
using UnityEngine.Events;

[System.Serializable]
public class GameState
{
    //Player Data
    public string playerName;
    public string playerLastName;
    public DateTime lastPlayed;
    public Dadsona dadsona;
    
    //The Dads Data
    public bool autoSave;
    public string lastSaveFileName;
    public DateInfo currentDadDate;
    public DateHistory dateHistory;
    public Dictionary<string, DatePoints> TotalDatePoints;
    public string currentScene = string.Empty;
    [HideInInspector]
    public byte[] thumbnailByteArray;
    
    /// <summary>
    /// The string and integer dictionaries are keyed by Fungus variable key. intFungusVars is
    /// private and is reached only through the methods below.
    /// </summary>
    public Dictionary<string, string> stringFungusVars;
    private Dictionary<string, int> intFungusVars;
    /// <summary>
    /// Collects each key the first time SaveVar or SaveVarState inserts it, across both
    /// dictionaries.
    /// </summary>
    public List<string> VarKeyList;

    
    /// <summary>
    /// Leaves currentDadDate null and currentScene empty, so LoadGame takes the plain SwipeIn path.
    /// </summary>
    public GameState()
    {
        playerName = "Homer";

        dadsona = new Dadsona();
        dadsona.DefaultDad();

        stringFungusVars = new Dictionary<string, string>();
        intFungusVars = new Dictionary<string, int>();

        dateHistory = new DateHistory();

        TotalDatePoints = new Dictionary<string, DatePoints>();

        VarKeyList = new List<string>();
    }

    /// <summary>
    /// Starts a new game in "NewHouse", with the current date named "Intro" at scene "IntroPart2".
    /// It seeds four name variables; "Ann" and "Lee" give PlayerName "Ann Lee" and
    /// PlayerFirstNameCaps "ANN".
    /// </summary>
    public GameState(string _playerName, string _playerLastName, Dadsona _dadsona, byte[] _thumbnailByteArray)
    {
        // PlayerName
        playerName = _playerName;

        lastPlayed = DateTime.Now;

        currentScene = "NewHouse";

        // Damien
        currentDadDate = new DateInfo("Intro", "IntroPart2");

        VarKeyList = new List<string>();


        dadsona = _dadsona;

        thumbnailByteArray = _thumbnailByteArray;

        stringFungusVars = new Dictionary<string, string>();
        intFungusVars = new Dictionary<string, int>();

        dateHistory = new DateHistory();

        TotalDatePoints = new Dictionary<string, DatePoints>();

        stringFungusVars.Add("PlayerName", _playerName + " " + _playerLastName);
        stringFungusVars.Add("PlayerFirstName", _playerName);
        stringFungusVars.Add("PlayerLastName", _playerLastName);
        stringFungusVars.Add("PlayerFirstNameCaps", _playerName.ToUpper());
    }


    /// <summary>
    /// When a date is in progress, passes its stored block name and command index so the scene
    /// resumes at that command.
    /// </summary>
    public void LoadGame()
    {
        if (currentDadDate != null)
        {
            TransitionManager.Instance.SwipeIn(currentScene, true, currentDadDate.fungusState.currentBlockName, currentDadDate.fungusState.currentCommandIndex);

        }
        else
        {
            TransitionManager.Instance.SwipeIn (currentScene, true);
        }
    }

    /// <summary>
    /// Rounds the 0–1 ratio to a whole percent: 0.7 becomes 70 and an unknown name gives 0. Totals
    /// outside the bounds can give values below 0 or above 100.
    /// </summary>
    public int GetPercentagePoints(string name)
    {
        int percent = 0;
        if (TotalDatePoints.ContainsKey(name))
        {
            DatePoints dp = TotalDatePoints[name];
            percent = Mathf.RoundToInt(dp.GetDateTotalPercent * 100);
        }

        Debug.Log("Get Perentage Points: " + name + " percent: " + percent);

        return percent;
    }


    public void SetFungusVar(string str, int i)
    {
        intFungusVars[str] = i;
    }

    /// <summary>
    /// Reading a missing key stores 0 under it as a side effect.
    /// </summary>
    public int GetFungusIntVar(string str)
    {
        if (!intFungusVars.ContainsKey(str))
        {
            intFungusVars[str] = 0;
        }

        return intFungusVars[str];
    }

    /// <summary>
    /// Visit counts are stored offset by one. SetSceneVisited("Park", 2) stores Scene_Park = 3, and
    /// this returns 3 - 1 = 2. A missing key is seeded with 1, so it reads as 0.
    /// </summary>
    public int GetSceneVisited(string scene)
    {
        string key = "Scene_" + scene;

        if (!intFungusVars.ContainsKey(key))
        {
            intFungusVars[key] = 1;
        }

        return GetFungusIntVar(key) - 1;
    }

    public void SetSceneVisited(string scene, int i)
    {
        SetFungusVar("Scene_" + scene, i+1);
    }

    /// <summary>
    /// Writes eight fixed per-dad keys into intFungusVars so the next push to the flowchart fills
    /// any integer variables with those names.
    /// </summary>
    public void SetPercentagePoints()
    {
        intFungusVars["AmandaTotalPoints"] = GetPercentagePoints("Amanda");
        intFungusVars["BrianTotalPoints"] = GetPercentagePoints("Brian");
        intFungusVars["CraigTotalPoints"] = GetPercentagePoints("Craig");
        intFungusVars["DamienTotalPoints"] = GetPercentagePoints("Damien");
        intFungusVars["HugoTotalPoints"] = GetPercentagePoints("Hugo");
        intFungusVars["JosephTotalPoints"] = GetPercentagePoints("Joseph");
        intFungusVars["MatTotalPoints"] = GetPercentagePoints("Mat");
        intFungusVars["RobertTotalPoints"] = GetPercentagePoints("Robert");


    }

    /// <summary>
    /// Compares exact types, so subclasses and other variable kinds are skipped. A key joins
    /// VarKeyList only on its first insertion.
    /// </summary>
    public void SaveVar(Variable v)
    {
        if(v.GetType() == typeof(IntegerVariable))
        {
            IntegerVariable val = v as IntegerVariable;

            if(intFungusVars.ContainsKey(v.Key))
            {
                intFungusVars[v.Key] = val.Value;
            }
            else
            {
                intFungusVars.Add(v.Key, val.Value);
                VarKeyList.Add(v.Key);
            }
        }

        if(v.GetType() == typeof(StringVariable))
        {
            StringVariable val = v as StringVariable;

            if (stringFungusVars.ContainsKey(v.Key))
            {
                stringFungusVars[v.Key] = val.Value;
            }
            else
            {
                stringFungusVars.Add(v.Key, val.Value);
                VarKeyList.Add(v.Key);
            }

        }
    }

    /// <summary>
    /// Applies the SaveVar logic to every variable on the flowchart returned by Utils.GetFlowchart.
    /// </summary>
    public void SaveVarState()
    {
        Flowchart f = Utils.GetFlowchart();

        foreach (Variable v in f.Variables)
        {
            if (v.GetType() == typeof(IntegerVariable))
            {
                IntegerVariable val = v as IntegerVariable;

                if (intFungusVars.ContainsKey(v.Key))
                {

                    intFungusVars[v.Key] = val.Value;
                }
                else
                {
                    intFungusVars.Add(v.Key, val.Value);
                    VarKeyList.Add(v.Key);
                }
            }

            if (v.GetType() == typeof(StringVariable))
            {
                StringVariable val = v as StringVariable;

                if (stringFungusVars.ContainsKey(v.Key))
                {

                    stringFungusVars[v.Key] = val.Value;
                }
                else
                {
                    stringFungusVars.Add(v.Key, val.Value);
                    VarKeyList.Add(v.Key);
                }

            }

        }
    }

    /// <summary>
    /// Recomputes the percentages first so they are part of the push. Only keys already stored
    /// overwrite flowchart values; variables with no stored value keep their current value.
    /// </summary>
    public void SetVarState()
    {
        SetPercentagePoints();
        
        Flowchart f = Utils.GetFlowchart();

        foreach (Variable v in f.Variables)
        {
            if (v.GetType() == typeof(IntegerVariable))
            {
                IntegerVariable val = v as IntegerVariable;

                if (intFungusVars.ContainsKey(v.Key))
                {
                    val.Value = intFungusVars[v.Key];

                }
            }

            if (v.GetType() == typeof(StringVariable))
            {
                StringVariable val = v as StringVariable;

                if (stringFungusVars.ContainsKey(v.Key))
                {
                    val.Value = stringFungusVars[v.Key];
                }

            }
        }
    }

    /// <summary>
    /// Performs the same write-back as SetVarState but does not recompute the per-dad percentages
    /// first.
    /// </summary>
    public void ContinueGame()
    {

        Debug.Log("Continue the game");

        Flowchart f = Utils.GetFlowchart();
        foreach (Variable v in f.Variables)
        {
            if (v.GetType() == typeof(IntegerVariable))
            {
                IntegerVariable val = v as IntegerVariable;
                Debug.Log("The float is: " + v.Key + " " + val.Value);
                if (intFungusVars.ContainsKey(v.Key))
                {
                    val.Value = intFungusVars[v.Key];
                }
            }

            if (v.GetType() == typeof(StringVariable))
            {
                StringVariable val = v as StringVariable;
                Debug.Log("The float is: " + v.Key + " " + val.Value);

                if (stringFungusVars.ContainsKey(v.Key))
                {
                    val.Value = stringFungusVars[v.Key];
                }
            }
        }
    }

    /// <summary>
    /// Adds flowchart values only for missing keys and never overwrites stored ones. Unlike
    /// SaveVarState, it does not add keys to VarKeyList.
    /// </summary>
    public void SearchForNewKeys()
    {
        Flowchart f = Utils.GetFlowchart();
        foreach (Variable v in f.Variables)
        {
            if (v.GetType() == typeof(IntegerVariable))
            {
                IntegerVariable val = v as IntegerVariable;
                Debug.Log("The float is: " + v.Key + " " + val.Value);
                if (!intFungusVars.ContainsKey(v.Key))
                {
                    intFungusVars.Add(v.Key, val.Value);
                }
            }

            if (v.GetType() == typeof(StringVariable))
            {
                StringVariable val = v as StringVariable;
                Debug.Log("The float is: " + v.Key + " " + val.Value);

                if (!stringFungusVars.ContainsKey(v.Key))
                {
                    stringFungusVars.Add(v.Key, val.Value);
                }
            }
        }
    }
}
