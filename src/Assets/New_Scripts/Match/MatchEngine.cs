/*
 * Simulates a football match as discrete ticks between a home squad (_teams[0]) and an away squad
 * (_teams[1]), either live or all at once in QuickSimFixture; live play runs one tick per Unity
 * frame once enough real time has passed. Live play needs PrepFixture, then StartMatch; Update
 * then calls MatchFrame, which counts possession, calls MatchUpdate, advances _matchTicks, and
 * handles injury time, half-time, extra time and the penalty shootout. MatchUpdate first resolves
 * any pending kickoff, free kick, penalty, rebound or corner, then substitutions, fitness and
 * injuries, and otherwise picks an Action_ method from the ball's depth, which leads to
 * CheckForChallenge, Shoot or Cross. The ball position is stored in the frame of the team in
 * possession, with y 0 at its own goal and 28 at the opponent's, and it is mirrored on every
 * turnover. Outcomes are announced through the public System.Action fields, and MatchEnded writes
 * the result to the fixture, clubs, squads and user records.
 */
using UnityEngine;

public class MatchEngine : MonoBehaviour {
	/// <summary>
	/// Index of the side in possession, 0 for home and 1 for away; SwitchPossession changes it on
	/// turnovers, the shootout code and the forced-loss setup also set it, and OOPIndex returns the
	/// other side.
	/// </summary>
	public int _teamOnBall { get; private set;}
	/// <summary>
	/// Pitch depth in zones: y runs 0..28, so PitchLength - 1 is the far goal line and PitchLength
	/// - y is the shot distance used by the Action_ methods.
	/// </summary>
	const int PitchLength = 29;
	/// <summary>
	/// Fouls since the last half-time whistle; they lengthen the injury time added in MatchFrame
	/// and are reset when that injury time runs out.
	/// </summary>
	int _foulsInHalf = 0;

	//Selectable Properties
	const int Defending = 1;
	/// <summary>
	/// Defending, Midfielding, Attacking and Finishing are bit flags for SelectPlayer: each set bit
	/// adds the matching player rating to a candidate's weight, so Defending | Finishing would sum
	/// two ratings.
	/// </summary>
	const int Midfielding = 2;
	const int Attacking = 4;
	const int Finishing = 8;

	
	/// <summary>
	/// Previous ball holder, used by GoalScored to credit assists on short shots; only the
	/// PitchCoord overload of SwitchPossession updates it.
	/// </summary>
	Player _lastPlayer;
	/// <summary>
	/// Player currently on the ball; passes, shots and crosses start from this player.
	/// </summary>
	Player _currentPlayer;
	/// <summary>
	/// Ball position in the frame of the team in possession, x 0..20 across and y 0..28 toward the
	/// opponent's goal; GetBallPos converts it to the home frame.
	/// </summary>
	PitchCoord _ballLoc;
	/// <summary>
	/// Ticks of counter-attack advantage left after a turnover: set from the new attacking side's
	/// play style and reduced each MatchUpdate. While it is above zero, GetSquadModifier scales the
	/// side without the ball by 0.95.
	/// </summary>
	int _activeCounter;
	
	/// <summary>
	/// Each event field is checked for null before it is invoked, so any of them may be left
	/// unassigned.
	/// </summary>
	public System.Action MatchUpdated_Event;
	public System.Action MatchEnded_Event;
	public System.Action<int> EndOfHalf_Event;
	public System.Action EndOfMatch_Event;
	public System.Action PenaltyShootout_Event;
	public System.Action Kickoff_Event;
	public System.Action<int> CornerGiven_Event;
	public System.Action<Player> PlayerInjured_Event;
	public System.Action<Player, bool, ShotType> ShotMade_Event;	//Player, OnTarget
	public System.Action<Player, ShotType> GoalScored_Event;
	public System.Action<bool, int, Player, Player> FoulEvent;	//PenGiven, Card, Foul, Player
	public System.Action<Player, Player> SubstitutionEvent;
	public System.Action<Club, GamePlan, bool> GamePlan_Event;
	public System.Action<Player> CornerTaken_Event;
	public System.Action<Player, bool> KeeperSave_Event;
	public System.Action<Player> Cross_Event;
	public System.Action<MatchSquad, MatchSquad, int> QuietCommentaryEvent;
	public System.Action SkipMatch_Event;

	/// <summary>
	/// Phases of attack chosen from the ball's y by GetAreaForZone; each maps to one Action_ method
	/// in MatchUpdate.
	/// </summary>
	public enum ActionArea {
		Defense,
		Possession,
		Penetrate,
		AttackingLong,
		AttackingMid,
		CrossLong,
		AttackingShort,
		CrossShort,
		Shooting
	}
	/// <summary>
	/// One tick is six match seconds, so 900 ticks make 90 minutes and 10 ticks make one displayed
	/// minute; HalfTime adds ExtraTimeDur when extra time is needed.
	/// </summary>
	int MatchDur = 900;	//Ticks, not minutes
	/// <summary>
	/// Two extra-time halves of 150 ticks each, matching the 900, 1050 and 1200 boundaries used in
	/// HalfTime.
	/// </summary>
	int ExtraTimeDur = 300;
	/// <summary>
	/// Reaching it the first time only starts injury time and pushes it later; reaching it again
	/// calls HalfTime, which sets the next boundary.
	/// </summary>
	int _halfTime = 450; //When next half-time event will occur (In ticks)
	float _realMatchLength = 150f;	//Full length of match in seconds
	int _speedModifier = 1;

	//Booleans
	byte _hGoals = 0;
	/// <summary>
	/// Goal counters for home (above) and away; GoalScored also increments them for shootout
	/// penalties, alongside the fixture's penalty tallies.
	/// </summary>
	byte _aGoals = 0;
	/// <summary>
	/// Set only by PrepFixture; StartMatch does nothing until it is true.
	/// </summary>
	bool _matchPrepped;
	/// <summary>
	/// Gates Update and the SkipToEnd loop; MatchEnded clears it, which is how a live match stops.
	/// </summary>
	bool _matchActive;
	/// <summary>
	/// These four flags mark a pending follow-up action; MatchUpdate serves at most one per tick,
	/// in the order free kick, penalty, rebound, corner, after any pending kickoff.
	/// </summary>
	bool _freekickGiven = false;
	bool _penaltyGiven = false;
	bool _cornerGiven = false;
	bool _reboundShot = false;
	bool _isHalfTime = false;
	/// <summary>
	/// True between reaching _halfTime and reaching the extended boundary; while it is set,
	/// GetMatchTime holds at the period end and the time strings show stoppage minutes.
	/// </summary>
	bool _inInjuryTime = false;
	bool _inExtraTime = false;
	/// <summary>
	/// Switches MatchFrame to one shootout kick per frame instead of normal play.
	/// </summary>
	bool _isShootOut = false;

	/// <summary>
	/// Nesting pause count: each Pause needs a matching Resume, and Update does nothing while the
	/// count is above zero.
	/// </summary>
	int _matchPaused = 0;
	
	/// <summary>
	/// Index 0 is the home squad and 1 the away squad throughout. Each _activePlayers array has
	/// slot 0 for the keeper and slots 1..10 for outfield players, and Foul sets a slot to null
	/// when its player is sent off.
	/// </summary>
	MatchSquad[] _teams = new MatchSquad[2];
	/// <summary>
	/// Elapsed ticks; HalfTime snaps it back to the period boundary, discarding the injury ticks.
	/// </summary>
	short _matchTicks = 0;
	/// <summary>
	/// In normal play this is the current period: 1 and 2 for the halves, 3 and 4 for extra time.
	/// In a shootout it is the number of the next kick, starting again at 1.
	/// </summary>
	int _stateIndex = 1;
	/// <summary>
	/// Index of the side due to kick off at the next MatchUpdate, or -1 when none is pending.
	/// </summary>
	int _kickoff = -1;
	/// <summary>
	/// Real seconds per tick for live play, derived from _realMatchLength in SetSpeed and
	/// PrepFixture.
	/// </summary>
	float _tickDelay;
	/// <summary>
	/// Substitutions allowed per side: 7 for league fixtures and 3 otherwise, set by PrepFixture
	/// and QuickSimFixture.
	/// </summary>
	int subCount = 3;
	int _speed = 2;
	Fixture _activeFixture;
	/// <summary>
	/// True when the fixture's revenue type is 2; it removes the home side's 1.025 boost in
	/// GetSquadModifier.
	/// </summary>
	bool _isNeutral;
	
	public void Pause() {
		_matchPaused ++; 
	}
	public void Resume() {
		_matchPaused --;
	}

	float _delay;
	/// <summary>
	/// Adds real seconds during which Update holds the match; calls accumulate, so two 1.5 second
	/// delays hold it for 3 seconds.
	/// </summary>
	public void AddDelay(float duration) {
		_delay += duration;
	}

	// Real match lengths per speed level:-
	// 0 - 150 secs
	// 1 - 100 secs
	// 2 - 40 secs
	// 3 - 20 secs
	//
	// Any other level is treated as 100 secs

	public void SetSpeed(int level) {
		_speed = level;
		switch(_speed) {
			case 0: {
				_realMatchLength = 150f;
				break;
			}
			case 1:	{
				_realMatchLength = 100f;
				break;
			}
			case 2: {
				_realMatchLength = 40f;
				break;
			}
			case 3: {
				_realMatchLength = 20f;
				break;
			}
			default: {
				_realMatchLength = 100f;
				break;
			}
		}
		// The divisor is fixed at 900 ticks, not MatchDur, so extra time runs at the same tick
		// rate and adds real time. Level 2 gives 40 / 900, about 0.044 seconds per tick.
		_tickDelay = ((_realMatchLength / 900f));
	}
		

	public int GetSpeed() {
		return _speed;
	}

	public MatchSquad GetTeam(int index) {
		return _teams[index];
	}

	/// <summary>
	/// Maps true to the home squad's stats and false to the away squad's.
	/// </summary>
	public MatchStats GetTeamStats(bool homeTeam) {
		if(homeTeam)
			return _teams[0]._stats;
		
		return _teams[1]._stats;
	}

	/// <summary>
	/// Raised after every UpdateGamePlans call, whether or not a plan changed.
	/// </summary>
	public static event System.Action onFormationChange;
	/// <summary>
	/// Asks the squad for a new game plan from both club ratings, the scores seen from its own side
	/// and the minutes played and left. GamePlan_Event is raised only when the plan changed, and
	/// its bool tells whether the scores are level.
	/// </summary>
	public void UpdateGamePlans(int team) {
		// Integer minutes: at tick 605 this gives 60 played and 90 - 60 = 30 left. Once extra time
		// is added MatchDur is 1200, so 60 remain, and the clamp keeps injury time at 0.
		int matchTimeSinceStart = _matchTicks / 10;
		int matchTimeToEnd = (MatchDur / 10) - matchTimeSinceStart;
		matchTimeToEnd = Mathf.Max(0, matchTimeToEnd);
		GamePlan lastPlan = _teams[team].GetGamePlan();
		if(team == 0) {
			// Home passes its own rating and its own score first; the away branch swaps both pairs
			// so each squad sees itself first.
			_teams[0].UpdateGamePlan(_teams[0]._activePlayers[0].GetClub().GetClubRating(), _teams[1]._activePlayers[0].GetClub().GetClubRating(), true, GetHomeScore(), GetAwayScore(), matchTimeSinceStart, matchTimeToEnd);
		} else if(team == 1) {
			_teams[1].UpdateGamePlan(_teams[1]._activePlayers[0].GetClub().GetClubRating(), _teams[0]._activePlayers[0].GetClub().GetClubRating(), false, GetAwayScore(), GetHomeScore(), matchTimeSinceStart, matchTimeToEnd);
		}
		
		if(lastPlan != _teams[team].GetGamePlan() && GamePlan_Event != null)
			GamePlan_Event(_teams[team]._activePlayers[0].GetClub(), _teams[team].GetGamePlan(), GetHomeScore() == GetAwayScore());

		if(onFormationChange != null)
			onFormationChange();
	}

	public int GetSubCount() {
		return subCount;
	}

