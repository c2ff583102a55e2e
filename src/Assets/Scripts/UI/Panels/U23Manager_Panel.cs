/*
 * Shows the user's club under-23 squad in a scroll list and opens a player panel for a chosen
 * player. Setup empties the list, then adds one prospect entry per player at 90% scale, handing
 * each entry this panel. It runs only when the manager brings the panel in, and dismissal empties
 * the list again.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class U23ManagerPanel : BasePanel
{
  public ScrollList _scrollList;

  public PlayerInfoEntry _entryPrefab;

  public ProspectListEntry _prospectEntryPrefab;

  public PlayerInfo_Panel playerPanel;

  public override void BringIn(bool calledByManager)
  {
    base.BringIn(calledByManager);
        // Other callers see the existing entries rather than a rebuilt list.
        if (calledByManager)
        {
            this.Setup();
        }
    }

  public void Setup()
  {
    // Clearing first stops repeated setups from duplicating entries; a null squad leaves the list
    // empty.
    this._scrollList.ClearList(true);
    List<Player> u23Squad = GameController.Instance.GetMyClub()._squadController.GetU23Squad();
    if (u23Squad != null)
    {
      for (int i = 0; i < u23Squad.Count; ++i)
      {
        ProspectListEntry prospectListEntry = Object.Instantiate<ProspectListEntry>(this._prospectEntryPrefab);
        prospectListEntry.SetPlayer(u23Squad[i], this);
        this._scrollList.AddItem(((Component) prospectListEntry).gameObject);
        ((Component) prospectListEntry).transform.localScale = new Vector3(0.9f, 0.9f, 1f);
      }
    }
  }

  public override void DismissCompleteEvent()
  {
    base.DismissCompleteEvent();
    // Entries are removed after dismissal, so the next manager bring-in rebuilds them from current
    // squad data.
    this._scrollList.ClearList(true);
  }

  public void PlayerPressed(Player player)
  {
    this.playerPanel.SetPlayer(player);
    this.playerPanel.BringIn();
  }
}
