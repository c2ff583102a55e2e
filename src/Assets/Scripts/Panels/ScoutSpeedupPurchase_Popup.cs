/*
 * Popup offering a paid speed-up for one scout search. When the manager brings it in, it shows the
 * scout's avatar if the club and scout exist, along with the speed-up base price. SetSearch must
 * be called first, so that PurchasePressed sends the right position to StoreManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoutSpeedupPurchase_Popup : BasePanel 
{
    public Avatar _scoutAvatar;
    public Text _costText;

    /// <summary>
    /// Stays at the enum's default value until SetSearch runs.
    /// </summary>
    private PlayingPosition searchPos;

	public void SetSearch(PlayingPosition position)
    {
        searchPos = position;
    }

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if(calledByManager)
        {
            Club club = GameController.Instance.GetMyClub();
            if (club != null)
            {
                Staff scout = club.GetStaffMember(StaffType.Scout);
                if (scout != null)
                {
                    _scoutAvatar.SetFromSeed(scout._avatarID);
                }
            }
            _costText.text = StoreManager.GetBasePrice(StoreManager.PurchaseID.SpeedUpScout).ToString();
        }
    }

    public void PurchasePressed()
    {
        StoreManager.PurchaseExpeditedScoutSearch(searchPos);        
    }
}