	/// <summary>
	/// Fills in a result without running ticks. It rolls a scoreline from the club-rating gap, then
	/// invents match ratings, passes, goals, assists, cards, suspensions and fitness loss for all
	/// eleven slots on each side before calling MatchEnded. Every slot 0..10 is dereferenced, so
	/// both sides need a full eleven. It returns false, whereas QuickSimFixture returns true after
	/// a full simulation.
	/// </summary>
	public bool DebugSkipSim(Fixture fixture) {
		// Home share of play in percent: 50 plus the squad rating gap, adjusted by play styles.
		// Example: ratings 72 and 68 give 54, home Possession raises it to 74, and away Counter
		// lowers it to 64.
		int rand = 50;
		float team1Rating = _teams[0]._manager.GetClub()._squadController.GetActiveSquadRating();
		float team2Rating = _teams[1]._manager.GetClub()._squadController.GetActiveSquadRating();
		rand += Mathf.FloorToInt(team1Rating - team2Rating);
		PlayStyle homeStyle = _teams[0].GetPlayStyle(true);
		switch (homeStyle) {
	case PlayStyle.Possession:
	{
		rand += 20;
		break;
	}
	case PlayStyle.Counter:
	{
		rand += 10;
		break;
	}
	case PlayStyle.Direct:
	{
		rand += 10;
		break;
	}
	case PlayStyle.LongBall:
	{
		rand += 5;
		break;
	}
		}
		PlayStyle oppoStyle = _teams[1].GetPlayStyle(true);
		switch (oppoStyle) {
	case PlayStyle.Possession:
	{
		rand -= 20;
		break;
	}
	case PlayStyle.Counter:
	{
		rand -= 10;
		break;
	}
	case PlayStyle.Direct:
	{
		rand -= 10;
		break;
	}
	case PlayStyle.LongBall:
	{
		rand -= 5;
		break;
	}
		}
		// Integer Random.Range excludes its maximum, so this is 725..849; oob becomes the home
		// share and otu the rest. With 800 and rand 64, oob = 512 and otu = 288.
		int ballFocus = UnityEngine.Random.Range(725, 850);
		int oob = (ballFocus * rand) / 100;
		int otu = ballFocus - oob;
		// The stronger club gets the low 0..2 roll and the weaker the 0..5 roll with chance 3 / (6
		// + gap), and the reverse otherwise; a gap of 4 gives 3 in 10. Equal ratings fall to the
		// else branch, where home gets the 0..5 roll half the time.
		if (_activeFixture._homeTeam.GetClubRating() > _activeFixture._awayTeam.GetClubRating()) {
			if (UnityEngine.Random.Range(0, 6 + (_activeFixture._homeTeam.GetClubRating() - _activeFixture._awayTeam.GetClubRating())) < 3) {
				_activeFixture._homeScore = (byte)UnityEngine.Random.Range(0, 3);
				_activeFixture._awayScore = (byte)UnityEngine.Random.Range(0, 6);
			} else {
				_activeFixture._homeScore = (byte)UnityEngine.Random.Range(0, 6);
				_activeFixture._awayScore = (byte)UnityEngine.Random.Range(0, 3);
			}
		} else {
			if (UnityEngine.Random.Range(0, 6 + (_activeFixture._awayTeam.GetClubRating() - _activeFixture._homeTeam.GetClubRating())) < 3) {
				_activeFixture._homeScore = (byte)UnityEngine.Random.Range(0, 6);
				_activeFixture._awayScore = (byte)UnityEngine.Random.Range(0, 3);
			} else {
				_activeFixture._homeScore = (byte)UnityEngine.Random.Range(0, 3);
				_activeFixture._awayScore = (byte)UnityEngine.Random.Range(0, 6);
			}
		}
		// When CompetitionManager still calls for extra time on the rolled score, a coin flip adds
		// one goal to home or away.
		if (CompetitionManager.GoToExtraTime(_activeFixture)) {
			if (UnityEngine.Random.Range(0, 2) == 1)
				_activeFixture._homeScore++;
			else
				_activeFixture._awayScore++;
		}
		// Winners get ratings 600..899 and losers 400..699; a draw gives both sides 400..799.
		if (_activeFixture._homeScore > _activeFixture._awayScore) {

			for(int i = 10; i >= 0; i--) {
				_teams[0]._activePlayers[i].ForceSetMatchRating((short)UnityEngine.Random.Range(600, 900));
				_teams[1]._activePlayers[i].ForceSetMatchRating((short)UnityEngine.Random.Range(400, 700));
			}
		} else if (_activeFixture._awayScore > _activeFixture._homeScore) {
			for(int i = 10; i >= 0; i--) {
				_teams[1]._activePlayers[i].ForceSetMatchRating((short)UnityEngine.Random.Range(600, 900));
				_teams[0]._activePlayers[i].ForceSetMatchRating((short)UnityEngine.Random.Range(400, 700));
			}
		} else {
			for(int i = 10; i >= 0; i--) {
				_teams[0]._activePlayers[i].ForceSetMatchRating((short)UnityEngine.Random.Range(400, 800));
				_teams[1]._activePlayers[i].ForceSetMatchRating((short)UnityEngine.Random.Range(400, 800));
			}
		}

		// hGoals and aGoals count goals still to hand out. Each credited goal decrements them, and
		// goals left when the loop ends are credited to no player.
		int passCount = 0;
		int hGoals = _activeFixture._homeScore, aGoals = _activeFixture._awayScore;
		int rollCard = 0;
		//Distribute passes, goals and cards
		for (int i = 10; i >= 0; i--) {
		// Keepers only get 0..4 completed passes and a 10..19 fitness loss; the card rolls and the
		// larger fitness loss below apply to outfield players only.
		if (_teams[0]._activePlayers[i].GetRole() == PlayerRole.GoalKeeper) {
			_teams[0]._activePlayers[i]._lastMatchStats._successfulPasses = (ushort)UnityEngine.Random.Range(0, 5);
			_teams[0]._activePlayers[i].DecrementFitness(UnityEngine.Random.Range(10, 20));
		} else {
			// Players are visited from slot 10 down to 0, so higher slots get the first chance at
			// the remaining goals.
			switch (_teams[0]._activePlayers[i].GetRole()) {
		case PlayerRole.Defender:
		{
			// Passes scale with the home share: oob 512 and a roll of 10 give 51 passes, and an 80
			// percent roll makes 40 successful and 11 failed.
			passCount = (oob * UnityEngine.Random.Range(9, 13)) / 100;
			_teams[0]._activePlayers[i]._lastMatchStats._successfulPasses = (ushort)((passCount * UnityEngine.Random.Range(75, 90)) / 100);
			_teams[0]._activePlayers[i]._lastMatchStats._failedPasses = (ushort)(passCount - _teams[0]._activePlayers[i]._lastMatchStats._successfulPasses);
			if (UnityEngine.Random.Range(0, 10) == 0)
				_teams[0]._activePlayers[i]._lastMatchStats._shots = 1;

			// A defender scores with a 5 percent chance while home goals remain; 9 in 10 such
			// goals credit an assist to a random slot 1..10.
			if (hGoals > 0 && (UnityEngine.Random.Range(0, 100) < 5)) {
				_teams[0]._activePlayers[i]._lastMatchStats._goals += 1;
				_teams[0]._activePlayers[i]._lastMatchStats._shots += 1;
				hGoals--;
				if (UnityEngine.Random.Range(0, 10) < 9)
					_teams[0]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;
			}
			break;
		}
		case PlayerRole.Midfielder:
		{
			passCount = (oob * UnityEngine.Random.Range(9, 13)) / 100;
			_teams[0]._activePlayers[i]._lastMatchStats._successfulPasses = (ushort)((passCount * UnityEngine.Random.Range(75, 86)) / 100);
			_teams[0]._activePlayers[i]._lastMatchStats._failedPasses = (ushort)(passCount - _teams[0]._activePlayers[i]._lastMatchStats._successfulPasses);
			_teams[0]._activePlayers[i]._lastMatchStats._shots = (ushort)UnityEngine.Random.Range(0, 2);
			// Midfielders can score up to three goals through nested rolls of 15, 15 and 20
			// percent; each roll needs the previous one to succeed and a goal to remain.
			if (hGoals > 0 && (UnityEngine.Random.Range(0, 100) < 15)) {
				_teams[0]._activePlayers[i]._lastMatchStats._goals += 1;
				_teams[0]._activePlayers[i]._lastMatchStats._shots += 1;
				hGoals--;
				if (UnityEngine.Random.Range(0, 10) < 9)
					_teams[0]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;

				if (hGoals > 0 && (UnityEngine.Random.Range(0, 100) < 15)) {
					_teams[0]._activePlayers[i]._lastMatchStats._goals += 1;
					_teams[0]._activePlayers[i]._lastMatchStats._shots += 1;
					hGoals--;
					if (UnityEngine.Random.Range(0, 10) < 9)
						_teams[0]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;

					if (hGoals > 0 && (UnityEngine.Random.Range(0, 100) < 20)) {
						_teams[0]._activePlayers[i]._lastMatchStats._goals += 1;
						_teams[0]._activePlayers[i]._lastMatchStats._shots += 1;
						hGoals--;
						if (UnityEngine.Random.Range(0, 10) < 9)
							_teams[0]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;
					}
				}
			}
			break;
		}
		case PlayerRole.Forward:
		{
			passCount = (oob * UnityEngine.Random.Range(6, 10)) / 100;
			_teams[0]._activePlayers[i]._lastMatchStats._successfulPasses = (ushort)((passCount * UnityEngine.Random.Range(65, 75)) / 100);
			_teams[0]._activePlayers[i]._lastMatchStats._failedPasses = (ushort)(passCount - _teams[0]._activePlayers[i]._lastMatchStats._successfulPasses);
			// Forwards take 0..4 shots and score through nested 35, 35 and 30 percent rolls, with
			// assists credited 8 times in 10.
			_teams[0]._activePlayers[i]._lastMatchStats._shots = (ushort)UnityEngine.Random.Range(0, 5);
			if (hGoals > 0 && (UnityEngine.Random.Range(0, 100) < 35)) {
				_teams[0]._activePlayers[i]._lastMatchStats._goals += 1;
				_teams[0]._activePlayers[i]._lastMatchStats._shots += 1;
				hGoals--;
				if (UnityEngine.Random.Range(0, 10) < 8)
					_teams[0]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;

				if (hGoals > 0 && (UnityEngine.Random.Range(0, 100) < 35)) {
					_teams[0]._activePlayers[i]._lastMatchStats._goals += 1;
					_teams[0]._activePlayers[i]._lastMatchStats._shots += 1;
					hGoals--;
					if (UnityEngine.Random.Range(0, 10) < 8)
						_teams[0]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;

					if (hGoals > 0 && (UnityEngine.Random.Range(0, 100) < 30)) {
						_teams[0]._activePlayers[i]._lastMatchStats._goals += 1;
						_teams[0]._activePlayers[i]._lastMatchStats._shots += 1;
						hGoals--;
						if (UnityEngine.Random.Range(0, 10) < 8)
							_teams[0]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;
					}
				}
			}
			break;
		}}
		// Home outfielders get a yellow with 5 in 150. Otherwise a second roll gives a red with 1
		// in 170, which suspends for 1 match in league fixtures and 3 otherwise.
		rollCard = UnityEngine.Random.Range(0, 150);
		if (rollCard < 5) {
			_teams[0]._activePlayers[i]._lastMatchStats._yellowCards++;
		} else {
			rollCard = UnityEngine.Random.Range(0, 170);
			if (rollCard == 0) {
				_teams[0]._activePlayers[i]._lastMatchStats._redCards++;
				if (fixture._fixtureType == FixtureType.League)
					_teams[0]._activePlayers[i].SuspendPlayer(1, true);
				else
					_teams[0]._activePlayers[i].SuspendPlayer(3, true);
			}
		}
		// Outfield players lose 90..109 fitness.
		_teams[0]._activePlayers[i].DecrementFitness(UnityEngine.Random.Range(90, 110));
		}


		// The away side repeats the same scheme with otu and aGoals. The differences are that
		// forwards roll 35, 30 and 30 percent, and reds come from the same card roll (value 5, 1
		// in 150).
		if (_teams[1]._activePlayers[i].GetRole() == PlayerRole.GoalKeeper) {
			_teams[1]._activePlayers[i]._lastMatchStats._successfulPasses = (ushort)UnityEngine.Random.Range(0, 5);
			_teams[1]._activePlayers[i].DecrementFitness(UnityEngine.Random.Range(10, 20));
		} else {
		switch (_teams[1]._activePlayers[i].GetRole()) {
		case PlayerRole.Defender:
		{
			passCount = (otu * UnityEngine.Random.Range(9, 13)) / 100;
			_teams[1]._activePlayers[i]._lastMatchStats._successfulPasses = (ushort)((passCount * UnityEngine.Random.Range(75, 90)) / 100);
			_teams[1]._activePlayers[i]._lastMatchStats._failedPasses = (ushort)(passCount - _teams[1]._activePlayers[i]._lastMatchStats._successfulPasses);
			if (aGoals > 0 && (UnityEngine.Random.Range(0, 100) < 5)) {
				_teams[1]._activePlayers[i]._lastMatchStats._goals += 1;
				_teams[1]._activePlayers[i]._lastMatchStats._shots += 1;
				aGoals--;
				if (UnityEngine.Random.Range(0, 10) < 9)
					_teams[1]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;
			}
			break;
		}
		case PlayerRole.Midfielder:
		{
			passCount = (otu * UnityEngine.Random.Range(9, 13)) / 100;
			_teams[1]._activePlayers[i]._lastMatchStats._successfulPasses = (ushort)((passCount * UnityEngine.Random.Range(75, 86)) / 100);
			_teams[1]._activePlayers[i]._lastMatchStats._failedPasses = (ushort)(passCount - _teams[1]._activePlayers[i]._lastMatchStats._successfulPasses);
			_teams[1]._activePlayers[i]._lastMatchStats._shots = (ushort)UnityEngine.Random.Range(0, 2);
			if (aGoals > 0 && (UnityEngine.Random.Range(0, 100) < 15)) {
				_teams[1]._activePlayers[i]._lastMatchStats._goals += 1;
				_teams[1]._activePlayers[i]._lastMatchStats._shots += 1;
				aGoals--;
				if (UnityEngine.Random.Range(0, 10) < 9)
					_teams[1]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;
	
				if (aGoals > 0 && (UnityEngine.Random.Range(0, 100) < 15)) {
					_teams[1]._activePlayers[i]._lastMatchStats._goals += 1;
					_teams[1]._activePlayers[i]._lastMatchStats._shots += 1;
					aGoals--;
					if (UnityEngine.Random.Range(0, 10) < 9)
						_teams[1]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;

					if (aGoals > 0 && (UnityEngine.Random.Range(0, 100) < 20)) {
						_teams[1]._activePlayers[i]._lastMatchStats._goals += 1;
						_teams[1]._activePlayers[i]._lastMatchStats._shots += 1;
						aGoals--;
						if (UnityEngine.Random.Range(0, 10) < 9)
							_teams[1]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;
					}
				}
	
			}
			break;
		}
		case PlayerRole.Forward:
		{	
			passCount = (otu * UnityEngine.Random.Range(6, 10)) / 100;
			_teams[1]._activePlayers[i]._lastMatchStats._successfulPasses = (ushort)((passCount * UnityEngine.Random.Range(65, 75)) / 100);
			_teams[1]._activePlayers[i]._lastMatchStats._failedPasses = (ushort)(passCount - _teams[1]._activePlayers[i]._lastMatchStats._successfulPasses);
			_teams[1]._activePlayers[i]._lastMatchStats._shots = (ushort)UnityEngine.Random.Range(0, 5);
			if (aGoals > 0 && (UnityEngine.Random.Range(0, 100) < 35)) {
				_teams[1]._activePlayers[i]._lastMatchStats._goals += 1;
				_teams[1]._activePlayers[i]._lastMatchStats._shots += 1;
				aGoals--;
				if (UnityEngine.Random.Range(0, 10) < 8)
					_teams[1]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;
				if (aGoals > 0 && (UnityEngine.Random.Range(0, 100) < 30)) {
					_teams[1]._activePlayers[i]._lastMatchStats._goals += 1;
					_teams[1]._activePlayers[i]._lastMatchStats._shots += 1;
					aGoals--;
					if (UnityEngine.Random.Range(0, 10) < 8)
						_teams[1]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;

					if (aGoals > 0 && (UnityEngine.Random.Range(0, 100) < 30)) {
						_teams[1]._activePlayers[i]._lastMatchStats._goals += 1;
						_teams[1]._activePlayers[i]._lastMatchStats._shots += 1;
						aGoals--;
						if (UnityEngine.Random.Range(0, 10) < 8)
							_teams[1]._activePlayers[UnityEngine.Random.Range(1, 11)]._lastMatchStats._assists += 1;
					}
				}
	
			}
			break;
		}}
		rollCard = UnityEngine.Random.Range(0, 150);
		if (rollCard < 5) {
			_teams[1]._activePlayers[i]._lastMatchStats._yellowCards++;
		} else if (rollCard == 5) {
			_teams[1]._activePlayers[i]._lastMatchStats._redCards++;
			if (fixture._fixtureType == FixtureType.League)
				_teams[1]._activePlayers[i].SuspendPlayer(1, true);
			else
				_teams[1]._activePlayers[i].SuspendPlayer(3, true);
		}
		_teams[1]._activePlayers[i].DecrementFitness(UnityEngine.Random.Range(90, 110));
		}
	}
	// MatchEnded runs here as in the full simulation, so results, stats and squads are updated the
	// same way.
	MatchEnded();
	return false;
	}

