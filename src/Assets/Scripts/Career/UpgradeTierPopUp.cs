/*
 * A panel that references an avatar and tier-upgrade buttons; bringing it in only runs the base
 * behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeTierPopUp : BasePanel
{
    public Avatar avatar;
	public Text UpgradeToNextTierBtnText;
	public GameObject upgradeToTier1Btn;
	public GameObject upgradeToNextTierBtn;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
    }
}
