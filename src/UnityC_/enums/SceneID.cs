/// <summary>
/// Nine scene ids, Startup 0 to PostLogin 8, in order.
/// </summary>
public enum SceneID
{
    Startup = 0, UserCreation, Loading, Hub, MatchDay, Stadium, Unemployment, PostMatch, PostLogin
}
