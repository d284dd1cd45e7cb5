/*
 * Tallies one person's date results: five counters record how many answers fell in each category,
 * and totalDad and totalDaddy hold signed point sums between the totalMin and totalMax bounds.
 * GetDateTotalPercent places the combined sum within those bounds. Add merges another tally field
 * by field.
 */
using UnityEngine;
using System;


[System.Serializable]
public class DatePoints
{
    public string DadName;

    public int dadPoints;
    public int daddyPoints;
    public int badPoints;
    public int baddyPoints;
    public int nadPoints;

    public int totalDad;
    public int totalDaddy;

    public int totalMin;
    public int totalMax;

    public DatePoints(string name)
    {
        DadName = name;
    }

    public string ToString()
    {
        return DadName + " : " + dadPoints + " : " + daddyPoints + " : " +
            badPoints + " : " + baddyPoints + " : " + totalDad + " : " +
            totalDaddy + " : " + totalMin + " : " + totalMax;
    }

    public void DebugString()
    {
        Debug.Log(DadName + " : " + dadPoints + " : " + daddyPoints + " : " +
            badPoints + " : " + baddyPoints + " : " + totalDad + " : " +
            totalDaddy + " : " + totalMin + " : " + totalMax);
    }
    /// <summary>
    /// Counts answers, not point values, so a "Nad" answer raises this but leaves GetDateTotal
    /// unchanged.
    /// </summary>
    public int GetTotalTally
    {
        get { return dadPoints + daddyPoints + badPoints + baddyPoints + nadPoints; }
    }
    public int GetDateTotal
    {
        get { return totalDad + totalDaddy; }
    }


    /// <summary>
    /// For example, min -4, max 6, totalDad 2 and totalDaddy 1 give (3 + 4) / 10 = 0.7. A
    /// zero-width range returns 1. Totals outside the bounds give values below 0 or above 1.
    /// </summary>
    public float GetDateTotalPercent
    {
        get {

            int difference = totalMax - totalMin;
            if (difference == 0)
            {
                return 1;
            }


            return (totalDad + totalDaddy - totalMin) / (float) difference;
        }
    }

    /// <summary>
    /// Bounds are summed as well, so the merged percentage is measured against the combined range.
    /// </summary>
    public void Add(DatePoints otherPoints)
    {
        Debug.Log("Adding All Points: " + otherPoints.ToString());
        dadPoints += otherPoints.dadPoints;
        daddyPoints += otherPoints.daddyPoints;
        badPoints += otherPoints.badPoints;
        baddyPoints += otherPoints.baddyPoints;
        nadPoints += otherPoints.nadPoints;
        totalDad += otherPoints.totalDad;
        totalDaddy += otherPoints.totalDaddy;
        totalMin += otherPoints.totalMin;
        totalMax += otherPoints.totalMax;
    }
}
