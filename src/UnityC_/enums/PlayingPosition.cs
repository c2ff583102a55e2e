/// <summary>
/// Nine positions, GK 0 to CF 8, then None at 9.
/// </summary>
public enum PlayingPosition
{
    GK = 0, CB, FB, CDM, CM, WM, CAM, WF, CF, None
}
