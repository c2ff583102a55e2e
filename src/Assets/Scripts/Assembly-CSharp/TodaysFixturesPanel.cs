/*
 * When the panel manager brings this panel in, it fetches today's fixture from the game
 * controller. It shows that fixture's competition name and badge, and lists every fixture in the
 * same competition on the current date. Continue hands over to the home squad preview panel.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class TodaysFixturesPanel : BasePanel
{
    public SquadPreviewPanel _homePreviewPanel;

    public Text competitionName;
    public CompetitionBadge competitionBadge;

    public ManagedScrollList todaysFixtures;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if(calledByManager == true)
        {
            var fixture = GameController.Instance.GetTodaysFixture();
            // With no fixture today, the name, badge and list keep their previous contents.
            if (fixture != null)
            {
                competitionName.text = CompetitionManager.GetCompetitionName(fixture._compID);
                competitionBadge.SetCompetition(fixture._compID);

                var datesFixtures = FixtureManager.GetFixturesForCompetitionForDate(fixture._compID, DateManager.GetDate());
                todaysFixtures.SetListData(datesFixtures);
            }
        }
    }

    public void Continue()
    {
        _homePreviewPanel.BringIn();
    }
}
