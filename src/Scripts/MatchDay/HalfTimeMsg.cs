/*
 * Shows one half-time comment from a member of the user's club staff, with a pop-in scale
 * animation. The public SetMessage picks the manager, assistant manager or sports scientist path
 * from `msgType`. Each path builds a list of candidate lines from the first-half state of the
 * match engine and picks one at random. The object stays hidden if the staff member is missing.
 * The private SetMessage writes the name, text and avatar and shrinks the object to zero scale. A
 * later StartLerp lets Update grow it back to full size, and CanAdvance reports when the animation
 * has finished.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HalfTimeMsg : MonoBehaviour
{
    /// <summary>
    /// Chooses which staff member speaks and which rules build the message; the public SetMessage
    /// dispatches on it.
    /// </summary>
    public enum MsgType
    {
        manager,
        assistant,
        sportsScientist
    }

    public MsgType      msgType = MsgType.manager;
    public Avatar       fromAvatar = null;
    public Text         fromName = null;
    public Text         tweet = null;

    /// <summary>
    /// Progress of the pop-in animation from 0 to 1, used as the lerp factor in Update and tested
    /// by CanAdvance.
    /// </summary>
    float               scale = 0.0f;
    bool                lerpStarted = false;
    const float         lerpTime = 0.2f;

    /// <summary>
    /// Re-enabling the object halts the animation until StartLerp is called again; the scale is not
    /// reset here, only in SetMessage.
    /// </summary>
    void OnEnable()
    {
        lerpStarted = false;
    }

    /// <summary>
    /// An avatar seed of -1 leaves the current avatar as it is. With a player supplied, the avatar
    /// also gets that player's kit colours 1 and 2. Scale and `lerpStarted` are zeroed so the
    /// message stays invisible until StartLerp runs; callers must set the message before starting
    /// the lerp.
    /// </summary>
    void SetMessage(string fromName, string tweet, int avatar, Player player = null)
    {
        Club myClub = GameController.Instance.GetMyClub();
        if (avatar != -1)
        {
            if (player != null)
            {
                fromAvatar.SetFromSeed(avatar);
                fromAvatar.SetPlayerClothes(1, player.GetKitColor(1), player.GetKitColor(2));
            }
            else
            {
                fromAvatar.SetFromSeed(avatar);
            }
        }
        this.fromName.text = fromName;
        this.tweet.text = tweet;

        transform.localScale = new Vector3(0, 0, 1);
        scale = 0.0f;

        lerpStarted = false;
    }

    public void StartLerp()
    {
        lerpStarted = true;
    }

    /// <summary>
    /// Each handler calls SetActive itself, so after this call the object is hidden when the chosen
    /// staff member does not exist.
    /// </summary>
    public void SetMessage(Fixture fixture, MatchEngine matchEngine, Club myClub)
    {
        switch (msgType)
        {
            case MsgType.manager:
                SetManagerMsg(fixture, matchEngine, myClub);
                break;
            case MsgType.assistant:
                SetAssistantManagerMsg(fixture, matchEngine, myClub);
                break;
            case MsgType.sportsScientist:
                SetSportsScientistMsg(fixture, matchEngine, myClub);
                break;
        }
    }

    void SetManagerMsg(Fixture fixture, MatchEngine matchEngine, Club myClub)
    {
        Staff manager = myClub.GetStaffMember(StaffType.Manager);
        var messages = new List<string>();
        MatchStats teamA, teamB;
        // `teamA` is always the user's club and `teamB` the opponent, with GetTeamStats(true)
        // taken as the home side's stats.
        if(myClub.ClubID == fixture._homeTeamID)
        {
            teamA = matchEngine.GetTeamStats(true);
            teamB = matchEngine.GetTeamStats(false);
        }
        else
        {
            teamB = matchEngine.GetTeamStats(true);
            teamA = matchEngine.GetTeamStats(false);
        }

        // Weights each shot off target as a fifth of a shot on target and takes the difference.
        // For example, 3 on and 5 off (4.0) against 6 on and 10 off (8.0) gives -4.
        float ratio = ((float)teamA._shotsOnTarget + ((float)teamA._shotsOffTarget / 5f));
        ratio -= ((float)teamB._shotsOnTarget + ((float)teamB._shotsOffTarget / 5f));

        // When leading, the shot balance picks one pair of lines. The band limits are -6, -4, -2,
        // 0, 2 and 4, each inclusive at its top, so a ratio of exactly -4 falls in the second
        // band.
        if (teamA._goals > teamB._goals)
        {
            if (ratio <= -6)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin1));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin2));
            }
            else if(ratio <= -4)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin3));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin4));
            }
            else if(ratio <= -2)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin5));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin6));
            }
            else if(ratio <= 0)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin7));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin8));
            }
            else if(ratio <= 2)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin9));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin10));
            }
            else if(ratio <= 4)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin11));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin12));
            }
            else
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin13));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin14));
            }
            // A lead of three goals or more adds four extra lines, which widens the random pick to
            // six candidates.
            if(teamA._goals > teamB._goals + 2)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin15));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin16));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin17));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeWin18));
            }
        }
        else if(teamA._goals == teamB._goals)
        {
            if (ratio <= -6)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw1));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw2));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw3));
            }
            else if(ratio <= -4)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw4));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw5));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw6));
            }
            else if (ratio <= -2)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw7));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw8));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw9));
            }
            else if (ratio <= 0)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw10));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw11));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw12));
            }
            else if (ratio <= 2)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw13));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw14));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw15));
            }
            else if(ratio <= 4)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw16));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw17));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw18));
            }
            else
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw19));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw20));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeDraw21));
            }
        }
        else
        {
            // A deficit of more than two goals replaces the first shot-based band with six fixed
            // lines. The second chain below still adds three more, so a heavy defeat has nine
            // candidates.
            if(teamB._goals - teamA._goals > 2)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose1));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose2));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose3));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose4));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose5));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose6));
            }
            else if(ratio <= -4)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose10));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose11));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose12));
            }
            else if(ratio <= -1.5f)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose16));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose17));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose18));
            }
            else if(ratio <= 0)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose22));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose23));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose24));
            }
            else if(ratio <= 1.5f)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose28));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose29));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose30));
            }
            else
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose34));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose35));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose36));
            }
            // This chain runs for every losing score, whatever the first chain chose, and adds a
            // second group of three lines for the same shot band.
            if(ratio <= -4)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose7));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose8));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose9));
            }
            else if(ratio <= -1.5f)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose13));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose14));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose15));
            }
            else if(ratio <= 0)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose19));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose20));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose21));
            }
            else if(ratio <= 1.5f)
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose25));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose26));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose27));
            }
            else
            {
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose31));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose32));
                messages.Add(Utils.StringFormat(ScriptLocalization.HalfTimeLose33));
            }
        }
        // The integer overload of Random.Range excludes its upper bound, so any index from 0 to
        // Count-1 can be chosen.
        if (manager != null && messages != null && messages.Count > 0)
        {
            gameObject.SetActive(true);
            SetMessage(manager.Name, messages[UnityEngine.Random.Range(0, messages.Count)], manager._avatarID);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void SetAssistantManagerMsg(Fixture fixture, MatchEngine matchEngine, Club myClub)
    {
        var messages = new List<string>();
        Staff asstManager = myClub.GetStaffMember(StaffType.AssistantManager);
        MatchSquad team;
        Player badPerformer = null;
        // Tracks the lowest-rated outfield player among the active players; goalkeepers and empty
        // slots are skipped.
        float badPerformerRating = 0;
        if(myClub.ClubID == fixture._homeTeamID)
        {
            // The user's club uses squad index 0 when it is the home team and 1 when it is away.
            team = matchEngine.GetTeam(0);
        }
        else
        {
            team = matchEngine.GetTeam(1);
        }
        for (int i = 0; i < team._activePlayers.Length; ++i)
        {
            if(team._activePlayers[i] != null)
            {
                // The stored rating is divided by 100, so a stored 480 becomes 4.8.
                float ratingNow = (float)team._activePlayers[i]._matchRating[0] / 100f;
                if(team._activePlayers[i].Position != PlayingPosition.GK)
                {
                    // The first outfield player found becomes the baseline. After that, only a
                    // strictly lower rating replaces it, so on a tie the earlier slot wins.
                    if(badPerformer == null ||
                       ratingNow < badPerformerRating)
                    {
                        badPerformerRating = ratingNow;
                        badPerformer = team._activePlayers[i];
                    }
                }
            }
        }
        // These two general lines are always candidates, so a staff member who exists always has
        // something to say.
        messages.Add(Utils.StringFormat(ScriptLocalization.AsstManagerGen1));
        messages.Add(Utils.StringFormat(ScriptLocalization.AsstManagerGen2));
        // The worst rating picks one group of three lines naming that player: below 4, below 5 or
        // below 6. A rating of 6 or more leaves only the two general lines; for example, 4.8 gives
        // five candidates.
        if(badPerformerRating < 4)
        {
            messages.Add(Utils.StringFormat(ScriptLocalization.AsstManagerPer7, badPerformer.PlayerName));
            messages.Add(Utils.StringFormat(ScriptLocalization.AsstManagerPer8, badPerformer.PlayerName));
            messages.Add(Utils.StringFormat(ScriptLocalization.AsstManagerPer9, badPerformer.PlayerName));
        }
        else if(badPerformerRating < 5)
        {
            messages.Add(Utils.StringFormat(ScriptLocalization.AsstManagerPer4, badPerformer.PlayerName));
            messages.Add(Utils.StringFormat(ScriptLocalization.AsstManagerPer5, badPerformer.PlayerName));
            messages.Add(Utils.StringFormat(ScriptLocalization.AsstManagerPer6, badPerformer.PlayerName));
        }
        else if(badPerformerRating < 6)
        {
            messages.Add(Utils.StringFormat(ScriptLocalization.AsstManagerPer1, badPerformer.PlayerName));
            messages.Add(Utils.StringFormat(ScriptLocalization.AsstManagerPer2, badPerformer.PlayerName));
            messages.Add(Utils.StringFormat(ScriptLocalization.AsstManagerPer3, badPerformer.PlayerName));
        }

        if (asstManager != null && messages != null && messages.Count > 0)
        {
            gameObject.SetActive(true);
            SetMessage(asstManager.Name, messages[UnityEngine.Random.Range(0, messages.Count)], asstManager._avatarID);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void SetSportsScientistMsg(Fixture fixture, MatchEngine matchEngine, Club myClub)
    {
        var messages = new List<string>();
        Staff sportsScientist = myClub.GetStaffMember(StaffType.SportsScientist);
        MatchSquad team;
        Player worstPlayer = null;
        float worstFitness = 0;
        if(myClub.ClubID == fixture._homeTeamID)
        {
            team = matchEngine.GetTeam(0);
        }
        else
        {
            team = matchEngine.GetTeam(1);
        }
        // Finds the outfield player with the lowest fitness, using the same
        // first-found-then-strictly-lower rule as the assistant's rating search.
        for (int i = 0; i < team._activePlayers.Length; ++i)
        {
            if (team._activePlayers[i] != null && team._activePlayers[i].Position != PlayingPosition.GK)
            {
                if (worstPlayer == null ||
                   team._activePlayers[i].Fitness < worstFitness)
                {
                    worstFitness = team._activePlayers[i].Fitness;
                    worstPlayer = team._activePlayers[i];
                }
            }
        }
        // A worst fitness under 70 gives three lines naming that player. Otherwise, including when
        // no outfield player was found, the single general line is the only candidate.
        if (worstFitness < 70.0f && worstPlayer != null)
        {
            messages.Add(Utils.StringFormat(ScriptLocalization.SportSFitness1, worstPlayer.PlayerName));
            messages.Add(Utils.StringFormat(ScriptLocalization.SportSFitness2, worstPlayer.PlayerName));
            messages.Add(Utils.StringFormat(ScriptLocalization.SportSFitness3, worstPlayer.PlayerName));
        }
        else
        {
            messages.Add(Utils.StringFormat(ScriptLocalization.SportSFitness4));
        }

        if (sportsScientist != null && messages != null && messages.Count > 0)
        {
            gameObject.SetActive(true);
            SetMessage(sportsScientist.Name, messages[UnityEngine.Random.Range(0, messages.Count)], sportsScientist._avatarID);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Nothing moves until StartLerp sets the flag, and the scale stops changing once it
        // reaches 1.
        if (lerpStarted == true)
        {
            if (scale < 1)
            {
                // Growing at 5 per second, the pop-in takes 0.2 seconds. Clamping to exactly 1
                // makes the lerp end at full size and lets CanAdvance's test succeed.
                scale += Time.deltaTime * 5;
                if (scale > 1)
                {
                    scale = 1;
                }
                transform.localScale = Vector3.Lerp(new Vector3(0, 0, 1), new Vector3(1, 1, 1), scale);
            }
        }
    }

    /// <summary>
    /// Returns true only once the pop-in has reached full size; a message that was set but never
    /// started stays at 0 and returns false.
    /// </summary>
    public bool CanAdvance()
    {
        if (scale >= 1)
            return true;
        return false;
    }
}
