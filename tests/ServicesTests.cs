using System;
using System.Collections.Generic;
using System.IO;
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

	[Fact]
	public void AGameSavedToTheCloudLoadsBackWithItsClubAndDateAfterTheLocalSaveIsWiped()
	{
		string folder = Path.Combine(Path.GetTempPath(), "CSD-ServicesTests");
		if (Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(folder, "device"));
		Environment.SetEnvironmentVariable("FIREBASE_STORAGE_PATH", Path.Combine(folder, "cloud"));
		try
		{
			Engine.Reset();
			DataManager data = new GameObject("DataManager").AddComponent<DataManager>();
			Assert.True(Engine.RunUntil(() => data.DataLoaded, 600));

			// a career at a club, some months on, saved on the device and copied to the cloud
			Club club = data.Clubs[data.Clubs.Count / 2];
			DateTime date = DateManager.GetDate().AddDays(100);
			data.CurrentUser._club = club.ClubID;
			DateManager.SetDate(date);
			data.SaveGame();
			int uploaded = 0;
			var failures = new List<string>();
			FirebaseManager.Instance.FireBaseUploadToCloud(() => uploaded++, failures.Add);
			Assert.True(Engine.RunUntil(() => uploaded == FirebaseManager.GetNumUploadFiles(), 10));
			Assert.Empty(failures);

			// the device starts over (LoadSaveGamePanel.OnStartNewGameWithoutWarning), then loads the cloud save
			DataManager.Restart(true);
			data.PostLogin(false, DataManager.SAVE_VERSION);
			Assert.True(Engine.RunUntil(() => data.DataLoaded, 600));

			Assert.Empty(Engine.Exceptions);
			Assert.Equal(club.ClubID, data.CurrentUser._club);
			Assert.Equal(club.ClubName, GameController.Instance.GetMyClub().ClubName);
			Assert.Equal(date, DateManager.GetDate());
		}
		finally
		{
			// the world it loaded stays in the game's static managers: wipe it for the next test
			DataManager.Restart(true);
		}
	}
}
