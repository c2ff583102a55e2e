/*
 * SetStaff must be called before the manager brings the panel in. BringIn fills the dropdown once
 * with every formation in enum order, so an option's index equals its FormationID, and then
 * selects the staff member's current formation. OnConfirm applies the choice or not, shows the
 * matching ticker message, refreshes the optional data card and dismisses the popup.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine.UI;

// Lets the user tell the manager or coach which formation to play. A staff member of personality 5
// refuses, as he refuses to adopt a playing style; the others take it, at a cost to their morale.
public class ForceTacticsPopUp : BasePanel
{
    public Avatar _avatar;
    public Text _nameText;
    public Text _currentFormationText;
    public Dropdown _formationDropdown;

    private Staff _staff;
    private StaffDataCard _staffCard;

    public void SetStaff(Staff staff, StaffDataCard card = null)
    {
        _staff = staff;
        _staffCard = card;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            // The dropdown is filled only on its first showing, and its options persist between
            // showings.
            if (_formationDropdown.options.Count == 0)
            {
                List<string> formations = new List<string>();
                for (int i = 0; i < (int)FormationID.Count; i++)
                {
                    formations.Add(Utils.GetFormationString((FormationID)i));
                }
                _formationDropdown.AddOptions(formations);
            }

            _avatar.SetFromSeed(_staff._avatarID);
            _nameText.text = _staff.Name;
            _currentFormationText.text = Utils.GetFormationString(_staff.PreferredFormation);
            // This works only because option index matches the enum value, which the fill loop
            // guarantees.
            _formationDropdown.value = (int)_staff.PreferredFormation;
        }
    }

    public void OnConfirm()
    {
        if (_staff.Personality != 5)
        {
            _staff.PreferredFormation = (FormationID)_formationDropdown.value;
            MoraleManager.AdjustMoraleAfterForcingPlayStyle(_staff);
            PanelManager.Instance.ShowTickerTapeMessage(_staff, TickerTapeEntry.TickerTapePanelType.ManagerForceTacticsAgree, null, ScriptLocalization.ButtonOkay);
        }
        else
        {
            PanelManager.Instance.ShowTickerTapeMessage(_staff, TickerTapeEntry.TickerTapePanelType.ManagerForceTacticsDisagree, null, ScriptLocalization.ButtonOkay);
        }

        // The card is optional; without one, nothing else is refreshed.
        if (_staffCard != null)
        {
            _staffCard.UpdateDisplayData();
        }

        Dismiss();
    }
}
