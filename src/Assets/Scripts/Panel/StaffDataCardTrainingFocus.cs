/*
 * Shows the user's stored training focus as the one switched-on toggle among one toggle per
 * TrainingFocus value, and stores a new focus when a toggle is switched on.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaffDataCardTrainingFocus : MonoBehaviour {

	/// <summary>
	/// The integer values are the toggle indexes and the stored TrainingFocus number, so reordering
	/// members changes their meaning. Max is only the loop bound.
	/// </summary>
	public enum TrainingFocus : int
    {
        Defending,
        Possession,
        Attacking,
        Finishing,
        Max,
    }

    public Toggle[] toggles;
    bool initialising = false;

    void OnEnable()
    {
        SetupTrainingFocus();
    }

    void SetupTrainingFocus()
    {
        // Setting isOn on a Unity Toggle raises its change event; the flag makes OnToggleChanged
        // ignore those calls so the setup does not write back.
        initialising = true;
        for(int i=0;i<(int)TrainingFocus.Max;i++)
        {
            if (toggles.Length > i && toggles[i] != null)
            {
                if(i == DataManager.Instance.CurrentUser.TrainingFocus)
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

        // Only a toggle turning on stores its index, so the toggle that turns off during a switch
        // does not overwrite the new focus.
        if(toggles[toggle].isOn)
        {
            DataManager.Instance.CurrentUser.TrainingFocus = toggle;
        }
    }
}
