/*
 * Coin purchases are static calls: each prices its item, mostly as a base price times the user's
 * store multiplier, spends through CSDUser.SpendCoins and applies its effect only when that
 * succeeds. Real-money products are registered with Unity IAP in Awake. InitiatePurchase holds one
 * completion callback, and ProcessPurchase or OnPurchaseFailed reports the outcome through
 * PurchaseFinished. The instance is one persistent object, created on first access if none exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

// The game's store. Coin purchases are priced and paid from the user's coin balance (CSDUser); each returns false
// when the coins run short, and its callers then offer the coin packs. The coin packs and coaching badges are
// real-money products, sold through Unity IAP.
public class StoreManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// The member names double as localization keys: GetPurchaseData looks up the name, the name
    /// plus "Desc" and the name plus "Info".
    /// </summary>
    public enum PurchaseID
    {
        FitnessCamp,
        MoraleCamp,
        LuxuryRetreat,
        SquadRehabilitation,
        PRCampaign,
        FanbaseIncrease,
        BillionaireInvestment,
        GlobalInvestment,
        LocalInvestment,
        SupportersInvestment,
        CelebrityInvestment,
        MultiMillionareInvestment,
        ManagerAwayTrip,
        LuxuryStay,
        AgentBribe,
        PotentialReport,
        RetrainPlayerFirstPos,
        RetrainPlayerSecondPos,
        SpeedUpScout,
        StadiumExpedite,
        ConstructionExpedite,
        StadiumUpgrade,
        PlayerFitnessProgram,
        StadiumAdvertisingPush
    }

    public class CurrencyPurchase
    {
        public PurchaseID _type;
        public string _name;
        public string _description;
        public string _info;

        /// <summary>
        /// The price is computed on each call, so it follows the store multiplier of that moment,
        /// not the one at creation.
        /// </summary>
        public int GetPrice()
        {
            return GetBasePrice(_type);
        }
    }

    // coins, before the store multiplier of the user's balance (as Utils.GetAgentCost prices the agents)
    private static readonly Dictionary<PurchaseID, int> _basePrices = new Dictionary<PurchaseID, int>
    {
        { PurchaseID.FitnessCamp, 5000 },
        { PurchaseID.MoraleCamp, 5000 },
        { PurchaseID.LuxuryRetreat, 8000 },
        { PurchaseID.SquadRehabilitation, 8000 },
        { PurchaseID.PRCampaign, 5000 },
        { PurchaseID.FanbaseIncrease, 10000 },
        { PurchaseID.BillionaireInvestment, 100000 },
        { PurchaseID.GlobalInvestment, 40000 },
        { PurchaseID.LocalInvestment, 10000 },
        { PurchaseID.SupportersInvestment, 15000 },
        { PurchaseID.CelebrityInvestment, 25000 },
        { PurchaseID.MultiMillionareInvestment, 60000 },
        { PurchaseID.ManagerAwayTrip, 5000 },
        { PurchaseID.LuxuryStay, 5000 },
        { PurchaseID.AgentBribe, 2500 },
        { PurchaseID.PotentialReport, 1000 },
        { PurchaseID.RetrainPlayerFirstPos, 5000 },
        { PurchaseID.RetrainPlayerSecondPos, 2500 },
        { PurchaseID.SpeedUpScout, 1000 },
        { PurchaseID.StadiumExpedite, 100 },
        { PurchaseID.ConstructionExpedite, 50 },
        { PurchaseID.StadiumUpgrade, 25000 },
        { PurchaseID.PlayerFitnessProgram, 2500 },
        { PurchaseID.StadiumAdvertisingPush, 5000 }
    };

    /// <summary>
    /// Any id found here is applied through ClubInvestment, and MakeCurrencyPurchase returns before
    /// its switch.
    /// </summary>
    private static readonly Dictionary<PurchaseID, FinanceController.InvestmentType> _investments = new Dictionary<PurchaseID, FinanceController.InvestmentType>
    {
        { PurchaseID.BillionaireInvestment, FinanceController.InvestmentType.Billionaire },
        { PurchaseID.GlobalInvestment, FinanceController.InvestmentType.Global },
        { PurchaseID.LocalInvestment, FinanceController.InvestmentType.Local },
        { PurchaseID.SupportersInvestment, FinanceController.InvestmentType.Supporters },
        { PurchaseID.CelebrityInvestment, FinanceController.InvestmentType.Celebrity },
        { PurchaseID.MultiMillionareInvestment, FinanceController.InvestmentType.MultiMillionaire }
    };

    // the real-money products, as CSDUser.Initialise awards them: coins per pack, coaching level per badge
    private static readonly Dictionary<string, int> _coinPacks = new Dictionary<string, int>
    {
        { "CoinPack1", 5000 }, { "CoinPack2", 8000 }, { "CoinPack3", 15000 }, { "CoinPack4", 40000 }, { "CoinPack5", 100000 }
    };
    /// <summary>
    /// Several badges share a level, so either badge of a pair gives the same level.
    /// </summary>
    private static readonly Dictionary<string, int> _badges = new Dictionary<string, int>
    {
        { "Uefa2", 2 }, { "UefaB", 3 }, { "UefaA", 4 }, { "UefaAD", 4 }, { "UefaPro", 5 }, { "UefaProD", 5 }, { "UefaProCon", 6 }, { "UefaProConD", 6 }
    };

    private static StoreManager _instance;

    private IStoreController _storeController;
    private IExtensionProvider _storeExtensions;
    /// <summary>
    /// Set by InitiatePurchase and taken by PurchaseFinished; null when no purchase is waiting.
    /// </summary>
    private Callback<bool> _purchaseCallback;

    /// <summary>
    /// When no instance exists yet, one is created on a new GameObject; its Awake makes it
    /// persistent and starts the IAP setup.
    /// </summary>
    public static StoreManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("StoreManager").AddComponent<StoreManager>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);

        // Coin packs are registered as consumables, which can be bought repeatedly, and badges as
        // non-consumables, which are owned once.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string productId in _coinPacks.Keys)
        {
            builder.AddProduct(productId, ProductType.Consumable);
        }
        foreach (string productId in _badges.Keys)
        {
            builder.AddProduct(productId, ProductType.NonConsumable);
        }
        // Initialization completes later; until OnInitialized arrives, _storeController stays null
        // and InitiatePurchase reports failure straight away.
        UnityPurchasing.Initialize(this, builder);
    }

    #region Coin purchases
    public static int GetBasePrice(PurchaseID id)
    {
        // For example, AgentBribe at 2500 with a multiplier of 2 costs 5000 coins.
        return _basePrices[id] * DataManager.Instance.CurrentUser.GetStoreMultiplier();
    }

    public static CurrencyPurchase GetPurchaseData(PurchaseID id)
    {
        CurrencyPurchase purchase = new CurrencyPurchase();
        purchase._type = id;
        purchase._name = I2.Loc.LocalizationManager.GetTranslation(id.ToString());
        purchase._description = I2.Loc.LocalizationManager.GetTranslation(id + "Desc");
        purchase._info = I2.Loc.LocalizationManager.GetTranslation(id + "Info");
        return purchase;
    }

    /// <summary>
    /// Returns false only when the coins run short, and then nothing else changes.
    /// </summary>
    public static bool MakeCurrencyPurchase(CurrencyPurchase purchase)
    {
        // The coins are taken before the club is checked, so with no club loaded the purchase
        // still costs its price and returns true.
        if (!DataManager.Instance.CurrentUser.SpendCoins(purchase.GetPrice()))
        {
            return false;
        }

        // the callers follow up with their messages; the purchases they leave to the store take effect here
        Club club = GameController.Instance.GetMyClub();
        if (club == null)
        {
            return true;
        }
        FinanceController.InvestmentType investment;
        if (_investments.TryGetValue(purchase._type, out investment))
        {
            club._financeController.ClubInvestment(investment);
            return true;
        }
        // An id with no case below, such as SpeedUpScout or StadiumUpgrade, only costs the coins
        // here.
        switch (purchase._type)
        {
            case PurchaseID.FitnessCamp:
                club._squadController.SendPlayersToFitnessCamp();
                break;
            case PurchaseID.MoraleCamp:
                club._squadController.BoostSquadMorale();
                break;
            case PurchaseID.LuxuryRetreat:
                club._squadController.MaxSquadMorale();
                club._staffController.MaxStaffMorale();
                break;
            case PurchaseID.SquadRehabilitation:
                foreach (Player player in club._squadController.GetInjuredPlayers())
                {
                    player.HalfDaysToRecovery();
                }
                break;
            case PurchaseID.PRCampaign:
                DataManager.Instance.CurrentUser.BoostReputation();
                break;
            case PurchaseID.FanbaseIncrease:
                club.AdjustFanbaseByPercentage(1.05f);
                break;
            case PurchaseID.ManagerAwayTrip:
            // Both ids set the manager's morale to 100; a club without a manager still pays.
            case PurchaseID.LuxuryStay:
                Staff manager = club.GetStaffMember(StaffType.Manager);
                if (manager != null)
                {
                    manager.Morale = 100f;
                }
                break;
            case PurchaseID.StadiumExpedite:
                ConstructionController.ExpediteConstruction(club.ClubID, ConstructionType.stadium);
                break;
        }
        return true;
    }

    public static bool PurchasePotentialReport(Player player)
    {
        // PotentialScouted runs only after a successful spend; a short balance leaves the player
        // unchanged.
        if (!DataManager.Instance.CurrentUser.SpendCoins(GetBasePrice(PurchaseID.PotentialReport)))
        {
            return false;
        }
        player.PotentialScouted();
        return true;
    }

    public static int GetPlayerRehabPrice(Player player)
    {
        // Days left are raised to at least 1, so a recovered player still costs 100 coins per
        // multiplier unit; 6 days at multiplier 2 cost 6 × 100 × 2 = 1200 coins.
        return Mathf.Max(1, player.GetEstimatedDaysLeftUntilRecovery()) * 100 * DataManager.Instance.CurrentUser.GetStoreMultiplier();
    }

    public static bool PurchasePlayerRehab(Player player)
    {
        if (!DataManager.Instance.CurrentUser.SpendCoins(GetPlayerRehabPrice(player)))
        {
            return false;
        }
        player.HalfDaysToRecovery();
        return true;
    }

    // the course raises the rating when it ends (the StaffTrainingComplete message), so only the coins are taken here
    public static int GetStaffTrainingPrice(Staff staff)
    {
        // Integer division steps the price every 10 rating points: rating 47 gives 47 / 10 + 1 =
        // 5, so 5000 coins at multiplier 1, and every rating from 40 to 49 costs the same.
        return (staff.Rating / 10 + 1) * 1000 * DataManager.Instance.CurrentUser.GetStoreMultiplier();
    }

    public static bool PurchaseStaffTraining(Staff staff)
    {
        return DataManager.Instance.CurrentUser.SpendCoins(GetStaffTrainingPrice(staff));
    }

    /// <summary>
    /// The coin cost comes from the caller and is not scaled by the store multiplier here.
    /// </summary>
    public static bool PurchaseExpeditedConstruction(ConstructionJob job, int coinCost)
    {
        if (!DataManager.Instance.CurrentUser.SpendCoins(coinCost))
        {
            return false;
        }
        job.Expedite();
        return true;
    }

    // the caller shortens the search (TransferMarket.OptimizeScoutSearch)
    public static bool PurchaseExpeditedScoutSearch(PlayingPosition position)
    {
        return DataManager.Instance.CurrentUser.SpendCoins(GetBasePrice(PurchaseID.SpeedUpScout));
    }

    public static bool HireAgent(int agentIndex)
    {
        if (!DataManager.Instance.CurrentUser.SpendCoins(Utils.GetAgentCost(agentIndex)))
        {
            return false;
        }
        DataManager.Instance.CurrentUser.SetAgent(agentIndex);
        return true;
    }

    public static bool PurchasePlayerFitnessProgram(Player player)
    {
        if (!DataManager.Instance.CurrentUser.SpendCoins(GetBasePrice(PurchaseID.PlayerFitnessProgram)))
        {
            return false;
        }
        // Fitness is set straight to 100 whatever its current value.
        player.Fitness = 100f;
        return true;
    }

    // the caller brings in the new advertising offers
    public static bool PurchaseAdvertisingPush()
    {
        return DataManager.Instance.CurrentUser.SpendCoins(GetBasePrice(PurchaseID.StadiumAdvertisingPush));
    }
    #endregion

    #region Real-money products (Unity IAP)
    /// <summary>
    /// One callback is held at a time; a new call replaces any pending one, and without an
    /// initialized store the callback gets false at once.
    /// </summary>
    public void InitiatePurchase(string productId, Callback<bool> onComplete)
    {
        _purchaseCallback = onComplete;
        if (_storeController != null)
        {
            _storeController.InitiatePurchase(productId);
        }
        else
        {
            PurchaseFinished(false);
        }
    }

    public void RestorePurchases()
    {
        if (_storeExtensions != null)
        {
            // Uses the Apple store extension; the result is only written to the log, and restored
            // products come back through ProcessPurchase.
            _storeExtensions.GetExtension<IAppleExtensions>().RestoreTransactions(result => Debug.Log("Purchases restored: " + result));
        }
    }

    /// <summary>
    /// Called by Unity IAP once the products are registered; from here InitiatePurchase can reach
    /// the store.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        _storeController = controller;
        _storeExtensions = extensions;
    }

    // the store has been paid: award the product, or leave it for CSDUser.Initialise when no user is loaded yet
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        string productId = e.purchasedProduct.definition.id;
        CSDUser user = DataManager.Instance != null ? DataManager.Instance.CurrentUser : null;
        int amount;
        if (user == null)
        {
            // The purchase is still reported as paid and completed, so the store does not deliver
            // it again.
            CSDUser.AddUnawardedPurchase(productId);
        }
        else if (_coinPacks.TryGetValue(productId, out amount))
        {
            user.AddCoins(amount, true);
        }
        else if (_badges.TryGetValue(productId, out amount))
        {
            user.UpgradeToLevel(amount);
        }
        PurchaseFinished(true);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase not made: " + failureReason);
        PurchaseFinished(false);
    }

    private void PurchaseFinished(bool paid)
    {
        // The field is cleared before the call, so a callback that starts another purchase keeps
        // its new callback, and a second report for the same purchase finds nothing.
        Callback<bool> callback = _purchaseCallback;
        _purchaseCallback = null;
        if (callback != null)
        {
            callback(paid);
        }
    }
    #endregion
}