	/// <summary>
	/// Simulates a whole fixture synchronously. It auto-picks and stores both line-ups, resets
	/// state and books revenue, then either hands off to DebugSkipSim or runs MatchDur ticks
	/// through MatchUpdate, then extra time and a shootout when needed, and finishes with
	/// MatchEnded. MatchFrame is not used, so possession counts, game plan updates, injury time and
	/// half-time breaks do not happen here. forceLoss gives the opponent a goal at kickoff and
	/// turns every goal by the user's club into a keeper save.
	/// </summary>
	public bool QuickSimFixture(Fixture fixture, bool forceLoss = false) {
		_activeFixture = fixture;
		_activeFixture._homeTeam._squadController.AutoSelectSquad();
		_activeFixture._awayTeam._squadController.AutoSelectSquad();

		_activeFixture._homeTeam._squadController.StoreMatchLineup();
		_activeFixture._awayTeam._squadController.StoreMatchLineup();

		_teams[0] = _activeFixture._homeTeam._squadController.GetMatchDaySquad();
		_teams[1] = _activeFixture._awayTeam._squadController.GetMatchDaySquad();

		_teams[0]._stats.Clear();
		_teams[1]._stats.Clear();

		// Resets each starter's match rating; empty slots are skipped.
		for(int i = 0; i < 11; i ++) {
			if(_teams[0]._activePlayers[i] != null)
				_teams[0]._activePlayers[i].NewMatchRating();

			if(_teams[1]._activePlayers[i] != null)
				_teams[1]._activePlayers[i].NewMatchRating();
		}
		
		// ResetMatchData clears _forceLoss, so the flag is stored after it.
		ResetMatchData();

		if(fixture._fixtureType == FixtureType.League)
			subCount = 7;
		else
			subCount = 3;

		_forceLoss = forceLoss;
		
		_isNeutral = (CompetitionManager.GetRevenueType(_activeFixture) == 2);

		

		// Fixtures with competition ID U23 book no revenue here, and MatchUpdate also skips
		// fitness and injuries for them.
		if(_activeFixture._compID != "U23") {
			_activeFixture._homeTeam._financeController.AddFixtureRevenue(_activeFixture);
			_activeFixture._awayTeam._financeController.AddFixtureRevenue(_activeFixture);
		}

		//Debugging
		if (fixture._fixtureType == FixtureType.League || fixture._fixtureType == FixtureType.DomCup) {
			// League and DomCup fixtures go to DebugSkipSim when the home club's country differs
			// from the user's club; with no user club the full simulation runs.
			if (GameController.Instance.GetMyClub() != null && (fixture._homeTeam.Country != GameController.Instance.GetMyClub().Country)) {
				
				return DebugSkipSim (fixture);
			}
		}

		// The home side's highest filled outfield slot gets the ball on the centre spot.
		KickOff(0);

		//Forcing a loss
		if(forceLoss) {
			// KickOff(0) leaves home in possession, so an away goal needs _teamOnBall set to 1
			// first, while a home goal can be credited directly. Slot 10 must be filled for the
			// goal to happen.
			if(_teams[0]._coach.GetClub() == GameController.Instance.GetMyClub()) {
				_teamOnBall = 1;
				if(_teams[1]._activePlayers[10] != null)
					GoalScored(_teams[1]._activePlayers[10], ShotType.Penalty);
			} else if(_teams[1]._coach.GetClub() == GameController.Instance.GetMyClub()) {
				if(_teams[0]._activePlayers[10] != null)
					GoalScored(_teams[0]._activePlayers[10], ShotType.Penalty);
			}
		}
		// _matchTicks is set on each tick because substitution windows compare against it.
		for(short i = 0; i < MatchDur; i ++) {
			_matchTicks = i;
			MatchUpdate();
		}

		// Copied before GoToExtraTime, which reads the fixture's score.
		_activeFixture._homeScore = _hGoals;
		_activeFixture._awayScore = _aGoals;

		//Extra Time
		if(CompetitionManager.GoToExtraTime(_activeFixture)) {
			// Extra time leaves _matchTicks at 899, so substitution windows and the match clock do
			// not advance during these 300 ticks.
			for(int i = 0; i < ExtraTimeDur; i ++) {
				MatchUpdate();
			}
			_activeFixture._homeScore = _hGoals;	//Not sure why this has to be here, but otherwise goal scored in second half of extra time isn't counted
			_activeFixture._awayScore = _aGoals;
		}
		

		if (CompetitionManager.GoToExtraTime (_activeFixture)) {
			PenaltyShootout ();
			// Kicks alternate by the parity of _stateIndex, which starts at 1, so away kicks on
			// odd numbers and home on even ones. The exit test runs before _teamOnBall is updated,
			// so it looks at the kick just taken. After kick 10, or any later home kick, unequal
			// tallies end the shootout, which gives five kicks each and then sudden-death pairs.
			while (true) {
				if (_stateIndex > 10 && _teamOnBall == 0 && _activeFixture._homePenalties != _activeFixture._awayPenalties) //Check if home team already won
				{
					// The shootout tallies are added on top of the drawn score, so the fixture's
					// score includes them.
					_activeFixture._homeScore += _activeFixture._homePenalties;
					_activeFixture._awayScore += _activeFixture._awayPenalties;
					break;
				}

				_teamOnBall = (_stateIndex % 2);
				ShootoutPenalty ();

				_stateIndex++;
			}
		}

		MatchEnded ();
		return true;
	}

	/// <summary>
	/// Closes the fixture: marks it played, stops live updates, and raises MatchEnded_Event then
	/// EndOfMatch_Event. For competitive fixtures (not friendlies or U23) it then records season
	/// stats, user results, reputation, morale and competition results. Both squads get their
	/// post-match update in every case.
	/// </summary>
	void MatchEnded() {
		bool isFriendly = (_activeFixture._fixtureType == FixtureType.Friendly);
		bool isPreCom = _activeFixture._compID == "U23";
		_activeFixture._played = true;
		_matchActive = false;

		if(MatchEnded_Event != null)
			MatchEnded_Event();
		
		// A null winner is treated as a draw (result 0) in every branch below.
		Club winner = _activeFixture.GetWinner();
		Club loser = _activeFixture.GetLoser();
		int attendance = _activeFixture.GetAttendance(true);

		if(EndOfMatch_Event != null)
			EndOfMatch_Event();

		if(!isFriendly && !isPreCom) {
			if(winner == null) {
                // Results are +1 for a win, 0 for a draw and -1 for a loss; only the home club's
                // call passes the revenue-type check, and the away club always gets false.
                _activeFixture._homeTeam.UpdateSeasonStats(0, attendance, CompetitionManager.GetRevenueType(_activeFixture) < 2);
				_activeFixture._awayTeam.UpdateSeasonStats(0, attendance, false);
            } else if(winner == _activeFixture._homeTeam) {
                _activeFixture._homeTeam.UpdateSeasonStats(1, attendance, CompetitionManager.GetRevenueType(_activeFixture) < 2);
				_activeFixture._awayTeam.UpdateSeasonStats(-1, attendance, false);
            } else {
                _activeFixture._homeTeam.UpdateSeasonStats(-1, attendance, CompetitionManager.GetRevenueType(_activeFixture) < 2);
				_activeFixture._awayTeam.UpdateSeasonStats(1, attendance, false);
            }
        }

        //Match Stats
        _activeFixture.SetMatchStats(_teams[0]._stats, _teams[1]._stats);

		//Player ratings / morale
		if(!isFriendly && !isPreCom) {

			Club myClub = GameController.Instance.GetMyClub();
			if(_activeFixture._homeTeam == myClub || _activeFixture._awayTeam == myClub) {
				MoraleManager.UpdateMoralePostMatch(_activeFixture);
				
				CSDUser user = DataManager.Instance.CurrentUser;
                if(winner == null) {
                    user.AddResultToRecords(0, _activeFixture._compID.Length == 3);
                    // Reputation moves +0.001 for a draw, +0.01 for a win and -0.02 for a loss.
                    user.AdjustReputation(0.001f);
                }else if(winner == myClub) {
					user.AddResultToRecords(1, _activeFixture._compID.Length == 3);
                    user.AdjustReputation(0.01f);
                } else {
					user.AddResultToRecords(-1, _activeFixture._compID.Length == 3);
					user.AdjustReputation(-0.02f);
                }
			}
			CompetitionManager.ReportMatchResult(_activeFixture);
            if (_activeFixture._homeTeam == myClub || _activeFixture._awayTeam == myClub) {
                if (winner == null)
                {
                    // MatchDur / 10 is 90, or 120 once extra time has been added.
                    myClub.CheckForPostMatchMessages(0, MatchDur / 10, GetMeddlingCost());
                }
                else if (winner == myClub)
                {
                    myClub.CheckForPostMatchMessages(1, MatchDur / 10, GetMeddlingCost());
                }
                else
                {
                    myClub.CheckForPostMatchMessages(-1, MatchDur / 10, GetMeddlingCost());
                }
            }
        }

		// Both squads get the final match time from GetMatchTime; this also runs for friendlies
		// and U23 fixtures.
		_activeFixture._homeTeam._squadController.PostMatchUpdate(_activeFixture._compID.Length == 1, isPreCom, GetMatchTime());
		_activeFixture._awayTeam._squadController.PostMatchUpdate(_activeFixture._compID.Length == 1, isPreCom, GetMatchTime());
	}

	/// <summary>
	/// Restores scores, pending actions, counters, durations and period state to their kickoff
	/// values and clears _forceLoss. _teamOnBall, _matchTicks, _kickoff and the fixture's penalty
	/// tallies are left as they are.
	/// </summary>
	public void ResetMatchData() {
		_hGoals = 0;
		_aGoals = 0;
		_freekickGiven = false;
		_penaltyGiven = false;
		_cornerGiven = false;
		_reboundShot = false;
		_activeCounter = 0;
		_inInjuryTime = false;
		MatchDur = 900;
		ExtraTimeDur = 300;
		_halfTime = 450;
		_stateIndex = 1;
		_isShootOut = false;
		_foulsInHalf = 0;

		_forceLoss = false;
	}

	/// <summary>
	/// Readies a live match. It sets the sub limit, takes and stores both match-day squads, sets
	/// initial game plans, schedules each side's first substitution window, resets match ratings,
	/// kicks off, sets the tick delay, clears stats and books revenue. StartMatch must follow to
	/// begin play.
	/// </summary>
	public void PrepFixture(Fixture fixture)
	{
		if(fixture._fixtureType == FixtureType.League)
			subCount = 7;
		else
			subCount = 3;
		 
		_teams[0] = fixture._homeTeam._squadController.GetMatchDaySquad();
		_teams[1] = fixture._awayTeam._squadController.GetMatchDaySquad();
		
		_activeFixture = fixture;
		_activeFixture._homeTeam._squadController.StoreMatchLineup();
		_activeFixture._awayTeam._squadController.StoreMatchLineup();

		// Needs _teams filled first, since UpdateGamePlans reads both squads' clubs and the
		// scores.
		UpdateGamePlans(0);
		UpdateGamePlans(1);

		// First substitution window per side at a random tick 550..849; ProcessSubstitution moves
		// it later after each window opened during play.
		_nextSubFrame[0] = UnityEngine.Random.Range(550, 850);
		_nextSubFrame[1] = UnityEngine.Random.Range(550, 850);

		for(int i = 0; i < 11; i ++) {
			if(_teams[0]._activePlayers[i] != null)
				_teams[0]._activePlayers[i].NewMatchRating();

			if(_teams[1]._activePlayers[i] != null)
				_teams[1]._activePlayers[i].NewMatchRating();
		}

		// KickOff gives home the ball on the centre spot before the first frame.
		KickOff(0);

		_tickDelay = ((_realMatchLength / 900f));
		_activeCounter = 0;
		
		_teams[0]._stats.Clear();
		_teams[1]._stats.Clear();

		_isNeutral = (CompetitionManager.GetRevenueType(fixture) == 2);

		// Calculate home and away team revenue
		// This is also done when simulating the game.
		
		fixture._homeTeam._financeController.AddFixtureRevenue(_activeFixture);
		fixture._awayTeam._financeController.AddFixtureRevenue(_activeFixture);
		
		// The meddling cost collects through AddMeddling during the match and is read by
		// MatchEnded.
		_playerMeddlingCost = 0;
		_matchPrepped = true;
	}

	/// <summary>
	/// Has no effect unless PrepFixture ran; after this, Update starts calling MatchFrame.
	/// </summary>
	public void StartMatch() {
		if(_matchPrepped)
			_matchActive = true;
	}

	public int GetHomeScore() {
		return _hGoals;
	}

	public int GetAwayScore() {
		return _aGoals;
	}

	/// <summary>
	/// Extra keeper strength when the side on the ball already leads by two or more: twice the
	/// lead, and 0 otherwise. At 3-0, the home attack faces a keeper multiplier raised by 6 in
	/// Shoot and Cross.
	/// </summary>
	float CatchupMod(int team) {
		if(team == 0) {
			if(_hGoals - _aGoals >= 2) {
				return Mathf.Max((_hGoals - _aGoals) * 2f, 0f);
			}
		} else {
			if(_aGoals - _hGoals >= 2) {
				return Mathf.Max((_aGoals - _hGoals) * 2f, 0f);
			}
		}
		return 0f;
	}

	
	public bool IsPaused() {
		return _matchPaused > 0;
	}

	/// <summary>
	/// Starts very large so the first frame after StartMatch runs a tick at once; MatchFrame resets
	/// it to 0.
	/// </summary>
	float _timeSinceLastUpdate = 100000f;
	/// <summary>
	/// Runs at most one MatchFrame per rendered frame once _tickDelay has passed, so a slow frame
	/// rate stretches the match. At level 3, 20 / 900 is about 0.022 seconds per tick, which needs
	/// about 45 frames per second to keep pace.
	/// </summary>
	void Update() {
		if(IsPaused())
			return;

		// A pending delay is counted down first; the frame in which it runs out can still run a
		// tick.
		if (_delay > 0f) {
			_delay -= Time.deltaTime;
			if (_delay <= 0f) {
				_delay = 0f;
			} else {
				return;
			}
		}
		if(_matchActive) {
			_timeSinceLastUpdate += Time.deltaTime;
			if(_timeSinceLastUpdate > _tickDelay)
				MatchFrame();
			else
				return;
		}
	}

	/// <summary>
	/// Bookkeeping for a substitution chosen elsewhere: stamps start and end times, resets the new
	/// player's rating and counts the sub on the new player's squad. Unlike ProcessSubstitution, it
	/// does not put the player into a slot and does not check subCount.
	/// </summary>
	public void ManualSubstitution(Player on, Player off) {
		MatchSquad squad = on._squadRef;
		
		on._lastMatchStats._startTime = GetMatchTime();
		on.NewMatchRating();
		off._lastMatchStats._endTime = GetMatchTime();

		squad._stats._subsMade ++;
		
		if(SubstitutionEvent != null)
			SubstitutionEvent(on, off);
	}

	/// <summary>
	/// Picks at most one substitution for a side. The first injured starter wins outright with
	/// weighting 1000. Otherwise each player who started the match is scored by tiredness, yellow
	/// cards and how much worse he rates than the best bench option for his position, and the swap
	/// happens only above 45. Returns false when the limit is reached or no bench option exists,
	/// and true otherwise, even if nobody came off.
	/// </summary>
	bool ProcessSubstitution(int teamIndex, bool activePlay) {
		if(_teams[teamIndex]._stats._subsMade == subCount)
			return false;
		
		//Find best sub
		int arrayLoc = -1;
		int weighting = 0;
		int finalWeighting = 0;
		Player swap = null;
		Player bestSub = null;

		for(int i = 0; i < 11; i ++) {
			if(_teams[teamIndex]._activePlayers[i] == null)
				continue;
			
			if(_teams[teamIndex]._activePlayers[i].IsInjured()) {
				finalWeighting = 1000;
				arrayLoc = i;
				bestSub = _teams[teamIndex].GetBestSub(FormationManager.GetPositionOrigin(_teams[teamIndex].GetFormation(true), i));
				break;
			}
			
			// Players already brought on (start time above 0) are never taken off for fatigue.
			if(_teams[teamIndex]._activePlayers[i]._lastMatchStats._startTime > 0)
				continue;

			// Example: fitness 70 and one yellow give 30 + 5 = 35; ratings of 60 against a sub's
			// 58 add 25 - 2 = 23, so the total of 58 beats the 45 threshold.
			weighting = (int)(100 - _teams[teamIndex]._activePlayers[i].Fitness)
					  + (_teams[teamIndex]._activePlayers[i]._lastMatchStats._yellowCards * 5);	//Value fatigue
					 
			swap = _teams[teamIndex].GetBestSub(FormationManager.GetPositionOrigin(_teams[teamIndex].GetFormation(true), i));	//Compare sub to existing player (yes, this means many calculations are done every active play sub window)
			if(swap == null)
				continue;

			weighting += 25 - (int)(_teams[teamIndex]._activePlayers[i].GetActiveRating() - swap.GetRatingForLocation(FormationManager.GetPositionOrigin(_teams[teamIndex].GetFormation(true), i), true));	//Value quality difference

			if(weighting > finalWeighting) {
				finalWeighting = weighting;
				arrayLoc = i;
				bestSub = swap;
			}
		}

		if(bestSub == null) {
			Debug.LogError("No available subs");
			return false;
		}

		if(finalWeighting > 45) {
			Player old = _teams[teamIndex]._activePlayers[arrayLoc];

			_teams[teamIndex].SubstitutePlayer(arrayLoc, bestSub);
			bestSub._lastMatchStats._startTime = GetMatchTime();
			bestSub.NewMatchRating();
			old._lastMatchStats._endTime = GetMatchTime();
			
			_teams[teamIndex]._stats._subsMade ++;

			if(SubstitutionEvent != null)
				SubstitutionEvent(bestSub, old);
		}
			
		// Only windows opened during play push the next window 60..119 ticks later; substitutions
		// for injuries leave it as it is.
		if(activePlay)
			_nextSubFrame[teamIndex] += UnityEngine.Random.Range(60, 120); //sub wait

		return true;
	}

