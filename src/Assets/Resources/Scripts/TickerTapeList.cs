/*
 * Queues pop-up messages tied to a staff member, player, club or agent number, and shows them one
 * at a time through the ticker-tape pop-up that PanelManager supplies. Each NewMessage overload
 * builds an entry, puts it in the shared static queue, and shows it at once if it has no delay and
 * the pop-up is idle. AdvanceDay counts delays down and halts game advance while anything is
 * ready. ShowNextMessage lets calendar, awards, phone calls, headlines and rewards go first. Save
 * and Load persist the queue as JSON and rebuild object links from stored ids.
 */
using System.Collections.Generic;
using System.Linq;

public static class TickerTapeList
{
    /// <summary>
    /// Order matters: GetNextEntry returns the first ready entry from the front. Load replaces this
    /// list with a new instance.
    /// </summary>
    static List<TickerTapeEntry> tickerMessages = new List<TickerTapeEntry>();
    /// <summary>
    /// Cached pop-up; it can stay null if PanelManager has none, so each user fetches it again when
    /// it is null.
    /// </summary>
    static TickerTapePopUp popUp = null;
    static bool initialised = false;
    static BasePanel newsPanel = null;
    /// <summary>
    /// Set at the end of Load, whether or not the save file existed.
    /// </summary>
    public static bool loadComplete = false;

    /// <summary>
    /// Empties the queue and drops the cached pop-up and panel, so the next Initialise fetches a
    /// fresh pop-up. loadComplete is left as it is.
    /// </summary>
    public static void HardReset()
    {
        if (tickerMessages != null)
        {
            tickerMessages.Clear();
        }
        popUp = null;
        initialised = false;
        newsPanel = null;
    }

    /// <summary>
    /// Runs only once until HardReset; every entry point calls it lazily, so no explicit call is
    /// needed first.
    /// </summary>
    public static void Initialise()
    {
        if (initialised)
        {
            return;
        }

        popUp = PanelManager.Instance.GetTickerTapePopUp();
        initialised = true;
    }

