/*
 * Only the staff ID is serialized to JSON. Load resolves it back to a Staff from DataManager and
 * leaves _staff null if no ID matches.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Linq;

[JsonObject(MemberSerialization.OptIn)]
public class StaffKeyPair
{
	[JsonProperty]
	public int _staffID;

	public Staff _staff;

	public StaffKeyPair(Staff s)
	{
		if (s == null)
		{
			Debug.Log("Error");
			return;
		}
		_staff = s;
		_staffID = s.StaffID;
	}

	public void Load()
	{
		_staff = DataManager.Instance.Staff.FirstOrDefault((Staff s) => s.StaffID == _staffID);
	}
}
