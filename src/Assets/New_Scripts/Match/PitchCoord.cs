public struct PitchCoord
{
	public int x;
	public int y;

	public PitchCoord(int x, int y)
	{
		this.x = x;
		this.y = y;
	}
}
