/*
 * Fills a staff data card's scroll list with one button per injured squad player, each wired to
 * the physio popup. The list is rebuilt whenever the card is enabled, after refreshing the card
 * data, and cleared when it is disabled, so buttons don't pile up across visits.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaffDataCardScoutedPlayers : StaffDataCardExtraBase
{
    public GameObject scoutedPlayerBtnPrefab;
    public RectTransform scoutedParent;
    public RectTransform jobsPosition;
    public float jobGap;

    public PhysioPopUp physioPanel;

    public ScrollList playerList;

    private void OnEnable()
    {
        UpdateCardData();
        SetupScoutedPlayers();
    }

    private void OnDisable()
    {
        ClearScoutedPlayers();
    }

    private void SetupScoutedPlayers()
    {
        ClearScoutedPlayers();
        PopulatePlayersList();
    }

    private void ClearScoutedPlayers()
    {
        playerList.ClearList(true);
    }

    private void PopulatePlayersList()
    {
        Club myClub = GameController.Instance.GetMyClub();

        List<Player> players = myClub._squadController.GetPlayers();

        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].IsInjured())
            {
                GameObject _instObj = Instantiate(scoutedPlayerBtnPrefab);
                ScoutedPlayerBtn _currBtn = _instObj.GetComponent<ScoutedPlayerBtn>();

                _currBtn.SetTargetPanel(physioPanel);
                _currBtn.SetPlayer(players[i]);

                _instObj.transform.parent = scoutedParent;
                RectTransform rectTransform = _currBtn.GetComponent<RectTransform>();
                rectTransform.offsetMin = new Vector2(jobsPosition.offsetMin.x, jobsPosition.offsetMin.y);
                rectTransform.offsetMax = new Vector2(jobsPosition.offsetMax.x, jobsPosition.offsetMax.y);

                // Each button copies jobsPosition's offsets. It is shifted down by jobGap times
                // the player's index in the full squad, not among injured players. With jobGap 80,
                // the squad's fourth player (i = 3) sits 240 units lower.
                rectTransform.anchoredPosition = new Vector2(jobsPosition.anchoredPosition.x, jobsPosition.anchoredPosition.y - jobGap * i);

                playerList.AddItem(_instObj);
            }
        }
    }
}
