/*
 * Shows one possible opponent for a friendly match and, when tapped, charges its fee and schedules
 * the game. SetTeam must run first: it stores the club, fee and owning panel that OnSelectTeam
 * later reads, and it hides the entry when given no club. OnSelectTeam adds a fixture through
 * FixtureManager with the player's club at home and this club away, then returns to the previous
 * panel, or opens the coin shop if paying fails.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FriendlyTeam : MonoBehaviour {
    public ClubBadge clubBadge;
    public Text teamName;
    public Text leageName;
    public Text cost;
    public Image countryImage;
    private Club club;
    private BasePanel parentPanel;
    /// <summary>
    /// Fee set by SetTeam; zero marks a free friendly, for which no coins are spent.
    /// </summary>
    private int friendlyCost;

    public void SetTeam(Club setAsclub, int fee, BasePanel container) {
        parentPanel = container;
        club = setAsclub;
        // Passing null hides this entry, which lets the selection panel blank out slots it could
        // not fill.
        if (club != null) {
            clubBadge.SetBadge(club);
            friendlyCost = fee;
            this.gameObject.SetActive(true);
            teamName.text = club.ClubName;
            cost.text = fee.ToString();
            // The league label is written only when the club has a current league; otherwise it
            // keeps the text it held before.
            if (club.GetCurrentLeague() != null) {
                leageName.text = club.GetCurrentLeague().Name();
            }
            AvatarManager.Instance.SetCountryBadge((int)club.Country, countryImage);
        }
        else
            this.gameObject.SetActive(false);
    }

    public void OnSelectTeam() {
        bool success = true;
        // A free friendly skips SpendCoins, so success stays true and the fixture is always
        // created.
        if (friendlyCost != 0) {
            success = DataManager.Instance.CurrentUser.SpendCoins(friendlyCost);
        }

        if (success) {
            Club myClub = GameController.Instance.GetMyClub();
            // FixtureGenerator turns this Saturday target into the match date; the target's round
            // is also copied onto the fixture below.
            FixtureGenerator.TargetDate targetDate = new FixtureGenerator.TargetDate(0, DayOfWeek.Saturday, 1, 0);
            DateTime gameDate = FixtureGenerator.GetGameDateFromTargetDate(targetDate);
            Fixture newFixture = new Fixture();
            newFixture._compID = "F";
            newFixture._matchDate = gameDate;
            newFixture._dateString = newFixture._matchDate.ToString("M/d/yyyy");
            newFixture._homeTeamID = myClub.ClubID;
            newFixture._homeTeam = myClub;
            newFixture._awayTeamID = club.ClubID;
            newFixture._awayTeam = club;
            newFixture._replay = -1;
            newFixture._round = targetDate.round;
            newFixture._played = false;
            string[] competitions;
            if (club.GetCurrentLeague() != null && myClub.GetCurrentLeague() != null) {
                competitions = new string[2] { myClub.GetCurrentLeague()._compID, club.GetCurrentLeague()._compID };
            }
            else if (myClub.GetCurrentLeague() != null) {
                competitions = new string[1] { myClub.GetCurrentLeague()._compID };
            }
            FixtureManager.AddFixture(newFixture);

            // Navigation back happens only when SetTeam was given a panel.
            if (parentPanel != null) {
                parentPanel.GoToLastPanel();
            }
        }
        else {
            PanelManager.Instance.ShowBuyCoinsPanel(true);
        }
    }
}
