/*
 * Shows the current user's coaching level and rating. Both are refreshed on every BringIn and
 * whenever the user's BadgeChanged event fires while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CareerOptionsPanel : BasePanel
{
    public Button anyClubBtn;
    public GameObject anyClubCost;
    public Text currentBadgeName;
    public Text playerRating;

    private void OnEnable()
    {
        // The handler is attached only while the panel is enabled and is removed again in
        // OnDisable.
        DataManager.Instance.CurrentUser.BadgeChanged += OnBadgeChanged;
    }

    private void OnDisable()
    {
        DataManager.Instance.CurrentUser.BadgeChanged -= OnBadgeChanged;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // Only an opening from the manager resets the any-club button to visible and its cost to
        // hidden.
        if (calledByManager)
        {
            anyClubBtn.gameObject.SetActive(true);
            anyClubCost.SetActive(false);
        }

        OnBadgeChanged();
    }

    public void OnBadgeChanged()
    {
        currentBadgeName.text = DataManager.Instance.CurrentUser.GetCoachingLevelString();
        playerRating.text = DataManager.Instance.CurrentUser.GetRating().ToString();
    }
}
