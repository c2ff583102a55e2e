/*
 * Lets the user step the club's gate price between fixed limits and save it; the figure shown is
 * the actual ticket price that FinanceController derives from the chosen step.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetTicketPricePopUp : BasePanel
{
    public Text ticketPriceText, clubName;
    public ClubBadge clubBadge;
    public MatchdayRevenuePanel revenuePanel;
    /// <summary>
    /// Prices are held as stored gate price values, which UpdateTicketPriceText casts to
    /// CSDUser.GatePriceEnum.
    /// </summary>
    private int currentTicketPrice, priceIntervals, minTicketPrice, maxTicketPrice;

    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);

        if (calledByManager)
        {
            Club club = GameController.Instance.GetMyClub();
            currentTicketPrice = DataManager.Instance.CurrentUser.GatePrice;
            clubBadge.SetBadge(club);

            clubName.text = club.ClubName;

            minTicketPrice = 80;
            maxTicketPrice = 120;

            // (120 - 80) / 4 = 10, so the steps are 80, 90, 100, 110 and 120.
            priceIntervals = (maxTicketPrice - minTicketPrice) / 4; // 4 presses from min to max

            UpdateTicketPriceText();
        }
    }

    public void OnIncrease()
    {
        currentTicketPrice += priceIntervals;

        // Clamped at the limits, so pressing increase at 120 keeps the price at 120.
        if (currentTicketPrice > maxTicketPrice)
        {
            currentTicketPrice = maxTicketPrice;
        }

        UpdateTicketPriceText();
    }

    public void OnDecrease()
    {
        currentTicketPrice -= priceIntervals;

        if (currentTicketPrice < minTicketPrice)
        {
            currentTicketPrice = minTicketPrice;
        }

        UpdateTicketPriceText();
    }

    public void OnSetTicketPrice()
    {
        // Nothing changes when the price is the same as before, so saving an unchanged price does
        // not repeat the penalty below.
        if (DataManager.Instance.CurrentUser.GatePrice != currentTicketPrice)
        {
            DataManager.Instance.CurrentUser.GatePrice = currentTicketPrice;

            // Only reaching the maximum triggers the newspaper story and a 20 percent drop in the
            // fans' confidence; smaller rises do not.
            if (currentTicketPrice == maxTicketPrice)
            {
                // Post newspaper and upset fans upon ticket increase to max
                Newspaper.SetPendingNewspaper(Newspaper.NewsPaperHeadline.TicketPricesChange);
                MoraleManager.AdjustFansConfidenceInYouByPercentage(-20);
            }
        }

        // Refreshes the revenue panel, if one is assigned, so it shows the new price.
        if (revenuePanel != null)
        {
            revenuePanel.UpdateText();
        }

        Dismiss();
    }

    private void UpdateTicketPriceText()
    {
        float baseTicketPrice = FinanceController.GetBaseVenueTicketPrice(GameController.Instance.GetMyClub());

        ticketPriceText.text = Utils.GetFormattedCurrency((int)FinanceController.GetActualTicketPrice((CSDUser.GatePriceEnum)currentTicketPrice));
    }
}
