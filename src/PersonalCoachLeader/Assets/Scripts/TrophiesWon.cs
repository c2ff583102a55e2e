/*
 * Serializable record of a competition ID and the year it was won.
 */
using UnityEngine;

[System.Serializable]
public class TrophiesWon
{
	public TrophiesWon() 
	{
	}

    public TrophiesWon(string compID, int yearWon)
    {
        competitionID = compID;
        year = yearWon;
    }

	public string competitionID;
	public int year;
}
