/*
 * Shows a post-match press conference for one manager at a time, then for the other.
 * ConferenceBringIn reads today's fixture, fills in the manager's name, avatar and score line, and
 * has SetDisplayText build a two-part speech. StartTickerTape then starts a typewriter reveal. The
 * reveal is a state machine run each frame by Update: time builds up in timeInState, SetState
 * resets it, and UpdateDisplayedText decides when to reveal letters and when to change state.
 * OnAdvance moves from the home screen to the away screen and then to the results panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using I2.Loc;

public class PMPressConference_Panel : MonoBehaviour
{
	const float startDelay = 1.0f; // initial pause before anything is displayed
	const float timeToNextLetter = 0.025f; // time between each letter appearing
	const float speechPauseDuration = 0.8f; // time to wait between sections

	/// <summary>
	/// Speech phases, in the order UpdateDisplayedText steps through them. speechPause and
	/// speechPartTwo are skipped when the second part of the speech is empty.
	/// </summary>
	enum SpeechState
	{
		startDelay,
		speechPartOne,
		speechPause,
		speechPartTwo,
		speechFinished
	};

	/// <summary>
	/// Chooses which side's manager, stats and squad the panel shows. OnAdvance also uses it to
	/// decide between showing the away side and leaving the screen.
	/// </summary>
	public bool							homeTeamScreen;
	public Avatar						managerAvatar;
	public Text							managerSpeech;
	public Text							managerName;
	public Text							resultText;
	public PMResults_Panel				resultsPanel;

	public Animator						managersName;

	/// <summary>
	/// Starts as finished so Update does nothing until StartTickerTape moves it to startDelay.
	/// </summary>
	SpeechState 			speechState = SpeechState.speechFinished;
	/// <summary>
	/// Seconds spent in the current speech state. SetState sets it back to zero on every
	/// transition, so each phase measures its own time.
	/// </summary>
	float					timeInState;

	/// <summary>
	/// displayText1 is revealed in part one and displayText2 in part two. fullDisplayText joins
	/// them with a blank line, and all reveal substrings index into it.
	/// </summary>
	string					displayText1;
	string					displayText2;
	string					fullDisplayText;

	/// <summary>
	/// Only stores the flag, so it must be called before ConferenceBringIn, which reads
	/// homeTeamScreen to pick the club.
	/// </summary>
	public void SetNextTeam(bool homeTeam)
	{
		homeTeamScreen = homeTeam;
	}

	/// <summary>
	/// Entry point for each manager's screen. OnAdvance calls it again for the away side, and it
	/// rebuilds every displayed value each time.
	/// </summary>
	public void ConferenceBringIn()
	{
		// make sure we're active in case this is the second team
		gameObject.SetActive(true);

		Fixture fixture = GameController.Instance.GetTodaysFixture();
		
		// Despite the local names, the stats from GetTeamStats(true) are used as the home side's
		// and the others as the away side's: in the score line and in StartTickerTape. This holds
		// whichever manager is shown.
		MatchStats ourStats = fixture.GetTeamStats(true);
		MatchStats opponentsStats = fixture.GetTeamStats(false);
		
		Club team;
		if (homeTeamScreen)
		{
			team = fixture._homeTeam;
		}
		else
		{
			team = fixture._awayTeam;
		}

		Staff manager = team.GetStaffMember(StaffType.Manager);
		managerName.text = manager.Name;
		managerAvatar.SetFromSeed(manager._avatarID);

		// A non-zero penalty count on either side switches to the shootout format, for example
		// "Home 1 (4) - Away 1 (3)". Otherwise the line reads "Home 1 - Away 1".
		if (fixture._homePenalties > 0 || fixture._awayPenalties > 0)
		{
			resultText.text = Utils.StringFormat("{0} {1} ({2}) - {3} {4} ({5})", fixture._homeTeam.ClubName, ourStats._goals, fixture._homePenalties,
				fixture._awayTeam.ClubName, opponentsStats._goals, fixture._awayPenalties);
		}
		else
		{
			resultText.text = Utils.StringFormat("{0} {1} - {2} {3}", fixture._homeTeam.ClubName, ourStats._goals,
				fixture._awayTeam.ClubName, opponentsStats._goals);
		}

		// Builds both speech parts and resets the reveal, so a speech still typing from the
		// previous screen is replaced.
		StartTickerTape(ourStats, opponentsStats, fixture, manager);

		// The name animator is optional; without one the name simply appears.
		if (managersName != null)
		{
			managersName.SetTrigger("Play");
		}
	}

	/// <summary>
	/// Clears the old speech and makes sure the avatar is not mid-talk before the start delay.
	/// UpdateDisplayedText is called once right away; with timeInState at zero, startDelay does
	/// nothing yet.
	/// </summary>
	void StartTickerTape(MatchStats homeTeamStats, MatchStats awayTeamStats, Fixture fixture, Staff manager)
	{
		managerSpeech.text = "";
		managerAvatar.Speak(false);
		SetDisplayText(homeTeamScreen, homeTeamStats, awayTeamStats, fixture, manager);
		SetState(SpeechState.startDelay);
		UpdateDisplayedText();
	}

	void StartAnim()
	{
		managerAvatar.Speak(true);
	}

	void StopAnim()
	{
		managerAvatar.Speak(false);
	}

	/// <summary>
	/// Unity calls this every frame. Once finished, the last text written stays on screen and no
	/// more work is done.
	/// </summary>
	public void Update()
	{
		if (speechState == SpeechState.speechFinished) return;

		timeInState += Time.deltaTime;
		UpdateDisplayedText();
	}

	void SetState(SpeechState newState)
	{
		speechState = newState;
		timeInState = 0.0f;
	}

	/// <summary>
	/// Turns the current state and its elapsed time into on-screen text and moves to the next state
	/// when a phase ends. Talking animation runs only while letters are appearing.
	/// </summary>
	void UpdateDisplayedText()
	{
		switch (speechState)
		{
			case SpeechState.startDelay:
			{
				// After more than 1.0 s of silence the avatar starts talking and part one begins
				// with a fresh timer.
				if (timeInState > startDelay)
				{
					StartAnim();
					SetState(SpeechState.speechPartOne);
				}
			}
			break;

			case SpeechState.speechPartOne:
			{
				// Letters shown come from elapsed time: 0.5 s / 0.025 s = 20 letters. The count is
				// clamped to the text length, so an 80-letter part one is fully shown at 2.0 s and
				// stays so.
				float numLetters = timeInState / timeToNextLetter;
				int numTotalLetters = displayText1.Length;
				if (numLetters > numTotalLetters) numLetters = numTotalLetters;

				int numLettersRemaining = numTotalLetters - (int)numLetters;

				// With every letter shown, the talking animation stops. The reveal then waits
				// before part two, or ends at once when there is no second part.
				if (numLettersRemaining == 0)
				{
					StopAnim();
					if (displayText2 != string.Empty)
					{
						SetState(SpeechState.speechPause);
					}
					else
					{
						SetState(SpeechState.speechFinished);
					}
				}

				// The revealed prefix is drawn in the Text's own colour and the rest of the full
				// string in fully transparent colour. All of the text is always laid out, so words
				// keep their final positions while letters appear. Indexing fullDisplayText works
				// because it begins with displayText1.
				managerSpeech.text = "<color=#" +  Utils.ColorToHex(managerSpeech.color) + ">" +
                     fullDisplayText.Substring(0, (int)numLetters) +
                    "</color><color=#00000000>" +
                     fullDisplayText.Substring((int)numLetters, fullDisplayText.Length - (int)numLetters) +
                    "</color>";
				}
			break;

			case SpeechState.speechPause:
			{
				// Silent gap of more than 0.8 s between the two parts; the talking animation
				// restarts with part two.
				if (timeInState > speechPauseDuration)
				{
					StartAnim();
					SetState(SpeechState.speechPartTwo);
				}
			}
			break;

			case SpeechState.speechPartTwo:
			{
				// The count restarts from zero for part two, because SetState reset the timer, and
				// is clamped to displayText2's length.
				float numLetters = timeInState / timeToNextLetter;
				int numTotalLetters = displayText2.Length;
				if (numLetters > numTotalLetters) numLetters = numTotalLetters;

				int numLettersRemaining = numTotalLetters - (int)numLetters;

				if (numLettersRemaining == 0)
				{
					StopAnim();
					SetState(SpeechState.speechFinished);
				}

				// Everything except the unrevealed tail of part two is visible. Example: parts of
				// 40 and 60 letters make 102 characters with the "\n\n". At 0.5 s, 20 letters are
				// shown and 40 remain, so the first 62 characters are visible.
				managerSpeech.text = "<color=#" + Utils.ColorToHex(managerSpeech.color) + ">" +
				                     fullDisplayText.Substring(0, fullDisplayText.Length - numLettersRemaining) +
					                 "</color><color=#00000000>" +
					                 fullDisplayText.Substring(fullDisplayText.Length - numLettersRemaining, numLettersRemaining) +
					                 "</color>";
			}
			break;
		}
	}

	/// <summary>
	/// Can queue one newspaper headline about the player's own club. A win with matchPoints above 4
	/// names the best player; a loss below -4 names the worst. It receives the float before
	/// truncation, so 4.4 qualifies here even though the speech picker sees 4.
	/// </summary>
	void CheckMatchPointsForHeadline(Fixture fixture, float matchPoints, int ourScore, int opponentScore, int ourPenalties, int opponentPenatlies, Club club, Player bestPlayer, Player worstPlayer)
	{
		// Only one headline can be pending; an existing one is never overwritten.
		if (Newspaper.IsPendingNewsPaperHeadline()) return;

		if (club == GameController.Instance.GetMyClub())
		{
			if (ourScore > opponentScore && matchPoints > 4f)
			{
				Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.NewsHeadlineScoreWin, fixture._gameID, null, bestPlayer._pID, 1);
				return;
			}
			else if (ourScore < opponentScore && matchPoints < -4f)
			{
				Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.NewsHeadlineScoreLose, fixture._gameID, null, worstPlayer._pID, 1);
				return;
			}
		}
	}

	/// <summary>
	/// Computes a shot-based "match points" balance and picks both speech parts for the chosen
	/// side. Example: home has 6 on target and 10 off (6 + 2 = 8), away has 3 and 5 (3 + 1 = 4), so
	/// the home manager gets 4 and the away manager gets -4.
	/// </summary>
	void SetDisplayText(bool isHomeManager, MatchStats homeTeamStats, MatchStats awayTeamStats, Fixture fixture, Staff manager)
	{
		float matchPoints;

		if (isHomeManager)
		{	
			matchPoints = homeTeamStats._shotsOnTarget + (homeTeamStats._shotsOffTarget / 5.0f);
			matchPoints -= (awayTeamStats._shotsOnTarget + (awayTeamStats._shotsOffTarget / 5.0f));
			// The cast truncates toward zero: 3.8 becomes 3 and -3.8 becomes -3. The speech bands
			// in GetMatchPointsText compare against these whole numbers.
			displayText1 = GetMatchPointsText((int)matchPoints, homeTeamStats._goals, awayTeamStats._goals, fixture._homePenalties, fixture._awayPenalties, manager);

			// Penalty counts that differ mean a shootout decided the match. The speech is then
			// only the shootout line, and no headline is checked.
			if (fixture._homePenalties != fixture._awayPenalties)
			{
				displayText2 = string.Empty;
			}
			else
			{
				Player bestPlayer = null;
				Player worstPlayer = null;
				// The best and worst players and their ratings come from this side's squad. They
				// feed both the stats comment and any headline.
				float bestRating = fixture._homeTeam._squadController.GetLastMatchStarPlayer(out bestPlayer);
				float worstRating = fixture._homeTeam._squadController.GetLastMatchWorstPlayer(out worstPlayer);
				displayText2 = GetMatchStatsText(homeTeamStats, awayTeamStats, bestRating, bestPlayer, worstRating, worstPlayer);
				CheckMatchPointsForHeadline(fixture, matchPoints, homeTeamStats._goals, awayTeamStats._goals, fixture._homePenalties, fixture._awayPenalties, fixture._homeTeam, bestPlayer, worstPlayer);
			}
		}
		else
		{
			// Mirror of the home branch with the sides swapped, so "our" always means the manager
			// on screen.
			matchPoints = awayTeamStats._shotsOnTarget + (awayTeamStats._shotsOffTarget / 5.0f);
			matchPoints -= (homeTeamStats._shotsOnTarget + (homeTeamStats._shotsOffTarget / 5.0f));
			displayText1 = GetMatchPointsText((int)matchPoints, awayTeamStats._goals, homeTeamStats._goals, fixture._awayPenalties, fixture._homePenalties, manager);

			if (fixture._homePenalties != fixture._awayPenalties)
			{
				displayText2 = string.Empty;
			}
			else
			{
				Player bestPlayer = null;
				Player worstPlayer = null;
				float bestRating = fixture._awayTeam._squadController.GetLastMatchStarPlayer(out bestPlayer);
				float worstRating = fixture._awayTeam._squadController.GetLastMatchWorstPlayer(out worstPlayer);
				displayText2 = GetMatchStatsText(awayTeamStats, homeTeamStats, bestRating, bestPlayer, worstRating, worstPlayer);
				CheckMatchPointsForHeadline(fixture, matchPoints, awayTeamStats._goals, homeTeamStats._goals, fixture._awayPenalties, fixture._homePenalties, fixture._awayTeam, bestPlayer, worstPlayer);
			}
		}

		// Joined even when displayText2 is empty. The trailing newlines then sit in the
		// transparent tail and are never revealed, because part one only reveals displayText1's
		// length.
		fullDisplayText = displayText1 + "\n\n" + displayText2;
	}

	/// <summary>
	/// Picks the first-part line by priority. A decided shootout comes first, then a low-morale
	/// outburst, then the result (loss, draw or win) split into bands by matchPoints. randomNumber
	/// chooses a variant within the band.
	/// </summary>
	string GetMatchPointsText(int matchPoints, int ourScore, int opponentScore, int ourPenalties, int opponentPenatlies, Staff manager)
	{
		// -1 means morale is not low, or no manager was given, so the unhappy lines cannot be
		// picked.
		int badManagersMoraleRandomNumber = -1;
		if (manager != null && manager.Morale < 40.0f)
		{
			// Integer range 0 to 99; the upper bound is exclusive.
			badManagersMoraleRandomNumber = Random.Range(0, 100);
		}

		// Integer range 0 to 4, shared by every variant choice below.
		int randomNumber = Random.Range(0, 5);

		// Shootout lines use variant 1 for 0–1 (2 in 5) and variant 2 for 2–4 (3 in 5).
		if (ourPenalties != opponentPenatlies)
		{
			if (opponentPenatlies > ourPenalties)
			{
				if (randomNumber < 2)
				{
					return ScriptLocalization.PostMatchLosePens1;
				}
				else
				{
					return ScriptLocalization.PostMatchLosePens2;
				}
			}
			else
			{
				if (randomNumber < 2)
				{
					return ScriptLocalization.PostMatchWinPens1;
				}
				else
				{
					return ScriptLocalization.PostMatchWinPens2;
				}
			}			
		}

		if (badManagersMoraleRandomNumber != -1 && badManagersMoraleRandomNumber <= 10.0f)
		{
			return ScriptLocalization.PostMatchLoseManUnhappy1;
		}
		else if (badManagersMoraleRandomNumber != -1 && badManagersMoraleRandomNumber <= 20.0f)
		{
			return ScriptLocalization.PostMatchLoseManUnhappy2;
		}
		else if (badManagersMoraleRandomNumber != -1 && badManagersMoraleRandomNumber <= 30.0f)
		{
			return ScriptLocalization.PostMatchLoseManUnhappy3;
		}
		else if (ourScore < opponentScore)
		{
			// Loss bands by matchPoints: ≤-10, ≤-8, ≤-5, ≤-3, ≤-1, ≤1, ≤3, ≤5, ≤8, and above 8.
			// Example: a loss at -4 lands in the ≤-3 band, with variants 13–16 or 83.
			if (matchPoints <= -10)
			{
				// In the four-variant bands, rolls 3 and 4 both reach the final branch, so that
				// line has a 2 in 5 chance.
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchLoseText1;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchLoseText2;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchLoseText3;
				}
				else
				{
					return ScriptLocalization.PostMatchLoseText4;
				}
			}
			else if (matchPoints <= -8)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchLoseText5;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchLoseText6;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchLoseText7;
				}
				else
				{
					return ScriptLocalization.PostMatchLoseText8;
				}
			}
			else if (matchPoints <= -5)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchLoseText9;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchLoseText10;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchLoseText11;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchLoseText12;
				}
				else
				{
					return ScriptLocalization.PostMatchLoseText82;
				}
			}
			else if (matchPoints <= -3)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchLoseText13;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchLoseText14;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchLoseText15;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchLoseText16;
				}
				else
				{
					return ScriptLocalization.PostMatchLoseText83;
				}
			}
			else if (matchPoints <= -1)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchLoseText17;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchLoseText18;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchLoseText19;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchLoseText20;
				}
				else
				{
					return ScriptLocalization.PostMatchLoseText84;
				}
			}
			else if (matchPoints <= 1)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchLoseText21;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchLoseText22;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchLoseText23;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchLoseText24;
				}
				else
				{
					return ScriptLocalization.PostMatchLoseText85;
				}
			}
			else if (matchPoints <= 3)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchLoseText25;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchLoseText26;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchLoseText27;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchLoseText28;
				}
				else
				{
					return ScriptLocalization.PostMatchLoseText86;
				}
			}
			else if (matchPoints <= 5)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchLoseText29;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchLoseText30;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchLoseText31;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchLoseText32;
				}
				else
				{
					return ScriptLocalization.PostMatchLoseText87;
				}
			}
			else if (matchPoints <= 8)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchLoseText33;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchLoseText34;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchLoseText35;
				}
				else
				{
					return ScriptLocalization.PostMatchLoseText36;
				}
			}
			else
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchLoseText37;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchLoseText38;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchLoseText39;
				}
				else
				{
					return ScriptLocalization.PostMatchLoseText40;
				}
			}
		}
		else if (opponentScore == ourScore)
		{
			// Draw bands: ≤-8, ≤-6, ≤-4, ≤-2, ≤0, ≤2, ≤4, ≤6, and above 6. Each is checked in
			// order, so the first band the value fits wins.
			if (matchPoints <= -8)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchDrawText1;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchDrawText2;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchDrawText3;
				}
				else
				{
					return ScriptLocalization.PostMatchDrawText4;
				}
			}
			else if (matchPoints <= -6)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchDrawText5;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchDrawText6;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchDrawText7;
				}
				else
				{
					return ScriptLocalization.PostMatchDrawText8;
				}
			}
			else if (matchPoints <= -4)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchDrawText9;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchDrawText10;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchDrawText11;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchDrawText12;
				}
				else
				{
					return ScriptLocalization.PostMatchDrawText76;
				}
			}
			else if (matchPoints <= -2)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchDrawText13;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchDrawText14;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchDrawText15;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchDrawText16;
				}
				else
				{
					return ScriptLocalization.PostMatchDrawText77;
				}
			}
			else if (matchPoints <= 0)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchDrawText17;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchDrawText18;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchDrawText19;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchDrawText20;
				}
				else
				{
					return ScriptLocalization.PostMatchDrawText78;
				}
			}
			else if (matchPoints <= 2)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchDrawText21;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchDrawText22;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchDrawText23;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchDrawText24;
				}
				else
				{
					return ScriptLocalization.PostMatchDrawText79;
				}
			}
			else if (matchPoints <= 4)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchDrawText25;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchDrawText26;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchDrawText27;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchDrawText28;
				}
				else
				{
					return ScriptLocalization.PostMatchDrawText80;
				}
			}
			else if (matchPoints <= 6)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchDrawText29;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchDrawText30;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchDrawText31;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchDrawText32;
				}
				else
				{
					return ScriptLocalization.PostMatchDrawText81;
				}
			}
			else
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchDrawText33;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchDrawText34;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchDrawText35;
				}
				else
				{
					return ScriptLocalization.PostMatchDrawText36;
				}
			}
		}
		else
		{
			// Win bands: ≤-7, ≤-6, ≤-4, ≤-2, ≤0, ≤2, ≤5, ≤7, ≤9, and above 9. Here -6 has a band
			// of its own.
			if (matchPoints <= -7)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchWinText1;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchWinText2;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchWinText3;
				}
				else
				{
					return ScriptLocalization.PostMatchWinText4;
				}
			}
			else if (matchPoints <= -6)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchWinText5;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchWinText6;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchWinText7;
				}
				else
				{
					return ScriptLocalization.PostMatchWinText8;
				}
			}
			else if (matchPoints <= -4)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchWinText9;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchWinText10;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchWinText11;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchWinText12;
				}
				else
				{
					return ScriptLocalization.PostMatchWinText70;
				}
			}
			else if (matchPoints <= -2)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchWinText13;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchWinText14;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchWinText15;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchWinText71;
				}
				else
				{
					return ScriptLocalization.PostMatchWinText15;
				}
			}
			else if (matchPoints <= 0)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchWinText17;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchWinText18;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchWinText19;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchWinText20;
				}
				else
				{
					return ScriptLocalization.PostMatchWinText72;
				}
			}
			else if (matchPoints <= 2)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchWinText21;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchWinText22;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchWinText23;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchWinText24;
				}
				else
				{
					return ScriptLocalization.PostMatchWinText73;
				}
			}
			else if (matchPoints <= 5)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchWinText25;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchWinText26;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchWinText27;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchWinText28;
				}
				else
				{
					return ScriptLocalization.PostMatchWinText74;
				}
			}
			else if (matchPoints <= 7)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchWinText29;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchWinText30;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchWinText31;
				}
				else if (randomNumber == 3)
				{
					return ScriptLocalization.PostMatchWinText32;
				}
				else
				{
					return ScriptLocalization.PostMatchWinText75;
				}
			}
			else if (matchPoints <= 9)
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchWinText33;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchWinText34;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchWinText35;
				}
				else
				{
					return ScriptLocalization.PostMatchWinText36;
				}
			}
			else
			{
				if (randomNumber == 0)
				{
					return ScriptLocalization.PostMatchWinText37;
				}
				else if (randomNumber == 1)
				{
					return ScriptLocalization.PostMatchWinText38;
				}
				else if (randomNumber == 2)
				{
					return ScriptLocalization.PostMatchWinText39;
				}
				else
				{
					return ScriptLocalization.PostMatchWinText40;
				}
			}
		}
		
	}

	/// <summary>
	/// Builds a pool of comments. First come "specific" remarks triggered by this side's stats,
	/// then ten generic remarks for the result. One is picked at random, with a bias toward the
	/// specific ones.
	/// </summary>
	string GetMatchStatsText(MatchStats ourStats, MatchStats opponentsStats, float bestPlayerRating, Player bestPlayer, float worstPlayerRating, Player worstPlayer)
	{
		List<string> stringList = new List<string>();

		// Possession is turned into this side's percentage share: 30 against 20 gives 60. If both
		// are zero the share is NaN, and neither possession branch fires.
		float totalPossession = ourStats._possession + opponentsStats._possession;
		int ourGoals = ourStats._goals;
		int opponentsGoals = opponentsStats._goals;
		int redCardDifferential = ourStats._redCards - opponentsStats._redCards;

		float ourPossession = ourStats._possession / totalPossession;
		ourPossession *= 100.0f;

		// Only clear possession imbalances add a remark; 46–54 percent adds nothing.
		if (ourPossession < 46)
		{
			if (ourGoals == opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText1);
			}
			else if (ourGoals > opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText2);
			}
			else
			{
				stringList.Add(ScriptLocalization.MatchStatsText3);
			}
		}
		else if (ourPossession > 54)
		{
			if (ourGoals == opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText4);
			}
			else if (ourGoals > opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText5);
			}
			else
			{
				stringList.Add(ScriptLocalization.MatchStatsText6);
			}
		}

		// Pass accuracy above 74 or below 70 adds a remark; values from 70 to 74 add none.
		if (ourStats.GetPassAccuracy() > 74)
		{
			if (ourGoals == opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText7);
			}
			else if (ourGoals > opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText8);
			}
			else
			{
				stringList.Add(ScriptLocalization.MatchStatsText9);
			}
		}
		else if (ourStats.GetPassAccuracy() < 70)
		{
			if (ourGoals == opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText10);
			}
			else if (ourGoals > opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText11);
			}
			else
			{
				stringList.Add(ScriptLocalization.MatchStatsText12);
			}
		}
		
		// Shots on target above 7, from 4 to 7, or below 3 each add a remark; exactly 3 adds none.
		if (ourStats._shotsOnTarget > 7)
		{
			if (ourGoals == opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText13);
			}
			else if (ourGoals > opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText14);
			}
			else
			{
				stringList.Add(ScriptLocalization.MatchStatsText15);
			}
		}
		else if (ourStats._shotsOnTarget > 3)
		{
			if (ourGoals == opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText16);
			}
			else if (ourGoals > opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText17);
			}
			else
			{
				stringList.Add(ScriptLocalization.MatchStatsText18);
			}
		}
		else if (ourStats._shotsOnTarget < 3)
		{
			if (ourGoals == opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText19);
			}
			else if (ourGoals > opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText20);
			}
			else
			{
				stringList.Add(ScriptLocalization.MatchStatsText21);
			}
		}

		// Wayward shooting (above 14 off target) or tidy shooting (below 6) adds a remark; 6–14
		// adds none.
		if (ourStats._shotsOffTarget > 14)
		{
			if (ourGoals == opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText22);
			}
			else if (ourGoals > opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText23);
			}
			else
			{
				stringList.Add(ScriptLocalization.MatchStatsText24);
			}
		}
		else if (ourStats._shotsOffTarget < 6)
		{
			if (ourGoals == opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText25);
			}
			else if (ourGoals > opponentsGoals)
			{
				stringList.Add(ScriptLocalization.MatchStatsText26);
			}
			else
			{
				stringList.Add(ScriptLocalization.MatchStatsText27);
			}
		}
		
		// Red cards add a remark only when they fit the result. The side wins with fewer reds than
		// the opponent, or loses with more. Draws add nothing.
		if (redCardDifferential != 0)
		{
			if (ourGoals > opponentsGoals)
			{
				if (redCardDifferential < 0)
				{
					stringList.Add(ScriptLocalization.MatchStatsText28);
				}
			}
			else if (ourGoals < opponentsGoals)
			{
				if (redCardDifferential > 0)
				{
					stringList.Add(ScriptLocalization.MatchStatsText29);
				}
			}
		}

		// A win with a best player rated above 9 adds three name-formatted variants, giving the
		// star player three chances in the draw. A loss with a worst player below 5 adds three as
		// well.
		if (ourGoals > opponentsGoals)
		{
			if (bestPlayer != null && bestPlayerRating > 9)
			{
				stringList.Add(Utils.StringFormat(ScriptLocalization.MatchStatsTextStarPlayer1, bestPlayer.PlayerName));
				stringList.Add(Utils.StringFormat(ScriptLocalization.MatchStatsTextStarPlayer2, bestPlayer.PlayerName));
				stringList.Add(Utils.StringFormat(ScriptLocalization.MatchStatsTextStarPlayer3, bestPlayer.PlayerName));
			}
		}
		else if (ourGoals < opponentsGoals)
		{
			if (worstPlayer != null && worstPlayerRating < 5)
			{
				stringList.Add(ScriptLocalization.MatchStatsTextWorstPlayer1);
				stringList.Add(ScriptLocalization.MatchStatsTextWorstPlayer2);
				stringList.Add(ScriptLocalization.MatchStatsTextWorstPlayer3);
			}
		}

		// Goals per total shot, computed in float: 2 goals from 10 shots gives 0.2. With zero
		// shots this is NaN for zero goals and infinity otherwise; neither passes the < 0.4
		// checks.
		float successfulShotRatio = (float)ourStats._goals / (ourStats._shotsOffTarget + ourStats._shotsOnTarget);

		if (ourGoals == opponentsGoals)
		{
			if (successfulShotRatio < 0.4f)
			{
				stringList.Add(ScriptLocalization.MatchStatsText60);
			}

			// Conceding more than one goal, or none at all, each add a remark; conceding exactly
			// one adds nothing.
			if (opponentsGoals > 1)
			{
				stringList.Add(ScriptLocalization.MatchStatsText61);
			}
			else if (opponentsGoals < 1)
			{
				stringList.Add(ScriptLocalization.MatchStatsText62);
			}

			// Injury counts come from the player's own club, whichever manager is on screen; more
			// than 3 injured adds a remark.
			if (GameController.Instance.GetMyClub() != null && GameController.Instance.GetMyClub()._squadController.GetNumInjuredPlayers() > 3)
			{
				stringList.Add(ScriptLocalization.MatchStatsText63);
			}
		}
		else if (ourGoals > opponentsGoals)
		{
			if (successfulShotRatio < 0.4f)
			{
				stringList.Add(ScriptLocalization.MatchStatsText79);
			}

			if (opponentsGoals > 1)
			{
				stringList.Add(ScriptLocalization.MatchStatsText80);
			}
			else if (opponentsGoals < 1)
			{
				stringList.Add(ScriptLocalization.MatchStatsText81);
			}

			if (GameController.Instance.GetMyClub() != null && GameController.Instance.GetMyClub()._squadController.GetNumInjuredPlayers() > 3)
			{
				stringList.Add(ScriptLocalization.MatchStatsText82);
			}
		}
		else
		{
			if (successfulShotRatio < 0.4f)
			{
				stringList.Add(ScriptLocalization.MatchStatsText98);
			}

			// A loss has no clean-sheet case, because losing means the opponent scored at least
			// once.
			if (opponentsGoals > 1)
			{
				stringList.Add(ScriptLocalization.MatchStatsText99);
			}

			if (GameController.Instance.GetMyClub() != null && GameController.Instance.GetMyClub()._squadController.GetNumInjuredPlayers() > 3)
			{
				stringList.Add(ScriptLocalization.MatchStatsText100);
			}
		}

		// Marks the boundary: indices below this count are stat-triggered remarks and the rest are
		// generic.
		int numSpecificComments = stringList.Count;

		// Ten generic remarks are always added, so the pool is never empty and the random pick
		// always has at least ten entries.
		if (ourGoals == opponentsGoals)
		{
			stringList.Add(ScriptLocalization.MatchStatsText30);
			stringList.Add(ScriptLocalization.MatchStatsText31);
			stringList.Add(ScriptLocalization.MatchStatsText32);
			stringList.Add(ScriptLocalization.MatchStatsText33);
			stringList.Add(ScriptLocalization.MatchStatsText34);
			stringList.Add(ScriptLocalization.MatchStatsText35);
			stringList.Add(ScriptLocalization.MatchStatsText36);
			stringList.Add(ScriptLocalization.MatchStatsText37);
			stringList.Add(ScriptLocalization.MatchStatsText38);
			stringList.Add(ScriptLocalization.MatchStatsText39);
		}
		else if (ourGoals > opponentsGoals)
		{
			stringList.Add(ScriptLocalization.MatchStatsText40);
			stringList.Add(ScriptLocalization.MatchStatsText41);
			stringList.Add(ScriptLocalization.MatchStatsText42);
			stringList.Add(ScriptLocalization.MatchStatsText43);
			stringList.Add(ScriptLocalization.MatchStatsText44);
			stringList.Add(ScriptLocalization.MatchStatsText45);
			stringList.Add(ScriptLocalization.MatchStatsText46);
			stringList.Add(ScriptLocalization.MatchStatsText47);
			stringList.Add(ScriptLocalization.MatchStatsText48);
			stringList.Add(ScriptLocalization.MatchStatsText49);
		}
		else
		{
			stringList.Add(ScriptLocalization.MatchStatsText50);
			stringList.Add(ScriptLocalization.MatchStatsText51);
			stringList.Add(ScriptLocalization.MatchStatsText52);
			stringList.Add(ScriptLocalization.MatchStatsText53);
			stringList.Add(ScriptLocalization.MatchStatsText54);
			stringList.Add(ScriptLocalization.MatchStatsText55);
			stringList.Add(ScriptLocalization.MatchStatsText56);
			stringList.Add(ScriptLocalization.MatchStatsText57);
			stringList.Add(ScriptLocalization.MatchStatsText58);
			stringList.Add(ScriptLocalization.MatchStatsText59);
		}

		int selectedComment = 0;
		// Up to three draws, stopping early on a specific remark; otherwise the third draw stands.
		// With 2 specific and 10 generic remarks, the chance of ending on a specific one is 1 -
		// (10/12)^3 ≈ 0.42.
		for (int c = 0; c < 3; ++c)
		{
			selectedComment = Random.Range(0, stringList.Count);
			if (selectedComment < numSpecificComments)
				break;
		}
		return stringList[selectedComment];
	}

	/// <summary>
	/// Bound to the advance action. It steps from the home manager to the away manager on the same
	/// panel, then leaves for the results scene.
	/// </summary>
	public void OnAdvance()
	{
		if (homeTeamScreen)
		{
			// advance to second team
			SetNextTeam(false);
			// Reuses this panel and rebuilds everything for the away side, replacing any speech
			// still being revealed.
			ConferenceBringIn();
		}
		else
		{
			// Without a results panel the away screen stays up, and further calls do nothing.
			if (resultsPanel != null)
			{
				resultsPanel.LoadScene();
			}
		}
	}
}
