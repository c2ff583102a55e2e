/*
 * Shows the board's confidence in you and in the manager as whole numbers, each next to an image
 * chosen by HintsAndTipsPanel.SetConfidenceImage. The panel only updates when its owner calls
 * RefreshPanel. Each call reads the values from DataManager's current user.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoardSnapshotPanel : MonoBehaviour
{
    [SerializeField] private Text BoardConfidenceYou;
    [SerializeField] private Image BoardConfidenceYouImg;
    [SerializeField] private Text BoardConfidenceManager;
    [SerializeField] private Image BoardConfidenceManagerImg;

    public void RefreshPanel()
    {
        int boardConfidenceInYou = GetBoardConfidenceInYou();
        int boardConfidenceInManager = GetBoardConfidenceInManager();

        this.BoardConfidenceYou.text = boardConfidenceInYou.ToString();
        HintsAndTipsPanel.SetConfidenceImage(boardConfidenceInYou, this.BoardConfidenceYouImg);
        this.BoardConfidenceManager.text = boardConfidenceInManager.ToString();
        HintsAndTipsPanel.SetConfidenceImage(boardConfidenceInManager, this.BoardConfidenceManagerImg);
    }

    /// <summary>
    /// The int cast drops any fractional part, so the text and the image selection use the same
    /// truncated value.
    /// </summary>
    int GetBoardConfidenceInYou()
    {
        return (int)DataManager.Instance.CurrentUser.BoardConfidenceInYou;
    }

    int GetBoardConfidenceInManager()
    {
        return (int)DataManager.Instance.CurrentUser.BoardConfidenceInManager;
    }


}
