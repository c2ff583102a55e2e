using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The user's mailbox: every Mail sent to the user, kept until it is acted on, cleared or expires
/// </summary>
public static class MailManager
{
	private const string SaveFileName = "Mail.txt";

	private static List<Mail> _mail = new List<Mail>();
	public static bool loadComplete = false;
	public static event Action MailBoxUpdated;

	public static void HardReset()
	{
		_mail.Clear();
	}

	// Note the delay comes before requiresAction here, the other way round to the Mail constructor
	public static void AddMail(Mail.MailType type, string sender, int mailExpiry, int mailDelay = 0, int requiresAction = -2, Player player = null, Staff staff = null, Club club = null, int value1 = 0, string data = null, int value2 = 0, int value3 = 0, int value4 = 0, int value5 = 0)
	{
		_mail.Add(new Mail(type, sender, mailExpiry, requiresAction, mailDelay, player, staff, club, value1, data, value2, value3, value4, value5));
		MailBoxUpdated?.Invoke();
	}

	/// <summary>
	/// The mail that has arrived by today, all of it or only the unread
	/// </summary>
	public static List<Mail> GetMail(bool unreadOnly)
	{
		DateTime today = DateManager.GetDate();
		return _mail.FindAll(m => m._appearDate <= today && (!unreadOnly || m.IsUnread()));
	}

	public static void ReadMail()
	{
		MailBoxUpdated?.Invoke();
	}

	public static void DestroyMail(Mail mail)
	{
		if (_mail.Remove(mail))
		{
			mail.OnDestroy();
			MailBoxUpdated?.Invoke();
		}
	}

	/// <summary>
	/// Called once a day by the game loop: mail left past its expiry is destroyed
	/// </summary>
	public static void AdvanceDay()
	{
		DateTime today = DateManager.GetDate();
		List<Mail> expired = _mail.FindAll(m => m._appearDate.AddDays(m._mailExpiry) < today);
		for (int i = 0; i < expired.Count; i++)
		{
			DestroyMail(expired[i]);
		}
	}

	public static bool DoesMailExist(Mail.MailType type)
	{
		return _mail.Exists(m => m._mailType == type);
	}

	public static bool DoesMailForPlayerExist(Mail.MailType type, Player player)
	{
		return _mail.Exists(m => m._mailType == type && m._playerID == player._pID);
	}

	public static void ClearMailForPlayer(Mail.MailType type, Player player)
	{
		ClearMail(m => m._mailType == type && m._playerID == player._pID);
	}

	public static void ClearMailForPlayerFromClub(Mail.MailType type, Player player, Club club)
	{
		ClearMail(m => m._mailType == type && m._playerID == player._pID && m._clubID == club.ClubID);
	}

	public static void ClearMailForStaff(Mail.MailType type, Staff staff)
	{
		ClearMail(m => m._mailType == type && m.GetStaff() == staff);
	}

	public static void ClearMailForRole(Mail.MailType type, StaffType role)
	{
		ClearMail(m => m._mailType == type && m.GetStaff() != null && m.GetStaff().Position == role);
	}

	public static void ClearMailWithArgs(Mail.MailType type, int value1, int value2)
	{
		ClearMail(m => m._mailType == type && m._value1 == value1 && m._value2 == value2);
	}

	// Mail about players who are no longer in the game
	public static void ClearNullPlayerEmails()
	{
		ClearMail(m => m._playerID >= 0 && m.GetPlayer() == null);
	}

	private static void ClearMail(Predicate<Mail> match)
	{
		if (_mail.RemoveAll(match) > 0)
		{
			MailBoxUpdated?.Invoke();
		}
	}

	public static void Save()
	{
		// Written in full: DataManager.ToJSON leaves out default values, which the Mail constructor would not give back
		string data = JsonConvert.SerializeObject(_mail);
		DataManager.Instance.WriteDataFile(SaveFileName, data, (success) => { return; });
	}

	public static void Load(bool loadLocal)
	{
		if (loadLocal)
		{
			Load();
		}
		else
		{
			FirebaseManager.Instance.FireBaseDownLoadFromCloudToFile(new Callback(Load), null, SaveFileName, FirebaseManager.FileType.SaveGame);
		}
	}

	public static void Load()
	{
		DataManager.Instance.FileExists(SaveFileName, (exists) =>
		{
			if (exists)
			{
				_mail = DataManager.FromJSON<List<Mail>>(DataManager.Instance.ReadTextFile(SaveFileName));
			}
		});

		loadComplete = true;
	}
}
