using UnityEngine;

public class WinnersCup : Competition
{
    private int _currentRound = 1; // Used to track which round of the cup we're processing.

    /// <summary>
    /// Returns the round the cup is currently on
    /// </summary>
    /// <returns>A number pertaing to the current round</returns>
    public int GetCurrentRound()
    {
        return _currentRound;
    }

    public override void ReportMatchResult(Fixture fixture)
    {
        //We're now on to the next round
        _currentRound = fixture._round;
    }

    public override bool GoToExtraTime(Fixture fixture)
    {
        if(fixture._homeScore == fixture._awayScore)
        {
            //Score is a draw, play extra time
            return true;
        }
        
        return false;
    }
}
