// The pop-up for a sponsorship contract offer; MailDisplay_Panel keeps a reference to it.
public class SponsorshipContractPopUp : BasePanel
{
}
