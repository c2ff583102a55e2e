/*
 * Shows one stadium tier the user's club could upgrade to and lets the user step between tiers
 * before buying. previewTier is the only state. BringIn seeds it and the rank buttons move it.
 * Each change is redrawn by UpdateDisplay, which sets every field and button from that tier.
 * Purchasing closes the popup and passes the chosen tier to the parent Stadium_Panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StadiumUpgrade_Popup : BasePanel
{
    public Stadium_Panel _parent;
    public StadiumController _stadDisplay;
    public Text _headerText;
    public Text _timeText;
    public Text _startingCapacity;
    public Text _maxCapacity;
    public Text _price;
    public Text _ticketDemand;
    public Text _fanbaseIncrease;
    public Button _nextRankBtn;
    public Button _prevRankBtn;
    public Button _upgradeBtn;
    public Text _upgradeStadToLevelTxt;

    private int previewTier = 1;

    public override void BringIn(bool calledByManager = false)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            Club _myClub = GameController.Instance.GetMyClub();
            if (_myClub != null) {
                // The popup opens one tier above the current one, so a club at tier 2 sees tier 3.
                // A club already at tier 6 stays on 6, which UpdateDisplay treats as the current
                // tier.
                previewTier = _myClub.GetStadiumTier() + 1;
                if (previewTier > 6)
                {
                    previewTier = 6;
                }
                UpdateDisplay();
            }
            
        }
    }

    public override void Dismiss(bool calledByManager = false)
    {

        base.Dismiss(calledByManager);

        if (calledByManager)
        {
            _parent.StadiumPanelDismissed();
        }
    }

    public void UpdateDisplay()
    {
        Club myClub = GameController.Instance.GetMyClub();
        // The stadium visual takes a zero-based level, hence previewTier - 1.
        _stadDisplay.SetStadiumLevel(previewTier - 1, 0);
        _headerText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.DevelopNewLevelStadium, previewTier.ToString());
        _startingCapacity.text = Club.GetCapacity(previewTier, 1).ToString("#,#");
        _maxCapacity.text = Club.GetCapacity(previewTier, 5).ToString("#,#");
        _upgradeStadToLevelTxt.text = Utils.StringFormat(I2.Loc.ScriptLocalization.UpgradeStadiumToLevel, previewTier);
        _ticketDemand.text = myClub.GetTicketDemand().ToString("#,#");
        // This happens at the top tier or after stepping back with Previous. Nothing can be bought
        // then, so price, time and fan growth read as not applicable.
        if (myClub.GetStadiumTier() == previewTier)
        {
            _upgradeBtn.interactable = false;
            _price.text = I2.Loc.ScriptLocalization.NotApplicable;
            _timeText.text = I2.Loc.ScriptLocalization.NotApplicable;
            _fanbaseIncrease.text = "0%";
        }
        else
        {
            _upgradeBtn.interactable = true;
            _timeText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.NumDays, ConstructionController.GetDefaultJobDuration(ConstructionType.stadium, previewTier, false, 1, 1).ToString());
            // Price and fan growth scale with the tier gap. From tier 2 previewing tier 4, the
            // price is twice the base price. The fan rise is round((1.05^2 - 1) * 100) = 10%.
            _price.text = (StoreManager.GetBasePrice(StoreManager.PurchaseID.StadiumUpgrade) * (previewTier - myClub.GetStadiumTier())).ToString("#,#");
            _fanbaseIncrease.text = Mathf.RoundToInt((Mathf.Pow(1.05f, (previewTier - myClub.GetStadiumTier())) - 1.0f) * 100.0f).ToString() + "%";
        }
        // Next stops at the club's maximum tier. Previous stops at the current tier, so the
        // preview never drops below what is already built.
        _nextRankBtn.interactable = previewTier < myClub.GetMaxStadiumTier();
        _prevRankBtn.interactable = previewTier > myClub.GetStadiumTier();
    }

    public void NextRankPressed()
    {
        previewTier++;

        if (previewTier > 6)
        {
            previewTier = 6;
        }

        UpdateDisplay();
    }

    public void PrevRankPressed()
    {
        previewTier--;

        if (previewTier < 1)
        {
            previewTier = 1;
        }

        UpdateDisplay();
    }

    public void PurchasePressed()
    {
        // Dismiss uses its default argument, so the parent's StadiumPanelDismissed callback
        // doesn't run from here.
        Dismiss();
        _parent.OnUpgradeStadium(previewTier);
    }
}
