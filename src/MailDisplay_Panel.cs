/*
 * Displays a single inbox mail and runs the reply the user picks. SetMail stores the mail in _mail
 * and fills the shared header texts. It then switches on the mail type to choose one body view,
 * build that body's arguments for Mail.GetBody and label the reply buttons through SetButtons,
 * with a fallback after the switch for types no case handled. OnBack and OnAccept switch on the
 * same type again and change game state: they queue follow-up mails with MailManager.AddMail,
 * hire, loan or renew people, update sponsorship and budgets, open other panels, and in most
 * branches destroy the mail and call GoToLastPanel. SetMail has to run before either handler or
 * the card selectors, because they all read the stored _mail.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System;
using UnityEngine.Purchasing;

/// <summary>
/// The panel reference fields are public, so Unity serializes them and they can be assigned in the
/// editor. GoToLastPanel, BringIn and DismissCompleteEvent come from BasePanel. Handlers null-check
/// only some of these references, so a branch that uses one without a check needs it to be
/// assigned.
/// </summary>
public class MailDisplay_Panel : BasePanel
{
	public BasePanel _managerPanel;
	/// <summary>
	/// Card for staff who are not at the user's club. OnSelectStaffCard and the
	/// ManagerStaffRecommend accept branch fill it, and SetMail hands it to the staff list body for
	/// MultipleStaffJobApply.
	/// </summary>
	public StaffSearchDataCard _staffDataCard;
	/// <summary>
	/// Card for players outside the user's club. OnSelectPlayerCard uses it when the player belongs
	/// elsewhere or when the user has no club, and several OnAccept branches fill it straight from
	/// a player id lookup.
	/// </summary>
	public PlayerInfo_Panel _playerDataCard;
	/// <summary>
	/// Opened by the ContractOfferInviteBetterOffer accept branch with either a player or a staff
	/// member plus _value1. Its null test also guards the long group of informational types in
	/// OnAccept, which then opens _updateOfferPopup.
	/// </summary>
	public StaffRenewContractPopUp _contractPopUp;
	/// <summary>
	/// Filled with the mail's player and _value1 in the OnAccept branch that covers the long list
	/// of informational types.
	/// </summary>
	public TransfersMakeOfferPopUp _updateOfferPopup;
	public SponsorshipContractPopUp sponsorshipPopUp;
	/// <summary>
	/// Brought in by OnAccept for EndOfYearFinance; nothing happens there if it is unassigned.
	/// </summary>
	public FinancialBreakdown_Panel profitLossPanel;
	/// <summary>
	/// Receives OnAgentMode for AgentJobFind, with two flags that are true when _value1 and _value2
	/// equal 1.
	/// </summary>
	public JobsScreen_Panel jobScreenPanel;
	/// <summary>
	/// Brought in at the end of OnBack after the type switch. SponsorOfferGood and
	/// SponsorOfferNotGood return before reaching that step.
	/// </summary>
	public MailBox_Panel _mailBoxPanel;
	/// <summary>
	/// Card for staff at the user's club, or for any staff when the user has no club. It is also
	/// handed to the staff list body together with _staffDataCard.
	/// </summary>
	public MyStaffDataCard myStaffDataCards;
	public BasePanel[] myClubStaffDataCards = new BasePanel[10];
	/// <summary>
	/// Card for players at the user's club or loaned out from it, as decided in OnSelectPlayerCard.
	/// </summary>
	public PlayerInfo_Panel myPlayerDataCards;
	/// <summary>
	/// Opened by OnSquadReport. Its button is shown only for the transfer offer types that turn on
	/// squadReportBtn.
	/// </summary>
	public ManagerAdvice_Panel managerAdvicePanel;
	/// <summary>
	/// Starts the interview for the job offer types in OnAccept, passing the club, an interview
	/// type and _value2.
	/// </summary>
	public InterviewPanel interviewPanel;

	/// <summary>
	/// Root object of the mail view. SetMail hides it when given null and shows it otherwise.
	/// </summary>
	public GameObject mailDisplayPanel;
	/// <summary>
	/// The header texts are rewritten on every SetMail call with a non-null mail.
	/// </summary>
	public Text _senderText;
	public Text _headerText;
	public Text _dateText;
	public Text _toText;
	/// <summary>
	/// Set from the mail's avatar seed only when this field is assigned and the seed is not -1, so
	/// a mail without a seed leaves the previous picture showing.
	/// </summary>
	public Avatar _avatar;
	public Text _recipientText;
	public Text _signoffText;
	/// <summary>
	/// Left reply button; SetButtons shows it only when two labels are given.
	/// </summary>
	public GameObject _button1;
	/// <summary>
	/// Right reply button; it is shown whenever SetButtons gets at least one label, and it carries
	/// the only label in the one-label form.
	/// </summary>
	public GameObject _button2;
	/// <summary>
	/// _leftBtnText is written only in the two-label form, while _rightBtnText is written in both
	/// the one-label and two-label forms.
	/// </summary>
	public Text _leftBtnText;
	public Text _rightBtnText;
	/// <summary>
	/// Hidden at the start of every non-null SetMail and switched back on only by
	/// TransferOfferReceived1, 2, 3 and OfferWithNoFee.
	/// </summary>
	public GameObject squadReportBtn;

	/// <summary>
	/// The mail being shown. It is set only by SetMail with a non-null argument and is read by both
	/// handlers and the card selectors. A null SetMail leaves the previous value in place.
	/// </summary>
	private Mail _mail;

	// BODIES
	public StandardMail _standardBody;
	/// <summary>
	/// Player preview body, given text plus one Player; most player-centred types use it.
	/// </summary>
	public PlayerPreviewMail _playerPreviewBody;
	/// <summary>
	/// Staff preview body, given text plus one Staff. The types that can concern either a player or
	/// a staff member choose between this body and _playerPreviewBody by the mail's ids.
	/// </summary>
	public StaffPreviewMail _staffPreviewBody;
	/// <summary>
	/// Comparison body, used only for the manager signing request types.
	/// </summary>
	public PlayerComparisonMail _playerComparisonBody;
	/// <summary>
	/// Sponsor preview body. Its second argument is an int, taken from GetSponsor or from one of
	/// the mail's values depending on the type.
	/// </summary>
	public SponsorPreviewBody _sponsorPreviewBody;
	/// <summary>
	/// Used only for MultipleStaffJobApply, together with _fixedString1 and both staff cards.
	/// </summary>
	public StaffListEmail _staffListEmail;
	/// <summary>
	/// Player-and-club body, used only for LoanEnquiryPlayer.
	/// </summary>
	public PlayerAndClubPreviewMail playerAndClubPreview;

	/// <summary>
	/// Body shown for the current mail. SetMail hides and clears it first, each matching case sets
	/// it, and the fallback after the switch fires only while it is still null.
	/// </summary>
	private MailBodyOption _activeBody = null;

    public Mail GetMail() { return _mail; }

	/// <summary>
	/// Shows a mail, or hides the panel on null. The steps run in a fixed order: reset the old body
	/// and the squad report button, store and mark the mail, write the header, adjust
	/// _requiresAction, then pick the body per type. The fallback at the end must stay after the
	/// switch because it checks whether any case set _activeBody.
	/// </summary>
	public void SetMail(Mail mail)
	{
		// Returns before touching _mail or the body, so the last shown mail stays stored and
		// OnBack or OnAccept would still act on it.
		if (mail == null)
		{
			mailDisplayPanel.SetActive(false);
			return;
		}
		else
			mailDisplayPanel.SetActive(true);

		// Hides the previous mail's body so that only the one chosen below is left visible. It
		// also nulls the reference so the fallback can tell whether a case matched.
		if (_activeBody != null)
		{
			_activeBody.gameObject.SetActive(false);
			_activeBody = null;
		}

		// Off by default; only the transfer offer cases turn it back on.
		squadReportBtn.SetActive(false);

		_mail = mail;
        // SetRead is called before any content is read, on every display and not just the first.
        _mail.SetRead();

		_senderText.text = _mail._sender;
		_headerText.text = _mail.GetHeader();

		// A seed of -1 means no avatar, and the Avatar then keeps whatever it showed for the
		// previous mail.
		int avatar = _mail.GetAvatar();

		if ((_avatar != null) && (avatar != -1))
		{
			_avatar.SetFromSeed(avatar);
		}

		_dateText.text = _mail._sendDate;
		// The greeting and the recipient line come from the current user in DataManager, not from
		// the mail.
		_recipientText.text = ScriptLocalization.Dear + " " + DataManager.Instance.CurrentUser._firstName;
		_toText.text = DataManager.Instance.CurrentUser._firstName + " " + DataManager.Instance.CurrentUser._lastName;
		// Null-coalesced so that a mail without a sender leaves an empty sign-off; the sender line
		// above is assigned as it is.
		_signoffText.text = _mail._sender ?? "";

        // A mail marked -1 becomes -2 the next time it is displayed. This runs before the switch,
        // so after the ScoutPlayerRecommend case turns 0 into -1, the mail stays at -1 until it is
        // opened again.
        if (_mail._requiresAction == -1)
        {
            _mail._requiresAction = -2;
        }
			
		// Each case builds the argument array for Mail.GetBody in the order that type's text
		// consumes it, shows it on one body, records that body and sets the buttons. Reordering an
		// array changes which value lands where in the text. Cases that read
		// GetPlayer().PlayerName or GetStaff().Name need that entity attached, and only a few test
		// for null first.
		switch (mail._mailType)
		{
			// Injury mails pass the player name, _fixedString1 and _value1 as text; PlayerInjured2
			// repeats the same arguments.
			case Mail.MailType.PlayerInjured1:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, mail._fixedString1, mail._value1.ToString() }));
				_activeBody = _standardBody;
				// With no labels, SetButtons hides both reply buttons; most purely informational
				// types use this layout.
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerInjured2:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, mail._fixedString1, mail._value1.ToString() }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			// The unwell and recovery types pass only the player name and _fixedString1.
			case Mail.MailType.PlayerUnwell:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, mail._fixedString1 }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerRecoveryFast:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, mail._fixedString1 }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerRecoverySlow:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, mail._fixedString1 }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerReturnsTraining:
			{
				// No arguments. The single label lands on the right button, and OnAccept for this
				// type opens the staff card through OnSelectStaffCard.
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				SetButtons(ScriptLocalization.ViewPhysioReport);
				break;
			}
			case Mail.MailType.PlayerSuspended:
			{
				// Without a player no text is shown, yet _activeBody is still set below, so the
				// fallback does not replace it.
				if (_mail.GetPlayer() != null)
				{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, mail._value1.ToString() }));
				}
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			// Passes the name plus _value1 and _value2 as plain numbers.
			case Mail.MailType.PlayerSuspendedManyYellows:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, mail._value1.ToString(), mail._value2.ToString() }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.YouthPlayerDoingWell:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			// The promotion mail uses the player preview rather than the standard body, so the
			// player is shown alongside the text.
			case Mail.MailType.YouthPlayerPromoted:
			{				
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerDislikesManager:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			// Needs both a player and a staff member attached. PlayerLikesManagerStyle below reads
			// only the staff name.
			case Mail.MailType.PlayerDislikesCoach:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, _mail.GetStaff().Name }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerLikesCoach:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerLikesManagerStyle:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			// Back on this type only returns to the last panel and keeps the mail; the right
			// button opens the player card.
			case Mail.MailType.ScoutYouthPlayerRecommend2:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons(ScriptLocalization.BackToInbox, ScriptLocalization.ViewProfile);
				break;
			}
			case Mail.MailType.ScoutPlayerRecommend:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				// Only a mail still at 0 is moved to -1; the check at the top of SetMail turns it
				// into -2 the next time it is opened.
				if (_mail._requiresAction == 0)
				{
					_mail._requiresAction = -1;
				}
				SetButtons(ScriptLocalization.ViewProfile);
				break;
			}
			// The signing request types share one layout: comparison body, Decline on the left and
			// ViewProfile on the right. OnBack destroys the mail and removes the player from the
			// shortlist, and OnAccept opens _playerDataCard.
			case Mail.MailType.ManagerSigningReq1stString:
			{
				_playerComparisonBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerComparisonBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.ViewProfile);
				break;
			}
			case Mail.MailType.ManagerSigningReqReserve:
			{
				_playerComparisonBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerComparisonBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.ViewProfile);
				break;
			}
			case Mail.MailType.ManagerSigningReq1stStringUpgrade:
			{
				_playerComparisonBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerComparisonBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.ViewProfile);
				break;
			}
			case Mail.MailType.ManagerSigningReqReserveUpgrade:
			{
				_playerComparisonBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerComparisonBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.ViewProfile);
				break;
			}
			// The two U23 request types share the same layout and handlers as the senior ones.
			case Mail.MailType.U23ManagerSigningReq:
			case Mail.MailType.U23ManagerSigningReqSS:
			{
				_playerComparisonBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerComparisonBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.ViewProfile);
				break;
			}
			// A single ViewProfile label. In OnBack this type belongs to the group that clears
			// bids and destroys the mail.
			case Mail.MailType.ManagerHappyPlayerSigned:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons(ScriptLocalization.ViewProfile);
				break;
			}
			case Mail.MailType.ManagerStaffRecommend:
			{
				// The text gets the staff name and the role string from the staff Position.
				// BackToInbox leaves the mail in place.
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name, Utils.GetRoleString(_mail.GetStaff().Position) }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons(ScriptLocalization.BackToInbox, ScriptLocalization.ViewProfile);
				break;
			}

			// Decline and ViewProfile labels. For this type OnBack clears any bid and destroys the
			// mail, while OnAccept falls into the group that opens _updateOfferPopup when a player
			// id is set.
			case Mail.MailType.ManagerPlayerTerminateRequest:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.ViewProfile);
				break;
			}
			case Mail.MailType.ManagerPlayerLoanRequest:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.ViewProfile);
				break;
			}
			// BackToInbox keeps the mail. ViewProfile opens the player card or the staff card,
			// depending on which id is set.
			case Mail.MailType.ManagerNewPlayerDealRequest:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons(ScriptLocalization.BackToInbox, ScriptLocalization.ViewProfile);
				break;
			}
			case Mail.MailType.ManagerNewStaffDealRequest:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons(ScriptLocalization.BackToInbox, ScriptLocalization.ViewProfile);
				break;
			}
			// Labelled Decline, but OnBack handles it in the informational group that clears bids
			// and destroys the mail.
			case Mail.MailType.ManagerNoNewStaffDealRequest:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.ViewProfile);
				break;
			}
			case Mail.MailType.ManagerStaffMemberNoGood:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons();
				break;
			}

			// The seven behaviour types render the same way, with the player's name and preview.
			case Mail.MailType.PlayerBehaviour1:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerBehaviour2:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerBehaviour3:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerBehaviour4:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerBehaviour5:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerBehaviour6:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerBehaviour7:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}

			// Needs a staff member and a club attached for the name and the club name.
			case Mail.MailType.MediaReportsManagerInDemand:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name, _mail.GetClub().ClubName }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons();
				break;
			}
			// Both confidence types show the staff preview with no arguments.
			case Mail.MailType.BoardConfInManager1:
			case Mail.MailType.BoardConfInManager2:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.BoardSacksManager:
			{
				// The staff preview is used only when a staff member is attached and its ClubID is
				// not -4; otherwise the plain body is shown with no picture.
				if ((_mail.GetStaff() != null) && (_mail.GetStaff().ClubID != -4))
				{
					_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
					SetButtons();
				}
				else
				{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
					_activeBody = _standardBody;
					SetButtons();
				}
				break;
			}
			case Mail.MailType.YouSackManagerBoardHappy:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.YouSackManagerBoardNotHappy:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.NewBoardAtClub:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.NewBoardInstalledAtClub:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			// The confirmation shows _value1 and _value3; the completion type below shows only
			// _value1.
			case Mail.MailType.UpgradeSeatingConfirmed:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail._value1.ToString(), _mail._value3.ToString() }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.UpgradeSeatingCompleted:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail._value1.ToString() }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.UpgradeStadiumConfirmed:
			{
				// The capacity comes from the user's club at display time, not from the mail, and
				// stays 0 when there is no club.
				int capacity = 0;
				if (GameController.Instance.GetMyClub() != null)
				{
					capacity = GameController.Instance.GetMyClub().GetCapacity();
				}
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { capacity.ToString()}));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.UpgradeStadiumCompleted:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail._value1.ToString() }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.UpgradeFacilitiesConfirmed:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.UpgradeTrainingGConfirmed:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.UpgradeAcademyConfirmed:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.UpgradeTimescales:
			{
				// Uses _fixedString1 followed by _value1.
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail._fixedString1, _mail._value1.ToString() }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.FansNotHappyNoTickets:
			{
				// Needs a club attached for its name.
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] {_mail.GetClub().ClubName}));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.AgentPlayerBoardSuprised:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.TerminateContractBoardRefusal1:
			{
				// A non-negative player id selects the player name; otherwise the staff name is
				// used, which needs a staff member attached.
				if (mail._playerID >= 0)
				{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }));
					_activeBody = _standardBody;
					SetButtons();
				}
				else
				{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }));
					_activeBody = _standardBody;
					SetButtons();
				}
				break;
			}
			case Mail.MailType.TransferListRemoval:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.TransferListAccepted:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.TransferOfferReceived1:
			{
				// The shown fee is reduced according to _value3: 1 keeps 70 percent, 2 keeps 50
				// percent, and any other value leaves it whole. For _value1 = 1,000,000 and
				// _value3 = 1 the fee becomes 700,000 before rounding.
				float transferFee = _mail._value1;

				if(_mail._value3 == 1)
				{
					transferFee *= 0.7f;
				}
				else if(_mail._value3 == 2)
				{
					transferFee *= 0.5f;
				}

				// Truncated to int and passed through RoundTransferFee, the same rounding that
				// OfferWithNoFee, PlayerSoldByBoard and the OnAccept hire branch apply.
				transferFee = TransfersMakeOfferPopUp.RoundTransferFee((int)transferFee);

				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName, Utils.GetFormattedCurrency((int)transferFee) }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons(ScriptLocalization.Reject, ScriptLocalization.Accept);

				// The transfer offer types are the only ones that show the squad report button,
				// which opens managerAdvicePanel.
				squadReportBtn.SetActive(true);
				break;
			}
			case Mail.MailType.TransferOfferReceived2:
			{
				// At this stage only _value3 = 2 reduces the fee, to 70 percent, so 500,000
				// becomes 350,000 before rounding. The argument order here is fee first, then
				// player name.
				float transferFee = _mail._value1;

				if (_mail._value3 == 2)
				{
					transferFee *= 0.7f;
				}

				transferFee = TransfersMakeOfferPopUp.RoundTransferFee((int)transferFee);

				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] {Utils.GetFormattedCurrency((int)transferFee), _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons(ScriptLocalization.Reject, ScriptLocalization.Accept);

				squadReportBtn.SetActive(true);
				break;
			}
			case Mail.MailType.TransferOfferReceived3:
			{
				// The third stage shows _value1 as given, with no reduction and no rounding.
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1) }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons(ScriptLocalization.Reject, ScriptLocalization.Accept);

				squadReportBtn.SetActive(true);
				break;
			}
			case Mail.MailType.TransferOfferWithdrawn:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.TransferOfferAccepted:
			{
				// Needs both a club and a player; the text order is club, then player.
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName, _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.TransferCompleted:
			{
				// Shows the club and _value1 as currency.
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName, Utils.GetFormattedCurrency(_mail._value1) }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.TransferCompletedBoard:
			{
                    // The board completion mail shows only the fee.
                    _standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1) }));
                    _activeBody = _standardBody;
					SetButtons();
				break;
			}
			case Mail.MailType.PlayerInDemandWantsNewDeal:
			{
                    // The arguments are _value2 as a number, then _value1 as currency. OnAccept
                    // passes the same two values to AcceptContractOffer.
                    _standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail._value2.ToString(), Utils.GetFormattedCurrency(_mail._value1) }));
                    _activeBody = _standardBody;
				SetButtons(ScriptLocalization.Reject, ScriptLocalization.Accept);
				break;
			}
			case Mail.MailType.ManagerEnquiryPlayer:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName, _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.LoanEnquiryPlayer:
			{
				// This case needs both a player and a club attached.
				Player player = _mail.GetPlayer();
				Club club = _mail.GetClub();

				string extraText;

				// Equal ratings take the first branch: a player rounded to 70 at a club rated 70
				// gets the E_LoanTextKey wording.
				if(player.GetRoundedOverallRating() >= club.GetClubRating())
				{
					extraText = ScriptLocalization.E_LoanTextKey; 
				}
				else
				{
					extraText = ScriptLocalization.E_LoanTextSquad;
				}
				// The minimum and maximum out values are discarded; only the base offer reaches
				// the text, as currency.
				int baseOffer = PhoneCallPopUp.GetLoanFeeBaseOffer(player, club, out int minusPerc, out int maxPlus);

				playerAndClubPreview.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, extraText, Utils.GetFormattedCurrency(baseOffer) }), _mail.GetPlayer(), _mail.GetClub());
				_activeBody = playerAndClubPreview;
				// Decline destroys the mail in OnBack. Discuss_Loan starts a loan phone call with
				// the enquiring club's manager and leaves the mail in place.
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.Discuss_Loan);
				break;
			}
			case Mail.MailType.LoanPlayerAgreed:
			{
				// Without a player nothing is shown and _activeBody stays null, so the fallback
				// shows the plain body with no arguments.
				if (_mail.GetPlayer() != null)
				{
					// The third argument is _value1 as a plain number.
					_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, _mail.GetClub().ClubName, _mail._value1.ToString() }), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
				}
				SetButtons();
				break;
			}
			case Mail.MailType.LoanEnquiryPlayerBlocked:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerNoNewDeal:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			// A non-negative player id chooses the player preview and anything else the staff
			// preview; both get a single ViewProfile label.
			case Mail.MailType.PersonRetiring:
			{
				if (mail._playerID >= 0)
				{
					_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
					SetButtons(ScriptLocalization.ViewProfile);

				}
				else
				{
					_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
					SetButtons(ScriptLocalization.ViewProfile);
				}
				break;
			}
			case Mail.MailType.LoanPlayerClubRecall:
			{
				// A recall by another club shows that club's name with the player preview;
				// LoanPlayerUsRecall below uses the plain body instead.
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.LoanPlayerUsRecall:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.LoanOfferClub:
			{
				// The club is looked up by _clubID in DataManager rather than through GetClub, and
				// its name is read without a null check, so the id must match a loaded club.
				Club club = DataManager.Instance.Clubs.Find(delegate (Club c)
				{
					return c.ClubID == _mail._clubID;
				});

				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { club.ClubName, _mail.GetPlayer().PlayerName, Utils.GetFormattedCurrency(_mail._value1)}), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.Accept);
				break;
			}
			case Mail.MailType.LoanOfferClubAccept:
			{
				Club club = DataManager.Instance.Clubs.Find(delegate (Club c)
				{
					return c.ClubID == _mail._clubID;
				});

				// The club is found by _clubID as above, and this time the player name comes
				// first.
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, club.ClubName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.StaffJobApply:
			{
				// The text takes the staff member's preferred playstyle as a string.
				_staffPreviewBody.ShowMail(Mail.GetBody(_mail._mailType, new string[] { Utils.GetPlayingStyleString((int)_mail.GetStaff().PreferredPlaystyle) }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons(ScriptLocalization.BackToInbox, ScriptLocalization.ViewProfile);
				break;
			}
			case Mail.MailType.StaffJobApply2:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(_mail._mailType, null), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons(ScriptLocalization.BackToInbox, ScriptLocalization.ViewProfile);
				break;
			}
			case Mail.MailType.YourTransferOfferRejected1:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] {Utils.GetFormattedCurrency(_mail._value1)}), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.YourTransferOfferRejected2:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1), Utils.GetFormattedCurrency(_mail._value2) }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				// A single MakeNewOffer label. OnAccept handles this type in the group that opens
				// _updateOfferPopup when a player id is set.
				SetButtons(ScriptLocalization.MakeNewOffer);
				break;
			}
			case Mail.MailType.YourTransferOfferRejected3:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1), Utils.GetFormattedCurrency(_mail._value2) }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				// Accept destroys the mail and then sends an acceptable offer of _value2.
				SetButtons(ScriptLocalization.Reject, ScriptLocalization.Accept);
				break;
			}
			case Mail.MailType.YourTransferOfferAccepted:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1) }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.YourTransferFailed:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.YourTransferCompleted:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, Utils.GetFormattedCurrency(_mail._value1) }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.YourTransferBlocked:
			case Mail.MailType.BoardBlocksContractBudget:
			{
				// Both blocked types choose the body by player id and keep the mail on
				// BackToInbox.
				if (mail._playerID >= 0)
				{
					_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
					SetButtons(ScriptLocalization.BackToInbox, ScriptLocalization.ViewProfile);
				}
				else
				{
					_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
					SetButtons(ScriptLocalization.BackToInbox, ScriptLocalization.ViewProfile);
				}
				break;
			}
			case Mail.MailType.StaffOfferNo:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.StaffOfferAccepted:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.StaffTransferComplete:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.StaffTransferBlocked:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.StaffTransferFailed:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerWantsDeal:
			{
				// Shows _value1 and _value2 as plain numbers, for either a player or a staff
				// member.
				if (mail._playerID >= 0)
				{
					_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail._value1.ToString(), _mail._value2.ToString() }), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
					SetButtons(ScriptLocalization.BackToInbox, ScriptLocalization.ViewProfile);
				}
				else
				{
					_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail._value1.ToString(), _mail._value2.ToString() }), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
					SetButtons(ScriptLocalization.BackToInbox, ScriptLocalization.ViewProfile);
				}
				break;
			}
			case Mail.MailType.PlayerUnhappyNoDeal:
			{
				if (mail._playerID >= 0)
				{
					_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
					SetButtons();
				}
				else
				{
					_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
                    SetButtons();
				}
				break;
			}
			case Mail.MailType.ContractRenewalAccepted:
			{
				if (mail._playerID >= 0)
				{
                    // The arguments are the name, _value1 as a number and _value2 as currency.
                    _playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, _mail._value1.ToString(), Utils.GetFormattedCurrency(_mail._value2) }), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
					SetButtons();
				}
				else
				{
                    _staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name, _mail._value1.ToString(), Utils.GetFormattedCurrency(_mail._value2) }), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
					SetButtons();
				}
				break;
			}
			case Mail.MailType.ContractRenewalTooLow:
			{
				if (mail._playerID >= 0)
				{
					_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
					SetButtons(ScriptLocalization.BackToInbox, ScriptLocalization.ViewProfile);
				}
				else
				{
					_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
					SetButtons(ScriptLocalization.BackToInbox, ScriptLocalization.ViewProfile);
				}
				break;
			}
			case Mail.MailType.ContractRenewalNotInterested:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.ContractRenewalProposeOffer:
			{
				if (mail._playerID >= 0)
				{
                    // Reject and Accept both destroy the mail; Reject also sends a
                    // ContractRenewalRejected mail from the agent.
                    _playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1).ToString(), _mail._value2.ToString() }), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
					SetButtons(ScriptLocalization.Reject, ScriptLocalization.Accept);
				}
				else
				{
                    _staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1).ToString(), _mail._value2.ToString() }), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
					SetButtons(ScriptLocalization.Reject, ScriptLocalization.Accept);
				}
				break;
			}
			case Mail.MailType.NewContractOfferConfirmed:
			{
				// These contract types test ids against -1 rather than checking the sign. If both
				// ids are -1, no case body is set and the fallback runs.
				if (_mail._playerID != -1)
				{
					_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
					SetButtons();
				}
				else if (_mail._staffID != -1)
				{
					_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
					SetButtons();
				}
				break;
			}
			case Mail.MailType.ContractOfferInterested:
			{
				if (_mail._playerID != -1)
				{
					_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
					// PullOut in OnBack clears the bid and destroys the mail; ViewProfile opens
					// the card.
					SetButtons(ScriptLocalization.PullOut, ScriptLocalization.ViewProfile);
				}
				else if (_mail._staffID != -1)
				{
					_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
					SetButtons(ScriptLocalization.PullOut, ScriptLocalization.ViewProfile);
				}
				break;
			}
			case Mail.MailType.ContractOfferInviteBetterOffer:
			{
				if (_mail._playerID != -1)
				{
					_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
					// PullOut destroys the mail and clears the bid; MakeOffer opens _contractPopUp
					// with _value1.
					SetButtons(ScriptLocalization.PullOut, ScriptLocalization.MakeOffer);
				}
				else if (_mail._staffID != -1)
				{
					_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
					SetButtons(ScriptLocalization.PullOut, ScriptLocalization.MakeOffer);
				}
				break;
			}
			case Mail.MailType.ContractOfferAccepted:
			{
				if (mail._playerID >= 0)
				{
					_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
					SetButtons();
				}
				else
				{
					_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
					SetButtons();
				}
				break;
			}
			case Mail.MailType.ContractExpired:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail._fixedString1 }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.ContractRejectedOutBid:
			{
				if (_mail._playerID != -1)
				{
					_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
					SetButtons();
				}
				else if (_mail._staffID != -1)
				{
					_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
					SetButtons();
				}
				break;
			}
			case Mail.MailType.StaffApproachRequest:
			{
				// Refusing leads into the refusal logic in OnBack, and granting checks the wage in
				// OnAccept.
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name, Utils.GetFormattedCurrency(_mail._value1) }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons(ScriptLocalization.RefusePermission, ScriptLocalization.GrantPermission);
				break;
			}
			case Mail.MailType.StaffApproachStaffRequest:
			{
				// OnBack queues this type when a refused club still outranks the staff member. The
				// text needs the club name.
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons(ScriptLocalization.RefusePermission, ScriptLocalization.GrantPermission);
                    break;
			}
			case Mail.MailType.StaffApproachFailed:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.StaffApproachSuccess:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name, _mail.GetClub().ClubName }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.StaffApproachStaffResigns:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.StaffResignsJoinsClub:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name, _mail.GetClub().ClubName }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.AnnualTaxPaid:
			{
                    // Both tax mails show _value1 and _value2 as currency.
                    _standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1), Utils.GetFormattedCurrency(_mail._value2) }));
                    _activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.AnnualTaxRebate:
			{
                    _standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1), Utils.GetFormattedCurrency(_mail._value2) }));
					_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.ManagerNoPlayerDealRequest_EmailB:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				// Delete in OnBack destroys the mail; ViewProfile opens the card.
				SetButtons(ScriptLocalization.Delete, ScriptLocalization.ViewProfile);
				break;
			}
			case Mail.MailType.ManagerNoNewStaffDealRequest_EmailB:
			{
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons(ScriptLocalization.Delete, ScriptLocalization.ViewProfile);
				break;
			}
			case Mail.MailType.ManagerDontSellPlayer:
			case Mail.MailType.ManagerDontSellPlayerRes:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.ManagerUnhappyWithSale:
			case Mail.MailType.ManagerUnhappyWithSaleRes:
			{
                    // Needs both a player and a club attached.
                    _standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, _mail.GetClub().ClubName }));
					_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.SponsorRenewal:
			{
				// The sponsor value is read back from the club's finance controller for the
				// sponsorship type held in _value1, and it is what the sponsor body receives.
				int sponsor = _mail.GetClub()._financeController.GetSponsor((SponsorshipType)_mail._value1);
				// The current revenue for this type, read with the second argument true, is shown
				// as the fourth argument next to the offered amount.
				int currentMoney = _mail.GetClub()._financeController.GetSponsorshipRevenue((SponsorshipType)_mail._value1, true);

				// The offered amount _value2 is multiplied by 52 before formatting, so 2,000
				// becomes 104,000; _value3 is shown as a plain number.
				_sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { SponsorshipManager.GetSponsorShipTypeString(_mail._value1), Utils.GetFormattedCurrency(_mail._value2 * 52), _mail._value3.ToString(), Utils.GetFormattedCurrency(currentMoney) }), sponsor);
				_activeBody = _sponsorPreviewBody;
				SetButtons(ScriptLocalization.Reject, ScriptLocalization.Accept);
				break;
			}
			case Mail.MailType.SponsorshipRenewalAgreed:
			{
				int sponsor = _mail.GetClub()._financeController.GetSponsor((SponsorshipType)_mail._value1);

                    _sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { SponsorshipManager.GetSponsorShipTypeString(_mail._value1), Utils.GetFormattedCurrency(_mail._value2 * 52), _mail._value3.ToString() }), sponsor);
					_activeBody = _sponsorPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.SponsorNoRenewal:
			case Mail.MailType.SponsorshipExpired:
			{
                    // These types pass _value2 straight to the sponsor body instead of looking the
                    // sponsor up.
                    _sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { SponsorshipManager.GetSponsorShipTypeString(_mail._value1) }), _mail._value2);
					_activeBody = _sponsorPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.SponsorOfferGood:
			case Mail.MailType.SponsorOfferNotGood:
			{
                    // Stays 0 when the user has no club. Otherwise the board's expectation for the
                    // type is multiplied by 52, so 1,500 becomes 78,000.
                    float boardExpectations = 0;
					Club club = GameController.Instance.GetMyClub();

				if (club != null)
				{
					boardExpectations = club._financeController.GetBoardExpectations((SponsorshipType)_mail._value1);
						boardExpectations *= 52f;
				}

                    // The offer amount is _value3 times 52, and _value4 is shown as a number.
                    // NegotiateOffer on the left starts a sponsor phone call from OnBack.
                    _sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { SponsorshipManager.GetSponsorShipTypeString(_mail._value1), Utils.GetFormattedCurrency(_mail._value3 * 52), _mail._value4.ToString(), Utils.GetFormattedCurrency((int)boardExpectations) }), _mail._value2);
					_activeBody = _sponsorPreviewBody;
				SetButtons(ScriptLocalization.NegotiateOffer, ScriptLocalization.Accept);
				break;
			}
			case Mail.MailType.SponsorOfferAgreed:
			{
                    _sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { SponsorshipManager.GetSponsorShipTypeString(_mail._value1), Utils.GetFormattedCurrency(_mail._value3 * 52), _mail._value4.ToString() }), _mail._value2);
					_activeBody = _sponsorPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.SponsorOfferYesOrNo:
			{
                    // Offers at this stage carry no type string, only the amount and _value4.
                    _sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value3 * 52), _mail._value4.ToString() }), _mail._value2);
                    _activeBody = _sponsorPreviewBody;
                    SetButtons(ScriptLocalization.Reject, ScriptLocalization.Accept);
				break;
			}
			case Mail.MailType.SponsorshipDealAgreed:
			{
				// Takes the same three arguments as SponsorOfferAgreed.
				_sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { SponsorshipManager.GetSponsorShipTypeString(_mail._value1), Utils.GetFormattedCurrency(_mail._value3 * 52), _mail._value4.ToString() }), _mail._value2);
				_activeBody = _sponsorPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.SponsorOfferFinal:
			{
				_sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { SponsorshipManager.GetSponsorShipTypeString(_mail._value1), Utils.GetFormattedCurrency(_mail._value3 * 52), _mail._value4.ToString() }), _mail._value2);
				_activeBody = _sponsorPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.BoardSponsorExpectations:
			{
                    // Shows the type and _value2 as currency, without the 52 multiplier used by
                    // the offer types.
                    _standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { SponsorshipManager.GetSponsorShipTypeString(_mail._value1), Utils.GetFormattedCurrency(_mail._value2) }));
					_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.BoardLikesSponsorDeal:
			{
                    _sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { SponsorshipManager.GetSponsorShipTypeString(_mail._value1) }), _mail._value2);
					_activeBody = _sponsorPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.WageBudgetIncreaseRequest:
			{
                    _standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1), Utils.GetFormattedCurrency(_mail._value2) }));
					_activeBody = _standardBody;
				// Accepting in OnAccept chooses between the normal and the emergency budget
				// increase, depending on _value3.
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.PROCEED);
				break;
			}
			case Mail.MailType.AllBudgetsIncreaseRequest:
			{
                    // The third argument turns _value3 into an expected finish string for the
                    // club's country, so a club must be attached.
                    _standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1), Utils.GetFormattedCurrency(_mail._value2), Utils.GetExpectedFinishAsString((ExpectedFinish)_mail._value3, _mail.GetClub().GetCountry()) }));
					_activeBody = _standardBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.PROCEED);
				break;
			}
			case Mail.MailType.ManagerForceHire:
			{
				// The role string comes before the staff name.
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetRoleString(_mail.GetStaff().Position), _mail.GetStaff().Name }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.LoanExpired:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PotentialReport:
			{
				// The potential is read from the player at display time.
				float _potential = _mail.GetPlayer().Potential;
				string _prediction = I2.Loc.ScriptLocalization.PlayerWillStruggle;

				// The bands are checked from the top with strict comparisons: above 79 gives the
				// highest-level line, above 71 the good-player line, and so on down to above 49. A
				// potential of 75 lands in the second band, exactly 79.0 does too, and 49.0 or
				// less keeps the PlayerWillStruggle default.
				if (_potential > 79.0f)
				{
					_prediction = I2.Loc.ScriptLocalization.PlayerWillDevelopIntoPlayerCapableHighestLevel;
				}
				else if (_potential > 71.0f)
				{
					_prediction = I2.Loc.ScriptLocalization.PlayerWillDevelopIntoGoodPlayer;
				}
				else if (_potential > 63.0f)
				{
					_prediction = I2.Loc.ScriptLocalization.PlayerWillDevelopIntoPlayerSecondTier;
				}
				else if (_potential > 56.0f)
				{
					_prediction = I2.Loc.ScriptLocalization.PlayerWillDevelopIntoCertainlyFourthTier;
				}
				else if (_potential > 49.0f)
				{
					_prediction = I2.Loc.ScriptLocalization.PlayerWillDevelopIntoCouldFourthTier;
				}

				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, _prediction }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.ManagerOfTheMonth:
			case Mail.MailType.TopScorers:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail._fixedString1 }));
				_activeBody = _standardBody;
                    SetButtons();
                    break;
			}
			case Mail.MailType.CupDraw:
			{
				// _value2 is used as the fixture id. With no fixture or no user club, the case
				// shows nothing and the fallback runs.
				Fixture fixture = FixtureManager.GetFixture(_mail._value2);

				Club myClub = GameController.Instance.GetMyClub();

				if ((fixture != null) && (myClub != null))
				{
					// Home or away is decided by ClubID, and the opponent name comes from the
					// mail's club rather than from the fixture.
					if (fixture._homeTeam.ClubID == myClub.ClubID)
						_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { I2.Loc.ScriptLocalization.at_home, _mail.GetClub().ClubName, CompetitionManager.GetCompetitionName(_mail._fixedString1), CompetitionManager.GetRoundName(_mail._fixedString1, _mail._value1) , fixture._dateString }));
					else
						_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { I2.Loc.ScriptLocalization.away, _mail.GetClub().ClubName, CompetitionManager.GetCompetitionName(_mail._fixedString1), CompetitionManager.GetRoundName(_mail._fixedString1, _mail._value1), fixture._dateString }));
					
					_activeBody = _standardBody;
					SetButtons();
				}
				break;
			}
			case Mail.MailType.CupDrawFinal:
			{
				// Only the fixture is required here; the user's club is not consulted.
				Fixture fixture = FixtureManager.GetFixture(_mail._value2);

				if (fixture != null)
				{
                    _standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { CompetitionManager.GetCompetitionName(_mail._fixedString1), CompetitionManager.GetRoundName(_mail._fixedString1, _mail._value1), _mail.GetClub().ClubName , fixture._dateString}));
					_activeBody = _standardBody;
					SetButtons();
				}
				break;
			}
			case Mail.MailType.JobEmail1:
			case Mail.MailType.JobEmail2:
			case Mail.MailType.JobEmail5:
			{
				// The first argument is the user's current club name, or the PastClubs text when
				// GetMyClub returns null.
				Club clubPrefix = GameController.Instance.GetMyClub();

				if (clubPrefix != null)
				{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { clubPrefix.ClubName, _mail.GetClub().ClubName }));
				}
				else
				{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { I2.Loc.ScriptLocalization.PastClubs, _mail.GetClub().ClubName }));
				}
				_activeBody = _standardBody;
				// Decline sets a pending newspaper headline and destroys the mail; FindOutMore
				// starts an interview.
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.FindOutMore);
				break;
			}
			case Mail.MailType.JobEmail3:
			{
				Club clubPrefix = GameController.Instance.GetMyClub();

				if (clubPrefix != null)
				{
					// Adds the offering club's expected finish as a third argument.
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { clubPrefix.ClubName, _mail.GetClub().ClubName, _mail.GetClub().GetExpectedFinishAsString() }));
				}
				else
				{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { I2.Loc.ScriptLocalization.PastClubs, _mail.GetClub().ClubName, _mail.GetClub().GetExpectedFinishAsString() }));
				}
				_activeBody = _standardBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.FindOutMore);
				break;
			}
			case Mail.MailType.JobEmail4:
			{
				Club clubPrefix = GameController.Instance.GetMyClub();

				if (clubPrefix != null)
				{
					// Adds the offering club's financial health string as a third argument.
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { clubPrefix.ClubName, _mail.GetClub().ClubName, _mail.GetClub()._financeController.GetFinancialHealthString() }));
				}
				else
				{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { I2.Loc.ScriptLocalization.PastClubs, _mail.GetClub().ClubName, _mail.GetClub()._financeController.GetFinancialHealthString() }));
				}
				_activeBody = _standardBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.FindOutMore);
				break;
			}
			case Mail.MailType.YouthPlayerReleased:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] {_mail._fixedString1}));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.TransferBlocked:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.ManagerKeyPlayerDealRequest:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
                    // A single ViewProfile label, so only the right button is shown.
                    SetButtons(ScriptLocalization.ViewProfile);
                    break;
			}
			case Mail.MailType.FundsIncreaseCapacity:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] {Utils.GetFormattedCurrency(_mail._value1)}));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.FundsIncreaseCapacityNo:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.UnexpectedCosts:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1) }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.InjectedFunds:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1) }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.TVMoney:
			{
				// Four currency values, _value1 to _value4 in that order.
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1), Utils.GetFormattedCurrency(_mail._value2), Utils.GetFormattedCurrency(_mail._value3), Utils.GetFormattedCurrency(_mail._value4) }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.TVMoneyAwarded:
			{
				// _value2 is turned into a position string by Club.GetPositionString.
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1), Club.GetPositionString(_mail._value2) }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.Fixtures:
			{
				Club myClub = GameController.Instance.GetMyClub();
				// Here _value1 holds the fixture id, unlike CupDraw, which uses _value2.
				Fixture MyMatch = FixtureManager.GetFixture(_mail._value1);

				if (myClub != null && MyMatch != null)
				{
					// This compares club references, whereas CupDraw compares ClubIDs; the
					// opponent is taken from the fixture itself.
					if (MyMatch._homeTeam == myClub)
					{
						_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] {  I2.Loc.ScriptLocalization.at_home, MyMatch._awayTeam.ClubName }));
					}
					else
						_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] {  I2.Loc.ScriptLocalization.away, MyMatch._homeTeam.ClubName }));

					_activeBody = _standardBody;
					// Delete destroys the mail; the right button opens the fixtures screen and
					// keeps the mail.
					SetButtons(ScriptLocalization.Delete, ScriptLocalization.EH_Fixtures);
				}
				break;
			}
			case Mail.MailType.Friendlies:
			{
				Fixture FriendlyWeek1 = FixtureManager.GetFixture(_mail._value1);
				Fixture FriendlyWeek2 = FixtureManager.GetFixture(_mail._value2);
				Fixture FriendlyWeek3 = FixtureManager.GetFixture(_mail._value3);

				// All three friendly fixtures must resolve, or the fallback shows the plain body.
				if (FriendlyWeek1 != null && FriendlyWeek2 != null && FriendlyWeek3 != null)
				{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { FriendlyWeek1._dateString, FriendlyWeek1._homeTeam.ClubName, FriendlyWeek1._awayTeam.ClubName,FriendlyWeek2._dateString, FriendlyWeek2._homeTeam.ClubName, FriendlyWeek2._awayTeam.ClubName, FriendlyWeek3._dateString, FriendlyWeek3._homeTeam.ClubName, FriendlyWeek3._awayTeam.ClubName }));
					_activeBody = _standardBody;
					SetButtons();
				}
				break;
			}
			case Mail.MailType.PlayeDoesntWantDeal:
			{
				// Unlike the other player-or-staff types, this one checks for staff first and uses
				// the plain body as the last resort.
				if (_mail.GetStaff() != null)
				{
					_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetStaff());
					_activeBody = _staffPreviewBody;
				}
				else if (_mail.GetPlayer() != null)
				{
					_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetPlayer());
					_activeBody = _playerPreviewBody;
				}
				else
				{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
					_activeBody = _standardBody;
				}
				SetButtons();
				break;
			}
			case Mail.MailType.TransferAgreePayement:
			{
				// The admin fee is 20 percent of _value5 truncated to int, so 50,000 gives 10,000.
				// OnAccept charges the same amount.
				int admin = (int)(mail._value5 * 0.2f);
                    
                    // If neither a player nor a staff member is attached, no body is chosen and
                    // the fallback runs.
                    if (_mail.GetPlayer() != null)
                    {
                        _playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] {_mail.GetClub().ClubName, Utils.GetFormattedCurrency(admin) }), _mail.GetPlayer());
                        _activeBody = _playerPreviewBody;
                        SetButtons(ScriptLocalization.Decline, ScriptLocalization.AGREE);
                    }
                    else if (_mail.GetStaff() != null) {
                        _staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] {_mail.GetClub().ClubName, Utils.GetFormattedCurrency(admin) }), _mail.GetStaff());
                        _activeBody = _staffPreviewBody;
                        SetButtons(ScriptLocalization.Decline, ScriptLocalization.AGREE);
                    }
                    break;
			}
			case Mail.MailType.AdvertisingEmailGreat:
			case Mail.MailType.AdvertisingEmailGood:
			case Mail.MailType.AdvertisingEmailBad:
			{
                    _standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
                    _activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.AdvertisingOffer:
			{
                    // _value2 is multiplied by the count from GetWeeksUntilEndOfSeason, so with 20
                    // weeks 1,000 becomes 20,000; _value1 goes to the sponsor body.
                    _sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name, Utils.GetFormattedCurrency(_mail._value2 * DateManager.GetWeeksUntilEndOfSeason()) }), _mail._value1);
                    _activeBody = _sponsorPreviewBody;
                    SetButtons(ScriptLocalization.Decline, ScriptLocalization.Accept);
				break;
			}
			case Mail.MailType.AdvertisingOfferIncrease:
			{
                    // Uses the same multiplication as AdvertisingOffer, but without the staff
                    // name.
                    _sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value2 * DateManager.GetWeeksUntilEndOfSeason()) }), _mail._value1);
                    _activeBody = _sponsorPreviewBody;
                    SetButtons(ScriptLocalization.Decline, ScriptLocalization.Accept);
				break;
			}
			case Mail.MailType.AdvertisingSpaceAvailable:
			{
					// Shows _value1 as a number. OnBack only destroys this mail; OnAccept attempts
					// the store purchase.
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail._value1.ToString() }));
					_activeBody = _standardBody;
					SetButtons(ScriptLocalization.Decline, ScriptLocalization.Accept);
				break;
			}
			case Mail.MailType.ScoreboardOrDigitalPartner:
			{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { SponsorshipManager.GetPremiumAdTypeString((PremiumAdvertisingType)_mail._value1) }));
					_activeBody = _standardBody;
					SetButtons();
				break;
			}
			case Mail.MailType.StadiumNamingRights:
			{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
					_activeBody = _standardBody;
					SetButtons();
				break;
			}
			case Mail.MailType.PremiumAdvertisingOffer:
			{
					// _value3 holds the premium ad type shown in the text; OnAccept passes it on
					// with the same meaning.
					_sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value2 * DateManager.GetWeeksUntilEndOfSeason()), SponsorshipManager.GetPremiumAdTypeString((PremiumAdvertisingType)_mail._value3) }), _mail._value1);
					_activeBody = _sponsorPreviewBody;
					SetButtons(ScriptLocalization.Decline, ScriptLocalization.Accept);
				break;
			}
			case Mail.MailType.AdvertisingOfferNotInterested:
			{
				// No arguments; only the sponsor from _value1 is shown.
				_sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail._value1);
				_activeBody = _sponsorPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.NamingRightsOffer:
			{
				// Shown as one less than _value3 over _value3, so _value3 = 20 gives "19/20".
				string weeksNum = (_mail._value3 - 1).ToString() + "/" + _mail._value3.ToString();
				_sponsorPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value2), weeksNum , SponsorshipManager.GetSponsorName(_mail._value1) }), _mail._value1);
				_activeBody = _sponsorPreviewBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.Accept);
				break;
			}
			case Mail.MailType.AgentJobOffer:
			{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
					_activeBody = _standardBody;
					SetButtons(ScriptLocalization.Decline, ScriptLocalization.FindOutMore);
				break;
			}
			case Mail.MailType.EndOfYearFinance:
			{
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
					_activeBody = _standardBody;
					// The single label opens profitLossPanel when it is assigned; OnBack keeps the
					// mail.
					SetButtons(ScriptLocalization.Club_Finances);
				break;
			}
			case Mail.MailType.PlayerWantsToEndCareerWithClub:
			{
				// The five extra years are fixed here and in the OnAccept branch, which applies
				// the same offer.
				int extraYears = 5;
				int playerMinWage = 0;
				int playerDemand = 0;

				// Only the minimum wage from this call is used; the demand output is overwritten
				// on the next line.
				_mail.GetPlayer().GetNewMinimumAndAgentDemands(_mail.GetPlayer().GetClub(), out playerMinWage, out playerDemand);

				// The demand is 125 percent of the current wage and the minimum is raised by 10
				// percent, so a wage of 10,000 and a minimum of 8,000 give 12,500 and 8,800.
				playerDemand = (int)(_mail.GetPlayer().Wage * 1.25f);
				playerMinWage = (int)(playerMinWage * 1.1f);

				// The larger of the two goes through RoundToSignificantFigure, so the 12,500 above
				// becomes the offered figure after rounding. OnAccept repeats this calculation, so
				// a change must be made in both places.
				int newWage = (int)Utils.RoundToSignificantFigure(Mathf.Max(playerDemand, playerMinWage));
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[]
				{
					_mail.GetPlayer().PlayerName,
					_mail.GetPlayer().GetAge().ToString(),
					extraYears.ToString(),
					Utils.GetFormattedCurrency(newWage)
				}), _mail.GetPlayer());

				_activeBody = _playerPreviewBody;
				// ButtonOkay sits on the left. OnBack has no case for this type, so it only resets
				// _requiresAction and brings in the mailbox when that panel is assigned.
				SetButtons(ScriptLocalization.ButtonOkay, ScriptLocalization.Accept);
				break;
			}
			case Mail.MailType.PlayerReactionPositive:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.PlayerReactionNegative:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, null), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.AgentJobFind:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				// A single View_Jobs label; OnAccept passes two flags to jobScreenPanel.
				SetButtons(ScriptLocalization.View_Jobs);
				break;
			}
			case Mail.MailType.InjuredLoanBackToAIClub:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.InjuredLoanBackToOurClub:
			{
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, _mail.GetClub().ClubName }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.StaffWantsBetterDeal:
			{
				// Shows _value3 as currency and _value4 as a number; OnAccept applies these as the
				// new wage and the contract extension.
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value3), _mail._value4.ToString() }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons(ScriptLocalization.Decline, ScriptLocalization.AGREE);
				break;
			}
			case Mail.MailType.MultipleStaffJobApply:
			{
				// The text gets the role of the attached staff member; _fixedString1 and both
				// staff cards go to the list body.
				_staffListEmail.ShowMail(Mail.GetBody(_mail._mailType, new string[] { Utils.GetRoleString(_mail.GetStaff().Position) }), _mail._fixedString1, _staffDataCard, myStaffDataCards);
				_activeBody = _staffListEmail;
				SetButtons();
				break;
			}
			case Mail.MailType.AssistantManagerReturns:
			{
				// The staff name fills three of the four slots, with _fixedString1 second.
				_staffPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetStaff().Name, _mail._fixedString1, _mail.GetStaff().Name, _mail.GetStaff().Name }), _mail.GetStaff());
				_activeBody = _staffPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.U23GameThisWeek:
			{
				// A non-null _fixedString1 is first formatted into E_U23Game1stInc; otherwise the
				// E_U23GameNo1st text is used.
				if (_mail._fixedString1 != null)
				{
					string matchDStr = Utils.StringFormat(ScriptLocalization.E_U23Game1stInc, new object[] { _mail._fixedString1 });

					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName, matchDStr }));
				}
				else
					_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName, ScriptLocalization.E_U23GameNo1st }));

				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.U23Game:
			{
				string player1Name = string.Empty;
				string player2Name = string.Empty;

				// _value1 and _value2 are looked up as player ids; an id that matches nobody
				// leaves an empty name in the text.
				Player p = DataManager.Instance.Players.Find(delegate (Player found) { return found._pID == _mail._value1; });
				Player u = DataManager.Instance.Players.Find(delegate (Player found) { return found._pID == _mail._value2; });

				if (p != null)
					player1Name = p.PlayerName;

				if (u != null)
					player2Name = u.PlayerName;

				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName, _mail._fixedString1, player1Name, player2Name }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.OfferWithNoFee:
			{
				// Uses the same rounding as the offer types but no reduction by stage.
				float transferFee = _mail._value1;
				transferFee = TransfersMakeOfferPopUp.RoundTransferFee((int)transferFee);

				// The player name comes first, then the rounded fee.
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetPlayer().PlayerName, Utils.GetFormattedCurrency((int)transferFee) }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons(ScriptLocalization.Reject, ScriptLocalization.Accept);

				squadReportBtn.SetActive(true);
				break;
			}
			case Mail.MailType.PlayerSoldByBoard:
			{
				float transferFee = _mail._value1;
				transferFee = TransfersMakeOfferPopUp.RoundTransferFee((int)transferFee);

				// The club name comes first, then the player name and the rounded fee.
				_playerPreviewBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail.GetClub().ClubName ,_mail.GetPlayer().PlayerName, Utils.GetFormattedCurrency((int)transferFee) }), _mail.GetPlayer());
				_activeBody = _playerPreviewBody;
				SetButtons();
				break;
			}
			case Mail.MailType.BoardContractsExpiring:
			{
				// Shows only _fixedString1.
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { _mail._fixedString1 }));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.UpgradeFitnessConfirmed:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.UpgradeFitnessCompleted:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.UpgradeMedicalConfirmed:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.UpgradeMedicalCompleted:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}
			case Mail.MailType.StadiumUpgradeNewContract:
			{
				_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
				_activeBody = _standardBody;
				SetButtons();
				break;
			}

            case Mail.MailType.Dividends:
            {
                _standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1) }));
                _activeBody = _standardBody;
                SetButtons();
                break;
            }

            case Mail.MailType.PromotionWageRise:
            {
                _standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1) }));
                _activeBody = _standardBody;
                SetButtons();
                break;
            }

            case Mail.MailType.RelegationWageFall:
            {
                _standardBody.ShowMail(Mail.GetBody(mail._mailType, new string[] { Utils.GetFormattedCurrency(_mail._value1) }));
                _activeBody = _standardBody;
                SetButtons();
                break;
            }

        }
			
		// Catches types no case lists, and cases whose guards chose no body, and shows the plain
		// body with no arguments and no buttons.
		if (_activeBody == null)
		{
			_standardBody.ShowMail(Mail.GetBody(mail._mailType, null));
			_activeBody = _standardBody;
			SetButtons();
		}
		
	}

	/// <summary>
	/// Handles the decline, reject or back reply for the current mail. Each branch decides whether
	/// to keep or destroy the mail and whether to queue follow-ups. After the switch the mailbox
	/// panel is brought in, unless a branch returned early.
	/// </summary>
	public void OnBack()
    {
		// Any non-negative value becomes -2 before branching, including for mails that their
		// branch keeps.
		if(_mail._requiresAction >= 0)
		{
			_mail._requiresAction = -2;
		}

        switch (_mail._mailType)
        {
			case Mail.MailType.ManagerSigningReq1stString:
            case Mail.MailType.ManagerSigningReqReserve:
            case Mail.MailType.ManagerSigningReq1stStringUpgrade:
            case Mail.MailType.ManagerSigningReqReserveUpgrade:
			case Mail.MailType.U23ManagerSigningReq:
			case Mail.MailType.U23ManagerSigningReqSS:
			{
				// The mail is destroyed, and then the player it names is taken off the transfer
				// shortlist.
				MailManager.DestroyMail(_mail);
				TransferMarket.RemoveShortlistedPlayer(_mail.GetPlayer());
				GoToLastPanel();
				break;
			}
			case Mail.MailType.ManagerNoPlayerDealRequest_EmailB:
			case Mail.MailType.ManagerNoNewStaffDealRequest_EmailB:
			{
				// The B variants are simply deleted.
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.ScoutYouthPlayerRecommend2:
			case Mail.MailType.ScoutPlayerRecommend:
			case Mail.MailType.ManagerStaffRecommend:
			{
				// Recommendations stay in the inbox; only the panel closes.
				GoToLastPanel();
				break;
			}
			// For the long list of informational and follow-up types, a decline clears any pending
			// bid on the player or staff member named by id, destroys the mail and closes the
			// panel.
			case Mail.MailType.ManagerRequestUnhappy1:
			case Mail.MailType.ManagerRequestUnhappy2:
			case Mail.MailType.ManagerDisapointedNoSigning:
			case Mail.MailType.ManagerUnhappyNoSigning:
			case Mail.MailType.ManagerHappyPlayerSigned:
			case Mail.MailType.ManagersSquadReport:
			case Mail.MailType.ManagerPlayerTerminateRequest:
			case Mail.MailType.ManagerPlayerLoanRequest:
			case Mail.MailType.ManagerNoNewStaffDealRequest:
			case Mail.MailType.ManagerSquadBelow:
			case Mail.MailType.ManagerStaffMemberNoGood:
			case Mail.MailType.ManagerTargetsToHard:
			case Mail.MailType.ManagerBudgetToLowToTarget:
			case Mail.MailType.ManagerTrainingGroundPoor:
			case Mail.MailType.ManagerYouthFacToPoor:
			case Mail.MailType.PlayerBehaviour1:
			case Mail.MailType.PlayerBehaviour2:
			case Mail.MailType.PlayerBehaviour3:
			case Mail.MailType.PlayerBehaviour4:
			case Mail.MailType.PlayerBehaviour5:
			case Mail.MailType.PlayerBehaviour6:
			case Mail.MailType.PlayerBehaviour7:
			case Mail.MailType.ManagerWageBudgetRequest:
			case Mail.MailType.ManagerTransferBudgetRequest:
			case Mail.MailType.ManagerThanksYouBudgetRequest:
			case Mail.MailType.ManagerUnhappyBudgetReqDenied:
			case Mail.MailType.ManagerRequestsBonus:
			case Mail.MailType.ManagerThanksBonus:
			case Mail.MailType.ManagerNotHappyNoBonus:
			case Mail.MailType.ForcePlayingStyleManager1:
			case Mail.MailType.ForcePlayingStyleManager2:
			case Mail.MailType.ForcePlayingStyleStaff1:
			case Mail.MailType.ForcePlayingStyleStaff2:
			case Mail.MailType.MediaReportsManagerInDemand:
			case Mail.MailType.WeeklyFinance:
			case Mail.MailType.OverBudget1:
			case Mail.MailType.OverBudget2:
			case Mail.MailType.OverBudget3:
			case Mail.MailType.JobResponseSuccess:
			case Mail.MailType.JobResponseFailure:
			case Mail.MailType.YouJobOffer:
			case Mail.MailType.YouJobOfferGranted:
			case Mail.MailType.BoardWelcome:
			case Mail.MailType.BoardSetPhilosophy:
			case Mail.MailType.BoardPhilosopyResponse1:
			case Mail.MailType.BoardPhilosopyResponse2:
			case Mail.MailType.BoardFinanceWelcome:
			case Mail.MailType.SponsorshipIntroduction:
			case Mail.MailType.SupportersHappyPhilosophy:
			case Mail.MailType.SupportersHappyPhilosophyDifferent:
			case Mail.MailType.SupportersNotHappyPhilosophy:
			case Mail.MailType.ManagerIntroduction:
			case Mail.MailType.ScoutIntroduction:
			case Mail.MailType.ComManagerIntroduction:
			case Mail.MailType.BoardProgressConcernsDec:
			case Mail.MailType.BoardProgressConcernsJan:
			case Mail.MailType.BoardProgressSatisfiedDec:
			case Mail.MailType.BoardProgressSatisfiedJan:
			case Mail.MailType.BoardProgressPleasedDec:
			case Mail.MailType.BoardProgressPleasedJan:
			case Mail.MailType.BoardConfInManager1:
			case Mail.MailType.BoardConfInManager2:
			case Mail.MailType.BoardSacksManager:
			case Mail.MailType.YouSackManagerBoardHappy:
			case Mail.MailType.BoardWantsToSackYou:
			case Mail.MailType.ExBoardMemberAdvice:
			case Mail.MailType.YouSackManagerBoardNotHappy:
			case Mail.MailType.BoardSacksYou:
			case Mail.MailType.BoardNoNewDealYou:
			case Mail.MailType.BoardNewDealYou:
			case Mail.MailType.FansWantManagerSacked:
			case Mail.MailType.FansWantYouSack:
			case Mail.MailType.UpgradeSeatingConfirmed:
			case Mail.MailType.UpgradeSeatingCompleted:
			case Mail.MailType.UpgradeStadiumConfirmed:
			case Mail.MailType.UpgradeStadiumCompleted:
			case Mail.MailType.UpgradeFacilitiesConfirmed:
			case Mail.MailType.UpgradeFacilitiesCompleted:
			case Mail.MailType.UpgradeTrainingGConfirmed:
			case Mail.MailType.UpgradeTrainingGCompleted:
			case Mail.MailType.UpgradeAcademyConfirmed:
			case Mail.MailType.UpgradeAcademyCompleted:
			case Mail.MailType.UpgradeTimescales:
			case Mail.MailType.FansNotHappyNoTickets:
			case Mail.MailType.FansNotHappyWithAmbition:
			case Mail.MailType.FansNotHappyStadium:
			case Mail.MailType.FansNotHappyFacilities:
			case Mail.MailType.FansDelightedTicketPrices:
			case Mail.MailType.FansHappyTicketPrices:
			case Mail.MailType.FansSatisfiedTicketPrices:
			case Mail.MailType.FansNotHappyTicketPrices:
			case Mail.MailType.FansDisgustedTicketPrices:
			case Mail.MailType.AgentPlayerOfferBung:
			case Mail.MailType.AgentPlayerBoardSuprised:
			case Mail.MailType.AgentOffersIllegalPlayer:
			case Mail.MailType.BoardInternalInvestigation:
			case Mail.MailType.BoardDemandsResignation:
			case Mail.MailType.BoardDismissesYou:
			case Mail.MailType.BoardAcceptsResignation:
			case Mail.MailType.BoardSupportsYou:
			case Mail.MailType.InvestigationOutcomeNothing:
			case Mail.MailType.InvestigationOutcomeGuilty:
			case Mail.MailType.TerminateContractBoardRefusal1:
			case Mail.MailType.TerminateContractBoardRefusal2:
			case Mail.MailType.TerminateContractAgreed:
			case Mail.MailType.TransferListRemoval:
			case Mail.MailType.TransferListAccepted:
			case Mail.MailType.TransferListBlocked:
			case Mail.MailType.TransferOfferWithdrawn:
			case Mail.MailType.TransferOfferAccepted:
			case Mail.MailType.TransferCancelled:
			case Mail.MailType.PlayerTransferRequest:
			case Mail.MailType.ManagerEnquiryPlayer:
			case Mail.MailType.LoanPlayerAgreed:
			case Mail.MailType.LoanEnquiryPlayerRefused:
			case Mail.MailType.LoanEnquiryPlayerBlocked:
			case Mail.MailType.PlayerNoNewDeal:
			case Mail.MailType.LoanOfferPlayerReject:
			case Mail.MailType.LoanOfferPlayerAccepted:
			case Mail.MailType.LoanPlayerClubRecall:
			case Mail.MailType.LoanPlayerUsRecall:
			case Mail.MailType.PlayerUnhappyListed:
			case Mail.MailType.LoanOfferClubAccept:
			case Mail.MailType.StaffVacancyNotFilled1:
			case Mail.MailType.StaffVacancyNotFilled2:
			case Mail.MailType.YourTransferOfferRejected1:
			case Mail.MailType.YourTransferOfferRejected2:
			case Mail.MailType.YourTransferOfferRejected3:
			case Mail.MailType.YourTransferOfferAccepted:
			case Mail.MailType.YourTransferFailed:
			case Mail.MailType.YourTransferCompleted:
			case Mail.MailType.StaffOfferNo:
			case Mail.MailType.StaffOfferAccepted:
			case Mail.MailType.StaffTransferComplete:
			case Mail.MailType.StaffTransferBlocked:
			case Mail.MailType.StaffTransferFailed:
			case Mail.MailType.PlayerUnhappyNoDeal:
			case Mail.MailType.PlayerWantsImprovedDeal:
			case Mail.MailType.ContractRenewalNo:
			case Mail.MailType.ContractRenewalAccepted:
			case Mail.MailType.ContractRenewalRejected:
			case Mail.MailType.ContractRenewalNotInterested:
			case Mail.MailType.NewContractOfferRejected:
			case Mail.MailType.NewContractOfferConfirmed:
			case Mail.MailType.ContractOfferInterested:
			case Mail.MailType.UpgradeFitnessConfirmed:
			case Mail.MailType.UpgradeFitnessCompleted:
			case Mail.MailType.UpgradeMedicalConfirmed:
			case Mail.MailType.UpgradeMedicalCompleted:
			case Mail.MailType.StadiumUpgradeNewContract:
			{
				// The player id is checked first, and the staff id only when no player id is set.
				// The lookups use List.Find, so an id with no match passes null to ClearPlayerBid.
				if (_mail._playerID != -1)
				{
					TransferMarket.ClearPlayerBid(DataManager.Instance.Players.Find(delegate (Player p) { return p._pID == _mail._playerID; }));
				}
				else if (_mail._staffID != -1)
				{
					StaffTransferMarket.ClearPlayerBid(DataManager.Instance.Staff.Find(delegate (Staff s) { return s.StaffID == _mail._staffID; }));
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			// Rejecting the first stage of a transfer offer works out whether the player wanted
			// the move. It then either ends the chain or forwards a second-stage offer.
			case Mail.MailType.TransferOfferReceived1:
			case Mail.MailType.OfferWithNoFee:
			{
				Club club = GameController.Instance.GetMyClub();
				bool playerWantsTransfer = false;

				// The player may want to leave only when the bidding club is rated more than 8
				// above the user's club: 70 against 79 qualifies, 70 against 78 does not.
				if (_mail.GetClub().GetClubRating() > club.GetClubRating() + 8)
				{
					// The integer Range excludes its upper bound, so rand runs from 0 to 999.
					int rand = UnityEngine.Random.Range(0, 1000);

					// Within that rating condition, morale below 50 always counts. Otherwise
					// first-string players qualify when rand is 400 or less (401 of 1000 values)
					// and reserves when it is 700 or less (701 of 1000).
					if ((_mail.GetPlayer().Morale < 50.0f) ||
					    (_mail.GetPlayer()._squadStatus == SquadStatus.FirstString && rand <= 400) ||
					    (_mail.GetPlayer()._squadStatus == SquadStatus.Reserves && rand <= 700))
					{
						playerWantsTransfer = true;
					}
				}

				// A first stage with _value3 of 0, or any rejection outside the transfer window,
				// ends the chain here; otherwise a second-stage offer is queued.
				if(_mail._value3 == 0 || !GameController.IsTransferWindowOpen())
				{
					if (playerWantsTransfer)
					{
						// A player who wanted the move and has morale above 20 gets AdjustMorale
						// with the negative excess, so at 65 the value passed is -45.
						float morale = _mail.GetPlayer().Morale;

						if (morale > 20.0f)
						{
							_mail.GetPlayer().AdjustMorale(-(morale - 20.0f));
						}
					}

					// Range(0, 100) gives 0 to 99 and only 51 to 99 pass, so a withdrawal mail
					// follows 49 times in 100.
					if (UnityEngine.Random.Range(0, 100) > 50)
					{
						MailManager.AddMail(Mail.MailType.TransferOfferWithdrawn, Mail.GetManagerAtClubAddressLine(_mail.GetClub()), 7, 1, -1, _mail.GetPlayer(), null, _mail.GetClub(), _mail._value1, null, _mail._value2, _mail._value3);
					}

					// If the bidding club is rated more than 10 above the player's rounded rating,
					// a PlayerInDemandWantsNewDeal mail is queued from an agent name, carrying
					// GetDisgruntledWageDemand and a random term.
					if (_mail.GetClub().GetClubRating() > _mail.GetPlayer().GetRoundedOverallRating() + 10)
					{
						int totalWage = _mail.GetPlayer().GetDisgruntledWageDemand(_mail.GetClub());
						MailManager.AddMail(Mail.MailType.PlayerInDemandWantsNewDeal, Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)(int)_mail.GetPlayer().PreferredPlaystyle)), 14, 1, -2, _mail.GetPlayer(), null, null, totalWage, null, StaffRenewContractPopUp.GetRandomAgentTerm(_mail.GetPlayer().GetAge(), _mail.GetPlayer().GetRemainingContractMonths()));
					}
				}
				else
				{
					if(playerWantsTransfer)
					{
						// A player who wanted the move triggers a PlayerUrgesClubToAcceptOffer
						// ticker-tape message for the bidding club.
						PanelManager.Instance.ShowTickerTapeMessage(_mail.GetPlayer(), TickerTapeEntry.TickerTapePanelType.PlayerUrgesClubToAcceptOffer, null, ScriptLocalization.ButtonOkay, 0, _mail.GetClub().ClubID);
					}

					// The second stage copies the offer values and appends 1 or 0 for whether the
					// player wanted the move; the TransferOfferReceived2 branch below tests
					// _value4 == 1 for the same morale cut.
					MailManager.AddMail(Mail.MailType.TransferOfferReceived2, Mail.GetManagerAtClubAddressLine(_mail.GetClub()), 14, 1, 0, _mail.GetPlayer(), null, _mail.GetClub(), _mail._value1, null, _mail._value2, _mail._value3, playerWantsTransfer ? 1 : 0);
				}
				// Both paths end by destroying the rejected mail and closing the panel.
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.TransferOfferReceived2:
			{
				// The same morale cut as in the first stage: a player at 40 is passed -20, and one
				// at 20 or below is left alone.
				if (_mail._value4 == 1)
				{
					float morale = _mail.GetPlayer().Morale;

					if (morale > 20.0f)
					{
						_mail.GetPlayer().AdjustMorale(-(morale - 20.0f));
					}
				}

				// _value3 of 1 or a closed window stops the escalation; otherwise a third-stage
				// offer is queued with all four values.
				if (_mail._value3 == 1 || !GameController.IsTransferWindowOpen())
				{
					// Inside an open window the board may sell anyway. AreBoardSellingPlayer
					// receives the fee, the wage and a random contract term, and a true result
					// queues TransferCompletedBoard.
					if (GameController.IsTransferWindowOpen() && TransferMarket.AreBoardSellingPlayer(_mail.GetClub(), _mail.GetPlayer(), _mail._value1, _mail._value2, StaffRenewContractPopUp.GetRandomAgentTerm(_mail.GetPlayer().GetAge(), _mail.GetPlayer().GetRemainingContractMonths())))
					{
						MailManager.AddMail(Mail.MailType.TransferCompletedBoard, Utils.StringFormat(ScriptLocalization.The_Board), 14, 0, -1, _mail.GetPlayer(), null, _mail.GetClub(), _mail._value1, null, _mail._value2, _mail._value3);
					}
					else
					{
                            // The same 49 in 100 withdrawal chance as the first stage, but here
                            // the fifth AddMail argument is -2 instead of -1.
                            if (UnityEngine.Random.Range(0, 100) > 50)
						{
							MailManager.AddMail(Mail.MailType.TransferOfferWithdrawn, Mail.GetManagerAtClubAddressLine(_mail.GetClub()), 14, 1, -2, _mail.GetPlayer(), null, _mail.GetClub(), _mail._value1, null, _mail._value2, _mail._value3);
						}

						if (_mail.GetClub().GetClubRating() > _mail.GetPlayer().GetRoundedOverallRating() + 10)
						{
							int totalWage = _mail.GetPlayer().GetDisgruntledWageDemand(_mail.GetClub());
							MailManager.AddMail(Mail.MailType.PlayerInDemandWantsNewDeal, Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)(int)_mail.GetPlayer().PreferredPlaystyle)), 14, 0, -2, _mail.GetPlayer(), null, null, totalWage, null, StaffRenewContractPopUp.GetRandomAgentTerm(_mail.GetPlayer().GetAge(), _mail.GetPlayer().GetRemainingContractMonths()));
						}
					}
				}
				else
				{
					MailManager.AddMail(Mail.MailType.TransferOfferReceived3, Mail.GetManagerAtClubAddressLine(_mail.GetClub()), 14, 1, 0, _mail.GetPlayer(), null, _mail.GetClub(), _mail._value1, null, _mail._value2, _mail._value3, _mail._value4);
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.TransferOfferReceived3:
			{
				// The third stage does not escalate further: either the board sells inside an open
				// window, or the offer may be withdrawn and the player may demand a new deal.
				if (GameController.IsTransferWindowOpen() && TransferMarket.AreBoardSellingPlayer(_mail.GetClub(), _mail.GetPlayer(), _mail._value1, _mail._value2, StaffRenewContractPopUp.GetRandomAgentTerm(_mail.GetPlayer().GetAge(), _mail.GetPlayer().GetRemainingContractMonths())))
				{
					MailManager.AddMail(Mail.MailType.TransferCompletedBoard, Utils.StringFormat(ScriptLocalization.The_Board), 14, 0, -1, _mail.GetPlayer(), null, _mail.GetClub(), _mail._value1, null, _mail._value2, _mail._value3);
				}
				else
				{
					if (UnityEngine.Random.Range(0, 100) > 50)
					{
						MailManager.AddMail(Mail.MailType.TransferOfferWithdrawn, Mail.GetManagerAtClubAddressLine(_mail.GetClub()), 14, 1, -2, _mail.GetPlayer(), null, _mail.GetClub(), _mail._value1, null, _mail._value2, _mail._value3);
					}
					if (_mail.GetClub().GetClubRating() > _mail.GetPlayer().GetRoundedOverallRating() + 10)
					{
						int totalWage = _mail.GetPlayer().GetDisgruntledWageDemand(_mail.GetClub());
						MailManager.AddMail(Mail.MailType.PlayerInDemandWantsNewDeal, Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)(int)_mail.GetPlayer().PreferredPlaystyle)), 14, 0, -2, _mail.GetPlayer(), null, null, totalWage, null, StaffRenewContractPopUp.GetRandomAgentTerm(_mail.GetPlayer().GetAge(), _mail.GetPlayer().GetRemainingContractMonths()));
					}
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			// These types close the panel and keep the mail.
			case Mail.MailType.ManagerNewPlayerDealRequest:
			case Mail.MailType.ManagerNewStaffDealRequest:
			case Mail.MailType.YourTransferBlocked:
			case Mail.MailType.PlayerWantsDeal:
			case Mail.MailType.ContractRenewalTooLow:
			case Mail.MailType.BoardBlocksContractBudget:
			case Mail.MailType.TransferCompletedBoard:
			case Mail.MailType.ManagerDontSellPlayer:
			case Mail.MailType.ManagerDontSellPlayerRes:
			case Mail.MailType.ManagerUnhappyWithSale:
			case Mail.MailType.ManagerUnhappyWithSaleRes:
			case Mail.MailType.EndOfYearFinance:
			{
				GoToLastPanel();
				break;
			}
			// Pulling out destroys the mail and clears the pending bid on the player, or on the
			// staff member when no player id is set.
			case Mail.MailType.ContractOfferInviteBetterOffer:
			{
				MailManager.DestroyMail(_mail);

				if (_mail._playerID != -1)
				{
					TransferMarket.ClearPlayerBid(DataManager.Instance.Players.Find(delegate (Player p) { return p._pID == _mail._playerID; }));
				}
				else if (_mail._staffID != -1)
				{
					StaffTransferMarket.ClearPlayerBid(DataManager.Instance.Staff.Find(delegate (Staff s) { return s.StaffID == _mail._staffID; }));
				}

				GoToLastPanel();
				break;
			}
			// Rejecting a proposed renewal queues a ContractRenewalRejected mail from the agent
			// named after the person's preferred playstyle. A player id of -1 makes the staff list
			// the one searched.
			case Mail.MailType.ContractRenewalProposeOffer:
			{
				if (_mail._playerID != -1)
				{
					Player p = DataManager.Instance.Players.Find(delegate (Player found) { return found._pID == _mail._playerID; });

					if (p != null)
					{
						string negotiation = Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)(int)p.PreferredPlaystyle));
						MailManager.AddMail(Mail.MailType.ContractRenewalRejected, negotiation, 14, 1, -2, p);
					}
				}
				else
				{
					Staff s = DataManager.Instance.Staff.Find(delegate (Staff found) { return found.StaffID == _mail._staffID; });

					if (s != null)
					{
						string negotiation = Utils.StringFormat("{0}", Utils.GetAgentName((PlayStyle)(int)s.PreferredPlaystyle));
						MailManager.AddMail(Mail.MailType.ContractRenewalRejected, negotiation, 14, 1, -2, null, s);
					}
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			// Refusing permission can still let the approach continue: when the club's rating
			// exceeds the staff member's attractiveness with morale plus 6, for example 75 against
			// 68, a request is queued from the staff member.
			case Mail.MailType.StaffApproachRequest:
			{
				if (_mail.GetClub().GetClubRating() > _mail.GetStaff().GetAtrractivenessWithMorale() + 6.0f)
				{
					string negotiation = Utils.StringFormat("{0}", _mail.GetStaff().Name);
					MailManager.AddMail(Mail.MailType.StaffApproachStaffRequest, negotiation, 14, 1, 0, null, _mail.GetStaff(), _mail.GetClub(), _mail._value1, null, _mail._value2);
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.StaffApproachStaffRequest:
			{
				// Below 30 morale the staff member resigns and joins the club at once: two notice
				// mails are queued and the club hires them with _value2, _value1 and a random
				// term.
				if (_mail.GetStaff().Morale < 30.0f)
				{
					MailManager.AddMail(Mail.MailType.StaffApproachStaffResigns, ScriptLocalization.The_Board, 7, 1, -1, null, _mail.GetStaff());
					MailManager.AddMail(Mail.MailType.StaffResignsJoinsClub, ScriptLocalization.The_Board, 7, 2, -1, null, _mail.GetStaff(), _mail.GetClub(), _mail._value1, null, _mail._value2);
					_mail.GetClub()._staffController.Hire(_mail.GetStaff(), _mail._value2, _mail._value1, StaffRenewContractPopUp.GetRandomAgentTerm(_mail.GetStaff().GetAge(), _mail.GetStaff().GetRemainingContractMonths()));
				}
				else
				{
					// With integer bounds, Range(2, 7) gives 2 to 6, so the scale ends between 1.2
					// and 1.6; a wage of 10,000 at 1.4 becomes 14,000 before rounding.
					float scale = UnityEngine.Random.Range(2, 7);
					scale = scale / 10.0f;
					scale = 1.0f + scale;

					float wage = Utils.RoundToSignificantFigure(_mail.GetStaff().Wage * scale);
					// The counter-offer always asks for one year.
					int years = 1;

					// Queues a counter-offer carrying the rounded wage and the one-year term; the
					// StaffWantsBetterDeal branches read the wage and years from _value3 and
					// _value4.
					MailManager.AddMail(Mail.MailType.StaffWantsBetterDeal, _mail.GetStaff().Name, 7, 1, 0, null, _mail.GetStaff(), _mail.GetClub(), _mail._value1, null, _mail._value2, (int)wage, years);
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.StaffWantsBetterDeal:
			{
				// Both the approaching club and the staff member's current club must exist;
				// otherwise the mail is just destroyed.
				if (_mail.GetClub() != null && _mail.GetStaff().GetClub() != null)
				{
					// Morale under 50 and a club rated no more than 5 below the current one lead
					// to resignation and hiring, as in the previous case.
					if (_mail.GetStaff().Morale < 50.0f && _mail.GetClub().GetClubRating() >= _mail.GetStaff().GetClub().GetClubRating() - 5)
					{
						MailManager.AddMail(Mail.MailType.StaffApproachStaffResigns, ScriptLocalization.The_Board, 7, 1, -1, null, _mail.GetStaff());
						MailManager.AddMail(Mail.MailType.StaffResignsJoinsClub, ScriptLocalization.The_Board, 7, 2, -1, null, _mail.GetStaff(), _mail.GetClub(), _mail._value1, null, _mail._value2);
						_mail.GetClub()._staffController.Hire(_mail.GetStaff(), _mail._value2, _mail._value1, StaffRenewContractPopUp.GetRandomAgentTerm(_mail.GetStaff().GetAge(), _mail.GetStaff().GetRemainingContractMonths()));
					}
					else if (_mail.GetStaff().Morale > 50.0f || _mail.GetClub().GetClubRating() < _mail.GetStaff().GetClub().GetClubRating() - 5)
					{
						// Morale above 50, or a club more than 5 below, makes the staff member
						// stay but refuse future renewals. At exactly 50 with a club within 5
						// points, neither branch runs.
						string negotiation = Utils.StringFormat("{0}", _mail.GetStaff().Name);
						MailManager.AddMail(Mail.MailType.StaffApproachStaffWillLeave, negotiation, 14, 1, -2, null, _mail.GetStaff(), _mail.GetClub(), _mail._value1, null, _mail._value2);
						MoraleManager.UpdateStaffMoraleAfterRefusedTransferOrContract(_mail.GetStaff());
						_mail.GetStaff().SetWontRenewContract();
					}
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.PlayerInDemandWantsNewDeal:
			{
				// Declining a player whose morale is under 50 checks how much of the season they
				// have played.
				if (_mail.GetPlayer().Morale < 50.0f)
				{
					int totalGames = GameController.Instance.GetMyClub().GetGamesPlayed();
					int playerPerformance = _mail.GetPlayer().GetSeasonStats()._matchesPlayed;
					// This is the player's share of the user's club games: 10 of 25 gives 0.4,
					// which is under 0.5, so the player will not renew and a transfer request
					// ticker appears. With no games played the division gives NaN or infinity, and
					// the comparison is false.
					float percentageOfPlayerThisSeason = (float)playerPerformance / (float)totalGames;

					if(percentageOfPlayerThisSeason < 0.5f)
					{
						_mail.GetPlayer().SetWontRenewContract();
						PanelManager.Instance.ShowTickerTapeMessage(_mail.GetPlayer(), TickerTapeEntry.TickerTapePanelType.PlayerTransferRequest, ScriptLocalization.Decline, ScriptLocalization.Accept, 1);
					}
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			// These declines only destroy the offer.
			case Mail.MailType.LoanEnquiryPlayer:
			case Mail.MailType.LoanOfferClub:
			case Mail.MailType.SponsorRenewal:
			{
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.SponsorOfferGood:
			case Mail.MailType.SponsorOfferNotGood:
			{
                // Opens the sponsor negotiation phone call with the offer's five values and
                // returns, which skips the mailbox step; the mail is neither destroyed nor closed
                // here.
                PanelManager.Instance.StartPhoneCall(PhoneCallPopUp.PhoneCallType.NegotiateSponsor, _mail._value2, _mail._value1, _mail._value3, _mail._value4, _mail._value5);
				return;
			}
			case Mail.MailType.SponsorOfferYesOrNo:
			{
				// _value5 works as a counter passed to the next offer. At 1 or less a fresh offer
				// starts with 0 and true; otherwise the next offer gets _value5 minus 1 and false,
				// so 3 becomes 2.
				if (_mail._value5 <= 1)
				{
					// Both paths pick the next sponsor through GetNextRandomSponsor with _value2
					// and create the offer for the type in _value1.
					int nextOffer = SponsorshipManager.GetNextRandomSponsor(_mail.GetClub(), _mail._value2);
					_mail.GetClub()._financeController.CreateSponsorOffer((SponsorshipType)_mail._value1, nextOffer, 0, true);
				}
				else
				{
					int nextOffer = SponsorshipManager.GetNextRandomSponsor(_mail.GetClub(), _mail._value2);
					_mail.GetClub()._financeController.CreateSponsorOffer((SponsorshipType)_mail._value1, nextOffer, _mail._value5 - 1, false);
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
                break;
			}
            // These keep the mail and only close the panel.
            case Mail.MailType.StaffJobApply:
            case Mail.MailType.StaffJobApply2:
			case Mail.MailType.WageBudgetIncreaseRequest:
			case Mail.MailType.AllBudgetsIncreaseRequest:
			case Mail.MailType.ManagerKeyPlayerDealRequest:
			{
				GoToLastPanel();
                break;
			}
			// Deleting a fixtures mail destroys it, while accepting keeps it.
			case Mail.MailType.Fixtures:
			{
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			// Declining any job offer sets a pending YouJobReject headline for the offering club
			// before destroying the mail.
			case Mail.MailType.JobEmail1:
			case Mail.MailType.JobEmail2:
			case Mail.MailType.JobEmail3:
			case Mail.MailType.JobEmail4:
			case Mail.MailType.JobEmail5:
			case Mail.MailType.AgentJobOffer:
            {
                    //NEWSPAPER
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.YouJobReject, _mail.GetClub().ClubID);

                    MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			// Declining the admin payment cancels the transfer through a TransferCancelled mail
			// from the board.
			case Mail.MailType.TransferAgreePayement:
			{
                    MailManager.AddMail(Mail.MailType.TransferCancelled, Utils.StringFormat(ScriptLocalization.The_Board), 14, 0, -2, _mail.GetPlayer(), null, _mail.GetClub());
                    MailManager.DestroyMail(_mail);
                    GoToLastPanel();
                    break;
			}
			case Mail.MailType.AdvertisingOffer:
			case Mail.MailType.AdvertisingOfferIncrease:
			{
				// The counter-offer ceiling is 5 percent of the club's base amount for
				// SponsorshipType.max.
				float maxPayment = _mail.GetClub()._financeController.GetBaseSponsorshipAmount(SponsorshipType.max, false);
				maxPayment *= 0.05f;

				// Below the ceiling the advertiser comes back 5 percent higher, so 1,000 becomes
				// 1,050, and one advertising offer is used up.
				if (_mail._value2 < maxPayment)
				{
					float newOffer = _mail._value2 * 1.05f;
					MailManager.AddMail(Mail.MailType.AdvertisingOfferIncrease, _mail.GetStaff().Name, 7, 1, 0, null, _mail.GetStaff(), _mail.GetClub(), _mail._value1, null, (int)newOffer);
					_mail.GetClub()._financeController.UseAdvertisingOffer();
				}
				else
				{
					// At or above the ceiling the advertiser drops out. If no offers remain and a
					// stadium slot is free, a mail offering the space at the store base price
					// follows.
					MailManager.AddMail(Mail.MailType.AdvertisingOfferNotInterested, _mail.GetStaff().Name, 7, 1, -1, null, _mail.GetStaff(), _mail.GetClub(), _mail._value1);

					if (_mail.GetClub()._financeController.GetRemaingAdvertisingOffers() == 0 && _mail.GetClub()._financeController.IsStadiumAdvertisingSlotAvailable())
					{
						MailManager.AddMail(Mail.MailType.AdvertisingSpaceAvailable, _mail.GetStaff().Name, 7, 2, -1, null, _mail.GetStaff(), _mail.GetClub(), StoreManager.GetBasePrice(StoreManager.PurchaseID.StadiumAdvertisingPush));
					}
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			// These declines only destroy the offer.
			case Mail.MailType.AdvertisingSpaceAvailable:
			{
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.PremiumAdvertisingOffer:
			{
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.NamingRightsOffer:
			{
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			// The types from here to the end of the switch do nothing beyond the _requiresAction
			// reset: the mail stays and the mailbox is brought in.
			case Mail.MailType.PlayerInjured1:
			{
				break;
			}
			case Mail.MailType.PlayerInjured2:
			{
				break;
			}
			case Mail.MailType.PlayerUnwell:
			{
				break;
			}
			case Mail.MailType.SpecialistRehab:
			{
				break;
			}
			case Mail.MailType.PlayerRecoveryFast:
			{
				break;
			}
			case Mail.MailType.PlayerRecoverySlow:
			{
				break;
			}
			case Mail.MailType.PlayerReturnsTraining:
			{
				break;
			}
			case Mail.MailType.PlayerSuspended:
			{
				break;
			}
			case Mail.MailType.PlayerSuspendedManyYellows:
			{
				break;
			}
			case Mail.MailType.YouthPlayerDoingWell:
			{
				break;
			}
			case Mail.MailType.AcademyFacilitiesPoor:
			{
				break;
			}
			case Mail.MailType.YouthPlayerPromoted:
			{
				break;
			}
			case Mail.MailType.PlayersWantStyleChange:
			{
				break;
			}
			case Mail.MailType.PlayersDontSuitStyle:
			{
				break;
			}
			case Mail.MailType.ManagerMoraleLow:
			{
				break;
			}
			case Mail.MailType.ManagerNotHappy:
			{
				break;
			}
			case Mail.MailType.SquadMoraleLow:
			{
				break;
			}
			case Mail.MailType.SquadMoraleHigh:
			{
				break;
			}
			case Mail.MailType.CoachDoesntSuitManager:
			{
				break;
			}
			case Mail.MailType.PlayerDislikesManager:
			{
				break;
			}
			case Mail.MailType.PlayerLikesManager:
			{
				break;
			}
			case Mail.MailType.PlayerDislikesCoach:
			{
				break;
			}
			case Mail.MailType.PlayerLikesCoach:
			{
				break;
			}
			case Mail.MailType.PlayerPrefersCoachStyle:
			{
				break;
			}
			case Mail.MailType.PlayerDoesntLikeTrainingGround:
			{
				break;
			}
			case Mail.MailType.PlayerLikesManagerStyle:
			{
				break;
			}
			case Mail.MailType.ScoutYouthPlayerRecommend:
			{
				break;
			}
		}

		// Runs after every branch that breaks rather than returns, including the ones that already
		// called GoToLastPanel.
		if(_mailBoxPanel != null)
		{
			_mailBoxPanel.BringIn();		
		}

	}

	/// <summary>
	/// Handles the accept, proceed or view reply. Unlike OnBack, it has no step after the switch,
	/// so each branch alone decides whether the panel closes.
	/// </summary>
	public void OnAccept()
	{
		// The same reset as in OnBack.
		if (_mail._requiresAction >= 0)
		{
			_mail._requiresAction = -2;
		}

        switch (_mail._mailType)
        {
			// Opens the staff card for the attached staff member.
			case Mail.MailType.PlayerReturnsTraining:
			{
				OnSelectStaffCard();
				break;
			}
			case Mail.MailType.PlayerSuspended:
			case Mail.MailType.PlayerSuspendedManyYellows:
			{
				// The suspension mail is destroyed before the player card is filled from the
				// player id.
				MailManager.DestroyMail(_mail);

				if ((_mail._playerID != -1) && (_playerDataCard != null))
				{
					Player p = DataManager.Instance.Players.Find(delegate (Player found) { return found._pID == _mail._playerID; });
					_playerDataCard.SetPlayer(p);
					_playerDataCard.BringIn();
				}
				break;
			}
			case Mail.MailType.ManagerSigningReq1stString:
            case Mail.MailType.ManagerSigningReqReserve:
            case Mail.MailType.ManagerSigningReq1stStringUpgrade:
            case Mail.MailType.ManagerSigningReqReserveUpgrade:
			case Mail.MailType.U23ManagerSigningReq:
			case Mail.MailType.U23ManagerSigningReqSS:
			{
				// Viewing the player keeps the signing request in the inbox.
				if ((_mail._playerID != -1) && (_playerDataCard != null))
				{
					Player p = DataManager.Instance.Players.Find(delegate (Player found) { return found._pID == _mail._playerID; });
					_playerDataCard.SetPlayer(p);
					_playerDataCard.BringIn();
				}
				break;
			}
			case Mail.MailType.ManagerStaffRecommend:
			{
				// Needs both a staff id and the card.
				if ((_mail._staffID != -1) && (_staffDataCard != null))
				{
					_staffDataCard.SetStaff(_mail.GetStaff());
					_staffDataCard.BringIn();
				}
				break;
			}
			// For the long informational group, accepting opens _updateOfferPopup for the player
			// with _value1 and destroys the mail. This happens only when a player id is set and
			// _contractPopUp is assigned; otherwise nothing happens.
			case Mail.MailType.ManagerRequestUnhappy1:
			case Mail.MailType.ManagerRequestUnhappy2:
			case Mail.MailType.ManagerDisapointedNoSigning:
			case Mail.MailType.ManagerUnhappyNoSigning:
			case Mail.MailType.ManagerHappyPlayerSigned:
			case Mail.MailType.ManagersSquadReport:
			case Mail.MailType.ManagerPlayerTerminateRequest:
			case Mail.MailType.ManagerPlayerLoanRequest:
			case Mail.MailType.ManagerNoNewStaffDealRequest:
			case Mail.MailType.ManagerSquadBelow:
			case Mail.MailType.ManagerStaffMemberNoGood:
			case Mail.MailType.ManagerTargetsToHard:
			case Mail.MailType.ManagerBudgetToLowToTarget:
			case Mail.MailType.ManagerTrainingGroundPoor:
			case Mail.MailType.ManagerYouthFacToPoor:
			case Mail.MailType.PlayerBehaviour1:
			case Mail.MailType.PlayerBehaviour2:
			case Mail.MailType.PlayerBehaviour3:
			case Mail.MailType.PlayerBehaviour4:
			case Mail.MailType.PlayerBehaviour5:
			case Mail.MailType.PlayerBehaviour6:
			case Mail.MailType.PlayerBehaviour7:
			case Mail.MailType.ManagerWageBudgetRequest:
			case Mail.MailType.ManagerTransferBudgetRequest:
			case Mail.MailType.ManagerThanksYouBudgetRequest:
			case Mail.MailType.ManagerUnhappyBudgetReqDenied:
			case Mail.MailType.ManagerRequestsBonus:
			case Mail.MailType.ManagerThanksBonus:
			case Mail.MailType.ManagerNotHappyNoBonus:
			case Mail.MailType.ForcePlayingStyleManager1:
			case Mail.MailType.ForcePlayingStyleManager2:
			case Mail.MailType.ForcePlayingStyleStaff1:
			case Mail.MailType.ForcePlayingStyleStaff2:
			case Mail.MailType.MediaReportsManagerInDemand:
			case Mail.MailType.WeeklyFinance:
			case Mail.MailType.OverBudget1:
			case Mail.MailType.OverBudget2:
			case Mail.MailType.OverBudget3:
			case Mail.MailType.JobResponseSuccess:
			case Mail.MailType.JobResponseFailure:
			case Mail.MailType.YouJobOffer:
			case Mail.MailType.YouJobOfferGranted:
			case Mail.MailType.BoardWelcome:
			case Mail.MailType.BoardSetPhilosophy:
			case Mail.MailType.BoardPhilosopyResponse1:
			case Mail.MailType.BoardPhilosopyResponse2:
			case Mail.MailType.BoardFinanceWelcome:
			case Mail.MailType.SponsorshipIntroduction:
			case Mail.MailType.SupportersHappyPhilosophy:
			case Mail.MailType.SupportersHappyPhilosophyDifferent:
			case Mail.MailType.SupportersNotHappyPhilosophy:
			case Mail.MailType.ManagerIntroduction:
			case Mail.MailType.ScoutIntroduction:
			case Mail.MailType.ComManagerIntroduction:
			case Mail.MailType.BoardProgressConcernsDec:
			case Mail.MailType.BoardProgressConcernsJan:
			case Mail.MailType.BoardProgressSatisfiedDec:
			case Mail.MailType.BoardProgressSatisfiedJan:
			case Mail.MailType.BoardProgressPleasedDec:
			case Mail.MailType.BoardProgressPleasedJan:
			case Mail.MailType.BoardConfInManager1:
			case Mail.MailType.BoardConfInManager2:
			case Mail.MailType.BoardSacksManager:
			case Mail.MailType.YouSackManagerBoardHappy:
			case Mail.MailType.BoardWantsToSackYou:
			case Mail.MailType.ExBoardMemberAdvice:
			case Mail.MailType.YouSackManagerBoardNotHappy:
			case Mail.MailType.BoardSacksYou:
			case Mail.MailType.BoardNoNewDealYou:
			case Mail.MailType.BoardNewDealYou:
			case Mail.MailType.FansWantManagerSacked:
			case Mail.MailType.FansWantYouSack:
			case Mail.MailType.UpgradeSeatingConfirmed:
			case Mail.MailType.UpgradeSeatingCompleted:
			case Mail.MailType.UpgradeStadiumConfirmed:
			case Mail.MailType.UpgradeStadiumCompleted:
			case Mail.MailType.UpgradeFacilitiesConfirmed:
			case Mail.MailType.UpgradeFacilitiesCompleted:
			case Mail.MailType.UpgradeTrainingGConfirmed:
			case Mail.MailType.UpgradeTrainingGCompleted:
			case Mail.MailType.UpgradeAcademyConfirmed:
			case Mail.MailType.UpgradeAcademyCompleted:
			case Mail.MailType.UpgradeTimescales:
			case Mail.MailType.FansNotHappyNoTickets:
			case Mail.MailType.FansNotHappyWithAmbition:
			case Mail.MailType.FansNotHappyStadium:
			case Mail.MailType.FansNotHappyFacilities:
			case Mail.MailType.FansDelightedTicketPrices:
			case Mail.MailType.FansHappyTicketPrices:
			case Mail.MailType.FansSatisfiedTicketPrices:
			case Mail.MailType.FansNotHappyTicketPrices:
			case Mail.MailType.FansDisgustedTicketPrices:
			case Mail.MailType.AgentPlayerOfferBung:
			case Mail.MailType.AgentPlayerBoardSuprised:
			case Mail.MailType.AgentOffersIllegalPlayer:
			case Mail.MailType.BoardInternalInvestigation:
			case Mail.MailType.BoardDemandsResignation:
			case Mail.MailType.BoardDismissesYou:
			case Mail.MailType.BoardAcceptsResignation:
			case Mail.MailType.BoardSupportsYou:
			case Mail.MailType.InvestigationOutcomeNothing:
			case Mail.MailType.InvestigationOutcomeGuilty:
			case Mail.MailType.TerminateContractBoardRefusal1:
			case Mail.MailType.TerminateContractBoardRefusal2:
			case Mail.MailType.TerminateContractAgreed:
			case Mail.MailType.TransferListRemoval:
			case Mail.MailType.TransferListAccepted:
			case Mail.MailType.TransferListBlocked:
			case Mail.MailType.TransferOfferWithdrawn:
			case Mail.MailType.TransferOfferAccepted:
			case Mail.MailType.TransferCancelled:
			case Mail.MailType.PlayerTransferRequest:
			case Mail.MailType.ManagerEnquiryPlayer:
			case Mail.MailType.LoanPlayerAgreed:
			case Mail.MailType.LoanEnquiryPlayerRefused:
			case Mail.MailType.LoanEnquiryPlayerBlocked:
			case Mail.MailType.PlayerNoNewDeal:
			case Mail.MailType.LoanOfferPlayerReject:
			case Mail.MailType.LoanOfferPlayerAccepted:
			case Mail.MailType.LoanPlayerClubRecall:
			case Mail.MailType.LoanPlayerUsRecall:
			case Mail.MailType.PlayerUnhappyListed:
			case Mail.MailType.LoanOfferClubAccept:
			case Mail.MailType.StaffVacancyNotFilled1:
			case Mail.MailType.StaffVacancyNotFilled2:
			case Mail.MailType.YourTransferOfferRejected1:
			case Mail.MailType.YourTransferOfferRejected2:
			case Mail.MailType.UpgradeFitnessConfirmed:
			case Mail.MailType.UpgradeFitnessCompleted:
			case Mail.MailType.UpgradeMedicalConfirmed:
			case Mail.MailType.UpgradeMedicalCompleted:
			case Mail.MailType.StadiumUpgradeNewContract:
			{
				if ((_mail._playerID != -1) && (_contractPopUp != null))
				{
					MailManager.DestroyMail(_mail);
					_updateOfferPopup.SetPlayer(_mail.GetPlayer(), _mail._value1);
					_updateOfferPopup.BringIn();
				}
				break;
			}
			// Accepting a transfer offer blocks the sale, completes it, or first asks for an admin
			// payment, depending on squad size and the wage on offer.
			case Mail.MailType.TransferOfferReceived1:
			case Mail.MailType.TransferOfferReceived2:
			case Mail.MailType.TransferOfferReceived3:
			case Mail.MailType.OfferWithNoFee:
			{
				// The wage floor is the larger of two figures: 40 percent of the current wage
				// scaled by (morale + 15) / 100, and 80 percent of the minimum wage. A wage of
				// 20,000 at morale 50 gives 5,200, a minimum of 10,000 gives 8,000, so the floor
				// is 8,000.
				float minWage = Mathf.Max((_mail.GetPlayer().Wage * 0.4f * ((_mail.GetPlayer().Morale + 15.0f) / 100.0f)), _mail.GetPlayer().GetMinimumWage() * 0.8f);

				// The board blocks the sale when the user's squad has fewer than 19 players or the
				// player is on loan.
				if (GameController.Instance.GetMyClub()._squadController.GetPlayerCount() < 19 || _mail.GetPlayer().IsOnLoan())
				{
					string negotiation = Utils.StringFormat(ScriptLocalization.The_Board);
					MailManager.AddMail(Mail.MailType.TransferBlocked, negotiation, 14, 0, -1, _mail.GetPlayer(), null, GameController.Instance.GetMyClub());
				}
				else if (_mail._value2 >= minWage)
				{
					// A wage offer at or above the floor completes the sale now, with a random
					// contract term for the player.
					int contractYears = StaffRenewContractPopUp.GetRandomAgentTerm(_mail.GetPlayer().GetAge(), _mail.GetPlayer().GetRemainingContractMonths());
                        // The fee comes from GetTransferNegotiationPayement with the mail type,
                        // _value1 and _value3.
                        float agentFee = TransferMarket.GetTransferNegotiationPayement(_mail._mailType, _mail._value1, _mail._value3);

					Staff boardMember = GameController.Instance.GetMyClub().GetStaffMember(StaffType.Manager);
					string staffName = boardMember != null ? boardMember.Name : string.Empty;

					float mValue = _mail.GetPlayer().GetGenericPlayerValuation();

					// The club's manager complains about selling a first-string player when the
					// fee is at most 3.5 times the generic valuation.
					if (boardMember != null && _mail.GetPlayer()._squadStatus == SquadStatus.FirstString
						&& agentFee <= mValue * 3.5f)
					{
						PanelManager.Instance.ShowTickerTapeMessage(boardMember, TickerTapeEntry.TickerTapePanelType.ManagerUnhappyWithSale, null, ScriptLocalization.ButtonOkay, 1, (int)_mail.GetPlayer()._pID, _mail.GetClub().ClubID);
					}
					else if (boardMember != null && _mail.GetPlayer()._squadStatus == SquadStatus.Reserves
						&& _mail.GetPlayer().GetRoundedOverallRating() > GameController.Instance.GetMyClub().GetClubRating() - 4
						&& agentFee <= mValue * 2.5f)
					{
						// A reserve rated above the club rating minus 4 draws the reserve
						// complaint when the fee is at most 2.5 times the valuation.
						PanelManager.Instance.ShowTickerTapeMessage(boardMember, TickerTapeEntry.TickerTapePanelType.ManagerUnhappyWithSaleRes, null, ScriptLocalization.ButtonOkay, 1, (int)_mail.GetPlayer()._pID, _mail.GetClub().ClubID);
					}
						
					// Rounded the same way as the fees shown in SetMail.
					agentFee = TransfersMakeOfferPopUp.RoundTransferFee((int)agentFee);

					//negotitation okay
					_mail.GetClub()._squadController.Hire(_mail.GetPlayer(), _mail._value2, (int)agentFee, contractYears);
					// After the buying club hires the player at wage _value2 and the rounded fee,
					// a TransferCompleted mail reports that fee.
					MailManager.AddMail(Mail.MailType.TransferCompleted, Utils.StringFormat(ScriptLocalization.The_Board), 7, 0, -2, _mail.GetPlayer(), null, _mail.GetClub(), (int)agentFee);
				}
				else
				{
						// A wage below the floor does not end the deal: the agent asks for a
						// payment, and the mail appends the computed amount after the other offer
						// values; the TransferAgreePayement branches read the fee from _value5.
						float admin = TransferMarket.GetTransferNegotiationPayement(_mail._mailType, _mail._value1, _mail._value3);
						MailManager.AddMail(Mail.MailType.TransferAgreePayement, Utils.GetAgentName(_mail.GetPlayer()), 7, 0, 0, _mail.GetPlayer(), null, _mail.GetClub(), _mail._value1, null, _mail._value2, _mail._value3, _mail._value4, (int)admin);
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.TransferAgreePayement:
			{
				// Paying the admin fee completes the hire, with _value5 as the fee and a random
				// term.
				int contractYears = StaffRenewContractPopUp.GetRandomAgentTerm(_mail.GetPlayer().GetAge(), _mail.GetPlayer().GetRemainingContractMonths());

				_mail.GetClub()._squadController.Hire(_mail.GetPlayer(), _mail._value2, _mail._value5, contractYears);
				// The club pays 20 percent of _value5, the same figure SetMail showed, so 50,000
				// gives 10,000.
				int admin = (int)(_mail._value5 * 0.2f);
					GameController.Instance.GetMyClub()._financeController.PayTransferFee(null, admin, false); 
				MailManager.AddMail(Mail.MailType.TransferCompleted, Utils.StringFormat(ScriptLocalization.The_Board), 7, 0, -2, _mail.GetPlayer(), null, _mail.GetClub(), _mail._value5);
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
                    break;
			}
			// These types open the player card when a player id is set, otherwise the staff card;
			// the mail stays.
			case Mail.MailType.ScoutYouthPlayerRecommend2:
			case Mail.MailType.ScoutPlayerRecommend:
			case Mail.MailType.ManagerNewPlayerDealRequest:
            case Mail.MailType.ManagerNewStaffDealRequest:
            case Mail.MailType.PersonRetiring:
            case Mail.MailType.YourTransferBlocked:
			case Mail.MailType.PlayerWantsDeal:
			case Mail.MailType.ContractRenewalTooLow:
			case Mail.MailType.BoardBlocksContractBudget:
			case Mail.MailType.ManagerNoPlayerDealRequest_EmailB:
			case Mail.MailType.ManagerNoNewStaffDealRequest_EmailB:
            {
                if (_mail._playerID != -1)
                    OnSelectPlayerCard();
                else if (_mail._staffID != -1)
                    OnSelectStaffCard();
                break;
            }
			case Mail.MailType.YourTransferOfferRejected3:
			{
				MailManager.DestroyMail(_mail);
				// The mail is destroyed before an acceptable offer of _value2 is sent for the
				// player.
				TransfersMakeOfferPopUp.SendAcceptableOffer(_mail.GetPlayer(), _mail._value2);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.StaffJobApply:
			case Mail.MailType.StaffJobApply2:
			case Mail.MailType.NewContractOfferRejected:
			case Mail.MailType.NewContractOfferConfirmed:
			case Mail.MailType.ManagerKeyPlayerDealRequest:
            {
                if (_mail._playerID != -1)
                    OnSelectPlayerCard();
                else if (_mail._staffID != -1)
                    OnSelectStaffCard();
                break;
            }
			case Mail.MailType.ContractOfferInterested:
			{
				if (_mail._playerID != -1)
					OnSelectPlayerCard();
				else if (_mail._staffID != -1)
					OnSelectStaffCard();
				break;
			}
			case Mail.MailType.ContractOfferInviteBetterOffer:
			{
				// The popup is filled from a fresh lookup by id and _value1. If _contractPopUp is
				// unassigned, nothing happens and the mail is kept.
				if (_mail._playerID != -1)
				{
					if (_contractPopUp != null)
					{
						MailManager.DestroyMail(_mail);
						Player p = DataManager.Instance.Players.Find(delegate (Player found) { return found._pID == _mail._playerID; });
						_contractPopUp.SetPlayer(p, _mail._value1);
						_contractPopUp.BringIn();
					}
				}
				else if (_mail._staffID != -1)
				{
					if (_contractPopUp != null)
					{
						MailManager.DestroyMail(_mail);
						Staff s = DataManager.Instance.Staff.Find(delegate (Staff found) { return found.StaffID == _mail._staffID; });
						_contractPopUp.SetStaffMember(s, _mail._value1);
						_contractPopUp.BringIn();
					}
				}
				break;
			}
			case Mail.MailType.ContractRenewalProposeOffer:
			{
				if (_mail._playerID != -1)
				{
					Player p = DataManager.Instance.Players.Find(delegate (Player found) { return found._pID == _mail._playerID; });

					if (p != null)
					{
						// AcceptContractOffer gets _value1 and _value2, and a player id of -1
						// makes the staff list the lookup source. The mail is destroyed either
						// way.
						StaffRenewContractPopUp.AcceptContractOffer(p, _mail._value1, _mail._value2);
					}
				}
				else
				{
					Staff s = DataManager.Instance.Staff.Find(delegate (Staff found) { return found.StaffID == _mail._staffID; });

					if (s != null)
					{
						StaffRenewContractPopUp.AcceptContractOffer(s, _mail._value1, _mail._value2);
					}
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.StaffApproachRequest:
			case Mail.MailType.StaffApproachStaffRequest:
			{
				// Staff accept when _value2 reaches the larger of two figures: 70 percent of their
				// wage scaled by (morale + 30) / 100, and their minimum wage. A wage of 10,000 at
				// morale 40 gives 4,900.
				float minWage = Mathf.Max((_mail.GetStaff().Wage * 0.7f * ((_mail.GetStaff().Morale + 30.0f) / 100.0f)), _mail.GetStaff().GetMinimumWage());

				// Success queues StaffApproachSuccess and hires them at _value2 with _value1 and a
				// random term; a lower wage queues StaffApproachFailed instead.
				if (_mail._value2 >= minWage)
				{
					string negotiation = Utils.StringFormat(ScriptLocalization.The_Board);
					MailManager.AddMail(Mail.MailType.StaffApproachSuccess, negotiation, 14, 1, -1, null, _mail.GetStaff(), _mail.GetClub(), _mail._value1, null, _mail._value2);
					_mail.GetClub()._staffController.Hire(_mail.GetStaff(), _mail._value2, _mail._value1, StaffRenewContractPopUp.GetRandomAgentTerm(_mail.GetStaff().GetAge(), _mail.GetStaff().GetRemainingContractMonths()));
				}
				else
				{
					string negotiation = Utils.StringFormat("{0}", _mail.GetStaff().Name);
					MailManager.AddMail(Mail.MailType.StaffApproachFailed, negotiation, 14, 1, -1, null, _mail.GetStaff(), _mail.GetClub(), _mail._value1, null, _mail._value2);
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.StaffWantsBetterDeal:
			{
				// The new wage and the extension come straight from _value3 and _value4, and
				// morale goes up by 30.
				_mail.GetStaff().Wage = _mail._value3;
				_mail.GetStaff().ExtendContract(_mail._value4);
				MoraleManager.AdjustSTaffMorale(_mail.GetStaff(), 30.0f);
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.PlayerInDemandWantsNewDeal:
			{
				// Uses the same two values the mail displayed.
				StaffRenewContractPopUp.AcceptContractOffer(_mail.GetPlayer(), _mail._value1, _mail._value2);
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.SponsorRenewal:
			{
				// The sender is the commercial manager by name, or the Commercial_Manager text
				// when the club has none.
				Staff sManager = _mail.GetClub().GetStaffMember(StaffType.CommercialManager);
				string staffName;

				if (sManager != null)
					staffName = sManager.Name;
				else
					staffName = ScriptLocalization.Commercial_Manager;

				// The current sponsor for the type is kept; the end year is this year plus _value3
				// and the amount is _value2.
				int money = _mail.GetClub()._financeController.GetSponsor((SponsorshipType)_mail._value1);

				_mail.GetClub()._financeController.UpdateSponsorship((SponsorshipType)_mail._value1, money, DateManager.GetDate().Year + _mail._value3, _mail._value2);

				MailManager.AddMail(Mail.MailType.SponsorshipRenewalAgreed, staffName, 7, 1, -1, null, null, _mail.GetClub(), _mail._value1, null, _mail._value2, _mail._value3);

				//Board may be happy
				if (_mail._value2 > _mail.GetClub()._financeController.GetBoardSponsorshipExpectations((SponsorshipType)_mail._value1, false))
				{
					// Queued only when _value2 beats the board's expectation for the type.
					MailManager.AddMail(Mail.MailType.BoardLikesSponsorDeal, Utils.StringFormat(ScriptLocalization.The_Board), 7, 1, -2, null, null, _mail.GetClub(), _mail._value1, null, money);
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.SponsorOfferGood:
			case Mail.MailType.SponsorOfferNotGood:
			case Mail.MailType.SponsorOfferYesOrNo:
			{
				Staff sManager = _mail.GetClub().GetStaffMember(StaffType.CommercialManager);
				string staffName;

				if (sManager != null)
					staffName = sManager.Name;
				else
					staffName = ScriptLocalization.Commercial_Manager;

				// For fresh offers the sponsor is _value2, the amount is _value3 and the end year
				// is this year plus _value4. BoardLikesSponsorDeal follows when _value3 beats the
				// board's expectation.
				_mail.GetClub()._financeController.UpdateSponsorship((SponsorshipType)_mail._value1, _mail._value2, DateManager.GetDate().Year + _mail._value4, _mail._value3);

				MailManager.AddMail(Mail.MailType.SponsorshipDealAgreed, staffName, 7, 1, -1, null, null, _mail.GetClub(), _mail._value1, null, _mail._value2, _mail._value3, _mail._value4);

                    //Board may be happy
                    if (_mail._value3 > _mail.GetClub()._financeController.GetBoardSponsorshipExpectations((SponsorshipType)_mail._value1, false))
				{
					MailManager.AddMail(Mail.MailType.BoardLikesSponsorDeal, Utils.StringFormat(ScriptLocalization.The_Board), 7, 1, -2, null, null, _mail.GetClub(), _mail._value1, null, _mail._value2);
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
                    break;
			}
			case Mail.MailType.WageBudgetIncreaseRequest:
			{
				// _value3 of 0 takes the normal increase; any other value calls the emergency
				// version with _value2.
				if (_mail._value3 == 0)
				{
					_mail.GetClub()._financeController.AcceptWageBudgetIncreaseRequest();
				}
				else
				{
					_mail.GetClub()._financeController.AcceptEmergencyWageBudgetIncreaseRequest(_mail._value2);
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.AllBudgetsIncreaseRequest:
			{
				_mail.GetClub()._financeController.AcceptAllBudgetIncreaseRequest();
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.JobEmail1:
			{
				// Each job type maps to its own interview type, all with _value2, and the mail is
				// not destroyed here.
				interviewPanel.StartInterview(_mail.GetClub(), InterviewPanel.InterviewType.EmailJob1, _mail._value2);
				break;
			}
			case Mail.MailType.JobEmail2:
			{
				interviewPanel.StartInterview(_mail.GetClub(), InterviewPanel.InterviewType.EmailJob2, _mail._value2);
				break;
			}
			case Mail.MailType.JobEmail3:
			{
				// _value1 of 1 selects the best-in-league interview; anything else selects the
				// plus-five one, which AgentJobOffer also uses.
				if (_mail._value1 == 1)
				{
					interviewPanel.StartInterview(_mail.GetClub(), InterviewPanel.InterviewType.EmailJob3BestInLeague, _mail._value2);
				}
				else
				{
					interviewPanel.StartInterview(_mail.GetClub(), InterviewPanel.InterviewType.EmailJob3PlusFive, _mail._value2);
				}
				break;
			}
			case Mail.MailType.JobEmail4:
			{
				interviewPanel.StartInterview(_mail.GetClub(), InterviewPanel.InterviewType.EmailJob4, _mail._value2);
				break;
			}
			case Mail.MailType.JobEmail5:
			{
				interviewPanel.StartInterview(_mail.GetClub(), InterviewPanel.InterviewType.EmailJob5, _mail._value2);
				break;
			}
			case Mail.MailType.AgentJobOffer:
			{
				interviewPanel.StartInterview(_mail.GetClub(), InterviewPanel.InterviewType.EmailJob3PlusFive, _mail._value2);
				break;
			}
			case Mail.MailType.LoanEnquiryPlayer:
			{
				Staff boardMember = _mail.GetClub().GetStaffMember(StaffType.Manager);

				// The phone call needs the enquiring club's manager and the player; the mail is
				// kept.
				if (boardMember != null && _mail.GetPlayer() != null)
				{
					PanelManager.Instance.StartPhoneCall(PhoneCallPopUp.PhoneCallType.NegotateLoan, boardMember, _mail.GetPlayer());
				}
				break;
			}
			case Mail.MailType.LoanOfferClub:
			{
				// The loan goes ahead only when there is a user club and the player is not already
				// on loan; the mail is destroyed either way.
				if (GameController.Instance.GetMyClub() != null && !_mail.GetPlayer().IsOnLoan())
				{
					GameController.Instance.GetMyClub()._squadController.Loan(_mail.GetPlayer(), _mail._value1);
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.Fixtures:
			{
				// Shows the fixtures screen and keeps the mail.
				PanelManager.Instance.ShowFixtures();
				break;
			}
			case Mail.MailType.AdvertisingOffer:
			case Mail.MailType.AdvertisingOfferIncrease:
			{
				// The advertiser in _value1 is set at _value2. When that was the last offer and a
				// slot is free, a follow-up mail offers the space at the store price.
				_mail.GetClub()._financeController.UpdateStadiumAdvertiser(_mail._value1, _mail._value2);

				if (_mail.GetClub()._financeController.GetRemaingAdvertisingOffers() == 0 && _mail.GetClub()._financeController.IsStadiumAdvertisingSlotAvailable())
				{
					MailManager.AddMail(Mail.MailType.AdvertisingSpaceAvailable, _mail.GetStaff().Name, 7, 2, -1, null, _mail.GetStaff(), _mail.GetClub(), StoreManager.GetBasePrice(StoreManager.PurchaseID.StadiumAdvertisingPush));
				}
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}				
			case Mail.MailType.AdvertisingSpaceAvailable:
			{
				// The store purchase decides the path. Success recalculates the club's offers and
				// may send AdvertisingEmailGreat; failure opens the coin shop. The mail is
				// destroyed either way.
				if (StoreManager.PurchaseAdvertisingPush())
				{
					if (_mail.GetClub() != null)
					{
						_mail.GetClub()._financeController.RecalculateRemainingAdvertisingOffers(true);
            
						if (_mail.GetStaff() != null)
						{
							MailManager.AddMail(Mail.MailType.AdvertisingEmailGreat, _mail.GetStaff().Name, 14, 0, -1, null, _mail.GetStaff());
						}
					}
				}
				else
				{
					PanelManager.Instance.ShowBuyCoinsPanel(true);
				}

				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.PremiumAdvertisingOffer:
			{
				// Premium advertising passes _value3 as the ad type, followed by _value1 and
				// _value2.
				_mail.GetClub()._financeController.UpdatePremiumStadiumAdvertiser((PremiumAdvertisingType)_mail._value3, _mail._value1, _mail._value2);
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.NamingRightsOffer:
			{
				// UpdateSponsorship takes _value1, _value3 and _value2. A third of _value2 is paid
				// at once by integer division, so 90,000 gives 30,000 and 100,000 gives 33,333.
				_mail.GetClub()._financeController.UpdateSponsorship(SponsorshipType.NamingRights, _mail._value1, _mail._value3, _mail._value2);
				_mail.GetClub()._financeController.RecieveSponshordhipBonus(_mail._value2 / 3);
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.EndOfYearFinance:
			{
				// Opens the profit and loss panel when it is assigned; the mail stays.
				if (profitLossPanel != null)
				{
					profitLossPanel.BringIn();
				}
				break;
			}
			case Mail.MailType.PlayerWantsToEndCareerWithClub:
			{
				// Recomputes the offer SetMail displayed and applies it: a new wage and five more
				// years.
				int extraYears = 5;
				int playerMinWage = 0;
				int playerDemand = 0;

				_mail.GetPlayer().GetNewMinimumAndAgentDemands(_mail.GetPlayer().GetClub(), out playerMinWage, out playerDemand);

				playerDemand = (int)(_mail.GetPlayer().Wage * 1.25f);
				playerMinWage = (int)(playerMinWage * 1.1f);

				int newWage = (int)Utils.RoundToSignificantFigure(Mathf.Max(playerDemand, playerMinWage));
				// The wage is set directly on the player rather than through a contract popup.
				_mail.GetPlayer().Wage = newWage;
				_mail.GetPlayer().ExtendContract(extraYears);
				MailManager.DestroyMail(_mail);
				GoToLastPanel();
				break;
			}
			case Mail.MailType.AgentJobFind:
			{
				if (jobScreenPanel != null)
				{
					// The flags are _value1 == 1 and _value2 == 1; the mail stays.
					jobScreenPanel.OnAgentMode(_mail._value1 == 1, _mail._value2 == 1);
				}
				break;
			}
			// The types from here to the end need no accept action, and the mail stays.
			case Mail.MailType.PlayerInjured1:
			{
				break;
			}
			case Mail.MailType.PlayerInjured2:
			{
				break;
			}
			case Mail.MailType.PlayerUnwell:
			{
				break;
			}
			case Mail.MailType.SpecialistRehab:
			{
				break;
			}
			case Mail.MailType.PlayerRecoveryFast:
			{
				break;
			}
			case Mail.MailType.PlayerRecoverySlow:
			{
				break;
			}
			case Mail.MailType.YouthPlayerDoingWell:
			{
				break;
			}
			case Mail.MailType.AcademyFacilitiesPoor:
			{
				break;
			}
			case Mail.MailType.YouthPlayerPromoted:
			{
				break;
			}
			case Mail.MailType.PlayersWantStyleChange:
			{
				break;
			}
			case Mail.MailType.PlayersDontSuitStyle:
			{
				break;
			}
			case Mail.MailType.ManagerMoraleLow:
			{
				break;
			}
			case Mail.MailType.ManagerNotHappy:
			{
				break;
			}
			case Mail.MailType.SquadMoraleLow:
			{
				break;
			}
			case Mail.MailType.SquadMoraleHigh:
			{
				break;
			}
			case Mail.MailType.CoachDoesntSuitManager:
			{
				break;
			}
			case Mail.MailType.PlayerDislikesManager:
			{
				break;
			}
			case Mail.MailType.PlayerLikesManager:
			{
				break;
			}
			case Mail.MailType.PlayerDislikesCoach:
			{
				break;
			}
			case Mail.MailType.PlayerLikesCoach:
			{
				break;
			}
			case Mail.MailType.PlayerPrefersCoachStyle:
			{
				break;
			}
			case Mail.MailType.PlayerDoesntLikeTrainingGround:
			{
				break;
			}
			case Mail.MailType.PlayerLikesManagerStyle:
			{
				break;
			}
			case Mail.MailType.ScoutYouthPlayerRecommend:
			{
				break;
			}
			case Mail.MailType.ScoutTeamReport:
			{
				break;
			}
			case Mail.MailType.ScoutRequestInfo:
			{
				break;
			}
			case Mail.MailType.AgentPlayerOffer:
			{
				break;
			}
			case Mail.MailType.StaffWantsTraining:
			{
				break;
			}
			case Mail.MailType.ManagerRequestFitnessCamp:
			{
				break;
			}
			case Mail.MailType.ManagerRequestMoraleCamp:
			{
				break;
			}
			case Mail.MailType.ManagerRequestSpecialistTraining:
			{
				break;
			}
			case Mail.MailType.ManagerRequestPlayerRehab:
			{
				break;
			}
			case Mail.MailType.ManagerUnhappyRequestNo:
			{
				break;
			}
			case Mail.MailType.ManagerHappyRequestYes:
			{
				break;
			}
			case Mail.MailType.NewBoardAtClub:
			{
				break;
			}
			case Mail.MailType.NewBoardInstalledAtClub:
			{
				break;
			}
			case Mail.MailType.TransferCompleted:
			{
				break;
			}
			case Mail.MailType.YourTransferOfferAccepted:
			{
				break;
			}
			case Mail.MailType.YourTransferFailed:
			{
				break;
			}
			case Mail.MailType.YourTransferCompleted:
			{
				break;
			}
			case Mail.MailType.StaffOfferNo:
			{
				break;
			}
			case Mail.MailType.StaffOfferAccepted:
			{
				break;
			}
			case Mail.MailType.StaffTransferComplete:
			{
				break;
			}
			case Mail.MailType.StaffTransferBlocked:
			{
				break;
			}
			case Mail.MailType.StaffTransferFailed:
			{
				break;
			}
			case Mail.MailType.PlayeDoesntWantDeal:
			{
				break;
			}
			case Mail.MailType.PlayerUnhappyNoDeal:
			{
				break;
			}
			case Mail.MailType.PlayerWantsImprovedDeal:
			{
				break;
			}
			case Mail.MailType.ContractRenewalNo:
			{
				break;
			}
			case Mail.MailType.ContractRenewalAccepted:
			{
				break;
			}
			case Mail.MailType.ContractRenewalRejected:
			{
				break;
			}
			case Mail.MailType.ContractRenewalNotInterested:
			{
				break;
			}
			case Mail.MailType.ContractOfferConsider:
			{
				break;
			}
			case Mail.MailType.ContractOfferAccepted:
			{
				break;
			}
			case Mail.MailType.ContractExpired:
			{
				break;
			}
			case Mail.MailType.ContractRejectedOutBid:
			{
				break;
			}
			case Mail.MailType.ContractOfferConsiderButOtherBids:
			{
				break;
			}
			case Mail.MailType.StaffApproachFailed:
			{
				break;
			}
			case Mail.MailType.StaffApproachSuccess:
			{
				break;
			}
			case Mail.MailType.StaffApproachStaffResigns:
			{
				break;
			}
			case Mail.MailType.StaffResignsJoinsClub:
			{
				break;
			}
			case Mail.MailType.BoardBlocksContractSquadToBig:
			{
				break;
			}
			case Mail.MailType.AnnualTaxPaid:
			{
				break;
			}
			case Mail.MailType.AnnualTaxRebate:
			{
				break;
			}
			case Mail.MailType.TerminateContractBoardRefusal3:
			{
				break;
			}
			case Mail.MailType.TransferWindowOpenSummer:
			{
				break;
			}
			case Mail.MailType.TransferWindowOpenWinter:
			{
				break;
			}
			case Mail.MailType.StaffApproachStaffWillLeave:
			{
				break;
			}
			case Mail.MailType.TransferCompletedBoard:
			{
				break;
			}
			case Mail.MailType.ManagerDontSellPlayer:
			{
				break;
			}
			case Mail.MailType.ManagerDontSellPlayerRes:
			{
				break;
			}
			case Mail.MailType.ManagerUnhappyWithSale:
			{
				break;
			}
			case Mail.MailType.ManagerUnhappyWithSaleRes:
			{
				break;
			}
			case Mail.MailType.TransferWindowClosing:
			{
				break;
			}
			case Mail.MailType.TransferWindowClosed:
			{
				break;
			}
			case Mail.MailType.SponsorNoRenewal:
			{
				break;
			}
			case Mail.MailType.SponsorOfferAgreed:
			{
				break;
			}
			case Mail.MailType.SponsorOfferFinal:
			{
				break;
			}
			case Mail.MailType.SponsorshipDealAgreed:
			{
				break;
			}
			case Mail.MailType.SponsorshipRenewalAgreed:
			{
				break;
			}
			case Mail.MailType.SponsorshipExpired:
			{
				break;
			}
			case Mail.MailType.BoardSponsorExpectations:
			{
				break;
			}
			case Mail.MailType.BoardLikesSponsorDeal:
			{
				break;
			}
			case Mail.MailType.BudgetIncreaseRequestRefused:
			{
				break;
			}
			case Mail.MailType.ManagerForceHire:
			{
				break;
			}
			case Mail.MailType.LoanExpired:
			{
				break;
			}
			case Mail.MailType.PotentialReport:
			{
				break;
			}
			case Mail.MailType.ManagerOfTheMonth:
			case Mail.MailType.TopScorers:
			case Mail.MailType.CupDraw:
			case Mail.MailType.CupDrawFinal:
			{
				break;
			}
			case Mail.MailType.YouthPlayerReleased:
			{
				break;
			}
			case Mail.MailType.TransferBlocked:
			{
				break;
			}
			case Mail.MailType.FundsIncreaseCapacity:
			{
				break;
			}
			case Mail.MailType.FundsIncreaseCapacityNo:
			{
				break;
			}
			case Mail.MailType.UnexpectedCosts:
			{
				break;
			}
			case Mail.MailType.InjectedFunds:
			{
				break;
			}
			case Mail.MailType.TVMoney:
			{
				break;
			}
			case Mail.MailType.Friendlies:
			{
				break;
			}
			case Mail.MailType.TVMoneyAwarded:
			{
				break;
			}
			case Mail.MailType.AdvertisingEmailGreat:
			{
				break;
			}
			case Mail.MailType.AdvertisingEmailGood:
			{
				break;
			}
			case Mail.MailType.AdvertisingEmailBad:
			{
				break;
			}
			case Mail.MailType.ScoreboardOrDigitalPartner:
			{
				break;
			}
			case Mail.MailType.StadiumNamingRights:
			{
				break;
			}
			case Mail.MailType.AdvertisingOfferNotInterested:
			{
				break;
			}
			case Mail.MailType.PlayerReactionPositive:
			{
				break;
			}
			case Mail.MailType.PlayerReactionNegative:
			{
				break;
			}
			case Mail.MailType.InjuredLoanBackToAIClub:
			{
				break;
			}
			case Mail.MailType.InjuredLoanBackToOurClub:
			{
				break;
			}
			case Mail.MailType.MultipleStaffJobApply:
			{
				break;
			}
			case Mail.MailType.AssistantManagerReturns:
			{
				break;
			}
			case Mail.MailType.U23GameThisWeek:
			{
				break;
			}
			case Mail.MailType.U23Game:
			{
				break;
			}
			case Mail.MailType.PlayerSoldByBoard:
			{
				break;
			}
			case Mail.MailType.BoardContractsExpiring:
			{
				break;
			}
		}
	}

	/// <summary>
	/// Opens the manager advice panel; it is reached from the squad report button shown with
	/// transfer offers.
	/// </summary>
	public void OnSquadReport()
	{
		managerAdvicePanel.BringIn();
	}

    /// <summary>
    /// Chooses which player card to open; the own-club card also covers players loaned out from the
    /// user's club.
    /// </summary>
    public void OnSelectPlayerCard()
    {
		// These types never open a card.
		if (_mail._mailType == Mail.MailType.TransferCompleted
			|| _mail._mailType == Mail.MailType.ContractRejectedOutBid
			|| _mail._mailType == Mail.MailType.YourTransferFailed)
		{
			return;
		}
		if (_mail.GetPlayer() != null && _playerDataCard != null)
		{
			Club myClub = GameController.Instance.GetMyClub();

			if (myClub != null)
			{
				// Clubs are compared by reference, and a player on loan elsewhere from the user's
				// club still counts as the user's own.
				if (_mail.GetPlayer().GetClub() == myClub || myClub._squadController.IsLoanedOutFromThisClub(_mail.GetPlayer()))
				{
					myPlayerDataCards.SetPlayer(_mail.GetPlayer());
					myPlayerDataCards.BringIn();
				}
				else
				{
					_playerDataCard.SetPlayer(_mail.GetPlayer());
					_playerDataCard.BringIn();
				}
			}
			else
			{
				_playerDataCard.SetPlayer(_mail.GetPlayer());
				_playerDataCard.BringIn();
			}
		}
    }

    /// <summary>
    /// Staff at another club go to the search card. Staff at the user's club, or any staff when the
    /// user has no club, go to the own-staff card.
    /// </summary>
    public void OnSelectStaffCard()
    {
        if(_mail.GetStaff() != null)
        {
			Club myClub = GameController.Instance.GetMyClub();

			// myClub is tested second, so when there is no user club the else branch runs.
			if (_mail.GetStaff().GetClub() != myClub && myClub != null)
			{
				if (_staffDataCard != null)
				{
					_staffDataCard.SetStaff(_mail.GetStaff());
					_staffDataCard.BringIn();
				}
			}
			else
			{
				if (myStaffDataCards != null)
				{
					myStaffDataCards.SetStaff(_mail.GetStaff());
					myStaffDataCards.BringIn();
				}
			}
		}
    }

    /// <summary>
    /// Opens the squad list for the mail's club.
    /// </summary>
    public void OnSelectClub()
    {
        PanelManager.Instance.GetSquadListPanel().SetClub(_mail.GetClub());
        PanelManager.Instance.GetSquadListPanel().BringIn();
    }

    /// <summary>
    /// Lays out the reply buttons: no label hides both, one label shows only the right button, and
    /// two labels fill left then right.
    /// </summary>
    private void SetButtons(string button1Text = null, string button2Text = null)
    {
        if(button1Text == null)
        {
            _button1.SetActive(false);
            _button2.SetActive(false);
        }
        else if(button2Text == null)
        {
            // A lone label always goes to the right button, with the left one hidden.
            _button2.SetActive(true);
            _button1.SetActive(false);

            _rightBtnText.text = button1Text;
        }
        else
        {
            _button1.SetActive(true);
            _button2.SetActive(true);

            _leftBtnText.text = button1Text;
            _rightBtnText.text = button2Text;
        }
    }

	/// <summary>
	/// Only forwards to BasePanel.
	/// </summary>
	public override void DismissCompleteEvent ()
	{
		base.DismissCompleteEvent ();

	}

	/// <summary>
	/// Numbers four body kinds from 0 to 3.
	/// </summary>
	public enum MailBody
	{
		Standard = 0,
		PlayerPreview = 1,
		StaffPreview = 2,
		PlayerComparison = 3,
	}
}
