/*
 * Runs a hiring market for staff across all clubs, with all state held in static fields: search
 * requests per staff role, offers keyed by the offeree's staff ID, the user's own bid records, and
 * a short-lived history of notable moves. AI clubs register search requests, and ProcessSearches
 * fills each with up to six applicants. ProcessOffers then scores the offers that arrive through
 * MakeOffer, hires the best bidder and sends every losing request back to searching with the
 * refused person added to its rejectees. Requests owned by the user's club go through
 * ProcessSearchesForMyClub instead, which mails recommendations and has the board force a hire
 * after a set number of ticks. Save and Load keep all of this in one JSON file, and Load must
 * rebuild the requests before the offers because offers find their linked request by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase.Storage;
using UnityEngine;
using UnityEngine.UI;

public static class StaffTransferMarket
{
    #region Serialized Variables
    /// <summary>
    /// Serialised snapshot of the static market state. Save fills it with references to the live
    /// collections, and Load copies each field back, so its members mirror SearchRequests,
    /// ActiveOffers, openPlayerBids, the history list and IDIter.
    /// </summary>
    public class StaffTransferSave
    {
        /// <summary>
        /// One list per staff role, indexed by the role's integer value, matching the
        /// SearchRequests array.
        /// </summary>
        public List<StaffSearchRequest>[] _searchRequests;
        /// <summary>
        /// Offers keyed by the offeree's staff ID. The offeree, bidding club and linked request
        /// references are rebuilt from IDs by Load.
        /// </summary>
        public Dictionary<int, StaffOfferList> _activeOffers;
        public Dictionary<int, StaffBidDetails> _openPlayerBids;
        public List<StaffTransferHistory> globalStaffTransferHistory = new List<StaffTransferHistory>();
        public int IDIter;
    }
    #endregion
    /// <summary>
    /// Load points this at the data manager's staff list, and HardReset clears it.
    /// </summary>
    public static List<Staff> s_transferList = new List<Staff>();
    /// <summary>
    /// Saved and restored with the other state, so IDs keep counting across loads; Load relies on
    /// these IDs to re-link offers to their requests.
    /// </summary>
    private static int IDIter = 0;//Used to give each search request a unique ID

    /// <summary>
    /// Set to true at the end of Load.
    /// </summary>
    public static bool loadComplete = false;
    /// <summary>
    /// Upper limit on the applicants ProcessSearches gives one request. Five times this value (30)
    /// is the rejectee count past which a request's rejectee list is emptied.
    /// </summary>
    private const int ApplicantCount = 6;
    private const string SaveFileName = "StaffTransfers.txt";

    #region Player Transfers

    /// <summary>
    /// Each entry carries a state (none, feeAccepted or wagesProposed), the last fee, a bid count
    /// and the date of the last change. An entry in state none counts as closed for IsPlayerBidOpen
    /// and never expires in UpdatePlayerBids, but it still keeps its bid count until it is removed.
    /// </summary>
    public static Dictionary<int, StaffBidDetails> openPlayerBids = new Dictionary<int, StaffBidDetails>();

    /// <summary>
    /// Used to track when the player has bid for a staff member
    /// </summary>
    /// <param name="staff"></param>
    /// <param name="fee"></param>
    /// <param name="accepted"></param>
    public static void PlayerBidMade(Staff staff, int fee, bool accepted)
    {
        // A new entry starts at a zero count, so the increment below makes the first bid count as
        // 1.
        if (!openPlayerBids.ContainsKey((int)staff.StaffID))
        {
            openPlayerBids.Add((int)staff.StaffID, new StaffBidDetails());
            openPlayerBids[(int)staff.StaffID].numBids = 0;
        }

        // A refused fee leaves the state at none, so the bid still counts in GetNumPlayerBids but
        // is not reported as open and is never aged out.
        if (accepted)
        {
            openPlayerBids[(int)staff.StaffID].state = StaffTransferState.feeAccepted;
        }
        else
        {
            openPlayerBids[(int)staff.StaffID].state = StaffTransferState.none;
        }
        // UpdatePlayerBids measures its expiry from this date.
        openPlayerBids[(int)staff.StaffID].timeStamp = DateManager.GetDate();
        openPlayerBids[(int)staff.StaffID].fee = fee;
        openPlayerBids[(int)staff.StaffID].numBids++;
    }

    /// <summary>
    /// Records a wage proposal. From state none it counts as a fresh approach with no fee: the date
    /// is stamped, the fee becomes 0, the count rises, and the state becomes wagesProposed, or
    /// stays none if rejected outright. From feeAccepted it only moves to wagesProposed and leaves
    /// the date, fee and count alone. An entry already at wagesProposed is left untouched.
    /// </summary>
    public static void PlayerWagesProposed(Staff staff, bool rejectedOutright)
    {
        if (!openPlayerBids.ContainsKey((int)staff.StaffID))
        {
            openPlayerBids.Add((int)staff.StaffID, new StaffBidDetails());
            openPlayerBids[(int)staff.StaffID].state = StaffTransferState.none;
            openPlayerBids[(int)staff.StaffID].numBids = 0;
        }

        if (openPlayerBids[(int)staff.StaffID].state == StaffTransferState.none)
        {
            openPlayerBids[(int)staff.StaffID].timeStamp = DateManager.GetDate();
            openPlayerBids[(int)staff.StaffID].fee = 0;
            openPlayerBids[(int)staff.StaffID].numBids++;
            if (rejectedOutright)
            {
                openPlayerBids[(int)staff.StaffID].state = StaffTransferState.none;
            }
            else
            {
                openPlayerBids[(int)staff.StaffID].state = StaffTransferState.wagesProposed;
            }
        }
        else if (openPlayerBids[(int)staff.StaffID].state == StaffTransferState.feeAccepted)
        {
            openPlayerBids[(int)staff.StaffID].state = StaffTransferState.wagesProposed;
        }
    }

    /// <summary>
    /// Undoes a wage proposal. A staff member with no club goes back to none, since no fee was ever
    /// agreed, while one at a club returns to feeAccepted so the agreed fee still stands. The call
    /// does nothing in any other state or when there is no entry.
    /// </summary>
    public static void PlayerWagesRejected(Staff staff)
    {
        if (openPlayerBids.ContainsKey((int)staff.StaffID))
        {
            if (openPlayerBids[(int)staff.StaffID].state == StaffTransferState.wagesProposed)
            {
                if (staff.GetClub() == null)
                {
                    openPlayerBids[(int)staff.StaffID].state = StaffTransferState.none;
                }
                else
                {
                    openPlayerBids[(int)staff.StaffID].state = StaffTransferState.feeAccepted;
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 for staff never approached, and for staff whose entry was removed by
    /// ClearPlayerBid, ClearPlayerBids or expiry.
    /// </summary>
    public static int GetNumPlayerBids(Staff staff)
    {
        if (openPlayerBids.ContainsKey((int)staff.StaffID))
        {
            return openPlayerBids[(int)staff.StaffID].numBids;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// True once a fee has been agreed, and still true after wages have been proposed on top of it.
    /// </summary>
    public static bool HasHadBidAccepted(Staff staff)
    {
        if (openPlayerBids.ContainsKey((int)staff.StaffID))
        {
            if (openPlayerBids[(int)staff.StaffID].state == StaffTransferState.feeAccepted ||
               openPlayerBids[(int)staff.StaffID].state == StaffTransferState.wagesProposed)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the fee from the last PlayerBidMade call, or 0 after PlayerWagesProposed has started
    /// from state none.
    /// </summary>
    public static int GetLastPlayerBidAmount(Staff staff)
    {
        if (openPlayerBids.ContainsKey((int)staff.StaffID))
        {
            return openPlayerBids[(int)staff.StaffID].fee;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Remove the player bid from the record
    /// </summary>
    /// <param name="staff"></param>
    public static void ClearPlayerBid(Staff staff)
    {
        if (openPlayerBids.ContainsKey((int)staff.StaffID))
        {
            // The state is set to none before removal, so any other holder of this StaffBidDetails
            // object sees the bid as closed.
            openPlayerBids[(int)staff.StaffID].state = StaffTransferState.none;
            openPlayerBids.Remove((int)staff.StaffID);
        }
    }

    /// <summary>
    /// Clears out all player transfer status, regardless of state
    /// </summary>
    public static void ClearPlayerBids()
    {
        openPlayerBids.Clear();
    }

    /// <summary>
    /// Runs through the list of open transfer statuses for players and updates them
    /// Any active bids older than 3 days are removed
    /// </summary>
    public static void UpdatePlayerBids()
    {
        // The user's club decides which of the three outcomes an expired bid gets below.
        Club myClub = GameController.Instance.GetMyClub();

        // The keys are copied into a new list because entries are removed inside the loop, and
        // removing them while enumerating the dictionary itself would throw.
        foreach (int key in new List<int>(openPlayerBids.Keys))
        {
            if (openPlayerBids[key].state != StaffTransferState.none)
            {
                TimeSpan timeDiff = DateManager.GetDate() - openPlayerBids[key].timeStamp;
                // Days counts whole days, so a bid is handled only once four full days have passed
                // since its last change. For example, a bid stamped on day 10 is first handled on
                // day 14.
                if (timeDiff.Days > 3)
                {
                    // If no staff member has this ID, the entry is kept as it is.
                    Staff staff = DataManager.Instance.Staff.Find(s => s.StaffID == key);
                    if (staff != null)
                    {
                        if (staff.GetClub() == myClub && myClub != null)
                        {
                            //The user has put this manager in one of their teams. Remove the bid.
                            openPlayerBids.Remove(key);
                            continue;
                        }
                        else if (staff.GetClub() != null)
                        {
                            //Add a mail mentioning that the manager is no longer interested
                            string agentName = Utils.GetAgentName((PlayStyle)staff.PreferredPlaystyle);
                            // The mail is sent under the agent name for the staff member's
                            // preferred playing style.
                            MailManager.AddMail(Mail.MailType.StaffTransferFailed, agentName, 14, 0, -2, null, staff, null, 0, null, 0, 0, 0);
                            openPlayerBids.Remove(key);
                            continue;
                        }
                        else
                        {
                            // A bid for someone with no club is dropped only when the user's club
                            // already has a real staff member in that position (ID not -1).
                            // Otherwise it stays open for the user to finish.
                            Staff oldStaff = myClub.GetStaffMember(staff.Position);
                            if (oldStaff != null && oldStaff.StaffID != -1)
                            {
                                openPlayerBids.Remove(key);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Treats an entry as open only when its state is not none. bidState is none whenever false is
    /// returned.
    /// </summary>
    public static bool IsPlayerBidOpen(Staff staff, out StaffTransferState bidState)
    {
        bidState = StaffTransferState.none;
        if (openPlayerBids.ContainsKey((int)staff.StaffID))
        {
            if (openPlayerBids[(int)staff.StaffID].state != StaffTransferState.none)
            {
                bidState = openPlayerBids[(int)staff.StaffID].state;
                return true;
            }
        }

        return false;
    }

    #endregion

    /// <summary>
    /// Holds one request list per role, indexed by the StaffType value. The loops below walk
    /// indices 0 to 9. Slots start null; AddSearchRequest creates them on first use, and Load
    /// replaces null ones with empty lists.
    /// </summary>
    private static List<StaffSearchRequest>[] SearchRequests = new List<StaffSearchRequest>[10];

    public static void AddSearchRequest(StaffSearchRequest request)
    {
        if (SearchRequests[(int)request._type] == null)
        {
            SearchRequests[(int)request._type] = new List<StaffSearchRequest>();
        }

        // The post-increment gives the current value to this request. The wrap below keeps IDs
        // between 0 and 1,000,000: the request that gets 1,000,000 leaves IDIter at 1,000,001,
        // which is then reset to 0.
        request._requestID = IDIter++;
        // Every added request starts at the Searching stage, whatever stage it carried before.
        request._stage = TransferStage.Searching;

        if (IDIter > 1000000) IDIter = 0;

        SearchRequests[(int)request._type].Add(request);
    }

    /// <summary>
    /// Returns the most recently added request for this role whose requestee ID matches the club,
    /// whether active or not. Returns null when there is none or the role's list was never created.
    /// </summary>
    public static StaffSearchRequest DoesRequestExistForClub(Club myClub, StaffType staffType)
    {
        if (SearchRequests[(int)staffType] == null)
        {
            return null;
        }

        for (int i = SearchRequests[(int)staffType].Count - 1; i >= 0; i--)
        {
            if (SearchRequests[(int)staffType][i]._requesteeID == myClub.ClubID)
            {
                return SearchRequests[(int)staffType][i];
            }
        }

        return null;
    }

    /// <summary>
    /// Chooses one manager from outside the club whose rating lies between 90% and 105% of the club
    /// rating, who is attracted to the club and whose last club was not this one. The int casts
    /// truncate both bounds: a club rating of 75 gives a window of 67 to 78. Returns null if no one
    /// qualifies.
    /// </summary>
    public static Staff FindRumouredManagerForRole(Club forManagerOfClub)
    {
        float minRating = 0;
        float maxRating = 0;
        minRating = forManagerOfClub.GetClubRating() - (forManagerOfClub.GetClubRating() * 0.1f);
        maxRating = forManagerOfClub.GetClubRating() + (forManagerOfClub.GetClubRating() * 0.05f);

        List<Staff> applicants = DataManager.Instance.Staff.FindAll(s =>
           s.Position == StaffType.Manager && s.ClubID != forManagerOfClub.ClubID &&
           s.Rating >= (int)minRating && s.Rating <= (int)maxRating && s.IsStaffMemberAtractedToClub(forManagerOfClub) && s.LastClub != forManagerOfClub.ClubID);

        Staff bestApplicant = null;
        int bestSuitability = 0;


        // The lowest score wins. The score is the rating distance, plus 2 if employed, plus 2 more
        // if that club is in another country, plus 2 for a different playing style. For example,
        // against a club rated 80, an employed candidate rated 78 abroad with the same style
        // scores 2+2+2=6.
        for (int i = 0; i < applicants.Count; i++)
        {
            int staffSuitability = Mathf.Abs(forManagerOfClub.GetClubRating() - applicants[i].Rating);

            if (applicants[i].GetClub() != null)
            {
                staffSuitability += 2;

                if (applicants[i].GetClub().Country != forManagerOfClub.Country)
                {
                    staffSuitability += 2;
                }
            }

            if (forManagerOfClub.PlayingStyle != applicants[i].PreferredPlaystyle)
            {
                staffSuitability += 2;
            }

            // The strict comparison keeps the earlier applicant on a tie.
            if (bestApplicant == null || staffSuitability < bestSuitability)
            {
                bestApplicant = applicants[i];
                bestSuitability = staffSuitability;
            }
        }

        return bestApplicant;
    }

    /// <summary>
    /// Builds the candidate list for a role through a rating window around the manager's rating, or
    /// around the club rating when there is no manager. Every branch excludes staff whose last club
    /// was this one. The result always comes from FindAll, so it may be empty but is never null.
    /// </summary>
    public static List<Staff> GetPotentialStaffForRole(Club forClub, StaffType staffType, bool interestedOnly, bool freeAgentsOnly, bool forceHireForMyClub)
    {
        Staff myManager = forClub.GetStaffMember(StaffType.Manager);
        List<Staff> applicants;

        bool managerPresent = true;
        // A manager slot holding a staff member with ID -1 counts as empty for the rating base.
        if (myManager == null || myManager.StaffID == -1)
        {
            managerPresent = false;
        }

        float minRating = 0;
        float maxRating = 0;
        // The window runs from 90% to 105% of the base rating. For example, a manager rated 70
        // gives 63 to 73.5.
        if (managerPresent)
        {
            minRating = myManager.Rating - (myManager.Rating * 0.1f);
            maxRating = myManager.Rating + (myManager.Rating * 0.05f);
        }
        else
        {
            minRating = forClub.GetClubRating() - (forClub.GetClubRating() * 0.1f);
            maxRating = forClub.GetClubRating() + (forClub.GetClubRating() * 0.05f);
        }

        // A force hire lowers the floor to at most 88% of the club rating and caps the ceiling at
        // 94% of it. For example, a club rated 80 with no manager goes from 72–84 to 70.4–75.2, so
        // ratings 70 to 75 pass the int-cast filters.
        if (forceHireForMyClub)
        {
            minRating = Mathf.Min(minRating, forClub.GetClubRating() - (forClub.GetClubRating() * 0.12f));
            maxRating = Mathf.Min(maxRating, forClub.GetClubRating() - (forClub.GetClubRating() * 0.06f));
        }

        // Both bounds are raised to at least 50, so no candidate below 50 is ever returned.
        minRating = Mathf.Max(minRating, 50f);
        maxRating = Mathf.Max(maxRating, 50f);

        // These three roles get a staged search. The first pass matches the manager's style. If
        // fewer than four are found, a second pass accepts any style. A third pass then widens the
        // floor. Every other role gets one search with no fallback.
        if (staffType == StaffType.AssistantManager ||
          staffType == StaffType.Coach ||
          staffType == StaffType.AcademyManager) //For management roles, we only want to search for applicants of the same playing style as the club manager
        {
            applicants = null;
            // The style-matched pass only needs a manager object; one with ID -1 still supplies
            // its PreferredPlaystyle here.
            if (myManager != null)
            {
                // With freeAgentsOnly set, only staff whose club ID is 159 are kept. Otherwise any
                // positive club ID other than this club's passes, 159 included.
                if (freeAgentsOnly)
                {
                    applicants = DataManager.Instance.Staff.FindAll(s =>
                       s.Position == staffType && s.ClubID == 159 &&
                       s.Rating >= (int)minRating && s.Rating <= (int)maxRating && s.PreferredPlaystyle == myManager.PreferredPlaystyle && s.LastClub != forClub.ClubID);
                }
                else
                {
                    applicants = DataManager.Instance.Staff.FindAll(s =>
                                    s.Position == staffType && s.ClubID != forClub.ClubID && s.ClubID > 0 && s.Rating >= (int)minRating && s.Rating <= (int)maxRating && s.PreferredPlaystyle == myManager.PreferredPlaystyle && s.LastClub != forClub.ClubID);
                }

                // The attraction filter runs after the search, so it can drop the count below four
                // and trigger the next pass.
                if (interestedOnly)
                {
                    applicants = applicants.FindAll(s => s.IsStaffMemberAtractedToClub(forClub));
                }
            }

            // This pass drops the style requirement but keeps the same rating window.
            if (applicants == null || applicants.Count < 4)
            {
                //Search for staff of the correct criteria
                if (freeAgentsOnly)
                {
                    applicants = DataManager.Instance.Staff.FindAll(s =>
                       s.Position == staffType && s.ClubID == 159 &&
                       s.Rating >= (int)minRating && s.Rating <= (int)maxRating && s.LastClub != forClub.ClubID);
                }
                else
                {
                    applicants = DataManager.Instance.Staff.FindAll(s =>
                                    s.Position == staffType && s.ClubID != forClub.ClubID && s.ClubID > 0 && s.Rating >= (int)minRating && s.Rating <= (int)maxRating && s.LastClub != forClub.ClubID);
                }

                if (interestedOnly)
                {
                    applicants = applicants.FindAll(s => s.IsStaffMemberAtractedToClub(forClub));
                }
            }

            // The last pass lowers only the floor, to 80% of the base rating (56 for a manager
            // rated 70), and keeps the ceiling from above. Its result is returned even if it still
            // holds fewer than four.
            if (applicants == null || applicants.Count < 4)
            {
                //Search for staff of the correct criteria

                if (managerPresent)
                {
                    minRating = myManager.Rating - (myManager.Rating * 0.2f);
                }
                else
                {
                    minRating = forClub.GetClubRating() - (forClub.GetClubRating() * 0.2f);
                }

                if (freeAgentsOnly)
                {
                    applicants = DataManager.Instance.Staff.FindAll(s =>
                       s.Position == staffType && s.ClubID == 159 &&
                       s.Rating >= (int)minRating && s.Rating <= (int)maxRating && s.LastClub != forClub.ClubID);
                }
                else
                {
                    applicants = DataManager.Instance.Staff.FindAll(s =>
                                    s.Position == staffType && s.ClubID != forClub.ClubID && s.ClubID > 0 && s.Rating >= (int)minRating && s.Rating <= (int)maxRating && s.LastClub != forClub.ClubID);
                }

                if (interestedOnly)
                {
                    applicants = applicants.FindAll(s => s.IsStaffMemberAtractedToClub(forClub));
                }
            }
        }
        else
        {
            //Search for staff of the correct criteria
            if (freeAgentsOnly)
            {
                applicants = DataManager.Instance.Staff.FindAll(s =>
                   s.Position == staffType && s.ClubID == 159 &&
                   s.Rating >= (int)minRating && s.Rating <= (int)maxRating && s.LastClub != forClub.ClubID);
            }
            else
            {
                applicants = DataManager.Instance.Staff.FindAll(s =>
                                s.Position == staffType && s.ClubID != forClub.ClubID && s.ClubID > 0 && s.Rating >= (int)minRating && s.Rating <= (int)maxRating && s.LastClub != forClub.ClubID);
            }

            if (interestedOnly)
            {
                applicants = applicants.FindAll(s => s.IsStaffMemberAtractedToClub(forClub));
            }
        }

        return applicants;
    }

    /// <summary>
    /// Returns the applicant with the lowest GetStaffSuitability score. The user's club may also
    /// draw employed staff, while AI clubs only see staff whose club ID is 159; attraction is not
    /// checked. Returns null for a null club, an empty pool, or a pool where everyone is skipped.
    /// </summary>
    public static Staff FindNextBestStaffMemberForClub(Club forClub, StaffType staffType, List<int> rejectees = null, bool forceHireForMyClub = false)
    {
        if (forClub == null)
        {
            return null;
        }

        List<Staff> applicants = null;
        if (forClub == GameController.Instance.GetMyClub())
        {
            applicants = GetPotentialStaffForRole(forClub, staffType, false, false, forceHireForMyClub);
        }
        else
        {
            applicants = GetPotentialStaffForRole(forClub, staffType, false, true, forceHireForMyClub);
        }

        if (applicants != null && applicants.Count > 0)
        {
            int bestIndex = -1;
            int bestSuitability = 0;
            for (int i = 0; i < applicants.Count; i++)
            {
                //If the applicant is employed somewhere, check the amount they are being paid currently
                if (applicants[i].GetClub() != null)
                {
                    //Determine how much the board would want to pay for this applicant based on the board wage fraction
                    float expectedWage = (int)(forClub._financeController.GetInitialWageBudget() * (0.065f + (applicants[i].Rating - forClub.GetClubRating()) * 0.0025f) / 52 * Staff.GetWageModifier(applicants[i].Position)) * 1.2f;//Increase the expected wage by 20% to allow more opportunity to find people
                    // Employed applicants earning above this threshold are skipped. For example,
                    // with an initial wage budget of 5,200,000 and an applicant rated 80 at a club
                    // rated 76, the fraction is 0.065 + 4 × 0.0025 = 0.075, giving about 7,500 per
                    // week; with a wage modifier of 1 that becomes about 9,000 after the 20%
                    // uplift.
                    if (applicants[i].Wage > expectedWage)
                    {
                        continue;
                    }
                }

                //Make sure this applicant is not one one of the people to reject our attentions
                if (rejectees != null && rejectees.Contains((int)applicants[i].StaffID))
                {
                    continue;
                }

                // Rejectees are skipped before scoring, so repeated calls that add each pick to
                // the rejectees move down the ranking.
                int staffSuitability = GetStaffSuitability(applicants[i], forClub);

                // The strict comparison keeps the earlier applicant on ties, so FindAll's order
                // breaks them.
                if (bestIndex == -1 || staffSuitability < bestSuitability)
                {
                    bestIndex = i;
                    bestSuitability = staffSuitability;
                }
            }

            if (bestIndex != -1)
            {
                return applicants[bestIndex];
            }
        }

        return null;
    }

    /// <summary>
    /// Lower scores mean a better fit. The score is the rating distance to the manager, or to the
    /// club when there is no manager, plus 2 for a different style, 1 for a different nationality,
    /// 1 for being employed, and a penalty when compensation exceeds the remaining transfer budget.
    /// A null club scores 0.
    /// </summary>
    public static int GetStaffSuitability(Staff staffMember, Club forClub)
    {
        if (forClub == null)
        {
            return 0;
        }

        Staff forManager = forClub.GetStaffMember(StaffType.Manager);
        int suitabilityMetric;
        // A manager with ID -1 counts as absent for the rating base, but the style and nationality
        // checks below still run against that object.
        if (forManager == null || forManager.StaffID == -1)
        {
            suitabilityMetric = Mathf.Abs(forClub.GetClubRating() - staffMember.Rating);
        }
        else
        {
            suitabilityMetric = Mathf.Abs(forManager.Rating - staffMember.Rating);
        }

        if (forManager != null && forManager.PreferredPlaystyle != staffMember.PreferredPlaystyle)
        {
            suitabilityMetric += 2;
        }

        if (forManager != null && !forManager.Nationality.Equals(staffMember.Nationality))
        {
            suitabilityMetric++;
        }

        if (staffMember.GetClub() != null)
        {
            suitabilityMetric++;
        }

        if (staffMember.GetCompensationValue(forClub) > forClub._financeController.GetRemainingTransferBudget(true))
        {
            // The penalty is the excess as a percentage of the full transfer budget. For example,
            // compensation of 3,000,000 against 1,000,000 remaining from a 4,000,000 budget adds
            // 50. Max(1, …) avoids dividing by zero when the budget is 0.
            suitabilityMetric += Mathf.RoundToInt(100f * ((float)(staffMember.GetCompensationValue(forClub) - forClub._financeController.GetRemainingTransferBudget(true)) / Mathf.Max(1f, forClub._financeController.TransferBudget)));
        }

        return suitabilityMetric;
    }

    /// <summary>
    /// Sends the user one board mail listing up to five interested applicants with no club, drawn
    /// from the widest pool (employed staff included, attraction required). No mail is sent if none
    /// of them is unemployed.
    /// </summary>
    public static void SetUpStaffApplicants(StaffType staffType)
    {
        List<Staff> applicants = GetPotentialStaffForRole(GameController.Instance.GetMyClub(), staffType, true, false, false);

        if (applicants.Count > 0)
        {
            int managerGenerated = 0;
            string staffIDString = string.Empty;
            for (int i = 0; i < applicants.Count; i++)
            {
                // The loop stops after five unemployed applicants; employed ones are passed over
                // without counting.
                if (managerGenerated >= 5)
                {
                    break;
                }

                if (applicants[i].GetClub() == null)
                {
                    managerGenerated++;
                    // IDs are joined with a trailing comma, e.g. "12,40,7,".
                    staffIDString += applicants[i].StaffID;
                    staffIDString += ",";
                }
            }

            if (managerGenerated > 0)
            {
                // The mail's staff argument is the first applicant in the list, which may be an
                // employed one skipped above.
                MailManager.AddMail(Mail.MailType.MultipleStaffJobApply, I2.Loc.ScriptLocalization.The_Board, 7, 1, -2, null, applicants[0], null, 0, staffIDString, 0, 0, 0);
            }
        }
    }

    /// <summary>
    /// Advances the user's club's own search requests by one tick each. Manager searches warn the
    /// user at tick 8 and force a hire at tick 17. Coaching roles, scouts and academy managers get
    /// a recommendation mail on each multiple of 3 below 15 and a force hire from 15.
    /// Physiotherapists, commercial managers and sports scientists get a single force hire at 13.
    /// </summary>
    public static void ProcessSearchesForMyClub()
    {
        Club myClub = GameController.Instance.GetMyClub();
        if (myClub == null)
        {
            return;
        }

        Staff manager = myClub.GetStaffMember(StaffType.Manager);

        //First check for all searches that are for people in my club, for which I have no active applicants, but the club is AI
        for (int i = 0; i < 10; i++)
        {
            Staff staffInThisRole = myClub.GetStaffMember((StaffType)i);

            // A whole role is skipped, and its counter does not advance, while the user's club has
            // an offer pending on any staff member of that role.
            if (!OpenOffersForStaffInThisRole((StaffType)i))
            {
                if (SearchRequests[i] != null)
                {
                    for (int j = SearchRequests[i].Count - 1; j >= 0; j--)
                    {
                        // Only active requests owned by the user's club are handled here;
                        // ProcessSearches skips them.
                        if (SearchRequests[i][j]._active && SearchRequests[i][j]._requesteeID == GameController.Instance.GetMyClub().ClubID)
                        {
                            //Perform updates for this type of action
                            if (SearchRequests[i][j]._type == StaffType.Manager)
                            {
                                //Warn the user before the board forces a hire
                                if (SearchRequests[i][j]._searchDuration == 8)
                                {
                                    // The warning shows once, on the tick where the counter is 8,
                                    // nine ticks before the force hire.
                                    PanelManager.Instance.ShowTickerTapeMessage(myClub, TickerTapeEntry.TickerTapePanelType.WarnManagerForceHire, null, I2.Loc.ScriptLocalization.ButtonOkay, 0, -1, -1, -1, false);

                                }

                                // A force hire is tried only when the counter is exactly 17. If no
                                // candidate is found, the counter moves past 17 and the manager
                                // search gets no further forced attempt here.
                                if (SearchRequests[i][j]._searchDuration == 17)
                                {
                                    //Manager slated for force hire. Find the most suitable applicant and instigate.
                                    Staff bestStaffMember = FindNextBestStaffMemberForClub(myClub, (StaffType)i, SearchRequests[i][j]._rejectees, true);
                                    if (bestStaffMember != null)
                                    {
                                        int minimumWage;
                                        int agentFee;

                                        bestStaffMember.GetNewMinimumAndAgentDemands(myClub, out minimumWage, out agentFee);

                                        int compensationFee;
                                        // Compensation is charged only when the candidate is
                                        // employed with at least three contract months left;
                                        // otherwise the hire costs none.
                                        if (bestStaffMember.GetClub() != null && bestStaffMember.GetRemainingContractMonths() >= 3)
                                        {
                                            compensationFee = bestStaffMember.GetCompensationValue(myClub);
                                        }
                                        else
                                        {
                                            compensationFee = 0;
                                        }
                                        // The contract term comes from StaffRenewContractPopUp,
                                        // based on the candidate's age and remaining contract
                                        // months.
                                        GameController.Instance.GetMyClub()._staffController.Hire(bestStaffMember, agentFee, compensationFee,StaffRenewContractPopUp.GetRandomAgentTerm(bestStaffMember.GetAge(), bestStaffMember.GetRemainingContractMonths()));

                                        MailManager.AddMail(Mail.MailType.ManagerForceHire, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, bestStaffMember, myClub, compensationFee, null, agentFee, 0, 0, 0);

                                        // continue skips the counter increment at the bottom after
                                        // a successful hire.
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                // Non-manager searches are frozen, without counting up, while the
                                // club has no manager (absent or ID -1), since recommendations are
                                // sent in the manager's name.
                                if (manager == null || manager.StaffID == -1)
                                {
                                    continue;
                                }

                                //Perform updates for this type of action
                                if (SearchRequests[i][j]._type == StaffType.AssistantManager ||
                                   SearchRequests[i][j]._type == StaffType.Coach ||
                                   SearchRequests[i][j]._type == StaffType.Scout ||
                                   SearchRequests[i][j]._type == StaffType.AcademyManager)
                                {
                                    // A force hire is tried at 15 and, if it finds no one, again
                                    // at 18, 21 and every later multiple of 3.
                                    if (SearchRequests[i][j]._searchDuration == 15 || (((SearchRequests[i][j]._searchDuration % 3) == 0) && SearchRequests[i][j]._searchDuration > 15))
                                    {
                                        //Staff member slated for force hire. Find the most suitable applicant and instigate.
                                        Staff bestStaffMember = FindNextBestStaffMemberForClub(myClub, (StaffType)i, SearchRequests[i][j]._rejectees, true);
                                        if (bestStaffMember != null)
                                        {
                                            int minimumWage;
                                            int agentFee;

                                            bestStaffMember.GetNewMinimumAndAgentDemands(myClub, out minimumWage, out agentFee);

                                            int compensationFee;
                                            if (bestStaffMember.GetClub() != null && bestStaffMember.GetRemainingContractMonths() >= 3)
                                            {
                                                compensationFee = bestStaffMember.GetCompensationValue(myClub);
                                            }
                                            else
                                            {
                                                compensationFee = 0;
                                            }
                                            GameController.Instance.GetMyClub()._staffController.Hire(bestStaffMember, agentFee, compensationFee, StaffRenewContractPopUp.GetRandomAgentTerm(bestStaffMember.GetAge(), bestStaffMember.GetRemainingContractMonths()));

                                            MailManager.AddMail(Mail.MailType.ManagerForceHire, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, bestStaffMember, myClub, compensationFee, null, agentFee, 0, 0, 0);

                                            continue;
                                        }
                                    }
                                    else if ((SearchRequests[i][j]._searchDuration % 3) == 0)
                                    {
                                        //Recommend another applicant

                                        Staff staffRecommended = FindNextBestStaffMemberForClub(myClub, (StaffType)i, SearchRequests[i][j]._rejectees, false);
                                        if (staffRecommended != null)
                                        {
                                            MailManager.AddMail(Mail.MailType.ManagerStaffRecommend, manager.Name, 14, 0, -1, null, staffRecommended, GameController.Instance.GetMyClub(), 0, null, 0, 0, 0, 0);
                                            // The recommended person is added to the rejectees, so
                                            // the next recommendation three ticks later picks
                                            // someone else, and the later force hire skips them
                                            // too. Ticks 0, 3, 6, 9 and 12 each give one
                                            // recommendation.
                                            SearchRequests[i][j]._rejectees.Add((int)staffRecommended.StaffID);
                                        }
                                    }
                                }
                                else if (SearchRequests[i][j]._type == StaffType.Physiotherapist ||
                                   SearchRequests[i][j]._type == StaffType.CommercialManager ||
                                           SearchRequests[i][j]._type == StaffType.SportsScientist)
                                {
                                    // These roles get no recommendations and a single force-hire
                                    // attempt, on the tick where the counter is 13.
                                    if (SearchRequests[i][j]._searchDuration == 13)
                                    {
                                        //Staff member slated for force hire. Find the most suitable applicant and instigate.
                                        Staff bestStaffMember = FindNextBestStaffMemberForClub(myClub, (StaffType)i, SearchRequests[i][j]._rejectees, true);
                                        if (bestStaffMember != null)
                                        {
                                            int minimumWage;
                                            int agentFee;

                                            bestStaffMember.GetNewMinimumAndAgentDemands(myClub, out minimumWage, out agentFee);

                                            int compensationFee;
                                            if (bestStaffMember.GetClub() != null && bestStaffMember.GetRemainingContractMonths() >= 3)
                                            {
                                                compensationFee = bestStaffMember.GetCompensationValue(myClub);
                                            }
                                            else
                                            {
                                                compensationFee = 0;
                                            }
                                            GameController.Instance.GetMyClub()._staffController.Hire(bestStaffMember, agentFee, compensationFee, StaffRenewContractPopUp.GetRandomAgentTerm(bestStaffMember.GetAge(), bestStaffMember.GetRemainingContractMonths()));

                                            MailManager.AddMail(Mail.MailType.ManagerForceHire, I2.Loc.ScriptLocalization.The_Board, 7, 0, -1, null, bestStaffMember, myClub, compensationFee, null, agentFee, 0, 0, 0);

                                            continue;
                                        }
                                    }
                                }
                            }

                            // The counter rises once per call for each request that reached this
                            // point. The bounds check keeps the indexing valid if the list is now
                            // shorter.
                            if (j < SearchRequests[i].Count)
                            {
                                SearchRequests[i][j]._searchDuration++;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances every AI club's active search request by one tick and, on the fourth tick after a
    /// reset, fills it with up to six applicants. The best-rated candidate from club 159 comes
    /// first, then one of the club's nationality, then random picks. A request that gets applicants
    /// is deactivated until ProcessOffers sends it back to searching.
    /// </summary>
    public static void ProcessSearches()
    {
        List<Staff> availableStaff;

        int processed = 0;
        for (int i = 0; i < 10; i++)
        {
            processed = 0;
            if (SearchRequests[i] != null)
            {
                availableStaff = DataManager.Instance.GetStaffList((StaffType)i);

                // Candidates must have spent more than 240 in their current job (as GetTimeInJob
                // measures it) or have club ID 159, and must have a positive club ID.
                availableStaff = availableStaff.FindAll(s => (s.GetTimeInJob() > 240 || s.ClubID == 159) && s.ClubID > 0);

                // The loop runs backwards because requests at AwaitingDeletion are removed in
                // place.
                for (int j = SearchRequests[i].Count - 1; j >= 0; j--)
                {
                    // Requests from the user's club are left to ProcessSearchesForMyClub.
                    if (SearchRequests[i][j]._requestee == GameController.Instance.GetMyClub())
                    {
                        continue;
                    }

                    // Requests flagged by RemoveSearchRequest or by ProcessOffers are only
                    // physically dropped here.
                    if (SearchRequests[i][j]._stage == TransferStage.AwaitingDeletion)
                    {
                        SearchRequests[i].RemoveAt(j);
                        continue;
                    }

                    // Inactive requests, such as those already holding applicants, neither count
                    // up nor search.
                    if (!SearchRequests[i][j]._active)
                    {
                        continue;
                    }

                    SearchRequests[i][j]._searchDuration++;
                    SearchRequests[i][j]._totalDays++;

                    //Every 3 days let's look for new applicants
                    if (SearchRequests[i][j]._searchDuration > 3)
                    {
                        // A search runs only once the counter passes 3, i.e. on the fourth tick
                        // after a reset.
                        float budgetRemaining = SearchRequests[i][j]._requestee._financeController.GetRemainingWageBudget(true);
                        float currentRating = SearchRequests[i][j]._requestee.GetClubRating();
                        float maxRange = currentRating * 1.1f;
                        // The floor drops one percentage point per rejectee and per week searched.
                        // For example, a club rated 70 with 3 rejectees after 14 days gets 0.95 −
                        // 0.01 × (3 + 2) = 0.90, a window of 63 to 77, and 79 for staff with club
                        // ID 159.
                        float minRange = currentRating * (0.95f - 0.01f * (SearchRequests[i][j]._rejectees.Count + (SearchRequests[i][j]._totalDays / 7f)));

                        List<Staff> tempApplicants = new List<Staff>();
                        //Add staff to the temp pool

                        int numApplicants = 0;
                        int bestUnemployedIndex = -1;
                        int bestUnemployedRating = 0;

                        for (int k = 0; k < availableStaff.Count; k++)
                        {
                            // Staff with club ID 159 get 2 extra points of ceiling and are checked
                            // against rejectees and last club here. Employed staff only get the
                            // rating check here; their exclusions happen when they are drawn
                            // below.
                            if (availableStaff[k].ClubID == 159)
                            {
                                if (availableStaff[k].Rating <= maxRange + 2 && availableStaff[k].Rating >= minRange && //Possible appointment
                                    !SearchRequests[i][j]._rejectees.Contains((int)availableStaff[k].StaffID) && //This person has not rejected our offer already
                                    availableStaff[k].LastClub != SearchRequests[i][j]._requestee.ClubID)
                                {
                                    tempApplicants.Add(availableStaff[k]);

                                    // The highest-rated such person is remembered by position in
                                    // tempApplicants. On an equal rating, a coin flip decides
                                    // whether the later one replaces it.
                                    if (((availableStaff[k].Rating > bestUnemployedRating) || (availableStaff[k].Rating == bestUnemployedRating && UnityEngine.Random.Range(0, 2) == 1)))
                                    {
                                        bestUnemployedRating = availableStaff[k].Rating;
                                        bestUnemployedIndex = tempApplicants.Count - 1;
                                    }
                                }
                            }
                            else
                            {
                                if (availableStaff[k].Rating <= maxRange && availableStaff[k].Rating >= minRange)
                                {
                                    tempApplicants.Add(availableStaff[k]);
                                }
                            }
                        }

                        //Pick the best unemployed applicant first
                        if (bestUnemployedIndex >= 0)
                        {
                            // The best club-159 candidate is taken first and removed so it cannot
                            // be drawn again.
                            SearchRequests[i][j]._applicants.Add(new StaffKeyPair(tempApplicants[bestUnemployedIndex]));
                            tempApplicants.RemoveAt(bestUnemployedIndex);
                            numApplicants++;
                        }

                        // Only the first suitable person of the club country's nationality is
                        // taken; the break ends the scan.
                        string nation = Utils.GetNationality(SearchRequests[i][j]._requestee.Country);

                        //Find someone of the same nation
                        for (int m = 0; m < tempApplicants.Count; m++)
                        {
                            if (tempApplicants[m].Nationality == nation)
                            {
                                if (SearchRequests[i][j]._rejectees.Contains((int)tempApplicants[m].StaffID) ||
                                   tempApplicants[m].LastClub == SearchRequests[i][j]._requestee.ClubID)
                                {
                                    // An excluded entry is removed for good. Stepping m back
                                    // re-checks the same index, which now holds the next entry;
                                    // when the removed entry was last, m is set so the loop ends.
                                    tempApplicants.RemoveAt(m);

                                    if (m >= tempApplicants.Count)
                                    {
                                        m = tempApplicants.Count - 1;
                                    }
                                    else
                                    {
                                        m--;
                                    }

                                    continue;
                                }

                                SearchRequests[i][j]._applicants.Add(new StaffKeyPair(tempApplicants[m]));
                                numApplicants++;
                                tempApplicants.RemoveAt(m);
                                break;
                            }
                        }

                        // Random picks fill the remaining slots up to six in total, or until the
                        // pool runs out.
                        for (int m = numApplicants; m < ApplicantCount; m++)
                        {
                            if (tempApplicants.Count == 0)
                            {
                                break;
                            }

                            int index = UnityEngine.Random.Range(0, tempApplicants.Count);
                            if (SearchRequests[i][j]._rejectees.Contains((int)tempApplicants[index].StaffID) ||
                               tempApplicants[index].LastClub == SearchRequests[i][j]._requestee.ClubID)
                            {
                                tempApplicants.RemoveAt(index);
                                // An excluded pick is discarded without using up a slot: m is
                                // stepped back so the loop runs again.
                                m--;
                                continue;
                            }

                            SearchRequests[i][j]._applicants.Add(new StaffKeyPair(tempApplicants[index]));
                            tempApplicants.RemoveAt(index);
                            numApplicants++;
                        }

                        // Any applicant ends the search, and the request stays inactive until
                        // ProcessOffers resets it. With no applicants, the counter resets and the
                        // next search comes four ticks later.
                        if (SearchRequests[i][j]._applicants.Count > 0)
                        {
                            SearchRequests[i][j]._active = false;
                            SearchRequests[i][j]._stage = TransferStage.ApplicantsFound;
                        }
                        else
                        {
                            SearchRequests[i][j]._searchDuration = 0;
                        }

                        // Past 30 rejectees the list is emptied. This also raises the window floor
                        // again, since the floor formula counts rejectees.
                        if (SearchRequests[i][j]._rejectees.Count > ApplicantCount * 5)
                        {
                            SearchRequests[i][j]._rejectees.Clear();
                        }

                        processed++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Decides every pending offer in one pass. Each offer is scored; the highest score above zero
    /// hires, and the rest release their withheld fees and send their requests back to searching.
    /// The user is mailed about acceptance or being outbid. Offers on the user's own staff are kept
    /// waiting for the user.
    /// </summary>
    public static void ProcessOffers()
    {
        Club myClub = GameController.Instance.GetMyClub();
        List<Staff> staffMoveToMyClub = new List<Staff>();

        //Process all active offers
        foreach (KeyValuePair<int, StaffOfferList> kvp in ActiveOffers)
        {
            // Offers on the user's own staff wait for the user's answer and are neither scored
            // here nor cleared afterwards.
            if (kvp.Value.offeree != null && kvp.Value.offeree.GetClub() == myClub && myClub != null)
            {
                continue; //We are subscribed to this one, so leave it going until we have chosen
            }

            if (kvp.Value.offeree == null)
            {
                continue;
            }

            //Process the offer
            int baseRating = 0;
            int bestRating = 0;
            int bestIndex = -1;
            int transferFee;
            int wageDemand;

            bool anyBidsFromOurClub = false;

            for (int i = 0; i < kvp.Value.offers.Count; i++)
            {
                // Offers whose request has been flagged for deletion take no part in scoring or in
                // the release loop.
                if (kvp.Value.offers[i]._linkedRequest != null && kvp.Value.offers[i]._linkedRequest._stage == TransferStage.AwaitingDeletion)
                {
                    continue;
                }

                if (!anyBidsFromOurClub)
                {
                    if (kvp.Value.offers[i]._club == myClub && myClub != null)
                    {
                        anyBidsFromOurClub = true;
                    }
                }

                baseRating = 0;
                // An offer below the staff member's minimum wage is disqualified, but still
                // releases its fee in the loop below.
                if (kvp.Value.offers[i]._wageAmount < kvp.Value.offeree.GetMinimumWage())
                {
                    //Doesn't qualify for the wages so disqualify it
                    continue;
                }

                if (kvp.Value.offeree.ClubID == 159)
                {
                    //add value based on magnitude of this offer
                    baseRating +=  1 + Mathf.FloorToInt((((float)kvp.Value.offers[i]._wageAmount / kvp.Value.offeree.GetMinimumWage()) - 1) * 10);
                    baseRating += Mathf.Max(1, (6 - kvp.Value.offers[i]._club.GetTier()) * 2);
                }
                else
                {
                    if (kvp.Value.offeree.GetClub() == null)
                    {
                        Debug.LogError("Null Club");
                        continue;
                    }
                    
                    // Employed staff require a fee of at least their wage, scaled by rating
                    // against club rating, times (remaining contract + 10) / 2. For example, a
                    // wage of 1,000 with rating equal to club rating and a remaining contract
                    // value of 14 needs 1,000 × 24 / 2 = 12,000.
                    if(kvp.Value.offers[i]._feeAmount < (int)(kvp.Value.offeree.Wage*(1 + (kvp.Value.offeree.Rating - kvp.Value.offeree.GetClub().GetClubRating())*0.1f)) * (kvp.Value.offeree.GetRemainingContract() + 10)/2)
                    {
                        //disqualify this offer...
                        continue;
                    }

                    // For example, offering 1,500 against a current 1,000 wage adds 10, and a
                    // bidder rated 75 against a current club rated 70 adds 5.
                    baseRating += Mathf.FloorToInt((((float)kvp.Value.offers[i]._wageAmount / kvp.Value.offeree.Wage) - 1) * 20);
                    baseRating += kvp.Value.offers[i]._club.GetClubRating() - kvp.Value.offeree.GetClub().GetClubRating();

                    //Whether the club has done well this year
                    if (kvp.Value.offeree.GetClub().GetTier() == kvp.Value.offers[i]._club.GetTier())
                    {
                        // Before day index 150, expected ranks are compared; later, current ranks
                        // are. For example, a current club ranked 12 against a bidder ranked 4
                        // adds (12 − 4) / 4 = 2.
                        if (DateManager.GetDayIndex() < 150)
                        {
                            baseRating += Mathf.RoundToInt((kvp.Value.offeree.GetClub().ExpectedRank - kvp.Value.offers[i]._club.ExpectedRank) / 4f);
                        }
                        else
                        {
                            baseRating += Mathf.RoundToInt((kvp.Value.offeree.GetClub().GetCurrentRank() - kvp.Value.offers[i]._club.GetCurrentRank()) / 4f);
                        }
                    }
                    else
                    {
                        // Across tiers, each tier the bidder sits above the current club adds 4; a
                        // bidder in a lower tier loses 4 per tier.
                        baseRating += ((kvp.Value.offeree.GetClub().GetTier() - kvp.Value.offers[i]._club.GetTier()) * 4);
                    }
                }

                // bestRating starts at 0 and the comparison is strict, so an offer must score
                // above 0 to win; ties keep the earlier offer.
                if (baseRating > bestRating)
                {
                    bestRating = baseRating;
                    bestIndex = i;
                }
            }

            for (int i = 0; i < kvp.Value.offers.Count; i++)
            {
                if (kvp.Value.offers[i]._linkedRequest != null && kvp.Value.offers[i]._linkedRequest._stage == TransferStage.AwaitingDeletion)
                {
                    continue;
                }

                // Every offer except the winner, disqualified ones included, releases its withheld
                // fee.
                if (i != bestIndex)
                {
                    //Release the funds from the other clubs
                    kvp.Value.offers[i]._club._financeController.ReleaseWitheldTransferFunds(kvp.Value.offers[i]._feeAmount);

                    if (kvp.Value.offers[i]._linkedRequest != null)
                    {
                        //Add to the reject list and try again soon
                        kvp.Value.offers[i]._linkedRequest._rejectees.Add((int)kvp.Value.offeree.StaffID);

                        //Research
                        kvp.Value.offers[i]._linkedRequest._stage = TransferStage.Searching;
                        // The losing request restarts from a zero counter, so its next search
                        // comes after four more ticks of ProcessSearches.
                        kvp.Value.offers[i]._linkedRequest._searchDuration = 0;
                        kvp.Value.offers[i]._linkedRequest._active = true;
                    }
                }
                else
                {
                    transferFee = kvp.Value.offers[i]._feeAmount;
                    wageDemand = kvp.Value.offers[i]._wageAmount;

                    // The winning club hires at the offered wage and fee, with 2 as the last
                    // argument.
                    kvp.Value.offers[i]._club._staffController.Hire(kvp.Value.offeree, wageDemand, transferFee, 2);
                    // This mails the user if their club won, or if they had bid and lost.
                    InformMyClubIfNeeded(kvp.Value.offers[i]._club, anyBidsFromOurClub, kvp.Value.offeree);

                    if (kvp.Value.offers[i]._club != null && kvp.Value.offers[i]._club == myClub)
                    {
                        staffMoveToMyClub.Add(kvp.Value.offeree);
                    }

                    if (kvp.Value.offers[i]._linkedRequest != null)
                    {
                        //Remove this request from active, assuming it did not come from us
                        kvp.Value.offers[i]._linkedRequest._stage = TransferStage.AwaitingDeletion;

                        // The request is flagged before removal, so other offers still holding it
                        // are skipped from now on.
                        SearchRequests[(int)kvp.Value.offeree.Position].Remove(kvp.Value.offers[i]._linkedRequest);
                    }
                }
            }

            // When nothing won but the user's club bid, the user gets the outbid mail and their
            // bid record is cleared.
            if (bestIndex == -1 & anyBidsFromOurClub)
            {
                InformMyClubIfNeeded(null, anyBidsFromOurClub, kvp.Value.offeree);
            }
        }

        // Clearing runs after the loop because ActiveOffers cannot be changed while it is being
        // enumerated.
        ClearActiveOffers(staffMoveToMyClub);
    }

    /// <summary>
    /// Clear Active Offers where offeree is null or was recruited by another club
    /// </summary>
    /// <param name="staffMoveToMyClub">staff recruited for our club, whose offers are cleared as well</param>
    private static void ClearActiveOffers(List<Staff> staffMoveToMyClub)
    {
        // Keys are copied so entries can be removed inside the loop. An entry survives only when
        // its offeree is at the user's club and was not hired by it in this pass, so every offer
        // on other staff lasts exactly one ProcessOffers call.
        List<int> staffIndexToRemove = new List<int>(ActiveOffers.Keys);

        Club myClub = GameController.Instance.GetMyClub();

        foreach (int keyKVP in staffIndexToRemove)
        {
            if( ActiveOffers[keyKVP].offeree == null ||
                ActiveOffers[keyKVP].offeree.GetClub() != myClub ||
                (
                    ActiveOffers[keyKVP].offeree.GetClub() == myClub && 
                    staffMoveToMyClub.Contains(ActiveOffers[keyKVP].offeree)
                 )
                )
            {
                //Remove this from our offer list as its done
                ActiveOffers.Remove(keyKVP);
            }
        }
    }

    /// <summary>
    /// Sends the accepted mail when the joining club is the user's. Otherwise, if the user had bid,
    /// it sends the outbid mail and drops the user's bid record. Passing null as the joining club
    /// always takes the second path when the user's club exists.
    /// </summary>
    private static void InformMyClubIfNeeded(Club joingingClub, bool anyBidsFromOurClub, Staff staff)
    {
        //Add the player transfer mail
        if (joingingClub == GameController.Instance.GetMyClub())
        {
            string agentName = Utils.GetAgentName((PlayStyle)staff.PreferredPlaystyle);
            MailManager.AddMail(Mail.MailType.ContractOfferAccepted, agentName, 7, 0, -1, null, staff, null, 0, null, 0, 0, 0, 0);
        }
        else if (anyBidsFromOurClub)
        {
            string agentName = Utils.GetAgentName((PlayStyle)staff.PreferredPlaystyle);
            MailManager.AddMail(Mail.MailType.ContractRejectedOutBid, agentName, 7, 0, -1, null, staff, null, 0, null, 0, 0, 0, 0);

            ClearPlayerBid(staff);
        }
    }

    /// <summary>
    /// The request is flagged before removal, so offers and clubs still holding a reference to it
    /// see it as finished. ProcessSearches and ProcessOffers both check that flag.
    /// </summary>
    public static void RemoveSearchRequest(StaffSearchRequest request)
    {
        request._stage = TransferStage.AwaitingDeletion;
        if (SearchRequests[(int)request._type].Contains(request))
        {
            SearchRequests[(int)request._type].Remove(request);
        }
    }

    /// <summary>
    /// Empties each role list but keeps the lists themselves; IDIter and the offers are left
    /// untouched.
    /// </summary>
    public static void ClearSearchRequests()
    {
        for (int i = 0; i < 10; i++)
        {
            if (SearchRequests[i] != null)
            {
                SearchRequests[i].Clear();
            }
        }
    }

    /// <summary>
    /// Keyed by the offeree's staff ID cast to int. Each value gathers every club's offer for that
    /// person until ProcessOffers decides it.
    /// </summary>
    private static Dictionary<int, StaffOfferList> ActiveOffers = new Dictionary<int, StaffOfferList>();

    /// <summary>
    /// Adds a club's offer to the offeree's list, creating the list on the first offer. When the
    /// offeree works at the user's club, only the first offer is accepted, and it sends the user an
    /// approach mail titled with the bidding club's name.
    /// </summary>
    public static void MakeOffer(Staff offeree, StaffTransferOffer offer)
    {
        if (ActiveOffers.ContainsKey((int)offeree.StaffID))
        {
            // Later offers on the user's own staff are dropped, so only the first one is shown to
            // the user.
            if (offeree.GetClub() == GameController.Instance.GetMyClub() && offeree.GetClub() != null)
            {
                return;
            }

            ActiveOffers[(int)offeree.StaffID].offers.Add(offer);
        }
        else
        {
            ActiveOffers.Add((int)offeree.StaffID, new StaffOfferList());
            ActiveOffers[(int)offeree.StaffID].offeree = offeree;
            ActiveOffers[(int)offeree.StaffID].offers.Add(offer);

            if (offeree.GetClub() == GameController.Instance.GetMyClub() && offeree.GetClub() != null)
            {
                string localisedTitle = Utils.StringFormat("{0}",offer._club.ClubName);

                MailManager.AddMail(Mail.MailType.StaffApproachRequest,localisedTitle, 14, 0, -1, null, offeree, offer._club, offer._feeAmount, null, offer._wageAmount, 0, 0, 0);
            }
        }
    }

    /// <summary>
    /// True when the user's club has an offer pending on any staff member in this role;
    /// ProcessSearchesForMyClub uses it to pause that role's search.
    /// </summary>
    public static bool OpenOffersForStaffInThisRole(StaffType role)
    {
        foreach (KeyValuePair<int, StaffOfferList> kvp in ActiveOffers)
        {
            if (kvp.Value.offeree != null)
            {
                if (kvp.Value.offeree.Position == role)
                {
                    for (int i = 0; i < kvp.Value.offers.Count; i++)
                    {
                        if (kvp.Value.offers[i]._club == GameController.Instance.GetMyClub())
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True while any club's offer for this staff member is pending, whatever its outcome will be.
    /// </summary>
    public static bool HasOfferBeenMadeForStaffMember(Staff staffMember) {
        if (ActiveOffers.ContainsKey((int)staffMember.StaffID)) {
            return true;
        } else {
            return false;
        }
    }

    #region Serialization

    /// <summary>
    /// Writes the live collections and the ID counter as one JSON document to the save file.
    /// </summary>
    public static void Save()
    {
        StaffTransferSave storedInfo = new StaffTransferSave();
        storedInfo._searchRequests = SearchRequests;
        storedInfo._activeOffers = ActiveOffers;
        storedInfo._openPlayerBids = openPlayerBids;
        storedInfo.globalStaffTransferHistory = globalStaffTransferHistory;
        storedInfo.IDIter = IDIter;
        string str = DataManager.ToJSON(storedInfo);
        // The write result is ignored by the callback.
        DataManager.Instance.WriteDataFile(SaveFileName, str, (bool success) =>
        {
        });
    }

    /// <summary>
    /// Reads the local file directly, or first downloads it from cloud storage and then runs Load
    /// as the download callback.
    /// </summary>
    public static void Load(bool loadLocal)
    {
        if (loadLocal)
        {
            Load();
        }
        else
        {
            //Firebase Download
            FirebaseManager.Instance.FireBaseDownLoadFromCloudToFile(Load, null, SaveFileName, FirebaseManager.FileType.SaveGame);
        }
    }

    /// <summary>
    /// Replaces the static state with the saved file's contents when the file exists. Requests are
    /// rebuilt first, then offers, because an offer finds its linked request among them. If the
    /// file does not exist, the current state is kept.
    /// </summary>
    public static void Load()
    {
        DataManager.Instance.FileExists(SaveFileName, (bool exists) =>
        {
            if (exists)
            {
                StaffTransferSave storedInfo = DataManager.FromJSON<StaffTransferSave>(DataManager.Instance.ReadTextFile(SaveFileName));
                SearchRequests = storedInfo._searchRequests;
                ActiveOffers = storedInfo._activeOffers;
                openPlayerBids = storedInfo._openPlayerBids;

                // A missing array is replaced with a fresh ten-slot one, and null slots get empty
                // lists, so later code can index any role.
                if (SearchRequests != null)
                {
                    for (int i = 0; i < SearchRequests.Length; i++)
                    {
                        if (SearchRequests[i] == null)
                        {
                            SearchRequests[i] = new List<StaffSearchRequest>();
                        }

                        // The loop runs backwards because RemoveSearchRequest may take the current
                        // request out of this list.
                        for (int j = SearchRequests[i].Count - 1; j >= 0; j--)
                        {
                            SearchRequests[i][j]._requestee = DataManager.Instance.Clubs.Find(c => c.ClubID == SearchRequests[i][j]._requesteeID);
                            for (int k = 0; k < SearchRequests[i][j]._applicants.Count; k++)
                            {
                                SearchRequests[i][j]._applicants[k].Load();
                            }

                            // Each request is registered again with its club's staff controller.
                            // If the club does not take it, the request is flagged and removed.
                            if (!SearchRequests[i][j]._requestee._staffController.AddSearchRequest(SearchRequests[i][j]))
                            {
                                RemoveSearchRequest(SearchRequests[i][j]);
                            }
                        }
                    }
                }
                else
                {
                    SearchRequests = new List<StaffSearchRequest>[10];
                }


                if (ActiveOffers != null)
                {
                    foreach (KeyValuePair<int, StaffOfferList> staff in ActiveOffers)
                    {
                        // The offeree and each bidding club are looked up again by ID, since only
                        // the IDs are meaningful after deserialisation.
                        staff.Value.offeree = DataManager.Instance.Staff.Find(s => s.StaffID == staff.Key);

                        for (int i = 0; i < staff.Value.offers.Count; i++)
                        {
                            staff.Value.offers[i]._club = DataManager.Instance.Clubs.Find(c => c.ClubID == staff.Value.offers[i]._clubID);
                            // The linked request is found by ID in the offeree's role list, which
                            // must already be rebuilt; FirstOrDefault leaves it null when no
                            // request matches.
                            staff.Value.offers[i]._linkedRequest = SearchRequests[(int)staff.Value.offeree.Position].FirstOrDefault(r => r._requestID == staff.Value.offers[i]._linkedRequestID);
                        }
                    }
                }
                else
                {
                    ActiveOffers = new Dictionary<int, StaffOfferList>();
                }

                globalStaffTransferHistory = storedInfo.globalStaffTransferHistory;
                // Restoring the counter keeps new request IDs from colliding with the loaded ones.
                IDIter = storedInfo.IDIter;

            }
        });

        // This runs whether or not the file existed.
        s_transferList = DataManager.Instance.Staff;

        loadComplete = true;
        Debug.Log("Staff Transfers Deserialized");
    }

    /// <summary>
    /// We need to reset staff transfer on a hard reset
    /// </summary>
    public static void HardReset()
    {
        //First lets go through all managers closing any requests.
        if (SearchRequests != null)
        {
            // Request lists are emptied in place; the array keeps its slots.
            for (int i = 0; i < SearchRequests.Length; i++)
            {
                if (SearchRequests[i] != null)
                {
                    SearchRequests[i].Clear();
                }
            }
        }

        if (s_transferList != null)
        {
            s_transferList.Clear();
        }

        if (ActiveOffers != null)
        {
            ActiveOffers.Clear();
        }

        if (openPlayerBids != null)
        {
            openPlayerBids.Clear();
        }

        if (globalStaffTransferHistory != null)
        {
            globalStaffTransferHistory.Clear();
        }

        // Resetting the counter restarts request IDs at 0.
        IDIter = 0;
    }

    #endregion

    /// <summary>
    /// Filters staff with a positive club ID for a search screen. A null filter returns all of
    /// them. Otherwise the user's own staff are excluded and each filter field applies only when
    /// set away from its neutral value.
    /// </summary>
    public static List<Staff> GetAvailableStaff(StaffFilter filter)
    {
        if (filter == null)
        {
            return DataManager.Instance.Staff.FindAll(s => s.ClubID > 0);
        }

        return DataManager.Instance.Staff.FindAll(p => p.ClubID > 0).FindAll(s =>
        {
            if (s.GetClub() == GameController.Instance.GetMyClub() && s.GetClub() != null)
            {
                return false;
            }

            // The name match is a case-sensitive substring test.
            if (!string.IsNullOrEmpty(filter._name) && !s.Name.Contains(filter._name))
            {
                return false;
            }

            if (filter._staffRole != StaffType.Max && s.Position != filter._staffRole)
            {
                return false;
            }

            // Only the values "Under Contract" and "Free Agent" (any case) filter; any other value
            // keeps everyone.
            if (filter.contractStatus.Equals("Under Contract", StringComparison.OrdinalIgnoreCase))
            {
                if (s.GetClub() == null)
                {
                    return false;
                }
            }
            else if (filter.contractStatus.Equals("Free Agent", StringComparison.OrdinalIgnoreCase))
            {
                if (s.GetClub() != null)
                {
                    return false;
                }
            }

            // Staff with a zero wage skip the wage range check entirely.
            if (s.Wage != 0)
            {
                if (s.Wage < filter._minWage || s.Wage > filter._maxWage)
                {
                    return false;
                }
            }

            // The rating range applies only when it is narrower than 0 to 100.
            if (filter._minRating > 0 || filter._maxRating < 100)
            {
                if (s.Rating < filter._minRating || s.Rating > filter._maxRating)
                {
                    return false;
                }
            }

            // PlayStyle.max and StaffType.Max above mean no filtering on that field.
            if (filter._playStyle != PlayStyle.max && s.PreferredPlaystyle != (int)filter._playStyle)
            {
                return false;
            }

            if (filter._interested)
            {
                if (!s.IsStaffMemberAtractedToClub(GameController.Instance.GetMyClub()))
                {
                    return false;
                }
            }

            return true;
        });
    }

    #region StaffTransferHistory

    /// <summary>
    /// Recent notable staff moves; each record is dropped once it is more than three whole days
    /// old.
    /// </summary>
    private static List<StaffTransferHistory> globalStaffTransferHistory = new List<StaffTransferHistory>();

    /// <summary>
    /// Records a move only if its destination or origin league is in the same country as the
    /// reference league or is a tier-1 league. The reference is the user's club's league, or
    /// England's tier 1 when there is no user club. A move with neither club set is never recorded.
    /// </summary>
    public static void AddToGlobalTransferHistory(Staff transferStaff, DateTime transferDate, Club transferFrom, Club transferTo, int term)
    {
        League myLeague;
        if (GameController.Instance.GetMyClub() != null)
        {
            myLeague = GameController.Instance.GetMyClub().GetCurrentLeague();
        }
        else
        {
            myLeague = CompetitionManager.GetLeague(Country.England, 1);
        }

        //Find if the country is either my club country or in the same top tier of my nations league
        League leagueTransferTo = null;
        if (transferTo != null)
        {
            leagueTransferTo = transferTo.GetCurrentLeague();
        }

        League leagueTransferFrom = null;
        if (transferFrom != null)
        {
            leagueTransferFrom = transferFrom.GetCurrentLeague();
        }

        // For example, with the user in an English league, a move between two second-tier clubs
        // abroad is skipped, but a move into any country's top tier is recorded.
        if ((leagueTransferTo != null && (myLeague._country == leagueTransferTo._country || leagueTransferTo._tier == 1)) ||
            (leagueTransferFrom != null && (myLeague._country == leagueTransferFrom._country || leagueTransferFrom._tier == 1)))
        {
            StaffTransferHistory newRecord = new StaffTransferHistory();
            newRecord.AddTransfer(transferStaff, transferDate, transferFrom, transferTo, term);

            globalStaffTransferHistory.Add(newRecord);
        }
    }

    public static void UpdateGlobalStaffTransferHistory()
    {
        if (globalStaffTransferHistory.Count > 0)
        {
            // The loop runs backwards because entries are removed while it runs.
            for (int i = globalStaffTransferHistory.Count - 1; i >= 0; i--)//Loop from back as we can be deleting
            {
                TimeSpan timeDiff = DateManager.GetDate() - globalStaffTransferHistory[i].timeStamp;
                // Days counts whole days, so a record stamped on day 10 is removed on day 14.
                if (timeDiff.Days > 3)
                {
                    //Remove this one as outdated
                    globalStaffTransferHistory.Remove(globalStaffTransferHistory[i]);
                }
            }
        }
    }

    public static List<StaffTransferHistory> GetGlobalStaffTransferHistory()
    {
        // Returns the live list itself, so callers see later additions and removals.
        return globalStaffTransferHistory;
    }

    #endregion

    /// <summary>
    /// The daily tick only ages the user's bids and the history list; searches and offers advance
    /// through their own Process calls.
    /// </summary>
    public static void DailyUpdate()
    {
        UpdatePlayerBids();
        UpdateGlobalStaffTransferHistory();
    }
}
