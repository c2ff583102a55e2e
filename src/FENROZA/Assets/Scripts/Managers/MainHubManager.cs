/*
 * Handles the main hub's buttons. It shows the board's playing-style ticker message for the
 * player's club, opens the resign popup, or asks the restart question. Enabling the hub hides the
 * orientation button when one is assigned.
 */
using UnityEngine;
using I2.Loc;

public class MainHubManager : MonoBehaviour 
{
    public ResignPopup resignPopUp;
    public GameObject orientationBtn;

    public void OnEnable()
    {
        if (orientationBtn != null)
        {
            orientationBtn.SetActive(false);
        }
    }

    #region BUTTONS
    public void OnChangePhilosophy()
    {
        Club playersClub = GameController.Instance.GetMyClub();
        if (playersClub != null)
        {
            PanelManager.Instance.ShowTickerTapeMessage(playersClub, TickerTapeEntry.TickerTapePanelType.BoardSetPhilosophy, null, ScriptLocalization.ButtonOkay, -1, (int)playersClub.PlayingStyle);
        }
    }

    public void OnResign()
    {
        resignPopUp.BringIn();
    }

    public void OnRestartGame()
    {
        PanelManager.Instance.ShowSimpleQuestionPopUp(SimpleQuestionPopUp.SimpleQuestions.RestartGame);
    }
    #endregion
}
