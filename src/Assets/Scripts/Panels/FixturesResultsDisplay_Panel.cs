// The fixtures and results screen PanelManager.ShowFixtures brings in: it shows the
// FixturesResultsDisplay for the user's league (or the preferred country's top league).
public class FixturesResultsDisplay_Panel : BasePanel
{
    public FixturesResultsDisplay _fixturesResults;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            Club myClub = GameController.Instance.GetMyClub();

            if (myClub != null)
            {
                _fixturesResults.SetCountry(myClub.Country);
                _fixturesResults.SetTier(myClub.GetTier(false));
            }
            else
            {
                _fixturesResults.SetCountry(DataManager.Instance.CurrentUser._prefCountry);
                _fixturesResults.SetTier(1);
            }
        }
    }
}
