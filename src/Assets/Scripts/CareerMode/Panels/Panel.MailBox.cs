/*
 * Shows the user's mail as a scrollable list and highlights the mail already open in the display
 * panel. Each bring-in by the manager rebuilds the list and then marks that selection, and
 * completing a dismiss empties the list again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MailBox_Panel : BasePanel
{
	public ScrollList _mailList;
	public EmailEntry _mailEntry;
	public MailDisplay_Panel mailDisplay;

	public Mail mailOnLoad;

	public override void BringIn(bool calledByManager)
	{
		base.BringIn(calledByManager);

		if(calledByManager)
		{
			PopulateList();
			UpdateSelected();
		}
	}

	public void PopulateList()
	{
		List<Mail> MailList = MailManager.GetMail(false);
		MailList = MailList.OrderBy(m => m._appearDate).ThenBy(m => m._mailID).ToList();
		
		_mailList.ClearList(true);

		DateTime currentDate = DateManager.GetDate();

		// Mail is sorted oldest first by appear date and then by ID, and walked backwards, so the
		// newest is added first. Mail dated after the current game date is left out.
		for(int i = MailList.Count - 1; i >= 0; i--)
		{
			if(MailList[i]._appearDate <= currentDate)
			{
				EmailEntry mailEntry = Instantiate(_mailEntry);
				mailEntry.SetMail(MailList[i]);
				_mailList.AddItem(mailEntry.gameObject);
			}
		}
	}

	public override void DismissCompleteEvent ()
	{
		base.DismissCompleteEvent();
		_mailList.ClearList(true);
	}

	/// <summary>
	/// Finds the entry holding the mail shown in mailDisplay and selects its button. When no mail
	/// is open, nothing is selected.
	/// </summary>
	public void UpdateSelected()
	{
		Mail toSelect = mailDisplay.GetMail();  
		if(toSelect != null)
		{
			for(int i = 0; i < _mailList.Count(); i++)
			{
				EmailEntry entry = _mailList.GetItem(i).GetComponent<EmailEntry>();
				if(entry != null && entry.GetMail() == toSelect)
				{
					Button bt = entry.GetComponent<Button>();
					if(bt != null)
					{
						bt.Select();
						bt.OnSelect(null);
					}
				}
			}
		}
	}

	public void SetMailOnLoad(Mail mail)
	{
		mailOnLoad = mail;
	}
}
