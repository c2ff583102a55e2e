/*
 * Tests three user flows against a game started by TestGame, which each test disposes at its end:
 * the squad list of another club, the restart question and its effect on the save files, and
 * transfer-listing a player at a price the user raised. Each test starts a new career first, then
 * drives one panel's public methods directly and checks the game data those calls change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelsMailTests : IDisposable
{
	readonly TestGame _game = new TestGame("PanelsMailTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	[Fact]
	public void TheSquadListShowsTheChosenClubsPlayersBestFirst()
	{
		Club myClub = TestGame.StartCareer(c => true);
		// a club without an U23 manager, whose first team is its whole squad
		Club club = DataManager.Instance.Clubs.First(c => c != myClub && c.GetStaffMember(StaffType.U23Manager) == null);
		SquadList_Panel squadList = PanelManager.Instance.GetSquadListPanel();

		squadList.SetClub(club);
		squadList.BringIn();

		Assert.True(squadList.IsActive());
		Assert.Equal(club.ClubName, squadList._clubName.text);
		// One list row per squad player, because the chosen club has no U23 manager and so all its
		// players belong to the first team.
		Assert.Equal(club._squadController.GetPlayers().Count, squadList._scrollList.Count());
		List<string> shown = new List<string>();
		for (int i = 0; i < squadList._scrollList.Count(); i++)
		{
			shown.Add(squadList._scrollList.GetItem(i).GetComponent<PlayerStatsEntry>()._playerName.text);
		}
		// OrderByDescending is a stable sort, so players with equal Overall are expected in the
		// order the squad controller returns them.
		Assert.Equal(club._squadController.GetPlayers().OrderByDescending(p => p.Overall).Select(p => p.PlayerName), shown);
	}

	[Fact]
	public void RestartingIsAskedAndOnlyAYesWipesTheSave()
	{
		TestGame.StartCareer(c => true);
		// The save slot defaults to 0 when LastSave is unset, and the user's file sits in a
		// subfolder named after that slot.
		int slot = PlayerPrefs.GetInt("LastSave", 0);
		string savedUser = Path.Combine(_game.Folder, slot.ToString(), "UserBinary.csd");
		SimpleQuestionPopUp question = TestGame.Panel<SimpleQuestionPopUp>();
		Assert.True(File.Exists(savedUser));

		PanelManager.Instance.ShowSimpleQuestionPopUp(SimpleQuestionPopUp.SimpleQuestions.RestartGame);
		Assert.True(question.IsActive());
		Assert.Equal("RestartGameQuestion", question.GetComponentInChildren<Text>(true).text);
		// Answering No must close the pop-up and leave both the user's save file and the
		// remembered slot untouched.
		question.OnNo();
		Assert.False(question.IsActive());
		Assert.True(File.Exists(savedUser));
		Assert.Equal(slot, PlayerPrefs.GetInt("LastSave", 0));

		PanelManager.Instance.ShowSimpleQuestionPopUp(SimpleQuestionPopUp.SimpleQuestions.RestartGame);
		// Yes deletes the slot's user file and resets LastSave to 0, while the world file at the
		// folder root stays.
		question.OnYes();
		Assert.False(question.IsActive());
		Assert.False(File.Exists(savedUser));
		Assert.Equal(0, PlayerPrefs.GetInt("LastSave", 0));
		Assert.True(File.Exists(Path.Combine(_game.Folder, "ClubsBinary.csd")));
	}

	[Fact]
	public void APlayerGoesOnTheTransferListAtTheAskingPriceTheUserSets()
	{
		Club club = TestGame.StartCareer(c => true);
		Player player = club._squadController.GetPlayers().First(p => !p.IsTransferLocked() && !p.IsTransferListed());
		TransferListPlayerPopUp transferList = TestGame.Panel<TransferListPlayerPopUp>();

		transferList.SetPlayer(player, -1);
		transferList.BringIn();
		Assert.Equal(Utils.GetFormattedCurrency(player.GetGenericPlayerValuation()), transferList.askingPriceText.text);
		// One press raises the price by one significant-figure interval of the valuation, which
		// the next line adds to the base valuation.
		transferList.IncreasePrice();
		int askingPrice = player.GetGenericPlayerValuation() + (int)Utils.GetSignificantFigureInterval(player.GetGenericPlayerValuation(), true);
		transferList.OnConfirm();

		Assert.True(player.IsTransferListed());
		Assert.Equal(askingPrice, player.GetListedValue());
		Assert.True(TransferMarket.IsPlayerTransferListed(player));
		Assert.True(MailManager.DoesMailForPlayerExist(Mail.MailType.TransferListAccepted, player));
	}
}
