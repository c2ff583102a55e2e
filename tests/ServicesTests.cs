/*
 * Tests the paid services of a running career: a fitness camp bought with in-game coins, a coin
 * pack bought through the store, and a save sent to the cloud and loaded back. Coin balances are
 * set exactly before each purchase, so each assertion can check the exact balance afterwards. The
 * cloud test wipes the local game and waits until the data is loaded again before comparing the
 * club and the date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServicesTests : IDisposable
{
	readonly TestGame _game = new TestGame("ServicesTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	static CSDUser User
	{
		get { return DataManager.Instance.CurrentUser; }
	}

	[Fact]
	public void AFitnessCampBoughtWithCoinsSendsTheSquadAndIsRefusedWhenTheCoinsRunShort()
	{
		Club club = TestGame.StartCareer(c => true);
		Player player = club._squadController.GetPlayers().First(p => !p.IsInjured());
		player.Fitness = 50f;
		// Spending the whole balance and adding 4999 leaves the user exactly one coin short of the
		// 5000 price.
		User.SpendCoins(User.GetCoinBalance());
		User.AddCoins(4999, false);
		StoreManager.CurrencyPurchase fitnessCamp = StoreManager.GetPurchaseData(StoreManager.PurchaseID.FitnessCamp);

		Assert.Equal(5000, fitnessCamp.GetPrice());
		// A refused purchase must change neither the coins nor the player's fitness.
		Assert.False(StoreManager.MakeCurrencyPurchase(fitnessCamp));
		Assert.Equal(4999, User.GetCoinBalance());
		Assert.Equal(50f, player.Fitness);

		User.AddCoins(1, false);
		// With exactly 5000 coins the purchase goes through, spends everything, and raises fitness
		// from 50 to 90.
		Assert.True(StoreManager.MakeCurrencyPurchase(fitnessCamp));
		Assert.Equal(0, User.GetCoinBalance());
		Assert.Equal(90f, player.Fitness);
	}

	[Fact]
	public void ACoinPackBoughtWithRealMoneyStaysUnpaidUnlessTheStorePaysIt()
	{
		TestGame.StartCareer(c => true);
		int coins = User.GetCoinBalance();
		var answers = new List<bool>();

		StoreManager.Instance.InitiatePurchase("CoinPack3", paid => answers.Add(paid));
		// Without approval the callback answers false at once, and no coins are added.
		Assert.Equal(new[] { false }, answers);
		Assert.Equal(coins, User.GetCoinBalance());

		StandInStore.ApproveNextPurchase("CoinPack3");
		StoreManager.Instance.InitiatePurchase("CoinPack3", paid => answers.Add(paid));
		StoreManager.Instance.InitiatePurchase("CoinPack3", paid => answers.Add(paid));
		// The approval covers only the next purchase, so the second call is paid and the third is
		// not, and the balance rises by 15000 just once.
		Assert.Equal(new[] { false, true, false }, answers);
		Assert.Equal(coins + 15000, User.GetCoinBalance());
	}

	[Fact]
	public void AGameSavedToTheCloudLoadsBackWithItsClubAndDateAfterTheLocalSaveIsWiped()
	{
		// a career at a club, some months on, saved on the device and copied to the cloud
		Club club = TestGame.StartCareer(c => true);
		DataManager data = DataManager.Instance;
		// Moving 100 days on gives the saved date a value that a new career would not start on.
		DateTime date = DateManager.GetDate().AddDays(100);
		DateManager.SetDate(date);
		data.SaveGame();
		int uploaded = 0;
		var failures = new List<string>();
		FirebaseManager.Instance.FireBaseUploadToCloud(() => uploaded++, failures.Add);
		// Each finished upload counts once, and up to 10 frames are allowed for every file to be
		// counted.
		Assert.True(Engine.RunUntil(() => uploaded == FirebaseManager.GetNumUploadFiles(), 10));
		Assert.Empty(failures);

		// the device starts over (LoadSaveGamePanel.OnStartNewGameWithoutWarning), then loads the cloud save
		int thrownBefore = Engine.Exceptions.Count;
		DataManager.Restart(true);
		data.PostLogin(false, DataManager.SAVE_VERSION);
		Assert.True(Engine.RunUntil(() => data.DataLoaded, TestGame.MaxFrames));

		Assert.Empty(Engine.Exceptions.Skip(thrownBefore));
		Assert.Equal(club.ClubID, data.CurrentUser._club);
		Assert.Equal(club.ClubName, GameController.Instance.GetMyClub().ClubName);
		Assert.Equal(date, DateManager.GetDate());
	}
}
