/*
 * Holds one footballer's saved state (identity, contract, transfer state, skills, fitness, morale,
 * injury, suspension, match ratings and season stats) and the rules that change it. The state is
 * saved two ways: opt-in JSON over the members marked JsonProperty, and a hand-written binary
 * layout in Serialize and Deserialize, which must stay in step with each other. In a match,
 * SetActivePosition fixes the slot, role and active rating, and UpdateMatchModifiers refreshes
 * _statModifier from morale and condition. That modifier scales the withMods stat getters and the
 * selection ratings, and AdjustMatchRating edits _matchRating[0] after NewMatchRating has shifted
 * the history. Wage, fee and growth methods derive their results from Overall, Potential, age,
 * club rating and the club's average wage. _currentClub and the parsed dates are not saved, so
 * SetClub, InitialiseContract and GetAge rebuild them after loading.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using I2.Loc;

/// <summary>
/// OptIn means only members carrying JsonProperty reach JSON; _lastMatchStats, _activeRating,
/// _statModifier, _fitnessDecrement, _currentClub, the contract DateTimes and the cached birth date
/// exist only at runtime.
/// </summary>
[Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
public class Player : IListData {
	[Newtonsoft.Json.JsonProperty]
	public short _pID { get; set; } //Reason this is camelcase is because of JSON deserialisation
	[Newtonsoft.Json.JsonProperty]
	public string PlayerName { get; set; }
	[Newtonsoft.Json.JsonProperty]
	public string DateOfBirth { get; set; }
	[Newtonsoft.Json.JsonProperty]
	public string Nationality { get; set; }
	/// <summary>
	/// Besides real club IDs this holds values the code treats specially: 159 is written when the
	/// player has no club (SetClub with null, GenerateAsNewPlayer), -10 marks a user youth
	/// (SetAsUserYouth), and -4 is set by Retire, from which IncrementClubID counts up toward 0.
	/// </summary>
	[Newtonsoft.Json.JsonProperty]
	public int ClubID { get; private set; }
	int wage;
	/// <summary>
	/// Every assignment, including the one in Deserialize, passes through
	/// Utils.RoundToSignificantFigure, so the stored wage can differ from the value assigned.
	/// </summary>
	[Newtonsoft.Json.JsonProperty]
	public int Wage { get{return wage;} set {wage = (int)Utils.RoundToSignificantFigure(value);} }
	[Newtonsoft.Json.JsonProperty]
	public string ContractStart { get; set; }
	[Newtonsoft.Json.JsonProperty]
	public string ContractEnd { get; set; }
	/// <summary>
	/// Set only by PotentialScouted and read by CanSeePotential.
	/// </summary>
	[Newtonsoft.Json.JsonProperty]
	private bool _potentialScouted;
	/// <summary>
	/// Asking price while listed; otherwise UpdateValue refreshes it from GetMinTransferFee, and
	/// LoanOut overwrites it with the wage.
	/// </summary>
	[Newtonsoft.Json.JsonProperty]
	public int ListedValue;
	/// <summary>
	/// Codes as the predicates read them: 0 free to move (IsPoachable), 1 listed, 2 blocked, 3 on
	/// loan, 4 on loan and blocked. IsTransferLocked covers 2 and 4, and IsOnLoan covers 3 and 4.
	/// </summary>
	[Newtonsoft.Json.JsonProperty]
	private sbyte TransferState;
	[Newtonsoft.Json.JsonProperty]
	public PlayingPosition Position { get; set; }
	[Newtonsoft.Json.JsonProperty]
	public sbyte PreferredPlaystyle { get; set; }
	/// <summary>
	/// Kept within 0..100 by AdjustMatchSharpness; Condition gives it a quarter of its weight.
	/// </summary>
	[Newtonsoft.Json.JsonProperty]
	private sbyte matchSharpness = 85;
	float morale;
	/// <summary>
	/// The property setter stores the value unclamped; AdjustMorale and ApplyMoraleChange clamp it
	/// to 0..100.
	/// </summary>
	[Newtonsoft.Json.JsonProperty]
	public float Morale{get{return morale;} set{morale = value;}}
	[Newtonsoft.Json.JsonProperty]
	public float MoraleChange { get; set; }
	[Newtonsoft.Json.JsonProperty]
	public float Aggression { get; set; }
	[Newtonsoft.Json.JsonProperty]
	public float Potential { get; set; }
	[Newtonsoft.Json.JsonProperty]
	public float Fitness { get; set; }
	/// <summary>
	/// Matches still to sit out. SuspendPlayer adds to it, and DecrementSuspension removes one per
	/// fixture with a floor of 0.
	/// </summary>
	[Newtonsoft.Json.JsonProperty]
	private sbyte _banDuration;
	[Newtonsoft.Json.JsonProperty]
	private bool _retiring;
	[Newtonsoft.Json.JsonProperty]
	private bool _wontRenew;
	/// <summary>
	/// Day index, from DateManager.GetDayIndex, of the last fitness top-up; UpdateFitnessLevel
	/// credits the days elapsed since then.
	/// </summary>
	[Newtonsoft.Json.JsonProperty]
	private int _lastFitnessUpdate;
	/// <summary>
	/// -1 means not injured. Any value of 0 or more is an injury index for
	/// InjuryData.GetInjuryHealRate, and UpdateRecovery sets it back to -1 once Fitness reaches 60.
	/// </summary>
	[Newtonsoft.Json.JsonProperty]
	public sbyte _injuryIndex = -1;
	[Newtonsoft.Json.JsonProperty]
	public float Goalkeeping { get; set; } //Skills for goalkeepers
	[Newtonsoft.Json.JsonProperty]
	public float Defending { get; set; } //Skills for near back line
	[Newtonsoft.Json.JsonProperty]
	public float Midfielding { get; set; } //Skills for near center mid
	[Newtonsoft.Json.JsonProperty]
	public float Attacking { get; set; } //Attacking skills near front line
	[Newtonsoft.Json.JsonProperty]
	public float Finishing { get; set; } //Skills for near opposition goal
	/// <summary>
	/// Progress from 0 to 1 between a starting level and Potential; at 1, ApplyGrowth stops raising
	/// Overall.
	/// </summary>
	[Newtonsoft.Json.JsonProperty]
	public float _cumulativeGrowth { get; private set; }
	[Newtonsoft.Json.JsonProperty]
	public int _avatarID { get; set; }
	/// <summary>
	/// Last three match ratings, newest first, stored ×100 so 650 reads as 6.5. NewMatchRating
	/// shifts them and AdjustMatchRating edits index 0 within 300..950.
	/// </summary>
	[Newtonsoft.Json.JsonProperty]
	public short[] _matchRating = new short[3] {650, 650, 650};

	[Newtonsoft.Json.JsonProperty]
	private PlayerSeasonStats _seasonStats = new PlayerSeasonStats();
	/// <summary>
	/// Counters for the current match. ClearLastMatchStats resets them and UpdateSeasonStats adds
	/// them into _seasonStats; they are not serialized.
	/// </summary>
	public PlayerMatchStats _lastMatchStats = new PlayerMatchStats();
	/// <summary>
	/// Rating for the current pitch slot, from UpdateActiveRating. 0 means unset, and
	/// GetActiveRating then falls back to Overall.
	/// </summary>
	public float _activeRating = 0;
	private sbyte _lastActiveIndex = -1;
	private PitchCoord _lastActivePos;
	/// <summary>
	/// Derived from the pitch coordinate in SetActivePosition; AdjustMatchRating picks its point
	/// table by this role, not by Position.
	/// </summary>
	private PlayerRole _lastActiveRole;
	public MatchSquad _squadRef = null;

	const int minPlayerWage = 150;

	/// <summary>
	/// Multiplier from morale and condition, ranging from 0.9025 when both are 0 to 1.0 when both
	/// are 100. UpdateMatchModifiers, ApplyMoraleChange and ApplyFitnessChange recompute it, and it
	/// scales every withMods stat and the selection rating.
	/// </summary>
	float _statModifier = 1f;
	/// <summary>
	/// Negative fitness cost per event, -age/100, set by UpdateMatchModifiers; it stays 0 until
	/// then, so the decrement methods change nothing before that call.
	/// </summary>
	float _fitnessDecrement = 0;
	DateTime _dob;
	/// <summary>
	/// Guards the _dob cache; GenerateAsNewPlayer clears it after rewriting DateOfBirth so that the
	/// new value gets parsed.
	/// </summary>
	bool _dobInitialised = false;

	[Newtonsoft.Json.JsonProperty]
	public float Overall { get; private set; }
	[Newtonsoft.Json.JsonProperty]
	public int LastClubID { get; private set; }

	Club _currentClub;
	/// <summary>
	/// Filled by InitialiseContract from the ContractStart/ContractEnd strings or by
	/// SetContract/ExtendContract; each holds default(DateTime) until one of these runs.
	/// </summary>
	DateTime _contractStartDate;
	DateTime _contractEndDate;
	
	/// <summary>
	/// Shared between calls of GetNewMinimumAndAgentDemands: its first two branches overwrite it,
	/// and the free-agent branch uses whatever value is left, which is 1.3 on a new instance.
	/// </summary>
	float baseRatingModifier = 1.3f;

	public Color notInterested = new Color(25f/255f, 7f/255f, 144f/255f);
	public Color veryInterested = new Color(21f/255f, 144f/255f, 7f/255f);
	/// <summary>
	/// Width of the rating band over which GetAttractedColour blends from veryInterested to
	/// notInterested.
	/// </summary>
	public int intesrestedRange = 2;

	[Newtonsoft.Json.JsonProperty]
	public SquadStatus _squadStatus{ get; private set; }

	/// <summary>
	/// Writes the binary save record. Each string is a short UTF-8 byte count followed by its
	/// bytes, with a count of 0 for null or empty. Numbers go through BitConverter in the machine's
	/// byte order, and enums and sbytes take one byte each. Deserialize reads the same fields in
	/// the same order, so any change here needs the matching change there.
	/// </summary>
	public byte[] Serialize () {
		List<byte> data = new List<byte>();

		//Basic data
		byte[] temp = BitConverter.GetBytes(_pID);
		data.AddRange(temp);	//_pID

		if(string.IsNullOrEmpty(PlayerName)) {
			data.AddRange(BitConverter.GetBytes((short)0));
		} else {
			// The prefix counts UTF-8 bytes, not characters, which is the length Deserialize
			// passes to GetString.
			data.AddRange(BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(PlayerName)));
			temp = System.Text.Encoding.UTF8.GetBytes(PlayerName);
			data.AddRange(temp);	//PlayerName
		}
		
		if(string.IsNullOrEmpty(DateOfBirth)) {
			data.AddRange(BitConverter.GetBytes((short)0));
		} else {
			data.AddRange(BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(DateOfBirth)));
			temp = System.Text.Encoding.UTF8.GetBytes(DateOfBirth);
			data.AddRange(temp);	//DateOfBirth
		}

		if(string.IsNullOrEmpty(Nationality)) {
			data.AddRange(BitConverter.GetBytes((short)0));
		} else {
			data.AddRange(BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(Nationality)));
			temp = System.Text.Encoding.UTF8.GetBytes(Nationality);
			data.AddRange(temp);	//Nationality
		}

		temp = BitConverter.GetBytes(ClubID);
		data.AddRange(temp);	//ClubID

		temp = BitConverter.GetBytes(Wage);
		data.AddRange(temp);	//Wage

		if(string.IsNullOrEmpty(ContractStart)) {
			data.AddRange(BitConverter.GetBytes((short)0));
		} else {
			data.AddRange(BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(ContractStart)));
			temp = System.Text.Encoding.UTF8.GetBytes(ContractStart);
			data.AddRange(temp);	//ContractStart
		}

		if(string.IsNullOrEmpty(ContractEnd)) {
			data.AddRange(BitConverter.GetBytes((short)0));
		} else {
			data.AddRange(BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(ContractEnd)));
			temp = System.Text.Encoding.UTF8.GetBytes(ContractEnd);
			data.AddRange(temp);	//ContractEnd
		}

		// Position and PreferredPlaystyle are narrowed to a single byte each, so their values must
		// fit in a byte.
		data.Add((byte)Position);
		data.Add((byte)PreferredPlaystyle);
		temp = BitConverter.GetBytes(Morale);
		data.AddRange(temp);	//Morale
		temp = BitConverter.GetBytes(MoraleChange);
		data.AddRange(temp);	//MoraleChange
		// BitConverter writes a bool as one byte, which Deserialize reads back with ToBoolean.
		temp = BitConverter.GetBytes(_potentialScouted);
		data.AddRange(temp);
		temp = BitConverter.GetBytes(Aggression);
		data.AddRange(temp);	//Aggression
		temp = BitConverter.GetBytes(Potential);
		data.AddRange(temp);	//Potential
		temp = BitConverter.GetBytes(Fitness);
		data.AddRange(temp);	//Fitness

		data.Add((byte)matchSharpness);	//matchSharpness

		temp = BitConverter.GetBytes(Goalkeeping);
		data.AddRange(temp);	//Goalkeeping
		temp = BitConverter.GetBytes(Defending);
		data.AddRange(temp);	//Defending
		temp = BitConverter.GetBytes(Midfielding);
		data.AddRange(temp);	//Midfielding
		temp = BitConverter.GetBytes(Attacking);
		data.AddRange(temp);	//Attacking
		temp = BitConverter.GetBytes(Finishing);
		data.AddRange(temp);	//Finishing
		temp = BitConverter.GetBytes(_cumulativeGrowth);
		data.AddRange(temp);	//_cumulativeGrowth
		temp = BitConverter.GetBytes(_avatarID);
		data.AddRange(temp);	//_avatarID
		temp = BitConverter.GetBytes(ListedValue);
		data.AddRange(temp);	//ListedValue
		data.Add((byte)TransferState);	//TransferState
		temp = BitConverter.GetBytes(Overall);
		data.AddRange(temp);	//Overall
		temp = BitConverter.GetBytes(LastClubID);
		data.AddRange(temp);	//LastClubID
		data.Add((byte)_squadStatus);	//_squadStatus
		data.Add((byte)_banDuration);	//_banDuration
		temp = BitConverter.GetBytes(_retiring);
		data.AddRange(temp);	//_retiring
		temp = BitConverter.GetBytes(_wontRenew);
		data.AddRange(temp);	//_wontRenew
		temp = BitConverter.GetBytes(_lastFitnessUpdate);
		data.AddRange(temp);	//_lastFitnessUpdate
		data.Add((byte)_injuryIndex);	//_injuryIndex

		// PlayerSeasonStats writes its own block here, but Deserialize reads that block back field
		// by field inline, so both layouts must agree byte for byte.
		data.AddRange(_seasonStats.Serialize());

		//Match ratings
		temp = BitConverter.GetBytes(_matchRating[0]);
		data.AddRange(temp);//_matchRating[0]
		temp = BitConverter.GetBytes(_matchRating[1]);
		data.AddRange(temp);//_matchRating[1]
		temp = BitConverter.GetBytes(_matchRating[2]);
		data.AddRange(temp);//_matchRating[2]

		return data.ToArray ();
	}

	/// <summary>
	/// Reads one record in Serialize's order starting at index and returns the index just past it,
	/// so a caller can read several records from one buffer in sequence.
	/// </summary>
	public int Deserialize (byte[] data, int index, int saveVersion) {
		short arrayLength = 0;
		
		//BasicData
		_pID = BitConverter.ToInt16(data, index);
		index += 2; //_pID
		
		arrayLength = BitConverter.ToInt16(data, index);
		index += 2;
		// A length of 0 was written for null or empty, so both come back as string.Empty and no
		// text bytes are skipped.
		if(arrayLength > 0) {
			PlayerName = System.Text.Encoding.UTF8.GetString(data, index, arrayLength);
			index += arrayLength; //PlayerName
		} else {
			PlayerName = string.Empty;
		}
		
		arrayLength = BitConverter.ToInt16(data, index);
		index += 2;
		if(arrayLength > 0) {
			DateOfBirth = System.Text.Encoding.UTF8.GetString(data, index, arrayLength);
			index += arrayLength; //DateOfBirth
		} else {
			DateOfBirth = string.Empty;
		}

		arrayLength = BitConverter.ToInt16(data, index);
		index += 2;
		if(arrayLength > 0) {
			Nationality = System.Text.Encoding.UTF8.GetString(data, index, arrayLength);
			index += arrayLength; //Nationality
		} else {
			Nationality = string.Empty;
		}

		ClubID = BitConverter.ToInt32(data, index);
		index += 4; //ClubID

		// Goes through the Wage setter, so the loaded value is rounded again.
		Wage = BitConverter.ToInt32(data, index);
		index += 4; //Wage

		arrayLength = BitConverter.ToInt16(data, index);
		index += 2;
		if(arrayLength > 0) {
			ContractStart = System.Text.Encoding.UTF8.GetString(data, index, arrayLength);
			index += arrayLength; //ContractStart
		} else {
			ContractStart = string.Empty;
		}
		
		arrayLength = BitConverter.ToInt16(data, index);
		index += 2;
		if(arrayLength > 0) {
			ContractEnd = System.Text.Encoding.UTF8.GetString(data, index, arrayLength);
			index += arrayLength; //ContractEnd
		} else {
			ContractEnd = string.Empty;
		}

		Position = (PlayingPosition)data[index];
		index += 1; //Position
		PreferredPlaystyle = (sbyte)data[index];
		// A stored 0 is replaced by a random style from 1 to 4 (the int Random.Range excludes its
		// upper bound), so a loaded player never keeps style 0.
		if(PreferredPlaystyle == 0)
		{
			PreferredPlaystyle = (sbyte)UnityEngine.Random.Range(1, 5);
		}
		index += 1; //PreferredPlaystyle
		Morale = BitConverter.ToSingle(data, index);
		index += 4; //Morale
		MoraleChange = BitConverter.ToSingle(data, index);
		index += 4; //MoraleChange

		_potentialScouted = BitConverter.ToBoolean(data, index);
		index += 1;
		Aggression = BitConverter.ToSingle(data, index);
		index += 4; //Aggression
		Potential = BitConverter.ToSingle(data, index);
		index += 4; //Potential
		Fitness = BitConverter.ToSingle(data, index);
		index += 4; //Fitness

		matchSharpness = (sbyte)data[index];
		index += 1; //matchSharpness

		Goalkeeping = BitConverter.ToSingle(data, index);
		index += 4; //Goalkeeping
		Defending = BitConverter.ToSingle(data, index);
		index += 4; //Defending
		Midfielding = BitConverter.ToSingle(data, index);
		index += 4; //Midfielding
		Attacking = BitConverter.ToSingle(data, index);
		index += 4; //Attacking
		Finishing = BitConverter.ToSingle(data, index);
		index += 4; //Finishing
		_cumulativeGrowth = BitConverter.ToSingle(data, index);
		index += 4; //_cumulativeGrowth
		_avatarID = BitConverter.ToInt32(data, index);
		index += 4; //_avatarID
		ListedValue = BitConverter.ToInt32(data, index);
		index += 4; //ListedValue
		TransferState = (sbyte)data[index];
		index += 1; //TransferState
		Overall = BitConverter.ToSingle(data, index);
		index += 4; //Overall
		LastClubID = BitConverter.ToInt32(data, index);
		index += 4; //LastClubID
		_squadStatus = (SquadStatus)data[index];
		index += 1; //_squadStatus
		_banDuration = (sbyte)data[index];
		index += 1; //_banDuration
		_retiring = BitConverter.ToBoolean(data, index);
		index += 1; //_retiring
		_wontRenew = BitConverter.ToBoolean(data, index);
		index += 1; //_wontRenew
		_lastFitnessUpdate = BitConverter.ToInt32(data, index);
		index += 4; //_lastFitnessUpdate
		_injuryIndex = (sbyte)data[index];
		index += 1; //_injuryIndex

		//Season Stats
		_seasonStats = new PlayerSeasonStats();
		
		// Replaces the stats object rather than filling the old one, so a reference taken earlier
		// from GetSeasonStats no longer tracks this player. The widths here (one byte for matches
		// played, matches available and star count, two bytes for the rest) must match
		// PlayerSeasonStats.Serialize.
		_seasonStats._matchesPlayed = (byte)data[index];
		index += 1; //_seasonStats._matchesPlayed

		_seasonStats._assists = BitConverter.ToUInt16(data, index);
		index += 2; //_seasonStats._assists
		_seasonStats._successfulPasses = BitConverter.ToUInt16(data, index);
		index += 2; //_seasonStats._successfulPasses
		_seasonStats._failedPasses = BitConverter.ToUInt16(data, index);
		index += 2; //_seasonStats._failedPasses
		_seasonStats._shots = BitConverter.ToUInt16(data, index);
		index += 2; //_seasonStats._shots
		_seasonStats._goals = BitConverter.ToUInt16(data, index);
		index += 2; //_seasonStats._goals
		_seasonStats._yellowCards = BitConverter.ToUInt16(data, index);
		index += 2; //_seasonStats._yellowCards
		_seasonStats._redCards = BitConverter.ToUInt16(data, index);
		index += 2; //_seasonStats._redCards
		_seasonStats._matchesAvailableForSelection = (byte)data[index];
		index += 1; //_seasonStats._matchesAvailableForSelection
		_seasonStats._subbedOn = BitConverter.ToInt16(data, index);
		index += 2; //_seasonStats._subbedOn
		_seasonStats._fouls = BitConverter.ToUInt16(data, index);
		index += 2; //_seasonStats._fouls
		_seasonStats._starPlayer = (byte)data[index];
		index += 1; //_seasonStats._starPlayer
		
		//Match ratings
		_matchRating[0] = BitConverter.ToInt16(data, index);
		index += 2; //_matchRating[0]
		_matchRating[1] = BitConverter.ToInt16(data, index);
		index += 2; //_matchRating[1]
		_matchRating[2] = BitConverter.ToInt16(data, index);
		index += 2; //_matchRating[2]

		return index;
	}

	/// <summary>
	/// Editor export record: only _pID, the name (with the same length-prefixed encoding) and
	/// _avatarID.
	/// </summary>
	public static byte[] SerializeEditorExportData (Player SerialisePlayer) {
		List<byte> data = new List<byte>();

		byte[] temp = BitConverter.GetBytes(SerialisePlayer._pID);
		data.AddRange(temp);	//_pID

		if(string.IsNullOrEmpty(SerialisePlayer.PlayerName)) {
			data.AddRange(BitConverter.GetBytes((short)0));
		} else {
			data.AddRange(BitConverter.GetBytes((short)System.Text.Encoding.UTF8.GetByteCount(SerialisePlayer.PlayerName)));
			temp = System.Text.Encoding.UTF8.GetBytes(SerialisePlayer.PlayerName);
			data.AddRange(temp);	//PlayerName
		}

		temp = BitConverter.GetBytes(SerialisePlayer._avatarID);
		data.AddRange(temp);	//_avatarID

		return data.ToArray ();
	}

	/// <summary>
	/// Reads a record written by SerializeEditorExportData and returns the index past it; the id is
	/// read as a short and widened to int.
	/// </summary>
	public static int DeserializeEditorExportData (byte[] data, int index, out int playerID, out string name, out int avatarID) {
		short arrayLength = 0;
		playerID = BitConverter.ToInt16(data, index);
		index += 2; //_pID
		
		arrayLength = BitConverter.ToInt16(data, index);
		index += 2;
		if(arrayLength > 0) {
			name = System.Text.Encoding.UTF8.GetString(data, index, arrayLength);
			index += arrayLength; //PlayerName
		} else {
			name = string.Empty;
		}

		avatarID = BitConverter.ToInt32(data, index);
		index += 4; //_avatarID

		return index;
	}

	/*------PlayerMatchStats Management------*/
	public void NewMatchRating() {
		// Drops the oldest rating, moves the other two back, and starts the new match at the
		// neutral 650, which AdjustMatchRating then moves.
		_matchRating[2] = _matchRating[1];
		_matchRating[1] = _matchRating[0];
		_matchRating[0] = 650;
	}

	public string GetAverageMatchRatingString() {
		// Integer division truncates before scaling: 650, 700 and 720 sum to 2070, which divides
		// by 3 to 690 and is shown as 6.9.
		float average = ((_matchRating[0] + _matchRating[1] + _matchRating[2])/3)/100f;
		
		return average.ToString();
	}
	public Color GetAverageMatchRatingColor () {
		// The same truncated average on a 0..1 scale, for example 0.65. Red is min(2.25 - 2·avg,
		// 1) = 0.95 and green is min((avg - 0.3)/0.7, 1) = 0.5, so low ratings lean red and high
		// ratings green, each channel capped at 1.
		float average = ((_matchRating[0] + _matchRating[1] + _matchRating[2])/3)/1000f;

		return new Color(Mathf.Min(225f/100f - average*2f, 1f), Mathf.Min((average - 0.3f)/0.7f, 1f), 0f);
	}

	public void ForceSetMatchRating (short amount) {
		_matchRating[0] = amount;
	}


	/*------Miscellaneous functions------*/
	public bool IsRetiring() {
		return _retiring;
	}

	public int GetListedValue () {
		return ListedValue;
	}

	public void PotentialScouted () {
		_potentialScouted = true;
	}

	public bool CanSeePotential () {
		return _potentialScouted;
	}

	public void SetSquadStatus (SquadStatus status) {
		_squadStatus = status;
	}

	public string GetSquadStatusString () {
		switch (_squadStatus) {
		case SquadStatus.FirstString:
			return ScriptLocalization.First_String;
		case SquadStatus.Reserves:
			return ScriptLocalization.Reserves;
		case SquadStatus.Prospects:
			return ScriptLocalization.Prospect;
		case SquadStatus.Surplus:
			return ScriptLocalization.Surplus;
		default:
			return ScriptLocalization.None;
		}
	}

	public void AdjustMorale(float moraleChange) {
		// Clamps through the backing field rather than the property.
		morale += moraleChange;
		if (morale < 0f) 	morale = 0f;
		if (morale > 100f) morale = 100f;

		// Unlike ApplyMoraleChange, this method does not recompute _statModifier; the new morale
		// reaches it at the next UpdateMatchModifiers, ApplyMoraleChange or ApplyFitnessChange.
		MoraleChange = moraleChange;

		// Morale under 20 makes a non-prospect refuse to renew and shows a ticker message. Testing
		// _wontRenew first stops the message from repeating on every later drop.
		if ( _wontRenew == false && morale < 20f && _squadStatus != SquadStatus.Prospects ) {
			PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.PlayerVeryUnhappy, null, ScriptLocalization.ButtonOkay);
			SetWontRenewContract();
		} else if (_wontRenew && moraleChange > 0f && morale > 61f && GetRemainingContractDays() >= GetDaysToContractDeadline() ) {
			_wontRenew = false;
		}
	}

	public DateTime GetContractExpiry () {
		return _contractEndDate;
	}

	public int GetContractExpiryYear () {
		return _contractEndDate.Year;
	}

	public string GetContractExpiryYearString () {
		// A player without a club shows a dash instead of a year.
		if (GetClub() != null) {
			return _contractEndDate.Year.ToString();
		}
		return "-";
	}

	public void InjurePlayer(sbyte injury) {
		// Fitness drops to 10, and only UpdateRecovery raises it while injured, up to the 60 that
		// ends the injury.
		Fitness = 10f;
		// The index must be set before the recovery estimate below, because that estimate returns
		// 0 for a player who is not injured.
		_injuryIndex = injury;

		// Clubs with medical level 5 or more halve recoveries estimated at over 60 days; the
		// physio message goes to the user's club only.
		if( _currentClub != null && _currentClub.MedicalLevel >= 5 && GetEstimatedDaysLeftUntilRecovery() > 60 ) {
			Staff physio = _currentClub.GetStaffMember(StaffType.Physiotherapist);
			HalfDaysToRecovery();
			if (physio != null) {
				if (_currentClub == GameController.Instance.GetMyClub() ) {
					PanelManager.Instance.ShowTickerTapeMessage(physio, TickerTapeEntry.TickerTapePanelType.PhysioSendPlayerRehab, null, ScriptLocalization.ButtonOkay, 1, (int)_pID);
				}
			}
		}
	}

	public void DropFitnessAfterBadBehaviour () {
		// Caps a healthy player at 50. Injured players keep their recovery fitness, and players
		// already at or below 50 are untouched.
		if ( IsInjured() == false && Fitness > 50f ) {
			Fitness = 50f;
		}
	}
	
	public int GetTimeInJob () {
		// 159 is the value SetClub writes for a player without a club, so such players report -1.
		if(ClubID == 159) {
			return -1;
		}
		return DateManager.GetDate().Subtract(_contractStartDate).Days;
	}

	public int GetKitStyle () {
		if (_currentClub != null) {
			// The club's KitStyle is returned plus one; players without a club get 1.
			return _currentClub.KitStyle + 1;
		}
		return 1;
	}

	public Color GetKitColor (int index) {
		if (_currentClub != null) {
			if (index == 1) {
				return Utils.HexToColor(_currentClub.Color1, false);
			} else {
				return Utils.HexToColor(_currentClub.Color2, false);
			}
		}

		if (index == 1) {
			return Color.gray;
		} else {
			return Color.white;
		}
	}

	public void BlockTransfers () {
		// A listed player is unlisted first, which resets the state to 0. The block then becomes 4
		// only for a player already on loan, and 2 otherwise.
		if (TransferState == 1) {
			Unlist();
		}

		if (IsOnLoan()) {
			TransferState = 4;
			return;
		}
		TransferState = 2;
	}

	public void Unlist () {
		TransferState = 0;
		TransferMarket.UnlistPlayer(this);
	}
	
	public void TransferListPlayer (int askingPrice) {
		// Listing works only from state 0; listed, blocked or loaned players are left as they are
		// and the asking price is ignored.
		if (TransferState > 0) {
			return;
		} else {
			TransferState = 1;
			ListedValue = askingPrice;
			TransferMarket.ListPlayer(this);
		}
	}

	public void ClearTransferState () {
		TransferState = 0;
	}

	public void UpdateValue () {
		// Listed players keep their asking price, and loaned players keep the wage that LoanOut
		// stored here.
		if (IsTransferListed() == false && IsOnLoan() == false) {
			ListedValue = GetMinTransferFee(false);
		}
	}

	public void ClearValue () {
		ListedValue = 0;
	}

	public bool IsTransferListed () {
		return TransferState == 1;
	}

	public bool IsTransferLocked () {
		// A retiring player counts as locked whatever the state.
		return TransferState == 2 || TransferState == 4 || _retiring;
	}

	public bool IsPoachable () {
		return TransferState == 0 && _retiring == false;
	}

	public bool IsOnLoan () {
		return TransferState == 3 || TransferState == 4;
	}

	public void LoanOut () {
		if (IsTransferListed()) {
			Unlist();
		}
		
		// While on loan, ListedValue holds the wage rather than a fee.
		ListedValue = Wage;
		// A block carries through the loan as state 4, and RemoveFromLoan turns 4 back into 2.
		if (TransferState == 2) {
			TransferState = 4;
		} else {
			TransferState = 3;
		}
	}

	public void RemoveFromLoan () {
		if (IsOnLoan()) {
			if (TransferState == 4) {
				TransferState = 2;
			} else {
				TransferState = 0;
			}
		}
	}

	public void ResetPlayerTransferState () {
		// Clears a block on a loan (4 becomes 3) and keeps the loan; every other state ends at 0,
		// after unlisting from the market if listed.
		if (TransferState == 4) {
			TransferState = 3;
		}
		if (TransferState == 3) {
			return;
		}
		if (TransferState == 1) {
			Unlist();
		}
		TransferState = 0;
	}

	public void SetRetiring(bool value) {
		_retiring = value;
	}

	public void Retire() {
		// Clears pending loan, transfer-offer and suspension mail that names this player before
		// the club link is dropped.
		MailManager.ClearMailForPlayer(Mail.MailType.LoanPlayerAgreed, this);
		MailManager.ClearMailForPlayer(Mail.MailType.LoanEnquiryPlayer, this);
		MailManager.ClearMailForPlayer(Mail.MailType.TransferOfferReceived1, this);
		MailManager.ClearMailForPlayer(Mail.MailType.TransferOfferReceived2, this);
		MailManager.ClearMailForPlayer(Mail.MailType.TransferOfferReceived3, this);
		MailManager.ClearMailForPlayer(Mail.MailType.OfferWithNoFee, this);
		MailManager.ClearMailForPlayer(Mail.MailType.PlayerSuspended, this);
		MailManager.ClearMailForPlayer(Mail.MailType.PlayerSuspendedManyYellows, this);
		MailManager.ClearMailForPlayer(Mail.MailType.TransferOfferWithdrawn, this);
		
		_currentClub = null;
		_retiring = false;
		// -4 starts the count that IncrementClubID runs up to 0; ApplyGrowth skips players in that
		// range.
		ClubID = -4;
		DataManager.Instance.PlayerRetired(this);
	}

	public void FreeAgentRetirementCheck() {
		// From age 33 on, each call retires the player with chance (age - 32) × 8 percent when
		// Position's underlying value is 0, and × 15 percent otherwise; at 35 that is 24 and 45
		// percent.
		if(GetAge() >= 33) {
			int retirementRoll = UnityEngine.Random.Range(0, 100);
			if((int)Position == 0) {
				if(retirementRoll < (GetAge() - 32) * 8) {
					Retire();
				}
			} else {
				if(retirementRoll < (GetAge() - 32) * 15) {
					Retire();
				}
			}
		}
	}

	public void IncrementClubID() {
		// Moves only the values -4..-1 one step toward 0; real club IDs and -10 are untouched.
		if(ClubID < 0 && ClubID > -5) {
			ClubID += 1;
		}
	}

	public void InitialiseContract () {
		// A failed parse leaves default(DateTime) and raises no error. SetContract and
		// ExtendContract build these strings as month/day/year, parsed here with
		// DataManager.DateCulture.
		DateTime.TryParse(ContractStart, DataManager.DateCulture, System.Globalization.DateTimeStyles.None, out _contractStartDate);
		DateTime.TryParse(ContractEnd, DataManager.DateCulture, System.Globalization.DateTimeStyles.None, out _contractEndDate);
	}

	public void SetContract (DateTime startDate, DateTime endDate) {
		_contractStartDate = startDate;
		_contractEndDate = endDate;

		ContractStart = _contractStartDate.Month.ToString() + "/" + _contractStartDate.Day.ToString() + "/" + _contractStartDate.Year.ToString();
		// The end string always uses 06/30 of the end year, while _contractEndDate keeps the exact
		// date passed in until InitialiseContract parses the string again.
		ContractEnd = "06" + "/30/" + _contractEndDate.Year.ToString();

		// A new contract clears any refusal to renew.
		_wontRenew = false;
	}

	public void SetWontRenewContract () {
		_wontRenew = true;
	}

	public bool GetWontRenewContract () {
		// Retiring also counts as refusing to renew.
		return _wontRenew || _retiring;
	}

	public void ExtendContract(int years, int withAlternateSigningOnFee = -1) {
		_contractStartDate = DateManager.GetDate();
		ContractStart = _contractStartDate.Month.ToString() + "/" + _contractStartDate.Day.ToString() + "/" + _contractStartDate.Year.ToString();
		// The end moves on from the previous end date, not from today, so a two-year extension of
		// a contract with one year left leaves three years.
		_contractEndDate = _contractEndDate.AddYears(years);
		ContractEnd = "06" + "/30/" + _contractEndDate.Year.ToString();

		_wontRenew = false;

		if (_currentClub != null) {
			// Fees are charged only when there is a current club. A withAlternateSigningOnFee
			// above 0 replaces the wage-based signing-on fee.
			_currentClub._financeController.PayAgentFee(Wage, years);
			if (withAlternateSigningOnFee > 0) {
				_currentClub._financeController.PaySigningOnFee(withAlternateSigningOnFee);
			} else {
				_currentClub._financeController.PaySigningOnFee(Wage, years, false);
			}
		}
	}
	
	public float GetMinimumWage () {
		// Maps Overall 40..88 onto 0..1.6, then shifts the result to -1.4..0.2. Overall 70 gives
		// -0.4, so 50000·2^-4 + 50 = 3175; Overall 85 gives 0.1, so 20000·(2 + 2) = 80000.
		float baseRating = ( Mathf.Clamp((Overall-40f)/30f, 0f, 1.6f) - 1.4f);
		float minWage;
		if (baseRating < 0) {
			// The 250 floor matters at the low end: Overall 40 yields about 53 before it.
			minWage = Mathf.Max(50000f * Mathf.Pow(2f, 10f * baseRating) + 50f, 250f);
		}
		else{
			minWage = Mathf.Max(20000f * (Mathf.Pow(2f, 10f * baseRating) + 2f), 100f);
		}
		// The clamp stops rounding from lowering the raw figure and caps every minimum wage at
		// 270000.
		minWage = Mathf.Clamp(Utils.RoundToSignificantFigure(minWage), minWage, 270000f);
		return minWage;
	}
	
	public int GetRemainingContractDays () {
		// A player without a club has no contract days left.
		if(ClubID == 159) {
			return 0;
		}
		return Mathf.Max(_contractEndDate.Subtract(DateManager.GetDate()).Days, 0);
	}
	
	public int GetRemainingContractWeeks () {
		if(ClubID == 159) {
			return 0;
		}
		// Integer division: 20 days is 2 weeks, and 59 days is 1 month below.
		return Mathf.Max(_contractEndDate.Subtract(DateManager.GetDate()).Days/7, 0);
	}
	
	public int GetRemainingContractMonths () {
		if(ClubID == 159) {
			return 0;
		}
		return Mathf.Max(_contractEndDate.Subtract(DateManager.GetDate()).Days/30, 0);
	}

	public int GetDaysToContractDeadline () {
		float days = 0f;
		if (_currentClub != null) {
			// Players of other clubs always get a window. The user's own players get one only when
			// they refuse to renew or rate at or above the club. Rounded overall 70 at age 25
			// gives 70 + 15 + 25 = 110 days.
			if (_currentClub != GameController.Instance.GetMyClub() || GetWontRenewContract () || GetRoundedOverallRating () >= _currentClub.GetClubRating ()) {
				days = GetRoundedOverallRating () * 1f
				       + 15f
				       + GetAge ();
			}
		}
		return (int)days;
	}

	public void SetClub (Club club) {
		// Leaving the user youth state (-10) removes the player from YouthManager first.
		if(ClubID == -10) {
			YouthManager.RemoveYouth(this);
		}
		if (club == null) {
			// Becoming a free agent records the club left, sets 159 and a wage of 0, and rolls
			// morale from 40 to 60 (the int Random.Range excludes 61).
			LastClubID = ClubID;
			ClubID = 159;
			//Moraleboost on signing
			morale = UnityEngine.Random.Range(40, 61);
			Wage = 0;
		} else {
			// LastClubID changes only on a move between two different clubs, not on signing from
			// free agency or on a repeat call with the same club.
			if (ClubID != 159 && ClubID != club.ClubID) {
				LastClubID = ClubID;
			}
			ClubID = club.ClubID;
		}
		// _currentClub is not serialized, so after a load it stays null until this method runs.
		_currentClub = club;
	}

	public void SetAsUserYouth () {
		ClubID = -10;
	}

	public Club GetClub () {
		return _currentClub;
	}
	
	/// <summary>
	/// Start and end times of -1 mean the player took no part; UpdateSeasonStats reads _startTime
	/// that way.
	/// </summary>
	public void ClearLastMatchStats () {
		_lastMatchStats._assists = 0;
		_lastMatchStats._shots = 0;
		_lastMatchStats._successfulPasses = 0;
		_lastMatchStats._failedPasses = 0;
		_lastMatchStats._tookPenalty = false;
		_lastMatchStats._goals = 0;
		_lastMatchStats._yellowCards = 0;
		_lastMatchStats._redCards = 0;
		_lastMatchStats._startTime = -1;
		_lastMatchStats._endTime = -1;
		_lastMatchStats._fouls = 0;
	}

	public void AdjustMatchSharpness (int amount) {
		// The clamp runs in int before the narrowing cast, so the sbyte cannot wrap.
		matchSharpness = (sbyte)Mathf.Clamp(matchSharpness + amount, 0, 100);
	}

	public enum MatchRatingEvent {SuccessfulPass, FailedPass, Assist, Goal, Conceded, OnTargetShot, MissedShot, Tackle, Save, RedCard}

	public void AdjustMatchRating (MatchRatingEvent source) {
		if ( (int)source < 0 ) {
			if (_matchRating[0] < 450) {
				_matchRating[0] -= 5;
			}
		} else {
			if (_matchRating[0] > 900) {
				_matchRating[0] += 5;
			}
		}
		
		// Needs SetActivePosition to have set _lastActiveRole for the current slot. Each role has
		// its own point table, and an event missing from a role's table leaves the rating
		// unchanged.
		switch (_lastActiveRole) {
		case PlayerRole.GoalKeeper :
			switch (source) {
			case MatchRatingEvent.SuccessfulPass:
				_matchRating[0] += 10;
				break;
			case MatchRatingEvent.FailedPass:
				_matchRating[0] -= 70;
				break;
			case MatchRatingEvent.Assist:
				_matchRating[0] += 40;
				break;
			case MatchRatingEvent.Goal:
				_matchRating[0] += 225;
				break;
			case MatchRatingEvent.Conceded:
				_matchRating[0] -= 160;
				break;
			case MatchRatingEvent.Save:
				_matchRating[0] += 25;
				break;
			case MatchRatingEvent.RedCard:
				_matchRating[0] -= 300;
				break;
			}
			break;
		case PlayerRole.Defender :
			switch (source) {
			case MatchRatingEvent.SuccessfulPass:
				_matchRating[0] += 10;
				break;
			case MatchRatingEvent.FailedPass:
				_matchRating[0] -= 25;
				break;
			case MatchRatingEvent.Assist:
				_matchRating[0] += 50;
				break;
			case MatchRatingEvent.Goal:
				_matchRating[0] += 135;
				break;
			case MatchRatingEvent.OnTargetShot:
				_matchRating[0] += 20;
				break;
			case MatchRatingEvent.MissedShot:
				_matchRating[0] -= 10;
				break;
			case MatchRatingEvent.Tackle:
				_matchRating[0] += 10;
				break;
			case MatchRatingEvent.RedCard:
				_matchRating[0] -= 300;
				break;
			}
			break;
		case PlayerRole.Midfielder :
			switch (source) {
			case MatchRatingEvent.SuccessfulPass:
				_matchRating[0] += 10;
				break;
			case MatchRatingEvent.FailedPass:
				_matchRating[0] -= 25;
				break;
			case MatchRatingEvent.Assist:
				_matchRating[0] += 40;
				break;
			case MatchRatingEvent.Goal:
				_matchRating[0] += 135;
				break;
			case MatchRatingEvent.OnTargetShot:
				_matchRating[0] += 15;
				break;
			case MatchRatingEvent.MissedShot:
				_matchRating[0] -= 10;
				break;
			case MatchRatingEvent.Tackle:
				_matchRating[0] += 5;
				break;
			case MatchRatingEvent.RedCard:
				_matchRating[0] -= 300;
				break;
			}
			break;
		case PlayerRole.Forward :
			switch (source) {
			case MatchRatingEvent.SuccessfulPass:
				_matchRating[0] += 10;
				break;
			case MatchRatingEvent.FailedPass:
				_matchRating[0] -= 15;
				break;
			case MatchRatingEvent.Assist:
				_matchRating[0] += 40;
				break;
			case MatchRatingEvent.Goal:
				_matchRating[0] += 100;
				break;
			case MatchRatingEvent.OnTargetShot:
				_matchRating[0] += 10;
				break;
			case MatchRatingEvent.MissedShot:
				_matchRating[0] -= 20;
				break;
			case MatchRatingEvent.Tackle:
				_matchRating[0] += 10;
				break;
			case MatchRatingEvent.RedCard:
				_matchRating[0] -= 300;
				break;
			}
			break;
		}
		
		// Result kept within 300..950: a defender at 650 who scores moves to 785, and a red card
		// from 500 lands on the 300 floor.
		_matchRating[0] = (short)Mathf.Clamp(_matchRating[0], 300, 950);
	}
	
	public int GetMatchSharpness () {
		return matchSharpness;
	}

	public void UpdateSeasonStats() {
		if( _lastMatchStats == null ) {
			return;
		}

		// Any start time of 0 or more counts as an appearance; a start time above 0 also counts as
		// coming on as a substitute, so a player who starts at 0 counts as a starter only.
		if(_lastMatchStats._startTime >= 0) {
			_seasonStats._matchesPlayed++;
		}
		

		//Add the stats to the season stats
		_seasonStats._shots += _lastMatchStats._shots;
		_seasonStats._assists += _lastMatchStats._assists;
		_seasonStats._successfulPasses += _lastMatchStats._successfulPasses;
		_seasonStats._failedPasses += _lastMatchStats._failedPasses;
		_seasonStats._goals += _lastMatchStats._goals;
		_seasonStats._yellowCards += _lastMatchStats._yellowCards;
		_seasonStats._redCards += _lastMatchStats._redCards;
		_seasonStats._fouls += _lastMatchStats._fouls;
		
		if(_lastMatchStats._startTime > 0) {
			_seasonStats._subbedOn += 1;
		}
	}

	public void UpdateAvailabilityStat() {
		// Counts fixtures where the player could be picked; call it once per fixture.
		if (IsSuspended() == false && IsInjured() == false ) {
			_seasonStats._matchesAvailableForSelection++;
		}
	}

	public void IncrementStarPlayerStat() {
		_seasonStats._starPlayer++;
	}

	public PlayerSeasonStats GetSeasonStats() {
		return _seasonStats;
	}

	public void ResetSeasonStats() {
		_seasonStats._matchesPlayed = 0;
		_seasonStats._assists = 0;
		_seasonStats._shots = 0;
		_seasonStats._successfulPasses = 0;
		_seasonStats._failedPasses = 0;
		_seasonStats._goals = 0;
		_seasonStats._yellowCards = 0;
		_seasonStats._redCards = 0;
		_seasonStats._matchesAvailableForSelection = 0;
		_seasonStats._fouls = 0;
		_seasonStats._subbedOn = 0;
		_seasonStats._starPlayer = 0;
	}
	
	public void NewSeason() {
		ResetSeasonStats();

		// Each new season also resets fitness to 40.
		Fitness = 40f;
	}
	
	public static PlayerRole GetRole (PlayingPosition position) {
		// Unmapped positions fall back to Forward here, while GetRoleString logs an error and
		// returns null.
		switch(position) {
		case PlayingPosition.GK:
			return PlayerRole.GoalKeeper;
		case PlayingPosition.CB:
		case PlayingPosition.FB:
			return PlayerRole.Defender;
		case PlayingPosition.CDM:
		case PlayingPosition.CM:
		case PlayingPosition.CAM:
		case PlayingPosition.WM:
			return PlayerRole.Midfielder;
		case PlayingPosition.CF:
		case PlayingPosition.WF:
			return PlayerRole.Forward;
		default:
			return PlayerRole.Forward;
		}
	}
	
	public PlayerRole GetRole() {
		return GetRole (this.Position);
	}
	
	public string GetRoleString() {
		return GetRoleString(Position);
	}
	
	public static string GetRoleString(PlayingPosition position) {
		switch (position) {
		case PlayingPosition.GK:
			return ScriptLocalization.POSGK;
		case PlayingPosition.CB:
		case PlayingPosition.FB:
			return ScriptLocalization.POSDEF;
		case PlayingPosition.CDM:
		case PlayingPosition.CM:
		case PlayingPosition.WM:
		case PlayingPosition.CAM:
			return ScriptLocalization.POSMID;
		case PlayingPosition.WF:
		case PlayingPosition.CF:
			return ScriptLocalization.POSFOR;
		}
		Debug.LogError ("Player has no valid role");
		return null;
	}
	
	public static string GetExactRoleString(PlayingPosition position) {
		switch (position) {
		case PlayingPosition.GK:
			return ScriptLocalization.GoalkeeperShort;
		case PlayingPosition.CB:
			return ScriptLocalization.CenterBackShort;
		case PlayingPosition.FB:
			return ScriptLocalization.FullBackShort;
		case PlayingPosition.CDM:
			return ScriptLocalization.CenterDefensiveMidfieldShort;
		case PlayingPosition.CM:
			return ScriptLocalization.CenterMidfieldShort;
		case PlayingPosition.CAM:
			return ScriptLocalization.CenterAttackingMidfieldShort;
		case PlayingPosition.WM:
			return ScriptLocalization.WideMidfieldShort;
		case PlayingPosition.CF:
			return ScriptLocalization.CenterForwardShort;
		case PlayingPosition.WF:
			return ScriptLocalization.WideForwardShort;
		}
		Debug.LogError ("Player has no valid role");
		return null;
	}
	
	public int GetAge () { 
		if (_dobInitialised == false) {
			// Parses once and caches the result. On failure it logs, replaces DateOfBirth with a
			// fixed fallback and calls itself, and the retry parses that fallback.
			_dobInitialised = DateTime.TryParse(DateOfBirth, DataManager.DateCulture, System.Globalization.DateTimeStyles.None, out _dob);
			if (_dobInitialised == false) {
				Debug.LogError("Player " + PlayerName + " has invalid birth date of: " + DateOfBirth);
				DateOfBirth = "1993-03-30";
				return GetAge();
			}
		}
		// Comparing day of year tells whether this year's birthday has passed, which decides
		// whether the year difference counts in full.
		if ( DateManager.GetDate().DayOfYear >= _dob.DayOfYear ) {
			return DateManager.GetDate().Year - _dob.Year; //If the current date is equal or greater than the date of birth
		} else {
			return DateManager.GetDate().Year - (_dob.Year + 1); //If the current date is less than the date of birth
		}
	}

	public void SetActivePosition(sbyte index, PitchCoord pos) {
		_lastActiveIndex = index;
		_lastActivePos = pos;
		// The role must be set before UpdateActiveRating and before any AdjustMatchRating call for
		// this slot.
		_lastActiveRole = FormationManager.GetRoleForPitchCoord( pos );
		UpdateActiveRating(pos);
	}
	
	public sbyte GetLastActiveIndex() {
		return _lastActiveIndex;
	}

	public PitchCoord GetLastActivePosition () {
		return _lastActivePos;
	}
	
	public float Condition () {
		// Fitness weighs three times as much as match sharpness: fitness 80 and sharpness 60 give
		// 75.
		return (Fitness*3f + matchSharpness)/4f;
	}

	public void UpdateMatchModifiers() {
		// Age 25 gives -0.25 per event. UpdateFitnessLevel runs before the modifier so that
		// Condition sees the topped-up fitness.
		_fitnessDecrement = GetAge() / -100f;
		UpdateFitnessLevel();
		_statModifier = (0.0005f * Morale + 0.95f) * (0.95f + Condition() * 0.0005f);
	}

	public void UpdateFitnessLevel () {
		Staff sportsScience = null;
		if (_currentClub != null) {
			sportsScience = _currentClub.GetStaffMember(StaffType.SportsScientist);
		}
		
		// Injured players get no training gain here, since UpdateRecovery drives their fitness.
		// _lastFitnessUpdate is not advanced either, so the gap on the first call after recovery
		// includes the injured days.
		if(_injuryIndex >= 0 ) {
			return; //Don't update if the player is injured
		}
		
		int today = DateManager.GetDayIndex();
		// Day indices restart each year; subtracting 365 keeps a gap across the year end positive,
		// so last 360 and today 3 give 8 days.
		if(today < _lastFitnessUpdate) {
			_lastFitnessUpdate -= 365;
		}
		
		// Younger players gain faster: age 21 over 2 days gives 105/21·2 = 10 points.
		float fitnessIncrease = 105f / GetAge() * (today - _lastFitnessUpdate); //105 / Age * TimeDifference
		
		float CSAndFocusModifier; // modifier for both the Clubs Restfulness modifier and the Fitness Coach Rating
		if (sportsScience != null && _currentClub != null) {
			// A sports scientist rated above the club adds up to 5 percent and one rated below
			// takes up to 5 percent off; without one, the factor is 0.9.
			CSAndFocusModifier = Mathf.Clamp ((sportsScience.Rating - _currentClub.GetClubRating ()) * 0.005f, -0.05f, 0.05f);

			CSAndFocusModifier += 1;
		} else {
			CSAndFocusModifier = 0.9f; // base modifier
		}

		if (_currentClub != null) {
			// Club FitnessLevel scales the factor again: level 3 gives 1.01, so the 10 points
			// above become 10.1 with a neutral scientist.
			CSAndFocusModifier *= 0.965f + 0.015f * _currentClub.FitnessLevel; //Multiplier Clubs Restfulness
		}
		
		//Training Focus modifier
		if (_currentClub == GameController.Instance.GetMyClub()) {
			// Training intensity only affects players at the user's club.
			switch ((StaffDataCardTrainingIntensity.TrainingIntensity)DataManager.Instance.CurrentUser.trainingIntensity) {
			case StaffDataCardTrainingIntensity.TrainingIntensity.VeryIntense:
				CSAndFocusModifier += 0.025f;
				break;
			case StaffDataCardTrainingIntensity.TrainingIntensity.Relaxed:
				CSAndFocusModifier -= 0.025f;
				break;
			}
		}
		
		// Capped at 100, with no lower bound applied here.
		Fitness += (fitnessIncrease * CSAndFocusModifier);
		if(Fitness > 100f) {
			Fitness = 100f;
		}
		
		_lastFitnessUpdate = DateManager.GetDayIndex();
	}

	public bool CheckForInjuryRetirement () {
		// Only players over 26 with injury index 1 or 3 and at least 150 estimated days to recover
		// are rolled; the chance is (age - 26) × 10 percent, so 40 percent at age 30.
		if (GetAge() > 26)
		{
			if (_injuryIndex == 1 || _injuryIndex == 3)
			{
				if (GetEstimatedDaysLeftUntilRecovery() >= 150)
				{
					float fitnessIncreasePerWeek = GetDailyFitnessIncrease();
					float fitnessAtNextWeek = Fitness + fitnessIncreasePerWeek;
					
					if ((60f-fitnessAtNextWeek) / fitnessIncreasePerWeek < 150f
					    && UnityEngine.Random.Range(0, 100) < (GetAge() - 26)*10
					   )
					{
						//The player retires
						return true;
					}
				}
			}
		}
		
		//No retirement
		return false;
	}

	public void UpdateRecovery () {
		if (_injuryIndex >= 0) {
			// Each call adds half of GetDailyFitnessIncrease.
			float fitnessIncreasePerDay = GetDailyFitnessIncrease() / 2f;
			
			Fitness += fitnessIncreasePerDay;
			// Reaching 60 caps fitness there and clears the injury, so the player comes back at 60
			// and UpdateFitnessLevel trains him up from there.
			if (Fitness >= 60f) {
				Fitness = 60f;
				_injuryIndex = -1;
				//Recover
				if (_currentClub != null && _currentClub == GameController.Instance.GetMyClub()) {
					Staff physio = _currentClub.GetStaffMember(StaffType.Physiotherapist);
					if (physio != null) {
						PanelManager.Instance.ShowTickerTapeMessage(physio, TickerTapeEntry.TickerTapePanelType.PhysioPlayerReturn, ScriptLocalization.ButtonOkay, ScriptLocalization.ViewInjuredPlayers, 0, (int)_pID);
					}
				}
			}
		}
	}

	//Used when the player is released from surgery, allows rehab to be done faster
	public void HalfDaysToRecovery () {
		// Removes any pending rehab request for this player from the ticker, even when no fitness
		// change follows.
		TickerTapeList.RemoveEntriesOfType(TickerTapeEntry.TickerTapePanelType.ManagerRequestPlayerRehab, _pID);

		if( _injuryIndex < 0 || Fitness >= 60f) {
			return;
		}

		float fitnessIncreasePerWeek = GetDailyFitnessIncrease(); //injury recovery rate

		float days = ((60f-Fitness) / fitnessIncreasePerWeek);
		
		// Moves fitness halfway to 60: from 10 at rate 0.5, days is 100 and the gain is 25,
		// landing at 35.
		Fitness += fitnessIncreasePerWeek * (days / 2); //half the day to recover
		Fitness = Mathf.Min(Fitness, 100f);
	}

	public int GetEstimatedDaysLeftUntilRecovery () {
		if(_injuryIndex < 0 || Fitness >= 60f) {
			return 0;
		}
		float fitnessIncreasePerWeek = GetDailyFitnessIncrease(); //injury recovery rate
		
		// Points still needed to reach 60, divided by the daily rate: fitness 10 at rate 0.5 gives
		// 100 days.
		return (int)Mathf.Round( (60f-Fitness) / fitnessIncreasePerWeek );
	}

	public string GetEstimatedDaysLeftUntilRecoveryString () {
		float daysLeft = GetEstimatedDaysLeftUntilRecovery();
		
		// daysLeft is a float, so the divisions below are not truncated: 20 days gives ceil(2.86)
		// = 3 weeks, and 100 days gives floor(3.33) = 3 months.
		if (daysLeft <= 7) { //a weeks means anywhere between 0 and 7 days before the player recovers
			return Utils.StringFormat (ScriptLocalization.Up_to_1_week);
		} else if (daysLeft < 91) {
			int weeks = Mathf.CeilToInt(daysLeft / 7);
			return Utils.StringFormat (ScriptLocalization.Approx__0__weeks, weeks);
		} else {
			int months = Mathf.FloorToInt (daysLeft / 30); //30 days to a month
			return Utils.StringFormat (ScriptLocalization.Approx__0__months, months);
		}
	}

	public string GetReturnDate () {
		DateTime day = DateManager.GetDate ();
		day = day.AddDays ((float)GetEstimatedDaysLeftUntilRecovery ());
		return day.ToString ("M/d/yyyy");
	}

	private float GetDailyFitnessIncrease () {
		float clubModifier = 1f;
		if (_currentClub != null) {
			clubModifier = _currentClub.GetHealingModifier ();
		}
		// The injury's heal rate times the club's healing modifier, or times 1 without a club;
		// every recovery estimate divides by this.
		return InjuryData.GetInjuryHealRate (_injuryIndex) * clubModifier;
	}

	public bool WillReturnToTrainingThisWeek () {
		if(_injuryIndex < 0) {
			return false;
		}
		// True when fitness is at or below 60 now and one week at the heal rate would pass 60.
		float fitnessIncreasePerWeek = GetDailyFitnessIncrease() * 7f; //injury recovery rate * weekly day count
		if (Fitness <= 60f && Fitness + fitnessIncreasePerWeek > 60f) {
			return true;
		}
		return false;
	}
	
	public void ApplyMoraleChange(float change) {
		Morale += change;
		MoraleChange = change;
		if (Morale > 100f) {
			Morale = 100f;
		} else if(Morale < 0) {
			Morale = 0;
		}
		
		// Recomputed straight away so the stat getters see the new morale.
		_statModifier = (0.0005f * Morale + 0.95f) * (0.95f + Condition() * 0.0005f);
	}
	
	public void ApplyFitnessChange(float change) {
		Fitness += change;
		if (Fitness > 100f) {
			Fitness = 100f;
		} else if(Fitness < 0) {
			Fitness = 0;
		}
		_statModifier = (0.0005f * Morale + 0.95f) * (0.95f + Condition() * 0.0005f);
	}

	public bool IsInjured(){
		return _injuryIndex >= 0;
	}

	/// <summary>
	/// Nearer the ball costs more, and being in possession costs less. At distance 10 and age 25:
	/// 40 × -0.25 / 750 ≈ -0.013 in possession and / 230 ≈ -0.043 out of it. Any distance of 49 or
	/// more counts as 1.
	/// </summary>
	public void ApplyFitnessChange (int distanceFromBall, bool inPoss) { //This is separated out so can be exposed to the A.I.
		float fitnessModifier = 1f;
		if (inPoss) {
			fitnessModifier = 750f;
		} else {
			fitnessModifier = 230f;
		}

		float thisFitnessDecrementModifier = Mathf.Max( 50f - distanceFromBall, 1f )*_fitnessDecrement / fitnessModifier;

		ApplyFitnessChange ( thisFitnessDecrementModifier );
	}

	public void DecrementFitness () {
		ApplyFitnessChange(_fitnessDecrement);
	}

	public void DecrementFitness (int matchEvents) {
		// Scales the per-event cost: 4 events at age 25 cost 1 point.
		ApplyFitnessChange(_fitnessDecrement*(float)matchEvents);//_fitnessDecrement*matchEvents
	}

	private float GetTrainingFocusMultiplier() {
		// Base bonus of 1.03. A coach rated 80 at a club rated 60 adds 20 × 0.00025 = 0.005,
		// giving 1.035; without a club or coach the bonus stays 1.03.
		float coachingDiffMod = 1.03f;

		if (GetClub() == null) {
			return coachingDiffMod;
		}
		
		Staff coach = GetClub().GetStaffMember(StaffType.Coach);
		if (coach == null) {
			return coachingDiffMod;
		}

		float coachingEffect = (coach.Rating - GetClub().GetClubRating()) * 0.00025f;
		
		coachingDiffMod += coachingEffect;
		
		return coachingDiffMod;
	}

	public float GetGoalkeeping(bool withMods = false) {
		return GetGoalkeeping (withMods, 1f);
	}
	
	public float GetGoalkeeping (bool withMods, float matchMod) {
		if (withMods)
		{
			// withMods scales by _statModifier and matchMod and clamps to 0..200; goalkeeping
			// never gets the training-focus bonus.
			return Mathf.Clamp(_statModifier * matchMod * Goalkeeping, 0f, 200f);
		}
		return Goalkeeping;
	}
	
	public float GetDefense(bool withMods = false) {
		return GetDefense (withMods, 1f);
	}
	
	public float GetDefense (bool withMods, float matchMod) {
		float defending;
		if (withMods) {
			defending = Mathf.Clamp(_statModifier * matchMod * Defending, 0f, 200f);
		} else {
			defending = Defending;
		}

		// Focus 0 boosts defending. The focus comes from the current user and applies to every
		// player, while the coach comes from this player's own club.
		if(DataManager.Instance.CurrentUser.TrainingFocus == 0) {
			defending *= GetTrainingFocusMultiplier();
		}

		return defending;
	}
	
	public float GetPossession(bool withMods = false) {
		return GetPossession (withMods, 1f);
	}
	
	public float GetPossession (bool withMods, float matchMod) {
		float possession;
		if (withMods) {
			possession = Mathf.Clamp(_statModifier * matchMod * Midfielding, 0f, 200f);
		} else {
			possession = Midfielding;
		}
		
		// Focus 1 boosts possession; the check below only logs a negative result and still returns
		// it.
		if(DataManager.Instance.CurrentUser.TrainingFocus == 1) {
			possession *= GetTrainingFocusMultiplier();
		}
		
		if( possession < 0 ) {
			Debug.LogError("Negative possession");
		}
		
		return possession;
	}
	
	public float GetAttacking(bool withMods = false) {
		return GetAttacking (withMods, 1f);
	}
	
	public float GetAttacking (bool withMods, float matchMod) {
		float attacking;
		if (withMods) {
			attacking = Mathf.Clamp(_statModifier * matchMod * Attacking, 0f, 200f);
		} else {
			attacking = Attacking;
		}

		// Focus 2 boosts attacking.
		if(DataManager.Instance.CurrentUser.TrainingFocus == 2) {
			attacking *= GetTrainingFocusMultiplier();
		}
		
		return attacking;
	}
	
	public float GetFinishing(bool withMods = false) {
		return GetFinishing (withMods, 1f);
	}
	
	public float GetFinishing (bool withMods, float matchMod) {
		float finishing;
		if (withMods) {
			finishing = Mathf.Clamp(_statModifier * matchMod * Finishing, 0f, 200f);
		} else {
			finishing = Finishing;
		}
		// Focus 3 boosts finishing.
		if(DataManager.Instance.CurrentUser.TrainingFocus == 3) {
			finishing *= GetTrainingFocusMultiplier();
		}
		
		return finishing;
	}
	
	public float GetReceiverValue(float zone, float matchMod){
		// Scales the slot rating by the same match modifiers the stat getters use.
		return _activeRating*_statModifier*matchMod;
	}
	
	public void UpdateOverallRating () {}

	public void UpdateActiveRating (PitchCoord pos) {
		// Row 0 is the goal: the keeper's rating is Goalkeeping plus the same 2 that a well-placed
		// outfielder gets below.
		if (pos.y == 0) {
			_activeRating = Goalkeeping + 2f;
			return;
		}
		
		// Three weights by row y: defending is 2 up to row 7 and then decays, possession peaks at
		// 3 on row 14, and attacking is 2 from row 21 upward. The Min caps keep them at least
		// 0.15, 0.2 and 0.25. Row 6 gives 2, 0.2 and 0.25; row 14 gives about 0.57, 3 and 0.57.
		float defensiveWeighting = 2f - (Mathf.Min(2.85f, Mathf.Pow(1.135f, Mathf.Max(pos.y - 7f, 0f)))-1f);
		
		float possessionWeighting = 3f - (Mathf.Min(3.8f, Mathf.Pow(1.28f, Mathf.Max(Mathf.Abs(14f - pos.y), 0f)))-1f);
		
		float attackingWeighting = 2f - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28f - (pos.y + 7f), 0f)))-1f);
		
		float total = defensiveWeighting + possessionWeighting + attackingWeighting;
		// Weighted mean of Defending, Midfielding and the average of Attacking and Finishing,
		// rounded to a whole number.
		_activeRating = Mathf.Round((defensiveWeighting * Defending + possessionWeighting * Midfielding + attackingWeighting * (Attacking + Finishing)/2f)/total);
		
		// Wide positions (FB, WM, WF) gain 2 on the flanks (x below 4 or above 16) and lose 2 in
		// the centre; other positions do the reverse.
		if(IsWidePlayer()){
			if(pos.x < 4 || pos.x > 16){
				_activeRating += 2f;
			} else {
				_activeRating -= 2f;
			}
		} else if(pos.x > 3 && pos.x < 17) {
			_activeRating += 2f;
		} else {
			_activeRating -= 2f;
		}
	}

	//used for A.I club only
	public int GetGenericPlayerValuation () {
		int value;
		if (_currentClub == null) {
			value = 0;
		} else {
			float overallDifferenceFromClubRatingModifier = 0f;
			
			if (_squadStatus == SquadStatus.Prospects ) {
				// Prospects are valued on the mean of Overall and Potential. Others gain 0.04 per
				// point above the club rating or lose 0.06 per point below it, minus 0.08 per year
				// over 32, with a floor of 0.15 before the 0.8 scale.
				overallDifferenceFromClubRatingModifier = Mathf.Max(0.15f, 1f + ( (Overall + Potential)/2f - _currentClub.GetClubRating())*0.02f);
			} else if (Overall > _currentClub.GetClubRating()) {
				overallDifferenceFromClubRatingModifier = Mathf.Max(0.15f, 1f + (Overall - _currentClub.GetClubRating())*0.04f+Mathf.Min(0, 32-GetAge())*0.08f);
			} else {
				overallDifferenceFromClubRatingModifier = Mathf.Max(0.15f, 1f + (Overall - _currentClub.GetClubRating())*0.06f+Mathf.Min(0, 32-GetAge())*0.08f);
			}
			
			overallDifferenceFromClubRatingModifier *= 0.8f;
			
			switch (_squadStatus) {
			case SquadStatus.FirstString:
				// Value is average club wage × rating × modifier × a squad factor of 8, 6, 4 or 4;
				// players with no squad status are worth 0.
				value = (int)((_currentClub._financeController.GetAverageWage()*Overall)*overallDifferenceFromClubRatingModifier*8f);
				break;
			case SquadStatus.Reserves:
				value = (int)((_currentClub._financeController.GetAverageWage()*Overall)*overallDifferenceFromClubRatingModifier*6f);
				break;
			case SquadStatus.Prospects:
				value = (int)((_currentClub._financeController.GetAverageWage()*((Overall + Potential)/2f))*overallDifferenceFromClubRatingModifier*4f);
				break;
			case SquadStatus.Surplus:
				value = (int)((_currentClub._financeController.GetAverageWage()*Overall)*overallDifferenceFromClubRatingModifier*4f);
				break;
			default:
				value = 0;
				break;
			}
		}
		value = (int)Utils.RoundToSignificantFigure(value);
		return value;
	}

	public bool IsStarPlayer () {
		// A star has a rounded overall above 84 in the first string, or is at least 5 above the
		// club rating at any status; a player without a club never is.
		if (_currentClub != null && ( (GetRoundedOverallRating() > 84 && _squadStatus == SquadStatus.FirstString)
			|| GetRoundedOverallRating () >= _currentClub.GetClubRating () + 5 ) ) {
			return true;
		}
		
		return false;
	}

	//This method determines the minimum transfer fee a club will accept for this player, and is based on the value of the player relative to the club's rating
	public int GetMinTransferFee (bool listed = false) {
		int value;
		if (_currentClub == null) {
			value = 0;
		} else {
			float overallDifferenceFromClubRatingModifier = 0f;

			if (_squadStatus == SquadStatus.Prospects ) {
				// Same shape as GetGenericPlayerValuation, but the age penalty starts after 30 and
				// the floor is 0.05. Overall 70 at a club rated 65, age 32, gives 1 + 0.2 - 0.16 =
				// 1.04, then × 0.8 = 0.832.
				overallDifferenceFromClubRatingModifier = Mathf.Max(0.05f, 1f + ( (Overall + Potential)/2f - _currentClub.GetClubRating())*0.02f);
			} else if (Overall > _currentClub.GetClubRating()) {
				overallDifferenceFromClubRatingModifier = Mathf.Max(0.05f, 1f + (Overall - _currentClub.GetClubRating())*0.04f+Mathf.Min(0, 30-GetAge())*0.08f);
			} else {
				overallDifferenceFromClubRatingModifier = Mathf.Max(0.05f, 1f + (Overall - _currentClub.GetClubRating())*0.06f+Mathf.Min(0, 30-GetAge())*0.08f);
			}

			overallDifferenceFromClubRatingModifier *= 0.8f; //Overall Multipier

			switch ( _squadStatus ) {
			case SquadStatus.FirstString:
				float starFactor = 1f;
				if (IsStarPlayer()) {
					starFactor = 1.5f;
				}
				
				// Listed players are cheaper: first string 6 instead of 8, reserves 5 instead of
				// 6, prospects 4 instead of 5, surplus 2.5 instead of 4. Stars multiply by 1.5
				// (1.4 in reserves). The example above, unlisted, in the first string and a star,
				// with average wage 1000: 1000 × 70 × 0.832 × 8 × 1.5 = 698880 before rounding.
				if(listed) {
					value = (int)((_currentClub._financeController.GetAverageWage()*Overall)*overallDifferenceFromClubRatingModifier*6f*starFactor);
				} else {
					value = (int)((_currentClub._financeController.GetAverageWage()*Overall)*overallDifferenceFromClubRatingModifier*8f*starFactor);
				}
				break;
			case SquadStatus.Reserves:
				float starFactor2 = 1f;
				if (IsStarPlayer()) {
					starFactor2 = 1.4f;
				}
				
				if(listed) {
					value = (int)((_currentClub._financeController.GetAverageWage()*Overall)*overallDifferenceFromClubRatingModifier*5f*starFactor2);
				} else {
					value = (int)((_currentClub._financeController.GetAverageWage()*Overall)*overallDifferenceFromClubRatingModifier*6f*starFactor2);
				}
				break;
			case SquadStatus.Prospects:
				if(listed) {
					value = (int)(_currentClub._financeController.GetAverageWage()*((Overall + Potential)/2f)*overallDifferenceFromClubRatingModifier*4f);
				} else {
					value = (int)(_currentClub._financeController.GetAverageWage()*((Overall + Potential)/2f)*overallDifferenceFromClubRatingModifier*5f);
				}
				break;
			case SquadStatus.Surplus:
				float starFactor3 = 1f;
				if (IsStarPlayer()) {
					starFactor3 = 1.5f;
				}
				
				if(listed) {
					value = (int)((_currentClub._financeController.GetAverageWage()*Overall)*overallDifferenceFromClubRatingModifier*2.5f*starFactor3);
				} else {
					value = (int)((_currentClub._financeController.GetAverageWage()*Overall)*overallDifferenceFromClubRatingModifier*4f*starFactor3);
				}
				break;
			default:
				value = 0;
				break;
			}
		}
		
		value = (int)Utils.RoundToSignificantFigure(value);
		return value;
	}

	//This differs from the previous function because it accounts for how much longer a player has left on his contract. GetMinTransferFee is concerned with the player's overall value, not for this specific transfer
	public int GetMinFeeThatTheClubWillAccept () {
		// 24 months left gives 0.5 + 0.5 = 1.0 and 6 months gives 0.625; the result is clamped to
		// 0.5..1.25, and stars never go below 0.9. Months are whole 30-day blocks from
		// GetRemainingContractMonths.
		float monthsModifier = (GetRemainingContractMonths()/12f)/4f + 0.5f; 
		if ( IsStarPlayer() ) {
			monthsModifier = Mathf.Clamp(monthsModifier, 0.9f, 1.25f);
		} else {
			monthsModifier = Mathf.Clamp(monthsModifier, 0.5f, 1.25f);
		}
		float value = GetMinTransferFee(IsTransferListed()) * monthsModifier;
		// A listed player never costs more than his asking price.
		if (IsTransferListed() && value > ListedValue) {
			value = ListedValue;
		}
		
		// Rounded to the nearest 100.
		return RoundWage(value, 100f);
	}

	//This method determines the base value to a club, which is modified by AI released factors to determine the fee
	public int GetBaseValueToClub (Club club) {
		if(GetAge() < 21) {
			// Under 21 the value uses the mean of Overall and Potential with factor 3; older
			// players use Overall with factor 5. Max(-0.85) keeps the multiplier at 0.15 or above,
			// and the age term takes 0.05 per year over 29.
			return (int)((club._financeController.GetAverageWage()*((Overall + Potential)/2f))*(1f + Mathf.Max(-0.85f, ( (Overall + Potential)/2f - club.GetClubRating())*0.02f))*3f);
		}
		if (Overall > club.GetClubRating()) {
			return (int)((club._financeController.GetAverageWage()*Overall)*(1f + Mathf.Max(-0.85f, (Overall - club.GetClubRating())*0.03f+Mathf.Min(0, 29-GetAge())*0.05f))*5f);
		}
		return (int)((club._financeController.GetAverageWage()*Overall)*(1f + Mathf.Max(-0.85f, (Overall - club.GetClubRating())*0.05f+Mathf.Min(0, 29-GetAge())*0.05f))*5f);
	}

	public int GetRoundedOverallRating () {
		return Mathf.FloorToInt(Overall);
	}

	public int GetWageEstimateForClub(Club club) {
		if (Overall > club.GetClubRating()) {
			// Random bands make repeated calls differ. Above the club rating the wage rises 10–11
			// percent per rating point (capped at ×3); otherwise it moves 4.5–5 percent per point
			// (clamped 0.1..1.9). It is never below minPlayerWage.
			return Mathf.Max(minPlayerWage, (int)((club._financeController.GetAverageWage()*UnityEngine.Random.Range(1.24f, 1.28f))*Mathf.Clamp(1f + (float)(Overall-club.GetClubRating())*UnityEngine.Random.Range(0.1f, 0.11f), 0.1f, 3f)));
		} else {
			return Mathf.Max(minPlayerWage, (int)((club._financeController.GetAverageWage()*UnityEngine.Random.Range(1f, 1.05f))*Mathf.Clamp(1f+(float)(Overall-club.GetClubRating())*UnityEngine.Random.Range(0.045f, 0.05f), 0.1f, 1.9f)));
		}
	}

	public void GetNewMinimumAndAgentDemands (Club biddingClub, out int agentDemands, out int minWage) {
		float wageBase;
		float transferAttitude;
		float wageAdd1; //satisfactionWagePremium - the added wage split
		float wageAdd2; //adjusted wage premium

		// Own club, or a club he is loaned from: a renewal with modifier 1.1. Another club buying
		// a contracted player: 1.2. Free agents start from the minimum wage times nerf, which
		// falls from 2 at rounded overall 40 to 1 at 95, and keep the modifier the last call left.
		if (biddingClub == _currentClub || biddingClub._squadController.IsLoanedOutFromThisClub(this)) {
			wageBase = Wage * 1f;
			baseRatingModifier = 1.1f;
		} else if (_currentClub != null) {
			wageBase = Wage;
			baseRatingModifier = 1.2f;
		} else {
			float nerf = 2f - ( GetRoundedOverallRating() - 40f )/55f;
			wageBase = GetMinimumWage() * nerf;
		}

		// The rating gap to the bidder sets the attitude: overall 70 against a club of 65 gives
		// 0.25 and wageAdd1 0.083; adding 1.1 gives 1.35, inside the 1.2..2.5 clamp.
		transferAttitude = (GetRoundedOverallRating() - biddingClub.GetClubRating())*0.05f;
		transferAttitude = Mathf.Clamp(transferAttitude, -0.4f, 0.45f);
		wageAdd1 = transferAttitude / 3f;
		wageAdd1 = Mathf.Clamp(wageAdd1, 0.05f, 0.28f);
		
		transferAttitude += baseRatingModifier;
		if (biddingClub == _currentClub) {
			transferAttitude = Mathf.Clamp(transferAttitude, 1.2f, 2.5f);
		} else {
			transferAttitude = Mathf.Clamp(transferAttitude, 1.3f, 2.5f);
		}
		if (biddingClub == _currentClub || biddingClub._squadController.IsLoanedOutFromThisClub(this)) {
			// Adds the gap to the club's going rate divided by 1.75. For the own club this never
			// lowers the base; other bidders can lower it.
			wageAdd2 = GetWageEstimateForClub(biddingClub) - wageBase; //minus because its minus form player wage
			wageAdd2 /= 1.75f;
			if (wageAdd2 < 0f) {
				wageAdd2 = 0f;
			}
			wageBase += wageAdd2;
			wageBase *= (transferAttitude - 1f)/5f + 1f;
		} else {
			wageAdd2 = GetWageEstimateForClub(biddingClub) - wageBase;
			wageAdd2 /= 1.75f;
			wageBase += wageAdd2;
			wageBase *= (transferAttitude - 1f)/4f + 1f;
		}

		// Age 25 gives 3/50 + 1 = 1.06, clamped to 0.9..1.25; (28 - age) is an int converted by
		// the division by 50f.
		float ageModifier = (28 - GetAge())/50f + 1f;
		ageModifier = Mathf.Clamp(ageModifier, 0.9f, 1.25f);
		
		wageBase *= ageModifier;
		agentDemands = (int)(wageBase * transferAttitude);
		
		// Agent demand is at least 1.25 × the minimum wage, rounded to 100.
		agentDemands = RoundWage(Mathf.Max(agentDemands, (int)(GetMinimumWage()*1.25f)), 100f);
		
		if (biddingClub == _currentClub || biddingClub._squadController.IsLoanedOutFromThisClub(this)) {
			float satisfactionWagePremium = agentDemands - wageBase;
			// For own-club renewals, morale 80 adds no premium and morale 30 adds half the gap
			// between agent demand and base; above 80 the factor turns negative and lowers the
			// base.
			satisfactionWagePremium *= 0.8f - morale/100f;
			wageBase += satisfactionWagePremium; //adding the wage premium
		}
		
		// The minimum acceptable wage is at least (wageAdd1 + 0.65), so 0.70 to 0.93, of the agent
		// demand, and never below the minimum wage.
		float minWageModifier = wageAdd1 + 0.65f;
		int minWage1 = (int)Mathf.Max(agentDemands*minWageModifier, GetMinimumWage());
		wageBase = Mathf.Max(wageBase, minWage1); //clamping the wage above the minWage1 
		
		minWage = (int)Utils.RoundToSignificantFigure(wageBase);
		agentDemands = (int)Utils.RoundToSignificantFigure(agentDemands);
	}
	
	//This is the wage demands, used if this player is unhappy and wants a raise or wants to move on to a team
	public int GetDisgruntledWageDemand(Club interestedClub) {
		if (GetClub () == null) {
			return 0;
		}
		
		// Wage 2000 with an interested club rated 70 against a current club of 60: 1.4 + 0.5 =
		// 1.9, giving 3800 after rounding to 50. Players without a club return 0.
		float ratingsModifier = interestedClub.GetClubRating() - GetClub().GetClubRating(); //used to move the players wage bassed on the clubs ratings
		ratingsModifier *= 0.05f;
		return RoundWage (Wage * (1.4f + ratingsModifier), 50f);
	}
	
	private static int RoundWage(float wage, float roundBy) {
		// Rounds to the nearest multiple: 1234 by 100 gives 1200.
		wage = Mathf.Round(wage/roundBy) * roundBy;
		return (int)wage;
	}
	
	public float GetActiveRating() {
		// Falls back to Overall when no slot rating exists; a slot rating of exactly 0 is replaced
		// the same way.
		if(_activeRating == 0) {
			_activeRating = Overall;
		}
		
		return _activeRating;
	}

	/// <summary>
	/// Same weight curves as UpdateActiveRating, read for _lastActivePos or for a given row in the
	/// overloads below.
	/// </summary>
	public float GetDefensiveWeighting () {
		return 2f - (Mathf.Min(2.85f, Mathf.Pow(1.135f, Mathf.Max(_lastActivePos.y-7f, 0f)))-1f);
	}
	
	public float GetPossessionWeighting () {
		return 3f - (Mathf.Min(3.8f, Mathf.Pow(1.28f, Mathf.Max(Mathf.Abs(14f-_lastActivePos.y), 0f)))-1f);
	}
	
	public float GetAttackWeighting () {
		return 2f - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28f-(_lastActivePos.y+7f), 0f)))-1f);
	}
	
	public float GetDefensiveWeighting (float pos) {
		return 2f - (Mathf.Min(2.85f, Mathf.Pow(1.135f, Mathf.Max(pos-7f, 0f)))-1f);
	}
	
	public float GetPossessionWeighting (float pos) {
		return 3f - (Mathf.Min(3.8f, Mathf.Pow(1.28f, Mathf.Max(Mathf.Abs(14f-pos), 0f)))-1f);
	}
	
	public float GetAttackWeighting (float pos) {
		return 2f - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28f-(pos+7f), 0f)))-1f);
	}
	
	private bool IsWidePlayer () {
		// These three are the wide positions used for the flank adjustment and by SwitchPosition.
		if (Position == PlayingPosition.FB || Position == PlayingPosition.WM || Position == PlayingPosition.WF) {
			return true;
		}
		return false;
	}
	
	//Called when deciding who to select
	public int GetSelectionRating (PitchCoord loc, bool restPlayers) {
		//Defence Rating
		float defensiveWeighting = 2f - (Mathf.Min(2.85f, Mathf.Pow(1.135f, Mathf.Max(loc.y-7f, 0f)))-1f);
		
		//Possession Rating
		float possessionWeighting = 3f - (Mathf.Min(3.8f, Mathf.Pow(1.28f, Mathf.Max(Mathf.Abs(14f-loc.y), 0f)))-1f);
		
		//Attacking Rating
		float attackingWeighting = 2f - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28f-(loc.y+7f), 0f)))-1f);
		
		float total = defensiveWeighting + possessionWeighting + attackingWeighting;
		
		// Same weighted mean as UpdateActiveRating but × 100, with a flank adjustment of ±200, so
		// rating 70 becomes 7000 ± 200.
		float result = Mathf.Round((defensiveWeighting * Defending + possessionWeighting * Midfielding + attackingWeighting * ((Attacking + Finishing)/2f))/total*100f);
		
		if(IsWidePlayer()){
			if(loc.x < 4 || loc.x > 16) {
				result += 200f;
			} else {
				result -= 200f;
			}
		} else if(loc.x > 3 && loc.x < 17){
			result += 200f;
		} else {
			result -= 200f;
		}
		
		// _statModifier should be current (UpdateMatchModifiers) so that players compare fairly.
		result *= _statModifier;

		// Resting mode favours fitness and penalises sharpness and age: sharpness 80 takes 1600,
		// fitness 90 adds 1800 and age 25 takes 500.
		if (restPlayers) {
			result -= matchSharpness * 20;
			result += Fitness * 20f;
			result -= GetAge() * 20;
		}

		// A player out of his position for the formation slot loses 300, about 3 rating points on
		// this scale.
		if (FormationManager.GetPosForPitchCoord(loc) != Position ) {
			return (int)(result - 300f);
		} else {
			return (int)(result);
		}				
	}

	public void GenerateAsNewPlayer(float targetPotential, PlayerRole targetRole, bool myClub = false, int age = 17) {
		// Target potential is clamped to 45..90.
		if (targetPotential > 90f) {
			targetPotential = 90f;
		}
		if (targetPotential < 45f) {
			targetPotential = 45f;
		}

		const float offSet = 2f;
		const float maxSkills = 35f;
		const float minSkills = 15f;
		const float maxAdd = 5f;
		const float maxAdd2 = 6f;
		const float maxSub2 = 5f;
		const float maxSub3 = 6f;
		const float maxSub4 = 1f;

		switch (targetRole) {
		case PlayerRole.GoalKeeper :
			// The role's main stat is drawn near the target and the others from it; float
			// Random.Range includes both ends. Outfield stats of keepers, and goalkeeping of
			// outfielders, fall in 15..35.
			Goalkeeping = UnityEngine.Random.Range(targetPotential-maxSub3, targetPotential+maxAdd); 
			Defending = UnityEngine.Random.Range(minSkills, maxSkills);
			Midfielding = UnityEngine.Random.Range(minSkills, maxSkills);
			Attacking = UnityEngine.Random.Range(minSkills, maxSkills);
			Finishing = UnityEngine.Random.Range(minSkills, maxSkills);
			break;
		case PlayerRole.Defender :
			Goalkeeping = UnityEngine.Random.Range(minSkills, maxSkills); 
			Defending = UnityEngine.Random.Range(targetPotential-offSet, targetPotential+maxAdd2);
			Midfielding = UnityEngine.Random.Range(Defending*0.4f, Defending-maxSub4);
			Attacking = UnityEngine.Random.Range(Defending*0.4f, Defending-maxSub2);
			Finishing = UnityEngine.Random.Range(Defending*0.4f, Defending-maxSub2);
			break;
		case PlayerRole.Midfielder :
			Goalkeeping = UnityEngine.Random.Range(minSkills, maxSkills); 
			Midfielding = UnityEngine.Random.Range(targetPotential-offSet, targetPotential+maxAdd2);
			Defending = UnityEngine.Random.Range(Midfielding*0.3f, Midfielding-maxSub4);
			Attacking = UnityEngine.Random.Range(Midfielding*0.3f, Midfielding-maxSub4);
			Finishing = UnityEngine.Random.Range(Attacking-maxSub2, Mathf.Min(Attacking+maxSub2, Midfielding-maxSub4));
			break;
		case PlayerRole.Forward :
			Goalkeeping = UnityEngine.Random.Range(minSkills, maxSkills);
			Attacking = UnityEngine.Random.Range(targetPotential-offSet, targetPotential+maxAdd2);
			Finishing = UnityEngine.Random.Range(targetPotential-offSet, targetPotential+maxAdd2);
			
			float localAvg = (Attacking + Finishing)/2f;
			
			Defending = UnityEngine.Random.Range(localAvg*0.4f, localAvg-maxSub2);
			Midfielding = UnityEngine.Random.Range(localAvg*0.4f, localAvg-maxSub4);
			break;
		}

		if (targetRole == PlayerRole.GoalKeeper) {
			Position = PlayingPosition.GK;
			Potential = Goalkeeping + offSet;
		} else {
			//Pick a role based on max rating
			float[] positionsY = new float[7] {6, 8, 12, 14, 16, 19, 21};
			// Tries the rows 6, 8, 12, 14, 16, 19 and 21, the same rows GetRatingForPosition uses
			// for CB, FB, CDM, CM, CAM, WF and CF, and keeps the best weighted rating.
			float maxRating = 0f;
			int index = 0;
			for(int i = 0; i < positionsY.Length; i++) {

				float defensiveWeighting = 2f - (Mathf.Min(2.85f, Mathf.Pow(1.135f, Mathf.Max(positionsY[i]-7f, 0f)))-1f);
				
				float possessionWeighting = 3f - (Mathf.Min(3.8f, Mathf.Pow(1.28f, Mathf.Max(Mathf.Abs(14f-positionsY[i]), 0f)))-1f);
				
				float attackingWeighting = 2f - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28f-(positionsY[i]+7f), 0f)))-1f);
				
				float total = defensiveWeighting + possessionWeighting + attackingWeighting;
				
				float rating = (defensiveWeighting * Defending + possessionWeighting * Midfielding + attackingWeighting * (Attacking + Finishing)/2f)/total;
				
				// Strict > keeps the earliest row on ties, and the index stays 0 if no rating is
				// above 0.
				if (rating > maxRating) {
					maxRating = rating;
					index = i;
				}
			}
			
			switch(index) {
			case 0: 
				// Row 0 becomes a full back 3 times in 7, row 3 a wide midfielder 3 in 8, row 4 a
				// wide player 1 in 4 (WF when the attack average beats Midfielding), and row 6 a
				// wide forward 3 in 8.
				if (UnityEngine.Random.Range(0, 7) < 3) {
					Position = PlayingPosition.FB; 
				} else {
					Position = PlayingPosition.CB; 
				}
				break;
			case 1: 
				Position = PlayingPosition.FB;
				break;
			case 2: 
				Position = PlayingPosition.CDM; 
				break;
			case 3: 
				if (UnityEngine.Random.Range(0, 8) < 3) {
					Position = PlayingPosition.WM; 
				} else {
					Position = PlayingPosition.CM; 
				}
				break;
			case 4: 
				if (UnityEngine.Random.Range(0, 4) == 0) {
					if ( (Attacking + Finishing)/2f > Midfielding) {
						Position = PlayingPosition.WF;
					} else {
						Position = PlayingPosition.WM;
					}
				} else {
					Position = PlayingPosition.CAM; 
				}
				break;
			case 5: 
				Position = PlayingPosition.WF; 
				break;
			case 6:
				if (UnityEngine.Random.Range(0, 8) < 3) {
					Position = PlayingPosition.WF; 
				} else {
					Position = PlayingPosition.CF; 
				}
				break;	
			}
			
			// Potential becomes the rating, before the nerf, at the chosen position, flank
			// adjustment included.
			Potential = GetRatingForPosition(Position);
		}
		
		DateTime dob = DateManager.GetDate();
		// Goes back age years of 365 days plus 50 to 299 more days.
		dob = dob.AddDays(-(365*age + UnityEngine.Random.Range(50, 300)));
		DateOfBirth = dob.ToString("M/d/yyyy");      
		// Forces GetAge and GetGrowthMonth to parse the new date.
		_dobInitialised = false;
		
		//Nerf stats down to Overall & Potential
		float correctionFactor = 0f;
		// One factor for all stats keeps their proportions. Overall = (Potential - 2) × factor +
		// 2, so Potential 70 with factor 0.7 gives 49.6; ApplyGrowth scales around the same offset
		// of 2.
		correctionFactor = UnityEngine.Random.Range(0.55f, 0.85f);
		Goalkeeping *= correctionFactor;
		Defending *= correctionFactor;
		Midfielding *= correctionFactor;
		Attacking *= correctionFactor;
		Finishing *= correctionFactor;

		Overall = (Potential - offSet) * correctionFactor + offSet;
		
		//Young player stats
		_cumulativeGrowth = 0;
		Wage = 0;
		Fitness = 100f;
		
		Morale = UnityEngine.Random.Range(70, 81);
		MoraleChange = 0;
		
		Aggression = UnityEngine.Random.Range(20, 100);
		PreferredPlaystyle = (sbyte)UnityEngine.Random.Range(1, 5);
		// Starting as a free agent (159) lets ApplyGrowth(int) run and gives coaching level
		// Potential - 10, so the coaching ratio there is 1.
		ClubID = 159;
		_currentClub = null;
		
		// Replays monthly growth from month 192, the first bracket of GetGrowthPercent, up to the
		// current growth month, so older generated players arrive more developed.
		for (int i = 192; i < GetGrowthMonth(); i++) {
			ApplyGrowth (i);
		}
		
		_avatarID = Avatar.GetRandomSeed(0, 0);
		
		_potentialScouted = false;
		
		// PlayerName must already hold at least one character; its first character is replaced by
		// a random letter.
		PlayerName = Utils.GetRandomLetter().ToString() + PlayerName.Substring(1);
		
		TransferState = 0;
		
		ResetSeasonStats();
	}
	
	public void ApplyGrowth() {
		// Skips players counting down from retirement (-4..-1).
		if(ClubID < 0 && ClubID > -5 ) {
			return;
		}
		
		int growthMonth = GetGrowthMonth();
		
		//Grown to old
		if (growthMonth > 360) {
			//Distribute the stat nerf over all of the stats (effectively dividing each of them by the same number)
			Overall = ((Overall - 2f)*0.9975f)+2f;
			// Past growth month 360 (30 years by GetGrowthMonth's count) Overall and every stat
			// lose 0.25 percent per call, keeping the stats in proportion to Overall - 2.
			Goalkeeping *= 0.9975f;
			Defending *= 0.9975f;
			Midfielding *= 0.9975f;
			Attacking *= 0.9975f;
			Finishing *= 0.9975f;
			return;
		}

		// Fully grown players who have not reached the decline stage stop here.
		if ( _cumulativeGrowth >= 1f ) {
			return;
		}

		float coachingLevel = 0f;
		if (_currentClub == null) {
			if (ClubID == -10 && GameController.Instance.GetMyClub() != null) {
				coachingLevel = GameController.Instance.GetMyClub()._staffController.GetCoachingLevel();
			} else {
				// Without a club the level is Potential - 10, making the coaching ratio below
				// exactly 1; user youth use the coaching of the user's club.
				coachingLevel = Potential - 10f;
			}
		} else {
			coachingLevel = _currentClub._staffController.GetCoachingLevel();
		}

		// Overall is treated as start + span × _cumulativeGrowth, reaching Potential at 1. Solving
		// for the span: Potential 80, Overall 60 and growth 0.5 give span 40 and start 40.
		float thisGrowth = (Potential - Overall) / (1f - _cumulativeGrowth);

		if(thisGrowth <= 0) {
			thisGrowth = 0;
			_cumulativeGrowth = 1f;
			return;
		}

		float newPotential = Potential - thisGrowth;
		// The start is floored at 55 percent of Potential: in that example 40 becomes 44 and the
		// span 36, and growth is recomputed as (60 - 44)/36 = 0.444 so that Overall is unchanged.
		if (newPotential < Potential*0.55f) {
			newPotential = Potential*0.55f;
			thisGrowth = Potential - newPotential;
		}

		//This is the new cumulative growth (the cumulative growth is capped so that the player's overall never surpasses his potential)
		_cumulativeGrowth = Mathf.Clamp( (Overall - newPotential)/thisGrowth, 0f, 1f);
		// Adds coaching ratio × the month's percent: with ratio 1 and 0.0125, growth becomes 0.457
		// and Overall 44 + 36 × 0.457 = 60.45.
		_cumulativeGrowth += coachingLevel / (Potential - 10f) * GetGrowthPercent(growthMonth);

		if (_cumulativeGrowth > 1f) {
			_cumulativeGrowth = 1f;
		}

		if ( float.IsNaN(_cumulativeGrowth) ) {
			Debug.LogException(new Exception("Cumulative growth is not a number"));
			return;
		}

		// Stats scale with Overall - 2: here 58.45/58 ≈ 1.0078.
		float statGrowthModifier = (newPotential + thisGrowth*_cumulativeGrowth - 2f)/(Overall - 2f);
		Overall = newPotential + thisGrowth*_cumulativeGrowth;

		Goalkeeping *= statGrowthModifier;
		Defending *= statGrowthModifier;
		Midfielding *= statGrowthModifier;
		Attacking *= statGrowthModifier;
		Finishing *= statGrowthModifier;
	}
	
	public void ApplyGrowth(int month) {
		// Unlike ApplyGrowth(), this also skips ClubID 0, and it has no start floor or decline
		// stage.
		if(ClubID <= 0 && ClubID > -5 || _cumulativeGrowth >= 1f) {
			return;
		}
		
		float coachingLevel = 0f;
		if (_currentClub == null) {
			coachingLevel = Potential - 10f;
		} else {
			coachingLevel = _currentClub._staffController.GetCoachingLevel();
		}

		//Attempt to apply the growth until the player reaches his potential
		float thisGrowth = (Potential - Overall) / (1f - _cumulativeGrowth);

		// With Overall above Potential the span is 0, so Overall is set to Potential and the stats
		// shrink in proportion.
		if(thisGrowth < 0) {
			thisGrowth = 0;
		}
		
		float newPotential = Potential - thisGrowth;

		_cumulativeGrowth += coachingLevel / (Potential - 10f) * GetGrowthPercent(month);
		
		if (_cumulativeGrowth > 1f) {
			_cumulativeGrowth = 1f;
		}
								
		float statGrowthModifier = (newPotential + thisGrowth*_cumulativeGrowth - 2f)/(Overall - 2f);
		Overall = newPotential + thisGrowth*_cumulativeGrowth;
		
		Goalkeeping *= statGrowthModifier;
		Defending *= statGrowthModifier;
		Midfielding *= statGrowthModifier;
		Attacking *= statGrowthModifier;
		Finishing *= statGrowthModifier;
	}

	private float GetGrowthPercent (int growthMonth) {
		// Growth month / 12 - 16 picks a one-year bracket: 208 gives 17, bracket 1, 0.0125.
		// Brackets outside 0..13, including months below 192, give -0.0025, which makes growth
		// negative.
		switch (growthMonth / 12 - 16) {
		case 0: return 0.0125f;
		case 1: return 0.0125f;
		case 2: return 0.015833333f;
		case 3: return 0.0125f;
		case 4: return 0.0125f;
		case 5: return 0.0075f;
		case 6: return 0.0033333334f;
		case 7: return 0.0025f;
		case 8: return 0.0016666667f;
		case 9: return 0.008333334f;
		case 10: return 0.000417f;
		case 11: return 0.000417f;
		case 12: return 0.000417f;
		case 13: return 0.000417f;
		default: return -0.0025f;
		}
	}
	
	public float GetPositionalEffectiveness (PlayingPosition pos) {
		return GetRatingForPosition(pos)/Overall;
	}
	
	//Return the stat modified rating for the position
	public float GetRatingForPosition (PlayingPosition pos) {
		return GetRatingForPosition(pos, false);
	}

	public void SwitchPosition (PlayingPosition newPos) {
		bool preWide = IsWidePlayer();
		// When the new position is on the same side (wide or central) as the current one, the
		// strongest area loses points and the others gain; on a tie no branch matches and only the
		// position changes. Crossing between wide and central costs 2 from Defending, Midfielding
		// and Attacking.
		if ((newPos == PlayingPosition.FB || newPos == PlayingPosition.WM || newPos == PlayingPosition.WF) == preWide) {
			float def = Defending;
			float pos = Midfielding;
			float atk = (Attacking + Finishing)/2f;
			
			if (def > pos && def > atk) {
				Defending -= 5f;
				Midfielding += 3f;
			} else if (pos > def && pos > atk) {
				Midfielding -= 5f;
				Defending += 3f;
				Attacking += 6f;
			} else if (atk > pos && atk > def) {
				Attacking -= 10f;
				Midfielding += 3f;
			}
			
			Position = newPos;
		} else {
			Defending -= 2f;
			Midfielding -= 2f;
			Attacking -= 2f;
			
			Position = newPos;
		}
	}

	//This differs from GetRatingForLocation by returning the rating the player should get to that position given his role (a CD should get his Defending stat, rather than his average of the 3 in center defense not just D, but M and A too
	public float GetRatingForPosition (PlayingPosition pos, bool withMods) {
		switch(pos) {
			case PlayingPosition.GK:
				return Goalkeeping + 2f;
			case PlayingPosition.CB:
				// Each position is rated at a fixed pitch point; the wide ones sit at x 3, where
				// wide players get the flank adjustment.
				return GetRatingForLocation(new PitchCoord(10, 6), withMods);
			case PlayingPosition.FB:
				return GetRatingForLocation(new PitchCoord(3, 8), withMods);
			case PlayingPosition.CDM:
				return GetRatingForLocation(new PitchCoord(10, 12), withMods);
			case PlayingPosition.CM:
				return GetRatingForLocation(new PitchCoord(10, 14), withMods);
			case PlayingPosition.WM:
				return GetRatingForLocation(new PitchCoord(3, 15), withMods);
			case PlayingPosition.CAM:
				return GetRatingForLocation(new PitchCoord(10, 16), withMods);
			case PlayingPosition.WF:
				return GetRatingForLocation(new PitchCoord(3, 19), withMods);
			case PlayingPosition.CF:
				return GetRatingForLocation(new PitchCoord(10, 21), withMods);
			default:
				return 0;
		}
	}
	
	//This method is used for selecting who to play in what position
	public float GetRatingForLocation(PitchCoord loc) {
		return GetRatingForLocation(loc, false);
	}
	
	public float GetRatingForLocation(PitchCoord loc, bool withMods) {
		if(loc.y == 0) {
			return Goalkeeping + 2f;
		}
		
		float defensiveWeighting = 2f - (Mathf.Min(2.85f, Mathf.Pow(1.135f, Mathf.Max(loc.y - 7f, 0f)))-1f);
		
		float possessionWeighting = 3f - (Mathf.Min(3.8f, Mathf.Pow(1.28f, Mathf.Max(Mathf.Abs(14f - loc.y), 0f)))-1f);
		
		float attackingWeighting = 2f - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28f - (loc.y + 7f), 0f)))-1f);
		
		float total = defensiveWeighting + possessionWeighting + attackingWeighting;
		
		// Same weighted mean as UpdateActiveRating, left unrounded.
		float result = (defensiveWeighting * Defending + possessionWeighting * Midfielding + attackingWeighting * (Attacking + Finishing)/2f)/total;
		
		if(IsWidePlayer()){
			if(loc.x < 4 || loc.x > 16){
				result += 2f;
			} else {
				result -= 2f;
			}
		} else if(loc.x > 3 && loc.x < 17){
			result += 2f;
		} else {
			result -= 2f;
		}
		
		if(withMods) {
			return result * _statModifier;
		}
		return result;
	}
	
	private int GetGrowthMonth () {
		if (_dobInitialised == false) {
			_dobInitialised = DateTime.TryParse(DateOfBirth, DataManager.DateCulture, System.Globalization.DateTimeStyles.None, out _dob);
		}

		// Months since birth plus one: born in month 3 and now month 6, seventeen years on, gives
		// 13 - 3 + 6 + 16·12 = 208 against 207 months of age.
		return 13 - _dob.Month + DateManager.GetDate().Month + (Mathf.Max(0, DateManager.GetDate().Year - _dob.Year)-1) * 12; //13 - PlayerMonth + CurrentMonth + (Year Minus Year - 1) * 12
	}

	public void SuspendPlayer(int matchCount, bool includesCurrentMatch, int dueToNumYellowCards = 0) {
		// Mail goes out only when the ban runs past the current match: any ban given between
		// matches, or more than one match when the current one counts. Current-match bans report
		// matchCount - 1; yellow-card bans report the count and the yellows. The ban is always
		// added.
		if (matchCount > 0 && includesCurrentMatch == false || matchCount > 1) {
			if (_currentClub != null && _currentClub == GameController.Instance.GetMyClub()) {
				if (includesCurrentMatch) {
					MailManager.AddMail(Mail.MailType.PlayerSuspended, ScriptLocalization.The_Board, 3, 0, -1, this, null, null, matchCount - 1, null, 0, 0, 0, 0);
				} else {
					MailManager.AddMail(Mail.MailType.PlayerSuspendedManyYellows, ScriptLocalization.The_Board, 3, 0, -1, this, null, null, matchCount, null, dueToNumYellowCards, 0, 0, 0);
				}
			}
		}
		_banDuration += (sbyte)matchCount;
	}
	
	//Called on every fixture add
	public void DecrementSuspension() {
		// Floors at 0 and warns when called on a player who is not suspended.
		_banDuration--;
		if (_banDuration < 0) {
			Debug.LogWarning("Decrementing suspension of unsuspended player");
			_banDuration = 0;
		}
	}
	
	public bool IsSuspended() {
		return _banDuration > 0;
	}
	
	public int GetBanDuration() {
		return _banDuration;
	}

	public bool IsPlayerAttractedToNewContract () {
		// A player on loan to the user's club counts as belonging to it. Only the user's club can
		// attract a renewal, and never one from a player who refuses to renew.
		Club relevantClub;
		Club myClub = GameController.Instance.GetMyClub();
		if (myClub != null && myClub._squadController.IsLoanedOutFromThisClub(this)) { //if they're on loan to this my club
			relevantClub = myClub;
		} else {
			relevantClub = _currentClub;
		}
		
		//If the player is a free agent then he is not attracted to a contract offer
		if(DataManager.Instance.CurrentUser == null || relevantClub == null || relevantClub != myClub || _wontRenew) {
			return false;
		}
		
		Staff manager = relevantClub.GetStaffMember(StaffType.Manager);
		if(manager != null && morale >= 20f) {
			//Reputation and club morale play a big factor in whether the player is interested in a transfer or not
			float averageRep = DataManager.Instance.CurrentUser.GetRating() + relevantClub.GetClubRating() * 2f + manager.Rating * 3f;
			// (user 60 + 2 × club 60 + 3 × manager 66)/6 = 63; facilities 1 and 2.5 more give
			// 66.5, and morale 70 adds 3 for 69.5. An active rating of 69.5 or less accepts.
			averageRep /= 6f;
			averageRep += relevantClub.GetFacilitiesReputation() + 2.5f;
			averageRep += (morale - 50f) * 0.15f;
			
			//Check if the attractiveness of the team is strong enough
			if(GetActiveRating() <= averageRep) {
				return true;
			}
		}
		return false;
	}
	
	public bool IsPlayerAttractedToClub (Club interestedClub) {
		// Attracted when the rounded overall is at or below attractiveness;
		// CanPlayerBePersuadedToJoinClub allows 2 more.
		if (DataManager.Instance.CurrentUser != null && interestedClub != null && GetRoundedOverallRating() <= GetAttractiveness(interestedClub) ) {
			return true;
		}
		return false;
	}
	
	public bool CanPlayerBePersuadedToJoinClub (Club interestedClub) {
		if (DataManager.Instance.CurrentUser != null && interestedClub != null && GetRoundedOverallRating () <= GetAttractiveness (interestedClub) + 2f) {
			return true;
		} else {
			return false;
		}
	}
	
	public bool IsPlayerLoanable () {	
		if (_currentClub == null || IsTransferListed () == false || IsOnLoan () || (GetRemainingContractDays () > 365 && GetAge () > 20)) {
			return false;
		}
		return true;
	}
	
	public Color GetAttractedColour (Club interestedClub) {
		if (IsPlayerAttractedToClub(interestedClub)) {
			if (GetRoundedOverallRating () <= GetAttractiveness (interestedClub) - intesrestedRange) {
				return veryInterested;
			} else {
				// Blends between the colours: attractiveness 70, range 2 and Overall 69.4 give
				// rounded 69 > 68, so (69.4 - 68)/2 = 0.7, which is 70 percent of the way toward
				// notInterested.
				float rangeallowed = Overall - ((GetAttractiveness (interestedClub) - intesrestedRange));
				rangeallowed /= intesrestedRange;
				return veryInterested - rangeallowed * (veryInterested - notInterested);
			}
		} else {
			return notInterested;
		}
	}
	
	public bool IsPlayerLoanableByClub (Club interestedClub, bool includeUnlistedProspects = true) {
		if (GameController.IsTransferWindowOpen() == false) {
			return false;
		}
		
		if (includeUnlistedProspects) {
			// Prospects can be loaned unlisted when includeUnlistedProspects is set. Others must
			// be listed, not already on loan, and not over 20 with more than a year left.
			if (IsTransferListed () || _squadStatus != SquadStatus.Prospects) {//youth players must be transfer listed unless they are specified as prospects
				if (_currentClub == null || IsTransferListed () == false || IsOnLoan () || (GetRemainingContractDays () > 365 && GetAge () > 20)) {
					return false;
				}
			} else {
				if (_currentClub == null || IsOnLoan ()) {
					return false;
				}
			}
		} else {
			if (_currentClub == null || IsTransferListed () == false || IsOnLoan () || (GetRemainingContractDays () > 365 && GetAge () > 20)) {
				return false;
			}
		}
		
		if (DataManager.Instance.CurrentUser != null && interestedClub != null && GetRoundedOverallRating () <= GetAttractiveness (interestedClub) + 2f) {
			return true;
		}
		return false;
	}
	
	private float GetAttractiveness (Club club) {
		Staff manager = club.GetStaffMember(StaffType.Manager);
		if (club != null && manager != null) {
			float averageRep = club.GetClubAttractiveness();
			int playerModifier = 0;
			if (GetAge() > 28) {
				// Int division truncates toward zero: age 33 gives +2, age 20 gives -1, and ages
				// 24 to 29 give 0.
				playerModifier = (GetAge () - 28) / 2;
			} else if (GetAge () < 28) {
				playerModifier = (GetAge () - 28) / 5;
			}
			averageRep += playerModifier;
			return averageRep;
		}
		return 0;
	}
	
	public string GetContractStatusString () {
		// Checked in order of priority: free agent, on loan, listed, retiring, refusing to renew
		// (inside the deadline window or flagged), under 12 months left, otherwise under contract.
		if (_currentClub == null) {
			return ScriptLocalization.FreeAgent;
		} else if (IsOnLoan ()) {
			return ScriptLocalization.OnLoan;
		} else if (IsTransferListed ()) {
			return ScriptLocalization.Transferlisted;
		} else if (_retiring) {
			return ScriptLocalization.Retiring;
		} else if (GetRemainingContractDays () < GetDaysToContractDeadline () || _wontRenew) {
			return ScriptLocalization.Won_tRenew;
		} else if (GetRemainingContractMonths () < 12) {
			return ScriptLocalization.ContractExp;
		} else {
			return ScriptLocalization.Undercontract;
		}	
	}
}
