/*
 * Plays short animated match highlights over the match simulation. Initialise loads a highlight
 * database once for all instances, builds an SSCVisual bound to the highlight camera, and gives it
 * team kits, a random pitch and random weather. ShowShotHighlight and ShowFoulHighlight turn a
 * match event into search flags, pick a random matching clip, and start it with input locked.
 * Update then runs the clip each frame and plays sounds for its frame events. When the clip ends,
 * Update hides it, unlocks input and runs the stored completion callback once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HighlightViewer : MonoBehaviour
{
    /// <summary>
    /// Camera the highlight is drawn through. It is handed to the SSCVisual in Initialise and
    /// checked in Update before sounds are played.
    /// </summary>
    public Camera hlCam;
    /// <summary>
    /// Playback object created in Initialise. Until then it is null, and Update does nothing.
    /// </summary>
    private SSCVisual tSSCVisual;
    /// <summary>
    /// Static, so the database is loaded by the first Initialise and reused by every later viewer
    /// instance.
    /// </summary>
    static private HighlightsDB tDB;
    /// <summary>
    /// Engine whose teams 0 and 1 supply the home and away active players each time a highlight is
    /// shown.
    /// </summary>
    private MatchEngine _matchEngine;
    /// <summary>
    /// Pending completion action. It is set when a highlight starts and cleared after it runs,
    /// either at once when no clip matches or in Update when the clip finishes.
    /// </summary>
    private Action callback;
    /// <summary>
    /// Call this before any Show method or Update playback. Those all use tSSCVisual and
    /// _matchEngine, which are assigned only here.
    /// </summary>
    public void Initialise(MatchEngine matchEngine)
    {
        if(tDB == null)
        {
            tDB = HighlightsDB.Load();
        }

        tSSCVisual = new SSCVisual();
        // The camera is bound before kits, pitch, weather and Load are applied to the same visual.
        tSSCVisual.SetCamera(hlCam);
        _matchEngine = matchEngine;
        
        matchEngine.GetTeam(0)._manager.GetClub();
        matchEngine.GetTeam(1)._manager.GetClub();
        
        UpdateTeamKits(true, TeamSelection_Panel.GetHomeKit());
        UpdateTeamKits(false, TeamSelection_Panel.GetAwayKit());
        
        // Random.Range with int bounds excludes the upper bound, so the pitch index is 0, 1 or 2
        // and the weather index is 0 or 1.
        tSSCVisual.SetPitch((SSCData.EPitch)UnityEngine.Random.Range(0, 3));
        tSSCVisual.SetWeather((SSCData.EWeather)UnityEngine.Random.Range(0, 2));

        //set highlight camera extents correctly for ratio used
        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            // The extent is set on the SSCData type, not on the instance, and both branches assign
            // 68. It is set before tSSCVisual.Load() below.
            SSCData.MaxCameraExtentY = 68;
        }
        else
        {
            SSCData.MaxCameraExtentY = 68;
        }

        // Load comes last, after camera, kits, pitch, weather and the camera extent have been set.
        tSSCVisual.Load();
    }

    /// <summary>
    /// Converts a MatchKit into the five colour slots and the pattern enum used by SSCVisual.
    /// homeTeam chooses team slot 0 or 1.
    /// </summary>
    public void UpdateTeamKits(bool homeTeam, MatchKit kit)
    {
        // The slots alternate the kit's two colours as color1, color2, color2, color1, color1. For
        // example, a red/white kit gives red, white, white, red, red.
        Color32[] kitColours = new Color32[5];

        kitColours[0] = kit.color1;
        kitColours[1] = kit.color2;
        kitColours[2] = kit.color2;
        kitColours[3] = kit.color1;
        kitColours[4] = kit.color1;

        SSCData.EKit kitStyle = SSCData.EKit.SSCKIT_PLAIN;
        // Styles 0 and 1 both map to plain, and 5 and 6 both map to quads. Any value outside 0 to
        // 7 matches no case and keeps the plain default set above.
        switch(kit.kitStyle)
        {
            case 0:
            case 1:
                kitStyle = SSCData.EKit.SSCKIT_PLAIN;
                break;
            case 2:
                kitStyle = SSCData.EKit.SSCKIT_STRIPES;
                break;
            case 3:
                kitStyle = SSCData.EKit.SSCKIT_HOOPS;
                break;
            case 4:
                kitStyle = SSCData.EKit.SSCKIT_VILLA;
                break;
            case 5:
            case 6:
                kitStyle = SSCData.EKit.SSCKIT_QUADS;
                break;
            case 7:
                kitStyle = SSCData.EKit.SSCKIT_DIAG;
                break;
        }

        if(homeTeam)
        {
            tSSCVisual.SetTeam(0, kitStyle, kitColours);
        }
        else
        {
            tSSCVisual.SetTeam(1, kitStyle, kitColours);
        }
    }

    /// <summary>
    /// Pushes per-player hair and skin colours into the visual. Array index i is the player slot,
    /// so the order of the array sets which figure each player drives.
    /// </summary>
    public void UpdatePlayerVisuals(SSCData.ETeam team, Player[] players)
    {
        for(int i = 0; i < players.Length; i++)
        {
            // Null entries are skipped, and nothing is sent to the visual for that slot.
            if(players[i] != null)
            {
                // The avatar ID packs fields into bits: race is bits 10 to 15, skin is bits 6 to
                // 9, and hair colour is bits 19 to 22. For example, ID 22528 gives race (22528 >>
                // 10) & 63 = 22 and skin (22528 >> 6) & 15 = 0.
                int race = (players[i]._avatarID >> 10) & 0x3F; //use race!

                switch(race)
                {
                    case 22:
                    case 24:
                    case 25:
                    case 26:
                    case 51:
                    case 62:
                    case 63:
                        // For the listed race codes, the hair colour passed is transparent black,
                        // Color(0,0,0,0), in place of a palette colour. Every player gets the
                        // SHORT hair style either way.
                        tSSCVisual.PlayerSetVisual(team, i, new Color(0, 0, 0, 0), AvatarManager.GetSkinColor((players[i]._avatarID >> 6) & 0xF), SSCData.EHair.SHORT);
                        break;
                    default:
                        tSSCVisual.PlayerSetVisual(team, i, AvatarManager.GetHairColor((players[i]._avatarID >> 19) & 0xF), AvatarManager.GetSkinColor((players[i]._avatarID >> 6) & 0xF), SSCData.EHair.SHORT);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Returns true when a clip was started. In that case input stays locked and the callback runs
    /// later from Update. Returns false when nothing matched, after unlocking input and running the
    /// callback at once.
    /// </summary>
    public bool ShowShotHighlight(Action completionCallback, SSCData.ETeam attackingTeam, MatchEvent eventType, ShotType shotType = ShotType.ShortShot, Player keyPlayer1 = null, Player keyPlayer2 = null, bool shootout = false)
    {
        // Input is locked first. Every exit path either unlocks it here or leaves it to Update
        // when the clip ends.
        UIManager.Instance.LockInput();
        
        //update players wthis info
        UpdatePlayerVisuals(SSCData.ETeam.HOME, _matchEngine.GetTeam(0)._activePlayers);
        // Both teams are refreshed on every call, so substitutions since the last highlight show
        // up in the clip.
        UpdatePlayerVisuals(SSCData.ETeam.AWAY, _matchEngine.GetTeam(1)._activePlayers);

        callback = completionCallback;

        // Defaults for the search. Any eventType other than Goal, MissedShot or SavedShot reaches
        // the search with outcome Goal, zero action and buildUp flags, and quality Any.
        HighlightsDB.Outcome outcome = HighlightsDB.Outcome.Goal;
        HighlightsDB.Action action = 0;
        HighlightsDB.BuildUp buildUp = 0; 
        HighlightsDB.Quality quality = HighlightsDB.Quality.Any;

        //convert to highight outcome
        switch(eventType)
        {
            case MatchEvent.Goal:
                outcome = HighlightsDB.Outcome.Goal;

                switch(shotType)
                {
                    case ShotType.Corner:
                        // The flags are combined with OR, so the search can accept any of several
                        // actions or build-ups. Here a corner goal may be a shot or a header.
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Corner;
                        break;
                    case ShotType.Cross:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Cross;
                        break;
                    case ShotType.Freekick:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.ShotLong | HighlightsDB.Action.Header | HighlightsDB.Action.FreeKick;
                        buildUp = HighlightsDB.BuildUp.FreeKick;
                        break;
                    case ShotType.LongShot:
                        action = HighlightsDB.Action.ShotLong | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Open | HighlightsDB.BuildUp.Through | HighlightsDB.BuildUp.LongBall | HighlightsDB.BuildUp.Tackle;
                        break;
                    case ShotType.Penalty:
                        // Unlike the miss and save branches below, a goal from a penalty keeps
                        // quality Any even when shootout is true.
                        action = HighlightsDB.Action.Penalty;
                        buildUp = HighlightsDB.BuildUp.Penalty;
                        break;
                    case ShotType.Rebound:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Any;
                        quality = HighlightsDB.Quality.Rebound;
                        break;
                    case ShotType.ShortShot:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Open | HighlightsDB.BuildUp.Through | HighlightsDB.BuildUp.LongBall | HighlightsDB.BuildUp.Tackle;
                        quality = HighlightsDB.Quality.Clean | HighlightsDB.Quality.Scrappy | HighlightsDB.Quality.OffGK;
                        break;
                }
                break;

            case MatchEvent.MissedShot:
                outcome = HighlightsDB.Outcome.Miss;

                switch(shotType)
                {
                    case ShotType.Corner:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Corner;
                        break;
                    case ShotType.Cross:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Cross;
                        break;
                    case ShotType.Freekick:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.ShotLong | HighlightsDB.Action.Header | HighlightsDB.Action.FreeKick;
                        buildUp = HighlightsDB.BuildUp.FreeKick;
                        break;
                    case ShotType.LongShot:
                        action = HighlightsDB.Action.ShotLong | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Open | HighlightsDB.BuildUp.Through | HighlightsDB.BuildUp.LongBall | HighlightsDB.BuildUp.Tackle; 
                        break;
                    case ShotType.Penalty:
                        action = HighlightsDB.Action.Penalty;
                        buildUp = HighlightsDB.BuildUp.Penalty; 
                        // In a shootout, a missed penalty is limited to Clean quality. Outside a
                        // shootout it keeps Any.
                        if(shootout)
                        {
                            quality = HighlightsDB.Quality.Clean;
                        }
                        break;
                    case ShotType.Rebound:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Any;
                        quality = HighlightsDB.Quality.Rebound;
                        break;
                    case ShotType.ShortShot:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Open | HighlightsDB.BuildUp.Through | HighlightsDB.BuildUp.LongBall | HighlightsDB.BuildUp.Tackle;
                        quality = HighlightsDB.Quality.Clean | HighlightsDB.Quality.Scrappy | HighlightsDB.Quality.OffGK;
                        break;
                }
                break;

            case MatchEvent.SavedShot:
                outcome = HighlightsDB.Outcome.Save;

                switch(shotType)
                {
                    case ShotType.Corner:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Corner;
                        break;
                    case ShotType.Cross:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Cross;
                        break;
                    case ShotType.Freekick:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.ShotLong | HighlightsDB.Action.Header | HighlightsDB.Action.FreeKick;
                        buildUp = HighlightsDB.BuildUp.FreeKick;
                        break;
                    case ShotType.LongShot:
                        action = HighlightsDB.Action.ShotLong | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Open | HighlightsDB.BuildUp.Through | HighlightsDB.BuildUp.LongBall | HighlightsDB.BuildUp.Tackle;
                        break;
                    case ShotType.Penalty:
                        action = HighlightsDB.Action.Penalty;
                        buildUp = HighlightsDB.BuildUp.Penalty;
                        // Same shootout limit for saved penalties as for missed ones.
                        if(shootout)
                        {
                            quality = HighlightsDB.Quality.Clean;
                        }
                        break;
                    case ShotType.Rebound:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Any;
                        quality = HighlightsDB.Quality.Rebound;
                        break;
                    case ShotType.ShortShot:
                        action = HighlightsDB.Action.Shot | HighlightsDB.Action.Header;
                        buildUp = HighlightsDB.BuildUp.Open | HighlightsDB.BuildUp.Through | HighlightsDB.BuildUp.LongBall | HighlightsDB.BuildUp.Tackle;
                        quality = HighlightsDB.Quality.Clean | HighlightsDB.Quality.Scrappy | HighlightsDB.Quality.OffGK;
                        break;
                }
                break;
        }

        //mirror camera?
        if(UnityEngine.Random.Range(0, 2) == 0)    
        {
            tSSCVisual.SetMirror(true);
        }
        else
        {
            tSSCVisual.SetMirror(false);
        }


        //find appropriate highlights
        List<HighlightsDB.THDBEntry> matches = tDB.Search(outcome, action, buildUp, quality);
        
        // The log line reports the match count for each request, which helps spot event and shot
        // combinations that have no clips.
        Debug.Log(matches.Count.ToString() + " applicable highlights found: " + eventType.ToString()+" "+shotType.ToString() );

        if(matches.Count > 0)
        {
            //focus camera
            if((int)attackingTeam == 0)
            {
                // Team value 0 focuses the home team at the north end. Any other value focuses the
                // away team at the south end.
                tSSCVisual.SetFocusTeamEnd(SSCData.ETeam.HOME, SSCData.EEnd.NORTH); //always focus the attacking team
            }
            else
            {
                tSSCVisual.SetFocusTeamEnd(SSCData.ETeam.AWAY, SSCData.EEnd.SOUTH); //always focus the attacking team
            }


            //load highlight
            tSSCVisual.LoadHighlight(matches[ UnityEngine.Random.Range(0, matches.Count) ]);

            //focus key player
            if(keyPlayer1 != null)
            {
                // The key player is found by comparing references with == in their own squad's
                // active-player list. If the player is not in that list, ID stays -1 and no key
                // player is set.
                int ID = -1;
                for (int i = 0; i < keyPlayer1._squadRef._activePlayers.Length; i++)
                {
                    if (keyPlayer1._squadRef._activePlayers[i] == keyPlayer1)
                    {
                        ID = i;
                        break;
                    }
                }
                if (ID > -1)
                {
                    tSSCVisual.SetKeyPlayer(ID);
                }
            }

            // The second player is found the same way but is passed to SetSecondaryPlayer. Both
            // lookups use each player's own squad, not attackingTeam.
            if(keyPlayer2 != null)
            {
                int ID = -1;
                for (int i = 0; i < keyPlayer2._squadRef._activePlayers.Length; i++)
                {
                    if (keyPlayer2._squadRef._activePlayers[i] == keyPlayer2)
                    {
                        ID = i;
                        break;
                    }
                }
                if (ID > -1)
                {
                    tSSCVisual.SetSecondaryPlayer(ID);
                }
            }

            //show it
            tSSCVisual.SetActive(true);

            // Input stays locked here, and callback stays pending until Update sees the clip
            // finish.
            return true;
        }

        // With no clip to show, the caller's flow continues at once. Input is unlocked and the
        // callback runs before returning false.
        UIManager.Instance.UnlockInput();
        if(callback != null)
            callback();
        
        callback = null;

        return false;
    }

    /// <summary>
    /// Works like ShowShotHighlight, but only PenaltyGiven is mapped to search flags, and only the
    /// fouled player is focused.
    /// </summary>
    public bool ShowFoulHighlight(Action completionCallback, SSCData.ETeam attackingTeam, MatchEvent eventType, Player fouler = null, Player foulee = null)
    {
        UIManager.Instance.LockInput();
        
        //update players wthis info
        UpdatePlayerVisuals(SSCData.ETeam.HOME, _matchEngine.GetTeam(0)._activePlayers);
        UpdatePlayerVisuals(SSCData.ETeam.AWAY, _matchEngine.GetTeam(1)._activePlayers);

        callback = completionCallback;

        HighlightsDB.Outcome outcome = HighlightsDB.Outcome.Goal;
        HighlightsDB.Action action = 0;
        HighlightsDB.BuildUp buildUp = 0; 
        HighlightsDB.Quality quality = HighlightsDB.Quality.Any;

        //convert to highight outcome
        switch(eventType)
        {
            // PenaltyGiven searches with every Any flag. Any other event falls through to outcome
            // Goal with zero action and buildUp flags.
            case MatchEvent.PenaltyGiven:
                outcome = HighlightsDB.Outcome.PenAwarded;
                action = HighlightsDB.Action.Any;
                buildUp = HighlightsDB.BuildUp.Any;
                quality = HighlightsDB.Quality.Any;
                break;
        }

        //mirror camera?
        if(UnityEngine.Random.Range(0, 2) == 0)    
        {
            tSSCVisual.SetMirror(true);
        }
        else
        {
            tSSCVisual.SetMirror(false);
        }

        //find appropriate highlights
        List<HighlightsDB.THDBEntry> matches = tDB.Search(outcome, action, buildUp, quality);
        Debug.Log(matches.Count.ToString() + " applicable highlights found: " + eventType.ToString());

        if (matches.Count > 0)
        {
            //load highlight
            tSSCVisual.LoadHighlight(matches[UnityEngine.Random.Range(0, matches.Count)]);

            //focus camera
            if((int)attackingTeam == 0)
            {
                tSSCVisual.SetFocusTeamEnd(SSCData.ETeam.HOME, SSCData.EEnd.NORTH); //always focus the attacking team
            }
            else
            {
                tSSCVisual.SetFocusTeamEnd(SSCData.ETeam.AWAY, SSCData.EEnd.SOUTH); //always focus the attacking team
            }

            //focus key player
            if(foulee != null)
            {
                // Only the fouled player is looked up, by reference within their own squad's
                // active players, and set as the key player.
                int ID = -1;
                for (int i = 0; i < foulee._squadRef._activePlayers.Length; i++)
                {
                    if (foulee._squadRef._activePlayers[i] == foulee)
                    {
                        ID = i;
                        break;
                    }
                }
                if (ID > -1)
                {
                    tSSCVisual.SetKeyPlayer(ID);
                }
            }

            //show it
            tSSCVisual.SetActive(true);

            return true;
        }

        UIManager.Instance.UnlockInput();
        if(callback != null)
            callback();

        callback = null;

        return false;
    }

    /// <summary>
    /// Unity calls this every frame. It runs the highlight and turns the clip's per-frame event
    /// bits into sound effects.
    /// </summary>
    private void Update()
    {
        if(tSSCVisual != null)
        {
            // Update(1.2f) returning true is treated as the clip ending. The visual is hidden, and
            // the stored callback, if any, fires once.
            if(tSSCVisual.Update(1.2f))
            {
                tSSCVisual.SetActive(false);

                if(callback != null)
                {
                    // Input is unlocked only when a callback is pending, so a finish with no
                    // callback leaves the input lock as it was.
                    UIManager.Instance.UnlockInput();
                    callback();
                    // Clearing callback stops it from firing again on a later frame.
                    callback = null;
                }
            }
            else
            {
                // Sounds play only while the highlight camera's GameObject is active.
                if(hlCam.gameObject.activeSelf)
                {
                    // Each set bit is a separate event, so several sounds can start in one frame.
                    // For example, 17 (16 + 1) plays both the excited crowd and the ball kick.
                    // Bits 4 and 8 have no sound here.
                    ushort frameEvents = tSSCVisual.GetFrameEvents();

                    //goal
                    if((frameEvents & 1) != 0)
                    {
                        SoundManager.Get().PlaySoundEffect(MelriLio_Enums.SFX.CrowdExcited, false);
                    }

                    //miss
                    if((frameEvents & 2) != 0)
                    {
                        // Range(0, 3) picks case 0, 1 or 2 with equal odds, choosing one of three
                        // disappointed-crowd sounds.
                        switch(UnityEngine.Random.Range(0, 3))
                        {
                            case 0:
                                SoundManager.Get().PlaySoundEffect(MelriLio_Enums.SFX.CrowdDisappointed1, false);
                                break;
                            case 1:
                                SoundManager.Get().PlaySoundEffect(MelriLio_Enums.SFX.CrowdDisappointed2, false);
                                break;
                            case 2:
                                SoundManager.Get().PlaySoundEffect(MelriLio_Enums.SFX.CrowdDisappointed3, false);
                                break;
                        }
                    }

                    //kick
                    if((frameEvents & 16) != 0)
                    {
                        SoundManager.Get().PlaySoundEffect(MelriLio_Enums.SFX.BallKick, false);
                    }

                    //net
                    if((frameEvents & 32) != 0)
                    {
                        SoundManager.Get().PlaySoundEffect(MelriLio_Enums.SFX.NetWhoosh, false);
                    }

                    //post
                    if((frameEvents & 64) != 0)
                    {
                        SoundManager.Get().PlaySoundEffect(MelriLio_Enums.SFX.BallPost, false);
                    }

                    //boo
                    if((frameEvents & 128) != 0)
                    {
                        // The boo bit (128) plays the angry-crowd sound. It is tested on its own,
                        // so it can sound in the same frame as any of the other events.
                        SoundManager.Get().PlaySoundEffect(MelriLio_Enums.SFX.CrowdAngry, false);
                    }
                }
            }
        }
    }
}
