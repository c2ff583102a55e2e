/*
 * Works out and shows the manager's advice on the user's club squad. When the panel is brought in
 * by its manager, InitialiseDisplay fills eleven first-string slots from the manager's preferred
 * formation, then eleven reserve slots from the players left over, then sorts everyone else into
 * loan, prospect, release, sell or no-advice groups. Each pass removes chosen players from a
 * shared pool, so order matters: first string, then reserves, then surplus. The passes also record
 * advice priorities and urgencies, which become two lines of manager's thoughts. Update types
 * those lines out letter by letter, and static getters expose the same text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;

public class ManagerAdvice_Panel : BasePanel 
{
    #region PUBLIC MEMBERS
    public Avatar _managerAvatar;
    public PlayerAdvice_Display _playerPrefab;
    public RectTransform _pitchDisplay, _reservesContainer, _surplusContainer;
    public ClubBadge clubBadge;
    public Text _managersName;
    public Text _managersThoughts1Text, _managersThoughts2Text;
    #endregion

    #region PRIVATE MEMBERS
    private static string _managersThoughts1 = string.Empty;
    private static string _managersThoughts2 = string.Empty;

    /// <summary>
    /// One display per formation slot, indexed like the formation positions; displays are created
    /// on first use and reused on later refreshes.
    /// </summary>
    private PlayerAdvice_Display[] _firstString = new PlayerAdvice_Display[11];
    private PlayerAdvice_Display[] _reserves = new PlayerAdvice_Display[11];
    /// <summary>
    /// Grows and shrinks to match the number of players left after both teams are picked.
    /// </summary>
    private List<PlayerAdvice_Display> _surplus = new List<PlayerAdvice_Display>();

    /// <summary>
    /// Kept free of duplicates by AddPriority and sorted by enum order, so the first entry is the
    /// most pressing category.
    /// </summary>
    private List<AdvicePriority> _priorities = new List<AdvicePriority>();
    private float timeOnScreen;
    public PlayerInfo_Panel _playerInfoPanel;
    #endregion

    #region CONSTS
    /// <summary>
    /// One letter every hundredth of a second, so the thoughts text reveals at 100 letters per
    /// second.
    /// </summary>
    private const float secondsToNextLetter = 1f / 100f;
    #endregion

    #region ENUMS
    /// <summary>
    /// Declaration order is the priority order: first-string holes are the most urgent and reserve
    /// upgrades the least.
    /// </summary>
    public enum AdvicePriority
    {
        FirstStringHoles,
        ReserveHoles,
        FirstStringUpgrades,
        ReserveUpgrades
    }
    #endregion

    #region PUBLIC METHODS
    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        // The squad analysis and the reveal timer only restart when the panel manager brings the
        // panel in; other calls keep the previous layout.
        if (calledByManager)
        {
            ResetThoughts();
            InitialiseDisplay();
        }
    }
    #endregion

    #region PRIVATE METHODS
    private void InitialiseDisplay()
    {
        _priorities.Clear();
        Club playersClub = GameController.Instance.GetMyClub();
        if (clubBadge != null)
        {
            clubBadge.SetBadge(playersClub);
        }
        // Works on a copied list, so removing picked players here leaves the squad controller's
        // own collection untouched.
        List<Player> availablePlayers = playersClub._squadController.GetPlayers().ToList<Player>();
        //Load Managers Details
        Staff aux = playersClub._staffController.GetStaffMember(StaffType.Manager);
        _managerAvatar.SetFromSeed(aux._avatarID);
        _managersName.text = aux.Name;
        //Get FirstString and Reserve Optimal XI for Manager's Formation & Play Style
        List<PlayingPosition> allReqs = new List<PlayingPosition>();
        List<PlayingPosition> fsReqs = new List<PlayingPosition>();
        List<PlayingPosition> resReqs = new List<PlayingPosition>();

        // allReqs keeps the formation's eleven roles intact, while fsReqs and resReqs have each
        // entry set to None once that slot is filled.
        for (int i = 0; i < 11; i++)
        {
            PlayingPosition req = FormationManager.GetRoleForPos(aux.PreferredFormation, i);
            allReqs.Add(req);
            fsReqs.Add(req);
            resReqs.Add(req);
        }
        //Fill up FirstString
        List<Player> suitablePlayers = new List<Player>();
        float firstStringUrgency = 0f;
        float firstString2ndPlayerUrgency = 0f;
        for (int i = 0; i < _firstString.Length; i++)
        {
            if (fsReqs[i] != PlayingPosition.None)
            {
                suitablePlayers.Clear();
                // First pass takes only natural-position matches. Max then Find picks the first
                // listed player with the top Overall, so ties go to the earlier player.
                suitablePlayers = availablePlayers.FindAll(p => p.Position == fsReqs[i]);
                if (suitablePlayers.Count > 0)
                {
                    float topRating = suitablePlayers.Max(p => p.Overall);
                    Player bestPlayer = suitablePlayers.Find(p => p.Overall == topRating);
                    if (_firstString[i] == null)
                    {
                        PlayerAdvice_Display display = Instantiate(_playerPrefab);
                        display.SetParent(this);
                        _firstString[i] = display;
                    }
                    // Urgency falls from 1 to 0 as the player rises above the club rating minus
                    // 18. With a club rating of 70 the cutoff is 52: a player at 52 or below gives
                    // 1, and one at 67 or above gives 0.
                    _firstString[i].SetPlayer(bestPlayer, SquadStatus.FirstString, 1f - Mathf.Clamp((bestPlayer.Overall - (playersClub.GetClubRating() - 18)) / 15, 0f, 1f), fsReqs[i], PlayerAdvice_Display.ManagerAdvice.None);
                    // Removing the pick stops a player filling two slots and leaves only unused
                    // players for the reserve and surplus passes.
                    availablePlayers.Remove(bestPlayer);
                    fsReqs[i] = PlayingPosition.None;
                }
            }
        }
        //Try to replace holes with older players when possible
        for (int i = fsReqs.Count - 1; i >= 0; i--)
        {
            {
                bool overrideRekt = false;
                // The second pass runs from the last slot to the first and considers any remaining
                // player who plays this role well enough, whatever their natural position.
                suitablePlayers = availablePlayers.FindAll(p => p.GetPositionalEffectiveness(allReqs[i]) > 0.93f); //Must be at least pretty decent - can't put OOPs into FirstString!!
                if (suitablePlayers.Count > 0)
                {
                    float topRating = suitablePlayers.Max(p => p.Overall);
                    Player bestPlayer = suitablePlayers.Find(p => p.Overall == topRating);
                    if (fsReqs[i] == PlayingPosition.None)
                    {
                        float newRating = bestPlayer.GetRatingForPosition(allReqs[i]);
                        // A filled slot is only taken over by a clearly better player. With a
                        // current Overall of 70, a positional rating of 73 replaces them, but 72
                        // does not. The displaced player goes back into the pool.
                        if (newRating > _firstString[i]._player.Overall + 2)
                        {
                            availablePlayers.Add(_firstString[i]._player);
                            // Urgency is based on the newcomer's rating for this role, and
                            // overrideRekt stops the Overall-based value below from overwriting
                            // it.
                            firstString2ndPlayerUrgency = 1f - Mathf.Clamp((newRating - (playersClub.GetClubRating() - 18)) / 15, 0f, 1f);
                            overrideRekt = true;
                        }
                        else
                        {
                            // The current player stays, and the upgrade priority stored in their
                            // display still counts toward the overall first-string urgency.
                            if (_firstString[i]._upgradePriority > 0f)
                            {
                                if (_firstString[i]._upgradePriority > firstStringUrgency)
                                {
                                    firstStringUrgency = _firstString[i]._upgradePriority;
                                }
                                AddPriority(AdvicePriority.FirstStringUpgrades);
                            }
                            continue;
                        }
                    }
                    // Reached either for a takeover or for a slot the first pass left empty.
                    if (_firstString[i] == null)
                    {
                        PlayerAdvice_Display display = Instantiate(_playerPrefab);
                        display.SetParent(this);
                        _firstString[i] = display;
                    }
                    if (!overrideRekt)
                    {
                        firstString2ndPlayerUrgency = 1f - Mathf.Clamp((bestPlayer.Overall - (playersClub.GetClubRating() - 18)) / 15, 0f, 1f);
                    }
                    _firstString[i].SetPlayer(bestPlayer, SquadStatus.FirstString, firstString2ndPlayerUrgency, allReqs[i], PlayerAdvice_Display.ManagerAdvice.None);
                    if (firstString2ndPlayerUrgency > 0f)
                    {
                        if (firstString2ndPlayerUrgency > firstStringUrgency)
                        {
                            firstStringUrgency = firstString2ndPlayerUrgency;
                        }
                        AddPriority(AdvicePriority.FirstStringUpgrades);
                    }
                    availablePlayers.Remove(bestPlayer);
                    fsReqs[i] = PlayingPosition.None;
                }
                else
                {
                    // No suitable player exists. Only slots still marked as holes are shown empty;
                    // filled slots keep their player.
                    if (fsReqs[i] != PlayingPosition.None)
                    {
                        if (_firstString[i] == null)
                        {
                            PlayerAdvice_Display display = Instantiate(_playerPrefab);
                            display.SetParent(this);
                            _firstString[i] = display;
                        }
                        AddPriority(AdvicePriority.FirstStringHoles);
                        // A null player shows an unfilled slot with zero urgency.
                        _firstString[i].SetPlayer(null, SquadStatus.FirstString, 0f, fsReqs[i], PlayerAdvice_Display.ManagerAdvice.None);
                    }
                }
            }
        }
        //Fill up Reserves
        float reserveUrgency = 0f;
        float reserve2ndPlayerUrgency = 0f;
        for (int i = 0; i < _reserves.Length; i++)
        {
            if (resReqs[i] != PlayingPosition.None)
            {
                suitablePlayers.Clear();
                suitablePlayers = availablePlayers.FindAll(p => p.Position == resReqs[i]);
                if (suitablePlayers.Count > 0)
                {
                    float topRating = suitablePlayers.Max(p => p.Overall);
                    Player bestPlayer = suitablePlayers.Find(p => p.Overall == topRating);
                    if (_reserves[i] == null)
                    {
                        PlayerAdvice_Display display = Instantiate(_playerPrefab);
                        display.SetParent(this);
                        _reserves[i] = display;
                    }
                    // Same scale as the first string but measured from the club rating minus 19.
                    // With a rating of 70 the cutoff is 51, and players at 66 or above give 0.
                    _reserves[i].SetPlayer(bestPlayer, SquadStatus.Reserves, 1f - Mathf.Clamp((bestPlayer.Overall - (playersClub.GetClubRating() - 19)) / 15, 0, 1), resReqs[i], PlayerAdvice_Display.ManagerAdvice.None);
                    availablePlayers.Remove(bestPlayer);
                    resReqs[i] = PlayingPosition.None;
                }
            }
        }
        //Try to replace holes in Reserve Team with older players when possible
        for (int i = resReqs.Count - 1; i >= 0; i--)
        {
            {
                bool overrideRekt = false;
                suitablePlayers = availablePlayers.FindAll(p => (p.GetPositionalEffectiveness(allReqs[i])) > 0.93f);
                if (suitablePlayers.Count > 0)
                {
                    float topRating = suitablePlayers.Max(p => p.Overall);
                    Player bestPlayer = suitablePlayers.Find(p => p.Overall == topRating);
                    if (resReqs[i] == PlayingPosition.None)
                    {
                        float newRating = bestPlayer.GetRatingForPosition(allReqs[i]);
                        // Same takeover rule as the first string: the newcomer needs a positional
                        // rating more than 2 above the current reserve's Overall.
                        if (newRating > _reserves[i]._player.Overall + 2)
                        {
                            availablePlayers.Add(_reserves[i]._player);
                            reserve2ndPlayerUrgency = 1f - Mathf.Clamp((newRating - (playersClub.GetClubRating() - 19)) / 15, 0f, 1f);
                            overrideRekt = true;
                        }
                        else
                        {
                            if (_reserves[i]._upgradePriority > 0f)
                            {
                                if (_reserves[i]._upgradePriority > reserveUrgency)
                                {
                                    reserveUrgency = _reserves[i]._upgradePriority;
                                }
                                AddPriority(AdvicePriority.ReserveUpgrades);
                            }
                            continue;
                        }
                    }
                    if (_reserves[i] == null)
                    {
                        PlayerAdvice_Display display = Instantiate(_playerPrefab);
                        display.SetParent(this);
                        _reserves[i] = display;
                    }
                    if (!overrideRekt)
                    {
                        reserve2ndPlayerUrgency = 1 - Mathf.Clamp((bestPlayer.Overall - (playersClub.GetClubRating() - 19f)) / 15f, 0f, 1f);
                    }
                    _reserves[i].SetPlayer(bestPlayer, SquadStatus.Reserves, reserve2ndPlayerUrgency, allReqs[i], PlayerAdvice_Display.ManagerAdvice.None);
                    if (reserve2ndPlayerUrgency > 0)
                    {
                        if (reserve2ndPlayerUrgency > reserveUrgency)
                        {
                            reserveUrgency = reserve2ndPlayerUrgency;
                        }
                        AddPriority(AdvicePriority.ReserveUpgrades);
                    }
                    availablePlayers.Remove(bestPlayer);
                    resReqs[i] = PlayingPosition.None;
                }
                else
                {
                    if (resReqs[i] != PlayingPosition.None)
                    {
                        if (_reserves[i] == null)
                        {
                            PlayerAdvice_Display display = Instantiate(_playerPrefab);
                            display.SetParent(this);
                            _reserves[i] = display;
                        }
                        AddPriority(AdvicePriority.ReserveHoles);
                        // The empty reserve slot is labelled with the formation role from allReqs.
                        _reserves[i].SetPlayer(null, SquadStatus.Reserves, 0f, allReqs[i], PlayerAdvice_Display.ManagerAdvice.None);
                    }
                }
            }
        }

        // Reorders reserves so the slots most in need of an upgrade show first. After this, array
        // indices no longer match formation slots; only the first-string array keeps that order.
        _reserves = _reserves.OrderByDescending(p => p._upgradePriority).ToArray();

        // The pitch is treated as a 21 by 23 grid of formation coordinates, and each grid step is
        // converted to pixels here.
        float yIncrement = _pitchDisplay.rect.height / 23f;
        float xIncrement = _pitchDisplay.rect.width / 21f;
        for (int i = 0; i < 11; i++)
        {
            _firstString[i].gameObject.transform.SetParent(_pitchDisplay);
            PitchCoord origin = FormationManager.GetPositionOrigin(aux.PreferredFormation, i);
            // Centres the grid and flips its vertical axis. For example, origin (10, 0) maps to
            // (0, 11.5), the top centre of the pitch. Horizontal spacing is then squeezed to 85%
            // of a grid step.
            Vector2 aux1 = new Vector2(origin.x - 10, -origin.y + 11.5f);
            aux1.x *= xIncrement * 0.85f;
            aux1.y *= yIncrement;
            _firstString[i].gameObject.transform.localPosition = aux1;
            _firstString[i].gameObject.transform.localScale = new Vector3(0.9f, 0.9f);
        }
        //size the reserves panel correctly!
        if (DataManager.IsLandscape())
        {
            GridLayoutGroup reservesLayoutGroup = _reservesContainer.gameObject.GetComponent<GridLayoutGroup>();
            // The container width fits every card plus padding and the gaps between cards. For 11
            // cards 100 wide with 10 padding on each side and spacing 5, that is 1100 + 20 + 50 =
            // 1170.
            _reservesContainer.sizeDelta = new Vector2((_playerPrefab.GetWidth() * _reserves.Length)
            + reservesLayoutGroup.padding.left + reservesLayoutGroup.padding.right
            + (reservesLayoutGroup.spacing.x * (_reserves.Length - 1)),
            _reservesContainer.sizeDelta.y);
        }
        else
        {
            // Portrait layouts use a horizontal layout group, whose spacing is a single value
            // rather than the grid's x component.
            HorizontalLayoutGroup reservesLayoutGroup = _reservesContainer.gameObject.GetComponent<HorizontalLayoutGroup>();
            _reservesContainer.sizeDelta = new Vector2((_playerPrefab.GetWidth() * _reserves.Length)
            + reservesLayoutGroup.padding.left + reservesLayoutGroup.padding.right
            + (reservesLayoutGroup.spacing * (_reserves.Length - 1)),
            _reservesContainer.sizeDelta.y);
        }
        
        _reservesContainer.anchoredPosition = new Vector2(0f, 0f);
        for (int i = 0; i < _reserves.Length; i++)
        {
            _reserves[i].transform.SetParent(_reservesContainer);
            // Setting the sibling index makes the layout group follow the urgency order set by the
            // sort.
            _reserves[i].transform.SetSiblingIndex(i);
            // Card scale depends on the screen's actual orientation, not on the layout check used
            // above.
            if (Screen.orientation == ScreenOrientation.LandscapeLeft)
            {
                _reserves[i].transform.localScale = new Vector3(0.8f, 0.8f);
            }
            else
            {
                _reserves[i].transform.localScale = new Vector3(0.9f, 0.9f);
            }
            
        }

        //Surplus Players
        int noOfProspects = 0;
        int noOfSurplus = 0;
        int noOfReleases = 0;
        HorizontalLayoutGroup surplusLayoutGroup = _surplusContainer.gameObject.GetComponent<HorizontalLayoutGroup>();
        // Sized for every player not picked for either team, using the same width sum as the
        // reserves.
        _surplusContainer.sizeDelta = new Vector2((_playerPrefab.GetWidth() * availablePlayers.Count)
        + surplusLayoutGroup.padding.left + surplusLayoutGroup.padding.right
        + (surplusLayoutGroup.spacing * (availablePlayers.Count - 1)),
        _surplusContainer.sizeDelta.y);
        _surplusContainer.anchoredPosition = new Vector2(0f, 0f);
        for (int i = 0; i < availablePlayers.Count; i++)
        {
            // Reuses existing displays and only instantiates a new one when this refresh needs
            // more than before.
            if (i >= _surplus.Count)
            {
                PlayerAdvice_Display display = Instantiate(_playerPrefab);
                display.SetParent(this);
                _surplus.Add(display);
            }
            // The checks run in order, so each player gets exactly one label. Loanees are never
            // advised on, under-21s are prospects, players more than 2 below the club rating are
            // released if under a year of contract remains or sold otherwise, and the rest get no
            // advice.
            if (availablePlayers[i].IsOnLoan())
            {
                _surplus[i].SetPlayer(availablePlayers[i], SquadStatus.Surplus, 0f, availablePlayers[i].Position, PlayerAdvice_Display.ManagerAdvice.None);
            }
            else if (availablePlayers[i].GetAge() < 21)
            {
                _surplus[i].SetPlayer(availablePlayers[i], SquadStatus.Prospects, 0f, availablePlayers[i].Position, PlayerAdvice_Display.ManagerAdvice.OneToWatch);
                noOfProspects++;
            }
            else if (availablePlayers[i].Overall < (playersClub.GetClubRating() - 2))
            {
                if (availablePlayers[i].GetRemainingContractWeeks() < 52)
                {
                    _surplus[i].SetPlayer(availablePlayers[i], SquadStatus.Surplus, 0f, availablePlayers[i].Position, PlayerAdvice_Display.ManagerAdvice.Release);
                    noOfReleases++;
                }
                else
                {
                    _surplus[i].SetPlayer(availablePlayers[i], SquadStatus.Surplus, 0f, availablePlayers[i].Position, PlayerAdvice_Display.ManagerAdvice.Sell);
                    noOfSurplus++;
                }
            }
            else
            {
                _surplus[i].SetPlayer(availablePlayers[i], SquadStatus.Surplus, 0f, availablePlayers[i].Position, PlayerAdvice_Display.ManagerAdvice.None);
            }
        }
        //Remove any unneeded PlayerAdvice_Displays as previous one was bigger
        while (_surplus.Count > availablePlayers.Count)
        {
            // Destroys surplus displays beyond the current player count, starting from the end of
            // the list.
            Destroy(_surplus[_surplus.Count - 1].gameObject);
            _surplus.RemoveAt(_surplus.Count - 1);
        }
        // Groups the cards by advice type in enum order. OrderBy is stable, so players with the
        // same advice keep their pool order.
        _surplus = _surplus.OrderBy(p => p._advice).ToList();
        for (int i = 0; i < _surplus.Count; i++)
        {
            _surplus[i].transform.SetParent(_surplusContainer);
            _surplus[i].transform.SetSiblingIndex(i);
            if (Screen.orientation == ScreenOrientation.LandscapeLeft)
            {
                _surplus[i].transform.localScale = new Vector3(0.8f, 0.8f);
            }
            else
            {
                _surplus[i].transform.localScale = new Vector3(0.9f, 0.9f);
            }
        }
        //Work out an opinion for the entire team
        //Reset thoughts first
        if (_managersThoughts1Text != null)
        {
            _managersThoughts1Text.text = string.Empty;
        }
        if (_managersThoughts2Text != null)
        {
            _managersThoughts2Text.text = string.Empty;
        }
        string thoughts1 = string.Empty;
        // Sorting by enum value brings the most serious recorded category to the front, so only
        // the highest priority picks the first thought.
        _priorities.Sort();
        if (_priorities.Count > 0)
        {
            switch (_priorities[0])
            {
                case AdvicePriority.FirstStringHoles:
                    {
                        thoughts1 = ScriptLocalization.ManagersAdvFirstStringHoles;
                        break;
                    }
                case AdvicePriority.FirstStringUpgrades:
                    {
                        // First-string upgrades get the alternative wording when reserve needs are
                        // more than double the first-string ones. For example, a reserve urgency
                        // of 0.5 against a first-string urgency of 0.2 gives 0.5 > 0.4.
                        if (reserveUrgency > (firstStringUrgency * 2))
                        {
                            thoughts1 = ScriptLocalization.ManagersAdvFirstStringUpgrades1;
                        }
                        else
                        {
                            thoughts1 = ScriptLocalization.ManagersAdvFirstStringUpgrades2;
                        }
                        break;
                    }
                case AdvicePriority.ReserveHoles:
                    {
                        thoughts1 = ScriptLocalization.ManagersAdvReserveHoles;
                        break;
                    }
                case AdvicePriority.ReserveUpgrades:
                    {
                        thoughts1 = ScriptLocalization.ManagersAdvReserveUpgrades;
                        break;
                    }
                default:
                    break;
            }
        }
        else
        {
            // No holes or upgrades were recorded in either team.
            thoughts1 = ScriptLocalization.ManagersAdvHappy;
        }
        string thoughts2 = string.Empty;
        // More than three prospects takes precedence over any sell or release advice.
        if (noOfProspects > 3)
        {
            thoughts2 = ScriptLocalization.ManagersAdvProspects1;
        }
        else if (noOfSurplus > 0 || noOfReleases > 0)
        {
            thoughts2 = ScriptLocalization.ManagersAdvProspects2;
        }
        else
        {
            thoughts2 = ScriptLocalization.ManagersAdvProspects3;
        }
        //Set totals
        _managersThoughts1 = thoughts1;
        _managersThoughts2 = thoughts2;
    }

    public override void Update()
    {
        timeOnScreen += Time.deltaTime;
        if (_managersThoughts1Text != null && _managersThoughts2Text != null)
        {
            // Number of letters that should be visible by now. For example, after 0.3 seconds 30
            // letters show.
            float lettersToSomeDay = timeOnScreen / secondsToNextLetter;
            if (lettersToSomeDay < _managersThoughts1.Length)
            {
                //Limit how far into Thoughts1 to go
                //Set first string to FONT COLOUR w/ substring
                //Set second string to trasparent colour remainder
                int letter2 = _managersThoughts1.Length - (int)lettersToSomeDay;
                // Letters not yet revealed stay in the string in a fully transparent colour, so
                // the text already occupies its final space while it types out.
                _managersThoughts1Text.text = "<color=#" + Utils.ColorToHex(_managersThoughts1Text.color) + ">" + _managersThoughts1.Substring(0, (int)lettersToSomeDay) + "</color><color=#00000000>" + _managersThoughts1.Substring((int)lettersToSomeDay, letter2) + "</color>";
                _managersThoughts2Text.text = "";
            }
            else
            {
                // Once the first line is complete, the count carries on into the second line and
                // is capped at the combined length, so Substring stays in range.
                int completeLength = _managersThoughts1.Length + _managersThoughts2.Length;
                if (lettersToSomeDay > completeLength)
                {
                    lettersToSomeDay = completeLength;
                }
                int letter2 = completeLength - (int)lettersToSomeDay;
                _managersThoughts1Text.text = "<color=#" + Utils.ColorToHex(_managersThoughts1Text.color) + ">" + _managersThoughts1 + "</color>";
                // With a 40-letter first line and a 30-letter second line, 55 letters shows 15
                // visible and 15 transparent letters of the second line.
                _managersThoughts2Text.text = "<color=#" + Utils.ColorToHex(_managersThoughts2Text.color) + ">" + _managersThoughts2.Substring(0, (int)(lettersToSomeDay - _managersThoughts1.Length)) + "</color><color=#00000000>" + _managersThoughts2.Substring((int)lettersToSomeDay - _managersThoughts1.Length, letter2) + "</color>";
            }
        }
        base.Update();
    }

    private void AddPriority(AdvicePriority newPrio)
    {
        // Each category is recorded once, however many slots raise it.
        if (_priorities.Contains(newPrio))
        {
            return;
        }
        _priorities.Add(newPrio);
    }

    public void PlayerPressed(Player player)
    {
        // The player is set before the info panel is brought in, so it opens on the pressed
        // player.
        _playerInfoPanel.SetPlayer(player);
        _playerInfoPanel.BringIn();
    }

    public override void Dismiss()
    {
        // Clears the text and timer so the next showing starts its reveal from the beginning.
        ResetThoughts();
        base.Dismiss();
    }

    private void ResetThoughts()
    {
        timeOnScreen = 0f;
        if (_managersThoughts1Text != null)
        {
            _managersThoughts1Text.text = "";
        }
        if (_managersThoughts2Text != null)
        {
            _managersThoughts2Text.text = "";
        }
    }

    public void OnManagersReport()
    {
        // Queues three ticker-tape messages from the club's manager: an intro followed by the two
        // thought entries.
        Staff manager = GameController.Instance.GetMyClub()._staffController.GetStaffMember(StaffType.Manager);
        PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagersThoughtsIntro, null, ScriptLocalization.Okay);
        PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagersThoughts1, null, ScriptLocalization.Okay, 0);
        PanelManager.Instance.ShowTickerTapeMessage(manager, TickerTapeEntry.TickerTapePanelType.ManagersThoughts2, null, ScriptLocalization.Okay, 0);
    }

    /// <summary>
    /// Returns the last text computed by InitialiseDisplay, or an empty string before any refresh
    /// has run.
    /// </summary>
    public static string GetManagersThoughts1()
    {
        return _managersThoughts1;
    }

    public static string GetManagersThoughts2()
    {
        return _managersThoughts2;
    }
    #endregion
}
