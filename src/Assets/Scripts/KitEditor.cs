/*
 * Panel for editing a club's kit colours and style. SetEditClub must be called before the panel is
 * brought in, because SetUpColours copies the club's hex colours and style into a ClubCreationData
 * working copy and sets the RGB sliders from them. UpdatePrimary and UpdateSecondary recolour
 * every kit preview and toggle, and write the new hex straight into the club so the badge preview
 * follows. Apply commits the style and colours and raises OnKitChanged. Back restores the colours
 * saved when the panel opened.
 */
using UnityEngine;
using UnityEngine.UI;

public class KitEditor : BasePanel
{
    /// <summary>
    /// Apply raises this after the kit values are written to the club. Because it is static,
    /// listeners need no reference to this panel.
    /// </summary>
    public static System.Action OnKitChanged;

    public Slider _primaryRed;
    public Slider _primaryGreen;
    public Slider _primaryBlue;

    public Image _primaryPreview;

    public Slider _secondaryRed;
    public Slider _secondaryGreen;
    public Slider _secondaryBlue;

    public Image _secondaryPreview;

    public ClubBadge _selectedBadgePreview;

    public KitColorer[] _kitPreviews;
    public KitColorer[] _kitToggles;

    /// <summary>
    /// Working copy of the kit being edited. startKitCol1 and startKitCol2 keep the opening colours
    /// for Back.
    /// </summary>
    public class ClubCreationData
    {
        public Color startKitCol1 = Color.red;
        public Color startKitCol2 = Color.white;
        public Color kitColor1 = Color.red;
        public Color kitColor2 = Color.white;
        public int kitStyle = 1;
    }

    private ClubCreationData club;
    private Club editClub;
    /// <summary>
    /// Stays false until SetUpColours has filled club. The Update methods check it, so calling
    /// UpdatePrimary or UpdateSecondary first still builds the working copy.
    /// </summary>
    private bool initialised = false;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            initialised = false;

            SetUpColours();
            UpdatePrimary();
            UpdateSecondary();
        }
    }

    private void SetUpColours()
    {
        club = new ClubCreationData();
        
        club.kitStyle = editClub.KitStyle;

        club.startKitCol1 = Utils.HexToColor(editClub.Color1);
        club.kitColor1 = Utils.HexToColor(editClub.Color1);

        club.startKitCol2 = Utils.HexToColor(editClub.Color2);
        club.kitColor2 = Utils.HexToColor(editClub.Color2);

        _selectedBadgePreview.SetBadge(editClub);

        _primaryRed.value = club.kitColor1.r;
        _primaryGreen.value = club.kitColor1.g;
        _primaryBlue.value = club.kitColor1.b;

        Debug.Log(editClub.ClubName + ", editClub.Color1 = " + editClub.Color1 + ", club.kitColor1 = " + club.kitColor1.ToString());

        _secondaryRed.value = club.kitColor2.r;
        _secondaryGreen.value = club.kitColor2.g;
        _secondaryBlue.value = club.kitColor2.b;

        Debug.Log(editClub.ClubName + ", editClub.Color2 = " + editClub.Color2 + ", club.kitColor2 = " + club.kitColor2.ToString());


        initialised = true;
    }

    public override void Update()
    {
        // Escape acts like the Back button while no transition is running.
        if (!IsTransitioning() && Input.GetKeyUp(KeyCode.Escape))
        {
            Back();
        }
    }

    public override void Dismiss()
    {
        base.Dismiss();

        initialised = false;
    }

    public void SetEditClub(Club club)
    {
        editClub = club;
    }

    public void SetKitStyle(int index)
    {
        Debug.Log("Kit style set to: " + index);

        club.kitStyle = index;

        for (int i = 0; i < _kitPreviews.Length; i++)
        {
            if (_kitPreviews[i].gameObject.activeSelf)
            {
                _kitPreviews[i].gameObject.SetActive(false);
            }
        }

        // Styles are numbered from 1, so style 1 shows _kitPreviews[0].
        _kitPreviews[index - 1].gameObject.SetActive(true);
    }

    public void UpdatePrimary()
    {
        if (!initialised)
        {
            SetUpColours();
        }

        club.kitColor1 = new Color(_primaryRed.value, _primaryGreen.value, _primaryBlue.value);

        _primaryPreview.color = club.kitColor1;

        // _kitToggles is read with the same index, so it is expected to be at least as long as
        // _kitPreviews.
        for (int i = 0; i < _kitPreviews.Length; i++)
        {
            _kitPreviews[i].SetColors(club.kitColor1, club.kitColor2);
            _kitToggles[i].SetColors(club.kitColor1, club.kitColor2);
        }

        editClub.Color1 = Utils.ColorToHex(club.kitColor1);

        _selectedBadgePreview.SetBadge(editClub);
    }

    public void UpdateSecondary()
    {
        if (!initialised)
        {
            SetUpColours();
        }

        club.kitColor2 = new Color(_secondaryRed.value, _secondaryGreen.value, _secondaryBlue.value);

        _secondaryPreview.color = club.kitColor2;

        for (int i = 0; i < _kitPreviews.Length; i++)
        {
            _kitPreviews[i].SetColors(club.kitColor1, club.kitColor2);
            _kitToggles[i].SetColors(club.kitColor1, club.kitColor2);
        }

        editClub.Color2 = Utils.ColorToHex(club.kitColor2);

        _selectedBadgePreview.SetBadge(editClub);
    }

    public void Apply()
    {
        editClub.KitStyle = (sbyte)club.kitStyle;
        editClub.Color1 = Utils.ColorToHex(club.kitColor1);
        editClub.Color2 = Utils.ColorToHex(club.kitColor2);

        if (OnKitChanged != null)
        {
            OnKitChanged();
        }

        DismissPanel();
    }

    public void Back()
    {
        // Undoes the colour writes that UpdatePrimary and UpdateSecondary made live, returning
        // editClub to the colours read at set-up.
        editClub.Color1 = Utils.ColorToHex(club.startKitCol1);
        editClub.Color2 = Utils.ColorToHex(club.startKitCol2);

        DismissPanel();
    }

    public void DismissPanel()
    {
        Dismiss();
    }
}