	/// <summary>
	/// Example: at _stateIndex 5, home has 6 - 2 = 4 kicks left by this count and away has 6 - 3 =
	/// 3.
	/// </summary>
	int GetRemainingPenalties(int team) {
		if (team == 0) { //Home team penalties = 0, 2, 4,..., 10 (6)
			return 6 - (_stateIndex / 2);
		} else { //Away team penalties = 1, 3, ..., 9 (7 - 1)
			return 6 - ((_stateIndex + 1) / 2);
		}
	}

	/// <summary>
	/// One live tick. In a shootout it takes a single kick per call. During the first ten kicks it
	/// ends early once the side that just kicked leads by more than its remaining kicks; after that
	/// it ends after any home kick with unequal tallies. Otherwise it counts possession, runs
	/// MatchUpdate, advances the clock, refreshes game plans on each side's own period, raises
	/// quiet commentary in midfield, and handles injury time and half-time.
	/// </summary>
	void MatchFrame() {
		if(_isShootOut) {
			if(_stateIndex < 11) {
				if(_teamOnBall == 0) 
				{
					// Checked before _teamOnBall is reassigned, so it refers to the side that
					// kicked last, and only that side's lead is considered.
					if(GetRemainingPenalties(_teamOnBall) < _activeFixture._homePenalties - _activeFixture._awayPenalties &&
						(_activeFixture._homePenalties != _activeFixture._awayPenalties)) {
						_activeFixture._homeScore += _activeFixture._homePenalties;
						_activeFixture._awayScore += _activeFixture._awayPenalties;
						MatchEnded ();
						return;
					}
				}
				else if(GetRemainingPenalties(_teamOnBall) < _activeFixture._awayPenalties - _activeFixture._homePenalties &&
					(_activeFixture._homePenalties != _activeFixture._awayPenalties)) {
					_activeFixture._homeScore += _activeFixture._homePenalties;
					_activeFixture._awayScore += _activeFixture._awayPenalties;
					MatchEnded ();
					return;
				}
			} else {
				if(_teamOnBall == 0 && _activeFixture._homePenalties != _activeFixture._awayPenalties) //Check if home team already won
				{
					_activeFixture._homeScore += _activeFixture._homePenalties;
					_activeFixture._awayScore += _activeFixture._awayPenalties;
					MatchEnded ();
					return;
				}
			}
			// Odd kick numbers go to away, even ones to home.
			_teamOnBall = (_stateIndex % 2);
			
			ShootoutPenalty();
			
			_stateIndex ++;
			return;
		}
		
		// Possession is counted in ticks for whichever side holds the ball before this tick's
		// action.
		_teams[_teamOnBall]._stats._possession ++;

		MatchUpdate();

		if(MatchUpdated_Event != null)
			MatchUpdated_Event();

		_timeSinceLastUpdate = 0f;

		//Check for match events
		_matchTicks ++;
		for(int i = 0; i < _teams.Length; i ++) {
			// Game plan refresh period: 70 plus 5 times the side's summed ratings minus three
			// times its manager rating, floored at 35. A sum of 187 with a manager rated 60 gives
			// 70 + 35 = 105 ticks; a large negative margin gives 35.
			int specialActionsRating = (int)(_teams[i].GetDefensiveRating(true, false) + _teams[i].GetMidRating(true, false) + _teams[i].GetAttackRating(true, false))
				- (_teams[i]._manager.Rating * 3);

			int refreshRate = 70 + (specialActionsRating * 5);
			refreshRate = Mathf.Max(refreshRate, 35);

			if(_matchTicks % refreshRate == 0)
				UpdateGamePlans(i);
		}

		//Quiet Commentary
		
		if(GetBallPos(true).y >= 10 && GetBallPos(true).y < 18 && QuietCommentaryEvent != null) {
			QuietCommentaryEvent(_teams[0], _teams[1], _matchTicks);
		}

		// The first hit starts injury time and moves the boundary; the second hit ends it and
		// calls HalfTime.
		if(_matchTicks == _halfTime){
			if (!_inInjuryTime){
				_inInjuryTime = true;
				int injEx = 0;
				switch (_stateIndex){
				case 1:
				{
					// Added time is 8 ticks times a roll. In the halves the roll is Range(1, 3 +
					// fouls / 6), so 13 fouls give 1..4, that is 8..32 ticks; the extra-time
					// periods start lower and divide fouls by 8 and 10.
					injEx = _foulsInHalf / 6;
					_injuryTimeAmount = UnityEngine.Random.Range (1, 3 + injEx) * 8;
					_halfTime += _injuryTimeAmount;
					break;
				}
				case 2:
				{
					injEx = _foulsInHalf / 6;
					_injuryTimeAmount = UnityEngine.Random.Range (1, 3 + injEx) * 8;
					_halfTime += _injuryTimeAmount;
					break;
				}
				case 3:
				{
					injEx = _foulsInHalf / 8;
					_injuryTimeAmount = UnityEngine.Random.Range (1, 2 + injEx) * 8;
					_halfTime += _injuryTimeAmount;
					break;
				}
				case 4:
				{
					injEx = _foulsInHalf / 10;
					_injuryTimeAmount = UnityEngine.Random.Range (1, 2 + injEx) * 8;
					_halfTime += _injuryTimeAmount;
					break;
				}
					default:
					break;
				}
			}
			else{
				_inInjuryTime = false;
				// Fouls reset here so each period's injury time depends only on its own fouls.
				_foulsInHalf = 0;
				HalfTime();
			}
		}
	}

	/// <summary>
	/// Runs frames synchronously until MatchEnded clears _matchActive, ignoring pause and delay;
	/// this includes any extra time and shootout.
	/// </summary>
	public void SkipToEnd() {
		if(SkipMatch_Event != null)
			SkipMatch_Event();

		while(_matchActive) {
			MatchFrame();
		}
	}

	/// <summary>
	/// Side strength multiplier. It starts at 0.1 per outfield player present (slots 1..10), so a
	/// full side gives 1.0 and one red card 0.9. It is then scaled by 0.95 when defending a
	/// counter, by 1.025 for home at a non-neutral ground, and by the staff modifier. Example: ten
	/// outfielders, home, defending a counter gives 1.0 × 0.95 × 1.025 ≈ 0.974 before staff.
	/// </summary>
	float GetSquadModifier(int teamIndex) {
		float team = 0f;
		for(int i = 1; i < _teams[teamIndex]._activePlayers.Length; i ++) {
			if(_teams[teamIndex]._activePlayers[i] != null) {
				team += 0.1f;
			}
		}

		if(teamIndex != _teamOnBall && _activeCounter > 0)
			team *= 0.95f;

		if(!_isNeutral && teamIndex == 0)
			team *= 1.025f;

		team *= _teams[teamIndex].GetStaffMod();

		return team;
	}

	/// <summary>
	/// Ticks added to the current period's boundary, kept for the +N shown by GetMatchTimeString.
	/// </summary>
	int _injuryTimeAmount = 0;
	
	/// <summary>
	/// Returns match seconds, six per tick. In injury time the clock is held at the period end,
	/// checked from the latest boundary down: tick 915 in stoppage gives 5400, that is 90:00.
	/// </summary>
	public short GetMatchTime() {
		if(_inInjuryTime) {
			if(_matchTicks >= 1200) {
				return 7200;	//120 mins
			}
			else if(_matchTicks >= 1050) {
				return 6300;	//105 mins
			}
			else if(_matchTicks >= 900) {
				return 5400;	//90 mins
			}
			else if(_matchTicks >= 450) {
				return 2700;	//45 mins
			}
		}
		
		return (short)(_matchTicks * 6);
	}

	/// <summary>
	/// Whole minutes left to MatchDur; this is 0 during injury time.
	/// </summary>
	public int GetRemainingMatchDurationInMinutes() {
		int remainingDuration = (MatchDur - _matchTicks) / 10;
		return Mathf.Max(remainingDuration, 0);
	}

	/// <summary>
	/// With abbr, shows a 1-based minute: tick 123 shows 13 with a quote mark, and tick 913 in
	/// stoppage shows 90 with +2. Without abbr, shows minutes and seconds: tick 123 gives 12:18,
	/// with (+N) from _injuryTimeAmount in stoppage. Before tick 450 in injury time the short form
	/// is empty.
	/// </summary>
	public string GetMatchTimeString(bool abbr) {
		if(abbr) {
			if(_inInjuryTime) {
				if(_matchTicks >= 1200) {
					return "120\"+" + (((_matchTicks - 1200) / 10) + 1);	
				}
				else if(_matchTicks >= 1050) {
					return "105\"+" + (((_matchTicks - 1050) / 10) + 1);
				}
				else if(_matchTicks >= 900) {
					return "90\"+" + (((_matchTicks - 900) / 10) + 1);
				}
				else if(_matchTicks >= 450) {
					return "45\"+" + (((_matchTicks - 450) / 10) + 1);
				}
				else {
					return "";
				}
			}
			else {
				return ((_matchTicks / 10) + 1) + "\"";
			}
		} else {
			if(_inInjuryTime)
				return Utils.StringFormat("{0}:{1}(+{2})", new object[] { (_matchTicks / 10), ((_matchTicks * 6 % 60)).ToString("00"), _injuryTimeAmount / 10 });
			else
				return (_matchTicks / 10) + ":" + (((_matchTicks * 6) % 60)).ToString("00");
		}
	}

	/// <summary>
	/// Index of the side without the ball.
	/// </summary>
	public int OOPIndex() {
		if(_teamOnBall == 1)
			return 0;
		else
			return 1;
	}

	/// <summary>
	/// Resolves one pass of passDist zones forward. All outfield team-mates except the holder, and
	/// all opposing outfielders, are weighted by receiver value reduced by the distance from their
	/// formation spot to the target. The weights are stored as running totals in tests: entries
	/// 0..9 for attacking slots 1..10 and 10..19 for defending slots 1..10. A roll over the total
	/// lands either on a team-mate, who simply receives, or on a defender, which starts a
	/// ProcessChallenge between that defender and a re-rolled intended receiver.
	/// </summary>
	public void CheckForChallenge(int passDist, bool reduceDistPenalty) {
		PitchCoord targetLoc = new PitchCoord();
		// passDist 0 keeps the target at the ball's depth, and the cap keeps it inside y 28. The
		// mirrored target below is the same spot in the defenders' frame.
		targetLoc.y = Mathf.Min((_ballLoc.y + passDist), PitchLength - 1);
		targetLoc.x = UnityEngine.Random.Range(0, 21);	//Min,Max

		PitchCoord oopTargetLoc = targetLoc;
		oopTargetLoc.x = 20 - targetLoc.x;
		oopTargetLoc.y = (PitchLength - 1) - targetLoc.y;

		float dropOffMod = 0f;
		float distanceMod = 0f;
		// Attacking weight falls by dropOffRate per zone of distance, 0.02 plus 0.0035 ×
		// 2.4^passDist, so passDist 4 gives about 0.116 + 0.02 = 0.136. With reduceDistPenalty the
		// exponent drops by 4 but stays at least 1, so a free-kick pass of 6 uses 2.4^2 and gives
		// about 0.040.
		if(!reduceDistPenalty)
			distanceMod = 0.0035f * Mathf.Pow(2.4f, (float)passDist);
		else
			distanceMod = 0.0035f * Mathf.Pow(2.4f, (float)Mathf.Max(1, passDist - 4));
		// The defenders' distance penalty grows as the target moves away from their goal: mirrored
		// y 2 gives 0.0036, clamped up to 0.005, while y 23 gives 0.21, clamped down to 0.1.
		dropOffMod = Mathf.Clamp(0.002f + Mathf.Pow(oopTargetLoc.y * 0.2f, 2) / 100, 0.005f, 0.1f);
		// The midfield ratio, clamped 0.6..1.4, multiplies attacking weights, and (2 - ratio)
		// multiplies defending ones, so a 1.2 ratio gives 1.2 against 0.8.
		float poMod = Mathf.Clamp((_teams[_teamOnBall].GetMidRating(true, true) / _teams[OOPIndex()].GetMidRating(true, true)), 0.6f, 1.4f);
		float dropOffRate = distanceMod + 0.02f;
		
		//Adjust test values based on player position, influenced by coach
		float passTest = 0;
		float challengeTest = 0;
		float passTestUpper = 0f;

		float tempVal = 0;

		float[] tests = new float[20];
		int index = 0;
		
		int posOrigin = 0;
		MatchSquad pTeam = _teams[_teamOnBall];
		MatchSquad oTeam = _teams[OOPIndex()];

		for(int i = 1; i < 11; i ++) {
			if(pTeam._activePlayers[i] != null && pTeam._activePlayers[i] != _currentPlayer) {
				posOrigin = FormationManager.GetPositionOrigin(pTeam.GetFormation(true), i, pTeam.GetMentality(true)).Distance(targetLoc) + 1;
				// Weights are clamped to 0.1..200, so even a distant player keeps a small chance.
				// posOrigin adds 1, so a player standing on the target still loses one step.
				tempVal = Mathf.Clamp(pTeam._activePlayers[i].GetReceiverValue(targetLoc.y, GetSquadModifier(_teamOnBall)) * (1f - (posOrigin * dropOffRate)), 0.1f, 200f) * poMod;
				
				passTest += tempVal;
				passTestUpper += tempVal;
				tests[index ++] = passTestUpper;
			} else {
				// Empty slots and the holder repeat the previous total, so they take no share and
				// every index stays aligned with its slot.
				tests[index ++] = passTestUpper;
			}
		}
		for(int i = 1; i < 11; i ++) {
			if(oTeam._activePlayers[i] != null) {
				posOrigin = FormationManager.GetPositionOrigin(oTeam.GetFormation(true), i, oTeam.GetDefensiveTactic(true)).Distance(oopTargetLoc) + 1;
				tempVal = Mathf.Clamp(oTeam._activePlayers[i].GetReceiverValue(oopTargetLoc.y, GetSquadModifier(OOPIndex())) * (1f - (posOrigin * dropOffMod)), 0.1f, 200f) * (2f - poMod);
				
				challengeTest += tempVal;
				passTestUpper += tempVal;
				tests[index ++] = passTestUpper;
			} else {
				tests[index ++] = passTestUpper;
			}
		}
		
		// A roll below passTest picks a team-mate; a roll above it picks a defender.
		float endActionVal = UnityEngine.Random.Range(0f, passTestUpper);
		Player recipient = null;
		
		if(endActionVal > passTest) {	//Not taking a pass
			_teams[OOPIndex()]._stats._attemptedChallenges ++;
			
			//Find challenger
			Player challenger = null;
			int k;
			// k - 9 maps entries 10..19 back to defending slots 1..10.
			for(k = 10; k < 20; k ++) {
				if(oTeam._activePlayers[k - 9] != null && endActionVal <= tests[k]) {
					challenger = oTeam._activePlayers[k - 9];
					break;
				}
			}

			// The intended receiver is re-rolled over the attacking weights alone.
			endActionVal = UnityEngine.Random.Range(0f, passTest);

			//Find intended recipien
			for(k = 0; k < 10; k ++) {
				if(pTeam._activePlayers[k + 1] != null && endActionVal <= tests[k]) {
					recipient = pTeam._activePlayers[k + 1];
					break;
				}
			}

			// When either is missing, the tick ends with no change of possession.
			if(challenger == null || recipient == null) {
				Debug.LogError("Invalid challenger or recipient");
				return;
			}

			// 0 means the pass arrives and 1 means the defender wins the ball. 2 is a foul, which
			// sets a free kick or penalty for the next tick and leaves the ball with the passer.
			int action = ProcessChallenge(challenger, recipient, targetLoc, passDist);
			if(action == 1) {
				_teams[OOPIndex()]._stats._successfulChallenges ++;
				pTeam._stats._failedPasses ++;
				_currentPlayer._lastMatchStats._failedPasses ++;
				_currentPlayer.AdjustMatchRating(Player.MatchRatingEvent.FailedPass);
				SwitchPossession(challenger, targetLoc);
			} else if(action == 0) {
				pTeam._stats._successfulPasses ++;
				_currentPlayer._lastMatchStats._successfulPasses ++;
				_currentPlayer.AdjustMatchRating(Player.MatchRatingEvent.SuccessfulPass);
				SwitchPossession(recipient, targetLoc);
			} else if(action == 2) {
				Foul(_currentPlayer, challenger);
			}
		} else {
			// Uncontested pass: the first team-mate whose running total reaches the roll receives.
			for(int i = 0; i < 10; i ++) {
				if(pTeam._activePlayers[i + 1] != null && endActionVal <= tests[i]) {
					recipient = pTeam._activePlayers[i + 1];
					_currentPlayer._lastMatchStats._successfulPasses ++;
					pTeam._stats._successfulPasses ++;
					_currentPlayer.AdjustMatchRating(Player.MatchRatingEvent.SuccessfulPass);
					SwitchPossession(recipient, targetLoc);
					break;
				}
			}
		}
		
		return;
	}
	/// <summary>
	/// Set by QuickSimFixture and cleared by ResetMatchData; GoalScored reads it.
	/// </summary>
	private bool _forceLoss;
	private int _playerMeddlingCost = 0;

