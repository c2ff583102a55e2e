/*
 * Accumulates team statistics for a match and reports derived rates. Clear starts a new match by
 * counting it in _matchesPlayed and zeroing every other field, so only _matchesPlayed carries
 * across matches. GetSpreadsheetOutput builds one comma-separated row from the current counts and
 * that match total.
 */
using UnityEngine;

public class MatchStats
{
    //Make sure to update the Clear function when you add a new variable.
    public int _goals = 0;
    public int _shotsOnTarget = 0;
    public int _shotsOffTarget = 0;
    public int _successfulPasses = 0;
    public int _failedPasses = 0;
    public int _foulsMade = 0;
    public int _yellowCards = 0;
    public int _redCards = 0;
    public int _corners = 0;
    public int _attemptedChallenges = 0;
    public int _successfulChallenges = 0;
    public float _possession = 0;
    public float _conceeded = 0;
    public int _subsMade = 0;
    public int _matchesPlayed = 0;

    public void Clear()
    {
        _matchesPlayed++;
        _conceeded = 0;
        _goals = 0;
        _shotsOnTarget = 0;
        _shotsOffTarget = 0;
        _successfulPasses = 0;
        _failedPasses = 0;
        _foulsMade = 0;
        _yellowCards = 0;
        _redCards = 0;
        _corners = 0;
        _attemptedChallenges = 0;
        _successfulChallenges = 0;
        _subsMade = 0;
        _possession = 0;
    }

    public string GetSpreadsheetOutput()
    {
        // Ten columns: with 3 shots on target, 1 off and _matchesPlayed of 2, the shot columns
        // read 4, 3 and 1, then 2 shots per match, 1.5 on target per match and a 0.75 on-target
        // ratio.
        return _matchesPlayed + "," +
            _goals + "," +
            _conceeded + "," +
            (_shotsOnTarget + _shotsOffTarget) + "," +
            _shotsOnTarget + "," +
            _shotsOffTarget + "," +
            GetPassAccuracy() + "," +
            ((float)(_shotsOnTarget + _shotsOffTarget) / _matchesPlayed) + "," +
            ((float)_shotsOnTarget / _matchesPlayed) + "," +
            ((float)_shotsOnTarget / (_shotsOnTarget + _shotsOffTarget));
    }

    public float GetShotAccuracy()
    {
        return (float)_shotsOnTarget / (float)(_shotsOnTarget + _shotsOffTarget);
    }

    public float GetPassAccuracy()
    {
        // A whole-number percentage rounded down, so 7 successful and 3 failed passes give 70.
        return Mathf.Floor((float)_successfulPasses / (float)(_successfulPasses + _failedPasses) * 100);
    }
}
