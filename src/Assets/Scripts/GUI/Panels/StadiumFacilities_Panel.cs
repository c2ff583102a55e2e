/*
 * Fills a stadium facilities panel with the player's club data each time the manager brings it in.
 * BringIn stores the club and writes the ground name, capacity, available funds, rating, upgrade
 * cost, revenue per head and one coloured image per upgrade level. OnUpgradeFacilities opens the
 * upgrade pop-up for the next facilities level. It uses the club stored by BringIn, so it relies
 * on an earlier manager-driven BringIn.
 */
using UnityEngine;
using UnityEngine.UI;

public class StadiumFacilities_Panel : BasePanel
{
    //TEXT
    public Text location;
    public Text capacitySmall;
    public Text developmentBudgetRemaining;

    public Text ratingText;
    public Text upgradeText;

    public Text matchdayRevenuePerHead;
    
    public Color ownedCol;
    public Color unownedCol;
    public Image[] upgardeImages;

    public FacilitiesUpgradePopUp facilitiesUpgradePopUp;

    private Club myClub;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Only a call from the manager refreshes the club and text; other calls just run the base
        // behaviour.
        if (calledByManager)
        {
            myClub = GameController.Instance.GetMyClub();
            location.text = myClub.GetGroundName();
            // The "#,#" format groups thousands, so 45000 shows as "45,000".
            capacitySmall.text = Utils.StringFormat(I2.Loc.ScriptLocalization.CapacityAmount, GameController.Instance.GetMyClub().GetCapacity().ToString("#,#"));
            developmentBudgetRemaining.text = Utils.StringFormat(I2.Loc.ScriptLocalization.AvailableFundsAmount, Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget()));

            ratingText.text = myClub.GetStadiumFacilitiesRatingString();
            upgradeText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.CostUpgradeFacilities, myClub.GetFacilitiesUpgradeCost());

            // The cast drops any fraction, so 12.8 per head shows as 12.
            matchdayRevenuePerHead.text = Utils.GetFormattedCurrency((int)myClub.GetMatchdayRevenuePerHead());

            //update upgrade images by changing their color
            for (int i = 0; i < upgardeImages.Length; i ++)
            {
                // Images below the club's level count as owned: at level 3 with five images,
                // indexes 0 to 2 get ownedCol and 3 to 4 get unownedCol.
                if (i < myClub.FacilitiesLevel)
                {
                    upgardeImages[i].color = ownedCol;
                }
                else
                {
                    upgardeImages[i].color = unownedCol;
                }
            }
        }
    }

    public void OnUpgradeFacilities()
    {
        // Offers the level after the current one, with its cost taken from the club.
        facilitiesUpgradePopUp.SetUpgradeDetails(ConstructionType.facilities, myClub.FacilitiesLevel + 1, myClub.GetFacilitiesUpgradeCost(), false);
        facilitiesUpgradePopUp.BringIn();
    }
}
