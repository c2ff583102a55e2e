/*
 * On each enable, shows the user's club injury count and average squad sharpness and condition;
 * unassigned widgets and a missing club are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaffDataCardTrainingInfo : MonoBehaviour 
{
    public Text injuredPlayers;
    public Slider sharpness;
    public Slider condition;

    void OnEnable()
    {
        SetupTrainingInfo();
    }

    private void SetupTrainingInfo()
    {
        Club myClub = GameController.Instance.GetMyClub();
        if(myClub != null)
        {
            if(injuredPlayers != null)
            {
                injuredPlayers.text = myClub._squadController.GetNumInjuredPlayers().ToString();
            }
            if(sharpness != null)
            {
                // Divides the average by 100, so an average of 85 sets the slider to 0.85;
                // condition below is scaled the same way.
                sharpness.value = myClub._squadController.GetAverageSquadSharpness() / 100.0f;
            }
            if(condition != null)
            {
                condition.value = myClub._squadController.GetAverageSquadCondition() / 100.0f;
            }
        }  
    }
}
