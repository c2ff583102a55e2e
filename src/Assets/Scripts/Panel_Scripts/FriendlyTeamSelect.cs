/*
 * Fills the friendly-opponent slots each time the panel manager brings this panel in. For a tier 1
 * club, the slots get the other clubs with the largest fanbases, all free. Otherwise the slots are
 * split into three fanbase bands, each shuffled and priced at 5000, 3000 and 0 coins. Any
 * shortfall in one band is passed on to the next, and slots left empty are hidden.
 */
using System.Collections.Generic;
using System.Linq;

public class FriendlyTeamSelect : BasePanel {
    public List<FriendlyTeam> teams;

    public override void BringIn(bool calledByManager) {
        base.BringIn(calledByManager);
        // Only calls from the panel manager refill the slots; other calls keep the current picks.
        if (calledByManager) {
            SetupTeams();
        }
    }

    private void SetupTeams() {
        Club myClub = GameController.Instance.GetMyClub();
        if (myClub == null)
            return;

        if (myClub.GetTier(false) == 1) {
            // Other clubs are sorted by fanbase, largest first, and exactly teams.Count of them
            // are taken.
            List<Club> others = DataManager.Instance.Clubs.FindAll(c => c.ClubID != myClub.ClubID).OrderByDescending(c => c.Fanbase).ToList().GetRange(0, teams.Count);
            for (int i = 0; i < others.Count; i++) {
                teams[i].SetTeam(others[i], 0, this);
            }
            for (int i = others.Count; i < teams.Count; i++) {
                teams[i].SetTeam(null, 0, this);
            }
        }
        else {
            int teamCntr = 0;
            int remainder = 0;
            List<Club> tierTwoPlus = DataManager.Instance.Clubs.FindAll(c => c.Fanbase > 3500000 && c.ClubID != myClub.ClubID).ToList();
            Utils.Shuffle<Club>(tierTwoPlus);
            if (tierTwoPlus != null && tierTwoPlus.Count > 0) {
                // Each band aims for teams.Count / 3 slots; with 10 slots that is 3 per band, so
                // the tenth slot ends up hidden unless the bands fill more.
                for (int i = 0; i < (teams.Count / 3); i++) {
                    if (i >= tierTwoPlus.Count)
                        break;
                    teams[teamCntr].SetTeam(tierTwoPlus[i], 5000, this);
                    teamCntr++;
                }
            }
            // Example: 9 slots and only 1 club above 3,500,000 fans gives teamCntr 1 and remainder
            // 2, so the second band may fill up to 5 slots.
            if (teamCntr < teams.Count / 3) {
                remainder = (teams.Count / 3) - teamCntr;
            }
            else {
                remainder = 0;
            }
            List<Club> tierTwo = DataManager.Instance.Clubs.FindAll(c => c.Fanbase > 2500000 && c.Fanbase < 3500000 && c.ClubID != myClub.ClubID).ToList();
            Utils.Shuffle<Club>(tierTwo);
            if (tierTwo != null && tierTwo.Count > 0) {
                for (int i = 0; i < ((teams.Count / 3) + remainder); i++) {
                    if (i >= tierTwo.Count)
                        break;
                    teams[teamCntr].SetTeam(tierTwo[i], 3000, this);
                    teamCntr++;
                }
            }
            // The target here is two thirds of the slots in total, so the last band covers
            // whatever both earlier bands missed.
            if (teamCntr < (teams.Count / 3) * 2) {
                remainder = ((teams.Count / 3) * 2) - teamCntr;
            }
            else {
                remainder = 0;
            }
            List<Club> tierThree = DataManager.Instance.Clubs.FindAll(c => c.Fanbase > 1000000 && c.Fanbase < 2500000 && c.ClubID != myClub.ClubID).ToList();
            Utils.Shuffle<Club>(tierThree);
            if (tierThree != null && tierThree.Count > 0) {
                for (int i = 0; i < ((teams.Count / 3) + remainder); i++) {
                    if (i >= tierThree.Count)
                        break;
                    teams[teamCntr].SetTeam(tierThree[i], 0, this);
                    teamCntr++;
                }
            }
            // Hide every slot that no band filled.
            for (int i = teamCntr; i < teams.Count; i++) {
                teams[i].SetTeam(null, 0, this);
            }

        }
    }
}
