/*
 * Runs a modal phone-call popup for three cases: a loan negotiation with another club's staff
 * member, a sponsorship negotiation with a sponsor's agent, and the board sacking the user. Each
 * StartPhoneCall overload resets shared state through CallInit, fills in the caller visuals, picks
 * the first negotiation state and brings the panel in with the ringing layout. Answering switches
 * to the conversation layout, and SetCallText builds the line for the current state, which Update
 * then reveals letter by letter. The Agree and Disagree handlers move the state machines forward,
 * apply deals through the finance and squad controllers and mail, and SetDismissAfterDialog arms
 * an automatic hang-up. The static inPhoneCall flag stops a new call starting until
 * DismissCompleteEvent finishes the current one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Newtonsoft.Json;
using I2.Loc;

public class PhoneCallPopUp : BasePanel {
	/// <summary>
	/// Values are stored as ints in the user's PendingPhoneCall, and None (0) means no call is
	/// pending.
	/// </summary>
	public enum PhoneCallType
	{
		None = 0,
		NegotateLoan,
		NegotiateSponsor,
		SackedByBoard,

		Max
	}

	public enum LoanNegotiationState
	{
		intro = 0,
		loanAgreed,
		reOffer,
		pullOut
	}

	public enum ClubCallState
	{
		intro = 0,
	}

	public enum SponsorshipNegiationState
	{
		bestOffer = 0,
		offerAccepted,
		increasedOffer,
		pullOut,
		ultimatum,
		increasedOffer2,
		increasedOffer3
	}
		
	/// <summary>
	/// Seconds per revealed character, about 67 characters a second; a 150-character line is fully
	/// shown after 2.25 s.
	/// </summary>
	private const float timeToNextLetter = 0.015f;
	/// <summary>
	/// How many times an unanswered call rings again after it is dismissed without answering.
	/// </summary>
	private const int callbacks = 1;
	/// <summary>
	/// Static, so it is shared by every instance; it is set in CallInit and cleared only on the
	/// final branch of DismissCompleteEvent.
	/// </summary>
	public static bool inPhoneCall = false;

	public GameObject answer;
	public GameObject hangUp;
	public Text callingClubName;
	public ClubBadge callingClubBadge;
	public Image callingImage;
	public Image callingImageHolder;
	public Text callingCallerName;
	public GameObject callingAvatarBackground;
	public Avatar callingAvatar;
	public GameObject agreeBtn;
	public GameObject disagreeBtn;
	public Text answeredClubName;
	public ClubBadge answeredClubBadge;
	public Image answeredImage;
	public Image answeredImageHolder;
	public Text answeredCallerName;
	public GameObject answeredAvatarBackground;
	public Avatar answeredAvatar;
	public Text conversationText;

	private PhoneCallType phoneCallType = PhoneCallType.None;

	private LoanNegotiationState negState;
	private SponsorshipNegiationState sponsorNegState;
	private ClubCallState clubCallState;

	private Staff staffCaller;
	private Club clubCaller;
	private Player player;

	/// <summary>
	/// Compared with callbacks in DismissCompleteEvent; OnAnswer forces it to 1 so an answered call
	/// never rings back.
	/// </summary>
	private int timesCalledBack = 0;
	
	private float timeOnScreen = 0;
	private const int lettersPerClick = 14;
	private string displayText;

	/// <summary>
	/// Loan negotiation values in currency per week: the current asking fee, the step added on each
	/// refusal, and the ceiling that ends the talks.
	/// </summary>
	int weeklyLoanFee;
	int feeIncrements;
	int maxFeeOffer;
	int offerNumber = 0;

	AudioSource callSound;
	AudioSource talkSound;
	int lettersShownInLastUpdate;

	/// <summary>
	/// Sponsor call values: callerArgument identifies the sponsor, and bestOffer and currentOffer
	/// are weekly amounts (the log and GetActualSponsorshipOffer(true) multiply them by 52).
	/// </summary>
	int callerArgument;
	int sponsorType;
	int term;
	int remainingOffers;
	int bestOffer;
	int currentOffer;

	/// <summary>
	/// When true, UpdateDisplayedText dismisses the panel once the whole text is shown and at least
	/// 2 s have passed.
	/// </summary>
	bool doDismissAfterText = false;
    	
	/// <summary>
	/// Stores the type so the call can be placed later through MakePendingCall; CallInit clears it
	/// when a call of the same type starts.
	/// </summary>
	public static void SetPendingPhoneCall(PhoneCallType callType)
	{
		DataManager.Instance.CurrentUser.PendingPhoneCall = (int)callType;
	}

	public static bool IsPendingPhoneCall()
	{
		if (DataManager.Instance.CurrentUser.PendingPhoneCall != (int)PhoneCallType.None)
		{
			return true;
		}
		return false;
	}

	public static void MakePendingCall()
	{
		PanelManager.Instance.StartPhoneCall((PhoneCallType)DataManager.Instance.CurrentUser.PendingPhoneCall);
	}
		
	/// <summary>
	/// Shared reset for every StartPhoneCall overload: it stops game advance and resets the
	/// callback counter and text. The pending call is cleared only when its type matches, so a
	/// pending call of another type survives.
	/// </summary>
	private void CallInit(PhoneCallType callType)
	{
		GameController.Instance.HaltAdvance();
		inPhoneCall = true;
		doDismissAfterText = false;
		timesCalledBack = 0;
		displayText = string.Empty;
		phoneCallType = callType;
		//clean up pending calls
		if (DataManager.Instance.CurrentUser.PendingPhoneCall == (int)phoneCallType)
		{
			DataManager.Instance.CurrentUser.PendingPhoneCall = (int)PhoneCallType.None;
		}
	}

	/// <summary>
	/// Used for calls from the user's own club, with the chairman as caller. displayText is empty
	/// at this point, so UpdateDisplayedText just clears the conversation text before the panel
	/// appears.
	/// </summary>
	public void StartPhoneCall(PhoneCallType callType)
	{
		if (inPhoneCall == false)
		{
			CallInit(callType);

			SetupClubCaller(GameController.Instance.GetMyClub ());

			switch (phoneCallType)
			{
			case PhoneCallType.SackedByBoard:
				{
					clubCallState = ClubCallState.intro;
					break;
				}
			}

			UpdateDisplayedText();
			BringIn();
		}
	}

	/// <summary>
	/// Works out the loan opening offer, the step and the ceiling. Example: average wage 10000 and
	/// player wage 5000 give 10000 - 4545 = 5455; suppose rounding gives 5500. It stays under the
	/// 3x wage cap of 15000. The step is about 10% (550), or at least the significant-figure
	/// interval. With the player rated 2 above the club, the ceiling is 5500 * 1.15 = 6325. It
	/// returns 5500 - 550 = 4950.
	/// </summary>
	public static int GetLoanFeeBaseOffer(Player forPlayer, Club fromClub, out int increments, out int maxFeeOffer)
	{
		int startValue;
		// The formula A - (A - W)/1.1 equals W + about 0.09(A - W), so the start sits just above
		// the player's wage, moved slightly toward the club average.
		if (fromClub._financeController.GetAveragePlayerWageBill() > forPlayer.Wage)
		{
			startValue = fromClub._financeController.GetAveragePlayerWageBill() - (int)((fromClub._financeController.GetAveragePlayerWageBill() - forPlayer.Wage) / 1.1f);
			startValue = (int)Utils.RoundToSignificantFigure(startValue);
		}
		else
		{
			startValue = (int)Utils.RoundToSignificantFigure(forPlayer.GetWageEstimateForClub(fromClub));
		}

		// Never open above three times the player's current wage.
		startValue = Mathf.Min(startValue, forPlayer.Wage * 3);
		increments = (int)Utils.RoundToSignificantFigure((float)(startValue * 0.1f));
		increments = Mathf.Max(increments, (int)Utils.GetSignificantFigureInterval((float)startValue, true));

		// Each rating point of the player above the club raises the ceiling by 2.5% of the start
		// value; a lower-rated player lowers it.
		float overRatingModifier = (forPlayer.GetRoundedOverallRating() - fromClub.GetClubRating()) * 0.025f;
		maxFeeOffer = (int)((float)startValue + (float)startValue * (0.1f + overRatingModifier));

		// The first offer is one step below the start value, so the first refusal brings the fee
		// back to the start value.
		startValue -= increments;

		return startValue;

	}

	/// <summary>
	/// Loan overload: the caller is the other club's staff member and playerArg is the user's
	/// player they want.
	/// </summary>
	public void StartPhoneCall(PhoneCallType callType, Staff staff, Player playerArg)
	{

		if (inPhoneCall == false)
		{
			CallInit(callType);

			SetupStaffCaller(staff);

			player = playerArg;

			switch (phoneCallType)
			{

			case PhoneCallType.NegotateLoan:
				{
					offerNumber = 1;
					negState = LoanNegotiationState.intro;
					//calculate initial fee, increments and maximum fee
					weeklyLoanFee = GetLoanFeeBaseOffer(player, staff.GetClub(), out feeIncrements, out maxFeeOffer);
					
					break;
				}
			}

			UpdateDisplayedText();
			BringIn();

		}
	}

	/// <summary>
	/// Sponsor overload: arg1 is the sponsorship type, arg2 the sponsor's weekly opening offer,
	/// arg3 the term in years and arg4 the offers still to come. These fields are set before
	/// CallInit, which does not touch them.
	/// </summary>
	public void StartPhoneCall(PhoneCallType callType, int callerArg, int arg1, int arg2, int arg3, int arg4)
	{

		if (inPhoneCall == false)
		{
			callerArgument = callerArg;
			sponsorType = arg1;
			term = arg3;
			remainingOffers = arg4;

			CallInit(callType);

			SetupSponsorCaller(callerArgument);

			switch (phoneCallType)
			{

			case PhoneCallType.NegotiateSponsor:
				{

					Club myClub = GameController.Instance.GetMyClub();
					Staff commercialManager = myClub.GetStaffMember(StaffType.CommercialManager);

					bestOffer = myClub._financeController.GetBaseAmountForNewContract((SponsorshipType)sponsorType); //maximum offer that could be had
					// The ceiling multiplier is the commercial manager's rating (0 if there is
					// none), minus 5% of the club rating, plus 1, clamped to 0.9–1.5. Example:
					// with no manager and a club rating of 4, 1 - 0.2 = 0.8 is clamped to 0.9.
					float extra = ((commercialManager != null ? commercialManager.Rating : 0) - (myClub.GetClubRating() * 0.05f));
					extra += 1;
					extra = Mathf.Clamp(extra, 0.9f, 1.5f);
					bestOffer = (int)((float)bestOffer * extra); 

					currentOffer = arg2;
					// If the incoming offer already meets the ceiling, the agent says it is their
					// best. Otherwise they raise it by 5–15% straight away.
					if (currentOffer >= bestOffer)
					{
						sponsorNegState = SponsorshipNegiationState.bestOffer;
					}
					else
					{
						//create a 10% or so increase
						currentOffer = GetNewSponsorshipOffer(currentOffer);
						sponsorNegState = SponsorshipNegiationState.increasedOffer;
					}

					Debug.Log("Sponsor call  remainingOffers = " + remainingOffers + ", maxOffer (annual) = " + bestOffer * 52);

					break;
				}
			}

			UpdateDisplayedText();
			BringIn();

		}
	}

	/// <summary>
	/// Called by name through Invoke in DismissCompleteEvent, so renaming it would silently break
	/// the call-back.
	/// </summary>
	public void CallAfterHangUp()
	{
		BringIn();
	}

	/// <summary>
	/// The ringing setup (nav lock, looping ring sound, calling layout) runs only when
	/// calledByManager is true.
	/// </summary>
	public override void BringIn(bool calledByManager)
	{
		base.BringIn(calledByManager);
		if(calledByManager)
		{
			PanelManager.Instance.EnableNavButtons(false);
			callSound = SoundManager.Get().PlaySoundEffect(MelriLio_Enums.SFX.incomingCall, true);
			SetupForCalling();
		}
	}

	/// <summary>
	/// Stops both looping sounds. Nav buttons come back only if the user still has a club;
	/// accepting a sacking sets the club to null before calling Dismiss.
	/// </summary>
	public override void Dismiss()
	{
		base.Dismiss();

		if (!SoundManager.Get().IsSoundEffectPlaying(MelriLio_Enums.SFX.hangUp))
		{
			SoundManager.Get().PlaySoundEffect(MelriLio_Enums.SFX.hangUp, false);
		}
			
		if(callSound != null && callSound.isPlaying)
			callSound.Stop();
			
		if(talkSound != null && talkSound.isPlaying)
			talkSound.Stop();

		if (GameController.Instance.GetMyClub() != null)
		{
			PanelManager.Instance.EnableNavButtons(true);
		}
	}

	/// <summary>
	/// Runs after the panel has gone. An unanswered call rings again once, 1 s later; otherwise the
	/// call ends and the mail that triggered it is cleared.
	/// </summary>
	public override void DismissCompleteEvent()
	{
		base.DismissCompleteEvent();

		if (timesCalledBack <callbacks)
		{
			timesCalledBack++;
			Invoke("CallAfterHangUp", 1.0f);
		}
		else
		{
			inPhoneCall = false;

			switch (phoneCallType)
			{
			case PhoneCallType.NegotateLoan:

				MailManager.ClearMailForPlayerFromClub(Mail.MailType.LoanEnquiryPlayer, player, staffCaller.GetClub());
				PanelManager.Instance.GoToHomeScreenPanel();
				break;

			case PhoneCallType.NegotiateSponsor:
				MailManager.ClearMailWithArgs(Mail.MailType.SponsorOfferGood, (int)sponsorType, callerArgument);
				MailManager.ClearMailWithArgs(Mail.MailType.SponsorOfferNotGood, (int)sponsorType, callerArgument);
				PanelManager.Instance.GoToHomeScreenPanel();
				break;

			// After an accepted sacking the user has no club, so the next queued ticker-tape
			// message is shown.
			case PhoneCallType.SackedByBoard:
				if (GameController.Instance.GetMyClub () == null)
				{
					TickerTapeList.ShowNextMessage();
				}
				break; 
			}
		}
	}


	private void SetupStaffCaller(Staff staff)
	{
		staffCaller = staff;
		Club club = staffCaller.GetClub();

		callingClubName.text = club.ClubName;
		callingClubBadge.SetBadge(club);
		callingCallerName.text = staffCaller.Name;
		callingAvatar.SetFromSeed(staffCaller._avatarID);

		answeredClubName.text = club.ClubName;
		answeredClubBadge.SetBadge(club);
		answeredCallerName.text = staffCaller.Name;
		answeredAvatar.SetFromSeed(staffCaller._avatarID);
	}

	private void SetupClubCaller(Club club)
	{
		clubCaller = club;

		callingClubName.text = clubCaller.ClubName;
		callingClubBadge.SetBadge(clubCaller);
		callingCallerName.text = I2.Loc.ScriptLocalization.Chairman;
		callingAvatar.SetFromSeed(Avatar.GetSeedForBoard(clubCaller));

		answeredClubName.text = clubCaller.ClubName;
		answeredClubBadge.SetBadge(clubCaller);
		answeredCallerName.text = I2.Loc.ScriptLocalization.Chairman;
		answeredAvatar.SetFromSeed(Avatar.GetSeedForBoard(clubCaller));
	}

	private void SetupSponsorCaller(int callerArg)
	{
		callingClubName.text = SponsorshipManager.GetSponsorName(callerArg);
		callingCallerName.text = SponsorshipManager.GetSponsorAgentName(callerArg);
		callingAvatar.SetFromSeed(SponsorshipManager.GetSponsorAgentAvatar(callerArg));
		callingImage.sprite = SponsorshipManager.GetSponsorImage(callerArg);

		answeredClubName.text = SponsorshipManager.GetSponsorName(callerArg);
		answeredCallerName.text = SponsorshipManager.GetSponsorAgentName(callerArg);
		answeredAvatar.SetFromSeed(SponsorshipManager.GetSponsorAgentAvatar(callerArg));
		answeredImage.sprite = SponsorshipManager.GetSponsorImage(callerArg);
	}

	/// <summary>
	/// Ringing layout: only caller identity and the answer and hang-up buttons. The badge is shown
	/// for loan calls and the sponsor image for sponsor calls.
	/// </summary>
	private void SetupForCalling()
	{
		answer.SetActive (true);
		hangUp.SetActive (true);

		callingClubName.gameObject.SetActive (true);
		callingCallerName.gameObject.SetActive (true);
		if(callingAvatarBackground != null)
		{
			callingAvatarBackground.SetActive(true);
		}
		callingAvatar.gameObject.SetActive(true);

		agreeBtn.gameObject.SetActive (false);
		disagreeBtn.gameObject.SetActive (false);
		answeredClubName.gameObject.SetActive (false);
		answeredClubBadge.gameObject.SetActive (false);
		answeredCallerName.gameObject.SetActive (false);
		answeredAvatarBackground.SetActive(false);
		answeredAvatar.gameObject.SetActive(false);
		answeredImageHolder.gameObject.SetActive (false);

		switch (phoneCallType)
		{
		case PhoneCallType.NegotateLoan:
			callingClubBadge.gameObject.SetActive (true);
			callingImageHolder.gameObject.SetActive (false);
			break;

		case PhoneCallType.NegotiateSponsor:
			callingClubBadge.gameObject.SetActive (false);
			callingImageHolder.gameObject.SetActive (true);
			break;
		}

		conversationText.text = string.Empty;
	}

	/// <summary>
	/// Conversation layout. A sacking offers only the agree button, so the user cannot refuse it.
	/// </summary>
	private void SetUpForConversation()
	{
		answer.SetActive (false);
		hangUp.SetActive (false);

		callingClubName.gameObject.SetActive (false);
		callingClubBadge.gameObject.SetActive (false);
		callingCallerName.gameObject.SetActive (false);
		if(callingAvatarBackground != null)
		{
			callingAvatarBackground.SetActive(false);
		}
		callingAvatar.gameObject.SetActive(false);

		agreeBtn.gameObject.SetActive (true);

		if (phoneCallType == PhoneCallType.SackedByBoard)
		{
			disagreeBtn.gameObject.SetActive(false);
		}
		else
		{
			disagreeBtn.gameObject.SetActive(true);
		}
		answeredClubName.gameObject.SetActive (true);
		answeredClubName.gameObject.SetActive (true);
		answeredCallerName.gameObject.SetActive (true);
		answeredAvatarBackground.SetActive(true);
		answeredAvatar.gameObject.SetActive(true);
		callingImageHolder.gameObject.SetActive (false);

		switch (phoneCallType)
		{
		case PhoneCallType.NegotateLoan:
			answeredClubBadge.gameObject.SetActive (true);
			answeredImageHolder.gameObject.SetActive (false);
			break;

		case PhoneCallType.NegotiateSponsor:
			answeredClubBadge.gameObject.SetActive (false);
			answeredImageHolder.gameObject.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Chooses the localized template for the call type and state, then restarts the reveal. For
	/// loans, offerNumber has already been raised by OnDisagree: the first counter-offer
	/// (offerNumber 2) uses Call_Reoffer1, the second uses Call_Reoffer2, and later ones pick one
	/// of the three at random.
	/// </summary>
	private void SetCallText()
	{
		switch (phoneCallType)
		{
		case PhoneCallType.NegotateLoan:
			{
				switch (negState)
				{
				case LoanNegotiationState.intro:
					displayText = Utils.StringFormat(ScriptLocalization.Call_LoanOffer, Utils.GetFormattedCurrency(weeklyLoanFee));
					break;

				case LoanNegotiationState.loanAgreed:
					displayText = Utils.StringFormat(ScriptLocalization.Call_OfferAgreed);
					break;

				case LoanNegotiationState.reOffer:
					
					if(offerNumber == 1)
					{
						displayText = Utils.StringFormat(ScriptLocalization.Call_Reoffer, Utils.GetFormattedCurrency(weeklyLoanFee));
					}
					else if (offerNumber == 2)
					{
						displayText = Utils.StringFormat(ScriptLocalization.Call_Reoffer1, Utils.GetFormattedCurrency(weeklyLoanFee));
					}
					else if (offerNumber == 3)
					{
						displayText = Utils.StringFormat(ScriptLocalization.Call_Reoffer2, Utils.GetFormattedCurrency(weeklyLoanFee));
					}
					else
					{
						int rnd = UnityEngine.Random.Range(0, 300);
						if(rnd < 100)
						{
							displayText = Utils.StringFormat(ScriptLocalization.Call_Reoffer, Utils.GetFormattedCurrency(weeklyLoanFee));
						}
						else if (rnd < 200)
						{
							displayText = Utils.StringFormat(ScriptLocalization.Call_Reoffer1, Utils.GetFormattedCurrency(weeklyLoanFee));
						}
						else
						{
							displayText = Utils.StringFormat(ScriptLocalization.Call_Reoffer2, Utils.GetFormattedCurrency(weeklyLoanFee));
						}
					}
					break;

				case LoanNegotiationState.pullOut:
					displayText = Utils.StringFormat(ScriptLocalization.Call_NoOffer);
					break;

				}
				break;
			}

		case PhoneCallType.NegotiateSponsor:
			{
				switch (sponsorNegState)
				{

				case SponsorshipNegiationState.bestOffer:
					displayText = Utils.StringFormat(ScriptLocalization.PC_SponsorOfferBest, DataManager.Instance.CurrentUser._firstName);
					break;

				case SponsorshipNegiationState.offerAccepted:
					displayText = Utils.StringFormat(ScriptLocalization.PC_SponsorOfferAccepted);
					break;

				case SponsorshipNegiationState.increasedOffer:
					// Sponsor lines quote the annual figure, 52 times the rounded weekly offer,
					// together with the term.
					displayText = Utils.StringFormat(ScriptLocalization.PC_SponsorOffer, DataManager.Instance.CurrentUser._firstName, Utils.GetFormattedCurrency(GetActualSponsorshipOffer(true)), term);
					break;

				case SponsorshipNegiationState.pullOut:
					displayText = Utils.StringFormat(ScriptLocalization.PC_SponsorNoDeal);
					break;

				case SponsorshipNegiationState.ultimatum:
					displayText = Utils.StringFormat(ScriptLocalization.PC_SponsorUltimatum, Utils.GetFormattedCurrency(GetActualSponsorshipOffer(true)), term);
					break;

				case SponsorshipNegiationState.increasedOffer2:
					displayText = Utils.StringFormat(ScriptLocalization.PC_SponsorNeg2, DataManager.Instance.CurrentUser._firstName, Utils.GetFormattedCurrency(GetActualSponsorshipOffer(true)), term);
					break;

				case SponsorshipNegiationState.increasedOffer3:
					displayText = Utils.StringFormat(ScriptLocalization.PC_SponsorNeg3, DataManager.Instance.CurrentUser._firstName, Utils.GetFormattedCurrency(GetActualSponsorshipOffer(true)), term);
					break;

				}
				break;
			}

		case PhoneCallType.SackedByBoard:
		{
			switch (clubCallState)
			{
				case ClubCallState.intro:
				displayText = Utils.StringFormat(ScriptLocalization.E_BoardSacksYou);
				break;
			}
			break;
		}
		default:
			displayText = "";
			break;
		}

		StartTickerTape();
	}

	/// <summary>
	/// Resets the reveal clock and starts the looping talk sound only for non-empty text, and only
	/// if it is not already playing.
	/// </summary>
	private void StartTickerTape ()
	{
		timeOnScreen = 0.0f;
		lettersShownInLastUpdate = 0;
		UpdateDisplayedText();

		if (displayText != string.Empty && displayText.Length > 0)
		{
			if (talkSound == null || !talkSound.isPlaying)
			{
				talkSound = SoundManager.Get().PlaySoundEffect(MelriLio_Enums.SFX.phoneCall, true);
			}
		}
		else
		{
			if(talkSound != null && talkSound.isPlaying)
				talkSound.Stop();
		}
	}

	public override void Update ()
	{
		base.Update ();
		timeOnScreen += Time.deltaTime;
		UpdateDisplayedText();
	}

	/// <summary>
	/// Reveals text by drawing the whole string each frame, with the hidden tail coloured fully
	/// transparent so the layout does not move as letters appear. Example: "Hello" at timeOnScreen
	/// 0.045 gives letterCount 3, so "Hel" is visible and "lo" is transparent.
	/// </summary>
	private void UpdateDisplayedText()
	{
		float letterCount = timeOnScreen / timeToNextLetter;

		if (displayText != null)
		{
			int totalLetters = displayText.Length;

			if (letterCount > totalLetters)
			{
				letterCount = totalLetters;

				// The auto-dismiss waits for both the full text and 2 s on screen, so short lines
				// still stay visible for a moment.
				if((doDismissAfterText) && (timeOnScreen >= 2.0f))
					Dismiss();

				if (talkSound != null && talkSound.isPlaying)
					talkSound.Stop();
			}

			int letterTotal = totalLetters - (int)(letterCount);
			conversationText.text = "<color=#" + Utils.ColorToHex(conversationText.color) + ">" +
				displayText.Substring(0, (int)letterCount)
					+ "</color>" + "<color=#00000000>" + displayText.Substring((int)letterCount, letterTotal) + "</color>";

			if (((int)letterCount > lettersShownInLastUpdate + lettersPerClick))
			{
				lettersShownInLastUpdate = (int)letterCount;
			}
		}
	}

	/// <summary>
	/// Moves the clock just past the last letter so the next update shows everything. Any
	/// auto-dismiss still waits for the 2 s minimum.
	/// </summary>
	public void OnClickThrough()
	{
		timeOnScreen = (displayText.Length+1) * timeToNextLetter;
	}

	public void OnAnswer()
	{
		if(callSound != null && callSound.isPlaying)
			callSound.Stop();

		// Setting this to 1 means the later DismissCompleteEvent ends the call instead of ringing
		// back.
		timesCalledBack = 1;

		SetUpForConversation();
		SetCallText();
	}

	/// <summary>
	/// Hang-up is only visible while ringing. For a sacking, once timesCalledBack has reached 1,
	/// rejecting the call shows the board-sacks-you message instead.
	/// </summary>
	public void OnHangUp()
	{
		Dismiss();

		switch (phoneCallType)
		{
			case PhoneCallType.SackedByBoard:
			{
				if(timesCalledBack >= 1)
				{
					PanelManager.Instance.ShowTickerTapeMessage(GameController.Instance.GetMyClub(), TickerTapeEntry.TickerTapePanelType.BoardSacksYou, null, ScriptLocalization.ButtonOkay, 1, -1, -1, -1, false);
				}
				break;
			}
		}
	}

	public void OnAgree()
	{
		switch (phoneCallType)
		{
		case PhoneCallType.NegotateLoan:
			{
				// Only an offer that is still open can be accepted; repeated clicks after the
				// outcome are ignored.
				if ((negState != LoanNegotiationState.intro) && (negState != LoanNegotiationState.reOffer))
				{
					return;
				}

				negState = LoanNegotiationState.loanAgreed;
				SetCallText();

				if (GameController.Instance.GetMyClub() != null)
				{
					// The loan is blocked if the player is first-string, the squad has fewer than
					// 19 available players, or the player is already on loan. In that case the
					// manager sends a mail, but the call still ends as a success.
					if ((player._squadStatus == SquadStatus.FirstString) ||
						(GameController.Instance.GetMyClub()._squadController.GetAvailablePlayerCount() < 19) ||
						player.IsOnLoan()
					   )
					{
						Staff manager = GameController.Instance.GetMyClub().GetStaffMember(StaffType.Manager);
						if (manager != null)
						{
							MailManager.AddMail(Mail.MailType.LoanEnquiryPlayerBlocked, manager.Name, 7, 0, -1, player, manager);
						}
					}
					else
					{
						// Fee as a percentage of the player's wage, used in the agreement mail; a
						// fee of 2500 on a 5000 wage gives 50.
						float percentOfWageBill = (float)weeklyLoanFee / (float)player.Wage * 100.0f;

						staffCaller.GetClub()._squadController.Loan(player, weeklyLoanFee);
						MailManager.ClearMailForPlayer(Mail.MailType.LoanEnquiryPlayer, player);
						MailManager.AddMail(Mail.MailType.LoanPlayerAgreed, ScriptLocalization.The_Board, 14, 0, -2, player, null, staffCaller.GetClub(), (int)percentOfWageBill);
					}
				}

				SetDismissAfterDialog(true);
				break;
			}

		case PhoneCallType.NegotiateSponsor:
			{
				switch (sponsorNegState)
				{
				case SponsorshipNegiationState.bestOffer:
				case SponsorshipNegiationState.increasedOffer:
				case SponsorshipNegiationState.ultimatum:
				case SponsorshipNegiationState.increasedOffer2:
				case SponsorshipNegiationState.increasedOffer3:
					{
						Club myClub = GameController.Instance.GetMyClub();
						Staff commercialManager = myClub.GetStaffMember(StaffType.CommercialManager);
						string name;
						if (commercialManager != null)
						{
							name = commercialManager.Name;
						}
						else
						{
							name = ScriptLocalization.Commercial_Manager;
						}
							
						// The state changes before the deal is applied, so further Agree clicks
						// fall into the offerAccepted case and return.
						sponsorNegState = SponsorshipNegiationState.offerAccepted;
						SetCallText();
						// Stores the rounded weekly amount, with the deal ending in the current
						// year plus the term.
						myClub._financeController.UpdateSponsorship((SponsorshipType)sponsorType, callerArgument, DateManager.GetDate().Year + term, GetActualSponsorshipOffer(false));
						MailManager.AddMail(Mail.MailType.SponsorOfferAgreed, name, 7, 1, -1, null, null, myClub, (int)sponsorType, null, callerArgument, GetActualSponsorshipOffer(false), term);

						if (GetActualSponsorshipOffer(false) > myClub._financeController.GetBoardSponsorshipExpectations((SponsorshipType)sponsorType, false))
						{
							MailManager.AddMail(Mail.MailType.BoardLikesSponsorDeal, Utils.StringFormat(ScriptLocalization.The_Board), 7, 1, -2, null, null, myClub, (int)sponsorType, null, callerArgument);
						}

						SetDismissAfterDialog(true);
						break;
					}
				case SponsorshipNegiationState.offerAccepted:
				case SponsorshipNegiationState.pullOut:
					{
						return;
					}

				}
				break;
			}

		// Accepting the sacking removes the user's club and dismisses at once, without waiting for
		// the text.
		case PhoneCallType.SackedByBoard:
			{
				DataManager.Instance.CurrentUser.SetFiredFromJob(true);
				GameController.Instance.SetClub(null, false);
				Dismiss();
				break;
			}
		}
	}

	public void OnDisagree()
	{

		switch (phoneCallType)
		{
		case PhoneCallType.NegotateLoan:

			// Each refusal raises the fee by one step. Example: 4950 with a step of 550 and a
			// ceiling of 6325 goes to 5500, then 6050 (both re-offers), then 6600, which is at
			// least 6325, so the caller pulls out.
			if ((negState == LoanNegotiationState.intro) || (negState == LoanNegotiationState.reOffer))
			{
				offerNumber++;

				weeklyLoanFee += feeIncrements;
				if (weeklyLoanFee < maxFeeOffer)
				{
					negState = LoanNegotiationState.reOffer;
				}
				else
				{
					negState = LoanNegotiationState.pullOut;
					SetDismissAfterDialog(false);
				}
				SetCallText();

			}
			break;


		case PhoneCallType.NegotiateSponsor:

			switch (sponsorNegState)
			{
			// A refusal at the final offer ends the call with no new line. doDismissAfterText
			// closes the call once the current text is shown, and another sponsor offer is
			// created.
			case SponsorshipNegiationState.bestOffer:
			case SponsorshipNegiationState.ultimatum:
				remainingOffers--;
				SetDismissAfterDialog(false);
				break;

			case SponsorshipNegiationState.increasedOffer:
				remainingOffers--;
				if (currentOffer >= bestOffer)
				{
					// Random.Range(0, 100) returns 0–99, so values 51–99 end the talks and 0–50
					// bring an ultimatum at the same amount.
					if (UnityEngine.Random.Range(0, 100) > 50) //50% chance going home - offer was higher than request
					{
						sponsorNegState = SponsorshipNegiationState.pullOut;
						SetDismissAfterDialog(false);
					}
					else
					{
						sponsorNegState = SponsorshipNegiationState.ultimatum;
					}
				}
				else
				{
					currentOffer = GetNewSponsorshipOffer(currentOffer);
					sponsorNegState = SponsorshipNegiationState.increasedOffer2;
				}
	
				SetCallText();
				break;

			// This step changes only the wording; currentOffer is not raised.
			case SponsorshipNegiationState.increasedOffer2:
				remainingOffers--;
				sponsorNegState = SponsorshipNegiationState.increasedOffer3;
				SetCallText();
				break;

			case SponsorshipNegiationState.increasedOffer3:
				remainingOffers--;
				SetDismissAfterDialog(false);
				break;

			case SponsorshipNegiationState.offerAccepted:
			case SponsorshipNegiationState.pullOut:
				break;

			}
			break;
		}
	}

	/// <summary>
	/// Raises the offer by a random 5–15%, adding 10 percentage points until the rounded amount
	/// differs from the rounded start. The quoted figure therefore always changes visibly; if 1000
	/// and 1050 round to the same value, the loop tries 1150.
	/// </summary>
	private int GetNewSponsorshipOffer(int startAmount)
	{
		int newOffer;
		float percentage = UnityEngine.Random.Range(1.05f, 1.15f);
		newOffer = (int)((float)startAmount * percentage);

		//make sure we are increasing by a very minimum of one x.x1 higher 
		while ((int)Utils.RoundToSignificantFigure((float)startAmount) == (int)Utils.RoundToSignificantFigure((float)newOffer))
		{
			percentage += 0.1f;
			newOffer = (int)((float)startAmount * percentage);
		}

		return newOffer;
	}

	/// <summary>
	/// Hides both buttons so the outcome cannot be changed while the last line plays. A failed
	/// sponsor call lines up another sponsor's offer.
	/// </summary>
	private void SetDismissAfterDialog(bool success)
	{
		agreeBtn.gameObject.SetActive (false);
		disagreeBtn.gameObject.SetActive (false);
		doDismissAfterText = true;

		if (phoneCallType == PhoneCallType.NegotiateSponsor && !success)
		{
			CreateAnotherSponsorOfferEmail();
		}
	}

	/// <summary>
	/// Rounds the weekly offer first, so the annual figure is exactly 52 times the amount that is
	/// stored.
	/// </summary>
	private int GetActualSponsorshipOffer(bool annual)
	{
		if (annual)
		{
			return (int)(Utils.RoundToSignificantFigure(currentOffer) * 52f);
		}
		else
		{
			return (int)Utils.RoundToSignificantFigure(currentOffer);
		}
	}

	/// <summary>
	/// Creates an offer from the next random sponsor, given the current sponsor's id. Example:
	/// remainingOffers 3 drops to 2 on refusal, so the next offer carries 1; at 1 or below it
	/// carries 0 and passes true.
	/// </summary>
	private void CreateAnotherSponsorOfferEmail ()
	{
		Club myClub = GameController.Instance.GetMyClub();
		if (remainingOffers <= 1)
		{
			int other = SponsorshipManager.GetNextRandomSponsor (myClub, callerArgument);
			myClub._financeController.CreateSponsorOffer ((SponsorshipType)sponsorType, other, 0, true);
		}
		else
		{
			int next = SponsorshipManager.GetNextRandomSponsor (myClub, callerArgument);
			myClub._financeController.CreateSponsorOffer ((SponsorshipType)sponsorType, next, remainingOffers - 1, false);

		}
	}
}
