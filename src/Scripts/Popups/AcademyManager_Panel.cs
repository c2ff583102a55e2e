// The academy manager's list of youth prospects; pressing one opens the player's info panel.
public class AcademyManager_Panel : BasePanel
{
	public ScrollList _scrollList;

	public ProspectListEntry _prospectEntryPrefab;

	public PlayerInfo_Panel playerPanel;

	public override void BringIn(bool calledByManager)
	{
		base.BringIn(calledByManager);

		// Only a manager-driven BringIn rebuilds the list; other calls keep what Setup last built.
		if (calledByManager)
		{
			Setup();
		}
	}

	/// <summary>
	/// Rebuilds the list from scratch: each non-null slot of YouthManager._youthPlayers gets a new
	/// entry, and a null array leaves the list empty.
	/// </summary>
	public void Setup()
	{
		_scrollList.ClearList(true);

		if (YouthManager._youthPlayers != null)
		{
			for (int i = 0; i < YouthManager._youthPlayers.Length; i++)
			{
				if (YouthManager._youthPlayers[i] != null)
				{
					ProspectListEntry prospectListEntry = Instantiate(_prospectEntryPrefab);
					prospectListEntry.SetPlayer(YouthManager._youthPlayers[i], this);
					_scrollList.AddItem(prospectListEntry.gameObject);
				}
			}
		}
	}

	public void PlayerPressed(Player player)
	{
		playerPanel.SetPlayer(player);
		playerPanel.BringIn();
	}
}
