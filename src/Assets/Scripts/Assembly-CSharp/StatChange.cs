/*
 * Records one integer change to a stat for a given record, together with when it happened; every
 * property stays settable after construction.
 */
using System;

public class StatChange
{
	public StatChange(string statId, string recordId, int changeAmount, DateTime changeDate)
	{
	    this.StatId = statId;
	    this.RecordId = recordId;
	    this.ChangeAmount = changeAmount;
	    this.ChangeDate = changeDate;
	}

	public string StatId { get; set; }
	public string RecordId { get; set; }
	public int ChangeAmount { get; set; }
	public DateTime ChangeDate { get; set; }
}
