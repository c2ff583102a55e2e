/*
 * Drives the post-match results screen. Awake shows the results view and labels the competition,
 * while Start begins loading the hub scene in the background with activation held back. Once
 * loading reaches Unity's 0.9 progress mark, the continue button appears. Pressing it either
 * activates the waiting scene or, for competitions whose ID is not a single character, opens the
 * press conference. The results and conference views are switched by setting their buttons and
 * containers active or inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PMResults_Panel : BasePanel
{
    [SerializeField] CompetitionBadge _compBadge;
    [SerializeField] Text _competitionText;
    [SerializeField] FixtureList _fixtureList;
    [SerializeField] GameObject _continueButton;
    [SerializeField] PMLeagueTable_Panel _leaguetables;
    [SerializeField] PMPressConference_Panel _pressConfPanel;
    [SerializeField] NewsBar scoreBar;
    [SerializeField] PMPressConference_Panel _pressConference;
    [SerializeField] GameObject _resultsList;
    [SerializeField] GameObject[] _resultsButtons;
    [SerializeField] GameObject[] _conferenceButtons;
    [SerializeField] GameObject managerBtn;

    AsyncOperation async = new AsyncOperation();

    public override void Awake()
    {
        base.Awake();
        ShowResults(true);
        Fixture fixture = GameController.Instance.GetTodaysFixture();
        _compBadge.SetCompetition(fixture._compID);
        _competitionText.text = CompetitionManager.GetCompetitionName(fixture._compID);
        // The round name is appended only for IDs longer than three characters that are not
        // exactly five characters long.
        if(fixture._compID.Length > 3 && fixture._compID.Length != 5){
            _competitionText.text += " - " + CompetitionManager.GetRoundName(fixture._compID, fixture._round);
        }
        _fixtureList.SetCompetitionID(fixture._compID);
        if(scoreBar != null){
            scoreBar.Startup();
        }
        if(_leaguetables != null){
            _leaguetables.PMLeagueTableBringIn();
        }
        ShowConference(false);
    }

    private void Start()
    {
        StartCoroutine(Load());
    }

    public void ContinuePressed()
    {
        // Single-character competition IDs skip the press conference and go straight to the
        // preloaded hub.
        if(GameController.Instance.GetTodaysFixture()._compID.Length == 1)
        {
            LoadScene();
        }
        else
        {
            _pressConfPanel.SetNextTeam(true);
            _pressConfPanel.ConferenceBringIn();
        }
    }

    public void LoadScene()
    {
        // Allowing activation finishes the load started in Load, switching to the hub scene.
        if(async != null)async.allowSceneActivation = true;
    }

    IEnumerator Load()
    {
        Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");

        if(DataManager.IsLandscape()){
            async = SceneManager.LoadSceneAsync("Game Hub");
        }else{
            async = SceneManager.LoadSceneAsync("Game Hub Port");
        }

        // Holding activation keeps the current scene on screen until LoadScene allows the switch.
        async.allowSceneActivation = false;

        yield return null;

        PlayerPrefs.SetInt("ForceLoss", 0);
        DataManager.Instance.SaveGame();

        yield return null;

        // With activation held, Unity stops reporting progress at 0.9, so reaching it means the
        // scene is ready to activate.
        while(async.progress < 0.9f){
            yield return null;
        }

        _continueButton.SetActive(true);
    }

    public void OnGoToPressConference()
    {
        ShowResults(false);
        _pressConference.SetNextTeam(true);
        _pressConference.ConferenceBringIn();
        ShowConference(true);
    }

    void ShowResults(bool show)
    {
        if(_resultsButtons != null)
        {
            for (int i = 0; i < _resultsButtons.Length; i++)
            {
                if(_resultsButtons[i] != null){
                    // The second results button stays hidden for the competition with ID "F",
                    // whatever the value of show.
                    if(i == 1 && GameController.Instance.GetTodaysFixture()._compID.Equals("F")){
                        _resultsButtons[i].SetActive(false);
                    }else{
                        _resultsButtons[i].SetActive(show);
                    }
                }
            }
        }
        _resultsList.SetActive(show);
    }

    void ShowConference(bool show)
    {
        if(_conferenceButtons != null)
        {
            for (int i = 0; i < _conferenceButtons.Length; i++)
            {
                if(_conferenceButtons[i] != null)
                    _conferenceButtons[i].SetActive(show);
            }
        }
        _pressConference.gameObject.SetActive(show);
    }
}
