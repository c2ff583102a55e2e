/*
 * Fills a tactical staff card's text fields from the staff member who holds this card's staffType
 * in the user's club, refreshing each time the card is enabled. OnEnable resolves staffType
 * through the base class, then UpdateDisplayData reads that staff member, writing each text field
 * only when it is assigned in the scene. The extra line shows the manager's record, or compares an
 * assistant's or coach's style with the manager's, and the style note reflects the user's
 * style-matching settings.
 */
using UnityEngine;
using UnityEngine.UI;


public class StaffDataCardTactical : StaffDataCardExtraBase {

    public Text managementStyle;

    public Text playingStyle; 

    public Text prefferedFormation; 

    public Text possesionMentality;

    public Text defensiveStratergy;

    public Text extraInfo;

    public Text extraStyleText;

    /// <summary>
    /// UpdateCardData must run first because it sets the staffType that UpdateDisplayData looks up.
    /// </summary>
    void OnEnable(){
        UpdateCardData();
        UpdateDisplayData();
    }

    public void UpdateDisplayData(){
        Club myClub = GameController.Instance.GetMyClub();
        Staff staffMember = myClub.GetStaffMember( staffType );

        // With no one in this role, every field keeps whatever text it had before.
        if(staffMember == null)
        {
            return;
        }

        if( managementStyle != null ){
            managementStyle.text = Utils.GetPersonalityString((int)staffMember.Personality);
        }
        if( playingStyle != null ){
            playingStyle.text = Utils.GetPlayingStyleString(staffMember.GetPreferredPlaystyle(true));
        }
        if( prefferedFormation != null ){
            prefferedFormation.text = Utils.GetFormationString(staffMember.PreferredFormation);
        }
        if( possesionMentality != null ){
            possesionMentality.text = Utils.GetMentalityString(staffMember.Mentality);
        }
        if( defensiveStratergy != null ){            
            defensiveStratergy.text = Utils.GetTacticString(staffMember.Tactic);
        }

        if( extraInfo != null ){            
            // Staff types other than these three leave extraInfo unchanged.
            switch(staffType){
                case StaffType.Manager:
                    extraInfo.text = Utils.GetRecordAsString(DataManager.Instance.CurrentUser._currentManagerRecords);
                    break;
                case StaffType.AssistantManager:
                case StaffType.Coach:
                    Staff manager = myClub.GetStaffMember(StaffType.Manager);
                    // An empty string is shown when the club has no manager to compare against.
                    extraInfo.text = manager != null ? Utils.GetTacticalInfoString(staffMember.GetPreferredPlaystyle(true), manager.GetPreferredPlaystyle(true)) : "";
                    break;
            }
        }

        if(extraStyleText != null)
        {
            // This branch checks the member's Position, not the card's staffType, and a setting
            // counts as enabled only when it equals 1.
            if(staffMember.Position == StaffType.Manager && DataManager.Instance.CurrentUser.ForceManagerToMatchYourPlayStyle == 1)
            {
                extraStyleText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.HasAdoptedStyleRequested, Utils.GetPlayingStyleString((int)DataManager.Instance.CurrentUser.PreferredPlaystyle));
            }
            else if(staffMember.Position == StaffType.Coach && DataManager.Instance.CurrentUser.ForceCoachToMatchYourPlayStyle == 1)
            {
                extraStyleText.text = Utils.StringFormat(I2.Loc.ScriptLocalization.CoachingStyleRequested, Utils.GetPlayingStyleString((int)DataManager.Instance.CurrentUser.PreferredPlaystyle));
            }
            else
            {
                // Clearing here stops a note from an earlier refresh from staying on screen.
                extraStyleText.text = "";
            }
        }
    }
}
