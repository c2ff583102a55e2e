/*
 * A confirmation pop-up for either starting a facility construction job or expediting one that is
 * already running. The caller first stores the request with SetUpgradeDetails (type, target level
 * and money cost; it also derives a coin cost and clears expedite mode) or SetExpediteDetails
 * (type only, sets expedite mode), then the panel is brought in. BringIn reads that stored state,
 * checks the club's budget and the user's coins, and fills the texts for the construction type. In
 * expedite mode it also looks up the running job and overwrites cost with an expedite price. The
 * coin and finance buttons then pay, and ProcessUpgrade starts the job, reports it to the stadium
 * panel and dismisses.
 */
using I2.Loc;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FacilitiesUpgradePopUp : BasePanel
{
    public Text titleText;
    public Text upgradeString;
    public Text descString;
    public Text developmentText;
    public Text expediteCostText;
    public Text coinDevCostText;
    public Text notEnoughFundsText;
    public PurchaseCoinsPopUp _coinStore;
    public Button upgradeButton;
    /// <summary>
    /// Assigned only by BringIn in expedite mode, to the club's running job of the chosen type.
    /// FinancePurchasePress passes it to the store, so it is meaningful only after an expedite
    /// BringIn has found a job.
    /// </summary>
    public ConstructionJob job;

    [SerializeField]
    private Stadium_Panel _stadiumPanel;
    /// <summary>
    /// The construction type chosen by the last SetUpgradeDetails or SetExpediteDetails call; it
    /// selects the switch case in BringIn and the branch in ProcessUpgrade.
    /// </summary>
    private ConstructionType upgrade;
    private int upgradeToLevel;
    /// <summary>
    /// cost holds the money cost from SetUpgradeDetails, replaced by the expedite price when an
    /// expedite BringIn runs. _coinCost is the coin price for the upgrade and is not changed by
    /// expedite setup.
    /// </summary>
    private int cost, _coinCost;
    /// <summary>
    /// Chooses between the two modes in BringIn and FinancePurchasePress. SetUpgradeDetails clears
    /// it and SetExpediteDetails sets it, so the last of the two calls decides the mode.
    /// </summary>
    private bool _isExpedite;

    public GameObject _notEnoughFundsDisplay;
    public GameObject _realCosts;
    public GameObject _expediteCosts;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager == true)
        {
            Club myClub = GameController.Instance.GetMyClub();

            // Without a club the method returns after base.BringIn, leaving the texts from the
            // previous showing.
            if (myClub == null)
            {
                return;
            }

            // Affordability is checked only for a normal upgrade. The money button is disabled
            // when cost exceeds the remaining transfer budget; for example, a cost of 2,000,000
            // against a budget of 1,500,000 disables it and shows the funds warning.
            if (_isExpedite == false)
            {
                if (cost > myClub._financeController.GetRemainingTransferBudget(true))
                {
                    upgradeButton.interactable = false;
                    _notEnoughFundsDisplay.gameObject.SetActive(true);
                }
                else
                {
                    upgradeButton.interactable = true;
                    _notEnoughFundsDisplay.gameObject.SetActive(false);
                }

                // Only the colour of the coin price changes here; the coin button is not disabled,
                // and CoinPurchasePressed handles a shortfall by opening the coin store.
                if (DataManager.Instance.CurrentUser.CanAfford(_coinCost))
                {
                    coinDevCostText.color = Color.white;
                }
                else
                {
                    coinDevCostText.color = Color.red;
                }
            }
            else
            {
                // In expedite mode the button is always enabled; whether the price can be paid is
                // decided by the store purchase in FinancePurchasePress.
                upgradeButton.interactable = true;
                coinDevCostText.color = Color.white;
            }

            // Each case follows the same pattern and differs only in the job type looked up, the
            // upgrade text, and the expedite price: stadium uses the StadiumExpedite base price,
            // other types use ConstructionExpedite, and medical and fitness round to 250 instead
            // of 500.
            switch (upgrade)
            {
                case ConstructionType.stadium:

                    if (_isExpedite == true)
                    {                        
                        // FirstOrDefault takes the first running stadium job for the club, or null
                        // when there is none.
                        job = ConstructionController.GetActiveJobsForClub(myClub.ClubID).FirstOrDefault(j => j._jobType == ConstructionType.stadium);

                        // With no running job, or one already expedited, the method returns and
                        // the texts are left as they were.
                        if (job != null && job._expedited == false)
                        {
                            if (titleText != null)
                            {
                                titleText.text = I2.Loc.ScriptLocalization.ExpediteRequest;
                            }


                            if (upgradeString != null)
                            {
                                upgradeString.text = I2.Loc.ScriptLocalization.The_Board;
                            }

                            if (descString != null)
                            {
                                descString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ExpeditingDevelopmentSpeedUp);
                            }

                            // Expedite mode shows only the expedite price group and hides the
                            // money and coin upgrade prices.
                            _realCosts.SetActive(false);
                            _expediteCosts.SetActive(true);

                            if (expediteCostText != null)
                            {
                                // The expedite price is the base price multiplied by the remaining
                                // job duration, rounded by Utils.RoundToIncrement to a step of
                                // 500. It is computed only when the price label exists, so without
                                // that label cost keeps the upgrade value.
                                cost = (int)Utils.RoundToIncrement(StoreManager.GetBasePrice(StoreManager.PurchaseID.StadiumExpedite) * job.GetRemainingJobDuration(), 500);

                                // A result below 500 is raised to 500, so even a nearly finished
                                // job costs at least 500.
                                if (cost < 500)
                                {
                                    cost = 500;
                                }

                                // "#,#" adds group separators for the current culture, so 12500
                                // shows as "12,500".
                                expediteCostText.text = cost.ToString("#,#");
                            }                               
                        }
                        else
                        {
                            return;
                        }

                        // Hides the funds warning in stadium expedite mode, because the budget
                        // check above only runs for normal upgrades.
                        _notEnoughFundsDisplay.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (titleText != null)
                        {
                            titleText.text = I2.Loc.ScriptLocalization.DevelopmentConfirmation;
                        }

                        if (upgradeString != null)
                        {
                            // A normal upgrade shows the target level stored by SetUpgradeDetails.
                            upgradeString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeStadiumToLevel, upgradeToLevel);
                        }

                        if (descString != null)
                        {
                            descString.text = I2.Loc.ScriptLocalization.ThanksForInvestingInUpgrading;
                        }

                        // Normal mode shows the money and coin prices and hides the expedite price
                        // group.
                        _realCosts.SetActive(true);
                        _expediteCosts.SetActive(false);

                        if (developmentText != null && myClub != null)
                        {
                            // Shows the money cost next to the club's remaining transfer budget,
                            // the same figure the button check above compares against.
                            developmentText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.DevelopmentWAvailableFunds, Utils.GetFormattedCurrency(cost), Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget(true)));
                        }

                        if (coinDevCostText != null)
                        {
                            // With "#,#" a coin cost of 0, for example a stadium target equal to
                            // the current tier, displays as an empty string.
                            coinDevCostText.text = _coinCost.ToString("#,#");
                        }
                    }
                    break;

                case ConstructionType.seating:

                    if (_isExpedite == true)
                    {
                        // Same lookup as the stadium case, but the price below uses the general
                        // ConstructionExpedite base price.
                        job = ConstructionController.GetActiveJobsForClub(myClub.ClubID).FirstOrDefault(j => j._jobType == ConstructionType.seating);

                        if (job != null && job._expedited == false)
                        {
                            if (titleText != null)
                            {
                                titleText.text = I2.Loc.ScriptLocalization.ExpediteRequest;
                            }

                            if (upgradeString != null)
                            {
                                upgradeString.text = I2.Loc.ScriptLocalization.The_Board;
                            }

                            if (descString != null)
                            {
                                descString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ExpeditingDevelopmentSpeedUp);
                            }

                            _realCosts.SetActive(false);
                            _expediteCosts.SetActive(true);

                            if (expediteCostText != null)
                            {
                                cost = (int)Utils.RoundToIncrement(StoreManager.GetBasePrice(StoreManager.PurchaseID.ConstructionExpedite) * job.GetRemainingJobDuration(), 500);

                                if (cost < 500)
                                {
                                    cost = 500;
                                }

                                expediteCostText.text = cost.ToString("#,#");
                            }
                        }
                        else
                        {
                            return;
                        }                       
                    }
                    else
                    {
                        if (titleText != null)
                        {
                            titleText.text = I2.Loc.ScriptLocalization.DevelopmentConfirmation;
                        }

                        if (upgradeString != null)
                        {
                            // Seating shows the capacity given by Club.GetCapacity for the current
                            // stadium tier and the target seating level, rather than the level
                            // number.
                            upgradeString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeSeatingCapacity, Club.GetCapacity(myClub.GetStadiumTier(), upgradeToLevel));
                        }

                        if (descString != null)
                        {
                            descString.text = I2.Loc.ScriptLocalization.ThanksForInvestingInUpgrading;
                        }

                        _realCosts.SetActive(true);
                        _expediteCosts.SetActive(false);

                        if (developmentText != null && myClub != null)
                        {
                            developmentText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.DevelopmentWAvailableFunds, Utils.GetFormattedCurrency(cost), Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget(true)));
                        }

                        if (coinDevCostText != null)
                        {
                            coinDevCostText.text = _coinCost.ToString("#,#");
                        }
                    }
                    break;

                case ConstructionType.facilities:

                    if (_isExpedite == true)
                    {
                        job = ConstructionController.GetActiveJobsForClub(myClub.ClubID).FirstOrDefault(j => j._jobType == ConstructionType.facilities);

                        if (job != null && job._expedited == false)
                        {
                            if (titleText != null)
                            {
                                titleText.text = I2.Loc.ScriptLocalization.ExpediteRequest;
                            }

                            if (upgradeString != null)
                            {
                                upgradeString.text = I2.Loc.ScriptLocalization.The_Board;
                            }

                            if (descString != null)
                            {
                                descString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ExpeditingDevelopmentSpeedUp);
                            }

                            _realCosts.SetActive(false);
                            _expediteCosts.SetActive(true);

                            if (expediteCostText != null)
                            {
                                cost = (int)Utils.RoundToIncrement(StoreManager.GetBasePrice(StoreManager.PurchaseID.ConstructionExpedite) * job.GetRemainingJobDuration(), 500);

                                if (cost < 500)
                                {
                                    cost = 500;
                                }

                                expediteCostText.text = cost.ToString("#,#");
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (titleText != null)
                        {
                            titleText.text = I2.Loc.ScriptLocalization.DevelopmentConfirmation;
                        }

                        if (upgradeString != null)
                        {
                            // Facilities, training ground, academy, medical and fitness show the
                            // plain target level with their own localized text.
                            upgradeString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeStadiumFacilitiesLevel, upgradeToLevel);
                        }

                        if (descString != null)
                        {
                            descString.text = I2.Loc.ScriptLocalization.ThanksForInvestingInUpgrading;
                        }

                        _realCosts.SetActive(true);
                        _expediteCosts.SetActive(false);

                        if (developmentText != null && myClub != null)
                        {
                            developmentText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.DevelopmentWAvailableFunds, Utils.GetFormattedCurrency(cost), Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget(true)));
                        }

                        if (coinDevCostText != null)
                        {
                            coinDevCostText.text = _coinCost.ToString("#,#");
                        }
                    }
                    break;

                case ConstructionType.trainingGround:

                    if (_isExpedite == true)
                    {
                        job = ConstructionController.GetActiveJobsForClub(myClub.ClubID).FirstOrDefault(j => j._jobType == ConstructionType.trainingGround);

                        if (job != null && job._expedited == false)
                        {
                            if (titleText != null)
                            {
                                titleText.text = I2.Loc.ScriptLocalization.ExpediteRequest;
                            }

                            if (upgradeString != null)
                            {
                                upgradeString.text = I2.Loc.ScriptLocalization.The_Board;
                            }

                            if (descString != null)
                            {
                                descString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ExpeditingDevelopmentSpeedUp);
                            }

                            _realCosts.SetActive(false);
                            _expediteCosts.SetActive(true);

                            if (expediteCostText != null)
                            {
                                cost = (int)Utils.RoundToIncrement(StoreManager.GetBasePrice(StoreManager.PurchaseID.ConstructionExpedite) * job.GetRemainingJobDuration(), 500);

                                if (cost < 500)
                                {
                                    cost = 500;
                                }

                                expediteCostText.text = cost.ToString("#,#");
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (titleText != null)
                        {
                            titleText.text = I2.Loc.ScriptLocalization.DevelopmentConfirmation;
                        }

                        if (upgradeString != null)
                        {
                            upgradeString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeTrainingGroundLevel, upgradeToLevel);
                        }

                        if (descString != null)
                        {
                            descString.text = I2.Loc.ScriptLocalization.ThanksForInvestingInUpgrading;
                        }

                        _realCosts.SetActive(true);
                        _expediteCosts.SetActive(false);

                        if (developmentText != null && myClub != null)
                        {
                            developmentText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.DevelopmentWAvailableFunds, Utils.GetFormattedCurrency(cost), Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget(true)));
                        }

                        if (coinDevCostText != null)
                        {
                            coinDevCostText.text = _coinCost.ToString("#,#");
                        }
                    }
                    break;

                case ConstructionType.academy:

                    if (_isExpedite == true)
                    {
                        job = ConstructionController.GetActiveJobsForClub(myClub.ClubID).FirstOrDefault(j => j._jobType == ConstructionType.academy);

                        if (job != null && job._expedited == false)
                        {
                            if (titleText != null)
                            {
                                titleText.text = I2.Loc.ScriptLocalization.ExpediteRequest;
                            }

                            if (upgradeString != null)
                            {
                                upgradeString.text = I2.Loc.ScriptLocalization.The_Board;
                            }

                            if (descString != null)
                            {
                                descString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ExpeditingDevelopmentSpeedUp);
                            }

                            _realCosts.SetActive(false);
                            _expediteCosts.SetActive(true);

                            if (expediteCostText != null)
                            {
                                cost = (int)Utils.RoundToIncrement(StoreManager.GetBasePrice(StoreManager.PurchaseID.ConstructionExpedite) * job.GetRemainingJobDuration(), 500);

                                if (cost < 500)
                                {
                                    cost = 500;
                                }

                                expediteCostText.text = cost.ToString("#,#");
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (titleText != null)
                        {
                            titleText.text = I2.Loc.ScriptLocalization.DevelopmentConfirmation;
                        }

                        if (upgradeString != null)
                        {
                            upgradeString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeAcademyLevel, upgradeToLevel);
                        }

                        if (descString != null)
                        {
                            descString.text = I2.Loc.ScriptLocalization.ThanksForInvestingInUpgrading;
                        }

                        _realCosts.SetActive(true);
                        _expediteCosts.SetActive(false);

                        if (developmentText != null && myClub != null)
                        {
                            developmentText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.DevelopmentWAvailableFunds, Utils.GetFormattedCurrency(cost), Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget(true)));
                        }

                        if (coinDevCostText != null)
                        {
                            coinDevCostText.text = _coinCost.ToString("#,#");
                        }
                    }
                    break;

                case ConstructionType.medical:

                    if (_isExpedite == true)
                    {
                        job = ConstructionController.GetActiveJobsForClub(myClub.ClubID).FirstOrDefault(j => j._jobType == ConstructionType.medical);

                        if (job != null && job._expedited == false)
                        {
                            if (titleText != null)
                            {
                                titleText.text = I2.Loc.ScriptLocalization.ExpediteRequest;
                            }

                            if (upgradeString != null)
                            {
                                upgradeString.text = I2.Loc.ScriptLocalization.The_Board;
                            }

                            if (descString != null)
                            {
                                descString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ExpeditingDevelopmentSpeedUp);
                            }

                            _realCosts.SetActive(false);
                            _expediteCosts.SetActive(true);

                            if (expediteCostText != null)
                            {
                                // Medical and fitness round the expedite price to steps of 250
                                // with a minimum of 250, half the step used by the other types.
                                cost = (int)Utils.RoundToIncrement(StoreManager.GetBasePrice(StoreManager.PurchaseID.ConstructionExpedite) * job.GetRemainingJobDuration(), 250);
                                
                                if (cost < 250)
                                {
                                    cost = 250;
                                }

                                expediteCostText.text = cost.ToString("#,#");
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (titleText != null)
                        {
                            titleText.text = I2.Loc.ScriptLocalization.DevelopmentConfirmation;
                        }

                        if (upgradeString != null)
                        {
                            upgradeString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeMedicalLevel, upgradeToLevel);
                        }

                        if (descString != null)
                        {
                            descString.text = I2.Loc.ScriptLocalization.ThanksForInvestingInUpgrading;
                        }

                        _realCosts.SetActive(true);
                        _expediteCosts.SetActive(false);

                        if (developmentText != null && myClub != null)
                        {
                            developmentText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.DevelopmentWAvailableFunds, Utils.GetFormattedCurrency(cost), Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget(true)));
                        }

                        if (coinDevCostText != null)
                        {
                            coinDevCostText.text = _coinCost.ToString("#,#");
                        }
                    }
                    break;

                case ConstructionType.fitness:
                    if (_isExpedite == true)
                    {
                        job = ConstructionController.GetActiveJobsForClub(myClub.ClubID).FirstOrDefault(j => j._jobType == ConstructionType.fitness);

                        if (job != null && job._expedited == false)
                        {
                            if (titleText != null)
                            {
                                titleText.text = I2.Loc.ScriptLocalization.ExpediteRequest;
                            }

                            if (upgradeString != null)
                            {
                                upgradeString.text = I2.Loc.ScriptLocalization.The_Board;
                            }

                            if (descString != null)
                            {
                                descString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.ExpeditingDevelopmentSpeedUp);
                            }

                            _realCosts.SetActive(false);
                            _expediteCosts.SetActive(true);

                            if (expediteCostText != null)
                            {
                                // Same 250 step and minimum as the medical case.
                                cost = (int)Utils.RoundToIncrement(StoreManager.GetBasePrice(StoreManager.PurchaseID.ConstructionExpedite) * job.GetRemainingJobDuration(), 250);

                                if (cost < 250)
                                {
                                    cost = 250;
                                }

                                expediteCostText.text = cost.ToString("#,#");
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (titleText != null)
                        {
                            titleText.text = I2.Loc.ScriptLocalization.DevelopmentConfirmation;
                        }

                        if (upgradeString != null)
                        {
                            upgradeString.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeFitnessLevel, upgradeToLevel);
                        }

                        if (descString != null)
                        {
                            descString.text = I2.Loc.ScriptLocalization.ThanksForInvestingInUpgrading;
                        }

                        _realCosts.SetActive(true);
                        _expediteCosts.SetActive(false);

                        if (developmentText != null && myClub != null)
                        {
                            developmentText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.DevelopmentWAvailableFunds, Utils.GetFormattedCurrency(cost), Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget(true)));
                        }

                        if (coinDevCostText != null)
                        {
                            coinDevCostText.text = _coinCost.ToString("#,#");
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Stores the request for a normal upgrade. The money cost is taken as given, and the coin cost
    /// is derived from the target level.
    /// </summary>
    public void SetUpgradeDetails(ConstructionType upgradeType, int newLevel, int totalCost, bool isForExpedite = false)
    {
        upgradeToLevel = newLevel;
        upgrade = upgradeType;
        cost = totalCost;

        // For the stadium, the coin cost is the StadiumUpgrade base price times the number of
        // tiers jumped; going from tier 2 to 3 costs one base price. Other types cost (newLevel +
        // 1) × 5000 × the user's store multiplier, so level 2 with multiplier 1 costs 15000.
        if (upgradeType == ConstructionType.stadium)
        {
            Club myClub = GameController.Instance.GetMyClub();            
            _coinCost = StoreManager.GetBasePrice(StoreManager.PurchaseID.StadiumUpgrade) *
                (newLevel - myClub.GetStadiumTier());
        }
        else
        {
            _coinCost = (newLevel + 1) * 5000 * DataManager.Instance.CurrentUser.GetStoreMultiplier();            
        }

        // Clears expedite mode so that a previous SetExpediteDetails call does not carry over into
        // this request.
        _isExpedite = false;
    }

    /// <summary>
    /// Stores only the type and sets expedite mode. cost, upgradeToLevel and _coinCost keep their
    /// earlier values until BringIn computes the expedite price.
    /// </summary>
    public void SetExpediteDetails(ConstructionType upgradeType)
    {
        upgrade = upgradeType;
        _isExpedite = true;
    }

    public void CoinPurchasePressed()
    {        
        // SpendCoins is used as the check and the deduction in one call. On success the upgrade
        // starts; otherwise the buy-coins panel opens and this pop-up stays open.
        if (DataManager.Instance.CurrentUser.SpendCoins(_coinCost))
        {
            ProcessUpgrade();
        }
        else
        {
            PanelManager.Instance.ShowBuyCoinsPanel(true);
        }
    }

    public void FinancePurchasePress()
    {
        Club myClub = GameController.Instance.GetMyClub();

        // Expediting goes through StoreManager.PurchaseExpeditedConstruction with the job and
        // price set by BringIn, so BringIn must have found a job first. On success the stadium
        // panel is told and the pop-up closes; on failure the buy-coins panel opens, as for a
        // failed coin purchase.
        if (_isExpedite == true)
        {           
            if (StoreManager.PurchaseExpeditedConstruction(job, cost) == true)
            {
                _stadiumPanel.JobExpedited();
                Dismiss();
            }
            else
            {
                PanelManager.Instance.ShowBuyCoinsPanel(true);
            }
        }
        else
        {
            // The budget is checked again at press time; if it is too low now, the pop-up closes
            // without spending anything.
            if (cost > myClub._financeController.GetRemainingTransferBudget(true))
            {
                Dismiss();
            }
            else
            {
                // Funds are taken before the job is created; ProcessUpgrade itself charges
                // nothing.
                myClub._financeController.SpendDevFunds(cost);
                ProcessUpgrade();
            }
        }
    }

    /// <summary>
    /// Called by both payment paths once they have paid. It creates the construction job for the
    /// stored type and target level, hands it to the stadium panel, and closes the pop-up.
    /// </summary>
    public void ProcessUpgrade()
    {
        var myClub = GameController.Instance.GetMyClub();

        if (upgrade == ConstructionType.stadium)
        {
            ConstructionJob job = ConstructionController.BeginNewConstructionJob(myClub, upgrade, (sbyte)upgradeToLevel, cost);

            _stadiumPanel.JobStarted(job);

            // A stadium upgrade extends the user's contract by one and sends a board mail, but
            // only outside any-club mode and only for a club that is not custom.
            if (DataManager.Instance.CurrentUser.playingAnyClubMode == false && myClub.IsCustomClub() == false)
            {
                DataManager.Instance.CurrentUser.ExtendContract(1);
                MailManager.AddMail(Mail.MailType.StadiumUpgradeNewContract, I2.Loc.ScriptLocalization.The_Board, 7);
            }
        }
        else if (upgrade == ConstructionType.seating)
        {
            // Seating also passes false and the number of seating tiers being added; moving from
            // tier 2 to 4 passes 2.
            ConstructionJob job = ConstructionController.BeginNewConstructionJob(myClub, upgrade, (sbyte)upgradeToLevel, cost, false, upgradeToLevel - myClub.GetSeatingTier());

            _stadiumPanel.JobStarted(job);
        }
        else
        {
            ConstructionJob job = ConstructionController.BeginNewConstructionJob(myClub, upgrade, (sbyte)upgradeToLevel, cost);

            _stadiumPanel.JobStarted(job);
        }
		// Runs after every branch, so the pop-up always closes once a job has been started.
		Dismiss();
    }

}
