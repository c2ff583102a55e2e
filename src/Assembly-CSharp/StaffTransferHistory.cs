/*
 * Holds one staff transfer record. AddTransfer overwrites every field at once, so each instance
 * keeps only the last transfer passed to it.
 */
using System;

public class StaffTransferHistory : IListData
{
	public Staff staff;

	public DateTime timeStamp;

	public Club from;

	public Club to;

	public int term;

	public void AddTransfer(Staff transferStaff, DateTime transferDate, Club transferFrom, Club transferTo, int transferTerm)
	{
		staff = transferStaff;
		timeStamp = transferDate;
		from = transferFrom;
		to = transferTo;
		term = transferTerm;
	}
}
