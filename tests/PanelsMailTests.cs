using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelsMailTests : IDisposable
{
	readonly string _folder = Path.Combine(Path.GetTempPath(), "CSD-PanelsMailTests");

	DataManager _dataManager;
	SquadList_Panel _squadList;
	SimpleQuestionPopUp _question;
	TransferListPlayerPopUp _transferList;

	public PanelsMailTests()
	{
		Directory.CreateDirectory(Path.Combine(_folder, "Streaming"));
		Directory.CreateDirectory(Path.Combine(_folder, "Saves", "1"));
		Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", Path.Combine(_folder, "Streaming"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(_folder, "Saves"));

		Engine.Reset();
		Engine.RegisterScene("Game Hub", () =>
		{
			new GameObject("AvatarManager").AddComponent<AvatarManager>();
			new GameObject("UIManager").AddComponent<UIManager>();
			_dataManager = new GameObject("DataManager").AddComponent<DataManager>();
			_dataManager.CurrentUser = new CSDUser();
			_dataManager.Players = new List<Player>();
			PanelManager panelManager = new GameObject("PanelManager").AddComponent<PanelManager>();
			_squadList = new GameObject("Team Main").AddComponent<SquadList_Panel>();
			_squadList.transform.SetParent(panelManager.transform);
			_question = new GameObject("Simple Question").AddComponent<SimpleQuestionPopUp>();
			_question.transform.SetParent(panelManager.transform);
			_transferList = new GameObject("Transfer List Player").AddComponent<TransferListPlayerPopUp>();
			_transferList.transform.SetParent(panelManager.transform);
			panelManager.m_panelGroups = new PanelGroup[]
			{
				new PanelGroup { m_groupID = "MainNav", m_panels = new BasePanel[] { _squadList } },
				new PanelGroup { m_groupID = "POPUP", m_panels = new BasePanel[] { _question, _transferList } }
			};
		});
		Engine.LoadScene("Game Hub");
		Engine.RunFrames(1);
	}

	public void Dispose()
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", null);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		Directory.Delete(_folder, true);
	}

	Club AddClub(int clubID, string name, params float[] potentials)
	{
		Club club = new Club { ClubID = clubID, ClubName = name, Color1 = "FF0000", Color2 = "FFFFFF" };
		foreach (float potential in potentials)
		{
			Player player = new Player { PlayerName = name };
			player.GenerateAsNewPlayer(potential, PlayerRole.Midfielder, false, 25);
			player.PlayerName = name + " " + potential;
			player.SetClub(club);
			_dataManager.Players.Add(player);
		}
		club._squadController.Initialise(club);
		return club;
	}

	[Fact]
	public void TheSquadListShowsTheChosenClubsPlayersBestFirst()
	{
		Club rovers = AddClub(7, "Rovers", 61, 74, 68);
		AddClub(8, "United", 80);

		PanelManager.Instance.GetSquadListPanel().SetClub(rovers);
		PanelManager.Instance.GetSquadListPanel().BringIn();

		Assert.True(_squadList.IsActive());
		Assert.Equal("Rovers", _squadList._clubName.text);
		Assert.Equal(3, _squadList._scrollList.Count());
		List<string> shown = new List<string>();
		for (int i = 0; i < 3; i++)
		{
			shown.Add(_squadList._scrollList.GetItem(i).GetComponent<PlayerStatsEntry>()._playerName.text);
		}
		List<Player> squad = _dataManager.Players.FindAll(p => p.ClubID == 7);
		squad.Sort((p1, p2) => p2.Overall.CompareTo(p1.Overall));
		Assert.Equal(squad.ConvertAll(p => p.PlayerName), shown);
	}

	[Fact]
	public void RestartingIsAskedAndOnlyAYesWipesTheSave()
	{
		foreach (string file in new[] { "ClubsBinary.csd", "PlayerBinary.csd", "StaffBinary.csd" })
		{
			File.WriteAllBytes(Path.Combine(_folder, "Streaming", file), new byte[0]);
		}
		string savedUser = Path.Combine(_folder, "Saves", "1", "UserBinary.csd");
		File.WriteAllBytes(savedUser, new byte[] { 1 });
		PlayerPrefs.SetInt("LastSave", 1);

		PanelManager.Instance.ShowSimpleQuestionPopUp(SimpleQuestionPopUp.SimpleQuestions.RestartGame);
		Assert.True(_question.IsActive());
		Assert.Equal("RestartGameQuestion", _question.GetComponentInChildren<Text>(true).text);
		_question.OnNo();
		Assert.False(_question.IsActive());
		Assert.True(File.Exists(savedUser));
		Assert.Equal(1, PlayerPrefs.GetInt("LastSave", 0));

		PanelManager.Instance.ShowSimpleQuestionPopUp(SimpleQuestionPopUp.SimpleQuestions.RestartGame);
		_question.OnYes();
		Assert.False(_question.IsActive());
		Assert.False(File.Exists(savedUser));
		Assert.Equal(0, PlayerPrefs.GetInt("LastSave", 0));
		Assert.True(File.Exists(Path.Combine(_folder, "Saves", "ClubsBinary.csd")));
	}

	[Fact]
	public void APlayerGoesOnTheTransferListAtTheAskingPriceTheUserSets()
	{
		AddClub(7, "Rovers", 70);
		Player player = _dataManager.Players[0];
		MailManager.HardReset();
		TransferMarket.HardReset();

		_transferList.SetPlayer(player, -1);
		_transferList.BringIn();
		Assert.Equal(Utils.GetFormattedCurrency(player.GetGenericPlayerValuation()), _transferList.askingPriceText.text);
		_transferList.IncreasePrice();
		int askingPrice = player.GetGenericPlayerValuation() + (int)Utils.GetSignificantFigureInterval(player.GetGenericPlayerValuation(), true);
		_transferList.OnConfirm();

		Assert.True(player.IsTransferListed());
		Assert.Equal(askingPrice, player.GetListedValue());
		Assert.True(TransferMarket.IsPlayerTransferListed(player));
		Assert.True(MailManager.DoesMailForPlayerExist(Mail.MailType.TransferListAccepted, player));
	}
}
