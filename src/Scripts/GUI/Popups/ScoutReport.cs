/*
 * Fills a scout report panel that compares one player with the user's club: squad quality against
 * the club rating, play style against the manager's, squad status at his current club, interest in
 * joining, and loan eligibility. SetPlayer does all of it and skips any section whose text field
 * is unassigned. It stops before touching the UI when the user has no club.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoutReport : BasePanel
{
    [SerializeField]
    Image attractedToYourClubImg = null;
    [SerializeField]
    Image notAttractedToYourClubImg = null;
    [SerializeField]
    Text attractedToYourClubText = null;
    [SerializeField]
    Text headScoutQualityText = null;
    [SerializeField]
    Text headScoutStyleText = null;
    [SerializeField]
    Text headScoutStatusText = null;
    [SerializeField]
    Button _loanButton = null;

    public void SetPlayer(Player p)
    {
        Club userClub = GameController.Instance.GetMyClub();
        // Every section below needs the user's club, so without one the panel keeps whatever it
        // showed before.
        if (userClub == null)
        {
            Debug.LogError("User has no club");
            return;
        }

        // With a club rating of 70, a player rated 70 or more adds quality, one rated 66 to 69
        // might strengthen the squad, and one rated 65 or less won't improve it.
        if (headScoutQualityText != null)
        {
            // Compare the player's rating with the club rating
            if (p.GetRoundedOverallRating() >= userClub.GetClubRating())
            {
                // Will definitely add quality to squad
                headScoutQualityText.text = I2.Loc.ScriptLocalization.ScoutReportAddQuality;
            }
            else if ((p.GetRoundedOverallRating() >= userClub.GetClubRating() - 4))
            {
                // Might strengthen squad
                headScoutQualityText.text = I2.Loc.ScriptLocalization.ScoutReportStrengthen;
            }
            else
            {
                // Will not improve squad
                headScoutQualityText.text = I2.Loc.ScriptLocalization.ScoutReportWontImprove;
            }
        }

        if (headScoutStyleText != null)
        {
            // Play styles are compared through their strings from Utils.GetPlayingStyleString, not
            // as raw values, so any two styles that map to the same string count as a match.
            Staff headCoach = userClub.GetStaffMember(StaffType.Manager);
            // Check to see if matches in playstyle
            if (Utils.GetPlayingStyleString((int)p.PreferredPlaystyle).Equals(Utils.GetPlayingStyleString((int)headCoach.PreferredPlaystyle)))
            {
                // Type matches head coach style
                headScoutStyleText.text = I2.Loc.ScriptLocalization.ScoutReportPlayStyleSame;
            }
            else
            {
                // Type doesnt match head coach style
                headScoutStyleText.text = I2.Loc.ScriptLocalization.ScoutReportPlayStyleDifferent;
            }
        }

        if (headScoutStatusText != null)
        {
            if (p.GetClub() != null)
            {
                // Players already at the user's club get an empty status line, so squad status is
                // described only for players at other clubs.
                if (p.GetClub() != GameController.Instance.GetMyClub())
                {
                    switch (p._squadStatus)
                    {
                        case SquadStatus.FirstString:
                            headScoutStatusText.text = I2.Loc.ScriptLocalization.ScoutReportImportantFirstTeam;
                            break;

                        case SquadStatus.Reserves:
                            headScoutStatusText.text = I2.Loc.ScriptLocalization.ScoutReportSquadPlayerFeatures;
                            break;

                        case SquadStatus.Prospects:
                            headScoutStatusText.text = I2.Loc.ScriptLocalization.ScoutReportGoodPotential;
                            break;

                        case SquadStatus.Surplus:
                            headScoutStatusText.text = I2.Loc.ScriptLocalization.ScoutReportSquadPlayerDoesntFeature;
                            break;

                        // Any other squad status clears the line instead of leaving stale text.
                        default:
                            headScoutStatusText.text = "";
                            break;
                    }
                }
                else
                {
                    headScoutStatusText.text = "";
                }
            }
            else
            {
                // No club
                headScoutStatusText.text = I2.Loc.ScriptLocalization.ScoutReportPlayerWithoutClub;
            }
        }

        // The tick and cross images are toggled only inside this block, so they stay untouched
        // when the text field is unassigned; when both are assigned, exactly one of them is shown.
        if (attractedToYourClubText != null)
        {
            bool attracted = p.IsPlayerAttractedToClub(userClub);

            if (attractedToYourClubImg != null)
            {
                attractedToYourClubImg.gameObject.SetActive(attracted);
            }

            if (notAttractedToYourClubImg != null)
            {
                notAttractedToYourClubImg.gameObject.SetActive(!attracted);
            }

            if (attracted)
            {
                attractedToYourClubText.text = I2.Loc.ScriptLocalization.ScoutReportInterested;
            }
            else
            {
                attractedToYourClubText.text = I2.Loc.ScriptLocalization.ScoutReportNotInterested;
            }
        }

        if(_loanButton != null)
        {
            // Unlike the potential report, this makes no own-club or free-agent check, and the
            // decision rests on IsPlayerLoanableByClub alone.
            _loanButton.interactable = p.IsPlayerLoanableByClub(userClub, true);
        }
    }
}
