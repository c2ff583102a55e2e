/*
 * Records a club's search for one type of staff, with applicant and rejected-ID lists, saved as
 * opt-in JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class StaffSearchRequest
{
	[JsonProperty]
	public int _requestID;

	[JsonProperty]
	public bool _active;

	[JsonProperty]
	public int _requesteeID;

	/// <summary>
	/// Not serialized, so after loading only _requesteeID holds the link to the club.
	/// </summary>
	public Club _requestee;

	[JsonProperty]
	public TransferStage _stage;

	[JsonProperty]
	public List<StaffKeyPair> _applicants = new List<StaffKeyPair>();

	[JsonProperty]
	public List<int> _rejectees = new List<int>();

	[JsonProperty]
	public StaffType _type;

	[JsonProperty]
	public int _searchDuration;

	[JsonProperty]
	public int _totalDays;
}