	/// <summary>
	/// Moves to the next period: snaps the clock back to the boundary and sets the next boundary
	/// and the side to kick off. After 90 and 120 minutes it copies the score to the fixture and
	/// asks CompetitionManager whether play continues; if not, MatchEnded runs.
	/// </summary>
	void HalfTime() {
		switch (_stateIndex) {
		case 1:
		{
			_matchTicks = 450;
			_halfTime = 900;
			// Away kicks off the second half and the second extra-time half; home kicks off extra
			// time.
			_kickoff = 1;
			if (EndOfHalf_Event != null) {
				EndOfHalf_Event (_stateIndex);
			}
			break;
		}
		case 2:
		{
			_matchTicks = 900;
			_halfTime = 1050;

			_activeFixture._homeScore = _hGoals;
			_activeFixture._awayScore = _aGoals;

			if (CompetitionManager.GoToExtraTime (_activeFixture)) {
				_kickoff = 0;
				// MatchDur grows by 300, from the default 900 to 1200, so remaining-time figures
				// cover extra time.
				MatchDur += ExtraTimeDur;

				if (EndOfHalf_Event != null) {
					EndOfHalf_Event (_stateIndex);
				}
			} else {
				MatchEnded ();
			}
			break;
		}
		case 3:
		{
			_matchTicks = 1050;
			_halfTime = 1200;
			_kickoff = 1;

			if (EndOfHalf_Event != null) {
				EndOfHalf_Event (_stateIndex);
			}
			break;
		}
		case 4:
		{
			_matchTicks = 1200;
			_halfTime = 450;

			_activeFixture._homeScore = _hGoals;
			_activeFixture._awayScore = _aGoals;

			if (CompetitionManager.GoToExtraTime (_activeFixture)) {
				if (EndOfHalf_Event != null) {
					EndOfHalf_Event (_stateIndex);
				}
				PenaltyShootout ();
				// Returning skips the increment below, so PenaltyShootout's reset of _stateIndex
				// to 1 stands.
				return;
			} else {
				MatchEnded ();
			}
			break;
		}}
		_stateIndex ++;
	}

	void PenaltyShootout() {
		if(PenaltyShootout_Event != null)
			PenaltyShootout_Event();

		// Kick counting restarts at 1, and from now on MatchFrame takes one kick per frame.
		_stateIndex = 1;
		_isShootOut = true;
	}

	/// <summary>
	/// Without teamRelative, returns the position in the home frame by mirroring when away has the
	/// ball: away at (3, 20) shows as (17, 8).
	/// </summary>
	public PitchCoord GetBallPos(bool teamRelative = false) {
		if(teamRelative)
			return _ballLoc;

		
		if(_teamOnBall == 0)
			return _ballLoc;
		else {
			PitchCoord loc = _ballLoc;
			loc.x = 20 - _ballLoc.x;
			loc.y = 28 - _ballLoc.y;
			return loc;
		}
	}

	/// <summary>
	/// Records a goal for the side in possession. With a forced loss, a goal by the user's club
	/// becomes a keeper save instead. Shootout goals count in the penalty tallies and goal counters
	/// but not in team stats or player ratings. The conceding side kicks off next.
	/// </summary>
	void GoalScored(Player scorer, ShotType shotType) {
		if(_forceLoss && scorer.GetClub() == GameController.Instance.GetMyClub()) {
			KeeperSave(false);
			return;
		}
		
		switch(shotType) {
		case ShotType.ShortShot: {
			// Short shots credit an assist to the previous holder half the time, when that holder
			// is a different player from the same club.
			if(_lastPlayer.ClubID == scorer.ClubID && _lastPlayer != scorer && UnityEngine.Random.Range(0, 2) == 1) {
				_lastPlayer._lastMatchStats._assists ++;
				_lastPlayer.AdjustMatchRating(Player.MatchRatingEvent.Assist);
			}
			break;
		}
		case ShotType.LongShot: {
			break;
		}
		case ShotType.Cross: {
			break;
		}
		case ShotType.Corner: {
			break;
		}
		case ShotType.Freekick: {
			break;
		}
		case ShotType.Penalty: {
			break;
		}
		case ShotType.Rebound: {
			break;
		}}
		
		if(_teamOnBall == 0) {
			if(_isShootOut) {
				_activeFixture._homePenalties ++;
			}
			_hGoals ++;
		} else {
			if(_isShootOut) {
				_activeFixture._awayPenalties ++;
			}
			_aGoals ++;
		}

		if(!_isShootOut) {
			_teams[_teamOnBall]._stats._goals ++;
			_teams[OOPIndex()]._stats._conceeded ++;
			_teams[OOPIndex()]._activePlayers[0].AdjustMatchRating(Player.MatchRatingEvent.Conceded);
			scorer._lastMatchStats._goals ++;
			scorer.AdjustMatchRating(Player.MatchRatingEvent.Goal);
		}

		if(GoalScored_Event != null)
			GoalScored_Event(scorer, shotType);

		CheckGoalAchievements(scorer, shotType);

		// _teamOnBall is still the scoring side here, so OOPIndex is the side that conceded.
		_kickoff = OOPIndex();
	}

	/// <summary>
	/// Gives the ball to the highest-numbered filled outfield slot; the keeper in slot 0 is never
	/// chosen.
	/// </summary>
	void KickOff(int teamRef) {
		//Find a forward
		
		for(int i = 10; i > 0; i --) {
			if(_teams[teamRef]._activePlayers[i] != null)
			{
				// The centre spot (10, 14) mirrors onto itself, so it stays put if possession
				// changes.
				SwitchPossession(_teams[teamRef]._activePlayers[i], 10, 14);
				break;
			}
		}

		if(Kickoff_Event != null)
			Kickoff_Event();
	}

	/// <summary>
	/// Returns 0 for a completed pass, 2 for a foul and 1 for a won challenge, from one roll over
	/// receiver value, twice the challenger's aggression term and the challenger's defence. Only
	/// one aggression term forms the foul band; the other adds to the challenger's share. Example:
	/// receiver 50 at passDist 4 gives 25, aggression 80 gives 12 halved to 6, and defence is 40,
	/// so the total is 77: about 32 percent pass, 8 percent foul and 60 percent won.
	/// </summary>
	public int ProcessChallenge(Player challenger, Player recipient, PitchCoord targetLoc, int passDist) {
		float recipientTest = 0f;
		recipientTest = recipient.GetReceiverValue(targetLoc.y, GetSquadModifier(_teamOnBall));

		//Pass Distance Penalty
		float distancePenalty = 1f;
		// Short passes are easier to keep: the factor is 4 for holding on, 2 for one zone, and
		// falls to 0.25 from five zones.
		if(passDist == 0)	//Bonus for no pass made
			distancePenalty = 4f;
		else if(passDist == 1)
			distancePenalty = 2f;
		else if(passDist == 2)
			distancePenalty = 1f;
		else if(passDist == 3)
			distancePenalty = 0.75f;
		else if(passDist == 4)
			distancePenalty = 0.5f;
		else if(passDist >= 5)
			distancePenalty = 0.25f;

		float challengerTest = 0.15f * challenger.Aggression;	//Aggression stat effective when challenging
		recipientTest *= distancePenalty;
		// The aggression term shrinks along with the receiver only for passes of three or more
		// zones.
		if(distancePenalty < 1f)
			challengerTest *= distancePenalty;

		float finalTest = UnityEngine.Random.Range(0f, recipientTest + (challengerTest * 2) + challenger.GetDefense(true, GetSquadModifier(OOPIndex())));

		if(finalTest < recipientTest) {
			return 0; //PASS SUCCESS
		} else if(finalTest < recipientTest + challengerTest) {
			return 2; //FOUL CALL
		} else {
			return 1; //CHALLENGE SUCCESS
		}
	}

	/// <summary>
	/// Counts filled slots, including the keeper.
	/// </summary>
	int GetRemainingPlayers(MatchSquad squad) {
		int remainingPlayers = 0;

		for(int i = 0; i < squad._activePlayers.Length; i ++)
			if(squad._activePlayers[i] != null)
				remainingPlayers ++;

		return remainingPlayers;
	}

	/// <summary>
	/// Books a foul by the defender on the ball holder, sets a free kick below depth 23 or a
	/// penalty from 23 on, and may show a card. Cards are only rolled while the fouler's side has
	/// more than eight players: then 1 in 150 is a straight red and 20 in 150 a yellow, and a
	/// second yellow becomes a red. FoulEvent gets 0 for no card, 1 for a yellow, 2 for a straight
	/// red and 3 for a second yellow.
	/// </summary>
	void Foul(Player victim, Player fouler) {
		//Report foul
		_foulsInHalf++;
		fouler._squadRef._stats._foulsMade ++;
		fouler._lastMatchStats._fouls ++;
		
		// _ballLoc is in the attacking side's frame, so depth 23 and beyond is near the goal being
		// attacked.
		if(_ballLoc.y < 23)
			_freekickGiven = true;
		else
			_penaltyGiven = true;

		int foulAction = 100;
		if(GetRemainingPlayers(fouler._squadRef) > 8)
			foulAction = UnityEngine.Random.Range(0, 150);
		
		if(foulAction == 0) {
			fouler._squadRef._stats._redCards ++;
			fouler._lastMatchStats._redCards ++;

			// A sent-off player's slot becomes null; the search runs over the side without the
			// ball, which is where the fouler plays.
			for(int i = 0; i < _teams[OOPIndex()]._activePlayers.Length; i ++) {
				if(fouler == _teams[OOPIndex()]._activePlayers[i]) {
					_teams[OOPIndex()]._activePlayers[i] = null;
					break;
				}
			}
			// Straight reds suspend for 1 league match, or for 3..4 matches otherwise.
			if(_activeFixture._fixtureType == FixtureType.League)
				fouler.SuspendPlayer(1, true);
			else
				fouler.SuspendPlayer(3 + UnityEngine.Random.Range(0, 2), true);
			
			fouler.AdjustMatchRating(Player.MatchRatingEvent.RedCard);
			if(FoulEvent != null)
				FoulEvent(_penaltyGiven, 2, fouler, victim);
		} else if(foulAction < 21) {
			fouler._squadRef._stats._yellowCards ++;
			fouler._lastMatchStats._yellowCards ++;
			if(fouler._lastMatchStats._yellowCards == 2) {
				// The second yellow becomes a red: team yellows fall by 2 and reds rise by 1, and
				// the player's yellows reset to 0.
				fouler._squadRef._stats._yellowCards -= 2;
				fouler._squadRef._stats._redCards ++;
				fouler._lastMatchStats._yellowCards = 0;
				fouler._lastMatchStats._redCards ++;

				for(int i = 0; i < _teams[OOPIndex()]._activePlayers.Length; i ++) {
					if(fouler == _teams[OOPIndex()]._activePlayers[i]) {
						_teams[OOPIndex()]._activePlayers[i] = null;
						break;
					}
				}
				// Second-yellow bans are 1 league match, or 2 matches otherwise.
				if(_activeFixture._fixtureType == FixtureType.League)
					fouler.SuspendPlayer(1, true);
				else
					fouler.SuspendPlayer(2, true);
				
				fouler.AdjustMatchRating(Player.MatchRatingEvent.RedCard);
				if(FoulEvent != null)
					FoulEvent(_penaltyGiven, 3, fouler, victim);
			} else {
				if(FoulEvent != null)
					FoulEvent(_penaltyGiven, 1, fouler, victim);
			}
		} else {
			if(FoulEvent != null)
				FoulEvent(_penaltyGiven, 0, fouler, victim);
		}

	}

	/// <summary>
	/// Below depth 19, a free kick becomes a pass of 1..6 zones with the lighter distance penalty.
	/// Closer in, half are shot from 25 - y zones, so y 21 shoots from 4, and half are crossed. The
	/// flag is cleared only afterwards, so Shoot and Cross still see it: both tag the outcome as a
	/// free kick, and Cross skips its interception test.
	/// </summary>
	void FreeKick() {
		if(_ballLoc.y < 19) {
			CheckForChallenge(UnityEngine.Random.Range(1, 7), true);	//1 -> 6
		} else {
			if(UnityEngine.Random.Range(0, 2) == 0)
				Shoot(25 - _ballLoc.y);
			else
				Cross();
		}
		
		_freekickGiven = false;
	}

