/*
 * Runs a two-page club-creation wizard. Page one reads the club and ground names, and page two
 * commits the badge, while kit style, country and two RGB kit colours are set through setters that
 * refresh the kit and badge previews. Choices collect in a ClubCreationData object, which BringIn
 * recreates when the panel manager opens the panel. Apply and Back move _currentPage forward and
 * back. Apply on page two calls Create, which takes over the weakest bottom-league club of the
 * chosen country, overwrites its identity, levels, fanbase, finances, roster and staff, and passes
 * it to the orientation panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using I2.Loc;

public class ClubCreation_Panel : BasePanel
{
    /// <summary>
    /// Holds the picks until Create copies them onto a club. kitStyle is 1-based, to match
    /// SetKitStyle.
    /// </summary>
    public class ClubCreationData
    {
        public Country country = Country.England;
        public string clubName = string.Empty;
        public string groundName = string.Empty;
        public Color kitColor1 = Color.red;
        public Color kitColor2 = Color.white;
        public int kitStyle = 1; 
    }

    /// <summary>
    /// Null until BringIn runs with calledByManager true, so every setter, colour update and Create
    /// needs that call first.
    /// </summary>
    ClubCreationData club;

    public InputField _clubName;
    public InputField _stadiumName;
    public ToggleGroup _countrySelect;
    public ToggleGroup _kitSelect;
    public Slider _primaryRed;
    public Slider _primaryGreen;
    public Slider _primaryBlue;
    public Image _primaryPreview;
    public Slider _secondaryRed;
    public Slider _secondaryGreen;
    public Slider _secondaryBlue;
    public Image _secondaryPreview;
    public KitColorer[] _kitPreviews;
    public KitColorer[] _kitToggles;

    /// <summary>
    /// Badge index from SetBadge. Apply on page two writes it to the current user's _clubBadge.
    /// </summary>
    int selectedBadge;
    public ClubBadge[] _badgePreviews;
    public ClubBadge _selectedBadgePreview;

    public BasePanel[] _pages;
    public OrientationSelectPanel _orientationSelection;

    /// <summary>
    /// Wizard page, counted from 1. Apply raises it on every call, and Back lowers it but never
    /// below 1.
    /// </summary>
    private int _currentPage = 1;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        // State is reset only when the panel manager opens the panel. Other BringIn calls keep the
        // picks made so far.
        if (calledByManager == true)
        {
            club = new ClubCreationData();
            _currentPage = 1;

            club.clubName = string.Empty;
            club.country = Country.England;
            club.groundName = string.Empty;
            club.kitStyle = 1;
            club.kitColor1 = Color.red;
            club.kitColor2 = Color.white;

            // Sliders are set to match the default kit colours, red (1,0,0) and white (1,1,1), so
            // the UpdatePrimary and UpdateSecondary calls below redraw every preview from these
            // values.
            _primaryRed.value = 1;
            _primaryGreen.value = 0;
            _primaryBlue.value = 0;

            _secondaryRed.value = 1;
            _secondaryGreen.value = 1;
            _secondaryBlue.value = 1;

            UpdatePrimary();
            UpdateSecondary();
        }
    }

    public override void Update()
    {
        // Escape is ignored while the panel is transitioning, so one key press cannot start a
        // second page change mid-animation.
        if(IsTransitioning() == false)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Back();
            }
        }
    }

    public void SetKitStyle(int index)
    {
        Debug.Log("Kit style set to: " + index);
        club.kitStyle = index;

        // Hides every kit preview so that only the selected style stays visible.
        for(int i = 0; i < _kitPreviews.Length; i++)
        {
            if(_kitPreviews[i].gameObject.activeSelf == true)
            {
                _kitPreviews[i].gameObject.SetActive(false);
            }
        }
        // Styles are 1-based: style 1 shows _kitPreviews[0], and style 3 shows _kitPreviews[2].
        _kitPreviews[index-1].gameObject.SetActive(true);
    }

    public void SetBadge(int index)
    {
        selectedBadge = index;
        // Redraws the large badge preview in the current kit colours, so it matches the badge
        // list.
        _selectedBadgePreview.SetBadge(index, club.kitColor1, club.kitColor2);
    }

    public void SetCountry(int index)
    {
        // Maps 1-based toggle indices to countries, for example 1 to England and 14 to US. Any
        // other index leaves the country unchanged.
        switch(index)
        {
            case 1:
                club.country = Country.England;
                break;
            case 2:
                club.country = Country.France;
                break;
            case 3:
                club.country = Country.Germany;
                break;
            case 4:
                club.country = Country.Italy;
                break;
            case 5:
                club.country = Country.Spain;
                break;
            case 6:
                club.country = Country.Portugal;
                break;
            case 7:
                club.country = Country.Netherlands;
                break;
            case 8:
                club.country = Country.Turkey;
                break;
            case 9:
                club.country = Country.Russia;
                break;
            case 10:
                club.country = Country.Scotland;
                break;
            case 11:
                club.country = Country.Brazil;
                break;
            case 12:
                club.country = Country.Argentina;
                break;
            case 13:
                club.country = Country.Mexico;
                break;
            case 14:
                club.country = Country.US;
                break;
        }
    }

    public void UpdatePrimary()
    {
        // Each slider value is used directly as a Unity colour channel, which Unity reads in the
        // range 0 to 1.
        club.kitColor1 = new Color(_primaryRed.value, _primaryGreen.value, _primaryBlue.value);
        _primaryPreview.color = club.kitColor1;

        // _kitPreviews and _kitToggles are walked with the same index, so _kitToggles needs at
        // least as many entries as _kitPreviews.
        for (int i = 0; i < _kitPreviews.Length; i++)
        {
            _kitPreviews[i].SetColors(club.kitColor1, club.kitColor2);
            _kitToggles[i].SetColors(club.kitColor1, club.kitColor2);
        }

        _selectedBadgePreview.SetBadge(selectedBadge, club.kitColor1, club.kitColor2);
        for (int i = 0; i < _badgePreviews.Length; i++)
        {
            // Badge preview i is drawn as badge i, so the order of the array fixes the badge index
            // that each preview shows.
            _badgePreviews[i].SetBadge(i, club.kitColor1, club.kitColor2);
        }
    }

    public void UpdateSecondary()
    {
        // Mirrors UpdatePrimary for the second colour. Both write both colours to every preview,
        // so the previews always show the current pair.
        club.kitColor2 = new Color(_secondaryRed.value, _secondaryGreen.value, _secondaryBlue.value);
        _secondaryPreview.color = club.kitColor2;

        for (int i = 0; i < _kitPreviews.Length; i++)
        {
            _kitPreviews[i].SetColors(club.kitColor1, club.kitColor2);
            _kitToggles[i].SetColors(club.kitColor1, club.kitColor2);
        }

        _selectedBadgePreview.SetBadge(selectedBadge, club.kitColor1, club.kitColor2);
        for (int i = 0; i < _badgePreviews.Length; i++)
        {
            _badgePreviews[i].SetBadge(i, club.kitColor1, club.kitColor2);
        }
    }

    public void Apply()
    {
        // Page 1 stores the names and brings in _pages[1]. Page 2 saves the badge to the current
        // user and calls Create. Other pages only advance the counter.
        switch (_currentPage)
        {
            case (1):
                club.clubName = _clubName.text;
                club.groundName = _stadiumName.text;
                _pages[1].BringIn();
                break;
            case (2):
                DataManager.Instance.CurrentUser._clubBadge = selectedBadge;
                Create();
                break;
        }
        // Runs after either case, so one Apply from page 1 leaves _currentPage at 2.
        _currentPage++;
    }

    public void Back()
    {
        // Page 1 goes back to the previous panel in the parent group. Page 2 brings _pages[0] back
        // in. Example: Apply from page 1 makes it 2, then Back shows _pages[0] and returns it to
        // 1.
        switch (_currentPage)
        {
            case (1):
                m_parentGroup.PreviousPanel();
                break;
            case (2):
                _pages[0].BringIn();
                break;
        }
        if(_currentPage > 1)
        {
            _currentPage--;
        }
    }

    public void Create()
    {
        Club newClub = null;

        // No new club is made. The existing club whose ID GetCustomClubID picks for the chosen
        // country is found and overwritten with the player's choices.
        newClub = DataManager.Instance.Clubs.Find(c => c.ClubID == GetCustomClubID(club.country));
        newClub.ClubName = club.clubName;
        newClub.Ground = club.groundName;
        // The 1-based style index is stored as an sbyte.
        newClub.KitStyle = (sbyte)club.kitStyle;
        // Kit colours are kept on the club as hex strings built by Utils.ColorToHex.
        newClub.Color1 = Utils.ColorToHex(club.kitColor1);
        newClub.Color2 = Utils.ColorToHex(club.kitColor2);
        newClub.SetStadiumTier(1, 1);
        newClub.FacilitiesLevel = 1;
        newClub.TrainingLevel = 1;
        newClub.YouthLevel = 1;
        newClub.FitnessLevel = 1;
        newClub.MedicalLevel = 1;
        newClub.Fanbase = 100000;

        // Replaces the 100000 default with a per-country fanbase, for example England 50000,
        // Portugal 75000 and US 400000. The default stays only for a Country value not listed.
        switch (club.country)
        {
            case Country.England:
                newClub.Fanbase = 50000;
                break;
            case Country.France:
                newClub.Fanbase = 150000;
                break;
            case Country.Germany:
                newClub.Fanbase = 150000;
                break;
            case Country.Italy:
                newClub.Fanbase = 150000;
                break;
            case Country.Spain:
                newClub.Fanbase = 150000;
                break;
            case Country.Argentina:
                newClub.Fanbase = 200000;
                break;
            case Country.Brazil:
                newClub.Fanbase = 100000;
                break;
            case Country.Mexico:
                newClub.Fanbase = 100000;
                break;
            case Country.Netherlands:
                newClub.Fanbase = 200000;
                break;
            case Country.Portugal:
                newClub.Fanbase = 75000;
                break;
            case Country.Russia:
                newClub.Fanbase = 150000;
                break;
            case Country.Turkey:
                newClub.Fanbase = 150000;
                break;
            case Country.Scotland:
                newClub.Fanbase = 50000;
                break;
            case Country.US:
                newClub.Fanbase = 400000;
                break;
        }

        // The balance is cleared and budgets are recalculated after name, kit, levels and fanbase
        // are set. The stadium tier and levels changed in the switch below come after this step.
        newClub._financeController.ClearBalance();
        newClub._financeController.CalculateBudgets();

        // Each country overrides the stadium tier and levels and rerolls the squad with its own
        // pair of RandomizeRoster arguments. For example, England uses tier (1,2) and (51,56),
        // while France uses tier (2,1), FacilitiesLevel 2 and (52,60).
        switch (club.country)
        {
            case Country.England:
                newClub.SetStadiumTier(1, 2);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(51, 56);
                break;
            case Country.France:
                newClub.SetStadiumTier(2, 1);
                newClub.FacilitiesLevel = 2;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(52, 60);
                break;
            case Country.Germany:
                newClub.SetStadiumTier(1, 3);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(52, 60);
                break;
            case Country.Italy:
                newClub.SetStadiumTier(1, 3);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(52, 60);
                break;
            case Country.Spain:
                newClub.SetStadiumTier(1, 3);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(52, 60);
                break;
            case Country.Argentina:
                newClub.SetStadiumTier(1, 1);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(64, 69);
                break;
            case Country.Brazil:
                newClub.SetStadiumTier(1, 1);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(64, 69);
                break;
            case Country.Mexico:
                newClub.SetStadiumTier(1, 1);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(64, 69);
                break;
            case Country.Netherlands:
                newClub.SetStadiumTier(1, 1);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(64, 69);
                break;
            case Country.Portugal:
                newClub.SetStadiumTier(1, 1);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(64, 69);
                break;
            case Country.Russia:
                newClub.SetStadiumTier(1, 1);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(60, 66);
                break;
            case Country.Turkey:
                newClub.SetStadiumTier(1, 1);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(64, 69);
                break;
            case Country.Scotland:
                newClub.SetStadiumTier(1, 1);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(60, 65);
                break;
            case Country.US:
                newClub.SetStadiumTier(1, 1);
                newClub.FacilitiesLevel = 1;
                newClub.TrainingLevel = 1;
                newClub.YouthLevel = 1;
                newClub._squadController.RandomizeRoster(64, 69);
                break;
        }
		
        // Fires the club's current Manager, AssistantManager and Coach, each with all three flags
        // false, before the club is handed on.
        newClub._staffController.Fire(newClub._staffController.GetStaffMember(StaffType.Manager), false, false, false);
        newClub._staffController.Fire(newClub._staffController.GetStaffMember(StaffType.AssistantManager), false, false, false);
        newClub._staffController.Fire(newClub._staffController.GetStaffMember(StaffType.Coach), false, false, false);
        // The orientation panel receives the rebuilt club, flagged as custom, and becomes the next
        // panel shown.
        _orientationSelection.myClub = newClub;
        _orientationSelection.customClub = true;
        _orientationSelection.BringIn();
    }

    public static int GetCustomClubID(Club club)
    {
        // Uses the club's own country, so a club maps to the same ID that Create would take over
        // for that country.
        return GetCustomClubID(club.Country);
    }

    public static int GetCustomClubID(Country country)
    {
        // Keeps only clubs of the country that have a current league, so the GetCurrentLeague
        // calls below always have a league to query.
        var clubs = DataManager.Instance.Clubs.FindAll(c => c.Country == country && c.GetCurrentLeague() != null);
		
		clubs = clubs.FindAll(c => c.GetCurrentLeague().IsBottomLeague());
        var worstRating = clubs.Min(p => p.GetClubRating());
        // If several clubs share the lowest rating, the first in DataManager.Instance.Clubs order
        // wins.
        Club club = clubs.FirstOrDefault(c => c.GetClubRating() == worstRating);
        if (club != null)
        {
            return club.ClubID;
        }

        // -1 signals that no club was found.
        return -1;
    }
}
