// Asked once the club is chosen or created: landscape or portrait play. The choice is applied and the
// career starts with myClub, recorded as the user's custom club when customClub is set.
public class OrientationSelectPanel : BasePanel
{
    public Club myClub;
    public bool customClub;

    public void SelectOrientation(bool landscape)
    {
        DataManager.SwitchOrientation(landscape);

        if (customClub)
        {
            DataManager.Instance.CurrentUser.CustomClub = myClub.ClubID;
        }

        GameController.Instance.SetClub(myClub, false, false);
    }
}
