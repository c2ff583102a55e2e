/*
 * Shows a coloured rating and a localized tip for each aspect of the player's club when the panel
 * manager brings the panel in. BringIn walks every HintType below Max and asks GetHealth to grade
 * the club's current data as Poor, Okay or Good. It then colours the matching image through
 * SetImageColour and fills the matching text through GetHealthText. Both inspector arrays are
 * indexed by the HintType value, so their slot order must follow the enum. SetConfidenceImage lets
 * other callers use the same colour scheme for a plain confidence score.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class HintsAndTipsPanel : BasePanel {

    /// <summary>
    /// Sized to HintType.Max so each slot lines up with one HintType value; a slot left null is
    /// skipped by BringIn.
    /// </summary>
    public Image[] ratingImage = new Image[(int)HintType.Max];
    /// <summary>
    /// Same indexing as ratingImage; null slots get no text.
    /// </summary>
    public Text[] ratingText = new Text[(int)HintType.Max];

    /// <summary>
    /// The three grades GetHealth returns, which SetImageColour maps to green, amber and red.
    /// </summary>
    public enum Health {
        Poor,
        Okay,
        Good
    }

    /// <summary>
    /// Each value is an index into the two arrays and a case in both GetHealth and GetHealthText;
    /// Max only gives the count, so new hints must go before it.
    /// </summary>
    public enum HintType {
        ManagerRating,
        ManagerMorale,
        StaffRating,
        SquadRating,
        SquadMorale,
        SquadFitness,
        Injuries,
        AverageAge,
        Playstyle,
        Atrractiveness,
        ProfitLoss,
        Max
    }

    public override void BringIn(bool calledByManager) {
        base.BringIn(calledByManager);
        // Ratings are only refreshed when the panel manager opens the panel; any other call leaves
        // the last values on screen.
        if (calledByManager) {
            for (int i = 0; i < (int)HintType.Max; i++) {
                Health health = GetHealth((HintType)i);
                if (ratingImage[i] != null)
                    SetImageColour(ratingImage[i], health);
                if (ratingText[i] != null)
                    ratingText[i].text = GetHealthText((HintType)i, health);
            }
        }
    }

    private Health GetHealth(HintType hintType) {
        Club myClub = GameController.Instance.GetMyClub();
        // With no club loaded, every hint falls back to Okay.
        if (myClub == null)
            return Health.Okay;
        switch (hintType) {
            case HintType.ManagerRating:
                Staff manager = myClub.GetStaffMember(StaffType.Manager);
                if (manager != null) {
                    // Graded in a band around the club rating: with a club rating of 60, a manager
                    // rated above 63 is Good, above 58 up to 63 is Okay, and 58 or below is Poor.
                    if (manager.Rating > myClub.GetClubRating() + 3)
                        return Health.Good;
                    if (manager.Rating > myClub.GetClubRating() - 2)
                        return Health.Okay;
                    return Health.Poor;
                }
                // With no manager the switch breaks, and the Okay at the end of the method is
                // used.
                break;
            case HintType.ManagerMorale:
                Staff manager2 = myClub.GetStaffMember(StaffType.Manager);
                if (manager2 != null) {
                    // Manager morale above 70 is Good, above 50 up to 70 is Okay, and 50 or below
                    // is Poor.
                    if (manager2.Morale > 70)
                        return Health.Good;
                    if (manager2.Morale > 50)
                        return Health.Okay;
                    return Health.Poor;
                }
                break;
            case HintType.StaffRating:
                // Staff use the same +3/-2 band around the club rating as the manager.
                int staffRating = myClub.GetStaffRating();
                if (staffRating > myClub.GetClubRating() + 3)
                    return Health.Good;
                if (staffRating > myClub.GetClubRating() - 2)
                    return Health.Okay;
                return Health.Poor;
            case HintType.SquadRating:
                League league = myClub.GetCurrentLeague();
                if (league != null) {
                    int leagueAvgSquadValue = league.GetAverageSquadRating();
                    // Compares the club rating with the league's average squad rating in an even
                    // ±3 band: an average of 55 gives Good above 58 and Poor at 52 or below.
                    if (myClub.GetClubRating() > leagueAvgSquadValue + 3)
                        return Health.Good;
                    if (myClub.GetClubRating() > leagueAvgSquadValue - 3)
                        return Health.Okay;
                    return Health.Poor;
                }
                break;
            case HintType.SquadMorale:
                var players0 = myClub._squadController.GetPlayers();
                float calc = 0;
                for (int i = 0; i < players0.Count; i++) {
                    calc += players0[i].Morale;
                }
                // The mean morale is graded with an inclusive lower bound, so exactly 50 counts as
                // Okay here, unlike the manager morale check.
                calc = calc / players0.Count;
                if (calc > 70)
                    return Health.Good;
                if (calc >= 50)
                    return Health.Okay;
                return Health.Poor;
            case HintType.SquadFitness:
                var players1 = myClub._squadController.GetPlayers();
                float calc2 = 0f;
                int count = 0;
                for (int i = 0; i < players1.Count; i++) {
                    // Injured players are left out, so their fitness does not lower the average;
                    // if every player is injured, count stays 0, calc2 stays 0 and the grade is
                    // Poor.
                    if (players1[i].IsInjured() == false) {
                        count++;
                        calc2 += players1[i].Fitness;
                    }
                }
                if (count > 0)
                    calc2 = calc2 / count;
                if (calc2 > 90)
                    return Health.Good;
                if (calc2 >= 70)
                    return Health.Okay;
                return Health.Poor;
            case HintType.Injuries:
                var players5 = myClub._squadController.GetPlayers();
                int count5 = 0;
                for (int i = 0; i < players5.Count; i++) {
                    if (players5[i].IsInjured()) {
                        count5++;
                    }
                }
                // No injuries is Good, one to three is Okay, and four or more is Poor.
                if (count5 == 0)
                    return Health.Good;
                if (count5 <= 3)
                    return Health.Okay;
                return Health.Poor;
            case HintType.AverageAge:
                // Prefers the first-string players and falls back to the whole squad when that
                // list is null or empty.
                var players2 = myClub._squadController.GetFirstStringPlayers();
                if (players2 == null || players2.Count == 0)
                    players2 = myClub._squadController.GetPlayers();
                int calc3 = 0;
                for (int i = 0; i < players2.Count; i++) {
                    calc3 += players2[i].GetAge();
                }
                if (players2.Count > 0)
                    calc3 = calc3 / players2.Count;
                if (calc3 < 24)
                    return Health.Good;
                if (calc3 < 29)
                    return Health.Okay;
                return Health.Poor;
            case HintType.Playstyle:
                float playStyleIndex = myClub._squadController.GetStyleRating();
                // A style rating above 2 is Good, 0 to 2 is Okay, and any negative value is Poor.
                if (playStyleIndex > 2)
                    return Health.Good;
                if (playStyleIndex >= 0)
                    return Health.Okay;
                return Health.Poor;
            case HintType.Atrractiveness:
                float clubAttractiveness = myClub.GetClubAttractiveness();
                // Attractiveness must beat the club rating by more than 6 to be Good and by more
                // than 2 to be Okay.
                if (clubAttractiveness > myClub.GetClubRating() + 6)
                    return Health.Good;
                if (clubAttractiveness > myClub.GetClubRating() + 2)
                    return Health.Okay;
                return Health.Poor;
            case HintType.ProfitLoss:
                // The annual net result is divided by the fanbase, so the grade depends on the
                // result per fan rather than on the total.
                float avResult = (myClub._financeController.GetAnnualNet() / myClub.Fanbase);
                // Tier 1 clubs use wider bands (Good above 10, Poor below -8) than other tiers
                // (Good above 2.5, Poor below -2).
                if (myClub.GetTier(true) == 1) {
                    if (avResult > 10)
                        return Health.Good;
                    if (avResult >= -8)
                        return Health.Okay;
                    return Health.Poor;
                }
                if (avResult > 2.5f)
                    return Health.Good;
                if (avResult >= -2)
                    return Health.Okay;
                return Health.Poor;
        }
        // Reached when a case breaks because data is missing, or when the hint type is not
        // handled.
        return Health.Okay;
    }


    /// <summary>
    /// Static so SetConfidenceImage can share it. A null image is ignored, and a value outside the
    /// three grades leaves the colour unchanged.
    /// </summary>
    private static void SetImageColour(Image image, Health health) {
        if (image == null)
            return;
        switch (health) {
            case Health.Good:
                image.color = new Color(80 / 255f, 185 / 255f, 72 / 255f);
                break;
            case Health.Okay:
                image.color = new Color(1f, 216 / 255f, 0f);
                break;
            case Health.Poor:
                image.color = new Color(1f, 0f, 0f);
                break;
        }
    }

    /// <summary>
    /// Picks the localized Good, Okay or Poor tip for the hint and passes it through
    /// Utils.StringFormat; returns null when nothing matches.
    /// </summary>
    private string GetHealthText(HintType hintType, Health health) {
        switch (hintType) {
        case HintType.ManagerRating:
            switch (health) {
                case Health.Good: return Utils.StringFormat(ScriptLocalization.TipsManagerRatingGood);
                case Health.Okay: return Utils.StringFormat(ScriptLocalization.TipsManagerRatingOkay);
                case Health.Poor: return Utils.StringFormat(ScriptLocalization.TipsManagerRatingPoor);
            }
            break;
        case HintType.ManagerMorale:
            switch (health) {
                case Health.Good: return Utils.StringFormat(ScriptLocalization.TipsManagerMoraleGood);
                case Health.Okay: return Utils.StringFormat(ScriptLocalization.TipsManagerMoraleOkay);
                case Health.Poor: return Utils.StringFormat(ScriptLocalization.TipsManagerMoralePoor);
            }
            break;
        case HintType.StaffRating:
            switch (health) {
                case Health.Good: return Utils.StringFormat(ScriptLocalization.TipsStaffRatingGood);
                case Health.Okay: return Utils.StringFormat(ScriptLocalization.TipsStaffRatingOkay);
                case Health.Poor: return Utils.StringFormat(ScriptLocalization.TipsStaffRatingPoor);
            }
            break;
        case HintType.SquadRating:
            switch (health) {
                case Health.Good: return Utils.StringFormat(ScriptLocalization.TipsSquadRatingGood);
                case Health.Okay: return Utils.StringFormat(ScriptLocalization.TipsSquadRatingOkay);
                case Health.Poor: return Utils.StringFormat(ScriptLocalization.TipsSquadRatingPoor);
            }
            break;
        case HintType.SquadMorale:
            switch (health) {
                case Health.Good: return Utils.StringFormat(ScriptLocalization.TipsSquadMoraleGood);
                case Health.Okay: return Utils.StringFormat(ScriptLocalization.TipsSquadMoraleOkay);
                case Health.Poor: return Utils.StringFormat(ScriptLocalization.TipsSquadMoralePoor);
            }
            break;
        case HintType.SquadFitness:
            switch (health) {
                case Health.Good: return Utils.StringFormat(ScriptLocalization.TipsSquadFitnessGood);
                case Health.Okay: return Utils.StringFormat(ScriptLocalization.TipsSquadFitnessOkay);
                case Health.Poor: return Utils.StringFormat(ScriptLocalization.TipsSquadFitnessPoor);
            }
            break;
        case HintType.Injuries:
            switch (health) {
                case Health.Good: return Utils.StringFormat(ScriptLocalization.TipsInjuriesGood);
                case Health.Okay: return Utils.StringFormat(ScriptLocalization.TipsInjuriesOkay);
                case Health.Poor: return Utils.StringFormat(ScriptLocalization.TipsInjuriesPoor);
            }
            break;
        case HintType.AverageAge:
            switch (health) {
                case Health.Good: return Utils.StringFormat(ScriptLocalization.TipsAverageAgeGood);
                case Health.Okay: return Utils.StringFormat(ScriptLocalization.TipsAverageAgeOkay);
                case Health.Poor: return Utils.StringFormat(ScriptLocalization.TipsAverageAgePoor);
            }
            break;
        case HintType.Playstyle:
            switch (health) {
                case Health.Good: return Utils.StringFormat(ScriptLocalization.TipsPlaystyleGood);
                case Health.Okay: return Utils.StringFormat(ScriptLocalization.TipsPlaystyleOkay);
                case Health.Poor: return Utils.StringFormat(ScriptLocalization.TipsPlaystylePoor);
            }
            break;
        case HintType.Atrractiveness:
            switch (health) {
                case Health.Good: return Utils.StringFormat(ScriptLocalization.TipsAtrractivenessGood);
                case Health.Okay: return Utils.StringFormat(ScriptLocalization.TipsAtrractivenessOkay);
                case Health.Poor: return Utils.StringFormat(ScriptLocalization.TipsAtrractivenessPoor);
            }
            break;
        case HintType.ProfitLoss:
            switch (health) {
                case Health.Good: return Utils.StringFormat(ScriptLocalization.TipsProfitLossGood);
                case Health.Okay: return Utils.StringFormat(ScriptLocalization.TipsProfitLossOkay);
                case Health.Poor: return Utils.StringFormat(ScriptLocalization.TipsProfitLossPoor);
            }
            break;
        }
        return null;
    }

    public void OnMakeImporvements() {

    }

    /// <summary>
    /// Uses its own scale rather than the hint thresholds: above 70 is Good, above 45 up to 70 is
    /// Okay, and 45 or below is Poor. A null image is ignored by SetImageColour.
    /// </summary>
    public static void SetConfidenceImage(int confidence, Image image) {
        if (confidence > 70)
            SetImageColour(image, Health.Good);
        else if (confidence > 45)
            SetImageColour(image, Health.Okay);
        else
            SetImageColour(image, Health.Poor);
    }
}
