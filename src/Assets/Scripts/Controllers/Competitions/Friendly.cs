using UnityEngine;

public class Friendly : Competition
{
    private int _currentRound;

    public int GetCurrentRound()
    {
        return _currentRound;
    }
    public void Initialise()
    {
        _currentRound = 1;
    }

    public override void ReportMatchResult(Fixture fixture)
    {
        _currentRound = fixture._round;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
