/*
 * Shows both line-ups as eleven player markers each on a pitch graphic, plus a slider for the
 * ball's position. SetEngine creates the markers and places them from each team's formation
 * origin. ChangesMade re-binds and re-places them and runs on every PanelBringIn, so SetEngine
 * must come first. Match updates refresh each marker and the slider, and substitutions re-bind
 * markers to the current active players.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchDisplayPanel_Player : MatchDisplayPanel
{
    //On init instantiate players as child of this
    public MatchPlayerDisplay _playerPrefab;
    public RectTransform _pitchDisplay;

    /// <summary>
    /// Scale factors applied to marker offsets and marker size. Both inspector fields default to
    /// 1.1.
    /// </summary>
    [SerializeField] float hzScalar = 1.1f;
    [SerializeField] float vtScalar = 1.1f;

    /// <summary>
    /// One list per side, indexed 0 for home and 1 for away, each holding eleven markers in
    /// active-player order.
    /// </summary>
    private List<MatchPlayerDisplay>[] _playerDisplays;

   public Slider _ballPosition;


    private bool _initialised;

    public override void SetEngine(MatchEngine matchEngine)
    {
        base.SetEngine(matchEngine);


        _playerDisplays = new List<MatchPlayerDisplay>[2];

        _playerDisplays[0] = new List<MatchPlayerDisplay>();
        _playerDisplays[1] = new List<MatchPlayerDisplay>();
        
        // Both teams must have at least eleven active players, because index i is read from each
        // team's list.
        for(int i = 0; i < 11; i++)
        {

            _playerDisplays[0].Add(Instantiate(_playerPrefab));
            _playerDisplays[1].Add(Instantiate(_playerPrefab));

            // Markers are parented before localPosition is set, so the positions below are
            // relative to _pitchDisplay.
            _playerDisplays[0][i].transform.SetParent(_pitchDisplay);
            _playerDisplays[0][i].SetPlayer(engine.GetTeam(0)._activePlayers[i]);
            _playerDisplays[1][i].SetPlayer(engine.GetTeam(1)._activePlayers[i]);

            _playerDisplays[1][i].transform.SetParent(_pitchDisplay);

            PitchCoord pos = FormationManager.GetPositionOrigin(engine.GetTeam(0).GetFormation(true), i);

            //Position each display from its formation origin
            _playerDisplays[0][i].transform.localPosition = new Vector3(((30-pos.y) * -11 + 50) * hzScalar, (pos.x * 18.8f - 180) * vtScalar, 0);

            pos = FormationManager.GetPositionOrigin(engine.GetTeam(1).GetFormation(true), i);
            // Away x mirrors the home formula, so origin y 0 lands at +308 with the default
            // scalar.
            _playerDisplays[1][i].transform.localPosition = new Vector3(((30 - pos.y) * 11 - 50) * hzScalar, (pos.x * 18.8f - 180) * vtScalar, 0);


            // hzScalar is used on all three axes; vtScalar only affects position.
            _playerDisplays[0][i].transform.localScale = new Vector3(hzScalar, hzScalar, hzScalar);
            _playerDisplays[1][i].transform.localScale = new Vector3(hzScalar, hzScalar, hzScalar);


        }


    }

    public override void ChangesMade()
    {
        //Team formation has changed, need to adjust players
        for (int i = 0; i < 11; i++)
        {
           
            // Only home markers are re-parented here; away markers keep the parent they were given
            // in SetEngine.
            _playerDisplays[0][i].transform.SetParent(_pitchDisplay);
            _playerDisplays[0][i].SetPlayer(engine.GetTeam(0)._activePlayers[i]);
            _playerDisplays[1][i].SetPlayer(engine.GetTeam(1)._activePlayers[i]);


            PitchCoord pos = FormationManager.GetPositionOrigin(engine.GetTeam(0).GetFormation(true), i);

            //Position each display from its formation origin
            _playerDisplays[0][i].transform.localPosition = new Vector3(((30 - pos.y) * -11 + 50) * hzScalar, (pos.x * 18.8f - 180) * vtScalar, 0);

            pos = FormationManager.GetPositionOrigin(engine.GetTeam(1).GetFormation(true), i);
            _playerDisplays[1][i].transform.localPosition = new Vector3(((30 - pos.y) * 11 - 50) * hzScalar, (pos.x * 18.8f - 180) * vtScalar, 0);


            _playerDisplays[0][i].transform.localScale = new Vector3(hzScalar, hzScalar, hzScalar);
            _playerDisplays[1][i].transform.localScale = new Vector3(hzScalar, hzScalar, hzScalar);
        }

    }

    public override void PanelBringIn()
    {
        engine.MatchUpdated_Event += MatchUpate;
        engine.SubstitutionEvent += SubMade;
        ChangesMade();
    }

    public override void PanelDismiss()
    {
        engine.MatchUpdated_Event -= MatchUpate;
        engine.SubstitutionEvent -= SubMade;
    }

    private void MatchUpate()
    {
        for (int i = 0; i < 11; i++)
        {
            _playerDisplays[0][i].UpdateDisplay();
            _playerDisplays[1][i].UpdateDisplay();
        }

        // The y value is divided by 28 to fill the slider, so y 14 sets it to 0.5.
        _ballPosition.value = engine.GetBallPos().y / 28.0f;

    }

    /// <summary>
    /// Every marker is re-bound, not just the two players involved, so a marker follows whoever now
    /// holds its slot index.
    /// </summary>
    private void SubMade(Player on, Player off)
    {
        for (int i = 0; i < 11; i++)
        {
           
            _playerDisplays[0][i].SetPlayer(engine.GetTeam(0)._activePlayers[i]);
            _playerDisplays[1][i].SetPlayer(engine.GetTeam(1)._activePlayers[i]);
        }
    }
}
