/*
 * Holds progress kept across all play sessions: finished dates and endings, unlocked portraits and
 * mini games, date history, a finish count and the hall of dads. The constructor creates every
 * list empty, so a new save has no null lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System;

[Serializable]
public class GlobalSave
{
    public List<string> CompletedDadDates;
    public List<string> CompletedEndings;
    public List<string> PortraitsUnlocked;
    public List<string> MiniGamesUnlocked;
    public DateHistory AllDadDateHistory;
    public bool NewDadPlus;
    public int TimesFinished;
    public List<Dadsona> HallOfDads;

    public GlobalSave()
    {
        CompletedDadDates = new List<string>();
        CompletedEndings = new List<string>();
        PortraitsUnlocked = new List<string>();
        MiniGamesUnlocked = new List<string>();
        AllDadDateHistory = new DateHistory();
        HallOfDads = new List<Dadsona>();
    }

    /// <summary>
    /// A scene name that is already listed is not added again, so the list never holds duplicates.
    /// </summary>
    public void AddDadDate(string DadDateScene)
    {
        if (!CompletedDadDates.Contains(DadDateScene))
        {
            CompletedDadDates.Add(DadDateScene);
        }
    }
}
