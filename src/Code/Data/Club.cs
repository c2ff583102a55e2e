/*
 * Generates the club's random monthly messages and its post-match messages: ticker-tape panels,
 * pending newspaper headlines, achievements, rewards, press-conference questions and staff
 * actions. CheckForPostMatchMessages runs after today's fixture and calls
 * CheckForCompetitionMessages, which handles "UEFA_1" itself and passes other competitions on to
 * CompetitionManager; the HasWon helpers answer trophy questions from league standings and
 * competition winners. Headline cooldowns are week stamps kept on
 * DataManager.Instance.CurrentUser, where 0 means never shown, and the running meddling cost is
 * kept there as well. Several branches of the post-match pass return early and skip its closing
 * steps.
 */
using Newtonsoft.Json;
using System;
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Club
{
    /// <summary>
    /// Needs a manager: without one nothing is shown. Random.Range(0, 25) on ints yields 0 to 24,
    /// and only cases 0 to 6 post anything, so 7 of the 25 possible rolls produce a message.
    /// </summary>
    public void CheckForMonthlyMessages()
    {
        Staff manager = GetStaffMember(StaffType.Manager);
        if (manager == null) return;

        // Each handled case shows a behaviour panel about one randomly chosen player from a squad
        // subset, passing that player's ID.
        int rnd = UnityEngine.Random.Range(0, 25);
        switch (rnd)
        {
            case 0:
                List<Player> players = _squadController.GetPlayers();
                int i1 = UnityEngine.Random.Range(0, players.Count);
                PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.PlayerBehaviour1, ScriptLocalization.Decline, ScriptLocalization.AGREE, 0, (int)players[i1]._pID, -30);
                break;
            case 1:
                List<Player> players2 = _squadController.GetPlayers();
                int i2 = UnityEngine.Random.Range(0, players2.Count);
                PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.PlayerBehaviour2, ScriptLocalization.Decline, ScriptLocalization.AGREE, 0, (int)players2[i2]._pID, -40);
                break;

            case 2:
                List<Player> players3 = _squadController.GetFirstStringPlayers();
                int i3 = UnityEngine.Random.Range(0, players3.Count);
                PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.PlayerBehaviour3, ScriptLocalization.Decline, ScriptLocalization.AGREE, 0, (int)players3[i3]._pID, -40);
                break;
            case 3:
                List<Player> players4 = _squadController.GetSurplusAndReservePlayers();
                // The reserve and surplus list can be empty, so the roll is dropped rather than
                // indexing into an empty list.
                if (players4.Count == 0) break;
                int i4 = UnityEngine.Random.Range(0, players4.Count);
                // Only uninjured players lose fitness, but the message is shown either way.
                if (!players4[i4].IsInjured()) players4[i4].DropFitnessAfterBadBehaviour();
                PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.PlayerBehaviour4, ScriptLocalization.Decline, ScriptLocalization.AGREE, 0, (int)players4[i4]._pID, -30);
                break;
            case 4:
                List<Player> players5 = _squadController.GetFirstStringPlayers();
                int i5 = UnityEngine.Random.Range(0, players5.Count);
                PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.PlayerBehaviour5, ScriptLocalization.Decline, ScriptLocalization.AGREE, 0, (int)players5[i5]._pID, -30);
                break;
            case 5:
                List<Player> players6 = _squadController.GetSurplusAndReservePlayers();
                if (players6.Count == 0) break;
                int i6 = UnityEngine.Random.Range(0, players6.Count);
                if (!players6[i6].IsInjured()) players6[i6].DropFitnessAfterBadBehaviour();
                PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.PlayerBehaviour6, ScriptLocalization.Decline, ScriptLocalization.AGREE, 0, (int)players6[i6]._pID, -30);
                break;
            case 6:
                List<Player> players7 = _squadController.GetFirstStringPlayers();
                // Collects first-string players whose preferred playstyle differs from the
                // manager's. If every player matches, nothing is shown for this roll.
                List<Player> diffPlayStylePlayers = new List<Player>();
                for (int i = 0; i < players7.Count; i++)
                {
                    if (players7[i].PreferredPlaystyle != manager.PreferredPlaystyle)
                        diffPlayStylePlayers.Add(players7[i]);
                }
                if (diffPlayStylePlayers.Count > 0)
                {
                    int i7 = UnityEngine.Random.Range(0, diffPlayStylePlayers.Count);
                    PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.PlayerBehaviour7, null, ScriptLocalization.ButtonOkay, 0, (int)diffPlayStylePlayers[i7]._pID, -40);
                }
                break;

        }
    }
    public int GetGamesPlayed()
    {
        // Falls back to 0 when there are no season stats, so callers that test games played, such
        // as the every-8-games check, treat the club as having played none.
        if (_seasonStats != null)
            return _seasonStats.played;
        else
            return 0;
    }

    /// <summary>
    /// result is 1 for a win, 0 for a draw and -1 for a loss, matching the reward checks in
    /// CheckForPostMatchMessages. Returns at once if the fixture or the opponent is null.
    /// </summary>
    public void CheckForCompetitionMessages(int result, Fixture fixture, int ourRank, Club opponent, int opponentRank)
    {
        if (fixture == null || opponent == null) return;

        string competitionID = fixture._compID;

        if (competitionID == "UEFA_1")
        {
            // A round with only one match posts the cup-win headline for this club on a win, or
            // the final-loss headline for the opponent on a loss. A draw posts nothing.
            if (CompetitionManager.GetMatchCount(fixture._compID, fixture._round) == 1)
            {
                if (result == 1)
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TeamWinsCups, ClubID, fixture._compID, -1, 1);
                else if (result == -1)
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.CupFinalLoss, opponent.ClubID, fixture._compID, -1, 1);
            }
            else
            {
                // A non-negative _replay is the game ID of the linked fixture, looked up among
                // this competition's fixtures. If no fixture has that ID, nothing is posted.
                if (fixture._replay >= 0)
                {
                    Club winner = null;

                    Fixture fix = FixtureManager.GetAllFixturesForCompetition(fixture._compID).Find(f => f._gameID == fixture._replay);

                    if (fix != null)
                    {
                        // ourSideGoals adds this fixture's home score to the linked fixture's away
                        // score, and oppSideGoals adds this fixture's away score to the linked
                        // fixture's home score. With 2-1 here and 0-1 there, both totals are 3, so
                        // the tie-break below is used.
                        int ourSideGoals = fixture._homeScore + fix._awayScore;
                        int oppSideGoals = fixture._awayScore + fix._homeScore;

                        if (ourSideGoals > oppSideGoals) winner = fixture._awayTeam;
                        else if (oppSideGoals > ourSideGoals) winner = fixture._homeTeam;
                        else
                        {
                            //It was a draw, so we go with goals scored away from home
                            ourSideGoals = fix._awayScore;
                            // On level totals the linked fixture's away score is compared with
                            // this fixture's away score. If those are also equal, winner stays
                            // null and no headline follows.
                            oppSideGoals = fixture._awayScore;
                            if (ourSideGoals > oppSideGoals) winner = fixture._awayTeam;
                            else if (oppSideGoals > ourSideGoals) winner = fixture._homeTeam;
                        }

                        // Headlines are only considered when the computed winner is the player's
                        // own club.
                        if (winner == GameController.Instance.GetMyClub())
                        {
                            // Two matches in the round select the semi-final headline. Otherwise a
                            // headline is posted only when ourRank is more than 10 below
                            // opponentRank, for example ranks 3 and 15.
                            if (CompetitionManager.GetMatchCount(fixture._compID, fixture._round) == 2)
                                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TeamLosesInSemiFinalOfAnyCup, -1, fixture._compID, -1, 1);
                            else
                            {
                                //Is it an 'upset'?
                                if (ourRank < opponentRank - 10)
                                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TeamLosesCupGameToLowRankedTeam, -1, fixture._compID, -1, 1);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Every competition other than "UEFA_1" is handled by CompetitionManager with the same
            // arguments.
            CompetitionManager.CheckForCompetitionMessages(result, fixture, ourRank, opponent, opponentRank);
        }
    }
    public bool HasWonTreble()
    {
        // All three trophies are needed: the league, at least one domestic cup, and either of the
        // two European competitions.
        if (HasWonLeague() && HasWonDomesticCup() && HasWonEuropeanCup())
            return true;
        else
            return false;
    }
    public bool HasWonLeague()
    {
        // The league counts as won only once a full double round-robin has been played while in
        // first place. With 20 teams that means (20 - 1) * 2 = 38 games.
        if (_leagueInfo.played == (_currentLeague.GetTeamCount() - 1) * 2 && GetCurrentRank() == 1)
            return true;
        else
            return false;
    }

    public bool HasWonDomesticCup()
    {
        // Cup indices run from 1 to the country's cup count inclusive. Winning any one of them is
        // enough.
        int countryCupCount = CompetitionManager.GetCupCountForCountry(Country);
        for(int i = 1; i <= countryCupCount; i++)
        {
            if(CompetitionManager.GetCompetitionWinner(CompetitionManager.GetCupID(Country, i)) == this)
                return true;
        }
        return false;

    }
    public bool HasWonEuropeanCup()
    {
        // Winning either "UEFA_1" or "UEFA_2" counts.
        if (CompetitionManager.GetCompetitionWinner("UEFA_1") == this || CompetitionManager.GetCompetitionWinner("UEFA_2") == this) return true;

        return false;
    }
    public bool HasWonCup()
    {
        // True when the club holds any domestic cup or either European trophy.
        if (HasWonDomesticCup()) return true;

        if (HasWonEuropeanCup()) return true;

        return false;
    }
    /// <summary>
    /// result uses 1, 0 and -1 for win, draw and loss. meddlingCost adds to the user's running
    /// interference total. Several branches return early and skip both the meddling tally and
    /// CheckForNextFixtureMessages at the end.
    /// </summary>
    public void CheckForPostMatchMessages(int result, int matchDurationInMins, int meddlingCost)
    {
        Fixture finishedFixture = GameController.Instance.GetTodaysFixture();
        MatchStats stats = finishedFixture.GetTeamStats(true);
        MatchStats oppStats = finishedFixture.GetTeamStats(false);
        Club opponent;
        // The opponent is whichever side of today's fixture this club is not. If the club is on
        // neither side, the method returns before doing anything.
        if (finishedFixture._homeTeam == this)
            opponent = finishedFixture._awayTeam;
        else if (finishedFixture._awayTeam == this)
            opponent = finishedFixture._homeTeam;
        else return;

        Staff manager = GetStaffMember(StaffType.Manager);
        Staff physio = GetStaffMember(StaffType.Physiotherapist);

        List<Fixture> fixtures = null;
        // The last starting eleven and substitutes drive the injury checks and the choice of which
        // player speaks in the later messages.
        List<Player> lastEleven = _squadController.GetLastStartingEleven();
        List<Player> subs = _squadController.GetLastStartingSubs();

        // Several messages later on are limited to clubs that still have fixtures left this
        // season.
        bool isRemainingSeasonFixtures = FixtureManager.AnyRemainingSeasonFixturesForClub(ClubID);

        if (result == 1)
        {
            if (DataManager.Instance.CurrentUser.GetWinBonus() > 0)
            {
                RewardsList.NewReward(Reward.RewardType.MatchWin, 0);
            }
            // GiantKiller unlocks when the opponent's GetTier(true) value is lower than this
            // club's.
            if (opponent.GetTier(true) < GetTier(true))
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.GiantKiller);

            // Only a competition ID three characters long unlocks the league-win achievement.
            if (finishedFixture._compID.Length == 3)
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.WinLeagueGame);

            //Check for winning x games on the trot
            fixtures = FixtureManager.GetLastXFixturesForClub(ClubID, 20);

            // Counts wins from the start of the returned list of up to 20 fixtures and stops at
            // the first fixture this club did not win.
            int winCount = 0;

            for (int i = 0; i < fixtures.Count; i++)
            {
                if (fixtures[i].GetWinner() != this) break;
                winCount++;
            }

            if (winCount == 3) AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Win3GamesInARow);
            if (winCount == 10) AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Win10GamesInARow);

            // The streak headline fires at 4 wins and then at every even count after it: 4, 6, 8
            // and so on. A count of 5 gives (5 - 4) % 2 = 1, so nothing is posted.
            if (winCount == 4 || (winCount > 4 && ((winCount - 4) % 2) == 0))
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.WinStreak, winCount);

            if (finishedFixture._homePenalties > 0 || finishedFixture._awayPenalties > 0)
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.WinOnPenalties);

            // A season win count of exactly 1 means this is the first win of the season.
            if (_seasonStats.won == 1)
                PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.FirstWin, null, ScriptLocalization.ButtonOkay, 0);

            PaperPlaneTools.RateBox.Instance.IncrementCustomCounter(1);
        }
        if (result == 0 && DataManager.Instance.CurrentUser.GetDrawBonus() > 0)
            RewardsList.NewReward(Reward.RewardType.MatchDraw, 0);

        if (result != 1)
        {
            fixtures = FixtureManager.GetLastXFixturesForClub(ClubID, 20);

            int unbeatenCount = 0;

            for (int i = 0; i < fixtures.Count; i++)
            {
                // Counts from the start of the list until a fixture that is unplayed or that this
                // club won. The headline then fires at 5 and every third count after: 5, 8, 11.
                if (!fixtures[i]._played || fixtures[i].GetWinner() == this) break;
                unbeatenCount++;
            }

            if (unbeatenCount == 5 || (unbeatenCount > 5 && ((unbeatenCount - 5) % 3) == 0))
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.WinlessRun, unbeatenCount);

            //Check for players asking to be changed after lack of 'wins'
            if (unbeatenCount >= 10 && isRemainingSeasonFixtures && manager != null && manager.Rating < 40 && GetCurrentRank() > ExpectedRank)
            {
                if (DataManager.Instance.CurrentUser.PlayersAskforChangeMsgShown == 0
                    || DataManager.Instance.CurrentUser.PlayersAskforChangeMsgShown + 9 <= DateManager.GetWeek())
                {
                    // Picks a random starter from the last eleven as the player asking for a
                    // change.
                    int i = UnityEngine.Random.Range(0, lastEleven.Count);
                    PanelManager.Instance.ShowTickerTapeMessage(lastEleven[i], TickerTapeEntry.TickerTapePanelType.PlayersAskforChange, null, ScriptLocalization.ButtonOkay, 1);
                    DataManager.Instance.CurrentUser.PlayersAskforChangeMsgShown = DateManager.GetWeek();
                }
            }
        }

        if (result != -1)
        {
            fixtures = FixtureManager.GetLastXFixturesForClub(ClubID, 20);
            int unbeatenCount = 0;

            // Counts from the start of the list until a fixture this club lost. The unbeaten
            // headline fires at 6 and every third count after: 6, 9, 12.
            for (int i = 0; i < fixtures.Count; i++)
            {
                if (fixtures[i].GetLoser() == this) break;
                unbeatenCount++;
            }

            if (unbeatenCount == 10)
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.TenGamesUnbeaten);

            if (unbeatenCount == 6 || (unbeatenCount > 6 && ((unbeatenCount - 6) % 3) == 0))
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.UnbeatenRun, unbeatenCount);

        }


        // When home, this club's stats come from GetTeamStats(true). When away, they come from
        // GetTeamStats(false), so the flag picks the home side's stats.
        if (finishedFixture._homeTeam == this)
        {
            if (finishedFixture._awayScore == 0)
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.KeepCleanSheet);
            if (stats._successfulPasses >= 500)
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Make500PassesInMatch);
            if (stats._shotsOnTarget >= 20)
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Have20ShotsOnTargetInAMatch);

        }
        else if (finishedFixture._awayTeam == this)
        {
            if (finishedFixture._homeScore == 0)
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.KeepCleanSheet);
            if (oppStats._successfulPasses >= 500)
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Make500PassesInMatch);
            if (oppStats._shotsOnTarget >= 20)
                AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Have20ShotsOnTargetInAMatch);
        }
        int ourRanking;
        int theirRanking;

        // League games compare table positions, where 1 is best. Other games use 100 minus club
        // rating so that a lower number is still stronger: a rating of 75 becomes 25.
        if (finishedFixture._fixtureType == FixtureType.League)
        {
            ourRanking = GetCurrentRank();
            theirRanking = opponent.GetCurrentRank();
        }
        else
        {
            ourRanking = 100 - GetClubRating();
            theirRanking = 100 - opponent.GetClubRating();
        }
        CompetitionManager.GetCompetition(finishedFixture._compID);

        CheckForCompetitionMessages(result, finishedFixture, ourRanking, opponent, theirRanking);

        //Monitor injured players in the starting 11 and do appropriate things based on their importance and the severity of the injury

        {
            // Each starter injured for more than a day gets a physio panel.
            for (int i = 0; i < lastEleven.Count; i++)
            {
                if (lastEleven[i].IsInjured() && lastEleven[i].GetEstimatedDaysLeftUntilRecovery() > 1)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(physio, TickerTapeEntry.TickerTapePanelType.PlayerInjured1, null, ScriptLocalization.ButtonOkay, 1, (int)lastEleven[i]._pID);
                    // A loanee out for more than 42 days is sent back when their parent club still
                    // lists them as loaned out. Otherwise a first-string player out for more than
                    // 30 days, at a club with MedicalLevel under 5, gets a paid rehab offer from
                    // the manager.
                    if (lastEleven[i].IsOnLoan() && lastEleven[i].GetEstimatedDaysLeftUntilRecovery() > 6 * 7)
                    {
                        Club originalClub = DataManager.Instance.Clubs.Find(c => c.ClubID == lastEleven[i].LastClubID);

                        if (originalClub != null && originalClub._squadController.IsLoanedOutFromThisClub(lastEleven[i]))
                            originalClub._squadController.RetrieveLoan(lastEleven[i], true);
                    }
                    else if (lastEleven[i]._squadStatus == SquadStatus.FirstString && lastEleven[i].GetEstimatedDaysLeftUntilRecovery() > 30 && MedicalLevel < 5)
                        PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerRequestPlayerRehab, ScriptLocalization.BtnNo, ScriptLocalization.BtnYes, 3, (int)lastEleven[i]._pID, StoreManager.GetPlayerRehabPrice(lastEleven[i]));
                }
            }

            int injuryCount = 0;
            List<Player> players = _squadController.GetPlayers();

            for (int i = 0; i < players.Count; i++)
                if (players[i].IsInjured())
                    injuryCount++;

            // More than four injured players across the whole squad triggers the manager's injury
            // headline, at most once every 4 weeks.
            if (injuryCount > 4)
            {
                if (DataManager.Instance.CurrentUser.ManagerBemoansInjuriesHeadline == 0
                    || DataManager.Instance.CurrentUser.ManagerBemoansInjuriesHeadline + 4 <= DateManager.GetWeek())
                {
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ManagerBemonasInjuries);

                    DataManager.Instance.CurrentUser.ManagerBemoansInjuriesHeadline = DateManager.GetWeek();
                }
            }
        }

        {
            // Substitutes are checked for the long loan absence before the injury test. A returned
            // loanee gets no physio panel.
            for (int i = 0; i < subs.Count; i++)
            {
                if (subs[i].IsOnLoan() && subs[i].GetEstimatedDaysLeftUntilRecovery() > 6 * 7)
                {
                    Club originalClub = DataManager.Instance.Clubs.Find(c => c.ClubID == subs[i].LastClubID);

                    if (originalClub != null && originalClub._squadController.IsLoanedOutFromThisClub(subs[i]))
                        originalClub._squadController.RetrieveLoan(subs[i], true);
                }
                else if (subs[i].IsInjured() && subs[i].GetEstimatedDaysLeftUntilRecovery() > 1)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(physio, TickerTapeEntry.TickerTapePanelType.PlayerInjured1, null, ScriptLocalization.ButtonOkay, 1, (int)subs[i]._pID);

                    if (subs[i]._squadStatus == SquadStatus.FirstString && subs[i].GetEstimatedDaysLeftUntilRecovery() > 30 && MedicalLevel < 5)
                        PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerRequestPlayerRehab, ScriptLocalization.BtnNo, ScriptLocalization.BtnYes, 3, (int)subs[i]._pID, StoreManager.GetPlayerRehabPrice(subs[i]));
                }
            }
        }

        //Check for a plethora of other other messages that should possibly be generated

        //Messages that are every 8 games
        if (GetGamesPlayed() > 0 && (GetGamesPlayed() % 8) == 0)
        {
            // Form is judged every eighth game played, but only once the user has been in the job
            // for more than 7 of GetTimeInCurrentJob's units and fixtures remain this season.
            if (DataManager.Instance.CurrentUser.GetTimeInCurrentJob() > 7)
            {
                if (isRemainingSeasonFixtures)
                {
                    fixtures = FixtureManager.GetLastXFixturesForClub(ClubID, 6);

                    if (fixtures.Count >= 6)
                    {
                        // Scores the last six fixtures at 3 per win and 1 per draw, where
                        // GetWinner() is null, for a maximum of 18. Under 6 worries the board and
                        // over 11 pleases it. Under 5 also queues the Points2 question and the
                        // fans' unrest headline. From 5 to 7, Range(1, 100) gives 1 to 99, so
                        // Points1 is chosen on 50 of the 99 values and Points3 on the rest.
                        int pointsFromMatches = 0;

                        for (int i = 0; i < fixtures.Count; i++)
                        {
                            if (fixtures[i].GetWinner() == this)
                                pointsFromMatches += 3;
                            else if (fixtures[i].GetWinner() == null)
                                pointsFromMatches++;
                        }
                        if (pointsFromMatches < 6)
                            PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardConcernedWithForm, null, ScriptLocalization.ButtonOkay, 0);
                        else if (pointsFromMatches > 11)
                            PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardPleasedWithForm, null, ScriptLocalization.ButtonOkay, 0);

                        if (pointsFromMatches < 5)
                            MatchDayPrePressConference.SetPendingPreMatchQuestion(MatchDayPrePressConference.PreConferenceType.Points2, -1);
                        else if (pointsFromMatches < 8)
                        {
                            //50/50 on which message to give
                            if (UnityEngine.Random.Range(1, 100) <= 50)
                                MatchDayPrePressConference.SetPendingPreMatchQuestion(MatchDayPrePressConference.PreConferenceType.Points1, -1);
                            else
                                MatchDayPrePressConference.SetPendingPreMatchQuestion(MatchDayPrePressConference.PreConferenceType.Points3, -1);

                        }

                        if (pointsFromMatches < 5)
                            Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.FansUnrest);
                    }
                }
            }
        }

        //Bored of his team's football
        if (GetGamesPlayed() > 10 && GetCurrentRank() > ExpectedRank)
        {
            // Needs more than 10 games played and a rank worse than expected, with a 9-week
            // cooldown between headlines.
            if (DataManager.Instance.CurrentUser.BoringFootballHeadline == 0 || DataManager.Instance.CurrentUser.BoringFootballHeadline + 9 <= DateManager.GetWeek())
            {
                // Reuses the list already fetched in this method when there is one. The goal sum
                // then covers every fixture in that list, and the check needs at least ten of
                // them.
                if (fixtures == null) fixtures = FixtureManager.GetLastXFixturesForClub(ClubID, 10);

                if (fixtures != null && fixtures.Count >= 10)
                {
                    int goalCount = 0;
                    for (int i = 0; i < fixtures.Count; i++)
                    {
                        if (fixtures[i]._homeTeam == this)
                            goalCount += fixtures[i]._homeScore;
                        else if (fixtures[i]._awayTeam == this)
                            goalCount += fixtures[i]._awayScore;
                    }

                    // Fewer than 8 goals across those fixtures posts the boring-football headline
                    // and stamps the week.
                    if (goalCount < 8)
                    {
                        Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.BoringFootball);
                        DataManager.Instance.CurrentUser.BoringFootballHeadline = DateManager.GetWeek();
                    }
                }
            }
        }

        // Set when the manager is sacked or resigns, so the later performance messages about the
        // manager are skipped for this match.
        bool hasManagerJustBeenFired = false;

        if (result == 1)
        {
            // A win while ranked more than 17 places worse than the opponent, for example 20
            // against 2, posts the exceptional-result headline. Beyond 10 places, the manager's
            // praise is shown and the method returns.
            if (ourRanking > theirRanking + 17)
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.ExceptionalResult, opponent.ClubID);

            if (ourRanking > theirRanking + 10)
            {
                PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerLadsPerformedWell, null, ScriptLocalization.ButtonOkay, 0);
                return;
            }
        }

        else if (result == -1)
        {
            DateTime date = DateManager.GetDate();
            // From August to December there is a 20% chance that one of the starters speaks up
            // after a loss.
            if (UnityEngine.Random.Range(0, 100) < 20 && date.Month > 7)
            {
                int i = UnityEngine.Random.Range(0, 4);
                // After sorting by Overall in ascending order, index Count - (i + 1) with i from 0
                // to 3 selects one of the four highest-rated starters. The player being complained
                // about is orderedList[0], the lowest-rated.
                var orderedPlayers = lastEleven.OrderBy(p => p.Overall);
                //Pick one of the four best rated players in the starting 11
                List<Player> orderedList = orderedPlayers.ToList();
                PanelManager.Instance.ShowTickerTapeMessage(orderedList[orderedList.Count - (i + 1)], TickerTapeEntry.TickerTapePanelType.PlayerMoansAboutPlayer, ScriptLocalization.ButtonOkay, ScriptLocalization.Squad, 0, (int)orderedList[0]._pID);
                return;
            }

            //Players not very happy with manager?
            else if (manager != null && manager.Morale < 35 && lastEleven != null && lastEleven.Count > 0)
            {
                // A manager with morale under 35 prompts a random starter to say the manager's
                // mood is not helping.
                int i = UnityEngine.Random.Range(0, lastEleven.Count);
                PanelManager.Instance.ShowTickerTapeMessage(lastEleven[i], TickerTapeEntry.TickerTapePanelType.ManagersMoodNotHelping, ScriptLocalization.ButtonOkay, ScriptLocalization.ManagerProfile, 2);
                return;
            }

            //Board Style 5 - will sometimes sac managers after badly lost matches
            else if ((date.Month == 12 || date.Month < 5) && DataManager.Instance.CurrentUser.BoardConfidenceInManager < 40 && BoardStyle == 5)
            {
                // Board style 5, from December to April with board confidence under 40, can sack
                // after a loss by two or more goals when the club is more than 5 places below its
                // expected lower finish. It then has a 30% chance.
                if (GetCurrentRank() > GetExpectedFinishLowerBound() + 5 && Mathf.Abs(finishedFixture._homeScore - finishedFixture._awayScore) >= 2)
                {
                    if (UnityEngine.Random.Range(0, 100) < 30) //30% chance of sacking when the above things are true
                    {
                        _staffController.Fire(manager, true, false, true);
                        PanelManager.Instance.ShowTickerTapeMessage(this, TickerTapeEntry.TickerTapePanelType.BoardSacksManagerWithoutTelling, null, ScriptLocalization.ButtonOkay, 0, (int)manager.StaffID);
                        hasManagerJustBeenFired = true;
                    }
                }
            }

            if (!hasManagerJustBeenFired && finishedFixture._homeTeam == this)
            {
                //Manager's morale is low, and his confidence with the team too = resignation?
                if (manager != null && manager.StaffID != -1 && (date.Month > 10 || date.Month < 6) && manager.Morale < 30 && DataManager.Instance.CurrentUser.BoardConfidenceInManager < 30)
                {
                    // Also needs a rank more than 5 places worse than expected or a place in the
                    // bottom three. With 20 teams, a rank above 17 means 18th or lower.
                    if (GetCurrentRank() > ExpectedRank + 5 || GetCurrentRank() > GetCurrentLeague().GetTeamCount() - 3)
                    {
                        //Should be a same or better club
                        if (manager.Rating > GetClubRating() && manager.Rating > DataManager.Instance.CurrentUser.GetRating())
                        {
                            PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerResignsUnhappy, null, ScriptLocalization.ButtonOkay, 0);
                            hasManagerJustBeenFired = true;
                        }
                    }
                }
            }

            //Just lost a game - manager unhappy with performance (possible resignation, or maybe unhappy with attitude but no board confidence hit)
            if (!hasManagerJustBeenFired)
            {
                // Losing to an opponent ranked more than 7 places worse shows the manager's
                // performance complaint and returns.
                if (ourRanking < theirRanking - 7)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerNotHappyWithPerformance, null, ScriptLocalization.ButtonOkay, 0);
                    return;
                }
                else if (ourRanking < theirRanking - 10)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerNotHappyWithAttitude, null, ScriptLocalization.ButtonOkay, 0);
                    return;
                }
            }
            if (isRemainingSeasonFixtures)
            {
                // Losing to a side more than 17 places worse posts the poor-result headline.
                // Otherwise the style and fan headlines below are considered.
                if (ourRanking < theirRanking - 17)
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.PoorResult1, opponent.ClubID);
                else
                {
                    //Poor result causes a stir with fans, causes some intervention and news article
                    //Has the club been one dimensional with it's style of play? e.g. If they are negative 
                    bool styleHeadlineShown = false;

                    // A PlayingStyle of 1 while the manager prefers style 2 or 3, or a
                    // PlayingStyle of 2 or 3 while the manager prefers 1, posts a style headline
                    // once the club is more than 4 places worse than expected. Each has its own
                    // 9-week cooldown.
                    if (PlayingStyle == 1)
                    {
                        //Negative attacking play
                        if ((manager.GetPreferredPlaystyle(false) == 2 || manager.GetPreferredPlaystyle(false) == 3) && GetCurrentRank() > this.ExpectedRank + 4)
                        {
                            if (DataManager.Instance.CurrentUser.PoorStyleNotPassingHeadline == 0 || DataManager.Instance.CurrentUser.PoorStyleNotPassingHeadline + 9 <= DateManager.GetWeek())
                            {
                                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.PoorStyleNotPassing);
                                DataManager.Instance.CurrentUser.PoorStyleNotPassingHeadline = DateManager.GetWeek();
                                styleHeadlineShown = true;
                            }
                        }
                    }
                    if (PlayingStyle == 2 || PlayingStyle == 3)
                    {
                        //Long ball or Direct
                        if (manager.GetPreferredPlaystyle(false) == 1 && GetCurrentRank() > this.ExpectedRank + 4)
                        {
                            if (DataManager.Instance.CurrentUser.PoorStyleNotLongBallDirectHeadline == 0 || DataManager.Instance.CurrentUser.PoorStyleNotLongBallDirectHeadline + 9 <= DateManager.GetWeek())
                            {
                                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.PoorStyleNotLongBallDirect);
                                DataManager.Instance.CurrentUser.PoorStyleNotLongBallDirectHeadline = DateManager.GetWeek();
                                styleHeadlineShown = true;
                            }
                        }
                    }

                    // The fans' sacking headline needs no style headline this match, a date from
                    // November to April, a home game and fan confidence under 25. It has a 5-week
                    // cooldown.
                    if (!styleHeadlineShown && (DateManager.GetDate().Month > 10 || DateManager.GetDate().Month < 5))
                    {
                        if (DataManager.Instance.CurrentUser.FansConfidenceInYou < 25 && finishedFixture._homeTeam == this)
                        {
                            if (DataManager.Instance.CurrentUser.FansWantYouSackedHeadline == 0 || DataManager.Instance.CurrentUser.FansWantYouSackedHeadline + 5 <= DateManager.GetWeek())
                            {
                                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.FansWantYouSacked);
                                DataManager.Instance.CurrentUser.FansWantYouSackedHeadline = DateManager.GetWeek();
                            }
                        }
                    }
                }
            }
        }
        // Thresholds shrink as Personality rises. At Personality 3 the threat comes above 50 and
        // the quit message above 100. With no manager both are int.MaxValue, so the total never
        // exceeds them.
        int meddlingBorderline = manager != null ? (8 - manager.Personality) * 10 : int.MaxValue;
        int meddlingQuit = manager != null ? (8 - manager.Personality) * 20 : int.MaxValue;
        if (meddlingCost > 0)
        {
            DataManager.Instance.CurrentUser.TeamMeddlingCostToDate += meddlingCost;

            // The threat panel is chosen until ManagerQuitThreatInterferenceIssued is set. After
            // that, the quit panel is chosen once the larger threshold is passed.
            if (!DataManager.Instance.CurrentUser.ManagerQuitThreatInterferenceIssued)
            {
                if (DataManager.Instance.CurrentUser.TeamMeddlingCostToDate > meddlingBorderline)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerQuitThreatInterference, null, ScriptLocalization.ButtonOkay, 0);
                }
            }
            else
            {
                if (DataManager.Instance.CurrentUser.TeamMeddlingCostToDate > meddlingQuit)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerQuitsInterference, null, ScriptLocalization.ButtonOkay, 0);
                }
            }
        }
        else
        {
            // A match with no meddling lets the running total fall by 5, never below 0.
            DataManager.Instance.CurrentUser.TeamMeddlingCostToDate = Mathf.Max(0, DataManager.Instance.CurrentUser.TeamMeddlingCostToDate - 5);
        }

        // Reached only when none of the earlier branches returned.
        CheckForNextFixtureMessages();
    }
}
