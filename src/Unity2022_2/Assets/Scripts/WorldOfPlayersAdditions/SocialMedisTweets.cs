/*
 * Fills one post card with a randomly picked line reacting to the player's club's latest result,
 * voiced by the press, a fan or a player as set by tweetType. The public SetTweet(Fixture, Club)
 * routes to one of three builders. Each builder pools candidate lines for the win, loss or draw
 * case plus any condition-specific extras, then either activates the card and passes one line to
 * the private SetTweet or deactivates the card when it has nothing to show. The private SetTweet
 * leaves the card at zero scale and idle, so StartLerp must be called next to let Update grow it
 * in. Once full size, Update keeps nudging the counters upward, and CanAdvance reports whether the
 * grow has finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static MelriLio_Enums;

public class SocialMedisTweets : MonoBehaviour
{
    /// <summary>
    /// Selects both which builder SetTweet(Fixture, Club) runs and which counter formula the
    /// private SetTweet applies.
    /// </summary>
    public enum TweetType
    {
        press,
        fans,
        player
    }

    public TweetType tweetType;

    public Avatar fromAvatar;
    public Text fromAddress;
    public Text fromName;
    public Text tweet;
    public Text numComments;
    public Text numRetweets;
    public Text numLikes;
    /// <summary>
    /// Counts are kept as ints, separate from their Text fields, so Update can keep adding to them
    /// after the first display.
    /// </summary>
    private int comments;
    private int retweets;
    private int likes;

    /// <summary>
    /// Grow progress from 0 to 1, used as the Lerp factor for localScale. The private SetTweet
    /// resets it to 0, Update raises it, and CanAdvance reads it.
    /// </summary>
    private float scale;
    /// <summary>
    /// Gates Update: nothing animates or ticks until StartLerp sets this.
    /// </summary>
    private bool lerpStarted;

    private const float lerpTime = 0.2f;

    void OnEnable()
    {
        // Re-enabling the card leaves it idle until StartLerp is called again. Scale is not reset
        // here, only in the private SetTweet.
        lerpStarted = false;
    }

    /// <summary>
    /// Writes the header, body and counters, then leaves the card collapsed. An avatar of -1 leaves
    /// fromAvatar as it is, which is what the press builder passes. A non-null player also dresses
    /// the avatar in that player's kit colours 1 and 2.
    /// </summary>
    private void SetTweet(string fromAddrStr, string fromNameStr, string tweetStr, int avatar, Player player = null)
    {
        Club playerClub = GameController.Instance.GetMyClub();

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

        // The padding is half the address length, rounded down. For "@sportsdesk" (11 chars) that
        // is 5 spaces.
        int numChars = fromAddrStr.Length / 2;
        string spaces = string.Empty;

        for (int i = 0; i < numChars; i++)
        {
            spaces += " ";
        }

        fromAddress.text = fromAddrStr;
        // The name text begins with a copy of the address in a fully transparent colour, followed
        // by the padding. The visible name therefore starts past the width the address takes in
        // this font. The name keeps the Text component's own colour through ColorToHex.
        fromName.text = "<color=#00000000>" + fromAddrStr + spaces + "</color>" + "<color=#" + Utils.ColorToHex(fromName.color) + ">" + fromNameStr + "</color>";
        tweet.text = SetTweeTColours(tweetStr);

        // Each counter uses base = max(Fanbase / 20000, 1) in integer division, times its own
        // Random.Range(int, int) draw, whose upper bound is excluded. Press draws 3 or 4, fans 2
        // (likes 1), player 6 or 7. Comments and retweets are then divided by 10 (truncating)
        // before scaling. Example: press with Fanbase 100000 gives base 5; a draw of 4 gives 20,
        // and 20 / 10 * 4 = 8 comments. With Fanbase 30000 the base is 1, so 3 / 10 = 0 comments.
        switch (tweetType)
        {
            case TweetType.press:
                comments = Mathf.Max(playerClub.Fanbase / 20000, 1) * Random.Range(3, 5);
                comments = (comments / 10) * 4;

                retweets = Mathf.Max(playerClub.Fanbase / 20000, 1) * Random.Range(3, 5);
                retweets = (retweets / 10) * 3;

                likes = Mathf.Max(playerClub.Fanbase / 20000, 1) * Random.Range(3, 5);
                break;
            case TweetType.fans:
                comments = Mathf.Max(playerClub.Fanbase / 20000, 1) * Random.Range(2, 3);
                comments = (comments / 10) * 2;

                retweets = Mathf.Max(playerClub.Fanbase / 20000, 1) * Random.Range(2, 3);
                retweets = (retweets / 10);

                likes = Mathf.Max(playerClub.Fanbase / 20000, 1) * Random.Range(1, 2);
                break;
            case TweetType.player:
                comments = Mathf.Max(playerClub.Fanbase / 20000, 1) * Random.Range(6, 8);
                comments = (comments / 10) * 6;

                retweets = Mathf.Max(playerClub.Fanbase / 20000, 1) * Random.Range(6, 8);
                retweets = (retweets / 10) * 5;

                likes = Mathf.Max(playerClub.Fanbase / 20000, 1) * Random.Range(6, 8);
                break;
        }

        numComments.text = comments.ToString();
        numRetweets.text = retweets.ToString();
        numLikes.text = likes.ToString();

        // Z stays 1 while X and Y collapse to 0, so the card is invisible until Update lerps it
        // up. Clearing lerpStarted means a card that was already animating waits for a fresh
        // StartLerp.
        transform.localScale = new Vector3(0, 0, 1);
        scale = 0;
        lerpStarted = false;
    }

    private string SetTweeTColours(string tweetStr)
    {
        if (tweetStr == null || tweetStr.Length == 0)
        {
            return tweetStr;
        }

        var colStr = "<color=#" + Utils.ColorToHex(tweet.color) + ">";
        var colAddStr = "<color=#" + Utils.ColorToHex(fromAddress.color) + ">";
        var colEndStr = "</color>";

        string outStr = string.Empty;
        bool inHandle = false;

        outStr += colStr;

        for (int i = 0; i < tweetStr.Length; i++)
        {
            // A second '@' inside a handle falls through to the plain branch, so tags are never
            // nested.
            if (!inHandle && tweetStr[i] == '@')
            {
                outStr += colEndStr;
                outStr += colAddStr;
                outStr += tweetStr[i].ToString();
                inHandle = true;
            }
            else if (inHandle && tweetStr[i] == ' ')
            {
                outStr += colEndStr;
                outStr += colStr;
                outStr += tweetStr[i].ToString();
                inHandle = false;
            }
            else
            {
                outStr += tweetStr[i].ToString();
            }
        }

        // Closes whichever colour is open. If the text ends inside a handle, this closes the
        // address colour.
        outStr += colEndStr;

        return outStr;
    }

    /// <summary>
    /// Sets the flag even when the object is inactive, but Update only runs on an active object.
    /// The sound plays only when the object itself is active.
    /// </summary>
    public void StartLerp()
    {
        lerpStarted = true;

        if (this.gameObject.activeSelf)
        {
            SoundManager.Get().PlaySoundEffect(SFX.tweet, false);
        }
    }

    /// <summary>
    /// Must be called before StartLerp. The chosen builder may deactivate the card, in which case
    /// StartLerp plays no sound.
    /// </summary>
    public void SetTweet(Fixture fixture, Club myClub)
    {
        switch (tweetType)
        {
            case TweetType.press:
                SetPressTweet(fixture, myClub);
                break;
            case TweetType.fans:
                SetFanTweet(fixture, myClub);
                break;
            case TweetType.player:
                SetPlayerTweet(fixture, myClub);
                break;
        }
    }

    /// <summary>
    /// The pool starts empty. Entries are added only when fixture._compID is not exactly one
    /// character long; otherwise the card is hidden.
    /// </summary>
    private void SetPressTweet(Fixture fixture, Club myClub)
    {
        List<string> strList = new List<string>();

        if (fixture._compID.Length != 1)
        {
            Staff manager = myClub.GetStaffMember(StaffType.Manager);
            // A result of -1 from this call skips every bad-form line below. Any other value under
            // 6 counts as bad form.
            int last6PtsEarned = myClub.GetPointsEarnedInLastXGames(6, true);

            // Results are matched by reference against myClub. A fixture where the club is neither
            // winner nor loser falls into the draw branch.
            if (fixture.GetWinner() == myClub)
            {
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win1, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win2, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win3, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win4, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win5, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win6, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win7, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win8, myClub.ClubName));

                // Extra lines widen the pool instead of replacing it, so conditions only raise the
                // odds. For example, a win with bad form has 11 candidates, and 3 of them (about
                // 27%) mention form.
                if (last6PtsEarned != -1 && last6PtsEarned < 6)
                {
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win_badform, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win_badform1, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win_badform2, myClub.ClubName));
                }

                // With no manager, the morale lines are skipped rather than failing on a null
                // name.
                if (manager != null)
                {
                    if (manager.Morale < 45f)
                    {
                        strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win_ManagerConflow, manager.Name));
                        strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win_ManagerConflow1, manager.Name, myClub.ClubName));
                        strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Win_ManagerConflow2, manager.Name, myClub.ClubName));
                    }
                }
            }
            else if (fixture.GetLoser() == myClub)
            {
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose1, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose2, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose3, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose4, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose5, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose6, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose7, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose8, myClub.ClubName));


                if (last6PtsEarned != -1 && last6PtsEarned < 6)
                {
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Loss_badform, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Loss_badform1, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Loss_badform2, myClub.ClubName));
                }

                if (manager != null)
                {
                    if (manager.Morale < 45f)
                    {
                        strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Loss_ManagerConflow, manager.Name));
                        strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Loss_ManagerConflow1, manager.Name, myClub.ClubName));
                        strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Loss_ManagerConflow2, manager.Name, myClub.ClubName));
                    }
                }

                // Squad morale and fitness lines are added only on a loss, each below 50.
                if (myClub._squadController.GetSquadMorale() < 50f)
                {
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose_SquadConflow, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose_SquadConflow1, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose_SquadConflow2, myClub.ClubName));
                }

                if (myClub._squadController.GetSquadFitness() < 50f)
                {
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose_Squadfitnesslow, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose_Squadfitnesslow1, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Lose_Squadfitnesslow2, myClub.ClubName));
                }
            }
            else
            {
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Draw1, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Draw2, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Draw3, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Draw4, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Draw5, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Press_Draw6, myClub.ClubName));
            }

        }

        // strList is never null here, so only the count matters. An empty pool hides the card.
        if (strList != null && strList.Count > 0)
        {
            this.gameObject.SetActive(true);
            // Press posts use a fixed handle, the localized desk name and -1, so the avatar is not
            // changed.
            SetTweet("@sportsdesk", I2.Loc.ScriptLocalization.SportsPress, strList[Random.Range(0, strList.Count)], -1);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same pooling rules as the press builder, with fan wording, a 6-line win base and a 6-line
    /// draw base.
    /// </summary>
    private void SetFanTweet(Fixture fixture, Club myClub)
    {
        List<string> strList = new List<string>();

        if (fixture._compID.Length != 1)
        {
            Staff manager = myClub.GetStaffMember(StaffType.Manager);
            int last6PtsEarned = myClub.GetPointsEarnedInLastXGames(6, true);

            if (fixture.GetWinner() == myClub)
            {
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Win1, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Win2, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Win3, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Win4, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Win5, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Win6, myClub.ClubName));

                if (last6PtsEarned != -1 && last6PtsEarned < 6)
                {
                    // This line and the two fan squad lines on a loss are formatted with no
                    // arguments, unlike their siblings.
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Win_badform));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Win_badform1, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Win_badform2, myClub.ClubName));
                }

                if (manager != null)
                {
                    if (manager.Morale < 45f)
                    {
                        strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Win_ManagerConflow, manager.Name));
                        strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Win_ManagerConflow1, manager.Name));
                        strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Win_ManagerConflow2, myClub.ClubName, manager.Name));
                    }
                }
            }
            else if (fixture.GetLoser() == myClub)
            {
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Loss1, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Loss2, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Loss3, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Loss4, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Loss5, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Loss6, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Loss7, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Loss8, myClub.ClubName));


                if (last6PtsEarned != -1 && last6PtsEarned < 6)
                {
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Loss_badform, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Loss_badform1, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Loss_badform2, myClub.ClubName));
                }

                if (manager != null)
                {
                    if (manager.Morale < 45f)
                    {
                        strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Loss_ManagerConflow, manager.Name));
                        strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Loss_ManagerConflow1, manager.Name, myClub.ClubName));
                        strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Loss_ManagerConflow2, myClub.ClubName));
                    }
                }

                if (myClub._squadController.GetSquadMorale() < 50f)
                {
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Lose_SquadConflow));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Lose_SquadConflow1, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Lose_SquadConflow2, myClub.ClubName));
                }

                if (myClub._squadController.GetSquadFitness() < 50f)
                {
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Lose_Squadfitnesslow));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Lose_Squadfitnesslow1, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fans_Lose_Squadfitnesslow2, myClub.ClubName));
                }
            }
            else
            {
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Draw1, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Draw2, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Draw3, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Draw4, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Draw5, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Fan_Draw6, myClub.ClubName));
            }

        }

        // The author is any entry in DataManager.Instance.Staff, picked at random. Their avatar
        // seed is used with no kit colours.
        if (strList != null && strList.Count > 0)
        {
            this.gameObject.SetActive(true);
            Staff staff = DataManager.Instance.Staff[Random.Range(0, DataManager.Instance.Staff.Count)];
            // The handle is "@" plus the name with every '.' removed; spaces are kept.
            string handle = "@" + staff.Name.Replace(".", "");
            SetTweet(handle, staff.Name, strList[Random.Range(0, strList.Count)], staff._avatarID);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike the other builders, a line alone is not enough: a player author must also be found,
    /// or the card is hidden.
    /// </summary>
    private void SetPlayerTweet(Fixture fixture, Club myClub)
    {
        List<string> strList = new List<string>();
        Player player = null;

        if (fixture._compID.Length != 1)
        {
            if (fixture.GetWinner() == myClub)
            {
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Win1, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Win2, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Win3, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Win4, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Win5, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Win6, myClub.ClubName));

                // On a win, the author is any active player of the match-day squad. If
                // GetMatchDaySquad returns null, player stays null and the card is hidden.
                var match = myClub._squadController.GetMatchDaySquad();

                if (match != null)
                {
                    player = match._activePlayers[Random.Range(0, match._activePlayers.Length)];
                }
            }
            else if (fixture.GetLoser() == myClub)
            {
                // Random.Range(0, 100) yields 0 to 99, so this passes for 51 to 99, a 49% chance.
                // Otherwise the loss adds no lines and the card is hidden.
                if (Random.Range(0, 100) > 50)
                {
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Loss_Notpicked, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Loss_Notpicked1, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Loss_Notpicked2, myClub.ClubName));
                    strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Loss_Notpicked3, myClub.ClubName));

                    var match = myClub._squadController.GetMatchDaySquad();

                    if (match != null)
                    {
                        // Candidates are FirstString or Reserves players who are not injured.
                        // Anyone who played is then removed, leaving fit squad members who were
                        // left out.
                        var notPicked = myClub._squadController.GetPlayers().FindAll(p => (p._squadStatus == SquadStatus.FirstString || p._squadStatus == SquadStatus.Reserves) && !p.IsInjured());

                        for (int i = 0; i < match._activePlayers.Length; i++)
                        {
                            if (notPicked.Contains(match._activePlayers[i]))
                            {
                                notPicked.Remove(match._activePlayers[i]);
                            }
                        }

                        // If every eligible player was used, player stays null and the card hides
                        // despite the pool having lines.
                        if (notPicked != null && notPicked.Count > 0)
                        {
                            player = notPicked[Random.Range(0, notPicked.Count)];
                        }
                    }
                }
            }
            else
            {
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Draw1, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Draw2, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Draw3, myClub.ClubName));
                strList.Add(Utils.StringFormat(I2.Loc.ScriptLocalization.SM_Player_Draw4, myClub.ClubName));

                // A draw picks the author from the active players, as on a win.
                var match = myClub._squadController.GetMatchDaySquad();

                if (match != null)
                {
                    player = match._activePlayers[Random.Range(0, match._activePlayers.Length)];
                }
            }
        }

        // All three conditions must hold. The player check is what hides the card on the half of
        // losses with no lines, or when no author was found.
        if (strList != null && strList.Count > 0 && player != null)
        {
            this.gameObject.SetActive(true);
            string handle = "@" + player.PlayerName.Replace(".", "");
            // The display name is the player's club name, and the player is passed so their kit
            // colours are applied to the avatar.
            SetTweet(handle, player.GetClub().ClubName, strList[Random.Range(0, strList.Count)], player._avatarID, player);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Two phases: growing while scale is below 1, then ticking counters once full size. Nothing
    /// happens before StartLerp.
    /// </summary>
    private void Update()
    {
        if (!lerpStarted)
            return;

        if (scale < 1)
        {
            // At 5 units per second the card reaches full size after about 0.2 seconds of frames,
            // whatever the frame rate.
            scale += Time.deltaTime * 5;

            // The clamp makes the last Lerp land exactly on (1,1,1) and lets scale >= 1 hold for
            // CanAdvance.
            if (scale > 1)
                scale = 1;

            transform.localScale = Vector3.Lerp(new Vector3(0, 0, 1), new Vector3(1, 1, 1), scale);
        }
        else
        {
            // Each counter independently has a 10-in-1000 (1%) chance per frame to gain 0 to 4.
            // Random.Range(0, 5) excludes 5, so a hit can add nothing. Growth therefore depends on
            // frame rate.
            if (UnityEngine.Random.Range(0, 1000) < 10)
            {
                comments += UnityEngine.Random.Range(0, 5);
            }
            if (UnityEngine.Random.Range(0, 1000) < 10)
            {
                retweets += UnityEngine.Random.Range(0, 5);
            }
            if (UnityEngine.Random.Range(0, 1000) < 10)
            {
                likes += UnityEngine.Random.Range(0, 5);
            }

            // All three texts are rewritten every frame once full size, whether or not a counter
            // changed.
            numComments.text = comments.ToString();
            numRetweets.text = retweets.ToString();
            numLikes.text = likes.ToString();
        }
    }

    /// <summary>
    /// Stays false from the private SetTweet until StartLerp has been called and enough frames have
    /// passed for the grow to finish.
    /// </summary>
    public bool CanAdvance()
    {
        if (scale >= 1)
            return true;

        return false;
    }
}
