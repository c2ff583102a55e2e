/*
 * Refreshes the raise-finance screen each time it is enabled, deciding which of six investment
 * buttons can be pressed and which lock overlays show. The in-game date is checked first: from 1
 * May through 8 June every button is disabled, all per-button locks are hidden and the single
 * shared lockedObject is shown instead. Outside that window the local, supporters and celebrity
 * buttons are always enabled. The global, millionaire and billionaire buttons depend on the club's
 * wage-cap multiplier.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaiseFinanceScreenUtil : MonoBehaviour
{
    public Button localInvestmentBtn;
    public Button supportersInvestmentBtn;
    public Button celebrityInvestmentBtn;
    public Button billionaireInvestmentBtn;
    public Button millionaireInvestmentBtn;
    public Button globalInvestmentBtn;
    public GameObject lockedObject;
    public GameObject localInvestmentLock;
    public GameObject supportersInvestmentLock;
    public GameObject celebrityInvestmentLock;
    public GameObject billionaireInvestmentLock;
    public GameObject millionaireInvestmentLock;
    public GameObject globalInvestmentLock;

    /// <summary>
    /// OnEnable runs every time the screen object becomes active, so the button states follow the
    /// current date and club state each time the screen is shown.
    /// </summary>
    private void OnEnable()
    {
        Club myClub = GameController.Instance.GetMyClub();
        System.DateTime currentDate = DateManager.GetDate();
        // Day < 9 makes 8 June the last locked day: 8 June takes this branch and 9 June goes to
        // the else branch. Any other month, including April and July, is open.
        if(currentDate.Month == 5 || (currentDate.Month == 6 && currentDate.Day < 9))
        {
            localInvestmentBtn.interactable = false;
            supportersInvestmentBtn.interactable = false;
            celebrityInvestmentBtn.interactable = false;
            billionaireInvestmentBtn.interactable = false;
            globalInvestmentBtn.interactable = false;
            millionaireInvestmentBtn.interactable = false;

            localInvestmentLock.SetActive(false);
            supportersInvestmentLock.SetActive(false);
            celebrityInvestmentLock.SetActive(false);
            billionaireInvestmentLock.SetActive(false);
            millionaireInvestmentLock.SetActive(false);
            globalInvestmentLock.SetActive(false);

            // The shared overlay replaces the individual locks during the window, which is why
            // every per-button lock is hidden above.
            lockedObject.SetActive(true);
        }
        else
        {
            localInvestmentBtn.interactable = true;
            supportersInvestmentBtn.interactable = true;
            celebrityInvestmentBtn.interactable = true;

            localInvestmentLock.SetActive(false);
            supportersInvestmentLock.SetActive(false);
            celebrityInvestmentLock.SetActive(false);

            // A missing club counts as locked for the upper three tiers. With a club, a multiplier
            // of 1 enables them, and a multiplier of 2 or more disables them and shows their
            // locks.
            if(myClub != null && (myClub._financeController.GetWageCapMultiplier() < 2))
            {
                globalInvestmentBtn.interactable = true;
                millionaireInvestmentBtn.interactable = true;
                billionaireInvestmentBtn.interactable = true;

                billionaireInvestmentLock.SetActive(false);
                millionaireInvestmentLock.SetActive(false);
                globalInvestmentLock.SetActive(false);

            }
            else
            {
                globalInvestmentBtn.interactable = false;
                millionaireInvestmentBtn.interactable = false;
                billionaireInvestmentBtn.interactable = false;

                billionaireInvestmentLock.SetActive(true);
                millionaireInvestmentLock.SetActive(true);
                globalInvestmentLock.SetActive(true);
            }
            lockedObject.SetActive(false);
        }
    }
}
