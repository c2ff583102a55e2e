/// <summary>
/// The formations on the match engine's pitch grid: x runs 0-20 across the pitch (10 is the centre, below 4 and
/// above 16 the wide channels), y from the team's own goal line (0, the goalkeeper) towards the opposition.
/// Slot 0 is the goalkeeper, then the defenders, midfielders and forwards, each line from left to right.
/// </summary>
public static class FormationManager
{
	// Outfield slots 1 to 10 of each FormationID, as x,y pairs
	private static readonly int[][] _origins = new int[][]
	{
		new int[] { 6,6, 10,6, 14,6, 3,15, 7,14, 10,12, 13,14, 17,15, 8,21, 12,21 },	// 3-5-2
		new int[] { 6,6, 10,6, 14,6, 3,15, 8,14, 12,14, 17,15, 3,19, 10,21, 17,19 },	// 3-4-3
		new int[] { 6,6, 10,6, 14,6, 6,14, 10,12, 14,14, 3,19, 8,21, 12,21, 17,19 },	// 3-3-4
		new int[] { 6,6, 10,6, 14,6, 3,15, 8,14, 12,14, 17,15, 10,17, 8,21, 12,21 },	// 3-4-1-2
		new int[] { 6,6, 10,6, 14,6, 3,15, 8,14, 12,14, 17,15, 7,17, 13,17, 10,21 },	// 3-4-2-1
		new int[] { 3,8, 8,6, 12,6, 17,8, 3,15, 6,14, 10,12, 14,14, 17,15, 10,21 },	// 4-5-1
		new int[] { 3,8, 8,6, 12,6, 17,8, 3,15, 8,14, 12,14, 17,15, 8,21, 12,21 },	// 4-4-2
		new int[] { 3,8, 8,6, 12,6, 17,8, 10,12, 6,14, 14,14, 10,17, 8,21, 12,21 },	// 4-4-2 diamond
		new int[] { 3,8, 8,6, 12,6, 17,8, 8,14, 12,14, 3,19, 8,21, 12,21, 17,19 },	// 4-2-4
		new int[] { 3,8, 8,6, 12,6, 17,8, 6,14, 10,12, 14,14, 3,19, 10,21, 17,19 },	// 4-3-3
		new int[] { 3,8, 8,6, 12,6, 17,8, 8,12, 12,12, 3,17, 10,17, 17,17, 10,21 },	// 4-2-3-1
		new int[] { 3,8, 8,6, 12,6, 17,8, 6,14, 10,12, 14,14, 7,17, 13,17, 10,21 },	// 4-3-2-1
		new int[] { 3,8, 8,6, 12,6, 17,8, 3,15, 8,14, 12,14, 17,15, 10,17, 10,21 },	// 4-4-1-1
		new int[] { 3,8, 8,6, 12,6, 17,8, 10,11, 3,15, 7,14, 13,14, 17,15, 10,21 },	// 4-1-4-1
		new int[] { 3,9, 6,6, 10,6, 14,6, 17,9, 6,14, 10,12, 14,14, 8,21, 12,21 },	// 5-3-2
		new int[] { 3,9, 6,6, 10,6, 14,6, 17,9, 3,15, 8,14, 12,14, 17,15, 10,21 },	// 5-4-1
	};

	public static PitchCoord GetPositionOrigin(FormationID formation, int index = 0)
	{
		if (index == 0)
		{
			return new PitchCoord(10, 0);
		}
		int[] slots = _origins[(int)formation];
		return new PitchCoord(slots[index * 2 - 2], slots[index * 2 - 1]);
	}

	// In possession an attacking mentality pushes the outfield two rows forward, a cautious one holds it two back
	public static PitchCoord GetPositionOrigin(FormationID formation, int index, Mentality mentality)
	{
		return MoveUpPitch(GetPositionOrigin(formation, index), index, ((int)mentality - 1) * 2);
	}

	// Out of possession a high press meets the opposition two rows further up, dropping off sits two deeper
	public static PitchCoord GetPositionOrigin(FormationID formation, int index, DefensiveTactic tactic)
	{
		return MoveUpPitch(GetPositionOrigin(formation, index), index, ((int)tactic - 1) * 2);
	}

	private static PitchCoord MoveUpPitch(PitchCoord origin, int index, int rows)
	{
		if (index > 0)
		{
			origin.y += rows;
		}
		return origin;
	}

	public static PlayingPosition GetRoleForPos(FormationID formation, int index)
	{
		return GetPosForPitchCoord(GetPositionOrigin(formation, index));
	}

	public static PlayerRole GetRoleForPitchCoord(PitchCoord pos)
	{
		return Player.GetRole(GetPosForPitchCoord(pos));
	}

	// The nearest of the reference spots Player.GetRatingForPosition rates each position at
	public static PlayingPosition GetPosForPitchCoord(PitchCoord pos)
	{
		if (pos.y == 0)
		{
			return PlayingPosition.GK;
		}
		if (pos.x < 4 || pos.x > 16)
		{
			if (pos.y <= 11)
			{
				return PlayingPosition.FB;
			}
			return pos.y <= 17 ? PlayingPosition.WM : PlayingPosition.WF;
		}
		if (pos.y <= 9)
		{
			return PlayingPosition.CB;
		}
		if (pos.y <= 12)
		{
			return PlayingPosition.CDM;
		}
		if (pos.y <= 14)
		{
			return PlayingPosition.CM;
		}
		return pos.y <= 18 ? PlayingPosition.CAM : PlayingPosition.CF;
	}
}
