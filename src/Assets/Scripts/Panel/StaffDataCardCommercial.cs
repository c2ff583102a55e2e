/*
 * Shows the player's club finance figures on the commercial staff card. On enable it first runs
 * the base class's UpdateCardData, then fills each assigned text from the club's finance
 * controller, skipping any that are unassigned, and does nothing when there is no club.
 */
using UnityEngine;
using UnityEngine.UI;


public class StaffDataCardCommercial : StaffDataCardExtraBase {

    public Text sponsorshipRevenue;

    public Text commercialRevenue; 

    public Text gateReciptsPerGame; 

    public Text merchRevenuePerGame;

    public Text ticketPrice;

    public Text extraInfo;

    void OnEnable(){
        UpdateCardData();
        UpdateDisplayData();
    }

    void UpdateDisplayData(){
        Club club = GameController.Instance.GetMyClub();
        if(club != null){
            if( sponsorshipRevenue != null ){
                sponsorshipRevenue.text = GetNumberString(club._financeController.GetSponsorshipRevenue(SponsorshipType.max, true));
            }

            if( commercialRevenue != null ){
                // The weekly commercial income times 52 gives a yearly figure; for example, 10,000
                // a week is shown as 520,000.
                commercialRevenue.text = GetNumberString(club._financeController.GetWeeklyCommercialIncome() * 52);
            }

            if( gateReciptsPerGame != null ){
                // The cast to int drops any fraction before currency formatting; for example,
                // 1234.9 is shown as 1234.
                gateReciptsPerGame.text = Utils.StringFormat("{0}",Utils.GetFormattedCurrency((int)club._financeController.GetGateReceiptsPerGame()));
            }

            if( merchRevenuePerGame != null ){
                merchRevenuePerGame.text = Utils.StringFormat("{0}",Utils.GetFormattedCurrency((int)club._financeController.GetMerchRevenuePerGame()));
            }

            if( ticketPrice != null ){
                ticketPrice.text = Utils.StringFormat("{0}",Utils.GetFormattedCurrency((int)club._financeController.GetAverageTicketPrice()));
            }
        }
    }

    string GetNumberString(int number){
        return Utils.GetFormattedCurrency(number);
    }
}
