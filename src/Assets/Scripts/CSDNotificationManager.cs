/*
 * Builds localized "come back" reminder texts and works out when each reminder should fire, from a
 * single manager object that survives scene loads. SetUpReturnNotifications picks twelve short and
 * three long messages and passes each one's text, fire time and id to ScheduleNotification. For
 * the long ones, it also saves the message type and time in PlayerPrefs under indexed keys. Later,
 * CheckNotificationPrompts reads those keys back. For a bonus or incident entry whose time has
 * passed, it grants the reward or shows a player-behaviour ticker-tape prompt, so setup must run
 * before the check has anything to act on.
 */
using System;
using System.Collections.Generic;
using PartaGames.Android;
using UnityEngine;
using I2.Loc;

public class CSDNotificationManager : MonoBehaviour
{
    /// <summary>
    /// These values are saved as ints in PlayerPrefs, and none (0) is the default read back, so
    /// reordering the members would change the meaning of values already saved.
    /// </summary>
    public enum CSDNotificationType { none, Return1, Return2, Return3, Return4, Return5, ReturnGame, ReturnLong1, ReturnLong2, ReturnLong3, ReturnBonus, ReturnIncident };

    /// <summary>
    /// Key prefixes get the long-slot index appended, giving keys such as LastNotificationDate0
    /// through LastNotificationDate2.
    /// </summary>
    private const string notificationDateKey = "LastNotificationDate";
    private const string notificationTypeKey = "LastNotificationType";
    /// <summary>
    /// Short notifications take ids 1 to 12, which is why the long ones start at id 13.
    /// </summary>
    private const int numShortNotifications = 12;
    /// <summary>
    /// This is also the loop bound in CheckNotificationPrompts, so the saving and reading loops
    /// cover the same slots.
    /// </summary>
    private const int numLongNotifications = 3;

    public static CSDNotificationManager Instance;

	public void Awake()
	{
		// The first instance becomes the shared one, and any later copy destroys its own game
		// object.
		if( Instance == null )
		{
			Instance = this;
			DontDestroyOnLoad( gameObject );
            Instance.Initialise();
		}
		else
		{
			Destroy( gameObject );
		}
	}

    private void Initialise()
    {
    }

    /// <summary>
    /// Returns string.Empty for none and for ReturnGame when there is no club or no next fixture,
    /// and SetUpReturnNotifications relies on that empty result.
    /// </summary>
    public string GetNotificationString( CSDNotificationManager.CSDNotificationType notification )
    {
        Club myClub = GameController.Instance.GetMyClub();

        switch(notification)
        {
            case CSDNotificationType.Return1:
                return Utils.StringFormat(ScriptLocalization.PN_Return1);
            case CSDNotificationType.Return2:
                return Utils.StringFormat(ScriptLocalization.PN_Return2);
            case CSDNotificationType.Return3:
                // Only Return3 and ReturnBonus pass a format argument: the user's formal name
                // here, and the reward amount for the bonus.
                return Utils.StringFormat(ScriptLocalization.PN_Return3, DataManager.Instance.CurrentUser.GetFormalName());
            case CSDNotificationType.Return4:
                return Utils.StringFormat(ScriptLocalization.PN_Return4);
            case CSDNotificationType.Return5:
                return Utils.StringFormat(ScriptLocalization.PN_Return5);
            case CSDNotificationType.ReturnGame:
                if (myClub != null)
                {
                    Fixture nextFixture = FixtureManager.GetNextFixtureForClub(myClub);
                    if(nextFixture != null)
                    {
                        Club homeClub = nextFixture._homeTeam;
						return Utils.StringFormat(ScriptLocalization.PN_ReturnGame);
                    }
                }
                // Leaving the switch here falls through to the empty-string result.
                break;

            case CSDNotificationType.ReturnLong1:
                return Utils.StringFormat(ScriptLocalization.PN_ReturnLong1);
            case CSDNotificationType.ReturnLong2:
                return Utils.StringFormat(ScriptLocalization.PN_ReturnLong2);
            case CSDNotificationType.ReturnLong3:
                return Utils.StringFormat(ScriptLocalization.PN_ReturnLong3);
            case CSDNotificationType.ReturnBonus:
                return Utils.StringFormat(ScriptLocalization.PN_ReturnBonus, Reward.GetRewardAmount(Reward.RewardType.ReturnBonus));
            case CSDNotificationType.ReturnIncident:
                return Utils.StringFormat(ScriptLocalization.PN_ReturnIncident);
        }

        return string.Empty;
    }

