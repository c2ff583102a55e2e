/*
 * Confirmation popup for a coin-priced store item. SetPurchaseType looks up the item's data from
 * StoreManager and fills the name, info, description, cost and icon. For the five investment tiers
 * the info line is built from the club's finance controller, and for the manager away trip the
 * manager's avatar is shown. PurchasePressed then spends currency through StoreManager: on success
 * it dismisses the popup and, for four training or morale items, queues ticker tape messages from
 * the relevant staff member; on failure it opens the buy-coins panel. SetPurchaseType must run
 * before PurchasePressed, because the purchase it spends is the one stored there.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasePopup : BasePanel
{
	/// <summary>
	/// The item last chosen in SetPurchaseType; PurchasePressed spends exactly this one and reads
	/// its _type to pick the follow-up messages.
	/// </summary>
	private StoreManager.CurrencyPurchase _purchase;

	public Text _nameText, _descriptionText, _infoText;
	public Text _costText;
	public Image _icon;

	/// <summary>
	/// Icons indexed by the switch at the end of SetPurchaseType. The inspector array needs at
	/// least 13 entries, because index 12 is used for the multi-millionaire investment.
	/// </summary>
	public Sprite[] _sprites;
    /// <summary>
    /// Shown only for the manager away trip, and then only when the club has a manager. Every other
    /// case with a club hides it.
    /// </summary>
    public Avatar avatar;

	public void SetPurchaseType(StoreManager.PurchaseID type)
	{
		_purchase = StoreManager.GetPurchaseData(type);
		
		_nameText.text = _purchase._name;

		// Defaults for the out parameters; each GetInvestmentIncrease call overwrites them.
		int minsOff = 0, amount = 0;
		float investmentPercentage = 0;

		Club club = GameController.Instance.GetMyClub();
		// Without a club the whole first switch is skipped, so the info text and avatar keep
		// whatever the previous item left there. The name, description, cost and icon are still
		// updated below.
		if(club != null) 
        {
			switch(type)
            {
                case StoreManager.PurchaseID.BillionaireInvestment:
                    {
                        club._financeController.GetInvestmentIncrease(FinanceController.InvestmentType.Billionaire, out minsOff, out amount, out investmentPercentage);
                        // The format arguments are the formatted amount twice, the minutes value,
                        // and the percentage cast to int, which drops the fraction: 12.7 becomes
                        // 12. Every investment case passes the same four arguments.
                        _infoText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.InvestmentBoostInfoNEW, new object[] {
                            Utils.GetFormattedCurrency(amount),
                            Utils.GetFormattedCurrency(amount),
                            minsOff,
                            (int)investmentPercentage });
                                        avatar.gameObject.SetActive(false);
                        break;
                    }
                case StoreManager.PurchaseID.GlobalInvestment:
                    {
                        club._financeController.GetInvestmentIncrease(FinanceController.InvestmentType.Global, out minsOff, out amount, out investmentPercentage);
                        _infoText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.InvestmentBoostInfoNEW, new object[] {
                            Utils.GetFormattedCurrency(amount),
                            Utils.GetFormattedCurrency(amount),
                            minsOff,
                            (int)investmentPercentage });
                        avatar.gameObject.SetActive(false);
                        break;
                    }
                case StoreManager.PurchaseID.LocalInvestment:
                    {
                        club._financeController.GetInvestmentIncrease(FinanceController.InvestmentType.Local, out minsOff, out amount, out investmentPercentage);
                        _infoText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.InvestmentBoostInfoNEW, new object[] {
                            Utils.GetFormattedCurrency(amount),
                            Utils.GetFormattedCurrency(amount),
                            minsOff,
                            (int)investmentPercentage });
                        avatar.gameObject.SetActive(false);
                        break;
                    }
                case StoreManager.PurchaseID.SupportersInvestment:
                    {
                        club._financeController.GetInvestmentIncrease(FinanceController.InvestmentType.Supporters, out minsOff, out amount, out investmentPercentage);
                        _infoText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.InvestmentBoostInfoNEW, new object[] {
                            Utils.GetFormattedCurrency(amount),
                            Utils.GetFormattedCurrency(amount),
                            minsOff,
                            (int)investmentPercentage });
                        avatar.gameObject.SetActive(false);
                        break;
                    }
                case StoreManager.PurchaseID.CelebrityInvestment:
                    {
                        club._financeController.GetInvestmentIncrease(FinanceController.InvestmentType.Celebrity, out minsOff, out amount, out investmentPercentage);
                        _infoText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.InvestmentBoostInfoNEW, new object[] {
                            Utils.GetFormattedCurrency(amount),
                            Utils.GetFormattedCurrency(amount),
                            minsOff,
                            (int)investmentPercentage });
                        avatar.gameObject.SetActive(false);
                        break;
                    }
                // Info comes from the static purchase data rather than the finance controller. The
                // avatar is rebuilt from the manager's seed so it matches that staff member; with
                // no manager, the avatar's active state is left unchanged.
                case StoreManager.PurchaseID.ManagerAwayTrip:
                {
                    _infoText.text = _purchase._info;
                    Staff manager = club.GetStaffMember(StaffType.Manager);
                    if(manager != null)
                    {
                        avatar.SetFromSeed(manager._avatarID);
                        avatar.gameObject.SetActive(true);
                    }
                    break;
                }
                case StoreManager.PurchaseID.MultiMillionareInvestment:
                {
                        club._financeController.GetInvestmentIncrease(FinanceController.InvestmentType.MultiMillionaire, out minsOff, out amount, out investmentPercentage);
                        _infoText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.InvestmentBoostInfoNEW, new object[] {
                            Utils.GetFormattedCurrency(amount),
                            Utils.GetFormattedCurrency(amount),
                            minsOff,
                            (int)investmentPercentage });
                        avatar.gameObject.SetActive(false);
                        break;
                }
				// Items without a case, such as the camps, PR and fanbase, use their fixed info
				// text.
				default:
					_infoText.text = _purchase._info;
                     avatar.gameObject.SetActive(false);
					break;
            }
		}

		
		
		_descriptionText.text = _purchase._description;
		// Plain ToString, so a price of 1500 shows as 1500, unlike the buttons, which format it as
		// 1,500.
		_costText.text = _purchase.GetPrice().ToString();

		// Maps each item to a slot in _sprites. The slot numbers do not follow the enum order, so
		// a new item needs its index chosen here. Items without a case disable the icon, while
		// mapped cases only assign the sprite.
		switch (type)
		{
			case StoreManager.PurchaseID.FitnessCamp:
				_icon.sprite = _sprites[0];
				break;
			case StoreManager.PurchaseID.MoraleCamp:
				_icon.sprite = _sprites[1];
				break;
            case StoreManager.PurchaseID.LuxuryRetreat:
                _icon.sprite = _sprites[6];
                break;
            case StoreManager.PurchaseID.SquadRehabilitation:
                _icon.sprite = _sprites[5];
                break;
            case StoreManager.PurchaseID.PRCampaign:
				_icon.sprite = _sprites[2];
				break;
			case StoreManager.PurchaseID.FanbaseIncrease:
				_icon.sprite = _sprites[3];
				break;
			case StoreManager.PurchaseID.BillionaireInvestment:
				_icon.sprite = _sprites[4];
				break;
			case StoreManager.PurchaseID.GlobalInvestment:
				_icon.sprite = _sprites[8];
				break;
			case StoreManager.PurchaseID.LocalInvestment:
				_icon.sprite = _sprites[9];
				break;
			case StoreManager.PurchaseID.SupportersInvestment:
				_icon.sprite = _sprites[10];
				break;
			case StoreManager.PurchaseID.CelebrityInvestment:
				_icon.sprite = _sprites[11];
				break;
			case StoreManager.PurchaseID.ManagerAwayTrip:
				_icon.sprite = _sprites[7];
				break;
			case StoreManager.PurchaseID.MultiMillionareInvestment:
				_icon.sprite = _sprites[12];
				break;
			default:
				_icon.enabled = false;
				break;
		}
	}

	/// <summary>
	/// Hooked to the popup's confirm button. MakeCurrencyPurchase returns whether the spend went
	/// through, and the popup is dismissed before any message is queued.
	/// </summary>
	public void PurchasePressed()
	{
		if(StoreManager.MakeCurrencyPurchase(_purchase))
		{
			Debug.Log("Purchase successful");
			Dismiss();

			//Show ticker tape messages
			switch (_purchase._type)
			{
				case StoreManager.PurchaseID.SquadRehabilitation:
				{	
					Club myClub = GameController.Instance.GetMyClub();
					if(myClub != null)
					{
						Staff physio = myClub.GetStaffMember(StaffType.Physiotherapist);
						if(physio != null)
						{
							// Unlike the other cases, the okay label goes in the third argument
							// and the physio title in the fourth.
							PanelManager.Instance.ShowTickerTapeMessage(physio, TickerTapeEntry.TickerTapePanelType.SquadRehab, I2.Loc.ScriptLocalization.ButtonOkay, I2.Loc.ScriptLocalization.Physio, 2);
						}
					}
				}
				break;
                case StoreManager.PurchaseID.LuxuryRetreat:
                {
                    Club myClub = GameController.Instance.GetMyClub();
                    if(myClub != null)
                    {
                        Staff manager = myClub.GetStaffMember(StaffType.Manager);
                        if(manager != null)
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.StaffSquadLuxuryBreak, null, I2.Loc.ScriptLocalization.ButtonOkay, 2);
                        }
                    }
                }
                break;
                case StoreManager.PurchaseID.MoraleCamp:
                    {
                        Club myClub = GameController.Instance.GetMyClub();
                        if(myClub != null)
                        {
                            Staff manager = myClub.GetStaffMember(StaffType.Manager);
                            if(manager != null)
                            {
                                // Morale camp queues two messages from the manager: a thanks
                                // message first, then the squad morale one with the extra trailing
                                // argument.
                                PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerThanksSupport, null, I2.Loc.ScriptLocalization.ButtonOkay);
                                PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.SquadMoraleCamp, null, I2.Loc.ScriptLocalization.ButtonOkay, 2);
                            }
                        }
                    }
                break;
                case StoreManager.PurchaseID.FitnessCamp:
                    {
						// Fitness camp checks the manager and the coach separately, so a club with
						// only a coach still gets the recovery message.
						Club myClub = GameController.Instance.GetMyClub();
						if (myClub != null)
						{
							Staff manager = myClub.GetStaffMember(StaffType.Manager);
							if (manager != null)
							{
								PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerThanksSupport, null, I2.Loc.ScriptLocalization.ButtonOkay);
							}

							Staff coach = myClub.GetStaffMember(StaffType.Coach);
							if (coach != null)
							{
								PanelManager.Instance.ShowTickerTapeMessage(coach, TickerTapeEntry.TickerTapePanelType.SquadRecovery, null, I2.Loc.ScriptLocalization.ButtonOkay, 2);
							}
						}
					}
					break;
			}

		}
		else
		{
            // Reached when MakeCurrencyPurchase returns false; this popup is not dismissed here.
            PanelManager.Instance.ShowBuyCoinsPanel(true);
		}
	}
}
