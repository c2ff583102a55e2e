/// <summary>
/// A sprite's pixel corners on its page, its UV bounds and name hash.
/// </summary>
public class SpritePageElement
{
	public short iTLX, iTLY, iBRX, iBRY;
	public float fU0, fU1, fV0, fV1;
	public uint uNameHash;
}
