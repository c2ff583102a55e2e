/*
 * When the manager brings the panel in, sets whether the upgrade buttons can be pressed. Squad
 * rehab is enabled only if a player in the user's club is injured. Investment is disabled from May
 * 1 through June 8. An unassigned button skips its check.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradesPanel : BasePanel
{
    public Button squadRehabButton;
    public Button investmentButton;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            if (squadRehabButton != null)
            {
                // Stays false when the club or its player list is null or empty.
                bool active = false;

                Club club = GameController.Instance.GetMyClub();
                if (club != null)
                {
                    List<Player> players = club._squadController.GetPlayers();
                    if (players != null)
                    {
                        for (int i = 0; i < players.Count; i++)
                        {
                            // The loop stops at the first injured player, since one is enough.
                            if (players[i].IsInjured())
                            {
                                active = true;
                                break;
                            }
                        }
                    }
                }

                squadRehabButton.interactable = active;
            }

            if (investmentButton != null)
            {
                var date = DateManager.GetDate();

                // For example, May 20 and June 8 disable it, while June 9 enables it.
                if (date.Month == 5 || (date.Month == 6 && date.Day < 9))
                {
                    investmentButton.interactable = false;

                    return;
                }
                else
                {
                    investmentButton.interactable = true;
                }
            }
        }
    }
}
