/*
 * Records one date: the dad's name, the scene, a Fungus resume state, answer counters and a
 * DatePoints tally per name. SetMinMaxPoints and AddPoints both create the DatePoints entry for a
 * name when it is missing, so either can be called first. MinPoints and MaxPoints sum the bounds
 * of every entry.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

[System.Serializable]
public class DateInfo
{
    public string DadName;

    public string rank;
    public float finalScore;
    public int dateNumber;
    public Dictionary<string, DatePoints> DateScores;
    public FungusGameState fungusState;
    public string sceneName;
    public int supportAnswers;
    public int thirstyAnswers;
    public int coolAnswers;
    public int sarcasmAnswers;
    public int wisdomAnswers;
    public int dadJokeAnswers;
    public int numberOfQuestions;

	public DateInfo()
	{
        DadName = string.Empty;
        rank = string.Empty;
        finalScore = 0.0f;
        dateNumber = 1;
        sceneName = string.Empty;
        fungusState = new FungusGameState();
        DateScores = new Dictionary<string, DatePoints>();
    }

    /// <summary>
    /// Unlike the parameterless constructor, this one leaves rank null, finalScore 0 and dateNumber
    /// 0.
    /// </summary>
    public DateInfo(string dadName, string sn)
    {
        DadName = dadName;
        sceneName = sn;
        fungusState = new FungusGameState();
        DateScores = new Dictionary<string, DatePoints>();
    }

    /// <summary>
    /// Sums totalMin over all entries and gives 0 when DateScores is empty; MaxPoints does the same
    /// with totalMax.
    /// </summary>
    public int MinPoints
    {
        get
        {
            int minPoints = 0;
            foreach (KeyValuePair<string, DatePoints> kvp in DateScores)
            {
                DatePoints dp = kvp.Value;
                minPoints += dp.totalMin;
            }

            return minPoints;
        }
    }

    public int MaxPoints
    {
        get
        {
            int maxPoints = 0;
            foreach (KeyValuePair<string, DatePoints> kvp in DateScores)
            {
                DatePoints dp = kvp.Value;
                maxPoints += dp.totalMax;
            }

            return maxPoints;
        }
    }

    /// <summary>
    /// Overwrites the bounds rather than adding to them, so calling it twice for one name keeps
    /// only the second pair.
    /// </summary>
    public void SetMinMaxPoints(string name, int min, int max)
    {

        DatePoints dp;
        if(DateScores.ContainsKey(name))
        {
            dp = DateScores[name];
        }
        else
        {
            dp = new DatePoints(name);
            DateScores.Add(name, dp);
        }

        dp.totalMin = min;
        dp.totalMax = max;
    }

    /// <summary>
    /// "Dad" and "Daddy" count the answer and add the points to their totals. "Bad" and "Baddy"
    /// count it and subtract from totalDad and totalDaddy. "Nad" only counts. For example,
    /// ("X","Dad",3) then ("X","Bad",1) leaves dadPoints 1, badPoints 1 and totalDad 2. A null or
    /// unmatched type still creates the entry but changes nothing.
    /// </summary>
    public void AddPoints(string name, string pointType, int points)
    {

        DatePoints dp;
        if (DateScores.ContainsKey(name))
        {
            dp = DateScores[name];
        }
        else
        {
            dp = new DatePoints(name);
            DateScores.Add(name, dp);
        }

        if(pointType != null)
        {
            switch (pointType)
            {
                case "Dad":
                    {
                        dp.dadPoints += 1;
                        dp.totalDad += points;
                        break;
                    }

                case "Daddy":
                    {
                        dp.daddyPoints += 1;
                        dp.totalDaddy += points;
                        break;
                    }

                case "Bad":
                    {
                        dp.badPoints += 1;
                        dp.totalDad -= points;
                        break;
                    }

                case "Baddy":
                    {
                        dp.baddyPoints += 1;
                        dp.totalDaddy -= points;
                        break;
                    }

                case "Nad":
                    {
                        dp.nadPoints += 1;
                        break;
                    }

            }

        }
    }

}
