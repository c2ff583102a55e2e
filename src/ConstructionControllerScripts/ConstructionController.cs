/*
 * Manages construction upgrades (stadium, seating, facilities, training ground, academy, fitness,
 * medical) as jobs stored on the current user. BeginNewConstructionJob gets a duration from
 * GetDefaultJobDuration and registers the job with the user. For the player's own club it also
 * sends a board confirmation mail and unlocks an achievement. UpdateConstruction advances every
 * job by one step, writes the new level onto the owning club when a job finishes, and drops that
 * job. The static activeJobs list is reloaded from the user at the start of each update or lookup,
 * so it only mirrors the user's jobs as of the last reload.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public class ConstructionController
{
    /// <summary>
    /// Holds the list returned by the last call to CurrentUser.GetConstructionJobs(); it starts
    /// empty and is not kept in step with the user between reloads.
    /// </summary>
    static List<ConstructionJob> activeJobs = new List<ConstructionJob>();

    /// <summary>
    /// Empties whatever list the field refers to at the time; after any reload that is the list
    /// object last returned by GetConstructionJobs.
    /// </summary>
    public static void HardReset()
    {
        if (activeJobs != null)
        {
            activeJobs.Clear();
        }
    }

    // return an active job if club is allowed to start one
    public static ConstructionJob BeginNewConstructionJob(Club club, ConstructionType type, sbyte newLevel, int cost, bool expedited = false, int upgradeNumber = 1)
    {
        // The duration is computed as an int and narrowed to short for the job; the stadium tier
        // and upgradeNumber only affect seating jobs. The job is registered with the user before
        // any of the mail below, so it is stored for every club, not just the player's.
        ConstructionJob job = new ConstructionJob(club.ClubID, type, (short)GetDefaultJobDuration(type, newLevel, expedited, club.GetStadiumTier(), upgradeNumber), newLevel, expedited);
        DataManager.Instance.CurrentUser.RegisterConstructionJob(job);

        // Only the player's own club gets the per-season upgrade flag, the board mail and the
        // achievement; jobs for other clubs are registered silently.
        if (club == GameController.Instance.GetMyClub() && GameController.Instance.GetMyClub() != null)
        {
            // upgradesThisSeason is indexed by the enum's integer value, so its length has to
            // cover every ConstructionType.
            DataManager.Instance.CurrentUser.upgradesThisSeason[(int)type] = true;
            switch(type)
            {
                case ConstructionType.stadium:
                    MailManager.AddMail(Mail.MailType.UpgradeStadiumConfirmed, I2.Loc.ScriptLocalization.The_Board, 7, 0);
                    break;
                case ConstructionType.seating:
                    // The seating mail carries the capacity after the upgrade, computed from the
                    // current stadium tier and newLevel, along with the cost and
                    // club.GetCapacity(true).
                    MailManager.AddMail(Mail.MailType.UpgradeSeatingConfirmed, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, null, null, Club.GetCapacity(club.GetStadiumTier(), (int)newLevel), null, cost, club.GetCapacity(true));
                    AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.UpgradeSeating);
                    break;
                case ConstructionType.facilities:
                    MailManager.AddMail(Mail.MailType.UpgradeFacilitiesConfirmed, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, null, null, cost);
                    AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.UpgradeFacilities);
                    break;
                case ConstructionType.trainingGround:
                    MailManager.AddMail(Mail.MailType.UpgradeTrainingGConfirmed, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, null, null, cost);
                    AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.UpgradeTraining);
                    break;
                case ConstructionType.academy:
                    MailManager.AddMail(Mail.MailType.UpgradeAcademyConfirmed, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, null, null, cost);
                    AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.UpgradeYouth);
                    break;
                case ConstructionType.fitness:
                    MailManager.AddMail(Mail.MailType.UpgradeFitnessConfirmed, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, null, null, cost);
                    // Fitness and medical unlock the same UpgradeFacilities achievement as the
                    // facilities case.
                    AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.UpgradeFacilities);
                    break;
                case ConstructionType.medical:
                    MailManager.AddMail(Mail.MailType.UpgradeMedicalConfirmed, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, null, null, cost);
                    AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.UpgradeFacilities);
                    break;
            }
        }

        return job;
    }
    
    // user has paid to expedite, set bool and respond accordingly
    public static void ExpediteConstruction(int clubID, ConstructionType type)
    {
        // Matches on both club and type and takes the first hit, so if several jobs matched, only
        // the first would be expedited.
        ConstructionJob job = DataManager.Instance.CurrentUser.GetConstructionJobs().FirstOrDefault(j => j._clubID == clubID && j._jobType == type);

        if (job != null)
        {
            // Only sets the flag; the faster progress (3 days per Advance call, 4 for stadium)
            // takes effect on later UpdateConstruction calls.
            job.Expedite();
        }
        else
        {
            Debug.LogError("Trying to expedite none existant job");
        }
    }
    
    // advance construction by 1 day and apply completed jobs
    public static void UpdateConstruction()
    {
        // get active jobs for player
        activeJobs = DataManager.Instance.CurrentUser.GetConstructionJobs();
        if (activeJobs == null)
            return;

        // advance and check for completion
        for (int i = activeJobs.Count - 1;  i >= 0; i--)
        {
            // Walking the list backwards lets RemoveAt(i) drop a finished job without shifting the
            // jobs not yet visited. Advance moves _daysPassed on and returns true once it reaches
            // _jobLength.
            if (activeJobs[i].Advance())
            {
                // job has been completed - apply it to the club and remove the job from the user
                Club club = GameController.Instance.GetMyClub();
                // club starts as the player's club and is replaced by a lookup in
                // DataManager.Instance.Clubs when the job belongs to another club; isPlayerClub
                // decides whether mail, ticker and newspaper items are produced.
                bool isPlayerClub = false;

                // With no player club loaded, a finished job is still removed below but no club's
                // level is changed.
                if (club != null)
                {
                    if (activeJobs[i]._clubID != club.ClubID)
                    {
                        club = DataManager.Instance.Clubs.Find(c => c.ClubID == activeJobs[i]._clubID);
                    }
                    else
                    {
                        isPlayerClub = true;
                    }

                    switch (activeJobs[i]._jobType)
                    {
                        case ConstructionType.stadium:
                            // The completion mail is built after the tier change, so
                            // GetCapacity(false) reports the capacity at the new tier.
                            club.SetStadiumTier(activeJobs[i]._newLevel, 1);
                            if (isPlayerClub)
                                MailManager.AddMail(Mail.MailType.UpgradeStadiumCompleted, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, null, null, club.GetCapacity(false));
                            break;
                        case ConstructionType.seating:
                            club.SetSeatingTier(activeJobs[i]._newLevel);
                            if (isPlayerClub)
                                MailManager.AddMail(Mail.MailType.UpgradeSeatingCompleted, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, null, null, club.GetCapacity(false));
                            break;

                        case ConstructionType.facilities:
                            // Facilities, training ground, academy, fitness and medical
                            // completions simply overwrite the matching level property with
                            // _newLevel.
                            club.FacilitiesLevel = activeJobs[i]._newLevel;
                            if (isPlayerClub)
                                MailManager.AddMail(Mail.MailType.UpgradeFacilitiesCompleted, I2.Loc.ScriptLocalization.The_Board, 7, 0);
                            break;
                        case ConstructionType.trainingGround:
                            club.TrainingLevel = activeJobs[i]._newLevel;
                            if (isPlayerClub)
                            {
                                MailManager.AddMail(Mail.MailType.UpgradeTrainingGCompleted, I2.Loc.ScriptLocalization.The_Board, 7, 0);

                                List<Player> firstStringPlayers = club._squadController.GetFirstStringPlayers();
                                if (firstStringPlayers != null && firstStringPlayers.Count > 0)
                                {
                                    // The int overload of Random.Range excludes the upper bound,
                                    // so the index runs from 0 to Count - 1.
                                    int randomFirstTeamer = UnityEngine.Random.Range(0, firstStringPlayers.Count);
                                    PanelManager.Instance.ShowTickerTapeMessage(firstStringPlayers[randomFirstTeamer], TickerTapeEntry.TickerTapePanelType.PlayerLikeTrainingGround, null, I2.Loc.ScriptLocalization.ButtonOkay);
                                }

                                // The headline is queued as pending here rather than shown.
                                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.NewTrainingGroundOpen);
                            }
                            break;
                        case ConstructionType.academy:
                            club.YouthLevel = activeJobs[i]._newLevel;
                            if (isPlayerClub)
                            {
                                MailManager.AddMail(Mail.MailType.UpgradeAcademyCompleted, I2.Loc.ScriptLocalization.The_Board, 7, 0);
                                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.NewAcademyFacilitiesOpen);
                            }
                            break;
                        case ConstructionType.fitness:
                            club.FitnessLevel = activeJobs[i]._newLevel;
                            if (isPlayerClub)
                                MailManager.AddMail(Mail.MailType.UpgradeFitnessCompleted, I2.Loc.ScriptLocalization.The_Board, 7, 0);
                            break;
                        case ConstructionType.medical:
                            club.MedicalLevel = activeJobs[i]._newLevel;
                            if (isPlayerClub)
                                MailManager.AddMail(Mail.MailType.UpgradeMedicalCompleted, I2.Loc.ScriptLocalization.The_Board, 7, 0);
                            break;
                    }
                }
                // Runs for every finished job, whether or not a club was found and updated.
                activeJobs.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Returns the job length in the units ConstructionJob.Advance counts (one per call, or 3 or 4
    /// when expedited); the expedited argument does not change the value. A type with no case gives
    /// 0, which completes on the first Advance.
    /// </summary>
    public static int GetDefaultJobDuration(ConstructionType type, int newLevel, bool expedited, int stadiumLevel = 1, int increaseAmount = 1)
    {
        int jobDuration = 0;
        switch (type)
        {
            case ConstructionType.stadium:
                // Example: newLevel 2 gives 168 + 2 * 56 = 280.
                jobDuration = 168 + (newLevel * 56);
                break;
            case ConstructionType.seating:
                // increaseAmount is the number of seating steps bought at once; each step after
                // the first adds stadiumLevel * 35 + 7 - 35. Example: stadiumLevel 2 and
                // increaseAmount 3 give 3 * 77 - 2 * 35 = 161, against 77 for a single step.
                jobDuration = increaseAmount * (7 + (stadiumLevel * 35)) - ((increaseAmount - 1) * 35);
                break;
            case ConstructionType.facilities:
                // Example: level 3 takes 3 * 60 = 180 here, while fitness and medical at 40 per
                // level take 120.
                jobDuration = newLevel * 60;
                break;
            case ConstructionType.trainingGround:
                jobDuration = newLevel * 60;
                break;
            case ConstructionType.academy:
                jobDuration = newLevel * 60;
                break;
            case ConstructionType.fitness:
                jobDuration = newLevel * 40;
                break;
            case ConstructionType.medical:
                jobDuration = newLevel * 40;
                break;
        }
        return jobDuration;
    }

    /// <summary>
    /// Reloads the cache from the user first; FindAll builds a new list, so adding or removing
    /// entries in the result does not alter the user's list.
    /// </summary>
    public static List<ConstructionJob> GetActiveJobsForClub(int clubID)
    {
        activeJobs = DataManager.Instance.CurrentUser.GetConstructionJobs();
        return activeJobs.FindAll(j => j._clubID == clubID);
    }
    
    public static bool JobExists(int clubID, ConstructionType type)
    {
        activeJobs = DataManager.Instance.CurrentUser.GetConstructionJobs();
        // FirstOrDefault yields null when no job matches both club and type, which makes the
        // result false.
        return activeJobs.FirstOrDefault(j => j._clubID == clubID && j._jobType == type) != null;
    }

    public static bool AnyJobExists(int clubID)
    {
        activeJobs = DataManager.Instance.CurrentUser.GetConstructionJobs();
        return activeJobs.FirstOrDefault(j => j._clubID == clubID) != null;
    }
}
