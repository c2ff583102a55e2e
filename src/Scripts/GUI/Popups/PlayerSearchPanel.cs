/*
 * Takes a typed player name, passes it to the transfer market panel as its search string, then
 * brings that panel in.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSearchPanel : BasePanel
{
	public InputField inputField;

    public TransferMarket_Panel transferMarketPanel;

    public override void BringIn(bool calledByManager)
	{
		base.BringIn(calledByManager);
	}

	public void OnSubmitPlayerSearch()
	{
        // Does nothing unless both the input field and the market panel are assigned.
        if(inputField != null && transferMarketPanel != null)
        {
            transferMarketPanel.SetPlayerSearchString(inputField.text);
            transferMarketPanel.BringIn();
        }
    }

	public void OnBack()
	{
		GoToLastPanel();
	}
}
