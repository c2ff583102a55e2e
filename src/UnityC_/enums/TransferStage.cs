/// <summary>
/// Four stages, Searching 0 to AwaitingDeletion 3; default Searching.
/// </summary>
public enum TransferStage
{
    Searching = 0, ApplicantsFound, OfferMade, AwaitingDeletion
}