    /// <summary>
    /// Matches on panel type alone, so delayed entries that are not yet ready also count as
    /// pending.
    /// </summary>
    public static bool IsTickerTapePending(TickerTapeEntry.TickerTapePanelType panelType)
    {
        for (int i = 0; i < tickerMessages.Count; i++)
        {
            if (tickerMessages[i].panelType == panelType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only this overload rejects a null target up front, throwing with the panel type in the text;
    /// the others read the target's id directly.
    /// </summary>
    public static void NewMessage(Staff staff,
                                  TickerTapeEntry.TickerTapePanelType panelType,
                                  string backBtnText,
                                  string advanceBtnText,
                                  int delay,
                                  int param1,
                                  int param2,
                                  int param3,
                                  bool showInstQuit)
    {
        if (!initialised)
        {
            Initialise();
        }

        if (staff == null)
        {
            throw new System.Exception("Null staff member passed through to tickertape: " + panelType.ToString());
        }

        TickerTapeEntry entry = new TickerTapeEntry();
        entry.SetMsgStaff(staff);
        entry.staffID = staff.StaffID;
        entry.SetMsgPlayer(null);
        entry.playerID = -1;
        entry.SetMsgClub(null);
        entry.clubID = -1;
        entry.agent = -1;
        entry.panelType = panelType;
        entry.backBtnText = backBtnText;
        entry.advanceBtnText = advanceBtnText;
        entry.delay = delay;
        entry.param1 = param1;
        entry.param2 = param2;
        entry.param3 = param3;
        entry.showInstQuit = showInstQuit;

        // A delay of -1 jumps the queue: with [A, B] queued, adding C with -1 gives [C, A, B], so
        // C is shown next. Any other delay, zero included, appends to the back.
        if (delay == -1)
        {
            tickerMessages.Insert(0, entry);
        }
        else
        {
            tickerMessages.Add(entry);
        }

        NewMessageGeneric(delay);
    }

    /// <summary>
    /// Only the player link and id are filled in; the staff and club fields get null and -1, and -1
    /// marks "none" for Save and Load.
    /// </summary>
    public static void NewMessage(Player player,
                              TickerTapeEntry.TickerTapePanelType panelType,
                              string backBtnText,
                              string advanceBtnText,
                              int delay,
                              int param1,
                              int param2,
                              int param3,
                              bool showInstQuit)
    {
        if (!initialised)
        {
            Initialise();
        }

        TickerTapeEntry entry = new TickerTapeEntry();
        entry.SetMsgStaff(null);
        entry.staffID = -1;
        entry.SetMsgPlayer(player);
        entry.playerID = player._pID;
        entry.SetMsgClub(null);
        entry.clubID = -1;
        entry.agent = -1;
        entry.panelType = panelType;
        entry.backBtnText = backBtnText;
        entry.advanceBtnText = advanceBtnText;
        entry.delay = delay;
        entry.param1 = param1;
        entry.param2 = param2;
        entry.param3 = param3;
        entry.showInstQuit = showInstQuit;

        if (delay == -1)
        {
            tickerMessages.Insert(0, entry);
        }
        else
        {
            tickerMessages.Add(entry);
        }

        NewMessageGeneric(delay);
    }

    /// <summary>
    /// Club variant; as with the others, exactly one target is set and the rest are null or -1.
    /// </summary>
    public static void NewMessage(Club club,
                                  TickerTapeEntry.TickerTapePanelType panelType,
                                  string backBtnText,
                                  string advanceBtnText,
                                  int delay,
                                  int param1,
                                  int param2,
                                  int param3,
                                  bool showInstQuit)
    {
        if (!initialised)
        {
            Initialise();
        }

        TickerTapeEntry entry = new TickerTapeEntry();
        entry.SetMsgStaff(null);
        entry.staffID = -1;
        entry.SetMsgPlayer(null);
        entry.playerID = -1;
        entry.SetMsgClub(club);
        entry.clubID = club.ClubID;
        entry.agent = -1;
        entry.panelType = panelType;
        entry.backBtnText = backBtnText;
        entry.advanceBtnText = advanceBtnText;
        entry.delay = delay;
        entry.param1 = param1;
        entry.param2 = param2;
        entry.param3 = param3;
        entry.showInstQuit = showInstQuit;

        if (delay == -1)
        {
            tickerMessages.Insert(0, entry);
        }
        else
        {
            tickerMessages.Add(entry);
        }

        NewMessageGeneric(delay);
    }

    /// <summary>
    /// The agent is kept as a plain number with no object link, so Save and Load leave it
    /// untouched.
    /// </summary>
    public static void NewMessage(int agent,
                                  TickerTapeEntry.TickerTapePanelType panelType,
                                  string backBtnText,
                                  string advanceBtnText,
                                  int delay,
                                  int param1,
                                  int param2,
                                  int param3,
                                  bool showInstQuit)
    {
        if (!initialised)
        {
            Initialise();
        }

        TickerTapeEntry entry = new TickerTapeEntry();
        entry.SetMsgStaff(null);
        entry.staffID = -1;
        entry.SetMsgPlayer(null);
        entry.playerID = -1;
        entry.SetMsgClub(null);
        entry.clubID = -1;
        entry.agent = agent;
        entry.panelType = panelType;
        entry.backBtnText = backBtnText;
        entry.advanceBtnText = advanceBtnText;
        entry.delay = delay;
        entry.param1 = param1;
        entry.param2 = param2;
        entry.param3 = param3;
        entry.showInstQuit = showInstQuit;

        if (delay == -1)
        {
            tickerMessages.Insert(0, entry);
        }
        else
        {
            tickerMessages.Add(entry);
        }

        NewMessageGeneric(delay);
    }

    /// <summary>
    /// Shared tail of the NewMessage overloads. Entries with a positive delay wait here until
    /// AdvanceDay brings them to zero, and a busy pop-up leaves the entry queued for a later
    /// ShowNextMessage.
    /// </summary>
    static void NewMessageGeneric(int delay)
    {
        if (popUp == null)
        {
            popUp = PanelManager.Instance.GetTickerTapePopUp();
        }

        if (delay <= 0 && popUp != null && !popUp.IsActive())
        {
            ShowNextMessage();
        }
    }

    public static void RemoveEntriesFromStaff(Staff oldStaff)
    {
        // Walks backwards so a removal does not shift entries that are still to be visited.
        for (int i = tickerMessages.Count - 1; i >= 0; i--)
        {
            if (tickerMessages[i].GetMsgStaff() != null && tickerMessages[i].GetMsgStaff() == oldStaff)
            {
                tickerMessages.Remove(tickerMessages[i]);
            }
        }
    }

    public static void RemoveEntriesFromPlayer(Player oldPlayer)
    {
        for (int i = tickerMessages.Count - 1; i >= 0; i--)
        {
            if (tickerMessages[i].GetMsgPlayer() != null && tickerMessages[i].GetMsgPlayer() == oldPlayer)
            {
                tickerMessages.Remove(tickerMessages[i]);
            }
        }
    }

    /// <summary>
    /// Each param set to -1 acts as a wildcard. For example, RemoveEntriesOfType(t, 5) removes
    /// every entry of type t whose param1 is 5, whatever its param2 and param3.
    /// </summary>
    public static void RemoveEntriesOfType(TickerTapeEntry.TickerTapePanelType msgType, int param1 = -1, int param2 = -1, int param3 = -1)
    {
        for (int i = tickerMessages.Count - 1; i >= 0; i--)
        {
            if (tickerMessages[i].panelType == msgType)
            {
                if (param1 == -1 || param1 == tickerMessages[i].param1)
                {
                    if (param2 == -1 || param2 == tickerMessages[i].param2)
                    {
                        if (param3 == -1 || param3 == tickerMessages[i].param3)
                        {
                            tickerMessages.Remove(tickerMessages[i]);
                        }
                    }
                }
            }
        }
    }

    public static void RemoveEntry(TickerTapeEntry entry)
    {
        tickerMessages.Remove(entry);
    }

    /// <summary>
    /// Gives priority to other displays in a fixed order: calendar, awards, phone call, newspaper
    /// headline, reward. Each one that is pending is started, and if it is then active this method
    /// returns, leaving the ticker queue for a later call.
    /// </summary>
    public static void ShowNextMessage()
    {
        if (!initialised)
        {
            Initialise();
        }

        // Check high level displays
        if (CalendarDisplay._isActive) return;

        // Pending awards are opened first; inAwards then decides whether to stop here.
        if (SeasonAwardsPanel.AreAwardsPending())
        {
            PanelManager.Instance.ShowAwardsPanel(true);
        }
        if (SeasonAwardsPanel.inAwards) return;

        if (PhoneCallPopUp.IsPendingPhoneCall())
        {
            PhoneCallPopUp.MakePendingCall();
        }
        if (PhoneCallPopUp.inPhoneCall)
        {
            return;
        }

        if (Newspaper.IsPendingNewsPaperHeadline() && !Newspaper.showingHeadline)
        {
            Newspaper.ShowHeadline();
        }
        if (Newspaper.showingHeadline) return;

        if (RewardsList.IsPendingReward() && !RewardsPopUp.IsShowingMsg())
        {
            RewardsList.ShowNextReward();
        }
        if (RewardsPopUp.IsShowingMsg()) return;

        TickerTapeEntry message = GetNextEntry();
        if (message != null)
        {
            if (popUp == null)
            {
                popUp = PanelManager.Instance.GetTickerTapePopUp();
            }
            if (popUp != null && !popUp.IsShowingMsg())
            {
                // The entry leaves the queue whether ShowMessage succeeds or fails. On failure,
                // the method recurses to try the next ready entry, so a rejected entry cannot
                // block the queue. Each pass removes one entry, which bounds the recursion.
                bool result = popUp.ShowMessage(message);

                RemoveEntry(message);

                if (!result && GetNextEntry() != null)
                {
                    ShowNextMessage();
                }
            }
        }
    }

    /// <summary>
    /// Does not remove the entry it returns; ShowNextMessage does that after showing it.
    /// </summary>
    public static TickerTapeEntry GetNextEntry()
    {
        if (tickerMessages == null || tickerMessages.Count == 0)
        {
            return null;
        }

        // First pass drops ready entries for which TickerTapeEntry.GetMessage yields null. Delayed
        // entries are kept even if they have no content yet. The loop runs backwards for safe
        // removal.
        for (int i = tickerMessages.Count - 1; i >= 0; i--)
        {
            // Remove messages without content
            if (tickerMessages[i].delay <= 0 && TickerTapeEntry.GetMessage(tickerMessages[i]) == null)
            {
                RemoveEntry(tickerMessages[i]);
            }
        }

        // Second pass returns the front-most entry with delay zero or less, so -1 entries inserted
        // at the front win.
        for (int i = 0; i < tickerMessages.Count; i++)
        {
            if (tickerMessages[i] != null)
            {
                if (tickerMessages[i].delay <= 0)
                {
                    return tickerMessages[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Counts ready entries without the content check in GetNextEntry, so the count can include
    /// entries that would be dropped as empty.
    /// </summary>
    public static int GetAvailableEntries()
    {
        int count = 0;

        if (tickerMessages == null || tickerMessages.Count == 0)
        {
            return count;
        }

        for (int i = 0; i < tickerMessages.Count; i++)
        {
            if (tickerMessages[i].delay <= 0)
            {
                count++;
            }
        }

        return count;
    }

    public static void ClearAllMessages()
    {
        tickerMessages.Clear();
    }

    /// <summary>
    /// Called once per game day. Positive delays drop by one. Any entry at or below zero afterwards
    /// halts advance, including one left waiting from an earlier day. For example, an entry with
    /// delay 2 reaches 1 on the first call and 0 on the second, which halts.
    /// </summary>
    public static void AdvanceDay()
    {
        Newspaper.AdvanceDay();

        if (tickerMessages != null)
        {
            for (int i = 0; i < tickerMessages.Count; i++)
            {
                if (tickerMessages[i].delay > 0)
                {
                    tickerMessages[i].delay--;
                }

                if (tickerMessages[i].delay <= 0)
                {
                    // May be called several times in one pass, once per ready entry.
                    GameController.Instance.HaltAdvance();
                }
            }
        }

        if (Newspaper.IsPendingNewsPaperHeadline())
        {
            GameController.Instance.HaltAdvance();
        }

        if (RewardsList.IsPendingReward())
        {
            GameController.Instance.HaltAdvance();
        }
    }

    /// <summary>
    /// A queued StaffTrainingComplete entry for this staff member, whether delayed or ready, is
    /// taken to mean the training is still running.
    /// </summary>
    public static bool IsStaffTrainingInProgress(Staff staff)
    {
        if (tickerMessages != null)
        {
            for (int i = 0; i < tickerMessages.Count; i++)
            {
                if (tickerMessages[i].panelType == TickerTapeEntry.TickerTapePanelType.StaffTrainingComplete
                    && tickerMessages[i].GetMsgStaff() == staff)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Copies each linked object's current id into the entry, because Load re-links by these ids.
    /// The club, player and staff ids are all refreshed, and the agent number is saved as is.
    /// </summary>
    public static void Save()
    {
        if (tickerMessages != null)
        {
            // The copy is shallow and holds the same entry objects, so the id updates below appear
            // in the serialised list.
            List<TickerTapeEntry> copyList = new List<TickerTapeEntry>();
            copyList.AddRange(tickerMessages);

            for (int i = 0; i < tickerMessages.Count; i++)
            {
                if (tickerMessages[i].GetMsgClub() != null)
                {
                    tickerMessages[i].clubID = tickerMessages[i].GetMsgClub().ClubID;
                }
                else
                {
                    tickerMessages[i].clubID = -1;
                }

                if (tickerMessages[i].GetMsgPlayer() != null)
                {
                    tickerMessages[i].playerID = tickerMessages[i].GetMsgPlayer()._pID;
                }
                else
                {
                    tickerMessages[i].playerID = -1;
                }

                if (tickerMessages[i].GetMsgStaff() != null)
                {
                    tickerMessages[i].staffID = tickerMessages[i].GetMsgStaff().StaffID;
                }
                else
                {
                    tickerMessages[i].staffID = -1;
                }
            }

            string data = DataManager.ToJSON(copyList);
            // The write result is ignored.
            DataManager.Instance.WriteDataFile("TickerMessage.txt", data, (success) => { return; });
        }
    }

    /// <summary>
    /// When not loading locally, fetches the save file from Firebase cloud storage, with Load
    /// passed as the callback to run once the download completes.
    /// </summary>
    public static void Load(bool loadLocal)
    {
        if (loadLocal)
        {
            Load();
        }
        else
        {
            FirebaseManager.Instance.FireBaseDownLoadFromCloudToFile(new Callback(Load), null, "TickerMessage.txt", FirebaseManager.FileType.SaveGame);
        }
    }

    /// <summary>
    /// Replaces the whole queue with the saved one. For each id above -1, it looks up the matching
    /// club, player or staff in DataManager; if none is found, FirstOrDefault leaves the link null.
    /// When the file is missing, the current queue is kept.
    /// </summary>
    public static void Load()
    {
        DataManager.Instance.FileExists("TickerMessage.txt", (exists) =>
        {
            if (exists)
            {
                tickerMessages = DataManager.FromJSON<List<TickerTapeEntry>>(DataManager.Instance.ReadTextFile("TickerMessage.txt"));

                for (int i = 0; i < tickerMessages.Count; i++)
                {
                    if (tickerMessages[i].clubID > -1)
                    {
                        tickerMessages[i].SetMsgClub(DataManager.Instance.Clubs.FirstOrDefault(c => c.ClubID == tickerMessages[i].clubID));
                    }

                    if (tickerMessages[i].playerID > -1)
                    {
                        tickerMessages[i].SetMsgPlayer(DataManager.Instance.Players.FirstOrDefault(p => p._pID == tickerMessages[i].playerID));
                    }

                    if (tickerMessages[i].staffID > -1)
                    {
                        tickerMessages[i].SetMsgStaff(DataManager.Instance.Staff.FirstOrDefault(s => s.StaffID == tickerMessages[i].staffID));
                    }
                }
            }
        });

        loadComplete = true;
    }
}
