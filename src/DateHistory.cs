/*
 * Keeps each dad's finished dates as a list under his name, seeded with an empty list for every
 * name in Utils.DAD_NAMES. CalculateDatesForDad gives the number of the next date, EndDate appends
 * a finished date, and AddUniqueDate appends only when no stored date has the same scene name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class DateHistory
{
    public Dictionary<string, List<DateInfo>> DadDateMap;

    public DateHistory()
    {
        DadDateMap = new Dictionary<string, List<DateInfo>>();

        foreach(string name in Utils.DAD_NAMES)
        {
            DadDateMap.Add(name, new List<DateInfo>());
        }
    }

    /// <summary>
    /// Returns the past-date count plus one, and 1 for an unknown name; a dad with two stored dates
    /// gets 3.
    /// </summary>
    public int CalculateDatesForDad(string dadName)
    {
        if(!DadDateMap.ContainsKey(dadName))
        {
            return 1;
        }

        List<DateInfo> val = DadDateMap[dadName];

        return val.Count + 1;
    }

    /// <summary>
    /// Indexes the map directly, so a name outside the seeded set throws KeyNotFoundException;
    /// EndDate and AddUniqueDate behave the same way.
    /// </summary>
    public List<DateInfo> DateList(string dadName)
    {
        return DadDateMap[dadName];
    }

    public void EndDate(DateInfo di)
    {
        List<DateInfo> val = DadDateMap[di.DadName];

        val.Add(di);
    }

    public void AddUniqueDate(DateInfo di)
    {
        List<DateInfo> val = DadDateMap[di.DadName];

        bool found = false;
        foreach (DateInfo existing in val)
        {
            if (di.sceneName == existing.sceneName)
            {
                found = true;
            }
        }

        if(!found)
        {
            val.Add(di);
        }

    }

    void Update()
    {
    }
}
