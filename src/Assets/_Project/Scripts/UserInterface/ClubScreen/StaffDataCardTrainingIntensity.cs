/*
 * Binds three toggles to the current user's stored training intensity, which is kept as the enum's
 * int value, so toggle index i stands for intensity i. Enabling the card syncs the toggles from
 * the stored value, and the toggle callback writes the choice back. Static helpers set the value
 * for pre-season and new season and map an intensity to localized text.
 */
using UnityEngine;
using UnityEngine.UI;
using static I2.Loc.ScriptLocalization;

public class StaffDataCardTrainingIntensity : MonoBehaviour
{
    public enum TrainingIntensity
    {
        VeryIntense = 0,
        Balanced,
        Relaxed,
        Max
    }

    public Toggle[] toggles;

    private bool initialising = false;

    void OnEnable()
    {
        SetupTrainingFocus();
    }

    private void SetupTrainingFocus()
    {
        // Raised while isOn is set from code, so OnToggleChanged ignores the change callbacks this
        // triggers and the stored value is not rewritten during the sync.
        initialising = true;
        for (int i = 0; i < 3; i++)
        {
            
            if (toggles.Length > i && toggles[i] != null)
            {
                if (i == DataManager.Instance.CurrentUser.trainingIntensity)
                {
                    toggles[i].isOn = true;
                }
                else
                {
                    toggles[i].isOn = false;
                }
            }            
        }
        initialising = false;
    }
    public void OnToggleChanged(int toggle)
    {
        if (initialising)
        {
            return;
        }

        // Only the toggle turning on writes, so a toggle switching off cannot overwrite the
        // choice.
        if (toggles[toggle].isOn)
        {
            DataManager.Instance.CurrentUser.trainingIntensity = toggle;
       }
    }

    public static void SetIntensityForPreSeason()
    {
        Club myClub = GameController.Instance.GetMyClub();
        if (myClub != null)
        {
            Staff coach = myClub.GetStaffMember(StaffType.Coach);

            DataManager.Instance.CurrentUser.trainingIntensity = (int)TrainingIntensity.VeryIntense;

            if (coach != null)
            {              
                PanelManager.Instance.ShowTickerTapeMessage(coach, TickerTapeEntry.TickerTapePanelType.CoachTrainingInfo, null, ButtonOkay, 0, -1, -1, -1, false);
            }
        }
    }

    public static void SetIntensityForNewSeason()
    {
        DataManager.Instance.CurrentUser.trainingIntensity = (int)TrainingIntensity.Balanced;
    }

    public static string GetTrainingINtensityString(TrainingIntensity intensity)
    {
        switch (intensity)
        {
            case TrainingIntensity.VeryIntense: return VeryIntense;
            case TrainingIntensity.Balanced: return Balanced;
            case TrainingIntensity.Relaxed: return Relaxed;
        }
        // Max, or any other value, falls back to the Balanced text.
        return Balanced;
    }
}
