/*
 * Fills one row of a targets display with type, expected and current texts, plus an on-target or
 * below-target marker. Slot 0 is the league target, read from the user's club; any higher slot
 * reads sub-target slot minus one from the current user's targets. The level-with-target object is
 * hidden in every case.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class TargetExpectation : MonoBehaviour
{
    public Text targetType;
    public Text targetExpectation;
    public Text targetCurrentValue;

    public GameObject onTarget;
    public GameObject levelWithTarget;
    public GameObject belowTarget;

    /// <summary>
    /// Does nothing when the user has no club, so the row keeps its previous contents.
    /// </summary>
    public void UpdateTarget(int slot)
    {
        Club myClub = GameController.Instance.GetMyClub();
        if (myClub != null)
        {
            if (slot == 0)
            {
                targetType.text = ScriptLocalization.League;
                targetExpectation.text = myClub.GetExpectedFinishAsString();
                targetCurrentValue.text = myClub.GetCurrentPositionString();

                // A rank at or under the lower bound counts as on target; with a bound of 6, rank
                // 6 is on target and rank 7 is below.
                if (myClub.GetCurrentRank() <= myClub.GetExpectedFinishLowerBound())
                {
                    onTarget.SetActive(true);
                    levelWithTarget.SetActive(false);
                    belowTarget.SetActive(false);
                }
                else
                {
                    onTarget.SetActive(false);
                    levelWithTarget.SetActive(false);
                    belowTarget.SetActive(true);
                }
            }
            else
            {
                bool onTargetVal;

                string targetTypeVal, targetExpectationString, targetCurrentValueString;
                // Slot 1 reads sub-target 0 and slot 2 reads sub-target 1, so the league row does
                // not use a sub-target index.
                DataManager.Instance.CurrentUser.targets.GetSubTargetInfo(slot - 1, out targetTypeVal, out targetExpectationString, out targetCurrentValueString, out onTargetVal);

                targetType.text = targetTypeVal;
                targetExpectation.text = targetExpectationString;
                targetCurrentValue.text = targetCurrentValueString;

                if (onTargetVal)
                {
                    onTarget.SetActive(true);
                    levelWithTarget.SetActive(false);
                    belowTarget.SetActive(false);
                }
                else
                {
                    onTarget.SetActive(false);
                    levelWithTarget.SetActive(false);
                    belowTarget.SetActive(true);
                }
            }
        }
    }
}
