/*
 * A popup panel that edits one name at a time: a club's name or ground, a player's or staff
 * member's name, a competition's name, or the current user's first or last name. Each Set method
 * picks the target and clears the others. BringIn then shows either a single text field or the
 * initial-and-surname pair, filled from the target. OnEndEdit writes the edited text back, fires
 * the matching static event and dismisses the panel. A Set call has to come before BringIn,
 * because BringIn and OnEndEdit only read the stored target.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TextEntryPopUp : BasePanel
{
    public Text promptText;
    public InputField inputField;

    /// <summary>
    /// Static events invoked by OnEndEdit after the matching value is written. Each one is
    /// null-checked before it is invoked, so having no subscribers is harmless.
    /// </summary>
    public static Action OnTeamNameChanged;
    public static Action OnGroundNameChanged;
    public static Action OnPlayerNameChanged;
    public static Action OnStaffNameChanged;
    public static Action OnCompetitionNameChanged;
    public static Action OnYourNameChanged;

    public InputField inputFieldInitial;
    public InputField inputFieldSurname;
    public GameObject singleNameObj;
    public GameObject multiNameObj;

    /// <summary>
    /// At most one of these targets or competitionID is non-null at a time. BringIn and OnEndEdit
    /// test them in the order club, player, staff, competition, and fall back to the current user
    /// when all are null.
    /// </summary>
    Club editClub;
    Player editPlayer;
    Staff editStaff;

    string competitionID;

    /// <summary>
    /// For a club, true edits ClubName and false edits Ground. For the user, true edits the last
    /// name and false the first name. The player, staff and competition setters always set it to
    /// true.
    /// </summary>
    bool editMainName;

    public void SetClub(Club club, bool mainName)
    {
        editClub = club;
        editPlayer = null;
        editStaff = null;
        competitionID = null;

        editMainName = mainName;
    }

    public void SetPlayer(Player player)
    {
        editClub = null;
        editPlayer = player;
        editStaff = null;
        competitionID = null;

        editMainName = true;
    }

    /// <summary>
    /// Overload of SetPlayer that targets a Staff member; the compiler picks it by the argument's
    /// type.
    /// </summary>
    public void SetPlayer(Staff staff)
    {
        editClub = null;
        editPlayer = null;
        editStaff = staff;
        competitionID = null;

        editMainName = true;
    }

    public void SetCompetition(string compID)
    {
        editClub = null;
        editPlayer = null;
        editStaff = null;

        competitionID = compID;

        editMainName = true;
    }

    /// <summary>
    /// Leaves every target null, so BringIn and OnEndEdit take their final user branch.
    /// </summary>
    public void SetUserName(bool surname)
    {
        editClub = null;
        editPlayer = null;
        editStaff = null;
        competitionID = null;

        editMainName = surname;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // The fields are only refilled when the manager brings the panel in; otherwise they keep
        // their current text.
        if (calledByManager) 
        {
            if (editClub != null)
            {
                singleNameObj.SetActive(true);
                multiNameObj.SetActive(false);

                if (inputField != null) 
                {
                    if (editMainName)
                    {
                        inputField.text = editClub.ClubName;
                    }
                    else 
                    {
                        inputField.text = editClub.Ground;
                    }
                }
            }
            else if (editPlayer != null) 
            {
                singleNameObj.SetActive(false);
                multiNameObj.SetActive(true);

                if (inputField != null)
                {
                    // Names are stored as initial, dot, surname and split at the first dot. For
                    // example, "J.Smith" gives dotIndex 1, initial "J" and surname "Smith".
                    // "A.B.C" gives "A" and "B.C".
                    int dotIndex = editPlayer.PlayerName.IndexOf('.');

                    if (dotIndex >= 0)
                    {
                        inputFieldInitial.text = editPlayer.PlayerName.Substring(0, dotIndex);
                        inputFieldSurname.text = editPlayer.PlayerName.Substring(dotIndex + 1, editPlayer.PlayerName.Length - (dotIndex + 1));
                    }
                    else 
                    {
                        // With no dot, the whole name is treated as the surname.
                        inputFieldInitial.text = string.Empty;
                        inputFieldSurname.text = editPlayer.PlayerName;
                    }
                }
            }
            else if (editStaff != null)
            {
                singleNameObj.SetActive(false);
                multiNameObj.SetActive(true);

                if (inputField != null)
                {
                    // Same split as for players, applied to the staff member's Name.
                    int dotIndex = editStaff.Name.IndexOf('.');

                    if (dotIndex >= 0)
                    {
                        inputFieldInitial.text = editStaff.Name.Substring(0, dotIndex);
                        inputFieldSurname.text = editStaff.Name.Substring(dotIndex + 1, editStaff.Name.Length - (dotIndex + 1));
                    }
                    else
                    {
                        inputFieldInitial.text = string.Empty;
                        inputFieldSurname.text = editStaff.Name;
                    }
                }
            }
            else if (competitionID != null)
            {
                singleNameObj.SetActive(true);
                multiNameObj.SetActive(false);

                if (inputField != null)
                {
                    // The competition name is looked up by ID through CompetitionManager rather
                    // than held on this panel.
                    inputField.text = CompetitionManager.GetCompetitionName(competitionID);
                }
            }
            else
            {
                singleNameObj.SetActive(true);
                multiNameObj.SetActive(false);

                if (inputField != null)
                {
                    if (editMainName)
                    {
                        inputField.text = DataManager.Instance.CurrentUser._lastName;
                    }
                    else
                    {
                        inputField.text = DataManager.Instance.CurrentUser._firstName;
                    }
                }
            }
        }
    }

    public void OnEndEdit()
    {
        if (inputField != null)
        {
            if (editClub != null)
            {
                if (editMainName)
                {
                    editClub.ClubName = inputField.text;

                    if (OnTeamNameChanged != null)
                    {
                        OnTeamNameChanged.Invoke();
                    }
                }
                else
                {
                    editClub.Ground = inputField.text;

                    if (OnGroundNameChanged != null)
                    {
                        OnGroundNameChanged.Invoke();
                    }
                }
            }
            else if (editPlayer != null)
            {
                // Both parts must be non-empty. Otherwise the method returns before Dismiss, so
                // the panel stays open and the name is unchanged. Initial "J" and surname "Smith"
                // are joined as "J.Smith", which BringIn splits back the same way.
                if (inputFieldInitial.text.Length > 0 && inputFieldSurname.text.Length > 0)
                {
                    editPlayer.PlayerName = inputFieldInitial.text + "." + inputFieldSurname.text;

                    if (OnPlayerNameChanged != null)
                    {
                        OnPlayerNameChanged.Invoke();
                    }
                }
                else 
                {
                    return;
                }
            }
            else if (editStaff != null)
            {
                if (inputFieldInitial.text.Length > 0 && inputFieldSurname.text.Length > 0)
                {
                    editStaff.Name = inputFieldInitial.text + "." + inputFieldSurname.text;

                    if (OnStaffNameChanged != null)
                    {
                        OnStaffNameChanged.Invoke();
                    }
                }
                else
                {
                    return;
                }
            }
            else if (competitionID != null)
            {
                // Writes the new name back by ID through CompetitionManager.
                CompetitionManager.SetCompetitionName(competitionID, inputField.text);

                if (OnCompetitionNameChanged != null)
                {
                    OnCompetitionNameChanged.Invoke();
                }
            }
            else
            {
                // Same user branch as in BringIn: editMainName selects the last name, otherwise
                // the first name. Both cases raise OnYourNameChanged.
                if (editMainName)
                {
                    DataManager.Instance.CurrentUser._lastName = inputField.text;

                    if (OnYourNameChanged != null)
                    {
                        OnYourNameChanged.Invoke();
                    }
                }
                else
                {
                    DataManager.Instance.CurrentUser._firstName = inputField.text;

                    if (OnYourNameChanged != null)
                    {
                        OnYourNameChanged.Invoke();
                    }
                }
            }
        }

        // Reached after every write and also when inputField is null. Only the empty initial or
        // surname returns skip it.
        Dismiss();
    }
}
