using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServicesTests
{
	// A career at a club of one player, with the coins given: what DataManager holds once a game is loaded.
	static Club StartCareer(int coins)
	{
		Engine.Reset();
		DataManager data = new GameObject("DataManager").AddComponent<DataManager>();
		Club club = new Club { ClubID = 12 };
		Player player = new Player { Fitness = 50f };
		player.SetClub(club);
		data.Clubs = new List<Club> { club };
		data.Players = new List<Player> { player };
		data.CurrentUser = new CSDUser { _club = club.ClubID };
		data.CurrentUser.AddCoins(coins, false);
		club._squadController.Initialise(club);
		GameController.Create();
		return club;
	}

	[Fact]
	public void AFitnessCampBoughtWithCoinsSendsTheSquadAndIsRefusedWhenTheCoinsRunShort()
	{
		Club club = StartCareer(4999);
		CSDUser user = DataManager.Instance.CurrentUser;
		Player player = club._squadController.GetPlayers()[0];
		StoreManager.CurrencyPurchase fitnessCamp = StoreManager.GetPurchaseData(StoreManager.PurchaseID.FitnessCamp);

		Assert.Equal(5000, fitnessCamp.GetPrice());
		Assert.False(StoreManager.MakeCurrencyPurchase(fitnessCamp));
		Assert.Equal(4999, user.GetCoinBalance());
		Assert.Equal(50f, player.Fitness);

		user.AddCoins(1, false);
		Assert.True(StoreManager.MakeCurrencyPurchase(fitnessCamp));
		Assert.Equal(0, user.GetCoinBalance());
		Assert.Equal(90f, player.Fitness);
	}

	[Fact]
	public void ACoinPackBoughtWithRealMoneyStaysUnpaidUnlessTheStorePaysIt()
	{
		StartCareer(0);
		CSDUser user = DataManager.Instance.CurrentUser;
		var answers = new List<bool>();

		StoreManager.Instance.InitiatePurchase("CoinPack3", paid => answers.Add(paid));
		Assert.Equal(new[] { false }, answers);
		Assert.Equal(0, user.GetCoinBalance());

		StandInStore.ApproveNextPurchase("CoinPack3");
		StoreManager.Instance.InitiatePurchase("CoinPack3", paid => answers.Add(paid));
		StoreManager.Instance.InitiatePurchase("CoinPack3", paid => answers.Add(paid));
		Assert.Equal(new[] { false, true, false }, answers);
		Assert.Equal(15000, user.GetCoinBalance());
	}
}
