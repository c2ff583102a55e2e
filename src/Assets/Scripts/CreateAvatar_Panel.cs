/*
 * Drives the avatar editor for one of three targets: a player, a staff member, or, when neither is
 * set, the current user. A caller picks the target with EditPlayer, EditStaff or EditUser before
 * the panel is brought in. BringIn then loads that target's avatar seed into the shared preview,
 * syncs the colour toggles and pushes the preview to every options panel. Edits from the options
 * panels come back through the Set methods, which change only the preview. OnEndEdit writes the
 * preview's seed to the target and raises the matching static event, while discarding just
 * dismisses.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateAvatar_Panel : BasePanel
{
    /// <summary>
    /// Raised by OnEndEdit after the new seed is stored; each is null-checked first, so no
    /// subscriber is required.
    /// </summary>
    public static System.Action OnPlayerAvatarChanged;
    public static System.Action OnStaffAvatarChanged;
    public static System.Action OnUserAvatarChanged;

    public Avatar _avatarPreview;
    public AvatarOptions_Panel[] _optionsPanels;

    public GameObject[] staffOnlyTabs;

    public Toggle[] _skinColorToggles;
    public Toggle[] _hairColorToggles;

    [SerializeField]
    private Toggle _facialHairToggle;

    [SerializeField]
    private GameObject _activeTab;

    [SerializeField]
    private Transform _inactiveTabContainer;

    [SerializeField]
    private Transform _activeTabContainer;

    [SerializeField]
    private Text _userName;

    [SerializeField]
    private Text _userNationality;

    /// <summary>
    /// Editing mode: each setter clears the other field, so at most one is non-null, and both null
    /// means the current user is edited.
    /// </summary>
    private Player editPlayer;
    private Staff editStaff;

    /// <summary>
    /// Moves the given tab under the active container and the previous active tab under the
    /// inactive one; passing the tab that is already active does nothing.
    /// </summary>
    public void SetActiveTab(GameObject tab)
    {
        if (tab == _activeTab)
            return;

        tab.transform.SetParent(_activeTabContainer);
        _activeTab.transform.SetParent(_inactiveTabContainer);
        _activeTab = tab;
    }

    public override void Awake()
    {
        base.Awake();

        for (int i = 0; i < _optionsPanels.Length; i++)
        {
            // Passes this panel to each options panel before any of them is shown.
            _optionsPanels[i].SetParent(this);
        }
    }

    public void EditPlayer(Player player)
    {
        editPlayer = player;
        editStaff = null;
    }

    public void EditStaff(Staff staff)
    {
        editPlayer = null;
        editStaff = staff;
    }

    public void EditUser()
    {
        editPlayer = null;
        editStaff = null;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            for (int i = 0; i < staffOnlyTabs.Length; i++)
            {
                // Staff-only tabs are hidden while a player is edited and shown for staff or the
                // user.
                staffOnlyTabs[i].SetActive(editPlayer == null);
            }

            if (editPlayer == null && editStaff == null)
            {
                // A stored avatar of 0 counts as none, so a random avatar is made with gender 0
                // and the mode value 2 that RandomizeAvatar_Pressed also uses for the user.
                if (DataManager.Instance.CurrentUser._avatar == 0)
                {
                    _avatarPreview.Randomize(0, 2);
                }
                else
                {
                    _avatarPreview.SetFromSeed(DataManager.Instance.CurrentUser._avatar);
                }

                _userName.text = DataManager.Instance.CurrentUser._firstName + " " + DataManager.Instance.CurrentUser._lastName;
                _userNationality.text = DataManager.Instance.CurrentUser._nationality;
            }
            else
            {
                if (editPlayer != null)
                {
                    _avatarPreview.SetFromSeed(editPlayer._avatarID);
                    // Kit colours 1 and 2 are applied after the seed, so the player is shown in
                    // their own kit.
                    _avatarPreview.SetPlayerClothes(1, editPlayer.GetKitColor(1), editPlayer.GetKitColor(2));

                    _userName.text = editPlayer.PlayerName;
                    _userNationality.text = I2.Loc.LocalizationManager.GetTranslation(editPlayer.Nationality);
                }
                else
                {
                    _avatarPreview.SetFromSeed(editStaff._avatarID);

                    _userName.text = editStaff.Name;
                    _userNationality.text = I2.Loc.LocalizationManager.GetTranslation(editStaff.Nationality);
                }
            }

            // The modulo keeps the index inside the toggle array: a skin colour ID of 7 with 5
            // toggles selects toggle 2.
            _skinColorToggles[_avatarPreview._skinColorID % _skinColorToggles.Length].isOn = true;
            _hairColorToggles[_avatarPreview._hairColorID % _hairColorToggles.Length].isOn = true;

            for (int i = 0; i < _optionsPanels.Length; i++)
            {
                _optionsPanels[i].UpdateAppearance(_avatarPreview);

                // Only the first options panel's content starts visible; panels without content
                // are skipped.
                if (_optionsPanels[i].panelContent != null)
                {
                    _optionsPanels[i].panelContent.SetActive(i == 0);
                }
            }

            // Facial hair is selectable only for gender 0; FacialHairOptions_Panel likewise shows
            // no previews for gender 1.
            _facialHairToggle.enabled = _avatarPreview._genderID == 0;

            if (editPlayer != null || editStaff != null)
            {
                // For a player or staff member the first tab is forced on, and then each panel
                // handles its toggle state.
                _optionsPanels[0]._panelTab.isOn = true;

                for (int i = 0; i < _optionsPanels.Length; i++)
                {
                    _optionsPanels[i].TogglePressed();
                }
            }
        }
    }

    public override void BringInCompleteEvent()
    {
        base.BringInCompleteEvent();

        // Repeats the appearance refresh and the first-panel-only visibility once bring-in
        // finishes, whether or not the manager started it.
        for (int i = 0; i < _optionsPanels.Length; i++)
        {
            _optionsPanels[i].UpdateAppearance(_avatarPreview);

            if (_optionsPanels[i].panelContent != null)
            {
                _optionsPanels[i].panelContent.SetActive(i == 0);
            }
        }
    }

    public void RandomizeAvatar_Pressed()
    {
        // The second Randomize argument follows the target (0 player, 1 staff, 2 user), and the
        // current gender is kept; a player's kit is reapplied afterwards.
        if (editPlayer != null)
        {
            _avatarPreview.Randomize(_avatarPreview._genderID, 0);
            _avatarPreview.SetPlayerClothes(1, editPlayer.GetKitColor(1), editPlayer.GetKitColor(2));
        }
        else if (editStaff != null)
        {
            _avatarPreview.Randomize(_avatarPreview._genderID, 1);
        }
        else
        {
            _avatarPreview.Randomize(_avatarPreview._genderID, 2);
        }

        _skinColorToggles[_avatarPreview._skinColorID % _skinColorToggles.Length].isOn = true;
        _hairColorToggles[_avatarPreview._hairColorID % _hairColorToggles.Length].isOn = true;

        for (int i = 0; i < _optionsPanels.Length; i++)
        {
            _optionsPanels[i].UpdateAppearance(_avatarPreview);
        }

        _facialHairToggle.enabled = _avatarPreview._genderID == 0;
    }

    public int GetAvatarID()
    {
        return _avatarPreview.GetSeed();
    }

    public void SetGender(int index)
    {
        _avatarPreview.SetGender(index);

        _facialHairToggle.enabled = _avatarPreview._genderID == 0;
    }

    public void SetFace(int index)
    {
        // Indices above 16 select age 1: index 20 gives age 1 and face 20 % 16 = 4, index 16 gives
        // age 0 and face 0, and index 5 gives age 0 and face 5.
        if (index > 16)
        {
            _avatarPreview.SetAge(1);
        }
        else
        {
            _avatarPreview.SetAge(0);
        }

        _avatarPreview.SetFace(index % 16);
    }

    public void SetFacialHair(int index)
    {
        _avatarPreview.SetFacialHair(index);
    }

    public void SetHair(int index)
    {
        _avatarPreview.SetHair(index);
    }

    public void SetAccessory(int index)
    {
        _avatarPreview.SetAccessory(index);
    }

    public void SetClothing(int index)
    {

    }

    public void SetSkinColor(int index)
    {
        _avatarPreview.SetSkinColor(index);

        // Both colours are re-read from the preview's stored IDs and sent to every panel, so
        // previews that use hair colour stay correct when only the skin changes.
        for (int i = 0; i < _optionsPanels.Length; i++)
        {
            _optionsPanels[i].UpdateColor(AvatarManager.GetSkinColor(_avatarPreview._skinColorID), AvatarManager.GetHairColor(_avatarPreview._hairColorID));
        }
    }

    public void SetHairColor(int index)
    {
        _avatarPreview.SetHairColor(index);

        for (int i = 0; i < _optionsPanels.Length; i++)
        {
            _optionsPanels[i].UpdateColor(AvatarManager.GetSkinColor(_avatarPreview._skinColorID), AvatarManager.GetHairColor(_avatarPreview._hairColorID));
        }
    }

    public void SetClothes(int index)
    {
        _avatarPreview.SetClothes(index);
    }

    public void OnEndEdit()
    {
        if (editPlayer != null)
        {
            // The seed holds the whole avatar. It is written back only here, so preview edits
            // reach the target only on confirm.
            editPlayer._avatarID = _avatarPreview.GetSeed();

            if (OnPlayerAvatarChanged != null)
            {
                OnPlayerAvatarChanged();
            }
        }
        else if (editStaff != null)
        {
            editStaff._avatarID = _avatarPreview.GetSeed();

            if (OnStaffAvatarChanged != null)
            {
                OnStaffAvatarChanged();
            }
        }
        else
        {
            DataManager.Instance.CurrentUser.SetAvatarID(_avatarPreview.GetSeed());

            if (OnUserAvatarChanged != null)
            {
                OnUserAvatarChanged();
            }
        }

        Dismiss();
    }

    /// <summary>
    /// Leaves the target untouched, since only OnEndEdit writes the seed back.
    /// </summary>
    public void OnDiscardCHanges()
    {
        Dismiss();
    }
}
