/*
 * Runs a typed-out dialog with a board avatar, in two modes: a job interview for a club and a game
 * introduction. StartInterview or StartGameIntroduction store the club and type, and BringIn then
 * seeds the avatar and picks the first state; BringInBadgeWarning jumps straight to the
 * coaching-badge check. SetState gets the state's text from GetDisplayText, sets up the two action
 * buttons and restarts the letter-by-letter reveal, which Update advances each frame. OnAccept
 * moves to the next state by enum order and ends by handing off to the club job panel, the
 * coaching badge pop-up or the career options panel; OnDecline leaves early.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InterviewPanel : BasePanel
{
	/// <summary>
	/// Seconds per revealed character: about 67 characters a second, so a 200-character message
	/// takes 3 seconds.
	/// </summary>
	private const float timeToNextLetter = 0.015f;

	/// <summary>
	/// Chooses the intro wording and whether squadDetails is followed by funds or jumps to summary;
	/// GameIntroduction selects the intro sequence instead of an interview.
	/// </summary>
	public enum InterviewType
	{
		Standard = 0,
		EmailJob1,
		EmailJob2,
		EmailJob3BestInLeague,
		EmailJob3PlusFive,
		EmailJob4,
		EmailJob5,
		GameIntroduction,
        AnyClub
	}

	/// <summary>
	/// Declaration order matters because OnAccept advances with currentState + 1: intro, clubInfo,
	/// currentManager, squadDetails, funds, summary, and GameIntro1 through GameIntro8; checkTier
	/// is reached only directly.
	/// </summary>
	private enum InterviewState
	{
        checkTier,
        intro,
        clubInfo,
        currentManager,
        squadDetails,
        funds,
        summary,
        GameIntro1,
        GameIntro2,
        GameIntro3,
        GameIntro4,
        GameIntro5,
        GameIntro6,
        GameIntro7,
        GameIntro8,
    }

    public Avatar avatar = default;

    public Text messageText = default;
	/// <summary>
	/// Index 0 is the button labelled Skip, Decline, Back or Skip Intro and is hidden in some
	/// states; index 1 is the always-visible Okay or View button; actionBtnsText matches these
	/// indices.
	/// </summary>
	public GameObject[] actionBtns = default;
	public Text[] actionBtnsText = default;
    public Text mainText;
    

    public ClubOverviewPanel jobTargetPanel = default;
    public UserCreation userCreation;
    public UpgradeTierPopUp upgradeTier = default;
    public UpgradeCoachingBadgePopUp coachingBadgePopUp = default;
    public BasePanel careerOptionsPanel = default;

    /// <summary>
    /// Full text of the current state; UpdateDisplayedText reveals it gradually.
    /// </summary>
    private string displayText = string.Empty;

    private Club interviewingForClub;
    private InterviewState currentState;

    private float timeOnScreen;
    private InterviewType interviewType;
    private int term;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Interviews seed the avatar from the club, so the same club gets the same board face; the
        // introduction uses a random seed because it has no club.
        if (calledByManager) {
            if (interviewType != InterviewType.GameIntroduction)
            {
                avatar.SetFromSeed(Avatar.GetSeedForBoard(interviewingForClub));
                StartInterviewDialog();
            }
            else
            {
                avatar.SetFromSeed(Avatar.GetSeedForBoard(UnityEngine.Random.Range(0, 99999999)));
                StartGameIntroDialog();
            }
        }
    }

    public void BringInBadgeWarning()
    {
        BringIn();
        // Uses whichever club the last StartInterview stored.
        avatar.SetFromSeed(Avatar.GetSeedForBoard(interviewingForClub));
        StartBadgeDialog();
    }
    /// <summary>
    /// Get what the board's desired coaching badge would be
    /// </summary>
    /// <returns></returns>
    private string GetDesiredCoachingBadge()
    {
        // Example: club rating 70, user rating 60, managerialRating 3 gives 70-6-60 = 4, doubled
        // to 8, plus 3 = 11. For club 60 and user 70 the score is -32 + 3 = -29, which is raised
        // to 3.
        int newCoachingScore = interviewingForClub.GetClubRating() - 6 - (int)DataManager.Instance.CurrentUser.GetRating();

        // To chance the manager more so than the board, double the difference in rating
        newCoachingScore *= 2;

        // Add the manager's coaching badge rating
        newCoachingScore += DataManager.Instance.CurrentUser.managerialRating;

        // If the coaching rating is lower than the user's current coaching rating, then make it the same as the current rating (player can not get demoted)
        if (newCoachingScore < DataManager.Instance.CurrentUser.managerialRating)
        {
            newCoachingScore = DataManager.Instance.CurrentUser.managerialRating;
        }

        return Staff.GetCoachingQualification(newCoachingScore);
    }

    private string GetDisplayText ()
	{
		// Returns null when no case matches, for example an intro with the GameIntroduction type,
		// or a club missing from its own league table.
		switch (currentState) {
			case InterviewState.intro:
				switch (interviewType) {
					case InterviewType.Standard:
						return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewIntoStandard);
					
					case InterviewType.EmailJob1:
					case InterviewType.EmailJob2:
						return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewIntoJob1);
					
					case InterviewType.EmailJob3BestInLeague:
						return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewIntoJobBestInLeague);
					
					case InterviewType.EmailJob3PlusFive:
						return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewIntoJobPlusFive);
					
					case InterviewType.EmailJob4:
						return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewIntoJob4);
					
					case InterviewType.EmailJob5:
						return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewIntoJob5);
                    case InterviewType.AnyClub:
                        return Utils.StringFormat(I2.Loc.ScriptLocalization.InterviewIntoJobanyclub);
                }

				break;

			case InterviewState.clubInfo:
                DateTime today = DateManager.GetDate();
				// October to April uses the late-season text with the current position; May to
				// September uses the early text with the playing style.
				if (today.Month > 9 || today.Month < 5)
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.InterviewClubInfoLate, interviewingForClub.GetExpectedFinishAsString(), interviewingForClub.GetCurrentPositionString()); ;
                return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewClubInfoEarly, Utils.GetPlayingStyleString ((int)interviewingForClub.PlayingStyle), interviewingForClub.GetExpectedFinishAsString ());
		
			case InterviewState.currentManager:
				Staff currentManager = interviewingForClub.GetStaffMember (StaffType.Manager);

				// A missing manager, or one whose StaffID is -1, counts as no manager.
				if (currentManager == null || currentManager.StaffID == -1) {
					return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewCurrentManagerNone);
				}

				string managerClubComparison;
				// Against a club rated 70: 77 is good, 72 is average, and 71 or lower is poor.
				if (currentManager.Rating > interviewingForClub.GetClubRating () + 6) {
					managerClubComparison = I2.Loc.ScriptLocalization.InterviewCurrentManagerGood;
				} else if (currentManager.Rating > interviewingForClub.GetClubRating () + 1) {
					managerClubComparison = I2.Loc.ScriptLocalization.InterviewCurrentManagerAverage;
				} else {
					managerClubComparison = I2.Loc.ScriptLocalization.InterviewCurrentManagerPoor;
				}
				return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewCurrentManager, currentManager.Name, managerClubComparison);
		
			case InterviewState.squadDetails:
				// Copied into a new list so the sort below does not reorder the league's own
				// table.
				List<Club> clubs = new List<Club> (CompetitionManager.GetLeague (interviewingForClub.Country, interviewingForClub.GetTier ()).GetLeagueTable ());

				// Sorted by rating from highest to lowest, so index 0 is the strongest squad in
				// the league.
				clubs.Sort ((Club x, Club y) => {
                    // YOU MUST DO (B.CompareTo(A)) NOT (A.CompareTo(B))
                    return y.GetClubRating().CompareTo(x.GetClubRating());
                });

				for (int i = 0; i < clubs.Count; i++) {
					if (clubs [i] == interviewingForClub) {

						// i is zero-based. With ExpectedRank 5, indices 0 to 3 read as strong, 4
						// to 6 as good, and 7 and above as not strong.
						if (i < interviewingForClub.ExpectedRank - 1) {
							return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewSquadStrong);
						}

						if (i > interviewingForClub.ExpectedRank + 1) {
							return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewSquadNotStrong);
						}

						return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewSquadGood);
					}
				}

				break;
		
			case InterviewState.funds:
				return Utils.StringFormat (I2.Loc.ScriptLocalization.InterviewFunds);
		
			case InterviewState.summary:
				// AnyClub always gets its own contract text; otherwise CanApplyForJob decides
				// between the plain contract text and one that names the required coaching badge,
				// with end-of-year wording in November and December.
				if (interviewType == InterviewType.AnyClub)
                {
					return Utils.StringFormat(I2.Loc.ScriptLocalization.InterviewSummaryContractanyclub);
				}
				else if (DataManager.Instance.CurrentUser.CanApplyForJob(interviewingForClub))
                {
                    if (DateManager.GetDate().Month == 11 || DateManager.GetDate().Month == 12)
                    {
                        return Utils.StringFormat(I2.Loc.ScriptLocalization.InterviewSummaryEndYearContract);
                    }
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.InterviewSummaryContract);
                }
                else
                {
                    if (DateManager.GetDate().Month == 11 || DateManager.GetDate().Month == 12)
                    {
                        return Utils.StringFormat(I2.Loc.ScriptLocalization.InterviewSummaryEndYearContractQualifications, GetDesiredCoachingBadge());
                    }
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.InterviewSummaryContractQualifications, GetDesiredCoachingBadge());
                }

            case InterviewState.checkTier:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.InterviewCheckTier, GetDesiredCoachingBadge());

            case InterviewState.GameIntro1:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.Welcome_to_Club_Soccer_Director_This_is_your_caree_2);
            case InterviewState.GameIntro2:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.You_are_responsible_for_everything_The_manager_the);
            case InterviewState.GameIntro3:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.I_have_been_a_Director_of_Football_at_several_top_);
            case InterviewState.GameIntro4:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.You_have_three_important_ratings_your_overall_rati);
            case InterviewState.GameIntro5:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.Your_reputation_rating_is_important_as_this_will_b);
            case InterviewState.GameIntro6:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.Lastly_your_tactical_knowledge_which_also_boosts_y_2);
            case InterviewState.GameIntro7:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.To_be_successful_you_must_establish_your_own_way_o);
            case InterviewState.GameIntro8:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.Remember_managers_can_be_difficult_to_work_with_bu_1);
            }
		
		return null;
	}

	/// <summary>
	/// The text is fetched before the buttons are set up, and the reveal is restarted last so it
	/// starts from the new text.
	/// </summary>
	private void SetState (InterviewState newState)
	{
		currentState = newState;
		displayText = GetDisplayText ();

		switch (currentState) {
			case InterviewState.intro:
				actionBtns [0].SetActive (true);
				actionBtns [1].SetActive (true);
				actionBtnsText [0].text = I2.Loc.ScriptLocalization.Skip;
				actionBtnsText [1].text = I2.Loc.ScriptLocalization.ButtonOkay;
				break;
				
			case InterviewState.clubInfo:
			case InterviewState.currentManager:
			case InterviewState.squadDetails:
			case InterviewState.funds:
				actionBtns [0].SetActive (false);
				actionBtns [1].SetActive (true);
				actionBtnsText [1].text = I2.Loc.ScriptLocalization.ButtonOkay;
				break;
				
			case InterviewState.summary:
				actionBtns [0].SetActive (true);
				actionBtns [1].SetActive (true);
				actionBtnsText [0].text = I2.Loc.ScriptLocalization.DeclineRole;
				actionBtnsText [1].text = I2.Loc.ScriptLocalization.ViewDetails;
				break;

            case InterviewState.checkTier:
                actionBtns[0].SetActive(true);
                actionBtns[1].SetActive(true);
                actionBtnsText[0].text = I2.Loc.ScriptLocalization.Back;
                actionBtnsText[1].text = I2.Loc.ScriptLocalization.ViewCoachingBadges;
                break;

            case InterviewState.GameIntro1:
            case InterviewState.GameIntro2:
            case InterviewState.GameIntro3:
            case InterviewState.GameIntro4:
            case InterviewState.GameIntro5:
            case InterviewState.GameIntro6:
            case InterviewState.GameIntro7:
                actionBtns[0].SetActive(true);
                actionBtns[1].SetActive(true);
                actionBtnsText[0].text = I2.Loc.ScriptLocalization.Skip_Intro;
                actionBtnsText[1].text = I2.Loc.ScriptLocalization.ButtonOkay;
                break;

            case InterviewState.GameIntro8:
                actionBtns[0].SetActive(false);
                actionBtns[1].SetActive(true);
                actionBtnsText[1].text = I2.Loc.ScriptLocalization.ButtonOkay;
                break;
        }

		StartTickerTape ();
	}

    public void StartGameIntroduction()
    {
        // The introduction has no club; BringIn sees the GameIntroduction type and uses a random
        // avatar seed.
        interviewingForClub = null;
        interviewType = InterviewType.GameIntroduction;

        BringIn();
    }

    public void StartInterview (Club club, InterviewType jobInterviewType = InterviewType.Standard, int termOffered = 0)
	{
		interviewingForClub = club;
		interviewType = jobInterviewType;
		// The offered term is stored with the club and type before BringIn.
		term = termOffered;

		// Bring in the panel
		BringIn ();
	}

	public void StartInterviewDialog ()
	{
		// Begin asking questions
		SetState (InterviewState.intro);
	}

    public void StartGameIntroDialog()
    {
        SetState(InterviewState.GameIntro1);
    }

    public void StartBadgeDialog()
    {
        SetState(InterviewState.checkTier);
    }

    public void OnAccept ()
	{
		switch (currentState) {
			case InterviewState.intro:
			case InterviewState.clubInfo:
			case InterviewState.currentManager:
			case InterviewState.funds:
				// Relies on the enum order: each of these states is followed directly by the next
				// one.
				SetState (currentState + 1);
				break;
				
			case InterviewState.squadDetails:
				// Only Standard and AnyClub interviews go on to funds; email job types skip
				// straight to summary.
				if (interviewType == InterviewType.Standard || interviewType == InterviewType.AnyClub) {
					SetState (currentState + 1);
				} else {
					SetState (InterviewState.summary);
				}
				break;
				
			case InterviewState.summary:
				Dismiss ();
                // The panel is dismissed first, then the job panel opens on the same club and
                // interview type.
                jobTargetPanel.ShowClubJobID(interviewingForClub.ClubID, interviewType);
				jobTargetPanel.BringIn();
                break;
            case InterviewState.checkTier:
                // With no pop-up assigned, accepting at checkTier does nothing and the panel stays
                // open.
                if(coachingBadgePopUp != null)
                {
                    Dismiss();
                    coachingBadgePopUp.BringIn();
                }
                break;
            case InterviewState.GameIntro1:
            case InterviewState.GameIntro2:
            case InterviewState.GameIntro3:
            case InterviewState.GameIntro4:
            case InterviewState.GameIntro5:
            case InterviewState.GameIntro6:
            case InterviewState.GameIntro7:
                SetState(currentState + 1);
                break;

            case InterviewState.GameIntro8:
                Dismiss();
                careerOptionsPanel.BringIn();
                break;
        }
	}

	public void OnDecline ()
	{
        // In the introduction, Skip at any step goes straight to career options.
        if (interviewType == InterviewType.GameIntroduction)
        {
            Dismiss();
            careerOptionsPanel.BringIn();
        }
        else {
            switch (currentState) {
                // Skip at the intro jumps to the club's job panel; declining at any later state
                // simply closes the dialog.
                case InterviewState.intro:
                    Dismiss();
                    jobTargetPanel.ShowClubJobID(interviewingForClub.ClubID, interviewType);
                    jobTargetPanel.BringIn();
                    break;
                default:
                    Dismiss();
                    break;
            }
        }
	}

	private void StartTickerTape ()
	{
		// Resetting the timer makes the new text reveal from its first character while the avatar
		// talks.
		timeOnScreen = 0;
		UpdateDisplayedText ();

        avatar.Speak(true);
	}

	public override void Update ()
	{   
        // Runs every frame; once the text is fully shown, UpdateDisplayedText keeps clamping and
        // calling Speak(false).
        timeOnScreen += Time.deltaTime;
		UpdateDisplayedText ();
	}

	private void UpdateDisplayedText ()
	{
		// Example: after 0.3 seconds, 0.3 / 0.015 = 20 characters are visible.
		float charNumber = timeOnScreen / timeToNextLetter;
		int numChars = 0;

        if (!String.IsNullOrEmpty(displayText))
        {
            numChars = displayText.Length;
        }

        // Clamped to the text length so Substring stays in range, and the avatar stops talking.
        if (charNumber > numChars)
        {
            charNumber = numChars;
            avatar.Speak(false);
		}


        int remainingChars = numChars - (int)charNumber;

        // The whole string stays in the Text component: the revealed part uses the component's own
        // colour and the rest is fully transparent (alpha 00), so line wrapping is worked out on
        // the complete message while only the prefix shows.
        messageText.text = "<color=#" + Utils.ColorToHex (messageText.color) + ">" + displayText.Substring (0, (int)charNumber) + "</color><color=#00000000>" + displayText.Substring ((int)charNumber, remainingChars) + "</color>";
	}

    public void OnSkipThrough()
    {

    }
}
