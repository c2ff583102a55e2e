/*
 * Keeps one staff member per role for a single club in an array indexed by StaffType, and runs
 * everything that changes those slots: loading and de-duplicating staff, filling gaps with
 * generated caretakers, setting wages, hiring, firing, temporary and permanent assistant
 * promotion, yearly contract renewal, and AI staff searches. Initialise must run first, because it
 * sets the parent club that every other method reads. Nearly all methods read or write the shared
 * _allStaff array. _currentSearches tracks this club's open searches, which StaffTransferMarket
 * also holds, so Hire and ClearSearchRequests remove them from both places. A StaffID of -1 marks
 * a caretaker, and code throughout treats such a slot as still vacant.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

/// <summary>
/// Plain C# class rather than a MonoBehaviour, so Initialise takes the place of Unity lifecycle
/// calls and must be called before any other member.
/// </summary>
public class StaffController
{
    /// <summary>
    /// Set only by Initialise. It is read by almost every method, so calling them before Initialise
    /// dereferences null.
    /// </summary>
    private Club _parentClub;
    /// <summary>
    /// Only passed to the promotion offer message. PromoteAssistantManagerToManager doubles the
    /// wage with an inline 2, and Restore halves it with an inline 2.
    /// </summary>
    private const int wageMultiplierWhenPromotingToManager = 2;
    /// <summary>
    /// Builds the role slots from the global staff list, keeping at most one person per role, then
    /// makes sure every slot that gets a caretaker is filled before contracts are initialised.
    /// </summary>
    public void Initialise(Club parentClub)
    {
        _parentClub = parentClub;

        // FindAll returns a new List, so later changes to DataManager's list do not show up here
        // until the query is run again below.
        var allStaff = DataManager.Instance.Staff.FindAll(s => s.ClubID == _parentClub.ClubID);

        bool removed = false;

        // Walks every role index. If a role has several staff, all but the first in list order are
        // retired. For example, with three coaches, the second and third are retired.
        for (int r=0; r<(int)StaffType.NumTypes; r++)
        {
            if (allStaff.FindAll(s => (int)s.Position == r).Count() > 1)
            {
                var roleStaff = allStaff.FindAll(s => (int)s.Position == r);
                
                // Starts at 1, so roleStaff[0] is the one kept.
                for (int rs=1; rs<roleStaff.Count; rs++)
                {
                    roleStaff[rs].Retire();
                }
                removed = true;
            }
        }

        if (removed)
        {
            // Reruns the query so that the slot assignment below sees whatever effect Retire had
            // on the global list.
            allStaff = DataManager.Instance.Staff.FindAll(s => s.ClubID == _parentClub.ClubID);
        }

        // FirstOrDefault leaves a slot null when no staff member holds that role, and the
        // caretaker loop below handles that case.
        _allStaff[(int)StaffType.Manager] = allStaff.FirstOrDefault(s => s.Position == StaffType.Manager);
        _allStaff[(int)StaffType.AssistantManager] = allStaff.FirstOrDefault(s => s.Position == StaffType.AssistantManager);
        _allStaff[(int)StaffType.Coach] = allStaff.FirstOrDefault(s => s.Position == StaffType.Coach);
        _allStaff[(int)StaffType.Physiotherapist] = allStaff.FirstOrDefault(s => s.Position == StaffType.Physiotherapist);
        _allStaff[(int)StaffType.AcademyManager] = allStaff.FirstOrDefault(s => s.Position == StaffType.AcademyManager);
        _allStaff[(int)StaffType.Scout] = allStaff.FirstOrDefault(s => s.Position == StaffType.Scout);
        _allStaff[(int)StaffType.CommercialManager] = allStaff.FirstOrDefault(s => s.Position == StaffType.CommercialManager);
        _allStaff[(int)StaffType.SportsScientist] = allStaff.FirstOrDefault(s => s.Position == StaffType.SportsScientist);
        _allStaff[(int)StaffType.OverseasScout] = allStaff.FirstOrDefault(s => s.Position == StaffType.OverseasScout);
        _allStaff[(int)StaffType.U23Manager] = allStaff.FirstOrDefault(s => s.Position == StaffType.U23Manager);


        for (int r=0; r<_allStaff.Length; r++)
        {
            if (_allStaff[r] == null)
            {
                // Only slot indices 0 to 7 get a caretaker here. Higher indices stay null until
                // someone is hired.
                if (r < 8)
                {
                    _allStaff[r] = CreateCaretaker((StaffType)r);

                }
            }

            // Runs for loaded staff and new caretakers alike, so both get their club link and
            // contract set up.
            if (_allStaff[r] != null)
            {
                _allStaff[r].SetClub(_parentClub);
                _allStaff[r].InitialiseContract();
            }
        }
    }

    /// <summary>
    /// Gives a weekly wage only to staff whose Wage is still 0, so wages that were already set or
    /// loaded are never overwritten.
    /// </summary>
    public void InitialiseWages()
    {
        for (int r=0; r<_allStaff.Length; r++)
        {
            if (_allStaff[r] != null)
            {
                if (_allStaff[r].Wage == 0)
                {                                           
                    // The annual share of the total wage budget is 0.065 plus 0.0025 per rating
                    // point above the club, and the penalty side is floored at -0.03. For example,
                    // +10 gives 0.09, while -20 would give 0.015 but is clamped to 0.035. The
                    // result is then divided into weeks, scaled by the role's modifier, and
                    // truncated to int.
                    _allStaff[r].Wage = (int)(_parentClub._financeController.GetTotalWageBudget() * (0.065f + Mathf.Max((_allStaff[r].Rating - _parentClub.GetClubRating()) * 0.0025f, -0.03f)) / Constants.WEEKS_IN_YEAR * Staff.GetWageModifier(_allStaff[r].Position));
                }
            }
        }
    }

    /// <summary>
    /// Returns the slot holder. For eight roles an empty slot is filled with a new caretaker on the
    /// spot, so this getter can change _allStaff. OverseasScout, U23Manager and any other value can
    /// still return null.
    /// </summary>
    public Staff GetStaffMember(StaffType role)
    {
        Staff staffMember = null;

        switch (role)
        {
            case StaffType.Manager:
                staffMember = _allStaff[(int)StaffType.Manager];
                break;
            case StaffType.AssistantManager:
                staffMember = _allStaff[(int)StaffType.AssistantManager];
                break;
            case StaffType.Coach:
                staffMember = _allStaff[(int)StaffType.Coach];
                break;
            case StaffType.Physiotherapist:
                staffMember = _allStaff[(int)StaffType.Physiotherapist];
                break;
            case StaffType.AcademyManager:
                staffMember = _allStaff[(int)StaffType.AcademyManager];
                break;
            case StaffType.Scout:
                staffMember = _allStaff[(int)StaffType.Scout];
                break;
            case StaffType.CommercialManager:
                staffMember = _allStaff[(int)StaffType.CommercialManager];
                break;
            case StaffType.SportsScientist:
                staffMember = _allStaff[(int)StaffType.SportsScientist];
                break;
            case StaffType.OverseasScout:
                staffMember = _allStaff[(int)StaffType.OverseasScout];
                break;
            case StaffType.U23Manager:
                staffMember = _allStaff[(int)StaffType.U23Manager];
                break;
        }

        // A filled slot is returned as is. The second switch is reached only for an empty slot.
        if (staffMember != null) return staffMember;

        switch (role)
        {
            case StaffType.Manager:
                _allStaff[(int)StaffType.Manager] = CreateCaretaker(role);
                return _allStaff[(int)StaffType.Manager]; 
            case StaffType.AssistantManager:
                _allStaff[(int)StaffType.AssistantManager] = CreateCaretaker(role);
                return _allStaff[(int)StaffType.AssistantManager]; 
            case StaffType.Coach:
                _allStaff[(int)StaffType.Coach] = CreateCaretaker(role);
                return _allStaff[(int)StaffType.Coach]; 
            case StaffType.Physiotherapist:
                _allStaff[(int)StaffType.Physiotherapist] = CreateCaretaker(role);
                return _allStaff[(int)StaffType.Physiotherapist]; 
            case StaffType.AcademyManager:
                _allStaff[(int)StaffType.AcademyManager] = CreateCaretaker(role);
                return _allStaff[(int)StaffType.AcademyManager]; 
            case StaffType.Scout:
                _allStaff[(int)StaffType.Scout] = CreateCaretaker(role);
                return _allStaff[(int)StaffType.Scout]; 
            case StaffType.CommercialManager:
                _allStaff[(int)StaffType.CommercialManager] = CreateCaretaker(role);
                return _allStaff[(int)StaffType.CommercialManager]; 
            case StaffType.SportsScientist:
                _allStaff[(int)StaffType.SportsScientist] = CreateCaretaker(role);
                return _allStaff[(int)StaffType.SportsScientist]; 
            default:
                return null;
        }
    }

    /// <summary>
    /// Returns the internal array itself. Writes by callers change this controller's slots, and
    /// entries may be null.
    /// </summary>
    public Staff[] GetAllStaff()
    {
        return _allStaff;
    }

    /// <summary>
    /// Moves the assistant into the manager slot as a temporary promotion. The flag and saved
    /// rating on CurrentUser let RestoreManagerToAssistantManager undo it later. Nothing happens if
    /// there is no assistant.
    /// </summary>
    public void PromoteAssistantManagerToManager()
    {
        int assistantIndex = (int)StaffType.AssistantManager;
        int managerIndex = (int)StaffType.Manager;

        if (_allStaff[assistantIndex] != null)
        {
            DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager = true;
            // Saved before the rating cut below, so Restore can put back the exact original
            // rating.
            DataManager.Instance.CurrentUser.AssistantManagerRestoreRating = _allStaff[assistantIndex].Rating;

            if (_allStaff[managerIndex] != null)
            {
                 // The outgoing manager is paid the default severance and detached from the club
                 // before the slot is overwritten.
                 _parentClub._financeController.PaySeverance(GetDefaultSeverence(_allStaff[managerIndex]));
                _allStaff[managerIndex].SetClub(null);
            }
            // The same Staff object now sits in the manager slot, and its Position, Rating and
            // Wage are changed in place.
            _allStaff[managerIndex] = _allStaff[assistantIndex];


            _allStaff[managerIndex].Position = StaffType.Manager;

            // Cuts the rating by 5% and truncates to sbyte. For example, 73 becomes 69 (from
            // 69.35).
            _allStaff[managerIndex].Rating = (sbyte)(_allStaff[managerIndex].Rating * 0.95f);
            _allStaff[managerIndex].Wage *= 2;
            // The old assistant slot now points at the promoted person, so it is replaced with a
            // fresh caretaker.
            _allStaff[assistantIndex] = CreateCaretaker(StaffType.AssistantManager);
        }
    }

    /// <summary>
    /// Reverses a temporary promotion. It moves whoever holds the manager slot back to assistant
    /// and does not check PromotedAssistantManagerToManager first.
    /// </summary>
    public void RestoreManagerToAssistantManager()
    {
        int assistantIndex = (int)StaffType.AssistantManager;
        int managerIndex = (int)StaffType.Manager;

        if (_allStaff[(int)StaffType.Manager] != null)
        {

            string promotedManagerName = string.Empty;
            // Reads the name from slot index 1 before the slots are rewritten, and passes it into
            // the mail sent at the end.
            if (_allStaff[1] != null)
            {
                promotedManagerName = _allStaff[1].Name;
            }

            DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager = false;

            if (_allStaff[assistantIndex] != null)
            {
                 // Whoever filled the assistant slot in the meantime, usually the caretaker from
                 // the promotion, is paid severance and detached.
                 _parentClub._financeController.PaySeverance(GetDefaultSeverence(_allStaff[assistantIndex]));
                _allStaff[assistantIndex].SetClub(null);
            }
            _allStaff[assistantIndex] = _allStaff[managerIndex];

            _allStaff[assistantIndex].Position = StaffType.AssistantManager;
            // Restores the rating saved at promotion time instead of reversing the 5% cut.
            // Reversing the cut would not return the original value after truncation.
            _allStaff[assistantIndex].Rating = (sbyte)DataManager.Instance.CurrentUser.AssistantManagerRestoreRating;
            // Integer halving drops any odd unit. For example, 1001 becomes 500.
            _allStaff[assistantIndex].Wage /= 2;
            // The manager slot is left to a new caretaker, because its previous holder has just
            // moved to assistant.
            _allStaff[managerIndex] = CreateCaretaker(StaffType.Manager);

            MailManager.AddMail(Mail.MailType.AssistantManagerReturns, I2.Loc.ScriptLocalization.The_Board, (int)Newspaper.NewsPaperTier.U19, 1, -1, null, _allStaff[assistantIndex], null, 0, promotedManagerName);
        }
    }

    /// <summary>
    /// Computes the permanent manager wage offered to the assistant. The source is the manager slot
    /// while a temporary promotion is active, and the assistant slot otherwise.
    /// </summary>
    private int CalcManagerWageWhenPromotingAsssistant()
    {
        Staff source;
        if (DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager)
        {
            source = GetStaffMember(StaffType.Manager);
        }
        else 
        {
            source = GetStaffMember(StaffType.AssistantManager);
        }

        int wage;
        // A source in the Manager position carries the doubled temporary wage, so it is halved
        // back to the assistant's base first.
        if (source.Position == StaffType.Manager)
        {
            wage = source.Wage / 2;
        }
        else
        {
            wage = source.Wage;
        }

        // The multiplier is 2 plus one twentieth of the rating gap to the club. For example, wage
        // 1000 with rating 70 at a club rated 60 gives 2.5, so 2500 before rounding. It falls to
        // zero when the rating is 40 below the club's.
        float howProud = 2f + ((float)source.Rating - (float)source.GetClub().GetClubRating()) / 20f;
        wage = (int)Utils.RoundToSignificantFigure(wage * howProud);

        return wage;
    }

    /// <summary>
    /// Sets the permanent wage. Only the wage and the flag change, and slots and positions stay as
    /// they are.
    /// </summary>
    public void MakeAssistantManagerPromotionPermanent()
    {
        Staff source;
        if (DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager)
        {
            source = GetStaffMember(StaffType.Manager);
        }
        else 
        {
            source = GetStaffMember(StaffType.AssistantManager);
        }

        // The wage is computed before the flag is cleared. CalcManagerWageWhenPromotingAsssistant
        // reads the same flag, so it picks the same source as this method and still halves a
        // temporarily doubled wage.
        source.Wage = CalcManagerWageWhenPromotingAsssistant();

        DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager = false;
    }

    /// <summary>
    /// Shows the staff member's answer to a permanent promotion offer. The bool is passed through
    /// as 1 or 0 so the message knows whether a resignation was already on the table.
    /// </summary>
    public void AskToMakeAssistantManagerPromotionPermanent(bool assistantOfferedResignation)
    {
        Staff man;
        if (DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager)
        {
            man = GetStaffMember(StaffType.Manager);
        }
        else 
        {
            man = GetStaffMember(StaffType.AssistantManager);
        }

        int managerAlreadyResigning;
        if (assistantOfferedResignation)
        {
            managerAlreadyResigning = 1;
        }
        else
        {
            managerAlreadyResigning = 0;
        }

        // Refuses when the rating is more than 2 below the club's. For example, at a club rated
        // 60, 57 refuses and 58 gets an offer.
        if (man.Rating < man.GetClub().GetClubRating() - 2)
        {
            PanelManager.Instance.ShowTickerTapeMessage(man, TickerTapeEntry.TickerTapePanelType.AssistantManPromoteNo,  null,   I2.Loc.ScriptLocalization.ButtonOkay, -1, managerAlreadyResigning);
        }
        else
        {
            int wage = CalcManagerWageWhenPromotingAsssistant();
            // Passes the wage multiplier constant and the computed wage, so the message shows the
            // same figure that MakeAssistantManagerPromotionPermanent will later set.
            PanelManager.Instance.ShowTickerTapeMessage(man, TickerTapeEntry.TickerTapePanelType.AssistantManPromoteOfferYes, I2.Loc.ScriptLocalization.BtnNo, I2.Loc.ScriptLocalization.BtnYes, -1, wageMultiplierWhenPromotingToManager, wage, managerAlreadyResigning);
        }
    }

    /// <summary>
    /// Maps a role to its localised title. NumTypes or any unlisted value falls through to null.
    /// </summary>
    public static string GetStaffRoleString(StaffType role)
    {
        switch (role)
        {
            case StaffType.Manager:
                return I2.Loc.ScriptLocalization.Manager;
            case StaffType.AssistantManager:
                return I2.Loc.ScriptLocalization.Assistant_Manager;
            case StaffType.Coach:
                return I2.Loc.ScriptLocalization.Head_Coach;
            case StaffType.Physiotherapist:
                return I2.Loc.ScriptLocalization.Physio;
            case StaffType.AcademyManager:
                return I2.Loc.ScriptLocalization.AcademyManager;
            case StaffType.Scout:
                return I2.Loc.ScriptLocalization.Scout;
            case StaffType.CommercialManager:
                return I2.Loc.ScriptLocalization.CommercialMan;
            case StaffType.SportsScientist:
                return I2.Loc.ScriptLocalization.SportsScientist;
            case StaffType.OverseasScout:
                return I2.Loc.ScriptLocalization.OverseasScout;
            case StaffType.U23Manager:
                return I2.Loc.ScriptLocalization.U23Manager;
        }
        return null;
    }

    /// <summary>
    /// Mean rating of all occupied roles, truncated to int. Because GetStaffMember creates
    /// caretakers for eight roles, only OverseasScout and U23Manager can be skipped, and the count
    /// is never zero. For example, ratings 80, 70 and 60 give 70.
    /// </summary>
    public int GetStaffRating()
    {
        float runningTotal = 0;
        float staffCount = 0;

        for (int r=0; r<(int)StaffType.NumTypes; r++)
        {
            Staff staffMember = GetStaffMember((StaffType)r);
            if (staffMember != null)
            {
                runningTotal += staffMember.Rating;

                staffCount++;
            }
        }
        // The achievement can only unlock when this controller belongs to the player's own club
        // and the untruncated average is 90 or more.
        if (_parentClub == GameController.Instance.GetMyClub() &&  runningTotal / staffCount >= 90f)
        {
            AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.Have90PlusRatedStaff);
        }
        return (int)(runningTotal / staffCount);
    }

    /// <summary>
    /// Weighted mean over eight roles. The weights 3, 2, 2, 1, 1, 2, 2, 1 sum to 14, so the result
    /// stays on the rating scale; all staff at 60 gives 60. Each lookup creates a caretaker if
    /// needed, so none of these reads gets null.
    /// </summary>
    public float GetWeightedStaffRating()
    {
        float runningTotal = 0;

        Staff staffMember = GetStaffMember(StaffType.Manager);
        runningTotal += (float)staffMember.Rating * 3f;

        staffMember = GetStaffMember(StaffType.AssistantManager);
        runningTotal += (float)staffMember.Rating * 2f;

        staffMember = GetStaffMember(StaffType.Coach);
        runningTotal += (float)staffMember.Rating * 2f;

        staffMember = GetStaffMember(StaffType.Scout);
        runningTotal += (float)staffMember.Rating * 1f;

        staffMember = GetStaffMember(StaffType.Physiotherapist);
        runningTotal += (float)staffMember.Rating * 1f;

        staffMember = GetStaffMember(StaffType.AcademyManager);
        runningTotal += (float)staffMember.Rating * 2f;

        staffMember = GetStaffMember(StaffType.CommercialManager);
        runningTotal += (float)staffMember.Rating * 2f;

        staffMember = GetStaffMember(StaffType.SportsScientist);
        runningTotal += (float)staffMember.Rating * 1f;

        float result = runningTotal / 14f;
        return result;
    }

    /// <summary>
    /// AI clubs score applicants and make offers themselves, while the player's club only keeps its
    /// market requests in step with vacancies.
    /// </summary>
    public void ProcessStaffActions(bool myClub)
    {
        if (myClub == false)
        {
            ProcessSearchRequests(myClub);
        }
        else
        {
            ProcessSearchRequestsForMyClub();
        }
    }

    /// <summary>
    /// Sums weekly wages of filled slots, including caretakers, and skips nulls.
    /// </summary>
    public int GetTotalStaffWage()
    {
        int runningTotal = 0;

        for (int r=0; r<_allStaff.Length; r++)
        {
            if (_allStaff[r] != null)
            {
                runningTotal += _allStaff[r].Wage;
            }
        }

        return runningTotal;
    }
    
    public void MaxStaffMorale()
    {
        for (int s=0; s<_allStaff.Length; s++)
        {
            if (_allStaff[s] != null)
            {
                _allStaff[s].Morale = 100;
            }
        }
    }

    /// <summary>
    /// Raises morale by amount, capped at 100. There is no lower bound, so a negative amount lowers
    /// morale without limit.
    /// </summary>
    public void BoostStaffMoraleByAmount(float amount)
    {
        for (int s=0; s<_allStaff.Length; s++)
        {
            if (_allStaff[s] != null)
            {
                _allStaff[s].Morale = Mathf.Min(_allStaff[s].Morale + amount, 100f);
            }
        }
    }
    public void AdjustStaffMoraleForAnyClubMode()
    {
        // The gap between the user's rating and the club's rating shifts every staff member's
        // morale by the same amount.
        float delta = DataManager.Instance.CurrentUser.GetRating() - _parentClub.GetClubRating();

        for (int s=0; s<_allStaff.Length; s++)
        {
            if (_allStaff[s] != null)
            {
                // The clamp also pulls any morale outside 45 to 85 into that range. For example,
                // 80 plus a gap of 10 becomes 85, and 30 plus a gap of -5 becomes 45.
                _allStaff[s].Morale = Mathf.Clamp(_allStaff[s].Morale + delta, 45, 85);
            }
        }

    }
    
    
    private Staff CreateCaretaker(StaffType position)
    {
        Staff newStaff = new Staff();
        newStaff.Name = I2.Loc.ScriptLocalization.Caretaker;
        newStaff.PreferredPlaystyle = _parentClub.PlayingStyle;
        DateTime date = DateManager.GetDate();
        // Subtracts 365 days per year of age, with the age drawn from 30 to 60 (the int Range
        // excludes 61). Leap days are ignored, so the birth date can sit a few days off a whole
        // age.
        date = date.AddDays(-(365 * UnityEngine.Random.Range(30, 61)));
        newStaff.DateOfBirth = date.ToString("M/d/yyyy");
        // Int Range excludes the maximum, so formation index is 0 to 15, mentality and tactic 0 to
        // 2, and personality 1 to 5.
        newStaff.PreferredFormation = (FormationID)UnityEngine.Random.Range(0, 16);
        newStaff.Mentality = (sbyte)UnityEngine.Random.Range(0, 3);
        newStaff.Tactic = (sbyte)UnityEngine.Random.Range(0, 3);
        newStaff.Personality = (sbyte)UnityEngine.Random.Range(1, 6);
        newStaff.Nationality = Utils.GetNationality(_parentClub.Country);
        newStaff.StaffID = -1;
        newStaff.Morale = UnityEngine.Random.Range(50f, 75f);
        // Rating is 30 plus 5 per tier above tier 6, plus -2 to 2. For example, tier 1 gives 53 to
        // 57 and tier 6 gives 28 to 32.
        newStaff.Rating = (sbyte)(30 + (6 - _parentClub.GetTier(true)) * 5 + UnityEngine.Random.Range(-2, 3));
        newStaff.Position = position;
        // Computed after Position is set on the line above.
        newStaff.Wage = (int)(newStaff.GetMinimumWage() * 1.5f);
        newStaff.SetClub(_parentClub);
        
        newStaff._avatarID = Avatar.GetRandomSeed((int)GenderType.Male, (int)PersonaType.Coach);

        return newStaff;
    }

    /// <summary>
    /// Used by Fire. It copies the assistant's style, tactics, personality and nationality, and
    /// takes 80% of their rating. Falls back to a plain caretaker when the assistant slot is empty
    /// or already a caretaker.
    /// </summary>
    private Staff CreateCaretakerFromAssistantManager(StaffType position)
    {
        if (_allStaff[(int)StaffType.AssistantManager] == null || _allStaff[(int)StaffType.AssistantManager].StaffID == -1)
        {
            return CreateCaretaker(position);
        }

        Staff newStaff = new Staff();
        newStaff.Name = I2.Loc.ScriptLocalization.Caretaker;
        newStaff.PreferredPlaystyle = _allStaff[(int)StaffType.AssistantManager].PreferredPlaystyle;
        DateTime date = DateManager.GetDate();
        date = date.AddDays(-(365 * UnityEngine.Random.Range(30, 61)));
        newStaff.DateOfBirth = date.ToString("M/d/yyyy");
        newStaff.PreferredFormation = _allStaff[(int)StaffType.AssistantManager].PreferredFormation;
        newStaff.Mentality = _allStaff[(int)StaffType.AssistantManager].Mentality;
        newStaff.Tactic = _allStaff[(int)StaffType.AssistantManager].Tactic;
        newStaff.Personality = _allStaff[(int)StaffType.AssistantManager].Personality;
        newStaff.Nationality = _allStaff[(int)StaffType.AssistantManager].Nationality;
        newStaff.StaffID = -1;
        newStaff.Morale = UnityEngine.Random.Range(50f, 75f);
        // Truncated after scaling. For example, an assistant rated 73 gives a caretaker rated 58.
        newStaff.Rating = (sbyte)(_allStaff[(int)StaffType.AssistantManager].Rating * 0.8f);
        newStaff.Wage = (int)(newStaff.GetMinimumWage() * 1.5f);
        newStaff.Position = position;
        newStaff.SetClub(_parentClub);
        
        newStaff._avatarID = Avatar.GetRandomSeed((int)GenderType.Male, (int)PersonaType.Coach);

        return newStaff;
    }



    /// <summary>
    /// Places a fixed test offer for the player's club coach from the club with ClubID 2: fee 1000
    /// at the coach's current wage, with no linked search request.
    /// </summary>
    private void MakeDebugStaffBid()
    {
        Club clubA = GameController.Instance.GetMyClub();
        Club clubB =  DataManager.Instance.Clubs.Find(c => c.ClubID == 2);
        Staff staff = clubA.GetStaffMember (StaffType.Coach);

        StaffTransferOffer offer = new StaffTransferOffer();
        offer._linkedRequestID = -1;
        offer._linkedRequest = null;
        offer._clubID = clubB.ClubID;
        offer._club = clubB;
        offer._wageAmount = staff.Wage;
        offer._feeAmount = 1000;
        StaffTransferMarket.MakeOffer(staff, offer);
    }

    /// <summary>
    /// Keeps StaffTransferMarket requests for the player's club in step with vacancies. It opens or
    /// reactivates a search for each role that is empty or held by a caretaker, and withdraws the
    /// search once a real staff member fills the role.
    /// </summary>
    private void ProcessSearchRequestsForMyClub()
    {
        Club club = GameController.Instance.GetMyClub();

        for (int s=0; s<(int)StaffType.NumTypes; s++)
        {
           // U23Manager and OverseasScout never get automatic searches for the player's club.
           if (s == (int)StaffType.U23Manager || s == (int)StaffType.OverseasScout)
            {
                continue;
            }

            StaffSearchRequest currentSearch = StaffTransferMarket.DoesRequestExistForClub(club, (StaffType)s);

            if (_allStaff[s] == null || _allStaff[s].StaffID == -1)
            {
                if (currentSearch == null)
                {
                    // A new request lasts 3 (in the market's units). It is also recorded in
                    // _currentSearches so Hire can find and remove it after a signing.
                    StaffSearchRequest newSearch = new StaffSearchRequest();
                    newSearch._active = true;
                    newSearch._requesteeID = club.ClubID;
                    newSearch._requestee = club;
                    newSearch._type = (StaffType)s;
                    newSearch._searchDuration = 3;
                    StaffTransferMarket.AddSearchRequest(newSearch);
                    _currentSearches.Add(newSearch);
                }
                else if (currentSearch._active == false)
                {
                    // A request the market had set inactive is turned back on rather than
                    // duplicated.
                    currentSearch._active = true;
                    currentSearch._stage = TransferStage.Searching;
                }
            }
            else
            {
                if (currentSearch != null)
                {
                    // The rejectee list is cleared and the request is marked for deletion before
                    // being withdrawn, so the market sees it as finished.
                    currentSearch._active = false;
                    currentSearch._stage = TransferStage.AwaitingDeletion;
                    currentSearch._rejectees.Clear();
                    StaffTransferMarket.RemoveSearchRequest(currentSearch);
                }
            }
        }      


       StaffTransferMarket.ProcessSearchesForMyClub();
    }
    /// <summary>
    /// Runs AI recruitment for this club in two passes. The first opens a search for each vacant
    /// role that has none yet. The second scores the applicants of every search the market has
    /// filled and sends a transfer offer to the best one.
    /// </summary>
    private void ProcessSearchRequests(bool myClub)
    {
        for (int s=0; s<(int)StaffType.NumTypes; s++)
        {
            // OverseasScout is skipped when (tier < 3 and financial tier > 3) or (tier >= 3 and
            // (tier >= 6 or financial tier > 2)). For example, tier 1 with financial tier 4 skips,
            // and tier 4 with financial tier 2 searches. U23Manager is skipped when both tiers are
            // above 2.
            if (((s == (int)StaffType.OverseasScout) && ((_parentClub.GetTier(false) < 3 && _parentClub.GetFinancialTier() > 3) || (_parentClub.GetTier(false) >= 3 && (_parentClub.GetTier(false) >= 6 || _parentClub.GetFinancialTier() > 2)))) ||
                ((s == (int)StaffType.U23Manager) && (_parentClub.GetTier(false) > 2 && _parentClub.GetFinancialTier() > 2)))
            {
                continue;
            }

           
            if (_allStaff[s] == null || _allStaff[s].StaffID == -1)
            {
                // Only one search per role type is opened from this controller, judged by
                // _currentSearches rather than by the market.
                if (_currentSearches.Exists(sr => (int)sr._type == s) == false)
                {
                    StaffSearchRequest newSearch = new StaffSearchRequest();
                    newSearch._active = true;
                    newSearch._requesteeID = _parentClub.ClubID;
                    newSearch._requestee = _parentClub;
                    newSearch._type = (StaffType)s;
                    StaffTransferMarket.AddSearchRequest(newSearch);
                    _currentSearches.Add(newSearch);
                }
            }
        }


        bool searchingForLongTime = false;

        for (int s=_currentSearches.Count - 1; s>=0; s--)
        {
            searchingForLongTime = false;

            // Only searches the market has paused with applicants in the ApplicantsFound stage are
            // scored. All others are left for the market to progress.
            if (_currentSearches[s]._active == false && _currentSearches[s]._applicants.Count > 0 && _currentSearches[s]._stage == TransferStage.ApplicantsFound)
            {
                // Searches running more than 14 days make both the wage and the fee 20% higher
                // below.
                if (_currentSearches[s]._totalDays > 14)
                {
                    searchingForLongTime = true;
                }
     
                int adjustedClubRating = 0;
                int highestRating = -10000;
                int bestIndex = -1;

                int newContractTermMonths = 0;
                int newWage = 0;

                int recommendBonus;
                // The bonus for applicants whose ClubID is 159 grows by one per rejected
                // applicant, from 2 up to 7.
                recommendBonus = 2 + _currentSearches[s]._rejectees.Count;
                if (recommendBonus > 7)
                {
                    recommendBonus = 7;
                }

                
            
                for (int a=0; a<_currentSearches[s]._applicants.Count; a++)
                {
                    adjustedClubRating = 0;
                    // A same-nationality applicant gains the club's tier number, so clubs with
                    // larger tier numbers give this a bigger weight.
                    if (_currentSearches[s]._applicants[a]._staff.Nationality == Utils.GetNationality(_parentClub.Country))
                    {
                        adjustedClubRating += _parentClub.GetTier(true);
                    }

                    if (_currentSearches[s]._applicants[a]._staff.PreferredPlaystyle == _parentClub.PlayingStyle)
                    {
                        adjustedClubRating++;
                    }

                    // Share of the initial wage budget is 0.06 plus 0.0025 per rating point above
                    // the club, with no floor. A rating 24 below the club gives 0, and lower
                    // ratings give a negative wage, which the minimum-wage test below rejects.
                    newWage = (int)(_parentClub._financeController.GetInitialWageBudget() * (0.06f + (_currentSearches[s]._applicants[a]._staff.Rating - _parentClub.GetClubRating()) * 0.0025f) / Constants.WEEKS_IN_YEAR * Staff.GetWageModifier(_currentSearches[s]._applicants[a]._staff.Position));
                    
                    if (newWage < _currentSearches[s]._applicants[a]._staff.GetMinimumWage())
                    {
                        // Rejected applicants are recorded, which raises recommendBonus the next
                        // time this search is scored.
                        _currentSearches[s]._rejectees.Add(_currentSearches[s]._applicants[a]._staffID);
                        continue;
                    }

                    // The current slot holder's wage is added back, because hiring would replace
                    // them. This includes a caretaker's wage.
                    float availableWageBudget = _parentClub._financeController.GetRemainingWageBudget(true) - newWage;
                    if (_allStaff[(int)_currentSearches[s]._applicants[a]._staff.Position] != null) 
                    {
                        availableWageBudget += _allStaff[(int)_currentSearches[s]._applicants[a]._staff.Position].Wage;
                    }

                    int staffRatingDelta = _currentSearches[s]._applicants[a]._staff.Rating - _parentClub.GetClubRating();

                    if (availableWageBudget > 0)
                    {
                        adjustedClubRating += 2;
                    }
                    else 
                    {
                        // Overspending costs 4 points plus 1 per 0.1% of the weekly wage budget.
                        // For example, overspending 50 on a weekly budget of 10000 gives 4 plus 5,
                        // so -9.
                        adjustedClubRating -= 4 + (int)(-availableWageBudget / (float)_parentClub._financeController.GetWeeklyWageBudget() / 0.001f);
                    }

                    if (_currentSearches[s]._applicants[a]._staff.ClubID == 159)
                    {
                        adjustedClubRating += recommendBonus;
                    }
                    else
                    {
                        adjustedClubRating -= 5;

                        // Despite its name, newContractTermMonths here holds an estimated fee: the
                        // wage times (1 + 0.05 per rating point above the club), truncated, times
                        // (remaining contract + 10), halved with integer division. For example,
                        // 1000 at +10 with 24 remaining gives 1500 × 34 / 2 = 25500.
                        newContractTermMonths = (int)(newWage * (1.0f + (_currentSearches[s]._applicants[a]._staff.Rating - _parentClub.GetClubRating()) * 0.05f)) * (_currentSearches[s]._applicants[a]._staff.GetRemainingContract() + 10) / 2;
                        
                        if (searchingForLongTime)
                        {
                            newWage = (int)(newWage * 1.2f);
                            newContractTermMonths = (int)(newContractTermMonths * 1.2f);
                        }

                        if (newWage < _currentSearches[s]._applicants[a]._staff.Wage)
                        {
                            adjustedClubRating -= 10;
                        }

                        // An applicant whose estimated fee exceeds the remaining transfer budget
                        // is skipped without being added to the rejectees.
                        if (newContractTermMonths > _parentClub._financeController.GetRemainingTransferBudget(true))
                        {
                            continue;
                        }
                    }


                    // Applicants rated above the club gain delta + 1, and the rest lose twice the
                    // gap plus 1. For example, +5 gives +6, 0 gives -1, and -3 gives -7.
                    if (staffRatingDelta > 0)
                    {
                        adjustedClubRating += staffRatingDelta + 1;
                    }
                    else 
                    {
                        adjustedClubRating += staffRatingDelta * 2 - 1;
                    }

                    // Strictly greater means the earliest applicant wins a tie.
                    if (adjustedClubRating > highestRating)
                    {
                        highestRating = adjustedClubRating;
                        bestIndex = a;
   
                    }
                }

                


                if (bestIndex >= 0)
                {
                    int ratingDelta = _currentSearches[s]._applicants[bestIndex]._staff.Rating - _parentClub.GetClubRating();
                    // The gap is floored at -20, so the offered wage share never falls below 0.01
                    // of the initial budget.
                    ratingDelta = Mathf.Max(ratingDelta, -20);


                    StaffTransferOffer offer = new StaffTransferOffer();
                    offer._linkedRequestID = _currentSearches[s]._requestID;
                    offer._linkedRequest = _currentSearches[s];
                    offer._clubID = _parentClub.ClubID;
                    offer._club = _parentClub;
                     
                    offer._wageAmount = (int)(_parentClub._financeController.GetInitialWageBudget()  * (0.06f + ratingDelta * 0.0025f) / Constants.WEEKS_IN_YEAR * Staff.GetWageModifier(_currentSearches[s]._applicants[bestIndex]._staff.Position));

                    if (_currentSearches[s]._applicants[bestIndex]._staff.ClubID != 159)
                    {
                        // The contract term used for the fee is capped at 104. The fee uses the
                        // same formula as the estimate above but is raised to at least 5 weeks of
                        // wages. For example, at a gap of -20 the formula gives 0, so the fee
                        // becomes 5 × wage.
                        int termMonths = Mathf.Min(_currentSearches[s]._applicants[bestIndex]._staff.GetRemainingContract(), 104);
                        offer._feeAmount = (int)(offer._wageAmount * (1.0f + ratingDelta * 0.05f)) * (termMonths + 10) / 2;
                        offer._feeAmount = Mathf.Max(offer._feeAmount, offer._wageAmount * 5);
                    }
                    else 
                    {
                        // Applicants whose ClubID is 159 cost no fee.
                        offer._feeAmount = 0;
                    }

                    if (searchingForLongTime)
                    {
                        offer._wageAmount = (int)(offer._wageAmount * 1.2f);
                        offer._feeAmount = (int)(offer._feeAmount * 1.2f);
                    }

                    offer._feeAmount = (int)Utils.RoundToSignificantFigure(offer._feeAmount);
                    // The rounded fee is withheld from transfer funds at the moment the offer is
                    // made, so the same amount is reserved as is offered.
                    _parentClub._financeController.WitholdTransferFunds(offer._feeAmount);

                    StaffTransferMarket.MakeOffer(_currentSearches[s]._applicants[bestIndex]._staff, offer);
                    // The search stays in _currentSearches at this stage. Hire removes it when the
                    // signing completes.
                    _currentSearches[s]._stage = TransferStage.OfferMade;
                }
                else 
                {
                    // With no acceptable applicant the search is reactivated, so the market looks
                    // again.
                    _currentSearches[s]._stage = TransferStage.Searching;
                    _currentSearches[s]._active = true;
                }

                // Applicants are cleared in both outcomes, so the next scoring round sees only new
                // applicants.
                _currentSearches[s]._applicants.Clear();
            }
        }
    }

    /// <summary>
    /// Returns the commercial manager's rating / 100 (70 gives 0.7), or 0.0075 × the manager's
    /// rating when that slot is empty. Reads the slots directly, so no caretaker is created.
    /// </summary>
    public float GetCommercialLevel()
    {
        if(_allStaff[(int)StaffType.CommercialManager] != null)
        {
            return _allStaff[(int)StaffType.CommercialManager].Rating * 0.01f;
        }
        else 
        {
            return _allStaff[(int)StaffType.Manager].Rating * 0.0075f;
        }
    }

    /// <summary>
    /// Unlike GetCommercialLevel this returns a rating-scale value: the coach's rating, or 75% of
    /// the manager's rating when the coach slot is empty.
    /// </summary>
    public float GetCoachingLevel()
    {
        if (_allStaff[(int)StaffType.Coach] != null)
        {
            return _allStaff[(int)StaffType.Coach].Rating;
        }
        else 
        {
            return _allStaff[(int)StaffType.Manager].Rating * 0.75f;
        }
    }

    /// <summary>
    /// Signs hiree into its role slot for term years. It pays the old club's fee and the agent and
    /// signing-on fees, closes this role's search, runs the player-club reactions, and records the
    /// move.
    /// </summary>
    public void Hire(Staff hiree, int wage, int fee, int term = 2, int withAlternateSigningOnFee = -1) 
    {
        // Captured before Fire, because firing at the old club detaches hiree and GetClub would
        // then no longer return the old club for the fee flag and transfer history.
        Club hireeOldClub = hiree.GetClub();
        int staffIndex = (int)hiree.Position;

        if (hiree.GetClub() != null)
        {
            // The fee is paid before the old club fires hiree (without severance), because that
            // call clears hiree's club.
            _parentClub._financeController.PayTransferFee(hiree.GetClub(), fee, true);
            hiree.GetClub()._staffController.Fire(hiree, false, false);
        }

        hiree.SetClub(_parentClub);
        if (_allStaff[staffIndex] != null)
        {
            // Whoever held the slot, often a caretaker, is only detached. No severance is paid
            // here.
            _allStaff[staffIndex].SetClub(null);
        }
        _allStaff[staffIndex] = hiree;
        _allStaff[staffIndex].Wage = wage;
        // The contract runs from today to 1 July of the current year plus term. With the default
        // term of 2, it ends on 1 July two years on.
        hiree.SetContract(DateManager.GetDate(), new DateTime(DateManager.GetDate().Year + term, 7, 1));

        _parentClub._financeController.PayAgentFee(wage, term);

        // A positive alternate amount replaces the computed signing-on fee. Otherwise the fee
        // comes from wage, term and whether hiree came from another club.
        if (withAlternateSigningOnFee > 0)
        {
            _parentClub._financeController.PaySigningOnFee(withAlternateSigningOnFee);
        }
        else 
        {
            _parentClub._financeController.PaySigningOnFee(wage, term, hireeOldClub != null);
        }

        // This role's search is marked, dropped from this controller and withdrawn from the
        // market, so no further offers are made for a filled role.
        StaffSearchRequest searchToDelete = _currentSearches.FirstOrDefault(sr => sr._type == hiree.Position);

        if (searchToDelete != null)
        {
            searchToDelete._stage = TransferStage.AwaitingDeletion;
            _currentSearches.Remove(searchToDelete);
            StaffTransferMarket.RemoveSearchRequest(searchToDelete);
        }

        if (_parentClub == GameController.Instance.GetMyClub())
        {
            if (hiree.Position == StaffType.Manager)
            {
                // A rating exactly 2 above the club's matches neither test, so no appointment
                // headline is queued.
                if (hiree.Rating > _parentClub.GetClubRating() + 2)
                {
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.NewManagerAppointment1, -1, null, -1, (int)Newspaper.NewsPaperType.SackingOrLeaving);
                }
                else if (hiree.Rating < _parentClub.GetClubRating() + 2)
                {
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.NewManagerAppointment3, -1, null, -1, (int)Newspaper.NewsPaperType.SackingOrLeaving);
                }

                MoraleManager.UpdateMoraleAfterHiringManager();
                DataManager.Instance.CurrentUser.ManagerQuitThreatInterferenceIssued = false;
                DataManager.Instance.CurrentUser.TeamMeddlingCostToDate = 0;
                DataManager.Instance.CurrentUser.ClearCurrentManagerRecords();
                PanelManager.Instance.ShowTickerTapeMessage(hiree, TickerTapeEntry.TickerTapePanelType.ManagerThanks, null,   I2.Loc.ScriptLocalization.ButtonOkay, (int)Newspaper.NewsPaperType.SackingOrLeaving);
                DataManager.Instance.CurrentUser.ForceManagerToMatchYourPlayStyle = 0;

                // Play-style prompts apply only to a real manager (not a caretaker) whose style
                // differs from the user's, and only once the user has been in the job longer than
                // 1. Stubborn managers refuse outright.
                if (hiree.StaffID != -1 && DataManager.Instance.CurrentUser.PreferredPlaystyle != hiree.PreferredPlaystyle && DataManager.Instance.CurrentUser.GetTimeInCurrentJob() > 1)
                {
                    if (hiree.Personality != (sbyte)PersonalityType.Stubborn)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(hiree, TickerTapeEntry.TickerTapePanelType.ManagerAdoptPlaystyle,  I2.Loc.ScriptLocalization.BtnNo,   I2.Loc.ScriptLocalization.BtnYes, (int)Newspaper.NewsPaperType.SackingOrLeaving);
                    }
                    else 
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(hiree, TickerTapeEntry.TickerTapePanelType.ManagerWontAdoptPlaystyle,  null,   I2.Loc.ScriptLocalization.ButtonOkay, (int)Newspaper.NewsPaperType.SackingOrLeaving);
                    }
                }

                CheckManagerWantsStaff(hiree, true);

                // A manager rated more than 4 above the club impresses one randomly chosen
                // first-string player.
                if (hiree.Rating > _parentClub.GetClubRating() + 4)
                {
                    List<Player> playersOfInterest = _parentClub._squadController.GetFirstStringPlayers();
                    if (playersOfInterest.Count > 0)
                    {
                        int index = UnityEngine.Random.Range(0, playersOfInterest.Count);
                        PanelManager.Instance.ShowTickerTapeMessage(playersOfInterest[index], TickerTapeEntry.TickerTapePanelType.ImpressedWithManager,  null,   I2.Loc.ScriptLocalization.ButtonOkay, 7, (int)hiree.StaffID);
                    }
                }
            }
            else 
            {

                if (hiree.Position == StaffType.Coach)
                {
                    DataManager.Instance.CurrentUser.ForceCoachToMatchYourPlayStyle = 0;
                }
                else if (hiree.Position == StaffType.CommercialManager)
                {
                    _parentClub._financeController.RecalculateRemainingAdvertisingOffers(true);
                }
                else if (hiree.Position == StaffType.U23Manager)
                {
                    AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.HireU23Manager);
                    PanelManager.Instance.ShowTickerTapeMessage(hiree, TickerTapeEntry.TickerTapePanelType.U23ManagerHired,  null,   I2.Loc.ScriptLocalization.ButtonOkay, (int)Newspaper.NewsPaperType.SackingOrLeaving);
                }
                else if (hiree.Position == StaffType.OverseasScout)
                {
                    AchievementManager.Instance.UnlockAchievement(AchievementManager.Achievement.HireOverseasScout);
                }

                MoraleManager.UpdateMoraleAfterHiringStaff(hiree);

                Staff manager = GetStaffMember(StaffType.Manager);
                // Only a real manager complains about a non-manager hire paid more than them.
                if (manager != null && manager.StaffID != -1)
                {
                    if (hiree.Wage > manager.Wage)
                    {

                    
                        if (!TickerTapeList.IsTickerTapePending(TickerTapeEntry.TickerTapePanelType.ManagerWantsImprovedDeal))
                        {
                            // Asks for 1.2 × the hire's wage, rounded to the nearest 50. For
                            // example, 2030 gives 2436, so 48.72 × 50 rounds to 2450.
                            int newWage = (int)(Mathf.Round(hiree.Wage * 1.2f / 50f) * 50f);

                            PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagerWantsImprovedDeal,  I2.Loc.ScriptLocalization.Decline,   I2.Loc.ScriptLocalization.AGREE, (int)Newspaper.NewsPaperType.SackingOrLeaving, newWage);
                        }
                    }
                }
            }

            // Manager, assistant, coach and academy manager roles clear one application mail type,
            // and all other roles clear the second.
            if (hiree.Position == StaffType.Manager || hiree.Position == StaffType.AssistantManager || hiree.Position == StaffType.Coach || hiree.Position == StaffType.AcademyManager)
            {
                MailManager.ClearMailForRole(Mail.MailType.StaffJobApply, hiree.Position);
            }
            else
            {
                MailManager.ClearMailForRole(Mail.MailType.StaffJobApply2, hiree.Position);   
            }

            MailManager.ClearMailForRole(Mail.MailType.ManagerStaffRecommend, hiree.Position);
            MailManager.ClearMailForRole(Mail.MailType.MultipleStaffJobApply, hiree.Position);

            _parentClub.CheckBudgets(false);
        }

        // Every club records the transfer and refreshes its staff rating. Only the block above
        // depends on this being the player's club.
        StaffTransferMarket.AddToGlobalTransferHistory(hiree, DateManager.GetDate(), hireeOldClub, _parentClub, term);
        _parentClub.UpdateStaffRating();
    }

    /// <summary>
    /// Lets a manager ask to drop weak staff, at most once per 6-week window. Each real non-manager
    /// rated more than 4 below the manager, rated 80 or less, and in the job at least 180 produces
    /// one message.
    /// </summary>
    public void CheckManagerWantsStaff(Staff newManager, bool forNewManager = false)
    {
        // LastManagerStaffCheck is stored as the week plus 1. For example, a check in week 10
        // stores 11, so the next check can run from week 17.
        if (DataManager.Instance.CurrentUser.LastManagerStaffCheck > 0 && DateManager.GetWeek() - DataManager.Instance.CurrentUser.LastManagerStaffCheck < 6)
        {
            return;
        }

        int wantCount = 0;
        for (int s=0; s<(int)StaffType.NumTypes; s++)
        {
            if (_allStaff[s] != null && _allStaff[s].StaffID != -1 && _allStaff[s].Position != StaffType.Manager)
            {
                if (_allStaff[s].Rating < newManager.Rating - 4 && _allStaff[s].Rating <= 80 &&  _allStaff[s].GetTimeInJob() >= 180)
                {
                    // The first flagged staff member uses one message type and any later ones use
                    // a second.
                    if (wantCount == 0)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(newManager, TickerTapeEntry.TickerTapePanelType.ManagerStaffNotWanted, I2.Loc.ScriptLocalization.Reject,   I2.Loc.ScriptLocalization.AGREE, 3, _allStaff[s].StaffID);    
                    }
                    else 
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(newManager, TickerTapeEntry.TickerTapePanelType.ManagerStaffNotWanted2, I2.Loc.ScriptLocalization.Reject,   I2.Loc.ScriptLocalization.AGREE, 3, _allStaff[s].StaffID);    
                    }
                    wantCount++;
                }
            }
        }

        DateManager.GetWeek();
        DataManager.Instance.CurrentUser.LastManagerStaffCheck = DateManager.GetWeek() + 1;
    }

    public int GetDefaultSeverence(Staff staff)
    {
        return staff.GetDefaultSeverence();
    }

    /// <summary>
    /// Decides whether Fire refills a slot with a caretaker. SportsScientist, OverseasScout and
    /// U23Manager are left empty, although GetStaffMember still creates a SportsScientist caretaker
    /// when one is looked up.
    /// </summary>
    private bool ShouldHireCaretaker(StaffType staffType)
    {
        if (staffType == StaffType.SportsScientist || staffType == StaffType.OverseasScout || staffType == StaffType.U23Manager)
        {
            return false;
        }

        return true;
    }

    public void CheckAssistantAndCoachAfterFiringManager()
    {
        // One draw, 0 to 99, is shared by both checks. Morale 70 resigns on a draw of 70 or more
        // (30%). If the assistant resigns, a coach with lower or equal morale also does.
        int sentimentCheck = UnityEngine.Random.Range(0, 100);

        Staff assistantManager = GetStaffMember(StaffType.AssistantManager);
        Staff coach = GetStaffMember(StaffType.Coach);
        if (coach != null && coach.StaffID != -1 && coach.Morale <= sentimentCheck)
        {
            PanelManager.Instance.ShowTickerTapeMessage(coach, TickerTapeEntry.TickerTapePanelType.CoachResigns,  null,   I2.Loc.ScriptLocalization.ButtonOkay, (int)Newspaper.NewsPaperType.SackingOrLeaving);
        }

        if (assistantManager != null && assistantManager.StaffID != -1 && assistantManager.Morale <= sentimentCheck)
        {
            PanelManager.Instance.ShowTickerTapeMessage(assistantManager, TickerTapeEntry.TickerTapePanelType.AssistantResigns,  null,   null, (int)Newspaper.NewsPaperType.SackingOrLeaving);
        }
    }

    /// <summary>
    /// Detaches firee from its slot, with severance if requested, and refills the slot with a
    /// caretaker for caretaker roles. It retires firee when asked or past 65, then queues the news,
    /// morale and message effects for the player's club.
    /// </summary>
    public void Fire(Staff firee, bool severance, bool retiring, bool firedByBoard = false)
    {
        if (firee == null)
        {
            return;
        }

        Club clubCurrentlyPlaying = GameController.Instance.GetMyClub();
        Club oldClub = firee.GetClub();
        // Read before the slot is cleared, because SetClub(null) below would make both of these
        // see no club.
        bool relatedToCurrentClub = (firee.GetClub() == clubCurrentlyPlaying);

        for (int r=0; r<_allStaff.Length; r++)
        {
            if (_allStaff[r] == firee)
            {
                if (severance)
                {
                    _parentClub._financeController.PaySeverance(GetDefaultSeverence(firee));
                }
                _allStaff[r].SetClub(null);
                // The slot is nulled before the caretaker is built, so firing the assistant makes
                // CreateCaretakerFromAssistantManager see an empty assistant slot and fall back to
                // a plain caretaker.
                _allStaff[r] = null;

                if (ShouldHireCaretaker(firee.Position))
                {
                    _allStaff[r] = CreateCaretakerFromAssistantManager(firee.Position);
                }
                break;
            }
        }

        if (retiring)
        {
            firee.Retire();
        }
        else if (firee.GetAge() > 65)
        {
            firee.Retire();
        }

        if (relatedToCurrentClub)
        {
            if (firee.Position == StaffType.Manager)
            {
                MoraleManager.UpdateMoraleAfterSackingManager(firedByBoard, firee.Rating, severance);
                DataManager.Instance.CurrentUser.ClearCurrentManagerRecords();
                if (DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager)
                {
                    DataManager.Instance.CurrentUser.PromotedAssistantManagerToManager = false;
                }

                // By now the manager slot holds the caretaker built from the assistant. The
                // promotion prompt appears only if a real assistant remains.
                Staff assistantManager = clubCurrentlyPlaying.GetStaffMember(StaffType.AssistantManager);
                if (assistantManager != null && assistantManager.StaffID != -1)
                {
                    PanelManager.Instance.ShowTickerTapeMessage(clubCurrentlyPlaying, TickerTapeEntry.TickerTapePanelType.PromoteAssistantManagerToManager,  I2.Loc.ScriptLocalization.Okay,   I2.Loc.ScriptLocalization.ViewProfile, (int)Newspaper.NewsPaperType.SackingOrLeaving);
                }

                CheckAssistantAndCoachAfterFiringManager();
                
                // A manager rated more than 3 above the club draws a reaction from the squad's
                // highest-rated player.
                if (firee.Rating > clubCurrentlyPlaying.GetClubRating() + 3)
                {
                    Player player = clubCurrentlyPlaying._squadController.GetHighestRatedPlayer();
                    if (player != null)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(player, TickerTapeEntry.TickerTapePanelType.PlayerReactionToManagerLeaving,  null,   I2.Loc.ScriptLocalization.ButtonOkay, (int)Newspaper.NewsPaperType.SackingOrLeaving, (int)firee.StaffID);
                    }
                }

                // A departure with neither board action nor severance reads as leaving. Otherwise
                // the sacking headline depends on whether the manager was rated at least 4 above
                // the club.
                if (firedByBoard == false && severance == false)
                {
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.Managerleaves, firee.StaffID, null, -1, (int)Newspaper.NewsPaperType.SackingOrLeaving);
                }
                else 
                {
                    if (firee.Rating >= GameController.Instance.GetMyClub().GetClubRating() + 4)
                    {
                        Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.Managersacked1, firee.StaffID, null, -1, (int)Newspaper.NewsPaperType.SackingOrLeaving);
                    }
                    else 
                    {
                        Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.Managersacked3, firee.StaffID, null, -1, (int)Newspaper.NewsPaperType.SackingOrLeaving);
                    }

                    StaffTransferMarket.AddToGlobalTransferHistory(firee, DateManager.GetDate(), _parentClub, null, 0);
                }

                MatchDayPrePressConference.SetPendingPreMatchQuestion(MatchDayPrePressConference.PreConferenceType.ManagerChange);
            }
            else
            {
                if (firedByBoard)
                {
                    StaffTransferMarket.AddToGlobalTransferHistory(firee, DateManager.GetDate(), _parentClub, null, 0);
                }

                MoraleManager.UpdateMoraleAfterLosingStaff(firee, firedByBoard);
            }
            TickerTapeList.RemoveEntriesFromStaff(firee);
            _parentClub.CheckBudgets(false);
        }
        else if (clubCurrentlyPlaying != null)
        {
            // For other clubs only a manager fired by the board or with severance can make news,
            // and only from a tier 1 club in the player's country.
            if ((firedByBoard || severance) && firee.Position == StaffType.Manager)
            {
                if (oldClub.GetTier(true) == 1 &&  oldClub.Country == clubCurrentlyPlaying.Country)
                {
                    Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TopTierManagerSacked, firee.StaffID, null, (int)oldClub.ClubID, (int)Newspaper.NewsPaperType.SackingOrLeaving); 
                }
            }
        }

        _parentClub.UpdateStaffRating();
    }

    /// <summary>
    /// AI clubs' periodic manager review. Dummy clubs, the player's club and clubs led by a
    /// caretaker are skipped.
    /// </summary>
    public void StaffReview(int reviewIndex)
    {
        if (_parentClub.IsDummy())
        {
            return;
        }

        if (_allStaff[(int)StaffType.Manager].StaffID != -1)
        {
            LeagueInfo leagueInformation = _parentClub.GetLeagueInfo();
            float rankModifier;
            if (leagueInformation.played == 0)
            {
                rankModifier = 1;
            }
            else
            {
                rankModifier = leagueInformation.points / leagueInformation.played;
            }

            if (_parentClub != GameController.Instance.GetMyClub())
            {
                // Triggers when the club is 8 or more places off its expected rank, or averages
                // under 0.7 points per game played (1 is used before any game).
                if (_parentClub.GetRankDifference() >= 8 || rankModifier < 0.7f)
                {
                    // Percent chance is reviewIndex × (BoardStyle + 1) × 5. For example, review 2
                    // with BoardStyle 1 gives 20%.
                    int modifier = reviewIndex * ((int)_parentClub.BoardStyle + 1) * 5;
                    if (_allStaff[(int)StaffType.Manager] != null && _allStaff[(int)StaffType.Manager].GetTimeInJob() > DateManager.GetDayIndex() && UnityEngine.Random.Range(0,100) < modifier)
                    {
                        Fire(_allStaff[(int)StaffType.Manager], true, _allStaff[(int)StaffType.Manager].RetirementRoll());
                        
                        // After a sacking, the assistant and the coach are each fired with a
                        // separate 50% chance, and each may retire on their own roll.
                        if (_allStaff[(int)StaffType.AssistantManager] != null && (UnityEngine.Random.Range(0,100) < 50))
                        {
                            Fire(_allStaff[(int)StaffType.AssistantManager], true, _allStaff[(int)StaffType.AssistantManager].RetirementRoll());
                        }

                        if (_allStaff[(int)StaffType.Coach] != null && (UnityEngine.Random.Range(0,100) < 50))
                        {
                            Fire(_allStaff[(int)StaffType.Coach], true, _allStaff[(int)StaffType.Coach].RetirementRoll());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends contract-end mails and messages for real staff. Each trigger needs the remaining
    /// contract days to equal GetDaysToContractDeadline plus an exact offset (-1, +1, +30, +35,
    /// +65), so a day this is not called skips that trigger. Ratings are compared with the manager
    /// of the player's own club.
    /// </summary>
    public void CheckForAndWarnAboutEndingContracts()
    {
        Staff plManager = GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Manager);
        float plManagerRating = plManager.Rating;

        for (int s=0; s<_allStaff.Length; s++)
        {
            if (_allStaff[s] != null && _allStaff[s].StaffID != -1)
            {
                int yearDeadlineDays = _allStaff[s].GetDaysToContractDeadline();
                int yearToDeadlineDays = _allStaff[s].GetRemainingContractDays();

                // The else-if chain means at most one trigger fires per staff member per call.
                if (yearToDeadlineDays == yearDeadlineDays - 1)
                {
                    if (_allStaff[s].IsStaffMemberAtractedToNewContract() == true)
                    {
                        string agentName = Utils.GetAgentName((PlayStyle)(int)_allStaff[s].PreferredPlaystyle, false);
                        MailManager.AddMail(Mail.MailType.PlayerUnhappyNoDeal, agentName, (int)Newspaper.NewsPaperType.Personal, (int)Mail.Sender.Other, (int)Mail.Action.Stay, null, _allStaff[s]);
                        MoraleManager.UpdateStaffMoraleAfterRefusedTransferOrContract(_allStaff[s]);
                    }
                }
                else if (yearToDeadlineDays == yearDeadlineDays + 1)
                {
                    if (_allStaff[s].Position == StaffType.Manager && _allStaff[s].IsStaffMemberAtractedToNewContract() == true)
                    {
                        PanelManager.Instance.ShowTickerTapeMessage(_allStaff[s], TickerTapeEntry.TickerTapePanelType.ManagerContractUp,  I2.Loc.ScriptLocalization.ButtonOkay,   I2.Loc.ScriptLocalization.ViewProfile, 0);
                    }
                }
                else if (yearToDeadlineDays == yearDeadlineDays + 30)
                {
                    if (_allStaff[s].IsStaffMemberAtractedToNewContract() == true)
                    {
                        string agentName = Utils.GetAgentName((PlayStyle)(int)_allStaff[s].PreferredPlaystyle, false);
                        MailManager.AddMail(Mail.MailType.PlayerWantsDeal, agentName, (int)Newspaper.NewsPaperType.Personal, (int)Mail.Sender.Other, (int)Mail.Action.NoAction, null, _allStaff[s]);
                    }
                    else
                    {
                        string agentName = Utils.GetAgentName((PlayStyle)(int)_allStaff[s].PreferredPlaystyle, false);
                        MailManager.AddMail(Mail.MailType.PlayeDoesntWantDeal, agentName, (int)Newspaper.NewsPaperType.Personal, (int)Mail.Sender.Other, (int)Mail.Action.NoAction, null, _allStaff[s]);
                    }
                }
                else if (yearToDeadlineDays == yearDeadlineDays + 35)
                {
                    
                    // A non-manager rated above that manager prompts the manager to ask for a new
                    // deal for them.
                    if (_allStaff[s].Position != StaffType.Manager && _allStaff[s].Rating > plManagerRating)
                    {
                        string value = Utils.StringFormat("{0}", plManager.Name);
                        MailManager.AddMail(Mail.MailType.ManagerNewStaffDealRequest, value, (int)Newspaper.NewsPaperType.Personal, (int)Mail.Sender.Other, (int)Mail.Action.Stay, null, _allStaff[s]);
                    }
                }                
                else if (_allStaff[s].Position != StaffType.Manager && yearToDeadlineDays == yearDeadlineDays + 65)
                {
                    // A non-manager rated below 94% of that manager's rating prompts the opposite
                    // mail. For example, manager 80 gives a threshold of 75.2.
                    if (_allStaff[s].Rating < plManagerRating * 0.94f)
                    {
                        string value = Utils.StringFormat("{0}", plManager.Name);
                        MailManager.AddMail(Mail.MailType.ManagerNoNewStaffDealRequest_EmailB, value, (int)Newspaper.NewsPaperType.Personal, (int)Mail.Sender.Other, (int)Mail.Action.Stay, null, _allStaff[s]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Yearly contract pass. For the player's club, expired real staff are released and listed in
    /// one board mail, and wages follow a change of tier. For AI clubs, expired staff retire, renew
    /// or leave based on rating and wage, and wages follow a tier change or a rise above the
    /// minimum.
    /// </summary>
    public void RenegotiateContracts()
    {
        string ineligibleStaff = string.Empty;

        if (_parentClub == GameController.Instance.GetMyClub())
        {
            for (int s=0; s<_allStaff.Length; s++)
            {
                if (_allStaff[s] != null && _allStaff[s].StaffID >= 0)
                {
                    if (_allStaff[s].GetContractExpiryYear() <= DateManager.GetDate().Year)
                    {
                        if (ineligibleStaff.Length == 0)
                        {
                            ineligibleStaff += _allStaff[s].Name;
                        }
                        else 
                        {
                            ineligibleStaff += ", ";
                            ineligibleStaff += _allStaff[s].Name;
                        }
                        // Fire rewrites slot s during the loop. The caretaker it may leave there
                        // is not revisited, because the loop moves on.
                        Fire(_allStaff[s], false, false);
                    }
                    else if (DateManager.GetDate().Year > 2019 && _parentClub.LastTier != _parentClub.GetTier(false))
                    {
                        float wage = _allStaff[s].Wage;

                        // A larger tier number than last season cuts the wage: to 40% when leaving
                        // tier 1, otherwise to 75%. For example, 10000 leaving tier 1 becomes
                        // 4000.
                        if (_parentClub.GetTier(false) > _parentClub.LastTier)
                        {
                            if (_parentClub.LastTier == 1)
                            {
                                wage *= 0.4f;
                            }
                            else 
                            {
                                wage *= 0.75f;
                            }
                        }
                        else if (_allStaff[s].GetTimeInJob() > 60)
                        {
                            if (_parentClub.GetTier(true) == 1)
                            {
                                wage *= 1.6f;
                            }
                            else 
                            {
                                wage *= 1.25f;
                            }
                        }

                        _allStaff[s].Wage = (int)Utils.RoundToSignificantFigure(wage);
                    }
                }
            }
            
            if (ineligibleStaff.Length > 0)
            {
                MailManager.AddMail(Mail.MailType.ContractExpired, I2.Loc.ScriptLocalization.The_Board, (int)Newspaper.NewsPaperTier.U19, (int)Mail.Sender.Other, -1, null, null, null, 0, ineligibleStaff);
            }
            return;
        }

        for (int s=0; s<_allStaff.Length; s++)
        {
            if (_allStaff[s] != null && _allStaff[s].StaffID >= 0)
            {
                if (_allStaff[s].GetContractExpiryYear() <= DateManager.GetDate().Year)
                {
                    // Expired staff aged 65 or over may retire on a RetirementRoll before any
                    // renewal is considered.
                    if (_allStaff[s].GetAge() >= 65 && _allStaff[s].RetirementRoll())
                    {
                        Fire(_allStaff[s], false, true);
                        continue;
                    }
                    
                    // Staff rated at least 3 below the club renew for 2 more years only if the
                    // formula wage beats both their current wage and the minimum. All others
                    // leave.
                    if (_allStaff[s].Rating >= _parentClub.GetClubRating() - 3)
                    {
                        int newWage = ((int)(_parentClub._financeController.GetInitialWageBudget() * (0.065f + (_allStaff[s].Rating - _parentClub.GetClubRating()) * 0.0025f) / Constants.WEEKS_IN_YEAR * Staff.GetWageModifier(_allStaff[s].Position)));
                        
                        if (newWage > _allStaff[s].Wage && newWage > _allStaff[s].GetMinimumWage())
                        {
                            _allStaff[s].Wage = newWage;
                            _allStaff[s].ExtendContract(2);
                        }
                        else
                        {
                            Fire(_allStaff[s], false, _allStaff[s].RetirementRoll());
                        }
                        continue;
                    }

                    Fire(_allStaff[s], false, _allStaff[s].RetirementRoll());
                    continue;
                }
                else if (_parentClub.LastTier > _parentClub.GetTier(true))
                {
                    int newWage = (int)(_parentClub._financeController.GetInitialWageBudget() * (0.065f + (_allStaff[s].Rating - _parentClub.GetClubRating()) * 0.0025f) / Constants.WEEKS_IN_YEAR * Staff.GetWageModifier(_allStaff[s].Position));
                    
                    if (newWage > _allStaff[s].Wage * 0.9f && newWage > _allStaff[s].GetMinimumWage())
                    {
                        _allStaff[s].Wage = newWage;
                    }
                    else
                    {
                        Fire(_allStaff[s], false, _allStaff[s].RetirementRoll());
                    }
                }
                else if (_allStaff[s].Wage < _allStaff[s].GetMinimumWage())
                {
                    int newWage = (int)(_parentClub._financeController.GetInitialWageBudget() * (0.06f + (_allStaff[s].Rating - _parentClub.GetClubRating()) * 0.0025f) / Constants.WEEKS_IN_YEAR * Staff.GetWageModifier(_allStaff[s].Position));
                    if (newWage > _allStaff[s].Wage && newWage > _allStaff[s].GetMinimumWage())
                    {
                        _allStaff[s].Wage = newWage;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills an empty or caretaker-held manager slot with the market's next best candidate, at the
    /// agent's desired wage and a random term.
    /// </summary>
    public void ForceHireManagerIfPositionVacant()
    {
        Staff manager = GetStaffMember(StaffType.Manager);
        if (manager == null || manager.StaffID == -1)
        {
            Staff mgr = StaffTransferMarket.FindNextBestStaffMemberForClub(_parentClub, StaffType.Manager);
            if (mgr != null)
            {
                int minimumWage;
                int desiredWage;
                mgr.GetNewMinimumAndAgentDemands(_parentClub, out minimumWage, out desiredWage);
                int signOnFee = 0;
                // The 0 is passed as Hire's fee, so no transfer fee is paid to the old club. The
                // signing-on fee is still computed inside Hire, since no alternate amount is
                // given.
                _parentClub._staffController.Hire(mgr, desiredWage, signOnFee, StaffRenewContractPopUp.GetRandomAgentTerm(mgr.GetAge(), mgr.GetRemainingContractMonths()));
            }
        }
    }

    /// <summary>
    /// Searches opened for this club. Hire looks them up by role type, and AddSearchRequest refuses
    /// a second one of the same type.
    /// </summary>
    private List<StaffSearchRequest> _currentSearches = new List<StaffSearchRequest>();
    /// <summary>
    /// Returns false without adding when a request of that type is already tracked. The market is
    /// not touched here.
    /// </summary>
    public bool AddSearchRequest(StaffSearchRequest request)
    {
        StaffSearchRequest existingRequest = _currentSearches.FirstOrDefault(r => r._type == request._type);
        if (existingRequest != null) return false;
        _currentSearches.Add(request);
        return true;
    }

    public void ClearSearchRequests(bool removeFromMarket)
    {
        if (removeFromMarket)
        {
            // Iterates over a copy, so the loop is unaffected if the list changes while requests
            // are withdrawn.
            foreach (StaffSearchRequest request in _currentSearches.ToList())
            {
                request._stage = TransferStage.AwaitingDeletion;
                StaffTransferMarket.RemoveSearchRequest(request);
            }
        }
        _currentSearches.Clear();
    }

    /// <summary>
    /// One slot per StaffType, indexed by its int value, with NumTypes giving the length. Null
    /// means the role is unfilled, and a StaffID of -1 means a caretaker holds it.
    /// </summary>
    private Staff[] _allStaff = new Staff[(int)StaffType.NumTypes];
}
