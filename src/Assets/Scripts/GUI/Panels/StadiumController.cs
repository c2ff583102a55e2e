/*
 * Switches the stadium scene's models so that at most one stadium model and one seating model are
 * active, and shows or hides a scaffold for each construction type. It remembers the real levels
 * taken from the user's club, so a preview of the next rank can be shown and later undone by
 * ResetActiveDisplay or ResetDisplays.
 */
using UnityEngine;

// Shows the club's stadium, seating and facility models at their levels, with scaffolding over what is being built,
// and previews the next stadium rank or a seating level.
public class StadiumController : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _stadiumModels;
    [SerializeField]
    private GameObject[] _seatingModels;
    // indexed by ConstructionType
    [SerializeField]
    private GameObject[] _constructionSites;

    private int _stadiumLevel;
    private int _seatingLevel;

    void Start()
    {
        ResetDisplays();
    }

    public void SetStadiumLevel(int stadiumTierIndex, int seatingTierIndex)
    {
        _stadiumLevel = stadiumTierIndex;
        _seatingLevel = seatingTierIndex;
        ShowLevels(_stadiumLevel, _seatingLevel);
    }

    public void SetSeatingLevel(int seatingTierIndex)
    {
        _seatingLevel = seatingTierIndex;
        ShowLevels(_stadiumLevel, _seatingLevel);
    }

    public void PreviewNextRank()
    {
        // Previews the next rank, capped at the last model, with the lowest seating; the stored
        // levels are left untouched.
        ShowLevels(Mathf.Min(_stadiumLevel + 1, _stadiumModels.Length - 1), 0);
    }

    public void ResetActiveDisplay(bool preview)
    {
        if (!preview)
        {
            ShowLevels(_stadiumLevel, _seatingLevel);
        }
    }

    // back to the club's real levels
    public void ResetDisplays()
    {
        Club myClub = GameController.Instance.GetMyClub();
        if (myClub != null)
        {
            // Club tiers start at 1 and model indices start at 0, so tier 3 shows index 2.
            SetStadiumLevel(myClub.GetStadiumTier() - 1, myClub.GetSeatingTier() - 1);
        }
    }

    public void EnableConstruction(ConstructionType type)
    {
        SetConstruction(type, true);
    }

    public void DisableConstruction(ConstructionType type)
    {
        SetConstruction(type, false);
    }

    private void SetConstruction(ConstructionType type, bool active)
    {
        // Types beyond the end of the array have no scaffold and are ignored.
        if ((int)type < _constructionSites.Length)
        {
            _constructionSites[(int)type].SetActive(active);
        }
    }

    private void ShowLevels(int stadiumLevel, int seatingLevel)
    {
        for (int i = 0; i < _stadiumModels.Length; i++)
        {
            // A level out of range, such as -1 from tier 0, leaves every model hidden.
            _stadiumModels[i].SetActive(i == stadiumLevel);
        }
        for (int i = 0; i < _seatingModels.Length; i++)
        {
            _seatingModels[i].SetActive(i == seatingLevel);
        }
    }
}
