/*
 * Drives an SSCVisual as a test scene. Start loads the highlight table, builds a visual with rain,
 * two team kits and two styled away players, picks a random Save highlight (falling back to any
 * Goal) and activates it. Update advances the visual each frame and deactivates it once its Update
 * returns true. OnGUI shows create buttons while no visual exists, and search and shut-down
 * buttons once one does. The buttons reuse the tDB loaded in Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    private float i = 0;
    private SSCVisual tSSCVisual;
    private HighlightsDB tDB;

    /// <summary>
    /// Works on tSSCVisual, so every caller assigns a new SSCVisual first and calls this before
    /// Load. Both teams get the hoops kit with five colours: team 0 alternates red and white, and
    /// team 1 uses blue, white, blue, yellow and grey. The same array is refilled between the two
    /// SetTeam calls.
    /// </summary>
    private void SetUpTeams()
    {
        Color32[] colours = new Color32[5];

        colours[0] = new Color32(255, 0, 0, 255);
        colours[1] = new Color32(255, 255, 255, 255);
        colours[2] = new Color32(255, 0, 0, 255);
        colours[3] = new Color32(255, 255, 255, 255);
        colours[4] = new Color32(255, 0, 0, 255);

        tSSCVisual.SetTeam(0, SSCData.EKit.SSCKIT_HOOPS, colours);

        colours[0] = new Color32(0, 0, 255, 255);
        colours[1] = new Color32(255, 255, 255, 255);
        colours[2] = new Color32(0, 0, 255, 255);
        colours[3] = new Color32(255, 255, 0, 255);
        colours[4] = new Color32(128, 128, 128, 255);

        tSSCVisual.SetTeam(1, SSCData.EKit.SSCKIT_HOOPS, colours);
    }

    // Start is called before the first frame update
    void Start()
    {
        tDB = HighlightsDB.Load();
        tSSCVisual = new SSCVisual();
        // Weather, pitch and teams are set before Load; the camera and player visuals come after
        // it.
        tSSCVisual.SetWeather(SSCData.EWeather.Rain);
        tSSCVisual.SetPitch(SSCData.EPitch.Circles);
        SetUpTeams();
        tSSCVisual.Load();
        tSSCVisual.CameraCreate(1, SSCData.iSSCVisualLayer);
        tSSCVisual.PlayerSetVisual(
            SSCData.ETeam.AWAY,
            3,
            new Color32(255, 0, 0, 0),
            new Color32(255, 0, 0, 255),
            SSCData.EHair.LONG
        );
        tSSCVisual.PlayerSetVisual(
            SSCData.ETeam.AWAY,
            10,
            new Color32(0, 0, 255, 255),
            new Color32(255, 255, 255, 255),
            SSCData.EHair.LONG
        );
        
        // Save highlights from a shot or header, with any build-up and at least one of the OffGK,
        // Rebound or Scrappy bits.
        List<HighlightsDB.THDBEntry> matches = tDB.Search
        (
            HighlightsDB.Outcome.Save,
            HighlightsDB.Action.Shot | HighlightsDB.Action.Header,
            HighlightsDB.BuildUp.Any,
            HighlightsDB.Quality.OffGK | HighlightsDB.Quality.Rebound | HighlightsDB.Quality.Scrappy
        );
        // Keeps only entries holding both Rebound and Scrappy, so an OffGK bit alone no longer
        // qualifies.
        tDB.MatchAllQuality(matches, HighlightsDB.Quality.Rebound | HighlightsDB.Quality.Scrappy);
        if(matches.Count == 0)
        {
            matches = tDB.Search
                (
                    HighlightsDB.Outcome.Goal,
                    HighlightsDB.Action.Any,
                    HighlightsDB.BuildUp.Any,
                    HighlightsDB.Quality.Any
                );
        }
        // Random.Range with int arguments excludes the maximum, so the index lies in 0..Count-1
        // whenever the list is non-empty.
        tSSCVisual.LoadHighlight(matches[UnityEngine.Random.Range(0, matches.Count)]);
        tSSCVisual.SetFocusTeamEnd(SSCData.ETeam.AWAY, SSCData.EEnd.NORTH);
        // Players 3 and 10 are the two away players given visuals above.
        tSSCVisual.SetKeyPlayer(3);
        tSSCVisual.SetSecondaryPlayer(10);
        tSSCVisual.SetMirror(false);
        tSSCVisual.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // The field is null before the first create and again after SHUT DOWN.
        if(tSSCVisual == null)
        {
            return;
        }

        // A true result from the visual's Update switches the visual off.
        if(tSSCVisual.Update(1.2f))
        {
            tSSCVisual.SetActive(false);

        }
        else
        {
            ushort frameEvents = tSSCVisual.GetFrameEvents();
        }
    }

    public void OnGUI()
    {
        if(tSSCVisual == null)
        {
            // CREATE and SHUT DOWN share one rectangle, but they sit in opposite branches, so only
            // one is drawn per frame.
            if(GUI.Button(new Rect(20, 104, 200, 20), "CREATE"))
            {
                tSSCVisual = new SSCVisual();
                SetUpTeams();
                // These create paths build and style the visual but neither load a highlight nor
                // activate it; the Find buttons below do both.
                tSSCVisual.Load();
                tSSCVisual.PlayerSetVisual(
                    SSCData.ETeam.HOME,
                    3,
                    new Color32(255, 0, 0, 0),
                    new Color32(255, 0, 0, 255),
                    SSCData.EHair.SHORT
                );
                tSSCVisual.SetFocusTeamEnd(SSCData.ETeam.AWAY, SSCData.EEnd.NORTH);
                tSSCVisual.CameraCreate(1, SSCData.iSSCVisualLayer);
            }

            if(GUI.Button(new Rect(20, 134, 200, 20), "CREATE SNOW"))
            {
                tSSCVisual = new SSCVisual();
                SetUpTeams();
                // As in Start, the weather is set before Load.
                tSSCVisual.SetWeather(SSCData.EWeather.Snow);
                tSSCVisual.Load();
                tSSCVisual.PlayerSetVisual(
                    SSCData.ETeam.HOME,
                    3,
                    new Color32(255, 0, 0, 0),
                    new Color32(255, 0, 0, 255),
                    SSCData.EHair.LONG
                );
                tSSCVisual.SetFocusTeamEnd(SSCData.ETeam.AWAY, SSCData.EEnd.NORTH);
                tSSCVisual.CameraCreate(1, SSCData.iSSCVisualLayer);
            }
        }
        else
        {
            if(GUI.Button(new Rect(20, 40, 200, 20), "Find : Goal/Any/Any/Any"))
            {
                // This button also restyles home player 9 before loading a random goal.
                tSSCVisual.PlayerSetVisual(
                    SSCData.ETeam.HOME,
                    9,
                    new Color32(255, 255, 255, 255),
                    new Color32(0, 0, 0, 255),
                    SSCData.EHair.SHORT
                );
                List<HighlightsDB.THDBEntry> matches = tDB.Search
                   (
                       HighlightsDB.Outcome.Goal,
                       HighlightsDB.Action.Any,
                       HighlightsDB.BuildUp.Any,
                       HighlightsDB.Quality.Any
                   );
                tSSCVisual.LoadHighlight(matches[UnityEngine.Random.Range(0, matches.Count)]);
                tSSCVisual.SetActive(true);
            }

            if(GUI.Button(new Rect(20, 64, 200, 20), "Find : Goal/Shot/Any/Any"))
            {
                List<HighlightsDB.THDBEntry> matches = tDB.Search
                  (
                      HighlightsDB.Outcome.Goal,
                      HighlightsDB.Action.Shot,
                      HighlightsDB.BuildUp.Any,
                      HighlightsDB.Quality.Any
                  );
                tSSCVisual.LoadHighlight(matches[UnityEngine.Random.Range(0, matches.Count)]);
                tSSCVisual.SetActive(true);
            }

            if(GUI.Button(new Rect(20, 104, 200, 20), "SHUT DOWN"))
            {
                // Destroys the visual and clears the field, so Update returns early and the create
                // buttons reappear.
                tSSCVisual.Destroy();
                tSSCVisual = null;
            }
        }
    }
}