    void ClearOldNotifications()
    {
    }

    // Checks if any of the return notifications were tapped
    public void CheckNotificationPrompts()
    {
        for (int i = 0; i < numLongNotifications; i++)
        {
            if (PlayerPrefs.GetInt(notificationTypeKey + i, 0) == (int)CSDNotificationType.ReturnBonus)
            {
                DateTime parsedTime;
                // The slot is skipped if the date key is missing or does not parse, and parsing
                // uses the same DateCulture the date was written with.
                if (PlayerPrefs.HasKey(notificationDateKey + i) && DateTime.TryParse(PlayerPrefs.GetString(notificationDateKey + i), DataManager.DateCulture, System.Globalization.DateTimeStyles.None, out parsedTime))
                {
                    // The prompt is acted on only once the saved fire time is in the past.
                    if (DateTime.Now > parsedTime)
                    {
                        RewardsList.NewReward(Reward.RewardType.ReturnBonus, 0);
                    }
                }
            }
            else if (PlayerPrefs.GetInt(notificationTypeKey + i, 0) == (int)CSDNotificationType.ReturnIncident)
            {
                DateTime parsedTime;
                if (PlayerPrefs.HasKey(notificationDateKey + i) && DateTime.TryParse(PlayerPrefs.GetString(notificationDateKey + i), DataManager.DateCulture, System.Globalization.DateTimeStyles.None, out parsedTime))
                {
                    if (DateTime.Now > parsedTime)
                    {
                        Club myClub = GameController.Instance.GetMyClub();
                        if (myClub != null)
                        {
                            List<TickerTapeEntry.TickerTapePanelType> panels = new List<TickerTapeEntry.TickerTapePanelType>() { TickerTapeEntry.TickerTapePanelType.PlayerBehaviour1, TickerTapeEntry.TickerTapePanelType.PlayerBehaviour2, TickerTapeEntry.TickerTapePanelType.PlayerBehaviour3 };
                            // The integer Random.Range excludes its upper bound, so this picks one
                            // of the three panels.
                            TickerTapeEntry.TickerTapePanelType panel = panels[UnityEngine.Random.Range(0, panels.Count)];

                            // The value is -30 for PlayerBehaviour1 and -40 for the other two
                            // panels, and it is passed positionally into ShowTickerTapeMessage.
                            int positive;
                            if (panel == TickerTapeEntry.TickerTapePanelType.PlayerBehaviour1)
                            {
                                positive = -30;
                            }
                            else
                            {
                                positive = -40;
                            }

                            List<Player> squad = myClub._squadController.GetPlayers();
                            int playerIndex = UnityEngine.Random.Range(0, squad.Count);

                            PanelManager.Instance.ShowTickerTapeMessage(myClub, panel, ScriptLocalization.Decline, ScriptLocalization.AGREE, -1, (int)squad[playerIndex]._pID, positive, -1, false);
                        }
                    }
                }
            }
            // Every slot is reset to none whether or not it matched, so each saved prompt is
            // handled at most once per setup.
            PlayerPrefs.SetInt(notificationTypeKey + i, 0);
        }
    }

