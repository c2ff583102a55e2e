/*
 * Draws possession on a pitch graphic while a match runs. PanelBringIn hooks the engine's events.
 * Each match update tallies which third of the pitch the ball is in and lights up to three
 * chevrons for the team on the ball, fading between the home and away containers when possession
 * changes side. Kickoffs, corners, shots and substitutions set a one-shot skipUpdate flag, so the
 * next update only refreshes the percentage labels and leaves the event arrow alone. A penalty
 * shootout stops chevron updates. Once the match is skipped, every handler returns at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchDisplayPanel_Pitch : MatchDisplayPanel
{
    public CanvasGroup _homeChevronContainer;
    public CanvasGroup _awayChevronContainer;

    public Image[] _homeChevrons;
    public Image[] _awayChevrons;

    public Image _homeBaseChevron;
    public Image _awayBaseChevron;

    public DisplayArrow _homeArrow;
    public DisplayArrow _awayArrow;

    public PitchDisplay_Sub _subDisplay;
    public PitchDisplay_Card _cardDisplay;

    /// <summary>
    /// Side whose chevron container is showing; starts at -1, so the first update always switches
    /// to a real side.
    /// </summary>
    private int _teamInPos = -1;

    /// <summary>
    /// One-shot flag. The next UpdateChevrons call still counts the third and refreshes the labels,
    /// then clears this flag and returns before touching chevrons or arrows.
    /// </summary>
    private bool skipUpdate;
    private bool skippingMatch;

    public GameObject _kickoffDisplay;

    public Text _leftThird, _middleThird, _rightThird;
    /// <summary>
    /// Sample counts per third, one added on each match update. Nothing in this class resets them.
    /// </summary>
    private int _leftThirdCount, _middleThirdCount, _rightThirdCount;

    /// <summary>
    /// Once set by PenaltyShootout, later PanelBringIn calls skip the open-play subscriptions and
    /// ShotMade/GoalScored take their shootout branches.
    /// </summary>
    private bool _shootout;

    public override void SetEngine(MatchEngine engine)
    {
        base.SetEngine(engine);
    }

    public override void PanelBringIn()
    {
        // The arrows are labelled with each club's name before the first chevron refresh.
        _homeArrow.SetTeam(engine.GetTeam(0)._manager.GetClub().ClubName);
        _awayArrow.SetTeam(engine.GetTeam(1)._manager.GetClub().ClubName);

        UpdateChevrons();

        // Open-play events are only hooked before a shootout; shots, goals, the shootout start and
        // match skipping are always hooked.
        if(!_shootout)
        {
            engine.MatchUpdated_Event += UpdateChevrons;
            engine.CornerGiven_Event += CornerGiven;
            engine.FoulEvent += FoulEvent;
            engine.SubstitutionEvent += SubMade;
            engine.Kickoff_Event += Kickoff;
        }
        
        engine.ShotMade_Event += ShotMade;
        engine.GoalScored_Event += GoalScored;
        engine.PenaltyShootout_Event += PenaltyShootout;
        engine.SkipMatch_Event += SkipMatch;
    }

    public override void PanelDismiss()
    {
        // Every handler is removed, including ones never added in shootout mode; removing a
        // delegate that is not subscribed leaves the event unchanged.
        engine.MatchUpdated_Event -= UpdateChevrons;
        engine.ShotMade_Event -= ShotMade;
        engine.GoalScored_Event -= GoalScored;
        engine.CornerGiven_Event -= CornerGiven;
        engine.FoulEvent -= FoulEvent;
        engine.SubstitutionEvent -= SubMade;
        engine.Kickoff_Event -= Kickoff;
        engine.PenaltyShootout_Event -= PenaltyShootout;
        engine.SkipMatch_Event -= SkipMatch;
    }

    /// <summary>
    /// Integer division truncates each share before it becomes a float. For example, counts 1, 1
    /// and 1 give 33, 33 and 33, which sum to 99 rather than 100.
    /// </summary>
    public void GetThirdsPosessions(out float leftThird, out float middleThird, out float rightThird)
    {
        int total = _leftThirdCount + _middleThirdCount + _rightThirdCount;

        leftThird = _leftThirdCount * 100 / total;
        middleThird = _middleThirdCount * 100 / total;
        rightThird = _rightThirdCount * 100 / total;
    }

    private void UpdateChevrons()
    {
        if(skippingMatch)
        {
            return;
        }

        // The ball's y position is read as a value whose thresholds here are 10 and 18 for thirds,
        // and 8, 14 and 21 for chevrons.
        int pos = engine.GetBallPos(true).y;
        int teamOnBall = engine._teamOnBall;

        // Thirds are counted from the home side's view: for team 0 a low y is the left third, and
        // for team 1 the same y counts as the right third.
        if (teamOnBall == 0)
        {
            if (pos < 10)
            {
                _leftThirdCount++;
            }
            else if (pos < 18)
            {
                _middleThirdCount++;
            }
            else
            {
                _rightThirdCount++;
            }
        }
        else
        {
            if (pos < 10)
            {
                _rightThirdCount++;
            }
            else if (pos < 18)
            {
                _middleThirdCount++;
            }
            else
            {
                _leftThirdCount++;
            }
        }
        // Labels use the same truncating percentage as GetThirdsPosessions. This line runs even
        // when skipUpdate is set.
        int total = _leftThirdCount + _middleThirdCount + _rightThirdCount;

        _leftThird.text = (_leftThirdCount * 100 / total).ToString() + "%";
        _middleThird.text = (_middleThirdCount * 100 / total).ToString() + "%";
        _rightThird.text = (_rightThirdCount * 100 / total).ToString() + "%";

        // The flag is consumed here, so only one update after the event that set it is kept from
        // changing the arrow.
        if (skipUpdate)
        {
            skipUpdate = false;
            return;
        }

        bool changeFocus = false;
        // Index of the highest chevron newly switched on during this call, or -1 if none were. A
        // chevron that is already lit does not count again.
        int displayningChevron = -1;
        if (teamOnBall == 0)
        {
            // When possession moves to home, the containers fade, the away arrow is hidden and the
            // home chevrons are reset, so the ones re-lit below count as new.
            if(_teamInPos != 0)
            {
                //Switch Chevron Containers
                SwitchTo(0);
                _teamInPos = 0;
                _awayArrow.Hide();
                changeFocus = true;
                //Hide all home chevrons
                for(int i = 0; i < _homeChevrons.Length; i++)
                {
                    _homeChevrons[i].enabled = false;
                }
            }

            // Chevrons light cumulatively. For example, pos 16 right after a switch enables
            // chevrons 0 and 1 and leaves displayningChevron at 1, so the arrow shows Attacking.
            // The next update at pos 16 enables nothing, and the arrow is left as it is.
            if(pos > 8)
            {
                if(!_homeChevrons[0].enabled)
                {
                    _homeChevrons[0].enabled = true;
                    displayningChevron = 0;
                }
                if(pos > 14)
                {
                    if (!_homeChevrons[1].enabled)
                    {
                        _homeChevrons[1].enabled = true;
                        displayningChevron = 1;
                    }
                    if (pos > 21)
                    {
                        if (!_homeChevrons[2].enabled)
                        {
                            _homeChevrons[2].enabled = true;
                            displayningChevron = 2;
                        }
                    }
                }
            }
            // Only chevrons 0 and 1 move the arrow, to Possession and Attacking respectively.
            // Reaching chevron 2 lights it without a new arrow event.
            if (displayningChevron == 0)
            {
                _homeArrow.SetEvent(_homeChevrons[displayningChevron].transform, DisplayArrow.DisplayEvent.Possession);
            }
            if (displayningChevron == 1)
            {
                _homeArrow.SetEvent(_homeChevrons[displayningChevron].transform, DisplayArrow.DisplayEvent.Attacking);
            }
        }
        else if(teamOnBall == 1)
        {
            // Same as the home branch, mirrored for the away side.
            if (_teamInPos != 1)
            {
                //Switch Chevron Containers
                SwitchTo(1);
                _teamInPos = 1;
                _homeArrow.Hide();
                changeFocus = true;

                for (int i = 0; i < _awayChevrons.Length; i++)
                {
                    _awayChevrons[i].enabled = false;
                }

            }

            if (pos > 8)
            {
                if (!_awayChevrons[0].enabled)
                {
                    _awayChevrons[0].enabled = true;
                    displayningChevron = 0;
                }
                if (pos > 14)
                {
                    if (!_awayChevrons[1].enabled)
                    {
                        _awayChevrons[1].enabled = true;
                        displayningChevron = 1;
                    }
                    if (pos > 21)
                    {
                        if (!_awayChevrons[2].enabled)
                        {
                            _awayChevrons[2].enabled = true;
                            displayningChevron = 2;
                        }
                    }
                }
            }
            else
            {
                _awayArrow.Hide();
            }

            if (displayningChevron == 0)
            {
                _awayArrow.SetEvent(_awayChevrons[displayningChevron].transform, DisplayArrow.DisplayEvent.Possession);
            }
            if (displayningChevron == 1)
            {
                _awayArrow.SetEvent(_awayChevrons[displayningChevron].transform, DisplayArrow.DisplayEvent.Attacking);
            }
        }

        // The engine is asked for a 0.2 delay only on the update where possession switched sides.
        if(changeFocus)
        {
            engine.AddDelay(0.2f);
        }
    }

    private void Kickoff()
    {
        if(skippingMatch)
        {
            return;
        }

        // The next match update keeps the kickoff view instead of redrawing chevrons. Both
        // containers go transparent until a later SwitchTo fades one back in.
        skipUpdate = true;
        _kickoffDisplay.SetActive(true);
        _homeChevronContainer.alpha = 0.0f;
        _awayChevronContainer.alpha = 0.0f;

        StartCoroutine(KickoffDelay());
    }

    private IEnumerator KickoffDelay()
    {
        if(skippingMatch)
        {
            yield return null;
            yield break;
        }

        // After 0.8 seconds the kickoff display goes and UpdateChevrons runs directly. That call
        // also adds a third sample, and it consumes skipUpdate if no match update has done so yet.
        yield return new WaitForSeconds(0.8f);
        _kickoffDisplay.SetActive(false);
        UpdateChevrons();
       
    }

    private void PenaltyShootout()
    {
        _shootout = true;
        // Stops every coroutine this panel started, including pending fades, the kickoff delay and
        // queued DelayedChange arrow updates.
        StopAllCoroutines();
        //Turn on both chevrons
        _homeChevronContainer.alpha = 1.0f;
        _awayChevronContainer.alpha = 1.0f;

        //Hide base chevrons
        _homeBaseChevron.enabled = false;
        _awayBaseChevron.enabled = false;


        for (int i = 0; i < _awayChevrons.Length; i++)
        {
            _awayChevrons[i].enabled = false;
        }

        for (int i = 0; i < _homeChevrons.Length; i++)
        {
            _homeChevrons[i].enabled = false;
        }

        _homeArrow.Hide();
        _awayArrow.Hide();

        // From here on, match updates no longer drive the chevrons or the thirds counts.
        engine.MatchUpdated_Event -= UpdateChevrons;
    }

    private void CornerGiven(int teamIndex)
    {
        if (skippingMatch)
        {
            return;
        }

        if (teamIndex == 0)
        {
            // Corner arrows sit at chevron 2 of the side that won the corner. skipUpdate stops the
            // next update from replacing the arrow.
            _homeArrow.SetEvent(_homeChevrons[2].transform, DisplayArrow.DisplayEvent.Corner);
        }
        else
        {
            _awayArrow.SetEvent(_awayChevrons[2].transform, DisplayArrow.DisplayEvent.Corner);
        }
        skipUpdate = true;
    }

    private void FoulEvent(bool isPenalty, int card, Player challenger, Player victim)
    {
        if(skippingMatch)
        {
            return;
        }

        // The side is taken from the victim, so a penalty arrow appears on the fouled team's side.
        // This handler does not set skipUpdate.
        bool home = engine.GetTeam(0) == victim._squadRef;


        //Show Challengers Card
        if(card > 0)
        {
            _cardDisplay.ShowCardDisplay(challenger, card);
        }

        //Show Penalty
        if(isPenalty)
        {
            if (home)
            {
                _homeArrow.SetEvent(_homeChevrons[2].transform, DisplayArrow.DisplayEvent.PenaltyGiven);
            }
            else
            {
                _awayArrow.SetEvent(_awayChevrons[2].transform, DisplayArrow.DisplayEvent.PenaltyGiven);
            }
        }

         

    }

    /// <summary>
    /// Team 0 fades the home container in and the away one out; team 1 does the reverse. Any other
    /// value does nothing.
    /// </summary>
    public void SwitchTo(int team)
    {
        if(team == 0)
        {
            StartCoroutine(Fade(_homeChevronContainer,_awayChevronContainer));
        }
        else if (team == 1)
        {
            StartCoroutine(Fade(_awayChevronContainer, _homeChevronContainer));
        }
    }



    /// <summary>
    /// Fades fadeOut to zero first, but only if it is at all visible, then fades fadeIn up from
    /// zero. The two phases run one after the other, and neither overlaps the other.
    /// </summary>
    IEnumerator Fade(CanvasGroup fadeIn, CanvasGroup fadeOut)
    {
        float _value = 0.0f;
        float _time = 0.0f;

        if(fadeOut.alpha > 0.0f)
        {
            // Time.deltaTime is added up each frame and the tweened value is clamped at 1, so the
            // loop ends on the frame the tween reaches or passes 1.
            while (_value < 1.0f)
            {
                //Interpolate the alpha of the group being faded out.
                _time += Time.deltaTime;
                _value = Tweener.Tween(Tweener.Type.None, _time, 0.0f, 1.0f, 0.1f, 0.0f, 0.0f);
                if (_value > 1.0f) { _value = 1.0f; }

                fadeOut.alpha = 1.0f - _value;

                //Return till next frame
                yield return null;
            }
        }

         // Both counters restart so the fade-in runs its full length, whether or not a fade-out
         // happened.
         _value = 0.0f;
         _time = 0.0f;

        while (_value < 1.0f)
        {
            //Interpolate the alpha of the group being faded in.
            _time += Time.deltaTime;
            _value = Tweener.Tween(Tweener.Type.None, _time, 0.0f, 1.0f, 0.1f, 0.0f, 0.0f);
            if (_value > 1.0f) { _value = 1.0f; }

            fadeIn.alpha = _value;

            //Return till next frame
            yield return null;
        }
    }

    private void ShotMade(Player striker, bool onTarget, ShotType shotType)
    {
        if(skippingMatch)
        {
            return;
        }

        skipUpdate = true;

        // The side is taken from the striker's squad. The arrow always anchors at chevron 2 of
        // that side.
        bool home = engine.GetTeam(0) == striker._squadRef;

        if (shotType == ShotType.Penalty)
        {
            // In a shootout, the other side's arrow is hidden and the PenaltyTaken caption shows
            // the striker. One second later it becomes Save if the shot was on target or Miss if
            // not. The return skips the shared 0.5-second follow-up below.
            if (_shootout)
            {
                if (home)
                {
                    _awayArrow.Hide();
                    _homeArrow.SetEvent(_homeChevrons[2].transform, DisplayArrow.DisplayEvent.PenaltyTaken, " - " + striker.PlayerName);
                }
                else
                {
                    _homeArrow.Hide();
                    _awayArrow.SetEvent(_awayChevrons[2].transform, DisplayArrow.DisplayEvent.PenaltyTaken, " - " + striker.PlayerName);
                }

                if (onTarget)
                {
                    StartCoroutine(DelayedChange(home, DisplayArrow.DisplayEvent.Save, 1.0f, string.Empty));
                }
                else
                {
                    StartCoroutine(DelayedChange(home, DisplayArrow.DisplayEvent.Miss, 1.0f, string.Empty));
                }

                return;
            }
            else
            {
                // A penalty in open play shows PenaltyTaken now and then falls through to the
                // 0.5-second Save/Miss change at the end.
                if (home)
                {
                    _homeArrow.SetEvent(_homeChevrons[2].transform, DisplayArrow.DisplayEvent.PenaltyTaken, " - " + striker.PlayerName);
                }
                else
                {
                    _awayArrow.SetEvent(_awayChevrons[2].transform, DisplayArrow.DisplayEvent.PenaltyTaken, " - " + striker.PlayerName);
                }
            }
        }
        else
        {
            // Corner shots show no arrow at once. Both coroutines start now, so Shot appears at
            // 0.75 seconds and Save or Miss at 1.5 seconds, measured from this call.
            if(shotType == ShotType.Corner)
            {
                StartCoroutine(DelayedChange(home, DisplayArrow.DisplayEvent.Shot, 0.75f,  " - " + striker.PlayerName));

                if (onTarget)
                {

                    StartCoroutine(DelayedChange(home, DisplayArrow.DisplayEvent.Save, 1.5f, string.Empty));
                }
                else
                {
                    StartCoroutine(DelayedChange(home, DisplayArrow.DisplayEvent.Miss, 1.5f, string.Empty));
                }

                return;
            }
            
            if (home)
            {
                _homeArrow.SetEvent(_homeChevrons[2].transform, DisplayArrow.DisplayEvent.Shot, " - " + striker.PlayerName);
            }
            else
            {
                _awayArrow.SetEvent(_awayChevrons[2].transform, DisplayArrow.DisplayEvent.Shot, " - " + striker.PlayerName);
            }
        }

        // Non-shootout, non-corner shots end here: after 0.5 seconds the arrow shows Save if on
        // target, otherwise Miss.
        if (onTarget)
        {
            StartCoroutine(DelayedChange(home, DisplayArrow.DisplayEvent.Save, 0.5f, string.Empty));
        }
        else
        {
            StartCoroutine(DelayedChange(home,  DisplayArrow.DisplayEvent.Miss, 0.5f, string.Empty));
        }

    }


    private void GoalScored(Player scorer, ShotType shotType)
    {
        if (skippingMatch)
        {
            return;
        }

        // The side is taken from the scorer's squad. Unlike ShotMade, this handler does not set
        // skipUpdate.
        bool home = engine.GetTeam(0) == scorer._squadRef;

        if (shotType == ShotType.Penalty)
        {
            if (shotType == ShotType.Penalty)
            {
                // In a shootout, PenaltyTaken shows at once with the scorer's name and becomes
                // Goal after one second. The other side's arrow is hidden first.
                if (_shootout)
                {
                    if (home)
                    {
                        _awayArrow.Hide();
                        _homeArrow.SetEvent(_homeChevrons[2].transform, DisplayArrow.DisplayEvent.PenaltyTaken, " - " + scorer.PlayerName);
                    }
                    else
                    {
                        _homeArrow.Hide();
                        _awayArrow.SetEvent(_awayChevrons[2].transform, DisplayArrow.DisplayEvent.PenaltyTaken, " - " + scorer.PlayerName);
                    }


                    StartCoroutine(DelayedChange(home, DisplayArrow.DisplayEvent.Goal, 1.0f, " - " + scorer.PlayerName));
                    return;
                }
                else
                {
                    if (home)
                    {
                        _homeArrow.SetEvent(_homeChevrons[2].transform, DisplayArrow.DisplayEvent.PenaltyTaken, " - " + scorer.PlayerName);
                    }
                    else
                    {
                        _awayArrow.SetEvent(_awayChevrons[2].transform, DisplayArrow.DisplayEvent.PenaltyTaken, " - " + scorer.PlayerName);
                    }
                }
            }
            else
            {
                if (home)
                {
                    _homeArrow.SetEvent(_homeChevrons[2].transform, DisplayArrow.DisplayEvent.PenaltyTaken, " - " + scorer.PlayerName);
                }
                else
                {
                    _awayArrow.SetEvent(_awayChevrons[2].transform, DisplayArrow.DisplayEvent.PenaltyTaken, " - " + scorer.PlayerName);
                }
            }
        }
        else
        {
            // Corner goals follow the corner-shot timing: Shot at 0.75 seconds, then Goal at 1
            // second, both measured from this call.
            if (shotType == ShotType.Corner)
            {
                StartCoroutine(DelayedChange(home, DisplayArrow.DisplayEvent.Shot, 0.75f, " - " + scorer.PlayerName));

                StartCoroutine(DelayedChange(home, DisplayArrow.DisplayEvent.Goal, 1f, " - " + scorer.PlayerName));

                return;
            }

            if (home)
            {
                _homeArrow.SetEvent(_homeChevrons[2].transform, DisplayArrow.DisplayEvent.Shot, " - " + scorer.PlayerName);
            }
            else
            {
                _awayArrow.SetEvent(_awayChevrons[2].transform, DisplayArrow.DisplayEvent.Shot, " - " + scorer.PlayerName);
            }
        }

        // Open-play goals and non-shootout penalties show Goal 0.5 seconds after the first
        // caption.
        StartCoroutine(DelayedChange(home, DisplayArrow.DisplayEvent.Goal, 0.5f, " - " + scorer.PlayerName));
    }

    /// <summary>
    /// Waits the given seconds, then points the chosen side's arrow at its chevron 2 with the new
    /// event and text. PenaltyShootout's StopAllCoroutines cancels any that are still waiting.
    /// </summary>
    IEnumerator DelayedChange(bool home, DisplayArrow.DisplayEvent evt, float delay, string extraText)
    {
        yield return new WaitForSeconds(delay);

        if (home)
        {
            _homeArrow.SetEvent(_homeChevrons[2].transform, evt, extraText);
        }
        else
        {
            _awayArrow.SetEvent(_awayChevrons[2].transform, evt, extraText);
        }

    }

    private void SubMade(Player on, Player off)
    {
        if(skippingMatch)
        {
            return;
        }

        // skipUpdate keeps the next match update from redrawing chevrons while the substitution
        // display is shown.
        skipUpdate = true;

        _subDisplay.ShowSubDisplay(on, off);
    }

    private void SkipMatch()
    {
        // The flag is never cleared in this class, so every handler that checks it stays inert for
        // the rest of the panel's life.
        skippingMatch = true;

        _homeArrow.Hide();
        _homeBaseChevron.enabled = false;
        for (int i = 0; i < _homeChevrons.Length; i++)
        {
            _homeChevrons[i].enabled = false;
        }
        _awayArrow.Hide();
        _awayBaseChevron.enabled = false;
        for (int i = 0; i < _awayChevrons.Length; i++)
        {
            _awayChevrons[i].enabled = false;
        }
    }

}
