/*
 * Shows the fans' confidence in the user and in the manager as whole numbers, each next to the
 * image HintsAndTipsPanel picks for that value. The int cast drops any fraction, so 72.9 is shown
 * and rated as 72.
 */
using UnityEngine;
using UnityEngine.UI;

public class FansSnapshotPanel : MonoBehaviour
{
    [SerializeField] private Text FansConfidenceYou;
    [SerializeField] private Image FansConfidenceYouImg;
    [SerializeField] private Text FansConfidenceManager;
    [SerializeField] private Image FansConfidenceManagerImg;

    public void RefreshPanel()
    {
        int fansConfidenceInYou = (int)DataManager.Instance.CurrentUser.FansConfidenceInYou;
        int fansConfidenceInManager = (int)DataManager.Instance.CurrentUser.FansConfidenceInManager;

        this.FansConfidenceYou.text = fansConfidenceInYou.ToString();
        HintsAndTipsPanel.SetConfidenceImage(fansConfidenceInYou, this.FansConfidenceYouImg);
        this.FansConfidenceManager.text = fansConfidenceInManager.ToString();
        HintsAndTipsPanel.SetConfidenceImage(fansConfidenceInManager, this.FansConfidenceManagerImg);
    }
}
