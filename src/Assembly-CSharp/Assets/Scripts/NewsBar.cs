/*
 * Runs a horizontal news ticker that recycles four Text fields in a ring. Startup clones the
 * template once, then builds the message list. That list holds either today's results, with a
 * competition name before each group, or recent player moves and staff changes. The first message
 * starts only if nothing is scrolling yet. FixedUpdate slides every field by scrollSpeed each
 * physics step. When the newest field's right end passes exitPos, the next slot is moved back to
 * startPos with the next message. The list is read in a loop that never ends.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

using I2.Loc;

public class NewsBar : MonoBehaviour {
	
	private const int numTextFields = 4;

	public Text defaultText;

	public RectTransform startPos;
	public RectTransform exitPos;
	public NewsType newsType;

	private float scrollTime;

	private Text[] textFields = new Text[numTextFields];
	/// <summary>
	/// A value of -1 means nothing has been placed yet, and FixedUpdate does nothing until then.
	/// </summary>
	private int lastUsedSlot = -1;
	
	/// <summary>
	/// A negative speed moves text to the left, in units per second, because it is scaled by
	/// fixedDeltaTime.
	/// </summary>
	public float scrollSpeed = -200f;

	private List<string> newsText = new List<string>();

	/// <summary>
	/// Index of the next message to show; it wraps to 0 after the last one.
	/// </summary>
	private int stringsShown;

	private bool initialised = false;

	public enum NewsType
    {
		transfers,
		results
    }

	private void Initialise () {

		// Guards against cloning the template again when Startup is called more than once.
		if (initialised)
			return;

		scrollTime = 0f;
		lastUsedSlot = -1;
		stringsShown = 0;

		// Slot 0 is the scene's own template. Slots 1 to 3 are copies with the same parent and
		// scale, and they start empty at startPos.
		textFields[0] = defaultText;
		for (int i = 1; i < numTextFields; i++)
		{
			textFields[i] = (Text)GameObject.Instantiate(defaultText);
			textFields[i].transform.parent = defaultText.transform.parent;
			textFields[i].rectTransform.position = startPos.position;
			textFields[i].transform.localScale = defaultText.transform.localScale;
			textFields[i].text = "";
		}

		initialised = true;
	}
	
	public void Startup()
	{
		Initialise();
		
		switch (newsType)
		{
			case NewsType.transfers:
				SetupTodaysTransferMessages();
				break;

			case NewsType.results:
				SetupTodaysFixtureMessages();
				break;
		} 
		
		// On later Startup calls the ticker keeps running; the rebuilt list is picked up by the
		// next SetupNextString, starting at index 0.
		if(lastUsedSlot == -1)
			SetupNextString();
	}
	
	private void FixedUpdate () {
		
		if (lastUsedSlot < 0)
			return;

		for (int i = 0; i < numTextFields; i++)
		{
			var p = textFields[i].rectTransform.position;
			textFields[i].rectTransform.position = new Vector3(p.x + (Time.fixedDeltaTime * scrollSpeed), p.y, p.z);
		}
		// Only the most recently placed field is checked. At x = 100 with a preferred width of 300
		// and exitPos at x = 500, its end is 400 < 500, so the next message starts.
		var pos = textFields[lastUsedSlot].rectTransform.position.x;
		var length = GetLengthOfMessage(textFields[lastUsedSlot]);
		if (pos + length < exitPos.position.x)
		{
			SetupNextString();
		}
	}
	
	private void SetupNextString()
	{
		// Cycles 0→1→2→3→0, so the fifth message reuses the slot of the first.
		lastUsedSlot ++;
		if (lastUsedSlot >= numTextFields)
			lastUsedSlot = 0;
		textFields[lastUsedSlot].text = GetNextString();
		textFields[lastUsedSlot].rectTransform.position = startPos.position;
	}
	
	private string GetNextString()
	{
		// With an empty list every slot receives an empty string.
		if (newsText.Count > 0)
		{
			string s = newsText[stringsShown];	
			stringsShown ++;
			if (stringsShown >= newsText.Count)
				stringsShown = 0;
		
			return s;	
		}
		return "";
	}
	
	
	private float GetLengthOfMessage(Text message)
	{
		return message.preferredWidth;
	}
	
	public void SetupTodaysFixtureMessages()
	{
		newsText.Clear();
		stringsShown = 0;

		List<Fixture> all_todays_fixtures = FixtureManager.GetFixturesForDate(DateManager.GetDate());

		Fixture ourFixture = GameController.Instance.GetTodaysFixture();
		Club myClub = GameController.Instance.GetMyClub();

		// Holds the competition of the previous fixture, so a heading is added whenever the
		// competition ID changes between consecutive entries.
		string comp = null;
		// First, limit the list to the fixtures relevant to our own
		if (ourFixture != null)
		{
			// National comp
			if(ourFixture._compID.Length > 3)
			{
				all_todays_fixtures = all_todays_fixtures.FindAll(s => s._compID == ourFixture._compID);
			}
			else // League comp
			{
				// Also strip out TBA fixtures (cup finals)
				all_todays_fixtures = all_todays_fixtures.FindAll(s => s._homeTeam != null && s._awayTeam != null);

				// For a league fixture, only games where both clubs are from the user's country
				// are kept, sorted by the home club's tier. With no fixture of our own today,
				// every fixture of the day is listed unfiltered.
				all_todays_fixtures = all_todays_fixtures.FindAll(s => s._homeTeam.Country == myClub.Country && s._awayTeam.Country == myClub.Country).OrderBy(x => x._homeTeam.GetTier()).ToList();
			}
		}

		for (int i = 0; i < all_todays_fixtures.Count; i++)
		{
			// Headings follow list order, so a competition that is not contiguous in the list gets
			// its name added again.
			if (comp == null || !comp.Equals(all_todays_fixtures[i]._compID))
			{
				comp = all_todays_fixtures[i]._compID;
				newsText.Add(CompetitionManager.GetCompetitionName(comp));
			}

			if (all_todays_fixtures[i] != null && all_todays_fixtures[i]._homeTeam != null && all_todays_fixtures[i]._awayTeam != null)
			{
				string s;
				// A shootout is assumed when either side has penalties. The winner's name and
				// tally are passed first, so home 4 against away 3 passes the home name, 4, 3.
				// Equal non-zero tallies fall back to the plain score line.
				if (all_todays_fixtures[i]._homePenalties > 0 || all_todays_fixtures[i]._awayPenalties > 0)
				{
					if (all_todays_fixtures[i]._homePenalties > all_todays_fixtures[i]._awayPenalties)
					{
						s = Utils.StringFormat(ScriptLocalization.NewsBarScorePenalties, all_todays_fixtures[i]._homeTeam.ClubName, all_todays_fixtures[i]._homeScore, all_todays_fixtures[i]._awayScore, all_todays_fixtures[i]._awayTeam.ClubName, all_todays_fixtures[i]._homeTeam.ClubName, all_todays_fixtures[i]._homePenalties, all_todays_fixtures[i]._awayPenalties);
					}
					else if (all_todays_fixtures[i]._homePenalties < all_todays_fixtures[i]._awayPenalties)
					{
						s = Utils.StringFormat(ScriptLocalization.NewsBarScorePenalties, all_todays_fixtures[i]._homeTeam.ClubName, all_todays_fixtures[i]._homeScore, all_todays_fixtures[i]._awayScore, all_todays_fixtures[i]._awayTeam.ClubName, all_todays_fixtures[i]._awayTeam.ClubName, all_todays_fixtures[i]._awayPenalties, all_todays_fixtures[i]._homePenalties);
					}
					else
					{
						s = Utils.StringFormat("{0} {1} - {2} {3}", all_todays_fixtures[i]._homeTeam.ClubName, all_todays_fixtures[i]._homeScore, all_todays_fixtures[i]._awayScore, all_todays_fixtures[i]._awayTeam.ClubName);
					}
				}
				else
				{
					s = Utils.StringFormat("{0} {1} - {2} {3}", all_todays_fixtures[i]._homeTeam.ClubName, all_todays_fixtures[i]._homeScore, all_todays_fixtures[i]._awayScore, all_todays_fixtures[i]._awayTeam.ClubName);
				}
				newsText.Add(s);
			}
		}
		

	}
	
	public void SetupTodaysTransferMessages()
	{
		newsText.Clear();
		stringsShown = 0;
		
		List<TransferHistory> player_transfers = TransferMarket.GetGlobalTransferHistory();

		for (int i = 0; i < player_transfers.Count; i++)
		{
			// TimeSpan.Days counts whole days, so moves up to five full days old are included;
			// entries without a player are skipped.
			if ((DateManager.GetDate() - player_transfers[i].timeStamp).Days <= 5 && player_transfers[i].player != null)
			{
				string s = null;
  
				if (player_transfers[i].fee > 0)
				{
					// The same club on both sides marks a contract renewal. The number shown is
					// years left, the expiry year minus the current year.
					if (player_transfers[i].to != null && player_transfers[i].to == player_transfers[i].from)
					{
						int expiryYear = player_transfers[i].player.GetContractExpiryYear() - DateManager.GetDate().Year;
						// Renewals should be rounded to the nearest 1,000 (pounds)
						int fee = player_transfers[i].fee;
						// Fees of 5000 or less are shown exactly.
						if(fee > 5000)
						{
							fee = (int)Utils.RoundToIncrement(fee, 1000f);
						}
						s = Utils.StringFormat(ScriptLocalization.NewsbarTopPlayer, player_transfers[i].player.PlayerName, expiryYear, player_transfers[i].to.ClubName, Utils.GetFormattedCurrency(fee));
					}
					else
					{
						s = Utils.StringFormat(ScriptLocalization.NewsBarTransfer, player_transfers[i].player.PlayerName, player_transfers[i].to.ClubName, player_transfers[i].from.ClubName, Utils.GetFormattedCurrency(player_transfers[i].fee));
					}
				}
				// If fee is <0 then player was loaned
				else if (player_transfers[i].fee < 0)
				{
					s = Utils.StringFormat(ScriptLocalization.NewsBarLoan, player_transfers[i].player.PlayerName, player_transfers[i].to.ClubName, player_transfers[i].from.ClubName);
				}
				else
				{
					// A zero fee with no source club and LastClubID of -10 is reported as a youth
					// promotion; any other zero fee is a free transfer.
					if (player_transfers[i].player.LastClubID == -10 && player_transfers[i].from == null)
					{
						s = Utils.StringFormat(ScriptLocalization.NewsBarYouthPromoted, player_transfers[i].player.PlayerName, player_transfers[i].to.ClubName);
					}
					else
					{
						s = Utils.StringFormat(ScriptLocalization.NewsBarFreeTransfer, player_transfers[i].player.PlayerName, player_transfers[i].to.ClubName);
					}
				}

				if (s != null)
					newsText.Add(s);	
		}	
	}

	// Staff moves are taken without the five-day filter used for players, so the whole staff
	// history is added.
	List<StaffTransferHistory> staff_transfers = StaffTransferMarket.GetGlobalStaffTransferHistory();

	for (int i = 0; i < staff_transfers.Count; i++)
	{
		string s;
		// A manager with a destination club is an appointment and includes the term; without one
		// it is reported as a dismissal from the old club.
		if (staff_transfers[i].staff.Position == StaffType.Manager)
		{
			if (staff_transfers[i].to != null)
			{
				s = Utils.StringFormat(ScriptLocalization.NewsBarManagerAppointed, staff_transfers[i].staff.Name, Utils.GetRoleString(staff_transfers[i].staff.Position), staff_transfers[i].to.ClubName, staff_transfers[i].term);
			}
			else
			{
				s = Utils.StringFormat(ScriptLocalization.NewsBarManagerSacked, staff_transfers[i].staff.Name, Utils.GetRoleString(staff_transfers[i].staff.Position), staff_transfers[i].from.ClubName);
			}
		}
		else if (staff_transfers[i].staff.Position == StaffType.AssistantManager || staff_transfers[i].staff.Position == StaffType.Coach)
		{
			if (staff_transfers[i].to != null)
			{
				s = Utils.StringFormat(ScriptLocalization.NewsBarStaffAppointed, staff_transfers[i].staff.Name, staff_transfers[i].to.ClubName, Utils.GetRoleString(staff_transfers[i].staff.Position));
			}
			else
			{
				s = Utils.StringFormat(ScriptLocalization.NewsBarStaffLeft, Utils.GetRoleString(staff_transfers[i].staff.Position), staff_transfers[i].staff.Name, staff_transfers[i].from.ClubName);
			}
		}
		else
		{
			// Staff in other positions produce no message.
			continue;
		}
			newsText.Add(s);
		}
	}
}