    public void SetUpReturnNotifications()
    {
        ClearOldNotifications();

        // Create a list of short messages
        List<CSDNotificationType> shortList = new List<CSDNotificationType>() { CSDNotificationType.Return1, CSDNotificationType.Return2, CSDNotificationType.Return3, CSDNotificationType.Return4, CSDNotificationType.Return5 };

        // Add the fixture message if there is a next fixture
        if (GetNotificationString(CSDNotificationType.ReturnGame) != string.Empty)
        {
            shortList.Add(CSDNotificationType.ReturnGame);
        }

        // 12 short messages, 24 hours apart, with 1-3 hours randomly added or subtracted on the last 6
        const int fourHourThreshold = 6;    // We only need to add randomness on the last 6
        for (int i = 0; i < numShortNotifications; i++)
        {
            float hourDiff;
            if (i < fourHourThreshold)
            {
                // For i from 0 to 5, this gives 24, 48, and so on up to 144 hours.
                hourDiff = (i + 1) * 24;
            }
            else
            {
                // For i from 6 to 11, this restarts at 24 hours and goes up to 144 hours, so the
                // last six land on the same days as the first six. For example, i = 6 with a diff
                // of 2.5 subtracted fires at 21.5 hours.
                hourDiff = (i - (fourHourThreshold - 1)) * 24;
                float diff = UnityEngine.Random.Range(1f, 3f);
                // The integer range is 0 to 99, so 49 in 100 draws subtract and 51 add.
                if (UnityEngine.Random.Range(0, 100) > 50)
                {
                    hourDiff = hourDiff - diff;
                }
                else
                {
                    hourDiff = hourDiff + diff;
                }
            }

            // Picks with repetition, so the same short message can appear on several days.
            CSDNotificationType message = shortList[UnityEngine.Random.Range(0, shortList.Count)];

            ScheduleNotification(GetNotificationString(message), System.DateTime.Now.AddHours(hourDiff), i + 1);
        }

        // Make a list of the long messages
        List<CSDNotificationType> longList = new List<CSDNotificationType>() { CSDNotificationType.ReturnLong1, CSDNotificationType.ReturnLong2, CSDNotificationType.ReturnLong3, CSDNotificationType.ReturnBonus, CSDNotificationType.ReturnIncident };

        for (int i = 0; i < numLongNotifications; i++)
        {
            // Long messages are at fixed intervals - cycle through each day and choose a random message from the list
            int hourDiff = 0;
            // Only slots 0 to 2 get an offset, and any further slot would keep an offset of 0
            // hours.
            switch (i)
            {
                case 0:
                    hourDiff = 7 * 24;    // 7 Days
                    break;
                case 1:
                    hourDiff = 10 * 24;    // 10 Days
                    break;
                case 2:
                    hourDiff = 14 * 24;    // 14 Days
                    break;
            }

            // Create the notification
            CSDNotificationType message = longList[UnityEngine.Random.Range(0, longList.Count)];
            DateTime notificationDate = System.DateTime.Now.AddHours(hourDiff);
            ScheduleNotification(GetNotificationString(message), notificationDate, 13 + i);

            // Save the notification so we can reward the player if they tap it during this session
            PlayerPrefs.SetInt(notificationTypeKey + i, (int)message);
            // Stored in DateCulture so the TryParse in CheckNotificationPrompts can read it back.
            PlayerPrefs.SetString(notificationDateKey + i, notificationDate.ToString(DataManager.DateCulture));

            // Removing the chosen type keeps the three long messages distinct, so at most one
            // bonus and one incident are saved.
            longList.Remove(message);
        }
    }

    void ScheduleNotification( string text, DateTime fireDate, int id )
    {
    }

    void ScheduleNotificationForiOSWithMessage( string text, DateTime fireDate )
    {
        return;
    }

    /// <summary>
    /// Sends only when running on Android and does nothing on other platforms.
    /// </summary>
    void ScheduleNotificationForAndroidWithMessage( string text, DateTime fireDate, int id )
    {
        if(Application.platform == RuntimePlatform.Android)
		{
			LocalNotificationUnity.SendNotification(ScriptLocalization.Director_Of_Football, text, fireDate, id);
		}
    }
}
