using UnityEngine;

public struct PitchCoord
{
	public int x;
	public int y;

	public PitchCoord(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	// Cells apart along the grid (at most 20 + 28 on the 21 x 29 pitch)
	public int Distance(PitchCoord other)
	{
		return Mathf.Abs(x - other.x) + Mathf.Abs(y - other.y);
	}
}
