/*
 * Shows the player's club sponsorship deals. On a BringIn called by the manager, each sponsorship
 * type is passed to SetSponsorInfo with its sponsor ID, expiry and revenue, or with -1 when it has
 * no sponsor. After that the panel totals the sponsorship, advertising and main-sponsor revenue,
 * and it shows the club's badge and kit. Nothing is refreshed without a player club.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommercialSponsorshipPanel : BasePanel
{
    public Text kitSponsorRevenue;
    public Text kitSponsorExpiry;
    public Image kitSponsorImage;
    public Text shirtSponsorRevenue;
    public Text shirtSponsorExpiry;
    public Image shirtSponsorImage;
    public Image shirtSponsorImageLarge;
    public Text partner1Revenue;
    public Text partner1Expiry;
    public Image partner1Image;
    public Text partner2Revenue;
    public Text partner2Expiry;
    public Image partner2Image;
    public Text partner3Revenue;
    public Text partner3Expiry;
    public Image partner3Image;

    public Text SponsorshipRevenue;
    public Text adRevenue;
    public Text mainSponsorsRevenue;

    public KitColorer[] Kits;

    public ClubBadge _badge;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            Club club = GameController.Instance.GetMyClub();
            if (club != null)
            {
                if (_badge != null)
                {
                    _badge.SetBadge(club);
                }

                // Visits every type below max. Types with no case in SetSponsorInfo, such as
                // NamingRights, change nothing there.
                for (int i = 0; i < (int)SponsorshipType.max; i++)
                {
                    int sponsor = club._financeController.GetSponsor((SponsorshipType)i);
                    if (sponsor != -1)
                    {
                        System.DateTime sponsorExpiry = club._financeController.GetSponsorExpiry((SponsorshipType)i);
                        int sponsorRevenue = club._financeController.GetSponsorshipRevenue((SponsorshipType)i, true);
                        // Formats the expiry as month/day/year without leading zeros.
                        SetSponsorInfo((SponsorshipType)i, sponsor, sponsorExpiry.ToString("M/d/yyyy"), sponsorRevenue);
                    }
                    else
                    {
                        SetSponsorInfo((SponsorshipType)i, -1, "", 0);
                    }
                }

                if(SponsorshipRevenue != null)
                {
                    SponsorshipRevenue.text = Utils.GetFormattedCurrency(club._financeController.GetSponsorshipRevenue(SponsorshipType.max, true));
                }

                if(adRevenue != null)
                {
                    int annualAdRev = 0;
                    // Adds up advertiser slots 0 to 9 plus the naming-rights deal, so naming
                    // rights counts as advertising.
                    for (int i = 0; i < 10; i++)
                    {
                        annualAdRev += club._financeController.GetStadiumAdvertiserRevenue(i);
                    }
                    annualAdRev += club._financeController.GetSponsorshipRevenue(SponsorshipType.NamingRights, true);
                    adRevenue.text = Utils.GetFormattedCurrency(annualAdRev);
                }
                
                if(mainSponsorsRevenue != null)
                {
                    int annualRev = 0;
                    for(int i = 0; i < (int)SponsorshipType.max; i++)
                    {
                        // Leaves out naming rights so it is not counted in both the advertising
                        // and the main-sponsor totals.
                        if(i != (int)SponsorshipType.NamingRights)
                        {
                            annualRev += club._financeController.GetSponsorshipRevenue((SponsorshipType)i, true);
                        }
                    }
                    mainSponsorsRevenue.text = Utils.GetFormattedCurrency(annualRev);
                }

                // As on the club overview, the 1-based KitStyle picks the one kit to show in club
                // colours.
                for (int i = 0; i < Kits.Length; i++)
                {
                    if (i == club.KitStyle - 1)
                    {
                        Kits[i].gameObject.SetActive(true);
                        Kits[i].SetColors(Utils.HexToColor(club.Color1, false), Utils.HexToColor(club.Color2, false));
                    }
                    else
                    {
                        Kits[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A sponsor of -1 means the slot is empty. The sprite is cleared and the image hidden, while
    /// the revenue shows the formatted value passed in and the expiry shows the string passed in.
    /// </summary>
    private void SetSponsorInfo(SponsorshipType type, int sponsor, string expiry, int annualRevenue)
    {
        bool found;
        Sprite sponsorIcon;
        if (sponsor == -1)
        {
            sponsorIcon = null;
            found = false;
        }
        else
        {
            sponsorIcon = SponsorshipManager.GetSponsorImage(sponsor);
            found = true;
        }

        switch (type)
        {
            case SponsorshipType.Kit:
                kitSponsorRevenue.text = Utils.GetFormattedCurrency(annualRevenue);
                kitSponsorExpiry.text = expiry;
                kitSponsorImage.sprite = sponsorIcon;
                kitSponsorImage.gameObject.SetActive(found);
                break;
            // The shirt sponsor also fills the large image.
            case SponsorshipType.ShirtS:
                shirtSponsorRevenue.text = Utils.GetFormattedCurrency(annualRevenue);
                shirtSponsorExpiry.text = expiry;
                shirtSponsorImage.sprite = sponsorIcon;
                shirtSponsorImage.gameObject.SetActive(found);
                shirtSponsorImageLarge.sprite = sponsorIcon;
                shirtSponsorImageLarge.gameObject.SetActive(found);
                break;
            case SponsorshipType.Partner1:
                partner1Revenue.text = Utils.GetFormattedCurrency(annualRevenue);
                partner1Expiry.text = expiry;
                partner1Image.sprite = sponsorIcon;
                partner1Image.gameObject.SetActive(found);
                break;
            case SponsorshipType.Partner2:
                partner2Revenue.text = Utils.GetFormattedCurrency(annualRevenue);
                partner2Expiry.text = expiry;
                partner2Image.sprite = sponsorIcon;
                partner2Image.gameObject.SetActive(found);
                break;
            case SponsorshipType.Partner3:
                partner3Revenue.text = Utils.GetFormattedCurrency(annualRevenue);
                partner3Expiry.text = expiry;
                partner3Image.sprite = sponsorIcon;
                partner3Image.gameObject.SetActive(found);
                break;
        }
    }
}
