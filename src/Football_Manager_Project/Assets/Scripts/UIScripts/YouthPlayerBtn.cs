/// <summary>
/// Has no members of its own; it inherits the name, position and press handling.
/// </summary>
public class YouthPlayerBtn : InjuredPlayerBtn
{
}
