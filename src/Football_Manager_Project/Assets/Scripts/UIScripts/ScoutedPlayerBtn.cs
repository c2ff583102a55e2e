/// <summary>
/// Adds nothing of its own; pressing it still opens the physio popup for the player.
/// </summary>
public class ScoutedPlayerBtn : InjuredPlayerBtn
{
}