	/// <summary>
	/// Spot kick from (10, 25) by the best finisher among the filled slots, keeper included. 85
	/// percent score. Of the rest, half are saved through KeeperSave and half miss, which gives the
	/// ball to the defending keeper, or to the first filled outfielder if the keeper is gone.
	/// </summary>
	void Penalty() {
		_penaltyGiven = false;

		_ballLoc.x = 10;
		_ballLoc.y = 25; //Penalty Spot
		
		//Find best penalty taker
		MatchSquad possteam = _teams[_teamOnBall];
		float finishing = 0f;
		for(int i = 0; i < possteam._activePlayers.Length; i ++) {
			if(possteam._activePlayers[i] != null) {
				if(possteam._activePlayers[i].GetFinishing(false) > finishing) {
					_currentPlayer = possteam._activePlayers[i];
					finishing = _currentPlayer.GetFinishing(false);
				}
			}
		}
		
		if(UnityEngine.Random.Range(0, 100) < 85) {
			GoalScored(_currentPlayer, ShotType.Penalty);
		} else {
			if(UnityEngine.Random.Range(0, 2) == 0) {
				if(ShotMade_Event != null)
					ShotMade_Event(_currentPlayer, true, ShotType.Penalty);
					
				KeeperSave(true);
			} else {
				if(ShotMade_Event != null)
					ShotMade_Event(_currentPlayer, false, ShotType.Penalty);
					
				//Miss
				if(_teams[OOPIndex()]._activePlayers[0] != null)
					SwitchPossession(_teams[OOPIndex()]._activePlayers[0], 10, 28);
				else {
					for(int i = 1; i < _teams[OOPIndex()]._activePlayers.Length; i ++) {
						if(_teams[OOPIndex()]._activePlayers[i] != null) {
							SwitchPossession(_teams[OOPIndex()]._activePlayers[i], 10, 28);
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Shootout kick by the best finisher on the side who has not yet taken one this match. 65
	/// percent score, and the rest are split evenly between saves through KeeperSave and misses.
	/// </summary>
	void ShootoutPenalty() {
		_penaltyGiven = false;

		_ballLoc.x = 10;
		_ballLoc.y = 25; //Penalty Spot
		
		//Find best penalty taker
		MatchSquad possteam = _teams[_teamOnBall];
		float finishing = 0f;
		for(int i = 0; i < possteam._activePlayers.Length; i ++) {
			if(possteam._activePlayers[i] != null) {
				if(possteam._activePlayers[i]._lastMatchStats._tookPenalty == false && possteam._activePlayers[i].GetFinishing(false) > finishing) {
					_currentPlayer = possteam._activePlayers[i];
					finishing = _currentPlayer.GetFinishing(false);
				}
			}
		}
		// The taker is marked so the next kick for this side goes to someone else.
		_currentPlayer._lastMatchStats._tookPenalty = true;
		
		if(UnityEngine.Random.Range(0, 100) < 65) {
			GoalScored(_currentPlayer, ShotType.Penalty);
		} else {
			if(UnityEngine.Random.Range(0, 2) == 0) {
				if(ShotMade_Event != null)
					ShotMade_Event(_currentPlayer, true, ShotType.Penalty);
					
				KeeperSave(true);
			} else {
				if(ShotMade_Event != null)
					ShotMade_Event(_currentPlayer, false, ShotType.Penalty);
			}
		}
	}

	/// <summary>
	/// Resolves a keeper stop. defendStat is rolled over twice the attacking rating plus eight
	/// times the keeper's goalkeeping. Below the attack rating the ball is parried back into the
	/// box; below twice the attack it goes out for a corner; otherwise the keeper's side gets it.
	/// Example: attack 50, goalkeeping 60 and modifiers of 1 give a range of 580, so about 9
	/// percent parry, 9 percent corner and 83 percent held.
	/// </summary>
	void KeeperSave(bool allowCommentary) {
		float attackStat = _teams[_teamOnBall].GetAttackRating(true, false) * GetSquadModifier(_teamOnBall);
		
		float defendStat = 0f;
		if(_teams[OOPIndex()]._activePlayers[0] != null)
			defendStat = UnityEngine.Random.Range(0f, (attackStat * 2f) + (_teams[OOPIndex()]._activePlayers[0].GetGoalkeeping(true) * GetSquadModifier(OOPIndex()) * 8f));

		// The keeper gets the save rating in every outcome.
		_teams[OOPIndex()]._activePlayers[0].AdjustMatchRating(Player.MatchRatingEvent.Save);
		if(defendStat < attackStat) {
			if(allowCommentary) {
				if(KeeperSave_Event != null)
					KeeperSave_Event(_teams[OOPIndex()]._activePlayers[0], true);
			}
			//Parry
			PitchCoord p;
			// The parry lands at x 5..15 and y 25..28 in the attacking frame.
			p.x = UnityEngine.Random.Range(5, 16);	//5-15
			p.y = UnityEngine.Random.Range(25, PitchLength);	//25-28
			Parry(p);
		} else {
			if(allowCommentary) {
				if(KeeperSave_Event != null)
					KeeperSave_Event(_teams[OOPIndex()]._activePlayers[0], false);
			}
			
			//Miss
			if(defendStat < attackStat * 2f)
				AwardCorner();
			else {
				if(_teams[OOPIndex()]._activePlayers[0] != null)
					SwitchPossession(_teams[OOPIndex()]._activePlayers[0], 10, 28);
				else {
					for(int i = 1; i < _teams[OOPIndex()]._activePlayers.Length; i ++) {
						if(_teams[OOPIndex()]._activePlayers[i] != null) {
							SwitchPossession(_teams[OOPIndex()]._activePlayers[i], 10, 28);
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Only sets the flag; MatchUpdate takes the corner on the next tick for the side still in
	/// possession.
	/// </summary>
	void AwardCorner() {
		_cornerGiven = true;
	}

	/// <summary>
	/// Hands the ball to newPlayer at newBallLoc, given in the current possessing side's frame.
	/// When newPlayer belongs to the other side, possession flips and the counter window is set
	/// from the new side's play style (Counter 6, Possession 4, Direct 3, LongBall 2). That value
	/// is adjusted by the now-defending side's mentality (Cautious -2, Attacking +1), and the
	/// location is mirrored, so (4, 12) becomes (16, 16).
	/// </summary>
	public void SwitchPossession(Player newPlayer, PitchCoord newBallLoc) {
		if(newPlayer == null) {
			Debug.LogError("Null player selected");
		}
		
		// Only this overload records the previous holder for assists.
		_lastPlayer = _currentPlayer;
		_currentPlayer = newPlayer;
		_ballLoc = newBallLoc;
		if(_currentPlayer._squadRef != _teams[_teamOnBall]) {
			Debugger.Print("Possession lost");
			if(_teamOnBall == 0) {
				_teamOnBall = 1;
			} else {
				_teamOnBall = 0;
			}

			switch(_teams[_teamOnBall].GetPlayStyle(true)) {
			case PlayStyle.Counter: {
				_activeCounter = 6;
				break;
			}
			case PlayStyle.Direct: {
				_activeCounter = 3;
				break;
			}
			case PlayStyle.LongBall: {
				_activeCounter = 2;
				break;
			}
			case PlayStyle.Possession: {
				_activeCounter = 4;
				break;
			}}
			switch(_teams[OOPIndex()].GetMentality(true)) {
			case Mentality.Cautious: {
				_activeCounter -= 2;
				break;
			}
			case Mentality.Attacking: {
				_activeCounter += 1;
				break;
			}
			}

			_ballLoc.x = 20 - _ballLoc.x;
			_ballLoc.y = 28 - _ballLoc.y;
		}
	}

	/// <summary>
	/// Same as the PitchCoord overload, but it takes separate coordinates, does not update
	/// _lastPlayer, and uses counter windows of 4 for Direct and LongBall. Callers pass (10, 28)
	/// for the defending keeper, which after the flip is (10, 0), that side's own goal line.
	/// </summary>
	public void SwitchPossession(Player newPlayer, int x, int y) {
		if(newPlayer == null) {
			Debug.LogError("Null player selected");
		}
		
		_currentPlayer = newPlayer;
		_ballLoc.x = x;
		_ballLoc.y = y;
		if(_currentPlayer._squadRef != _teams[_teamOnBall]) {
			Debugger.Print("Possession lost");
			if(_teamOnBall == 0) {
				_teamOnBall = 1;
			} else {
				_teamOnBall = 0;
			}

			switch(_teams[_teamOnBall].GetPlayStyle(true)) {
			case PlayStyle.Counter: {
				_activeCounter = 6;
				break;
			}
			case PlayStyle.Direct: {
				_activeCounter = 4;
				break;
			}
			case PlayStyle.LongBall: {
				_activeCounter = 4;
				break;
			}
			case PlayStyle.Possession: {
				_activeCounter = 4;
				break;
			}}
			switch(_teams[OOPIndex()].GetMentality(true)) {
			case Mentality.Cautious: {
				_activeCounter -= 2;
				break;
			}
			case Mentality.Attacking: {
				_activeCounter += 1;
				break;
			}
			}

			_ballLoc.x = 20 - _ballLoc.x;
			_ballLoc.y = 28 - _ballLoc.y;
		}
	}

	/// <summary>
	/// Tick of each side's next substitution window, indexed like _teams.
	/// </summary>
	int[] _nextSubFrame = new int[2];

	/// <summary>
	/// One step of play. A pending kickoff, free kick, penalty, rebound or corner is served in that
	/// order and uses the whole tick. Otherwise substitution windows, fitness and injuries are
	/// handled before the ball moves through the Action_ method for its depth.
	/// </summary>
	void MatchUpdate() {
		if(_activeCounter > 0)
			_activeCounter --;
		
		// Returning after each of these means a flag set during it waits for the next tick.
		if(_kickoff >= 0) {
			KickOff(_kickoff);
			_kickoff = -1;
			return;
		}
		
		if(_freekickGiven) {
			FreeKick();
			return;
		}
		
		if(_penaltyGiven) {
			Penalty();
			return;
		}

		if(_reboundShot) {
			Shoot(PitchLength - _ballLoc.y);	//Always the same distance.
			return;
		}

		if(_cornerGiven) {
			if(CornerGiven_Event != null)
				CornerGiven_Event(_teamOnBall);

			Corner();
			return;
		}
		
		//Substitutions Check
		if(_matchTicks == _nextSubFrame[0]) {
			// A side only substitutes while the other side has the ball; otherwise its window
			// slides one tick and is tried again on the next tick.
			if(_teamOnBall == 1) {
				ProcessSubstitution(0, true);
			} else {
				_nextSubFrame[0] ++;
			}
		}

		if(_matchTicks == _nextSubFrame[1]) {
			if(_teamOnBall == 0) {
				ProcessSubstitution(1, true);
			} else {
				_nextSubFrame[1] ++;
			}
		}
		
        // No fitness for preseason friendlies
		if(_activeFixture._compID != "U23") {	
			//Update Fitness
			for(int i = 0; i < 11; i ++) {
				// Fitness and injuries stop for a side once it has had six injuries; keepers count
				// 15 extra zones of distance.
				if(_teams[0]._activePlayers[i] != null && _teams[0]._injuries < 6) {
					if(i == 0) {
						_teams[0]._activePlayers[i].ApplyFitnessChange(FormationManager.GetPositionOrigin(_teams[0].GetFormation(true), i).Distance(_ballLoc) + 15, _teamOnBall == 0);
					} else {
						_teams[0]._activePlayers[i].ApplyFitnessChange(FormationManager.GetPositionOrigin(_teams[0].GetFormation(true), i).Distance(_ballLoc), _teamOnBall == 0);
					}
						
					//Injury Check
					if(_teams[0]._activePlayers[i] != _currentPlayer && UnityEngine.Random.Range(0, 2000000) < Mathf.Pow((100 - _teams[0]._activePlayers[i].Condition()), 1.5f)) {	//Condition check against active players 100 -> 50 == 0f -> 1f
						// Injury odds per tick are (100 - condition)^1.5 in 2,000,000: condition
						// 50 gives about 354, roughly 1 in 5,650.
						_teams[0]._activePlayers[i].InjurePlayer(InjuryData.GetRandomInjury(false));
						_teams[0]._injuries ++;
						// Each injury asks for an immediate substitution without moving the next
						// window.
						ProcessSubstitution(0, false);
					}
				}
				
				if(_teams[1]._activePlayers[i] != null && _teams[1]._injuries < 6) {
					if(i == 0) {
						_teams[1]._activePlayers[i].ApplyFitnessChange(FormationManager.GetPositionOrigin(_teams[1].GetFormation(true), i).Distance(_ballLoc) + 15, _teamOnBall == 1);
					} else {
						_teams[1]._activePlayers[i].ApplyFitnessChange(FormationManager.GetPositionOrigin(_teams[1].GetFormation(true), i).Distance(_ballLoc), _teamOnBall == 1);
					}
					
					//Injury Check
					if(UnityEngine.Random.Range(0, 2000000) < Mathf.Pow((100 - _teams[1]._activePlayers[i].Condition()), 1.5f)) {	//50 -> 100
						_teams[1]._activePlayers[i].InjurePlayer(InjuryData.GetRandomInjury(false));
						_teams[1]._injuries ++;
						ProcessSubstitution(1, false);
					}
				}
			}
		}

		//Progress ball
		switch(GetAreaForZone(_ballLoc.y)) {
		case ActionArea.Defense: {
			Action_Defense();
			break;
		}
		case ActionArea.Possession: {
			Action_Possession();
			break;
		}
		case ActionArea.Penetrate: {
			Action_Penetrate();
			break;
		}
		case ActionArea.AttackingLong: {
			Action_AttackingLong();
			break;
		}
		case ActionArea.AttackingMid: {
			Action_AttackingMid();
			break;
		}
		case ActionArea.CrossLong: {
			Action_CrossLong();
			break;
		}
		case ActionArea.AttackingShort: {
			Action_AttackingShort();
			break;
		}
		case ActionArea.CrossShort: {
			Action_CrossShort();
			break;
		}
		case ActionArea.Shooting: {
			Action_Shooting();
			break;
		}
		default: {
			Action_Possession();
			break;
		}}
	}

	/// <summary>
	/// Decides who reaches a parried ball with the same running-total roll as CheckForChallenge,
	/// but with a flat 0.02 loss per zone of distance and no midfield ratio. A team-mate of the
	/// shooter sets up a rebound shot for the next tick; a defender takes possession.
	/// </summary>
	void Parry(PitchCoord parryLoc) {
		//The pass can become challenged here, and the player with the greater test obviously has a slightly better chance (remembe to record challenges)

		PitchCoord oopTargetLoc = parryLoc;
		oopTargetLoc.x = 20 - parryLoc.x;
		oopTargetLoc.y = (PitchLength - 1) - parryLoc.y;

		//Adjust test values based on player position, influenced by coach
		float passTest = 0;
		float challengeTest = 0;
		float passTestUpper = 0f;

		float tempVal = 0;

		float[] tests = new float[20];
		int index = 0;
		
		int posOrigin = 0;
		MatchSquad pTeam = _teams[_teamOnBall];
		MatchSquad oTeam = _teams[OOPIndex()];

		int k;

		for(int i = 1; i < 11; i ++) {
			if(pTeam._activePlayers[i] != null && pTeam._activePlayers[i] != _currentPlayer) {
				posOrigin = FormationManager.GetPositionOrigin(pTeam.GetFormation(true), i, pTeam.GetMentality(true)).Distance(parryLoc) + 1;
				tempVal = Mathf.Clamp(pTeam._activePlayers[i].GetReceiverValue(parryLoc.y, GetSquadModifier(_teamOnBall)) * (1f - (posOrigin * 0.02f)), 0.1f, 200f);
				
				passTest += tempVal;
				passTestUpper += tempVal;
				tests[index ++] = passTestUpper;
			} else {
				tests[index ++] = passTestUpper;
			}
		}
		for(int i = 1; i < 11; i ++) {
			if(oTeam._activePlayers[i] != null) {
				posOrigin = FormationManager.GetPositionOrigin(oTeam.GetFormation(true), i, oTeam.GetDefensiveTactic(true)).Distance(oopTargetLoc) + 1;
				tempVal = Mathf.Clamp(oTeam._activePlayers[i].GetReceiverValue(oopTargetLoc.y, GetSquadModifier(OOPIndex())) * (1f - (posOrigin * 0.02f)), 0.1f, 200f);
				
				challengeTest += tempVal;
				passTestUpper += tempVal;
				tests[index ++] = passTestUpper;
			} else {
				tests[index ++] = passTestUpper;
			}
		}
		
		float endActionVal = UnityEngine.Random.Range(0f, passTestUpper);

		//Find resulting player
		for(k = 0; k < 10; k ++) {
			// Attacking entries are checked first, so a roll inside the attacking total always
			// gives a rebound.
			if(pTeam._activePlayers[k + 1] != null && endActionVal <= tests[k]) {
				_reboundShot = true;
				SwitchPossession(pTeam._activePlayers[k + 1], parryLoc);
				return;
			}
		}

		for(k = 10; k < 20; k ++) {
			if(oTeam._activePlayers[k - 9] != null && endActionVal <= tests[k]) {
				SwitchPossession(oTeam._activePlayers[k - 9], parryLoc);
				break;
			}
		}
	}

	/// <summary>
	/// Weighted random pick among outfield slots 1..10. Each weight is the sum of the ratings
	/// flagged in selectionStat, reduced by falloff per zone between the player's formation spot
	/// and loc, and floored at 0.1. With inPos the spot comes from the team's mentality, otherwise
	/// from its defensive tactic. Returns null only when every slot is empty. With falloff 0.04, a
	/// player five zones away keeps 80 percent.
	/// </summary>
	Player SelectPlayer(MatchSquad team, int selectionStat, PitchCoord loc, float falloff, bool inPos) {
		Player selectedPlayer = new Player();

		float[] tests = new float[10];
		float upperTest = 0f;

		float test = 0f;
		int posOrigin = 0;
		for(int i = 1; i < 11; i ++) {
			
			if(team._activePlayers[i] == null) {
				// Empty slots get 0, and since the pick below also requires a player, they are
				// never chosen.
				tests[i - 1] = 0f;
				continue;
			}

			test = 0f;

			if((selectionStat & Defending) > 0) {
				test += team._activePlayers[i].GetDefense(true, 1f);
			}

			if((selectionStat & Midfielding) > 0) {
				test += team._activePlayers[i].GetPossession(true, 1f);
			}

			if((selectionStat & Attacking) > 0) {
				test += team._activePlayers[i].GetAttacking(true, 1f);
			}

			if((selectionStat & Finishing) > 0) {
				test += team._activePlayers[i].GetFinishing(true, 1f);
			}
			
			if(inPos) {
				posOrigin = FormationManager.GetPositionOrigin(team.GetFormation(true), i, team.GetMentality(true)).Distance(loc);
			} else {
				posOrigin = FormationManager.GetPositionOrigin(team.GetFormation(true), i, team.GetDefensiveTactic(true)).Distance(loc);
			}
			
			upperTest += Mathf.Max(test * (1f - (posOrigin * falloff)), 0.1f);

			tests[i - 1] = upperTest;
		}

		float activeTest = UnityEngine.Random.Range(0f, upperTest);

		for(int i = 0; i < 10; i ++) {
			if(team._activePlayers[i + 1] != null && activeTest <= tests[i]) {
				return team._activePlayers[i + 1];
			}
		}

		return null;
	}

	/// <summary>
	/// Resolves a cross by the holder. A defender chosen near the mirrored ball tries to cut it
	/// out; if the cross gets through, a shooter is picked near (10, 27) by finishing. One in four
	/// crosses is shot at goal against the keeper. Of the rest, 1 in 10 goes for a corner, 2 in 10
	/// go to KeeperSave without commentary, and the others go to the keeper's side.
	/// </summary>
	public void Cross() {
		bool successful = false;
		MatchSquad tOOP = _teams[OOPIndex()];
		MatchSquad tPos = _teams[_teamOnBall];

		if(Cross_Event != null)
			Cross_Event(_currentPlayer);
		
		//Check for cross intercept
		float catTest = 0;
		catTest = (_currentPlayer.GetAttacking(true, GetSquadModifier(_teamOnBall)) + _currentPlayer.GetFinishing(true, GetSquadModifier(_teamOnBall))) / 2f;
		
		float defTest = 0;
		
		//Select player
		MatchSquad defTeam = _teams[OOPIndex()];
		PitchCoord defTargetLoc = _ballLoc;
		defTargetLoc.x = 20 - defTargetLoc.x;
		defTargetLoc.y = (PitchLength - 1) - defTargetLoc.y;

		Player intPlayer = SelectPlayer(defTeam, Defending, defTargetLoc, 0.04f, false);

		defTest = intPlayer.GetDefense(true, GetSquadModifier(OOPIndex()));
		
		// The interception chance is defence over defence plus the crosser's average of attacking
		// and finishing; free-kick deliveries skip it.
		if(!_freekickGiven && UnityEngine.Random.Range(0f, defTest + catTest) < defTest)	//Attack stats weighted, static defense stat and no skew
			successful = true;

		if(successful) {
			// A cut-out cross goes for a corner 1 time in 10; otherwise the interceptor gets the
			// ball at the current spot, mirrored by SwitchPossession.
			if(UnityEngine.Random.Range(0, 10) == 0) {
				AwardCorner();
			} else {
				SwitchPossession(intPlayer, _ballLoc);
			}
		} else {
			//Select player
			PitchCoord posTargetLoc;
			posTargetLoc.x = 10;
			posTargetLoc.y = 27;
			
			Player shooter = SelectPlayer(tPos, Finishing, posTargetLoc, 0.04f, true);
			
			int shootAction = UnityEngine.Random.Range(0, 4);
			if(shootAction == 0) {
				//Shoot
				float finalDefense = 0f;
				if(tOOP._activePlayers[0] != null)
					finalDefense = UnityEngine.Random.Range(0f, shooter.GetFinishing(true, GetSquadModifier(_teamOnBall)) + tOOP._activePlayers[0].GetGoalkeeping(true, GetSquadModifier(OOPIndex())) * (2f + CatchupMod(_teamOnBall)));
				
				if(finalDefense < shooter.GetFinishing(true, GetSquadModifier(_teamOnBall))) {
					//Goal
					_teams[_teamOnBall]._stats._shotsOnTarget ++;
					shooter._lastMatchStats._shots ++;
					_currentPlayer._lastMatchStats._assists ++;
					_currentPlayer.AdjustMatchRating(Player.MatchRatingEvent.Assist);
					if(_freekickGiven)
						GoalScored(shooter, ShotType.Freekick);
					else
						GoalScored(shooter, ShotType.Cross);
				} else {
					// A stopped cross shot is saved half the time and misses otherwise.
					if(UnityEngine.Random.Range(0, 2) == 0) {
						//Shoot saved by OOP
						_teams[_teamOnBall]._stats._shotsOnTarget ++;
						_currentPlayer._lastMatchStats._shots ++;
						_currentPlayer.AdjustMatchRating(Player.MatchRatingEvent.OnTargetShot);
						if(ShotMade_Event != null) {
							if(_freekickGiven)
								ShotMade_Event(shooter, true, ShotType.Freekick);
							else
								ShotMade_Event(shooter, true, ShotType.Cross);
						}
						
						//Keeper save commentary
						KeeperSave(true);
					} else {
						//Shoot miss
						_teams[_teamOnBall]._stats._shotsOffTarget ++;
						_currentPlayer._lastMatchStats._shots ++;
						
						if(ShotMade_Event != null) {
							if(_freekickGiven)
								ShotMade_Event(shooter, false, ShotType.Freekick);
							else
								ShotMade_Event(shooter, false, ShotType.Cross);
						}
						
						if(tOOP._activePlayers[0] != null)
							SwitchPossession(tOOP._activePlayers[0], 10, 28);
						else {
							for(int i = 1; i < tOOP._activePlayers.Length; i ++) {
								if(tOOP._activePlayers[i] != null) {
									SwitchPossession(tOOP._activePlayers[i], 10, 28);
									break;
								}
							}
						}
					}
				}
			} else {
				//Intercepted by keeper
				
				shootAction = UnityEngine.Random.Range(0, 10);
				if(shootAction == 0) {
					//Award corner
					AwardCorner();
				} else if(shootAction <= 2) {
					//Intercepted by keeper
					KeeperSave(false);
				} else {
					if(tOOP._activePlayers[0] != null)
						SwitchPossession(tOOP._activePlayers[0], 10, 28);
					else {
						for(int i = 1; i < tOOP._activePlayers.Length; i ++) {
							if(tOOP._activePlayers[i] != null) {
								SwitchPossession(tOOP._activePlayers[i], 10, 28);
								break;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Resolves a shot from distance zones, 29 - y from open play. The holder's average of
	/// attacking and finishing is compared with the opposing defence after removing 70 percent of
	/// the smaller value from both. The ratio sets an on-target chance of 15 to 81 percent, scaled
	/// by 1.3 - 0.15 × distance. An on-target shot then faces the keeper, and a goal is labelled
	/// rebound, free kick, short (under 6) or long, in that priority.
	/// </summary>
	public void Shoot(int distance) {
		bool isFreeKick = _freekickGiven;
		
		bool isRebound = _reboundShot;
		// The rebound flag is cleared here so the follow-up happens once; the free-kick flag is
		// left for FreeKick to clear.
		_reboundShot = false;

		MatchSquad offTeam = _teams[OOPIndex()];

		float finalTest = 0f;
		float attackTest = (_currentPlayer.GetAttacking(true, GetSquadModifier(_teamOnBall)) + _currentPlayer.GetFinishing(true, GetSquadModifier(_teamOnBall))) / 2; //This value is weighted at 45 to 55, team2 is static at 45
		float defenseTest = _teams[OOPIndex()].GetDefensiveRating(true, true) * GetSquadModifier(OOPIndex());		//Thsi value is weighted at 45 to 55, team 1 is static at 45
		
		//Weight impact of individual stats more
		float staticTest = Mathf.Min(defenseTest, attackTest) * 0.7f; //Reduce weighting of static skill penalty
		defenseTest -= staticTest;
		attackTest -= staticTest;
		
		// Example: attack 60 and defence 50 both lose 35, leaving 25 and 15, and 25 / 15 × 45 = 75
		// percent. At distance 3 the factor 0.85 gives 63.75; at distance 2 the factor is 1.0;
		// from 9 zones it is negative, so no shot hits the target.
		attackTest = Mathf.Max(15f, Mathf.Min(1.8f, attackTest / defenseTest) * 45f); //Clamp

		//Penalise distance, less sighltly for keeper, more for outfield
		attackTest *= 1.3f - (distance * 0.15f);
		if(UnityEngine.Random.Range(0, 100) < attackTest) {

			//Goal attempt on target
			_teams[_teamOnBall]._stats._shotsOnTarget ++;
			_currentPlayer._lastMatchStats._shots ++;
			_currentPlayer.AdjustMatchRating(Player.MatchRatingEvent.OnTargetShot);
			
			float finalDefense = 0f;
			// The keeper's share grows with distance: finishing 60 and goalkeeping 60 at distance
			// 3 give a range of 60 + 60 × 1.5 = 150, so 40 percent score.
			if(offTeam._activePlayers[0] != null)
				finalDefense = UnityEngine.Random.Range(0f, _currentPlayer.GetFinishing(true, GetSquadModifier(_teamOnBall)) + offTeam._activePlayers[0].GetGoalkeeping(true, GetSquadModifier(OOPIndex())) * (0.6f + (distance * 0.3f) + CatchupMod(_teamOnBall)));
			
			if(finalDefense < _currentPlayer.GetFinishing(true, GetSquadModifier(_teamOnBall))) {
				//Goal
				if(isRebound)
					GoalScored(_currentPlayer, ShotType.Rebound);
				else if(isFreeKick)
					GoalScored(_currentPlayer, ShotType.Freekick);
				else if(distance < 6)
					GoalScored(_currentPlayer, ShotType.ShortShot);
				else
					GoalScored(_currentPlayer, ShotType.LongShot);
			} else {
				//Save
				
				if(ShotMade_Event != null) {
					if(isRebound)
						ShotMade_Event(_currentPlayer, true, ShotType.Rebound);
					else if(isFreeKick)
						ShotMade_Event(_currentPlayer, true, ShotType.Freekick);
					else if(distance < 6)
						ShotMade_Event(_currentPlayer, true, ShotType.ShortShot);
					else
						ShotMade_Event(_currentPlayer, true, ShotType.LongShot);
				}
				KeeperSave(true);
			}
		} else {
			//Goal shot off target
			_teams[_teamOnBall]._stats._shotsOffTarget ++;
			_currentPlayer._lastMatchStats._shots ++;
			_currentPlayer.AdjustMatchRating(Player.MatchRatingEvent.MissedShot);

			if(ShotMade_Event != null) {
				if(isRebound)
					ShotMade_Event(_currentPlayer, false, ShotType.Rebound);
				else if(isFreeKick)
					ShotMade_Event(_currentPlayer, false, ShotType.Freekick);
				else if(distance < 6)
					ShotMade_Event(_currentPlayer, false, ShotType.ShortShot);
				else
					ShotMade_Event(_currentPlayer, false, ShotType.LongShot);
			}
			
			// An off-target shot goes for a corner 1 time in 10; otherwise the defending keeper,
			// or that side's first filled outfielder, restarts.
			if(UnityEngine.Random.Range(0, 10) == 0) {
				//Corner
				AwardCorner();
			} 
			else if(offTeam._activePlayers[0] != null)
				SwitchPossession(offTeam._activePlayers[0], 10, 28);
			else {
				for(int i = 1; i < offTeam._activePlayers.Length; i ++) {
					if(offTeam._activePlayers[i] != null) {
						SwitchPossession(offTeam._activePlayers[i], 10, 28);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Takes a corner for the side in possession. The outfielder with the best possession rating
	/// delivers, and the delivery beats the defence when a roll over 0.35 × possession plus the
	/// defensive rating lands above the defensive rating. A shooter is then drawn by finishing
	/// alone (falloff 0) and beats the keeper when a roll over half his finishing plus goalkeeping
	/// lands above goalkeeping. A failed delivery goes to KeeperSave without commentary.
	/// </summary>
	void Corner() {
		_cornerGiven = false;

		_teams[_teamOnBall]._stats._corners ++;
		//Corner kick test

		//Find best corner taker
		MatchSquad posTeam = _teams[_teamOnBall];
		float bestSkill = -1f;
		float skillTest = 0f;
		Player cornerTaker = null;
		for(int i = 1; i < 11; i ++) {
			if(posTeam._activePlayers[i] != null) {
				skillTest = posTeam._activePlayers[i].GetPossession(true);
				if(skillTest > bestSkill) {
					bestSkill = skillTest;
					cornerTaker = posTeam._activePlayers[i];
				}
			}
		}

		if(cornerTaker != null && CornerTaken_Event != null)
			CornerTaken_Event(cornerTaker);

		//Test against keeper
		float defTest = _teams[OOPIndex()].GetDefensiveRating(true, true) * GetSquadModifier(OOPIndex());	//Static for both teams
		// Example: possession 70 and defence 60 give a range of 84.5, so the delivery succeeds
		// about 29 percent of the time.
		if(UnityEngine.Random.Range(0f, (cornerTaker.GetPossession(true, GetSquadModifier(_teamOnBall)) * 0.35f) + defTest) > defTest) {
			//Corner delivered to player in box
			Player sho = SelectPlayer(_teams[_teamOnBall], Finishing, _ballLoc, 0f, true);

			if(_teams[OOPIndex()]._activePlayers[0] != null)
				defTest = _teams[OOPIndex()]._activePlayers[0].GetGoalkeeping(true, GetSquadModifier(OOPIndex()) * (1f + CatchupMod(_teamOnBall)));
			else
				defTest = 0f;
			// Finishing 70 against goalkeeping 60 gives 35 / 95, about 37 percent.
			if(UnityEngine.Random.Range(0f, (sho.GetFinishing(true, GetSquadModifier(_teamOnBall)) * 0.5f) + defTest) > defTest) {
				//Keeper beaten
				_currentPlayer._lastMatchStats._assists ++;
				_teams[_teamOnBall]._stats._shotsOnTarget ++;
				sho._lastMatchStats._shots ++;
				_currentPlayer.AdjustMatchRating(Player.MatchRatingEvent.Assist);
				GoalScored(sho, ShotType.Corner);
			} else {
				//Keeper saves
				
				if(UnityEngine.Random.Range(0, 3) == 0) {
					_teams[_teamOnBall]._stats._shotsOnTarget ++;
					sho._lastMatchStats._shots ++;

					if(ShotMade_Event != null)
						ShotMade_Event(sho, true, ShotType.Corner);
					
					KeeperSave(true);
				} else {
					_teams[_teamOnBall]._stats._shotsOffTarget ++;
					sho._lastMatchStats._shots ++;
					
					if(ShotMade_Event != null)
						ShotMade_Event(sho, false, ShotType.Corner);
						
					if(_teams[OOPIndex()]._activePlayers[0] != null)
						SwitchPossession(_teams[OOPIndex()]._activePlayers[0], 10, 28);
					else {
						for(int i = 1; i < _teams[OOPIndex()]._activePlayers.Length; i ++) {
							if(_teams[OOPIndex()]._activePlayers[i] != null) {
								SwitchPossession(_teams[OOPIndex()]._activePlayers[i], 10, 28);
								break;
							}
						}
					}
				}
			}
		} else {
			KeeperSave(false);
		}
	}

	/// <summary>
	/// Depth zones: 0..10 Defense, 11..17 Possession, 18..20 Penetrate, then one zone each for
	/// AttackingLong (21), AttackingMid (22), CrossLong (23), AttackingShort (24) and CrossShort
	/// (25), and 26..28 Shooting. Other values log an error and fall back to Possession.
	/// </summary>
	ActionArea GetAreaForZone(int zone) {
		switch(zone) {
		case 0:{
			return ActionArea.Defense;
		}
		case 1:{
			return ActionArea.Defense;
		}
		case 2:{
			return ActionArea.Defense;
		}
		case 3:{
			return ActionArea.Defense;
		}
		case 4:{
			return ActionArea.Defense;
		}
		case 5:{
			return ActionArea.Defense;
		}
		case 6:{
			return ActionArea.Defense;
		}
		case 7:{
			return ActionArea.Defense;
		}
		case 8:{
			return ActionArea.Defense;
		}
		case 9:{
			return ActionArea.Defense;
		}
		case 10:{
			return ActionArea.Defense;
		}
		case 11:{
			return ActionArea.Possession;
		}
		case 12:{
			return ActionArea.Possession;
		}
		case 13:{
			return ActionArea.Possession;
		}
		case 14:{
			return ActionArea.Possession;
		}
		case 15:{
			return ActionArea.Possession;
		}
		case 16:{
			return ActionArea.Possession;
		}
		case 17:{
			return ActionArea.Possession;
		}
		case 18:{
			return ActionArea.Penetrate;
		}
		case 19:{
			return ActionArea.Penetrate;
		}
		case 20:{
			return ActionArea.Penetrate;
		}
		case 21:{
			return ActionArea.AttackingLong;
		}
		case 22:{
			return ActionArea.AttackingMid;
		}
		case 23:{
			return ActionArea.CrossLong;
		}
		case 24:{
			return ActionArea.AttackingShort;
		}
		case 25:{
			return ActionArea.CrossShort;
		}
		case 26:{
			return ActionArea.Shooting;
		}
		case 27:{
			return ActionArea.Shooting;
		}
		case 28:{
			return ActionArea.Shooting;
		}
		default:
		{
			Debug.LogError("Invalid action area: " + zone);
			return ActionArea.Possession;
		}}
	}

	/// <summary>
	/// True from the second period onward, and false during a shootout, where _stateIndex counts
	/// kicks instead.
	/// </summary>
	public bool CanAlterPlaystlye() {
		if(_stateIndex > 1 && !_isShootOut)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Play from deep always moves forward 3..6 zones with the lighter distance penalty.
	/// </summary>
	void Action_Defense() {
		CheckForChallenge(UnityEngine.Random.Range(3, 7), true);	//3 -> 6
		return;
	}

	/// <summary>
	/// Chooses the pass length from the holder's play style, where 0 keeps the ball at the same
	/// depth. Possession holds 20 percent of the time and otherwise passes 1, 2, 3 or 4 zones 45,
	/// 30, 20 and 5 percent of the time. LongBall never holds and passes 5 zones 35 percent of the
	/// time. Any other play style leaves 0.
	/// </summary>
	void Action_Possession() {
		int passDist = 0;

		if(_currentPlayer == null) {
			Debug.LogError("Null Player");
		}
		PlayStyle playStyle = _currentPlayer._squadRef.GetPlayStyle(true);

		switch(playStyle) {
		case PlayStyle.Possession: {
			if(UnityEngine.Random.Range(0, 100) < 20)
				passDist = 0;
			else {
				int distance = UnityEngine.Random.Range(0, 100);
				if(distance < 5) {
					passDist = 4;
				} else if(distance < 25) {
					passDist = 3;
				} else if(distance < 55) {
					passDist = 2;
				} else {
					passDist = 1;
				}
			}

			break;
		}
		case PlayStyle.Direct: {
			if(UnityEngine.Random.Range(0, 100) < 15)
				passDist = 0;
			else {
				int distance = UnityEngine.Random.Range(0, 100);
				if(distance < 10) {
					passDist = 4;
				} else if(distance < 45) {
					passDist = 3;
				} else if(distance < 80) {
					passDist = 2;
				} else {
					passDist = 1;
				}
			}

			break;
		}
		case PlayStyle.LongBall: {			
			
			int distance = UnityEngine.Random.Range(0, 100);

			if(distance < 35) {
				passDist = 5;
			} else if(distance < 80) {
				passDist = 4;
			} else if(distance < 95) {
				passDist = 3;
			} else {
				passDist = 2;
			}

			break;
		}
		case PlayStyle.Counter: {			
			if(UnityEngine.Random.Range(0, 100) < 10)
				passDist = 0;
			else {
				int distance = UnityEngine.Random.Range(0, 100);

				if(distance < 25) {
					passDist = 4;
				} else if(distance < 65) {
					passDist = 3;
				} else if(distance < 90) {
					passDist = 2;
				} else {
					passDist = 1;
				}

			}

			break;
		}}
		
		CheckForChallenge(passDist, false);
		return;
	}

	/// <summary>
	/// Same scheme as Action_Possession with slightly different odds; here LongBall can hold 10
	/// percent of the time and passes at most 4 zones.
	/// </summary>
	void Action_Penetrate() {
		int passDist = 0;
		PlayStyle playStyle = _currentPlayer._squadRef.GetPlayStyle(true);

		switch(playStyle) {
		case PlayStyle.Possession: {
			if(UnityEngine.Random.Range(0, 100) < 20)
				passDist = 0;
			else {
				int distance = UnityEngine.Random.Range(0, 100);
				if(distance < 5) {
					passDist = 4;
				} else if(distance < 25) {
					passDist = 3;
				} else if(distance < 55) {
					passDist = 2;
				} else {
					passDist = 1;
				}
			}


			break;
		}
		case PlayStyle.Direct: {
			if(UnityEngine.Random.Range(0, 100) < 20)
				passDist = 0;
			else {
				int distance = UnityEngine.Random.Range(0, 100);
				if(distance < 10) {
					passDist = 4;
				} else if(distance < 45) {
					passDist = 3;
				} else if(distance < 80) {
					passDist = 2;
				} else {
					passDist = 1;
				}
			}
			break;
		}
		case PlayStyle.LongBall: {			
			if(UnityEngine.Random.Range(0, 100) < 10)
				passDist = 0;
			else {
				int distance = UnityEngine.Random.Range(0, 100);
				if(distance < 35) {
					passDist = 4;
				} else if(distance < 80) {
					passDist = 3;
				} else if(distance < 95) {
					passDist = 2;
				} else {
					passDist = 1;
				}
			}

			break;
		}
		case PlayStyle.Counter: {			
			if(UnityEngine.Random.Range(0, 100) < 20)
				passDist = 0;
			else {
				int distance = UnityEngine.Random.Range(0, 100);
				if(distance < 25) {
					passDist = 4;
				} else if(distance < 65) {
					passDist = 3;
				} else if(distance < 90) {
					passDist = 2;
				} else {
					passDist = 1;
				}
			}
			break;
		}}

		CheckForChallenge(passDist, false);
		return;
	}

	/// <summary>
	/// From depth 21, passDist 0 means a shot from 8 zones, where the distance factor in Shoot is
	/// only 0.1. Possession shoots 10 percent of the time, Direct 20, LongBall 30 and Counter 20.
	/// </summary>
	void Action_AttackingLong() {
		int passDist = 0;
		PlayStyle playStyle = _currentPlayer._squadRef.GetPlayStyle(true);

		switch(playStyle) {
		case PlayStyle.Possession: {
			int distance = UnityEngine.Random.Range(0, 100);
			if(distance < 55) {
				passDist = 2;
			} else if(distance < 90) {
				passDist = 1;
			}
			break;
		}
		case PlayStyle.Direct: {
			int distance = UnityEngine.Random.Range(0, 100);
			if(distance < 35) {
				passDist = 2;
			} else if(distance < 80) {
				passDist = 1;
			}
			break;
		}
		case PlayStyle.LongBall: {			
			int distance = UnityEngine.Random.Range(0, 100);
			if(distance < 30) {
				passDist = 2;
			} else if(distance < 70) {
				passDist = 1;
			}
			break;
		}
		case PlayStyle.Counter: {			
			int distance = UnityEngine.Random.Range(0, 100);
			if(distance < 40) {
				passDist = 2;
			} else if(distance < 80) {
				passDist = 1;
			}
			break;
		}}

		if(passDist == 0) {
			Shoot(PitchLength - _ballLoc.y);
		} else {
			CheckForChallenge(passDist, false);
		}
		return;
	}

	/// <summary>
	/// From depth 22 a shot is from 7 zones, and passes of 2..4 carry the ball to 24..26. Shots
	/// come 20, 30, 40 and 30 percent of the time for Possession, Direct, LongBall and Counter.
	/// </summary>
	void Action_AttackingMid() {
		int passDist = 0;
		PlayStyle playStyle = _currentPlayer._squadRef.GetPlayStyle(true);

		switch(playStyle) {
		case PlayStyle.Possession: {

			int distance = UnityEngine.Random.Range(0, 100);
			if(distance < 40) {
				passDist = 2;
			} else if(distance < 65) {
				passDist = 3;
			} else if(distance < 80) {
				passDist = 4;
			}

			break;
		}
		case PlayStyle.Direct: {
			int distance = UnityEngine.Random.Range(0, 100);
			if(distance < 30) {
				passDist = 2;
			} else if(distance < 50) {
				passDist = 3;
			} else if(distance < 70) {
				passDist = 4;
			}


			break;
		}
		case PlayStyle.LongBall: {			
			int distance = UnityEngine.Random.Range(0, 100);
			if(distance < 25) {
				passDist = 2;
			} else if(distance < 45) {
				passDist = 3;
			} else if(distance < 60) {
				passDist = 4;
			}

			break;
		}
		case PlayStyle.Counter: {			
			int distance = UnityEngine.Random.Range(0, 100);
			if(distance < 30) {
				passDist = 2;
			} else if(distance < 55) {
				passDist = 3;
			} else if(distance < 70) {
				passDist = 4;
			}
			break;
		}}
		if(passDist == 0) {
			Shoot(PitchLength - _ballLoc.y);
		} else {
			CheckForChallenge(passDist, false);
		}
		return;
	}

	/// <summary>
	/// Depth 23 always crosses.
	/// </summary>
	void Action_CrossLong() {
		Cross();
		return;
	}
	
	/// <summary>
	/// From depth 24 a shot is from 5 zones and so counts as a short shot. Possession shoots 20
	/// percent of the time, Direct 30, LongBall 35 and Counter 30.
	/// </summary>
	void Action_AttackingShort() {
		int passDist = 0;
		PlayStyle playStyle = _currentPlayer._squadRef.GetPlayStyle(true);

		switch(playStyle) {
		case PlayStyle.Possession: {
			int distance = UnityEngine.Random.Range(0, 100);
			if(distance < 50) {
				passDist = 2;
			} else if(distance < 80) {
				passDist = 1;
			}

			break;
		}
		case PlayStyle.Direct: {
			int distance = UnityEngine.Random.Range(0, 100);
			if(distance < 30) {
				passDist = 2;
			} else if(distance < 70) {
				passDist = 1;
			}

			break;
		}
		case PlayStyle.LongBall: {			
			int distance = UnityEngine.Random.Range(0, 100);
			if(distance < 25) {
				passDist = 2;
			} else if(distance < 65) {
				passDist = 1;
			}
			break;
		}
		case PlayStyle.Counter: {			
			int distance = UnityEngine.Random.Range(0, 100);
			if(distance < 35) {
				passDist = 2;
			} else if(distance < 70) {
				passDist = 1;
			}
			break;
		}}

		if(passDist == 0) {
			Shoot(PitchLength - _ballLoc.y);
			Debugger.Print("Shot Attempt");
		} else {
			CheckForChallenge(passDist, false);
		}
		return;
	}

	/// <summary>
	/// Depth 25 shoots from 4 zones.
	/// </summary>
	void Action_CrossShort() {
		Shoot(PitchLength - _ballLoc.y);
		return;
	}

	/// <summary>
	/// Depths 26..28 shoot from 3, 2 or 1 zones.
	/// </summary>
	void Action_Shooting() {
		Shoot(PitchLength - _ballLoc.y);
		return;
	}

	void UpdateTeamMorale(MatchSquad team, MoraleEvent evt) {
	}

	void UpdateIndividualMorale(Player player, MoraleEvent evt) {

	}

	/// <summary>
	/// Unlocks the last-minute winner achievement when a player of the user's club scores outside a
	/// shootout with at most one minute left and the user's side then leads. In injury time the
	/// remaining minutes are 0, so stoppage-time winners qualify.
	/// </summary>
	void CheckGoalAchievements(Player scorer, ShotType shotType) {
		Club myClub = GameController.Instance.GetMyClub();

		if(_activeFixture._homeTeam == myClub || _activeFixture._awayTeam == myClub) {
			
			if(scorer.GetClub() == myClub) {
				int remainingDuration = GetRemainingMatchDurationInMinutes();
				if(!_isShootOut && remainingDuration <= 1) {
					// Last minute winning goal
					if ((_hGoals > _aGoals) && _activeFixture._homeTeam == myClub) {
						AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.ScoreLastMinuteWinner);
					}
					else if ((_aGoals > _hGoals) && _activeFixture._awayTeam == myClub) {
						AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.ScoreLastMinuteWinner);
					}
				}
			}
		}

	}

	/// <summary>
	/// Costs add up over the match; PrepFixture resets the total.
	/// </summary>
	public void AddMeddling (int cost)
    {
		_playerMeddlingCost += cost;
    }

	public int GetMeddlingCost()
    {
		return _playerMeddlingCost;
    }
}
