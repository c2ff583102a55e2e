/*
 * Fills the training ground and youth academy panel with the player's club data when the manager
 * brings it in. BringIn stores the club and writes both levels and the available funds. It also
 * writes, for each facility, a rating string and an upgrade cost passed through the currency
 * formatter. It then colours two separate rows of level images. Each row is checked against its
 * own level, so the two arrays may differ in length.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingGroundYouth_Panel : BasePanel
{
    public Text trainingGroundLevel;
    public Text academyLevel;
    public Text developmentBudgetRemaining;

    public Color ownedCol;
    public Color unownedCol;
    public Image[] tgUpgardeImages;
    public Text tgRatingText;
    public Text tgUpgradeText;

    public Image[] acUpgardeImages;
    public Text acRatingText;
    public Text acUpgradeText;

    public FacilitiesUpgradePopUp facilitiesUpgradePopUp;

    private Club myClub;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Calls not made by the manager leave the panel's text and images as they were.
        if(calledByManager)
        {
            myClub = GameController.Instance.GetMyClub();

            // Levels are written as plain integers into the localized templates.
            trainingGroundLevel.text = Utils.StringFormat(I2.Loc.ScriptLocalization.TrainingGroundLevel, myClub.TrainingLevel.ToString());
            academyLevel.text = Utils.StringFormat(I2.Loc.ScriptLocalization.AcademyLevel, myClub.YouthLevel.ToString());
            developmentBudgetRemaining.text = Utils.StringFormat(I2.Loc.ScriptLocalization.AvailableFundsAmount, Utils.GetFormattedCurrency(myClub._financeController.GetRemainingTransferBudget()));

            //training ground
            tgRatingText.text = myClub.GetTrainingGroundRatingString();
            tgUpgradeText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.CostUpgradeTrainingGround, Utils.GetFormattedCurrency(myClub.GetTrainingGroundUpgradeCost()));

            //academy
            acRatingText.text = myClub.GetAcademyRatingString();
            acUpgradeText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.CostUpgradeAcademy, Utils.GetFormattedCurrency(myClub.GetAcademyUpgradeCost()));

            //update upgrade images by changing their color
            for (int i = 0; i < tgUpgardeImages.Length; i++)
            {
                // Training images with an index below TrainingLevel get ownedCol: level 2 colours
                // indexes 0 and 1 and leaves the rest unownedCol.
                if (i < myClub.TrainingLevel)
                {
                    tgUpgardeImages[i].color = ownedCol;
                }
                else
                {
                    tgUpgardeImages[i].color = unownedCol;
                }
            }

            for (int i = 0; i < acUpgardeImages.Length; i++)
            {
                // Same rule for the academy row, driven by YouthLevel rather than TrainingLevel.
                if (i < myClub.YouthLevel)
                {
                    acUpgardeImages[i].color = ownedCol;
                }
                else
                {
                    acUpgardeImages[i].color = unownedCol;
                }
            }
        }
    }
}
