/*
 * Runs an end-of-season awards show: a presenter avatar types out a line of speech letter by
 * letter while a row of award entries shows the winners of each competition. BringIn resets the
 * show to the intro and picks the first other country to visit. OnNext then moves through the
 * intro, the player's own country, each other country that has leagues, and finally the outro,
 * which dismisses the panel. Every step goes through SetState, which hides all entries, fills only
 * the ones for the new step, hides the buttons and restarts the typing. Update advances the typing
 * each frame, and the buttons return once the text is fully shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class SeasonAwardsPanel : BasePanel
{
    /// <summary>
    /// Steps of the show. England's extra pages reuse YourCountryAwards and OtherCountryAwards with
    /// countryPageNum set to 1 and 2, rather than going through separate states.
    /// </summary>
    private enum AwardState
    {
        Intro,                  // Welcome to awards
        YourCountryAwards,       // Your Country Awards
        YourCountryAwardsPage2,  // Your Country Awards for England if the competition count is more than one page
        OtherCountryAwards,      // Other Country Awards
        OtherCountryAwardsPage2, // Other Country Awards for England if the competition count is more than one page
        Outro                    // Well done to everyone who won this season
    }
    /// <summary>
    /// Seconds per revealed letter, so about 66.7 letters appear each second and a 100-character
    /// line takes 1.5 seconds.
    /// </summary>
    private const float timeToNextLetter = 0.015f;
    /// <summary>
    /// Static flag raised by SetAwardsPending and cleared when the manager brings the panel in;
    /// AreAwardsPending lets other code ask whether a show is waiting.
    /// </summary>
    private static bool awardsPending = false;
    /// <summary>
    /// True from StartAwards until the dismiss animation completes; StartAwards checks it so that a
    /// second call while the show runs is ignored.
    /// </summary>
    public static bool inAwards = false;

    public GameObject skipButton, nextButton;
    public Avatar presenterAvatar;
    public Text speechText;
    /// <summary>
    /// Entry slots reused by every step. The intro uses the first three; other steps fill from
    /// index 0, one slot per league then one per cup. The array must therefore hold as many slots
    /// as the largest league-plus-cup count of any non-English country, and, for England, the
    /// largest of four, its league count minus four, and its cup count.
    /// </summary>
    public SeasonAwardsEntry[] competitions;

    /// <summary>
    /// Full speech for the current step; UpdateDisplayedText reveals a growing prefix of it.
    /// </summary>
    string displayText = string.Empty;
    AwardState awardState;

    /// <summary>
    /// Seconds since the current speech started; reset by StartTickerTape and advanced in Update.
    /// </summary>
    float timeOnScreen;

    /// <summary>
    /// startCountry is the country shown in the YourCountryAwards step; currentCountry is the
    /// cursor that walks the other countries in enum order.
    /// </summary>
    Country currentCountry, startCountry;
    /// <summary>
    /// Page within the current country: 0 for the first page and, for England, 1 and 2 for the
    /// remaining league and cup pages; OnNext resets it to 0 for each new country.
    /// </summary>
    int countryPageNum;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Setup runs only when the panel manager brings the panel in.
        if (calledByManager)
        {
            presenterAvatar.SetFromSeed(128520505);

            // Get club country and set the correct country
            var club = GameController.Instance.GetMyClub();
            // Without a club, the preferred country from the user profile is used instead.
            if (club != null)
            {
                startCountry = currentCountry = club.Country;
            }
            else
            {
                startCountry = DataManager.Instance.CurrentUser._prefCountry;
            }

            // Set the initial country to start the other country awards from
            currentCountry = Country.Argentina;

            // Walks forward through the enum from Argentina to the first country that has at least
            // one league and is not startCountry; if no country qualifies, currentCountry ends at
            // Max.
            while (currentCountry != Country.Max)
            {
                bool validLeagueCount = CompetitionManager.GetLeagueCountForCountry(currentCountry) > 0;
                bool skippedStartCountry = currentCountry == startCountry;

                bool invalidCountryCheck = !validLeagueCount || skippedStartCountry; 

                if (!invalidCountryCheck)
                {
                    break;
                }
                else
                {
                    currentCountry++;
                }
            }

            // The cursor is chosen before the intro starts because OnNext goes from the player's
            // country straight to currentCountry.
            SetState(AwardState.Intro);

            // Clears the pending flag so AreAwardsPending reports false once the show has begun.
            awardsPending = false;
        }
    }

    /// <summary>
    /// Starts the show; guarded by inAwards so that repeated calls do not bring the panel in again.
    /// </summary>
    public void StartAwards()
    {
        if (!inAwards)
        {
            BringIn();
            inAwards = true;
        }
    }

    public override void DismissCompleteEvent()
    {
        base.DismissCompleteEvent();

        // Cleared only after the dismiss completes, so StartAwards stays blocked during the
        // outgoing transition.
        inAwards = false;
    }

    public static void SetAwardsPending()
    {
        awardsPending = true;
    }

    public static bool AreAwardsPending()
    {
        return awardsPending;
    }

    /// <summary>
    /// Switches step: stores the state, fetches its speech, hides every entry slot, fills and shows
    /// only the slots for this step, then hides both buttons and restarts the typing. The buttons
    /// come back through SpeechFinished once the speech is fully shown.
    /// </summary>
    private void SetState(AwardState newState)
    {
        awardState = newState;

        // awardState must be set first because GetDisplayText reads it.
        displayText = GetDisplayText();

        // Disable all award entries first then enable those that are applicable only
        for (int i = 0; i < competitions.Length; i++)
        {
            competitions[i].gameObject.SetActive(false);
        }

        switch (newState)
        {
            case AwardState.Intro:
                // The intro shows the two fixed continental competitions in slots 0 and 1 and,
                // when one is found, the player of the year in slot 2.
                competitions[0].SetCompetition("UEFA_1");
                competitions[0].gameObject.SetActive(true);

                competitions[1].SetCompetition("UEFA_2");
                competitions[1].gameObject.SetActive(true);

                var pOTY = GetPlayerOfTheYear();

                // Slot 2 stays hidden when no player qualifies, since GetPlayerOfTheYear then
                // returns null.
                if (pOTY != null)
                {
                    competitions[2].SetCompetition(I2.Loc.ScriptLocalization.PlayerOfTheYear, pOTY.PlayerName, pOTY.GetClub().ClubName);
                    competitions[2].gameObject.SetActive(true);
                }

                break;
            case AwardState.YourCountryAwards:
                // If England is your country, show the 3 pages
                if (startCountry == Country.England)
                {
                    // England page 0 shows leagues 1 to 4; the loop stops at index 5, so with
                    // seven leagues, slots 0 to 3 get leagues 1 to 4.
                    if (countryPageNum == 0)
                    {
                        int awardCount = 0;
                        int competitionCount = CompetitionManager.GetLeagueCountForCountry(startCountry);

                        for (int i = 1; i <= competitionCount; i++)
                        {
                            if (i >= 5)
                            {
                                break;
                            }

                            League lg = CompetitionManager.GetLeague(startCountry, i);

                            competitions[awardCount].SetCompetition(lg._compID);
                            competitions[awardCount].gameObject.SetActive(true);

                            awardCount++;
                        }
                    }
                    else if (countryPageNum == 1)
                    {
                        // England page 1 shows leagues 5 onwards, written from slot 0 again; with
                        // seven leagues, leagues 5 to 7 fill slots 0 to 2, and with four or fewer
                        // leagues the page is empty.
                        int awardCount = 0;
                        int competitionCount = CompetitionManager.GetLeagueCountForCountry(startCountry);

                        for (int i = 5; i <= competitionCount; i++)
                        {
                            League lg = CompetitionManager.GetLeague(startCountry, i);

                            competitions[awardCount].SetCompetition(lg._compID);
                            competitions[awardCount].gameObject.SetActive(true);

                            awardCount++;
                        }
                    }
                    else
                    {
                        // England page 2 shows every cup, starting from slot 0.
                        int awardCount = 0;
                        int competitionCount = CompetitionManager.GetCupCountForCountry(startCountry);

                        for (int i = 1; i <= competitionCount; i++)
                        {
                            string cupID = CompetitionManager.GetCupID(startCountry, i);

                            competitions[awardCount].SetCompetition(cupID);
                            competitions[awardCount].gameObject.SetActive(true);
                            awardCount++;
                        }
                    }
                }
                else
                {
                    // Any other country fits on one page. Leagues and cups are fetched by 1-based
                    // index, leagues first, with cups continuing from the slot after the last
                    // league, so three leagues and two cups use slots 0 to 4.
                    int awardCount = 0;

                    int competitionCount = CompetitionManager.GetLeagueCountForCountry(startCountry);

                    for (int i = 1; i <= competitionCount; i++)
                    {
                        League lg = CompetitionManager.GetLeague(startCountry, i);

                        competitions[awardCount].SetCompetition(lg._compID);
                        competitions[awardCount].gameObject.SetActive(true);
                        awardCount++;
                    }

                    competitionCount = CompetitionManager.GetCupCountForCountry(startCountry);

                    for (int i = 1; i <= competitionCount; i++)
                    {
                        string cupID = CompetitionManager.GetCupID(startCountry, i);

                        competitions[awardCount].SetCompetition(cupID);
                        competitions[awardCount].gameObject.SetActive(true);
                        awardCount++;
                    }
                }

                break;
            case AwardState.OtherCountryAwards:
                // If England is selected, show the 3 pages
                if (currentCountry == Country.England)
                {
                    // Applies the same three-page split as the player's country to currentCountry:
                    // leagues 1 to 4, then leagues 5 onwards, then cups.
                    if (countryPageNum == 0)
                    {
                        int awardCount = 0;
                        int competitionCount = CompetitionManager.GetLeagueCountForCountry(currentCountry);

                        for (int i = 1; i <= competitionCount; i++)
                        {
                            if (i >= 5)
                            {
                                break;
                            }

                            League lg = CompetitionManager.GetLeague(currentCountry, i);

                            competitions[awardCount].SetCompetition(lg._compID);
                            competitions[awardCount].gameObject.SetActive(true);

                            awardCount++;
                        }
                    }
                    else if (countryPageNum == 1)
                    {
                        int awardCount = 0;
                        int competitionCount = CompetitionManager.GetLeagueCountForCountry(currentCountry);

                        for (int i = 5; i <= competitionCount; i++)
                        {
                            League lg = CompetitionManager.GetLeague(currentCountry, i);

                            competitions[awardCount].SetCompetition(lg._compID);
                            competitions[awardCount].gameObject.SetActive(true);

                            awardCount++;
                        }
                    }
                    else
                    {
                        int awardCount = 0;
                        int competitionCount = CompetitionManager.GetCupCountForCountry(currentCountry);

                        for (int i = 1; i <= competitionCount; i++)
                        {
                            string cupID = CompetitionManager.GetCupID(currentCountry, i);

                            competitions[awardCount].SetCompetition(cupID);
                            competitions[awardCount].gameObject.SetActive(true);
                            awardCount++;
                        }
                    }
                }
                else
                {
                    // Single page for the current country, with leagues then cups in consecutive
                    // slots.
                    int awardCount = 0;
                    int competitionCount = CompetitionManager.GetLeagueCountForCountry(currentCountry);

                    for (int i = 1; i <= competitionCount; i++)
                    {
                        League lg = CompetitionManager.GetLeague(currentCountry, i);

                        competitions[awardCount].SetCompetition(lg._compID);
                        competitions[awardCount].gameObject.SetActive(true);
                        awardCount++;
                    }

                    competitionCount = CompetitionManager.GetCupCountForCountry(currentCountry);

                    for (int i = 1; i <= competitionCount; i++)
                    {
                        string cupID = CompetitionManager.GetCupID(currentCountry, i);

                        competitions[awardCount].SetCompetition(cupID);
                        competitions[awardCount].gameObject.SetActive(true);
                        awardCount++;
                    }
                }

                break;
            case AwardState.Outro:
                // The outro closes the panel; the code after the switch still runs, hiding the
                // buttons and starting an empty speech.
                Dismiss();

                break;
        }

        // The buttons stay hidden until the speech finishes.
        skipButton.SetActive(false);
        nextButton.SetActive(false);

        StartTickerTape();
    }

    /// <summary>
    /// Picks the speech for the current step. Only page 0 of a country step gets the country
    /// introduction, formatted with the country name. Later England pages and the outro return an
    /// empty string, so their typing finishes on the next frame and the buttons appear at once.
    /// </summary>
    string GetDisplayText()
    {
        switch (awardState)
        {
            case AwardState.Intro:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.AwardsIntro);
            case AwardState.YourCountryAwards:
                if (countryPageNum == 0)
                {
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.AwardsCountryIntro, Utils.GetCountryString(startCountry));
                }
                else
                {
                    return string.Empty;
                }
            case AwardState.OtherCountryAwards:
                if (countryPageNum == 0)
                {
                    return Utils.StringFormat(I2.Loc.ScriptLocalization.AwardsCountryIntro, Utils.GetCountryString(currentCountry));
                }
                else
                {
                    return string.Empty;
                }
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Restarts the typing from the first letter, draws the empty prefix immediately so the
    /// previous step's text is replaced at once, and starts the presenter's speaking animation.
    /// </summary>
    private void StartTickerTape()
    {
        timeOnScreen = 0f;

        UpdateDisplayedText();

        presenterAvatar.Speak(true);
    }

    /// <summary>
    /// Advances the typing every frame, including after the speech has finished, when
    /// UpdateDisplayedText keeps the text complete.
    /// </summary>
    public override void Update()
    {
        timeOnScreen += Time.deltaTime;

        UpdateDisplayedText();
    }

    /// <summary>
    /// Shows the first timeOnScreen / timeToNextLetter letters in the text's own colour and the
    /// rest in fully transparent black, so the whole line keeps its final layout while letters
    /// appear. Example: 0.3 s into a 100-letter line gives 20 visible and 80 hidden letters.
    /// </summary>
    void UpdateDisplayedText()
    {
        float lettersToShow = timeOnScreen / timeToNextLetter;
        int charCount = 0;

        if (!string.IsNullOrEmpty(displayText))
        {
            charCount = displayText.Length;
        }

        // Once every letter is shown, this branch runs on every later frame too, so SpeechFinished
        // only turns on buttons that are still hidden.
        if (lettersToShow > charCount)
        {
            lettersToShow = charCount;

            presenterAvatar.Speak(false);

            SpeechFinished();
        }

        // The cast truncates, so a partly elapsed letter stays hidden: 20.9 letters shows 20.
        int hiddenLetters = charCount - (int)lettersToShow;

        speechText.text = "<color=#" + Utils.ColorToHex(speechText.color) + ">" + displayText.Substring(0, (int)lettersToShow) + "</color><color=#00000000>" + displayText.Substring((int)lettersToShow, hiddenLetters) + "</color>";
    }

    /// <summary>
    /// Shows the skip and next buttons; the activeSelf checks leave them as they are on repeated
    /// per-frame calls.
    /// </summary>
    void SpeechFinished()
    {
        if (!skipButton.activeSelf)
        {
            skipButton.SetActive(true);
        }

        if (!nextButton.activeSelf)
        {
            nextButton.SetActive(true);
        }
    }

    /// <summary>
    /// Skip ends the whole show at once rather than moving to the next step.
    /// </summary>
    public void OnSkip()
    {
        OnDismiss();
    }

    /// <summary>
    /// Advances the show. England gets pages 0, 1 and 2 before the show moves on; other countries
    /// take one press each. After the last other country with leagues, the outro is entered, which
    /// dismisses the panel.
    /// </summary>
    public void OnNext()
    {
        switch (awardState)
        {
            case AwardState.Intro:
                countryPageNum = 0;
                SetState(AwardState.YourCountryAwards);

                break;
            case AwardState.YourCountryAwards:
                // Example: with England as the start country, two presses from page 0 show pages 1
                // and 2, and a third resets to page 0 of the first other country.
                if (startCountry == Country.England && countryPageNum < 2)
                {
                    countryPageNum++;
                    SetState(AwardState.YourCountryAwards);
                }
                else
                {
                    countryPageNum = 0;
                    SetState(AwardState.OtherCountryAwards);
                }

                break;
            case AwardState.OtherCountryAwards:
                if (currentCountry == Country.England && countryPageNum < 2)
                {
                    countryPageNum++;
                    SetState(AwardState.OtherCountryAwards);
                }
                else
                {
                    // Steps past the country just shown before searching; otherwise the loop would
                    // stop on it again.
                    currentCountry++;

                    // Keep going until a country with leagues available has been found
                    while (currentCountry != Country.Max)
                    {
                        bool validLeagueCount = CompetitionManager.GetLeagueCountForCountry(currentCountry) > 0;
                        bool skippedStartCountry = currentCountry == startCountry;

                        bool invalidCountryCheck = !validLeagueCount || skippedStartCountry;

                        if (!invalidCountryCheck)
                        {
                            break;
                        }
                        else
                        {
                            currentCountry++;
                        }
                    }

                    // End awards if we have finished all countries
                    if (currentCountry == Country.Max)
                    {
                        SetState(AwardState.Outro);
                    }
                    else
                    {
                        countryPageNum = 0;
                        SetState(AwardState.OtherCountryAwards);
                    }
                }

                break;
        }
    }

    public void OnDismiss()
    {
        Dismiss();
    }

    /// <summary>
    /// Considers players at clubs in tier 1 leagues who played at least one match and were star
    /// player at least once this season, sorted by rounded overall rating, highest first. Among the
    /// ten highest rated, the player with the most star player awards wins; a tie goes to the
    /// higher-rated player, because only a strictly greater count replaces the pick. Example:
    /// ratings 90, 88 and 87 with 3, 5 and 5 awards picks the 88 player. Returns null when no
    /// player qualifies.
    /// </summary>
    private Player GetPlayerOfTheYear()
    {
        // Starts at -1 so the first candidate, who has at least one award, always replaces it.
        int highestHighlyRated = -1;
        Player potyPlayer = null;
        List<Player> tempPlayers = DataManager.Instance.Players.FindAll(p => p.GetClub() != null && p.GetClub().GetCurrentLeague() != null && p.GetClub().GetCurrentLeague()._tier == 1 && p.GetSeasonStats() != null && p.GetSeasonStats()._matchesPlayed > 0 && p.GetSeasonStats()._starPlayer > 0).OrderByDescending(p => p.GetRoundedOverallRating()).ToList();

        // Only consider the top 10
        for (int i = 0; i < tempPlayers.Count && i < 10; i++)
        {
            int playerStarTotal = tempPlayers[i].GetSeasonStats()._starPlayer;

            if (playerStarTotal > highestHighlyRated)
            {
                potyPlayer = tempPlayers[i];
                highestHighlyRated = playerStarTotal;
            }
        }

        return potyPlayer;
    }
}
