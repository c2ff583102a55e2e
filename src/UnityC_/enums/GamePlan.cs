/// <summary>
/// Five game plans, VeryDefensive 0 to AllOutAttack 4, in order.
/// </summary>
public enum GamePlan
{
    VeryDefensive = 0, Cautious, Normal, Attacking, AllOutAttack
}
