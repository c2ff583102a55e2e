/*
 * Plain data holder pairing a transfer state with a timestamp, fee and bid count.
 */
using UnityEngine;

public class StaffBidDetails
{
	public StaffTransferState state;
	public System.DateTime timeStamp;
	public int fee;
	public int numBids;
}
