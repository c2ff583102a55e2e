/*
 * Pairs a staff member with their transfer offers; only the offers list is written to JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class StaffOfferList
{
    public Staff offeree;

    [JsonProperty]
    public List<StaffTransferOffer> offers = new List<StaffTransferOffer>();
}
