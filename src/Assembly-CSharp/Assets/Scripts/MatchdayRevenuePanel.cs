/*
 * Fills the matchday revenue panel for the user's club when the panel manager brings it in. It
 * shows the club's identity, its kit and the stadium numbers: ticket demand against capacity, gate
 * and merchandise income per game, weekly commercial income, fan confidence and facilities level.
 * UpdateText is separate, so the ticket price label can be refreshed on its own.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class MatchdayRevenuePanel : BasePanel
{
	public ClubBadge _badge;
	public Text clubName;
	public Text fanbaseEstimate;
	public KitColorer[] Kits;

	public Text averageTicketPrice;
	public Text ticketDemand;
	public Text capacityText;
	public Text shortageSurplus;

	public Text averageGateRecipts;
	public Text fansConfidenceText;
	public Avatar fansAvatar;
	public Text averageWeeklyCommercialRevenue;
	public Text averageMatchdayMerchRevenue;
	public Text stadiumFacilitiesLevel;
	public GameObject increaseFanbaseBtn;

	public override void BringIn(bool calledByManager)
	{
		base.BringIn(calledByManager);
		// Labels are filled only when the manager brings the panel in; other calls just run the
		// base behaviour.
		if(calledByManager)
		{
			var myClub = GameController.Instance.GetMyClub();

			if(clubName != null)
			{
				clubName.text = myClub.ClubName;
			}

			if(increaseFanbaseBtn != null)
			{
				increaseFanbaseBtn.SetActive(myClub.CanIncreaseFanbase());
			}
			if(_badge != null)
			{
				_badge.SetBadge(myClub);
			}
			if(fanbaseEstimate != null)
			{
				fanbaseEstimate.text = myClub.Fanbase.ToString("#,#");
			}

			// Kit type
			for (int i = 0; i < Kits.Length; i++)
			{
				// KitStyle is 1-based, so KitStyle 2 shows Kits[1] and hides the rest; a style
				// outside 1..Kits.Length hides every kit.
				if(i == myClub.KitStyle - 1)
				{
					Kits[i].gameObject.SetActive(true);
					Kits[i].SetColors(Utils.HexToColor(myClub.Color1), Utils.HexToColor(myClub.Color2));
				}
				else
				{
					Kits[i].gameObject.SetActive(false);
				}
			}

			// Reads the user's GatePrice setting as a CSDUser.GatePriceEnum and converts it to the
			// actual ticket price before formatting it as currency.
			UpdateText();

			// Demand is fanbase times desire, truncated: 20,000 fans at 0.75 desire gives 15,000.
			int demand = (int)(myClub.Fanbase * myClub.FanDesire);
			if(ticketDemand != null)
			{
				ticketDemand.text = demand.ToString("#,#");
			}
			
			int capactiy = myClub.GetCapacity();
			if(capacityText != null)
			{
				capacityText.text = capactiy.ToString("#,#");
			}
			
			if(shortageSurplus != null)
			{
				// The custom format "#,#" renders zero as an empty string, so an exact match is
				// printed with plain ToString to show "0". Otherwise only the size of the gap is
				// shown, with no sign: capacity 12,000 against demand 15,000 shows "3,000".
				if(Mathf.Abs(capactiy - demand) == 0)
				{
					shortageSurplus.text = Mathf.Abs(capactiy - demand).ToString();
				}
				else
				{
					shortageSurplus.text = Mathf.Abs(capactiy - demand).ToString("#,#");
				}
			}

			if(averageGateRecipts != null)
			{
				averageGateRecipts.text = Utils.StringFormat("{0}", Utils.GetFormattedCurrency((int)myClub._financeController.GetGateReceiptsPerGame()));
			}

			if(fansConfidenceText != null)
			{
				fansConfidenceText.text = DataManager.Instance.CurrentUser.FansConfidenceInManager.ToString();
			}

			if(fansAvatar != null && myClub != null)
			{
				// Both clothing colours are taken from the club's first colour.
				fansAvatar.SetPlayerClothes(1, Utils.HexToColor(myClub.Color1), Utils.HexToColor(myClub.Color1));
			}

			if(averageWeeklyCommercialRevenue != null)
			{
				averageWeeklyCommercialRevenue.text = Utils.GetFormattedCurrency(myClub._financeController.GetWeeklyCommercialIncome());
			}

			if(averageMatchdayMerchRevenue != null)
			{
				averageMatchdayMerchRevenue.text = Utils.StringFormat("{0}", Utils.GetFormattedCurrency((int)myClub._financeController.GetMerchRevenuePerGame()));
			}

			if(stadiumFacilitiesLevel != null)
			{
				stadiumFacilitiesLevel.text = myClub.FacilitiesLevel.ToString();
			}
		}
	}

	public void UpdateText()
	{
		if(averageTicketPrice != null)
		{
			averageTicketPrice.text = Utils.GetFormattedCurrency((int)FinanceController.GetActualTicketPrice((CSDUser.GatePriceEnum)DataManager.Instance.CurrentUser.GatePrice));
		}
	}
}
