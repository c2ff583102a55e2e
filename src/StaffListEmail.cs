using System.Collections.Generic;
using UnityEngine;

// Mail body listing the staff who applied for a job; a row opens that applicant's data card.
public class StaffListEmail : MailBodyOption
{
	[SerializeField]
	private ManagedScrollList _applicantList;

	public void ShowMail(string body, string staffIdList, StaffSearchDataCard staffDataCard, MyStaffDataCard myStaffDataCard)
	{
		ShowBody(body);

		List<Staff> applicants = new List<Staff>();
		foreach (string id in staffIdList.Split(','))
		{
			int staffID;
			if (int.TryParse(id, out staffID))
			{
				Staff applicant = DataManager.Instance.Staff.Find(s => s.StaffID == staffID);
				if (applicant != null)
				{
					applicants.Add(applicant);
				}
			}
		}

		_applicantList.ClearList(true);
		_applicantList.SetListData(applicants);
	}
}
