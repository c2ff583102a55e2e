/*
 * Static helpers that turn game events into morale and confidence changes for the user's club,
 * reading the club from GameController and the confidence values from the current CSDUser. The
 * percentage helpers compute current value times percentage over 100 and pass it to the same
 * adjust methods that take fixed points, so a positive percentage raises and a negative one
 * lowers. Rating-based events compare a rating with the club rating and clamp the gap, so one
 * event moves a value by a bounded amount.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

/// <summary>
/// The morale and confidence rules of the user's club: how its players, staff, board and fans
/// react to results, press conferences, signings, sackings, contracts and investment.
/// "ByPercentage" changes scale the current value; the others add points on the 0-100 scale.
/// </summary>
public static class MoraleManager
{
    #region Direct adjustments

    public static void AdjustAllPlayersMoraleByPrecentage(Club club, int percentage)
    {
        List<Player> players = club._squadController.GetPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            // A player at morale 60 with percentage -10 gets AdjustMorale(60 * -10 / 100f) = -6;
            // dividing by 100f keeps fractions, so morale 15 at 10 percent gives 1.5, not 1.
            players[i].AdjustMorale(players[i].Morale * percentage / 100f);
        }
    }

    public static void AdjustAllStaffMoraleByPercentage(Club club, int percentage)
    {
        Staff[] staff = club._staffController.GetAllStaff();
        for (int i = 0; i < staff.Length; i++)
        {
            // Null staff slots are skipped.
            if (staff[i] != null)
            {
                staff[i].AdjustMorale(staff[i].Morale * percentage / 100f);
            }
        }
    }

    public static void AdjustStaffMoraleByPercentage(Club club, StaffType role, int percentage)
    {
        Staff staff = club.GetStaffMember(role);
        if (staff != null)
        {
            staff.AdjustMorale(staff.Morale * percentage / 100f);
        }
    }

    /// <summary>
    /// With confidence 40 and percentage 25, confidence in you moves by 10.
    /// </summary>
    public static void AdjustBoardConfidenceInYouByPercentage(float percentage)
    {
        CSDUser user = DataManager.Instance.CurrentUser;
        user.AdjustBoardConfidenceInYou(user.BoardConfidenceInYou * percentage / 100f);
    }

    public static void AdjustFansConfidenceInYouByPercentage(float percentage)
    {
        CSDUser user = DataManager.Instance.CurrentUser;
        user.AdjustFansConfidenceInYou(user.FansConfidenceInYou * percentage / 100f);
    }

    public static void UpdateBoardConfidenceInFinances(float change)
    {
        DataManager.Instance.CurrentUser.AdjustBoardConfidenceInFinances(change);
    }

    public static void UpdateBoardConfidenceInManager(float change)
    {
        DataManager.Instance.CurrentUser.AdjustBoardConfidenceInManager(change);
    }

    public static void AdjustPlayersMorale(Player player, float change)
    {
        player.AdjustMorale(change);
    }

    public static void AdjustSTaffMorale(Staff staff, float change)
    {
        staff.AdjustMorale(change);
    }

    #endregion

    #region Player behaviour

    // The manager asked for the player to be fined and was overruled
    public static void OnRejectPlayerFine(Player player, int moraleChange)
    {
        Staff manager = player.GetClub().GetStaffMember(StaffType.Manager);
        if (manager != null)
        {
            // Only the manager reacts, at half the change: -10 becomes -5, and the player is
            // untouched.
            manager.AdjustMorale(moraleChange / 2f);
        }
    }

    public static void OnAcceptPlayerFine(Player player, int moraleChange)
    {
        player.AdjustMorale(moraleChange);
    }

    public static void OnPlayerManagerBustUp(Player player, int moraleChange)
    {
        player.AdjustMorale(moraleChange);
        Staff manager = player.GetClub().GetStaffMember(StaffType.Manager);
        if (manager != null)
        {
            // The same half share as OnRejectPlayerFine, on top of the player's full change.
            manager.AdjustMorale(moraleChange / 2f);
        }
    }

    // Start of each transfer window: unhappy players ask to be listed
    public static void SeasonPlayerMoraleChecks()
    {
        List<Player> players = GameController.Instance.GetMyClub()._squadController.GetPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            // Players already on the transfer list are not asked again; every other player below
            // 40 gets a message, so several can arrive at once.
            if (players[i].Morale < 40f && !players[i].IsTransferListed())
            {
                PanelManager.Instance.ShowTickerTapeMessage(players[i], TickerTapeEntry.TickerTapePanelType.PlayerUnhappy, ScriptLocalization.Decline, ScriptLocalization.Accept);
            }
        }
    }

    #endregion

    #region Club events

    public static void UpdateMoralePostMatch(Fixture fixture)
    {
        Club myClub = GameController.Instance.GetMyClub();
        Club winner = fixture.GetWinner();
        // No winner gives 0, which leaves every value below unchanged; our win gives 1 and the
        // other club's win -1.
        float result = winner == null ? 0f : (winner == myClub ? 1f : -1f);

        List<Player> players = myClub._squadController.GetPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            // Only players with match stats and a start time of 0 or more get the ±3; the rest are
            // left alone.
            if (players[i]._lastMatchStats != null && players[i]._lastMatchStats._startTime >= 0)
            {
                players[i].AdjustMorale(3f * result);
            }
        }

        Staff manager = myClub.GetStaffMember(StaffType.Manager);
        if (manager != null)
        {
            manager.AdjustMorale(2f * result);
        }

        CSDUser user = DataManager.Instance.CurrentUser;
        user.AdjustBoardMorale(result);
        user.AdjustBoardConfidenceInYou(result);
        // Confidence in the manager moves twice as much as in you: a win adds 1 to board
        // confidence in you and 2 in the manager.
        user.AdjustBoardConfidenceInManager(2f * result);
        user.AdjustFansConfidenceInYou(result);
        user.AdjustFansConfidenceInManager(2f * result);
    }

    public static void UpdateConfidenceImmediatlyAfterPromotion()
    {
        CSDUser user = DataManager.Instance.CurrentUser;
        user.AdjustBoardMorale(20f);
        user.AdjustBoardConfidenceInYou(20f);
        user.AdjustBoardConfidenceInManager(20f);
        user.AdjustFansConfidenceInYou(20f);
        user.AdjustFansConfidenceInManager(20f);

        Club myClub = GameController.Instance.GetMyClub();
        // Squad morale uses BoostSquadMorale's own amount while the staff get a fixed 20.
        myClub._squadController.BoostSquadMorale();
        myClub._staffController.BoostStaffMoraleByAmount(20f);
    }

    // A fraction of the current morale of the squad and manager, after the hitting-target bonus is settled
    public static void UpdateMoraleAfterBonusRequest(float fraction)
    {
        Club myClub = GameController.Instance.GetMyClub();
        // The fraction is truncated to a whole percentage: 0.155 becomes 15, and anything between
        // -0.01 and 0.01 gives 0 and no change.
        AdjustAllPlayersMoraleByPrecentage(myClub, (int)(fraction * 100f));
        AdjustStaffMoraleByPercentage(myClub, StaffType.Manager, (int)(fraction * 100f));
    }

    public static void IncreaseMoraleAfterInvestment(FinanceController.InvestmentType investmentType)
    {
        Club myClub = GameController.Instance.GetMyClub();
        int wageIncrease, funds;
        float fanbaseIncrease;
        // Only the fanbase increase is used; the wage increase and funds outputs are discarded.
        myClub._financeController.GetInvestmentIncrease(investmentType, out wageIncrease, out funds, out fanbaseIncrease);

        CSDUser user = DataManager.Instance.CurrentUser;
        // The same fanbase figure is added as points to board morale, fans' confidence in you and
        // squad morale.
        user.AdjustBoardMorale(fanbaseIncrease);
        user.AdjustFansConfidenceInYou(fanbaseIncrease);
        myClub._squadController.BoostSquadMoraleByAmount(fanbaseIncrease);
    }

    public static void IncreaseMoraleAfterBadgeUpgrade()
    {
        GameController.Instance.GetMyClub()._staffController.BoostStaffMoraleByAmount(5f);
        DataManager.Instance.CurrentUser.AdjustBoardConfidenceInYou(5f);
    }

    #endregion

    #region Signings and departures

    public static void UpdateMoraleAfterHiringManager()
    {
        Club myClub = GameController.Instance.GetMyClub();
        // A manager rated 72 at a club rated 60 gives +10 after clamping the gap of 12; one rated
        // 55 gives -5.
        float change = Mathf.Clamp(myClub.GetStaffMember(StaffType.Manager).Rating - myClub.GetClubRating(), -10f, 10f);
        DataManager.Instance.CurrentUser.AdjustBoardConfidenceInManager(change);
        DataManager.Instance.CurrentUser.AdjustFansConfidenceInManager(change);
    }

    public static void UpdateMoraleAfterHiringStaff(Staff hiree)
    {
        // The hiree is passed so that a newly hired manager is not judged against himself.
        AdjustManagerForSigning(hiree, hiree.Rating, 1f);
    }

    public static void UpdateMoraleAfterHiringPlayer(Player hiree)
    {
        // With null as the person, the check only needs a manager to exist.
        AdjustManagerForSigning(null, hiree.GetRoundedOverallRating(), 1f);
    }

    public static void UpdateMoraleAfterLosingPlayer(Player firee)
    {
        // A direction of -1 flips the sign: losing a player rated 3 above the club costs the
        // manager 3 morale.
        AdjustManagerForSigning(null, firee.GetRoundedOverallRating(), -1f);
    }

    public static void UpdateMoraleAfterLosingStaff(Staff firee, bool firedByBoard)
    {
        AdjustManagerForSigning(firee, firee.Rating, -1f);
        if (firedByBoard)
        {
            // Firing by the board also lowers board confidence in you by 2, on top of the
            // manager's reaction.
            DataManager.Instance.CurrentUser.AdjustBoardConfidenceInYou(-2f);
        }
    }

    // Sacking a manager rated below the club is welcomed; sacking a good one is not. Severance costs the board's faith in the finances
    public static void UpdateMoraleAfterSackingManager(bool firedByBoard, int rating, bool severance)
    {
        CSDUser user = DataManager.Instance.CurrentUser;
        if (!firedByBoard)
        {
            // A club rated 65 sacking a manager rated 70 gives -5 to board and fans confidence in
            // you; one rated 50 gives +10 after clamping the gap of 15.
            float change = Mathf.Clamp(GameController.Instance.GetMyClub().GetClubRating() - rating, -10f, 10f);
            user.AdjustBoardConfidenceInYou(change);
            user.AdjustFansConfidenceInYou(change);
        }
        if (severance)
        {
            user.AdjustBoardConfidenceInFinances(-5f);
        }
    }

    // The manager is pleased to gain someone rated above the club and sorry to lose them; the other way round for those below
    private static void AdjustManagerForSigning(Staff person, int rating, float direction)
    {
        Club myClub = GameController.Instance.GetMyClub();
        Staff manager = myClub.GetStaffMember(StaffType.Manager);
        if (manager != null && manager != person)
        {
            // Clamped to ±5: a signing rated 80 at a club rated 70 adds 5, and with direction -1
            // the same person's departure removes 5.
            manager.AdjustMorale(direction * Mathf.Clamp(rating - myClub.GetClubRating(), -5f, 5f));
        }
    }

    #endregion

    #region Contracts and training

    public static void UpdatePlayerMoraleAfterGettingNewContract(Player player)
    {
        player.AdjustMorale(10f);
    }

    public static void UpdateStaffMoraleAfterGettingNewContract(Staff staff)
    {
        staff.AdjustMorale(10f);
    }

    /// <summary>
    /// A refusal costs exactly what a new contract gives, 10 points.
    /// </summary>
    public static void UpdatePlayerMoraleAfterRefusedTransferOrContract(Player player)
    {
        player.AdjustMorale(-10f);
    }

    public static void UpdateStaffMoraleAfterRefusedTransferOrContract(Staff staff)
    {
        staff.AdjustMorale(-10f);
    }

    public static void UpdateStaffMoraleAfterTrainingComplete(Staff staff)
    {
        staff.AdjustMorale(10f);
    }

    public static void AdjustMoraleAfterForcingPlayStyle(Staff coach)
    {
        coach.AdjustMorale(-10f);
    }

    #endregion
}
