/*
 * Suggests up to two positions a player could be retrained into. It shows each with a projected
 * rating and a price, and charges for the one the user picks. GetPotentialPositions scores
 * candidate positions from the player's defending, midfielding and averaged attacking/finishing
 * skills. It scores once on the player's own side of the pitch (wide or central) for option 2, and
 * once on the other side for option 1, storing the picks in op2 and op1. It must run before either
 * press handler, because each handler reads its stored pick, attempts the matching store purchase,
 * starts a retraining timer, saves and raises retrainTriggered.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerRetraining_Popup : BasePanel
{
    public Player _player;
    public Text _posOption1;
    public Text _posRating1;
    public Image _bgOption1;
    public Text _priceOption1;
    public Text _posOption2;
    public Text _posRating2;
    public Image _bgOption2;
    public Text _priceOption2;
    public GameObject _option2;

    /// <summary>
    /// Raised after a successful retraining purchase, once the timer is added and the save
    /// requested; the handlers null-check it so nothing breaks when there are no subscribers.
    /// </summary>
    public static event System.Action retrainTriggered;

    /// <summary>
    /// Positions picked for each button by GetPotentialPositions; op1 falls back to the player's
    /// current position when no cross-side option is offered.
    /// </summary>
    PlayingPosition op1;
    PlayingPosition op2;

    public void GetPotentialPositions(Player player)
    {

        _player = player;

        //Defence, Midfield, Attack
        float[] width = { 8, 14, 19 };
        // Each value is a point along the pitch used to weight the three skills; index order
        // matches the switches below (width: FB, WM, WF; central: CB, CDM, CM, CAM, CF).
        float[] central = { 6, 12, 14, 16, 21 };
        float[] fitness = new float[7];
        float biggestFit = 0;
        int fitInd = 0;

        float defence = player.Defending; //Player skills.
        float midfield = player.Midfielding;
        float attack = ((player.Attacking + player.Finishing) / 2);

        // The strongest skill loses 5 and its neighbours gain 3, e.g. defence 70, midfield 60,
        // attack 50 becomes 65, 63, 50; if the top skills tie there is no strict maximum and
        // nothing changes.
        if (defence > midfield && defence > attack)
        {
            defence -= 5;
            midfield += 3;
        }
        else if (midfield > defence && midfield > attack)
        {
            midfield -= 5;
            defence += 3;
            attack += 3;
        }
        else if (attack > midfield && attack > defence)
        {
            attack -= 5;
            midfield += 3;
        }
        //Is the current position a wide one?
        bool isWidth = false;
        if (player.Position == PlayingPosition.FB
            || player.Position == PlayingPosition.WM
            || player.Position == PlayingPosition.WF)
        {
            isWidth = true;
        }
        if (isWidth)
        {
            for (int c = 0; c < width.Length; c++)
            {

                // For a point v the weights reduce to 3 - min(2.85, 1.135^max(v-7,0)) for defence,
                // 4 - min(3.8, 1.28^|14-v|) for midfield and 3 - min(2.75, 1.135^max(21-v,0)) for
                // attack. For v = 14 they are about 0.575, 3 and 0.575, so fit = (0.575d + 3m +
                // 0.575a) / 4.15.
                float stdDefLimit = 2 - (Mathf.Min(2.85f, Mathf.Pow(1.135f, Mathf.Max(width[c] - 7, 0)))-1);
                float stdMidLimit = 3 - (Mathf.Min(3.8f, Mathf.Pow(1.28f, Mathf.Max(Mathf.Abs(14 - width[c]), 0)))-1);
                float stdAtkLimit = 2 - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28 - (width[c] + 7), 0))) - 1);
                float stdTotalLimit = stdDefLimit + stdMidLimit + stdAtkLimit;
                float fit = ((stdDefLimit * defence) + (stdMidLimit * midfield) + (stdAtkLimit * attack)) / stdTotalLimit;
                fitness[c] = fit +2; //Add to account for retraining penalty
                // The strict comparison keeps the earliest index on ties; if no fit exceeds zero,
                // fitInd stays 0 and the first position of the side is used.
                if (fit > biggestFit)
                {
                    biggestFit = fit;
                    fitInd = c;
                }
            }
        }
        else
        {
            for (int c = 0; c < central.Length; c++)
            {

                // For CB (v = 6) the defence exponent clamps to 0 and the other two terms hit
                // their caps, giving weights 2, 0.2 and 0.25, so fit = (2d + 0.2m + 0.25a) / 2.45.
                float stdDefLimit = 2 - (Mathf.Min(2.85f, Mathf.Pow(1.135f, Mathf.Max(central[c] - 7,0))) - 1);
                float stdMidLimit = 3 - (Mathf.Min(3.8f, Mathf.Pow(1.28f, Mathf.Max(Mathf.Abs(14 - central[c]), 0)))-1);
                float stdAtkLimit = 2 - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28 - (central[c] + 7), 0))) - 1);
                float stdTotalLimit = stdDefLimit + stdMidLimit + stdAtkLimit;
                float fit = ((stdDefLimit * defence) + (stdMidLimit * midfield) + (stdAtkLimit * attack)) / stdTotalLimit;
                fitness[c] = fit + 2; //Add to account for retraining penalty
                if (fit > biggestFit)
                {
                    biggestFit = fit;
                    fitInd = c;
                }
            }

        }
        PlayingPosition bestFitAfter = player.Position;

        if (!isWidth)
        {
            // Every matched case adds the same 2-point allowance, so the rating shown is the best
            // fit plus 2.
            switch (fitInd) //Assign a position
            {
                case 0:
                    biggestFit += 2;
                    bestFitAfter = PlayingPosition.CB;
                    break;
                case 1:
                    bestFitAfter = PlayingPosition.CDM;
                    biggestFit += 2;
                    break;
                case 2:
                    biggestFit += 2;
                    bestFitAfter = PlayingPosition.CM;
                    break;
                case 3:
                    biggestFit += 2;
                    bestFitAfter = PlayingPosition.CAM;
                    break;
                case 4:
                    biggestFit += 2;
                    bestFitAfter = PlayingPosition.CF;
                    break;
            }
        }
        else
        {
         
            switch (fitInd) //Assign a position
            {
                case 0:
                    biggestFit += 2;
                    bestFitAfter = PlayingPosition.FB;
                    break;
                case 1:
                    bestFitAfter = PlayingPosition.WM;
                    biggestFit += 2;
                    break;
                case 2:
                    biggestFit += 2;
                    bestFitAfter = PlayingPosition.WF;           
                    break;

            }

        }

        // Option 2 is offered only if the best same-side position differs from the current one and
        // its rating is below the player's Overall; otherwise the second button is hidden.
        if (bestFitAfter != player.Position && biggestFit < player.Overall)
        {
            op2 = bestFitAfter;
            _option2.SetActive(true);
            _posOption2.text = bestFitAfter.ToString();
            // Rounded down, so a rating of 71.8 shows as 71.
            _posRating2.text = Mathf.Floor(biggestFit).ToString();
            _bgOption2.color = Utils.GetRoleColour(GetRole(bestFitAfter));
            // The price label is optional; the position and rating are still shown without it.
            if(_priceOption2 != null)
            {
                _priceOption2.text = StoreManager.GetBasePrice(StoreManager.PurchaseID.RetrainPlayerSecondPos).ToString();
            }
        }
        else
        {
            _option2.SetActive(false);
        }

        // Second pass scores the opposite side of the pitch using raw skills each reduced by 2,
        // with no strongest-skill adjustment, so a wide player is scored against central positions
        // and vice versa.
        defence = player.Defending - 2; //Player skills.
        midfield = player.Midfielding - 2;
        attack = ((player.Attacking+player.Finishing) / 2) - 2;
        //Try the other side of the pitch
        isWidth = !isWidth;
        biggestFit = 0;
        // Starting at -1 means the switches below match nothing unless some fit is above zero, in
        // which case bestFitAfter stays the current position and option 1 is not offered.
        fitInd = -1;

        if (isWidth)
        {
            for (int c = 0; c < width.Length; c++)
            {

                float stdDefLimit = 2 - (Mathf.Min(2.85f, Mathf.Pow(1.135f, Mathf.Max(width[c] - 7, 0))) - 1);
                float stdMidLimit = 3 - (Mathf.Min(3.8f, Mathf.Pow(1.28f, Mathf.Max(Mathf.Abs(14 - width[c]), 0))) - 1);
                float stdAtkLimit = 2 - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28 - (width[c] + 7), 0))) - 1);
                float stdTotalLimit = stdDefLimit + stdMidLimit + stdAtkLimit;
                float fit = ((stdDefLimit * defence) + (stdMidLimit * midfield) + (stdAtkLimit * attack)) / stdTotalLimit;
                fitness[c] = fit + 2;
                if (fit > biggestFit)
                {
                    biggestFit = fit;
                    fitInd = c;
                }
            }
        }
        else
        {
            for (int c = 0; c < central.Length; c++)
            {

                float stdDefLimit = 2 - (Mathf.Min(2.85f, Mathf.Pow(1.135f, Mathf.Max(central[c] - 7, 0))) - 1);
                float stdMidLimit = 3 - (Mathf.Min(3.8f, Mathf.Pow(1.28f, Mathf.Max(Mathf.Abs(14 - central[c]), 0))) - 1);
                float stdAtkLimit = 2 - (Mathf.Min(2.75f, Mathf.Pow(1.135f, Mathf.Max(28 - (central[c] + 7), 0))) - 1);
                float stdTotalLimit = stdDefLimit + stdMidLimit + stdAtkLimit;
                float fit = ((stdDefLimit * defence) + (stdMidLimit * midfield) + (stdAtkLimit * attack)) / stdTotalLimit;
                fitness[c] = fit + 2;
                if (fit > biggestFit)
                {
                    biggestFit = fit;
                    fitInd = c;
                }
            }

        }
        bestFitAfter = player.Position;

        if (!isWidth)
        {
            switch (fitInd) //Assign a position
            {
                case 0:
                    biggestFit += 2;
                    bestFitAfter = PlayingPosition.CB;
                    break;
                case 1:
                    bestFitAfter = PlayingPosition.CDM;
                    biggestFit += 2;
                    break;
                case 2:
                    biggestFit += 2;
                    bestFitAfter = PlayingPosition.CM;                    
                    break;
                case 3:
                    biggestFit += 2;
                    bestFitAfter = PlayingPosition.CAM;                    
                    break;
                case 4:
                    biggestFit += 2;
                    bestFitAfter = PlayingPosition.CF;
                    break;
            }
        }
        else
        {
            switch (fitInd) //Assign a position
            {
                case 0:
                    biggestFit += 2;
                    bestFitAfter = PlayingPosition.FB;
                    break;
                case 1:
                    bestFitAfter = PlayingPosition.WM;
                    biggestFit += 2;
                    break;
                case 2:
                    biggestFit += 2;
                    bestFitAfter = PlayingPosition.WF;
                    break;

            }

        }

        // Same offer rule as option 2. Otherwise op1 is reset to the current position and the
        // texts are cleared, while the option 1 button itself stays active.
        if (bestFitAfter != player.Position && biggestFit < player.Overall)
        {
            op1 = bestFitAfter;
            _posOption1.text = bestFitAfter.ToString();
            _posRating1.text = Mathf.Floor(biggestFit).ToString();
            if (_priceOption1 != null)
            {
                _priceOption1.text = StoreManager.GetBasePrice(StoreManager.PurchaseID.RetrainPlayerFirstPos).ToString();
            }
            _bgOption1.color = Utils.GetRoleColour(GetRole(bestFitAfter));
        }
        else
        {
            op1 = player.Position;
            _posOption1.text = string.Empty;
            _posRating1.text = string.Empty;
        }


    }

    /// <summary>
    /// Maps positions to roles for the option background colour; any position not listed, such as a
    /// goalkeeper's, falls to GoalKeeper.
    /// </summary>
    private PlayerRole GetRole(PlayingPosition pos)
    {
        switch (pos)
        {
            case PlayingPosition.CB:
            case PlayingPosition.FB:
                return PlayerRole.Defender;
                
            case PlayingPosition.CDM:
            case PlayingPosition.CM:
            case PlayingPosition.WM:
            case PlayingPosition.CAM:
                return PlayerRole.Midfielder;           

            case PlayingPosition.WF:
            case PlayingPosition.CF:
                return PlayerRole.Forward;

            default: return PlayerRole.GoalKeeper;
              
        }


    }

    /// <summary>
    /// Buys with the first-position purchase ID, the same one used for _priceOption1. On success it
    /// adds a retraining timer for op1 with 90 as passed, requests a save, notifies listeners, then
    /// closes the popup. If the purchase fails, the buy-coins panel opens instead.
    /// </summary>
    public void Option1_Pressed()
    {
        if (StoreManager.MakeCurrencyPurchase(StoreManager.GetPurchaseData(StoreManager.PurchaseID.RetrainPlayerFirstPos)))
        {
            DataManager.Instance.CurrentUser.AddRetrainingTimer(_player._pID, 90, op1);
            PanelManager.Instance.DoNotifiedSave();
            if(retrainTriggered != null)
            {
                retrainTriggered();
            }
            Dismiss();
        }
        else
        {
            PanelManager.Instance.ShowBuyCoinsPanel(true);
        }
    }

    /// <summary>
    /// Same flow as Option1_Pressed, but with the second-position purchase ID and op2.
    /// </summary>
    public void Option2_Pressed()
    {
        if (StoreManager.MakeCurrencyPurchase(StoreManager.GetPurchaseData(StoreManager.PurchaseID.RetrainPlayerSecondPos)))
        {
            DataManager.Instance.CurrentUser.AddRetrainingTimer(_player._pID, 90, op2);
            PanelManager.Instance.DoNotifiedSave();
            if (retrainTriggered != null)
            {
                retrainTriggered();
            }
            Dismiss();
        }
        else
        {
            PanelManager.Instance.ShowBuyCoinsPanel(true);
        }
    }
}
