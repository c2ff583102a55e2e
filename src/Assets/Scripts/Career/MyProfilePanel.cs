/*
 * Fills the user's profile panel from DataManager's current user and draws the avatar from its
 * stored seed.
 */
using UnityEngine.UI;

// The user's own profile: name, nationality, coaching badge and rating, and the clubs managed so far.
public class MyProfilePanel : BasePanel
{
    public Avatar _avatar;
    public Text _nameText;
    public Text _nationalityText;
    public Text _coachingLevelText;
    public Text _ratingText;
    public CareerStatsPanel careerStats;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        // The panel refreshes only when the panel manager brings it in, so the text and career
        // history are rebuilt each time it is opened that way.
        if (calledByManager)
        {
            UpdateText();
            careerStats.PopulateHistory();
        }
    }

    public void UpdateText()
    {
        CSDUser user = DataManager.Instance.CurrentUser;
        _avatar.SetFromSeed(user._avatar);
        _nameText.text = Utils.StringFormat("{0} {1}", user._firstName, user._lastName);
        _nationalityText.text = user._nationality;
        _coachingLevelText.text = user.GetCoachingLevelString();
        _ratingText.text = user.GetRating().ToString();
    }
}
