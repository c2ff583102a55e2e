/*
 * Button that opens the shared purchase popup for one store item chosen in the inspector, and
 * labels itself with that item's description and price. Start registers the click handler and
 * fills the labels once. For the billionaire, global and multi-millionaire investments, the labels
 * instead show the funds boost and the wage-cap minutes from the club's finance controller. Local,
 * supporters and celebrity show the funds boost beside the coin price. BringInPopup translates the
 * button's own enum into StoreManager.PurchaseID, passes it to the popup and brings the popup in.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Guarantees a Button on the same object, which Start looks up to attach the click handler.
/// </summary>
[RequireComponent(typeof(Button))]
public class PurchasePopup_Button : MonoBehaviour
{
	/// <summary>
	/// Shared popup, assigned in the inspector. BringInPopup calls into it without a null check, so
	/// it must be set on every instance.
	/// </summary>
	public PurchasePopup _purchasePanel;

	/// <summary>
	/// Local list of the items a button can open; BringInPopup maps each value to the matching
	/// StoreManager.PurchaseID, including the differently named SquadRehab and
	/// MultiMillionaireInvestment. Unity stores enum fields by their numeric value, so inserting or
	/// reordering members shifts what existing buttons in scenes point to. New members belong at
	/// the end.
	/// </summary>
	public enum PopupTypes
	{
		FitnessCamp,
		MoraleCamp,
        LuxuryRetreat,
        SquadRehab,
		PRCampaign,
		FanbaseIncrease,
		BillionaireInvestment,
        LocalInvestment,
        GlobalInvestment,
        SupportersInvestment,
        CelebrityInvestment,
        ManagerAwayTrip,
        MultiMillionaireInvestment
	}

	/// <summary>
	/// Chosen per button in the inspector; it drives both the labels filled in Start and the item
	/// opened in BringInPopup.
	/// </summary>
	public PopupTypes _purchaseType;

	/// <summary>
	/// Both labels are optional; every write to them is guarded by a null check.
	/// </summary>
	public Text _descriptionText;
	public Text _price;

	/// <summary>
	/// Labels are filled only here, once. Investment amounts and prices therefore reflect the club
	/// and store data at the time the button first starts, and are not refreshed later.
	/// </summary>
	private void Start()
	{
		Button thisButton = GetComponent<Button>();
		if (thisButton)
		{
			thisButton.onClick.AddListener(BringInPopup);
		}

		switch (_purchaseType)
		{
			case PopupTypes.FanbaseIncrease:
				StoreManager.CurrencyPurchase dataFIF = StoreManager.GetPurchaseData(StoreManager.PurchaseID.FanbaseIncrease);
				if (_descriptionText != null)
				{
					_descriptionText.text = dataFIF._description;
				}

				if (_price != null)
				{
					// The #,# pattern groups thousands, so 1500 shows as 1,500. A price of 0 shows
					// as an empty string, because # prints no digit for a zero.
					_price.text = dataFIF.GetPrice().ToString("#,#");
				}
				break;

			case PopupTypes.FitnessCamp:
				StoreManager.CurrencyPurchase dataFC = StoreManager.GetPurchaseData(StoreManager.PurchaseID.FitnessCamp);
				if (_descriptionText != null)
				{
					_descriptionText.text = dataFC._description;
				}

				if (_price != null)
				{
					_price.text = dataFC.GetPrice().ToString("#,#");
				}
				break;

			case PopupTypes.MoraleCamp:
				StoreManager.CurrencyPurchase dataMC = StoreManager.GetPurchaseData(StoreManager.PurchaseID.MoraleCamp);
				if (_descriptionText != null)
				{
					_descriptionText.text = dataMC._description;
				}

				if (_price != null)
				{
					_price.text = dataMC.GetPrice().ToString("#,#");
				}
				break;
            case PopupTypes.LuxuryRetreat:
                StoreManager.CurrencyPurchase dataLR = StoreManager.GetPurchaseData(StoreManager.PurchaseID.LuxuryRetreat);
                if(_descriptionText != null)
                {
                    _descriptionText.text = dataLR._description;
                }

                if(_price != null)
                {
                    _price.text = dataLR.GetPrice().ToString("#,#");
                }
                break;
            case PopupTypes.SquadRehab:
                StoreManager.CurrencyPurchase dataSR = StoreManager.GetPurchaseData(StoreManager.PurchaseID.SquadRehabilitation);
                if(_descriptionText != null)
                {
                    _descriptionText.text = dataSR._description;
                }

                if(_price != null)
                {
                    _price.text = dataSR.GetPrice().ToString("#,#");
                }
                break;
			// The upper investment tiers need both GameController.Instance and the player's club;
			// without either, both labels keep their values from the scene. The price label is
			// reused for the wage-cap boost text built from minsOff rather than for a coin price.
			case PopupTypes.BillionaireInvestment:
				StoreManager.CurrencyPurchase dataBI = StoreManager.GetPurchaseData(StoreManager.PurchaseID.BillionaireInvestment);
				if(GameController.Instance != null)
				{
                    Club club = GameController.Instance.GetMyClub();
                    if(club != null)
                    {
                        int minsOff = 0;
                        int amount = 0;
                        float investmentPercentage = 0;
                        // Only minsOff and amount are used here; the percentage output is
                        // discarded, unlike in the popup's info text.
                        club._financeController.GetInvestmentIncrease(FinanceController.InvestmentType.Billionaire, out minsOff, out amount, out investmentPercentage);

                        if(_descriptionText != null)
                        {
                            _descriptionText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.BoostsAvailableFundsAmount, new object[] { Utils.GetFormattedCurrency(amount) });
                        }

                        if(_price != null)
                        {
                            _price.text = Utils.StringFormat(I2.Loc.ScriptLocalization.Wage_Cap_Boost, new object[] { minsOff });
                        }
                    }
				}
                break;
            case PopupTypes.GlobalInvestment:
                StoreManager.CurrencyPurchase dataGI = StoreManager.GetPurchaseData(StoreManager.PurchaseID.GlobalInvestment);
                if(GameController.Instance != null)
                {
                    Club club = GameController.Instance.GetMyClub();
                    if(club != null)
                    {
                        int minsOff = 0;
                        int amount = 0;
                        float investmentPercentage = 0;
                        club._financeController.GetInvestmentIncrease(FinanceController.InvestmentType.Global, out minsOff, out amount, out investmentPercentage);

                        if(_descriptionText != null)
                        {
                            _descriptionText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.BoostsAvailableFundsAmount, new object[] { Utils.GetFormattedCurrency(amount) });
                        }

                        if(_price != null)
                        {
                            _price.text = Utils.StringFormat(I2.Loc.ScriptLocalization.Wage_Cap_Boost, new object[] { minsOff });
                        }
                    }
                }
                break;
			// Local, supporters and celebrity differ from the tiers above. The description still
			// needs a club, but the price label shows the store price and is set even when no club
			// exists.
			case PopupTypes.LocalInvestment:
            {
                StoreManager.CurrencyPurchase dataLI = StoreManager.GetPurchaseData(StoreManager.PurchaseID.LocalInvestment);
                if(GameController.Instance != null)
                {
                    Club club = GameController.Instance.GetMyClub();
                    if(club != null)
                    {
                        int minsOff = 0;
                        int amount = 0;
                        float investmentPercentage = 0;
                        club._financeController.GetInvestmentIncrease(FinanceController.InvestmentType.Local, out minsOff, out amount, out investmentPercentage);

                        if(_descriptionText != null)
                        {
                            _descriptionText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.BoostsAvailableFundsAmount, new object[] { Utils.GetFormattedCurrency(amount) });
                        }
                    }
                }

                if(_price != null)
                {
                    _price.text = dataLI.GetPrice().ToString("#,#");
                }
                break;
            }
			case PopupTypes.SupportersInvestment:
            {
                StoreManager.CurrencyPurchase dataSI = StoreManager.GetPurchaseData(StoreManager.PurchaseID.SupportersInvestment);
                if(GameController.Instance != null)
                {
                    Club club = GameController.Instance.GetMyClub();
                    if(club != null)
                    {
                        int minsOff = 0;
                        int amount = 0;
                        float investmentPercentage = 0;
                        club._financeController.GetInvestmentIncrease(FinanceController.InvestmentType.Supporters, out minsOff, out amount, out investmentPercentage);

                        if(_descriptionText != null)
                        {
                            _descriptionText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.BoostsAvailableFundsAmount, new object[] { Utils.GetFormattedCurrency(amount) });
                        }
                    }
                }

                if(_price != null)
                {
                    _price.text = dataSI.GetPrice().ToString("#,#");
                }
                break;
            }
			case PopupTypes.CelebrityInvestment:
            {
                StoreManager.CurrencyPurchase dataCB = StoreManager.GetPurchaseData(StoreManager.PurchaseID.CelebrityInvestment);
                if(GameController.Instance != null)
                {
                    Club club = GameController.Instance.GetMyClub();
                    if(club != null)
                    {
                        int minsOff = 0;
                        int amount = 0;
                        float investmentPercentage = 0;
                        club._financeController.GetInvestmentIncrease(FinanceController.InvestmentType.Celebrity, out minsOff, out amount, out investmentPercentage);

                        if(_descriptionText != null)
                        {
                            _descriptionText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.BoostsAvailableFundsAmount, new object[] { Utils.GetFormattedCurrency(amount) });
                        }
                    }
                }

                if(_price != null)
                {
                    _price.text = dataCB.GetPrice().ToString("#,#");
                }
                break;
            }
            // The away trip uses static store data like the camps; the manager's avatar appears
            // only inside the popup.
            case PopupTypes.ManagerAwayTrip:
                StoreManager.CurrencyPurchase dataMAT = StoreManager.GetPurchaseData(StoreManager.PurchaseID.ManagerAwayTrip);
                if(_descriptionText != null)
                {
                    _descriptionText.text = dataMAT._description;
                }

                if(_price != null)
                {
                    _price.text = dataMAT.GetPrice().ToString("#,#");
                }
                break;
            // Same layout as the billionaire and global cases: the funds boost goes in the
            // description and the wage-cap minutes in the price label.
            case PopupTypes.MultiMillionaireInvestment:
                StoreManager.CurrencyPurchase dataMBI = StoreManager.GetPurchaseData(StoreManager.PurchaseID.MultiMillionareInvestment);
                if(GameController.Instance != null)
                {
                    Club club = GameController.Instance.GetMyClub();
                    if(club != null)
                    {
                        int minsOff = 0;
                        int amount = 0;
                        float investmentPercentage = 0;
                        club._financeController.GetInvestmentIncrease(FinanceController.InvestmentType.MultiMillionaire, out minsOff, out amount, out investmentPercentage);

                        if(_descriptionText != null)
                        {
                            _descriptionText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.BoostsAvailableFundsAmount, new object[] { Utils.GetFormattedCurrency(amount) });
                        }

                        if(_price != null)
                        {
                            _price.text = Utils.StringFormat(I2.Loc.ScriptLocalization.Wage_Cap_Boost, new object[] { minsOff });
                        }
                    }
                }
                break;
        }
	}

	/// <summary>
	/// Click handler added in Start. The popup is filled with the mapped item before BringIn, so
	/// the content is ready when the panel appears. SetPurchaseType recomputes investment amounts
	/// at click time, so the popup can show newer figures than this button's labels.
	/// </summary>
	private void BringInPopup()
	{
		switch (_purchaseType)
		{
			case PopupTypes.FanbaseIncrease:
				_purchasePanel.SetPurchaseType(StoreManager.PurchaseID.FanbaseIncrease);
				break;
			case PopupTypes.FitnessCamp:
				_purchasePanel.SetPurchaseType(StoreManager.PurchaseID.FitnessCamp);
				break;
			case PopupTypes.MoraleCamp:
				_purchasePanel.SetPurchaseType(StoreManager.PurchaseID.MoraleCamp);
				break;
            case PopupTypes.LuxuryRetreat:
                _purchasePanel.SetPurchaseType(StoreManager.PurchaseID.LuxuryRetreat);
                break;
            case PopupTypes.SquadRehab:
                _purchasePanel.SetPurchaseType(StoreManager.PurchaseID.SquadRehabilitation);
                break;
			case PopupTypes.BillionaireInvestment:
				_purchasePanel.SetPurchaseType(StoreManager.PurchaseID.BillionaireInvestment);
				break;
            case PopupTypes.GlobalInvestment:
                _purchasePanel.SetPurchaseType(StoreManager.PurchaseID.GlobalInvestment);
                break;
			case PopupTypes.LocalInvestment:
				_purchasePanel.SetPurchaseType(StoreManager.PurchaseID.LocalInvestment);
				break;
			case PopupTypes.SupportersInvestment:
				_purchasePanel.SetPurchaseType(StoreManager.PurchaseID.SupportersInvestment);
				break;
			case PopupTypes.CelebrityInvestment:
				_purchasePanel.SetPurchaseType(StoreManager.PurchaseID.CelebrityInvestment);
				break;
            case PopupTypes.ManagerAwayTrip:
                _purchasePanel.SetPurchaseType(StoreManager.PurchaseID.ManagerAwayTrip);
                break;
            case PopupTypes.MultiMillionaireInvestment:
                _purchasePanel.SetPurchaseType(StoreManager.PurchaseID.MultiMillionareInvestment);
                break;
		}

		// Every enum member has a case above, so the popup always receives this button's item
		// before it opens.
		_purchasePanel.BringIn();
	}
}
