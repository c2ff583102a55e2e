/*
 * Links a staff member, a club and a search request, with wage and fee amounts.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class StaffTransferOffer
{
	[JsonProperty]
	public Staff _offeree;

	[JsonProperty]
	public int _linkedRequestID;

	/// <summary>
	/// This and _club are not serialized; the ID fields hold those links in JSON.
	/// </summary>
	public StaffSearchRequest _linkedRequest;

	[JsonProperty]
	public int _clubID;

	public Club _club;

	[JsonProperty]
	public int _wageAmount;

	[JsonProperty]
	public int _feeAmount;
}
