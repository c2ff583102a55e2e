using I2.Loc;

/// <summary>
/// The injury table. An injured player starts back at 10 fitness and returns at 60, gaining the heal rate
/// (times his club's healing modifier) each day. Indices 1 and 3 are the career-threatening injuries.
/// </summary>
public static class InjuryData
{
	// Fitness regained per day
	private static readonly float[] _healRates = { 1.8f, 0.25f, 10f, 0.3f, 1.2f, 0.9f, 2.4f, 7f, 3.5f, 12f, 5f };

	// How often each injury happens in training and in matches
	private static readonly int[] _trainingWeights = { 8, 1, 10, 1, 2, 4, 8, 2, 14, 4, 10 };
	private static readonly int[] _matchWeights = { 6, 3, 14, 2, 6, 2, 10, 8, 10, 10, 6 };

	public static sbyte GetRandomInjury(bool inTraining)
	{
		int[] weights = inTraining ? _trainingWeights : _matchWeights;
		int total = 0;
		for (int i = 0; i < weights.Length; i++)
		{
			total += weights[i];
		}

		int roll = UnityEngine.Random.Range(0, total);
		sbyte injury = 0;
		while (roll >= weights[injury])
		{
			roll -= weights[injury];
			injury++;
		}
		return injury;
	}

	public static string GetInjuryName(sbyte injuryIndex)
	{
		switch (injuryIndex)
		{
			case 0: return ScriptLocalization.AchillesTendonitis;
			case 1: return ScriptLocalization.AnteriorCruciateLigamentTear;
			case 2: return ScriptLocalization.DeadLeg;
			case 3: return ScriptLocalization.DislocatedAnkle;
			case 4: return ScriptLocalization.DislocatedShoulder;
			case 5: return ScriptLocalization.Hernia;
			case 6: return ScriptLocalization.MedicalLigamentStrain;
			case 7: return ScriptLocalization.MildConcussion;
			case 8: return ScriptLocalization.MinorGroinTear;
			case 9: return ScriptLocalization.MinorHeadInjury;
			case 10: return ScriptLocalization.NeckStrain;
			default: return string.Empty;
		}
	}

	public static float GetInjuryHealRate(sbyte injuryIndex)
	{
		return _healRates[injuryIndex];
	}
}
