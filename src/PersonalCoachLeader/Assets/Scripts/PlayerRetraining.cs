/*
 * Plain data holder for a player id, a countdown and a target position.
 */
using UnityEngine;

public class PlayerRetrainingTimer
{
    public short pID;
    public short countdown;
    public PlayingPosition newPos;
}
