// The game's scenes, built as Unity's scene files would have them (the files are not written): for each scene
// the game loads, its root objects and what the scene sets on them, as found from the code that expects it.
// Program and the tests register them with the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	// Sponsors a club can take: a club holds up to 16 at once (6 deals, 8 stadium boards, 2 premium boards)
	const int SponsorCount = 32;

	// A scout's searches at once: one for each 30 points of his rating
	const int MaxScoutSearches = 3;

	// The calendar shows today and four other days across its width (5.25 standard days wide, today 1.25)
	const int CalendarDays = 6;

	// The competitions a page of the season awards shows at most
	const int AwardRows = 4;

	// The kit styles the kit editors offer (Club.KitStyle 1 to 8)
	const int KitStyles = 8;

	// The friendlies on offer: a club of each fee band (the biggest clubs, the big ones, the rest)
	const int FriendlyRows = 3;

	public static void Register()
	{
		Engine.RegisterScene("Startup", Startup);
		Engine.RegisterScene("User Creation", UserCreation);
		Engine.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<LoadingScene>());
		Engine.RegisterScene("Stadium", Stadium);
		// the portrait scenes (LoadingScene's "... Port") hold the same as the landscape ones
		foreach (string layout in new[] { "", " Port" })
		{
			Engine.RegisterScene("Game Hub" + layout, Hub);
			Engine.RegisterScene("Unemployment" + layout, Unemployment);
			Engine.RegisterScene("Match Day" + layout, MatchDay);
			Engine.RegisterScene("Post Match" + layout, PostMatch);
		}
	}

	// The first scene: the data manager with the panels it shows, and the managers that live through every scene after it
	static void Startup()
	{
		DataManager data = new GameObject("DataManager").AddComponent<DataManager>();
		new GameObject("AvatarManager").AddComponent<AvatarManager>();
		new GameObject("AchievementManager").AddComponent<AchievementManager>();
		new GameObject("CSDNotificationManager").AddComponent<CSDNotificationManager>();
		SponsorshipManager sponsorship = new GameObject("SponsorshipManager").AddComponent<SponsorshipManager>();
		sponsorship.sponsors = Enumerable.Range(1, SponsorCount).Select(i => new Sponsor { name = "Sponsor " + i, agentName = "Agent " + i, agentAvatar = i }).ToArray();
		PanelManager panels = Canvas();
		panels.Panel<LoginPanel>("Main", "Login");
		panels.Panel<LoadSaveGamePanel>("Main", "Load Save Game");
		panels.Panel<CreateAccountPanel>("Main", "Create Account");
		panels.Popup<StartNewGameWarning>("New Game Warning Pop Up");
		data._corruptDataPopup = panels.Popup<BasePanel>("Corrupt Data Pop Up");
		Finish(panels, "Main");
		Link(data.gameObject, panels.gameObject);
	}

	// A new career: the user's profile, then the introduction (its backdrop in a group of its own, under the interview
	// it starts), then the choice of a job or a club, whose offer shows in the overview of that club
	static void UserCreation()
	{
		PanelManager panels = Canvas();
		panels.Panel<UserCreation>("Main", "User Creation", true);
		panels.Panel<GameIntro>("Game Intro", "Game Intro");
		InterviewPanel interview = Interview(panels);
		interview.careerOptionsPanel = panels.Panel<CareerOptionsPanel>("Main", "Career Options");
		// the jobs screen fades in: the free choice of a club shows its league once BringIn has listed the leagues
		JobsScreen_Panel jobs = panels.Panel<JobsScreen_Panel>("Main", "Jobs");
		jobs.topNav = panels.Panel<BasePanel>("TopNav", "Top Nav");
		// it lists clubs out of the user's reach too, which answer with the coaching badges he needs
		jobs.fakeJobs = true;
		FadeIn(jobs);
		ClubCreation_Panel clubCreation = panels.Panel<ClubCreation_Panel>("Main", "Club Creation");
		clubCreation._pages = new[] { panels.Panel<BasePanel>("Club Creation", "Club Creation Page 1"), panels.Panel<BasePanel>("Club Creation", "Club Creation Page 2") };
		clubCreation._kitPreviews = Kits(clubCreation, "Kit Preview");
		clubCreation._kitToggles = Kits(clubCreation, "Kit Toggle");
		panels.Panel<OrientationSelectPanel>("Main", "Orientation Select");
		Overview(panels);
		panels.Popup<UpgradeTierPopUp>("Upgrade Tier Pop Up");
		Badges(panels, "Upgrade Badge Pop Up");
		Finish(panels, "Main");
		Link(panels.gameObject);
	}

	// The overview of a club on offer, with what it opens: the table of the club's league, and the resign pop-up that
	// applying from a job brings in
	static void Overview(PanelManager panels)
	{
		panels.Panel<ClubOverviewPanel>("Main", "Club Overview");
		panels.Panel<CompetitionDisplay_Panel>("Main", "League Tables");
		panels.Popup<ResignPopup>("Resign Pop Up");
	}

	// The board's interview, with its two answers (decline, accept) as the buttons' labels
	static InterviewPanel Interview(PanelManager panels, string groupID = "Main")
	{
		InterviewPanel interview = panels.Panel<InterviewPanel>(groupID, "Interview");
		interview.actionBtnsText = new[] { Child<Text>(interview, "Decline"), Child<Text>(interview, "Accept") };
		interview.actionBtns = interview.actionBtnsText.Select(text => text.gameObject).ToArray();
		return interview;
	}

	// The hub's full-screen panels, in the order of its "MainNav" group, whose 37th and 39th the code takes by index
	static readonly (Type Type, string Name)[] HubPanels =
	{
		(typeof(HomeScreen_Panel), "Home"),
		(typeof(SquadList_Panel), "Team Main"),
		(typeof(Staff_Panel), "Staff Main"),
		(typeof(TransferMarketMain_Panel), "Transfers Main"),
		(typeof(TransferMarketShortlist_Panel), "Transfers Targets"),
		(typeof(PlayerSearchPanel), "Transfers Player Search"),
		(typeof(TransferMarket_Panel), "Transfer Market"),
		(typeof(StaffTransferMarket_Panel), "Staff Transfer Market"),
		(typeof(ManagerAdvice_Panel), "Manager Recommendations"),
		(typeof(ManagerTactics_Panel), "Manager Tactics"),
		(typeof(BudgetsPanel), "Finances"),
		(typeof(FinancialBreakdown_Panel), "Financial Breakdown"),
		(typeof(BoardOfDirectorsPanel), "The Board - Main"),
		(typeof(ClubOverviewPanel), "Board - Club Overview"),
		(typeof(CommercialSponsorshipPanel), "Commercial Overview"),
		(typeof(MailBox_Panel), "Mail Box"),
		(typeof(MailDisplay_Panel), "Mail Display"),
		(typeof(CompetitionDisplay_Panel), "League Tables"),
		(typeof(FixturesResultsDisplay_Panel), "Fixtures And Results"),
		(typeof(TrophyCabinetPanel), "Trophy Cabinet"),
		(typeof(MyProfilePanel), "My Profile"),
		(typeof(AchievementPanel), "Achievements"),
		(typeof(OptionsPanel), "Options"),
		(typeof(SettingsPanel), "Settings"),
		(typeof(HelpPanel), "Help"),
		(typeof(CoinStorePanel), "Coin Store"),
		(typeof(UpgradesPanel), "Upgrades"),
		(typeof(PlayerInfo_Panel), "Player Info"),
		(typeof(PlayerStatsPanel), "Player Stats"),
		(typeof(ScoutPanel), "Scouting"),
		(typeof(ScoutSearch_Panel), "Scout Search"),
		(typeof(AcademyManager_Panel), "Academy Manager"),
		(typeof(TrainingGroundYouth_Panel), "Youth Training Ground"),
		(typeof(U23ManagerPanel), "U23 Manager"),
		(typeof(SportsScientistPanel), "Sports Scientist"),
		(typeof(JobsScreen_Panel), "Jobs"),
		(typeof(SquadList_Panel), "Team EDITOR"),
		(typeof(Staff_Panel), "Staff EDITOR"),
		(typeof(StaffSearchDataCard), "Staff Search Data Card"),
		(typeof(FriendlyTeamSelect), "Friendly Team Select")
	};

	// The club's hub, from the home screen
	static void Hub()
	{
		PanelManager panels = Canvas();
		foreach ((Type type, string name) in HubPanels)
			panels.Panel(type, "MainNav", name, type == typeof(HomeScreen_Panel));
		BasePanel[] main = panels.GetPanelGroup("MainNav").m_panels;
		HomeScreen_Panel home = (HomeScreen_Panel)main[0];
		Set(home, "financePanel", Child<FinancialSnapshotPanel>(home, "financePanel"));
		// the nav bar: a button to each of the main screens (home, team, staff, transfers, finances, board, mail,
		// tables, fixtures, options), which pop-ups and the ticker lock
		home.navButtons = new[] { 0, 1, 2, 3, 10, 12, 15, 17, 18, 22 }.Select(i =>
		{
			Button button = Child<Button>(panels, "Nav " + main[i].name);
			button.onClick.AddListener(() => main[i].BringIn());
			return button;
		}).ToArray();
		panels.squadListPanel = (SquadList_Panel)main[1];
		Set(home, "squadListPanel", main[1]);
		panels.squadListPanelEditor = (SquadList_Panel)main[36];
		panels.staffEditorPanel = (Staff_Panel)main[37];
		// the transfer screens: their lists with the prefabs of their rows, the shortlist's filter, the scout's searches
		TransferMarketMain_Panel transfers = (TransferMarketMain_Panel)main[3];
		transfers.transferHistory = List<TransferHistory_ListItem>(transfers, "Transfer History");
		transfers._transferActivityButtons = new[] { Child<Button>(transfers, "Player Search"), Child<Button>(transfers, "Targets"), Child<Button>(transfers, "Scouting") };
		((TransferMarketShortlist_Panel)main[4]).shortlist = List<TransferMarket_ListItem>(main[4], "Shortlist");
		Child<ShortlistFilterPanel>(main[4], "Filter");
		((TransferMarket_Panel)main[6])._targetDisplayList = List<TransferMarket_ListItem>(main[6], "Targets");
		ScoutPanel scouting = (ScoutPanel)main[29];
		scouting._searchDisplays = Children<SearchDisplay>(scouting, "Search", MaxScoutSearches);
		scouting._shortlistPanel = main[4];
		scouting._searchPanel = main[30];
		// the pop-ups the player card brings in for the deals it starts
		panels.Popup<TransfersMakeOfferPopUp>("Transfer Offer Pop Up");
		panels.Popup<LoanAgreement_Popup>("Loan Agreement Pop Up");
		FriendlyTeamSelect friendlies = (FriendlyTeamSelect)main[39];
		friendlies.teams = Children<FriendlyTeam>(friendlies, "Team", FriendlyRows).ToList();
		// the interview for a job the agent found, and the overview of that club it leads to (the board's own overview
		// shows the user's club)
		Interview(panels, "MainNav").jobTargetPanel = panels.Panel<ClubOverviewPanel>("MainNav", "Club Overview");
		// the profile's career history: a row for each club the user has managed
		CareerStatsPanel career = Child<CareerStatsPanel>(main[20], "Career Stats");
		career.careerHistory = List<CareerHistoryListItem>(career, "History");
		// the data editor's list of the data packs to import
		panels.Panel<EditorImport>("MainNav", "Editor Import");
		// the trophy cabinet's country toggles, one for each country of its list
		TrophyCabinetPanel cabinet = (TrophyCabinetPanel)main[19];
		cabinet.countryToggles = Children<Toggle>(cabinet, "Country", 14);
		// the board's targets: the league finish and the four sub-targets
		TargetsExpectationsPanel targets = Child<TargetsExpectationsPanel>(main[12], "Targets");
		targets.targets = Children<TargetExpectation>(targets, "Target", 5);
		// the staff market's list, and the mail listing a vacancy's applicants: a row per staff member
		List<StaffTransferMarket_ListItem>(main[7], "Staff List");
		List<StaffTransferMarket_ListItem>(Child<StaffListEmail>(main[16], "Staff List Email"), "Applicants");
		// the card of one of the user's staff, and what it opens (the contract pop-ups the players' card shares)
		GameObject staffCard = panels.Panel<MyStaffDataCard>("MainNav", "My Staff Data Card").gameObject;
		staffCard.AddComponent<StaffDataCard>();
		panels.Popup<StaffAgreeCompensationPopUp>("Staff Compensation Pop Up");
		panels.Popup<StaffRenewContractPopUp>("Staff Contract Pop Up");
		panels.Popup<StaffTerminateContractPopUp>("Staff Terminate Pop Up");
		panels.Popup<StaffTrainingPopUp>("Staff Training Pop Up");
		// the data editor the options open, and its export of data packs
		panels.Panel<EditorMain>("MainNav", "Editor");
		panels.Panel<EditorExport>("MainNav", "Editor Export");
		Investors(panels.Popup<InvestmentPanel>("Board - IAP Pop Up - Raise Finance"));
		MatchdayRevenuePanel revenue = panels.Panel<MatchdayRevenuePanel>("MainNav", "Matchday Revenue");
		// the fan boost on sale from the matchday revenue and from the board's overview of the club
		revenue.increaseFanbaseBtn = Purchase(revenue, PurchasePopup_Button.PopupTypes.FanbaseIncrease).gameObject;
		((ClubOverviewPanel)main[13]).increaseFanbaseBtn = Purchase(main[13], PurchasePopup_Button.PopupTypes.FanbaseIncrease).gameObject;
		// the board's answers to a plea for more money: the budgets' raise, and the choices when funds run short
		panels.Popup<BudgetIncreasePopUp>("Budget Increase Pop Up");
		panels.Popup<NotEnoughFundsPopUp>("Not Enough Funds Pop Up");
		// the account the login pop-up creates
		panels.Popup<CreateAccountPanel>("Create Account Pop Up");
		panels.Popup<SetTicketPricePopUp>("Set Ticket Price Pop Up");
		panels.Popup<PurchasePopup>("Purchase Pop Up")._sprites = Sprites(13);
		Badges(panels, "You IAP Pop Up - Upgrade Badge");
		// a button for each agent
		HireAgentPopUp agents = panels.Popup<HireAgentPopUp>("Hire Agent Pop Up");
		agents.agentBtns = Children<Button>(agents, "Agent", 4);
		// the options' resign
		panels.Popup<ResignPopup>("Resign Pop Up");
		Child<MainHubManager>(panels, "Main Hub Manager");
		// the squad's rows, which open the player's card; the card's reports, and the pop-ups its buttons bring in (the
		// contract pop-ups are the staff card's)
		Prefab<PlayerStatsEntry>(main[1], "Player Entry");
		// the manager's and the sports scientist's player cards, with their advice icons
		Prefab<PlayerAdvice_Display>(main[8], "Player Advice")._icons = Sprites(5);
		PlayerInfo_Panel playerInfo = (PlayerInfo_Panel)main[27];
		panels.Panel<PlayerStatsDisplay>("Player Info Reports", "Stats Report");
		panels.Panel<PotentialReport>("Player Info Reports", "Potential Report");
		panels.Panel<ScoutReport>("Player Info Reports", "Scout Report");
		panels.Popup<TransferListPlayerPopUp>("Transfer List Pop Up");
		panels.Popup<PotentialReportPopUp>("Potential Report Pop Up");
		playerInfo.trainingPopUp = panels.Popup<SpecialistTrainingPopUp>("Specialist Training Pop Up");
		Set(playerInfo, "_retrainingPopup", panels.Popup<PlayerRetraining_Popup>("Retraining Pop Up"));
		panels.Popup<PhysioPopUp>("Physio Pop Up");
		// the upgrades' buttons for the squad, each bringing in the purchase pop-up for what it sells
		UpgradesPanel upgrades = (UpgradesPanel)main[26];
		foreach (PurchasePopup_Button.PopupTypes type in new[] { PurchasePopup_Button.PopupTypes.FitnessCamp, PurchasePopup_Button.PopupTypes.MoraleCamp,
			PurchasePopup_Button.PopupTypes.LuxuryRetreat, PurchasePopup_Button.PopupTypes.SquadRehab, PurchasePopup_Button.PopupTypes.ManagerAwayTrip })
		{
			PurchasePopup_Button button = Purchase(upgrades, type);
			if (type == PurchasePopup_Button.PopupTypes.SquadRehab)
				upgrades.squadRehabButton = button.GetComponent<Button>();
		}
		// the staff card's training settings: a toggle for each focus and each intensity
		StaffDataCardTrainingFocus focus = staffCard.AddComponent<StaffDataCardTrainingFocus>();
		focus.toggles = Toggles(focus, (int)StaffDataCardTrainingFocus.TrainingFocus.Max, focus.OnToggleChanged);
		StaffDataCardTrainingIntensity intensity = staffCard.AddComponent<StaffDataCardTrainingIntensity>();
		intensity.toggles = Toggles(intensity, (int)StaffDataCardTrainingIntensity.TrainingIntensity.Max, intensity.OnToggleChanged);
		// and the list of the injured, whose buttons bring in the physio pop-up
		StaffDataCardInjuredPlayers injured = staffCard.AddComponent<StaffDataCardInjuredPlayers>();
		injured.injuredPlayerBtnPrefab = Prefab<InjuredPlayerBtn>(injured, "Injured Player").gameObject;
		Finish(panels, "MainNav");
		Link(panels.gameObject);
		// the data editor's own league table, and the squad editor's rows, buttons that open a player for editing (made
		// once the links are set: the game's screens keep the table and rows they link to; their cards are the squad's
		// rows' card); the board's overview's kits
		panels.GetComponentInChildren<EditorMain>(true).CompetitionEditor = panels.Panel<CompetitionDisplay_Panel>("MainNav", "League EDITOR");
		SquadList_Panel squadEditor = (SquadList_Panel)main[36];
		PlayerStatsEntry editorRow = squadEditor._entryPrefab = Prefab<PlayerStatsEntry>(squadEditor, "Player Entry");
		editorRow.playerDataCard = editorRow.youthPlayerDataCard = editorRow.myPlayerDataCards = playerInfo;
		editorRow.gameObject.AddComponent<Button>();
		((ClubOverviewPanel)main[13]).Kits = Kits(main[13], "Kit");
	}

	// The coaching badges on sale: a button for each of the six, and its discounted form
	static void Badges(PanelManager panels, string name)
	{
		UpgradeCoachingBadgePopUp badges = panels.Popup<UpgradeCoachingBadgePopUp>(name);
		badges.coahcingButtons = Children<Button>(badges, "Badge", 6);
		badges.discountButtons = Children<Button>(badges, "Discount Badge", 6);
	}

	// The raise-finance pop-up: a button for each kind of investor, which its screen locks out of season or past the
	// wage cap, and brings in the purchase pop-up for that investment
	static void Investors(InvestmentPanel panel)
	{
		RaiseFinanceScreenUtil screen = panel.gameObject.AddComponent<RaiseFinanceScreenUtil>();
		Button Investor(PurchasePopup_Button.PopupTypes type)
		{
			return Purchase(panel, type).GetComponent<Button>();
		}
		screen.localInvestmentBtn = Investor(PurchasePopup_Button.PopupTypes.LocalInvestment);
		screen.supportersInvestmentBtn = Investor(PurchasePopup_Button.PopupTypes.SupportersInvestment);
		screen.celebrityInvestmentBtn = Investor(PurchasePopup_Button.PopupTypes.CelebrityInvestment);
		screen.globalInvestmentBtn = Investor(PurchasePopup_Button.PopupTypes.GlobalInvestment);
		screen.millionaireInvestmentBtn = Investor(PurchasePopup_Button.PopupTypes.MultiMillionaireInvestment);
		screen.billionaireInvestmentBtn = panel.BillionaireInvestmentBtn = Investor(PurchasePopup_Button.PopupTypes.BillionaireInvestment);
	}

	// A button that brings in the purchase pop-up for what it sells
	static PurchasePopup_Button Purchase(Component owner, PurchasePopup_Button.PopupTypes type)
	{
		PurchasePopup_Button button = Child<PurchasePopup_Button>(owner, type.ToString());
		button._purchaseType = type;
		return button;
	}

	// Out of work: the unemployment hub, with the job offers
	static void Unemployment()
	{
		PanelManager panels = Canvas();
		UnemploymentHub hub = panels.Panel<UnemploymentHub>("Main", "Unemployment Hub", true);
		hub._advancementIcons = Sprites(3);
		panels.Panel<MailBox_Panel>("Main", "Mail Box");
		// the interview for a vacancy, and the overview of that club it leads to
		Interview(panels);
		Overview(panels);
		hub._clubPreview = panels.Panel<BasePanel>("Club Preview", "Club Preview");
		Badges(panels, "Upgrade Badge Pop Up");
		Finish(panels, "Main");
		Link(panels.gameObject);
	}

	// The player's match: team selection, the day's fixtures, the squads, the press, the match with its half time and
	// changes (going back from them resumes it), and its end
	static void MatchDay()
	{
		PanelManager panels = Canvas();
		TeamSelection_Panel selection = panels.Panel<TeamSelection_Panel>("Main", "Team Selection");
		selection._activeElevenContainers = Children<PlayerDropZone>(selection, "Position", 11);
		selection._subContainers = Children<PlayerDropZone>(selection, "Substitute", 7);
		selection._oppActiveElevenContainers = Children<PlayerDropZone>(selection, "Opponent Position", 11);
		selection._formationDropdown = Child<Dropdown>(selection, "Formation");
		selection._formationDropdown.AddOptions(Enumerable.Range(0, (int)FormationID.Count).Select(i => Utils.GetFormationString((FormationID)i)).ToList());
		// the mentality and the defensive tactic, whose options the panel sets
		selection._mentalityDropdown = Child<Dropdown>(selection, "Mentality");
		selection._tacticDropdown = Child<Dropdown>(selection, "Tactic");
		Child<PlayerInfoView>(selection, "Player Info");
		selection.teamSelectPopUp = panels.Popup<BasePanel>("Team Select Pop Up");
		TodaysFixturesPanel fixtures = panels.Panel<TodaysFixturesPanel>("Main", "Todays Fixtures");
		fixtures.todaysFixtures = List<FixtureEntry>(fixtures, "Fixtures");
		// the two team sheets show side by side
		SquadPreviewPanel squads = panels.Panel<SquadPreviewPanel>("Main", "Squad Preview");
		fixtures._homePreviewPanel = selection._homePreviewPanel = squads;
		selection._awayPreviewPanel = Child<SquadPreviewPanel>(squads, "Away Squad");
		panels.Panel<MatchDayPrePressConference>("Main", "Pre Match Press Conference");
		ActiveMatch_Panel match = panels.Panel<ActiveMatch_Panel>("Main", "Active Match");
		MatchDisplayPanel_Pitch pitch = Child<MatchDisplayPanel_Pitch>(match, "Pitch");
		pitch._homeChevrons = Children<Image>(pitch, "Home Chevron", 3);
		pitch._awayChevrons = Children<Image>(pitch, "Away Chevron", 3);
		match._displayPanels = new MatchDisplayPanel[] { Child<MatchDisplayPanel_Stats>(match, "Stats"), Child<CommentaryManager>(match, "Commentary"), pitch, Child<MatchDisplayPanel_Player>(match, "Players") };
		match._eventIcons = Sprites(6);
		// the speeds the panel names for 0 to 3, showing the engine's starting speed
		Dropdown speed = Child<Dropdown>(match, "_speedDropdown");
		speed.AddOptions(new List<string> { ScriptLocalization.GameSpeedSlow, ScriptLocalization.GameSpeedNormal, ScriptLocalization.GameSpeedFast, ScriptLocalization.GameSpeedUltra });
		speed.value = 2;
		Set(match, "_speedDropdown", speed);
		// the highlight viewer that the match panel starts at kick-off, with the camera it shows a highlight through, set
		// as SSCVisual.CameraCreate sets one (the highlight layer, seen from above)
		HighlightViewer highlights = new GameObject("Highlight Viewer").AddComponent<HighlightViewer>();
		highlights.hlCam = Child<Camera>(highlights, "Highlight Camera");
		highlights.hlCam.orthographic = true;
		highlights.hlCam.orthographicSize = 480f;
		highlights.hlCam.cullingMask = 1 << SSCData.iSSCVisualLayer;
		Set(match, "hlViewer", highlights);
		// the score board reads nil-nil until a goal is scored
		foreach (string score in new[] { "_homeScoreText", "_awayScoreText" })
		{
			Text text = Child<Text>(match, score);
			text.text = "0";
			Set(match, score, text);
		}
		HalfTimePanel halfTime = panels.Panel<HalfTimePanel>("Main", "Half Time");
		halfTime.matchStats = match._htStats = Child<MatchDisplayPanel_Stats>(halfTime, "Stats");
		// what the manager, his assistant and the sports scientist say at half time
		HalfTimeMsg[] messages = OneOfEach<HalfTimeMsg, HalfTimeMsg.MsgType>(halfTime, (message, type) => message.msgType = type);
		(halfTime.managerMsg, halfTime.assistantManagerMsg, halfTime.sportsScientistMsg) = (messages[0], messages[1], messages[2]);
		MatchChangesPanel changes = panels.Panel<MatchChangesPanel>("Main", "Match Changes");
		changes._activeElevenContainers = Children<PlayerChangeDropZone>(changes, "Position", 11);
		changes._subContainers = Children<PlayerChangeDropZone>(changes, "Substitute", 7);
		changes._markerPrefab = Prefab<PlayerChangeMarker>(changes, "Player Marker");
		changes._markerPrefab._movementIcons = Sprites(2);
		// the end of the match: the tweets of the press, a fan and a player; the stats' rows of each side's players (the
		// eleven and the seven substitutes of a league match)
		EndMatchPanel end = panels.Panel<EndMatchPanel>("Main", "End Match");
		SocialMedisTweets[] tweets = OneOfEach<SocialMedisTweets, SocialMedisTweets.TweetType>(end, (tweet, type) => tweet.tweetType = type);
		(end.pressTweet, end.fanTweet, end.playerTweet) = (tweets[0], tweets[1], tweets[2]);
		EndGameStats_Panel stats = panels.Panel<EndGameStats_Panel>("Main", "End Game Stats");
		stats._homePlayers = Children<HTPlayerDisplay>(stats, "Home Player", 18);
		stats._awayPlayers = Children<HTPlayerDisplay>(stats, "Away Player", 18);
		// their set-up is done once in: the team selection picks on it, the match starts on it
		FadeIn(selection);
		FadeIn(match);
		Finish(panels, "Main");
		Link(panels.gameObject);
	}

	// After the match: the day's results and tables, then the managers' press conference
	static void PostMatch()
	{
		PanelManager panels = Canvas();
		PMResults_Panel results = panels.Panel<PMResults_Panel>("Main", "Results", true);
		// the day's results
		FixtureList list = Child<FixtureList>(results, "Fixture List");
		list._todayOnly = true;
		List<FixtureEntry>(list, "Fixtures");
		Child<LeagueTable_Display>(Child<PMLeagueTable_Panel>(results, "League Table"), "Table");
		Child<PMPressConference_Panel>(results, "Press Conference");
		panels.Panel<PostMatchSummary_Panel>("Main", "Post Match Summary");
		Finish(panels, "Main");
		Link(panels.gameObject);
	}

	// The club's ground and facilities: its windows, the stadium's seating first (the panel's first target), whose
	// progress bars hold a segment per seating tier (5) or level (6); the ground's models (a stadium and a seating
	// per tier, a building site per construction type); the camera, with a view point per facility
	static void Stadium()
	{
		PanelManager panels = Canvas();
		panels.Panel<Stadium_Panel>("Main", "Stadium", true);
		Segments(panels.Panel<SeatingWindow>("Stadium Windows", "Seating", true), 5);
		Segments(panels.Panel<FacilitiesWindow>("Stadium Windows", "Facilities"), 6);
		Segments(panels.Panel<TrainingWindow>("Stadium Windows", "Training Ground"), 6);
		Segments(panels.Panel<AcademyWindow>("Stadium Windows", "Academy"), 6);
		Segments(panels.Panel<FitnessWindow>("Stadium Windows", "Fitness"), 6);
		Segments(panels.Panel<MedicalWindow>("Stadium Windows", "Medical"), 6);
		panels.Popup<FacilitiesUpgradePopUp>("Facilities Upgrade Pop Up");
		panels.Popup<StadiumUpgrade_Popup>("Stadium Upgrade Pop Up");
		Finish(panels, "Main");
		StadiumController ground = new GameObject("Ground").AddComponent<StadiumController>();
		Set(ground, "_stadiumModels", Children<Transform>(ground, "Stadium", 6).Select(model => model.gameObject).ToArray());
		Set(ground, "_seatingModels", Children<Transform>(ground, "Seating", 5).Select(model => model.gameObject).ToArray());
		Set(ground, "_constructionSites", Children<Transform>(ground, "Construction", (int)ConstructionType.max).Select(site => site.gameObject).ToArray());
		CameraController camera = new GameObject("Main Camera").AddComponent<CameraController>();
		camera._focusPoints = Children<Transform>(camera, "Focus", (int)FocusTarget.Count);
		Link(panels.gameObject, ground.gameObject, camera.gameObject);
	}

	// A window's progress bar, with its segments
	static void Segments(BasePanel window, int count)
	{
		SegmentedProgressBar bar = Child<SegmentedProgressBar>(window, "Progress Bar");
		Set(bar, "_segments", Children<Image>(bar, "Segment", count));
		Set(window, "_progressBar", bar);
	}

	// An object of the scene under `parent`
	static T Child<T>(Component parent, string name) where T : Component
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent.transform);
		return gameObject.AddComponent<T>();
	}

	// `count` objects of the scene under `parent`, numbered
	static T[] Children<T>(Component parent, string name, int count) where T : Component
	{
		return Enumerable.Range(1, count).Select(i => Child<T>(parent, name + " " + i)).ToArray();
	}

	// An object of each kind under `parent`, named after it, its kind set by `setKind`
	static T[] OneOfEach<T, TKind>(Component parent, Action<T, TKind> setKind) where T : Component where TKind : Enum
	{
		return Enum.GetValues(typeof(TKind)).Cast<TKind>().Select(kind =>
		{
			T child = Child<T>(parent, kind.ToString());
			setKind(child, kind);
			return child;
		}).ToArray();
	}

	// A prefab the scene's code instantiates: active, as an asset is, and kept out of the running scene under an
	// inactive object of its own
	static T Prefab<T>(Component parent, string name) where T : Component
	{
		GameObject asset = new GameObject(name + " Asset");
		asset.transform.SetParent(parent.transform);
		asset.SetActive(false);
		return Child<T>(asset.transform, name);
	}

	// A scroll list under `parent`, with the prefab of its rows
	static ManagedScrollList List<T>(Component parent, string name) where T : ManagedScrollItem
	{
		ManagedScrollList list = Child<ManagedScrollList>(parent, name);
		Set(list, "_itemPrefab", Prefab<T>(list, name + " Entry"));
		return list;
	}

	// An inspector field the scene sets, private to its class
	static void Set(MonoBehaviour owner, string field, object value)
	{
		owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
	}

	// Inspector art the code indexes: blank placeholders
	static Sprite[] Sprites(int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite()).ToArray();
	}

	// A scene's UI: the canvas with the UIManager and the PanelManager whose groups hold the panels
	static PanelManager Canvas()
	{
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<UIManager>();
		PanelManager panels = canvas.AddComponent<PanelManager>();
		panels.m_panelGroups = new PanelGroup[0];
		return panels;
	}

	// The panels PanelManager keeps a field for, which its code looks for under it in every scene that has one, the
	// pop-ups first; and the cards and contract pop-up that the ticker's messages bring in
	static readonly (Type Type, string Name)[] CommonPopups =
	{
		(typeof(WarningsPopUp), "Warning Pop Up"),
		(typeof(TickerTapePopUp), "Ticker Tape Pop Up"),
		(typeof(RewardsPopUp), "Rewards Pop Up"),
		(typeof(BadgeAchievementRewardPopUp), "Badge Reward Pop Up"),
		(typeof(AdvancingPopUp), "Advancing Pop Up"),
		(typeof(PurchaseCoinsPopUp), "Purchase Coins Pop Up"),
		(typeof(HintsAndTipsPanel), "Hints And Tips Pop Up"),
		(typeof(TextEntryPopUp), "Text Entry Pop Up"),
		(typeof(CreateAvatar_Panel), "Avatar Editor Pop Up"),
		(typeof(SimpleQuestionPopUp), "Simple Question Pop Up"),
		(typeof(ForceTacticsPopUp), "Force Tactics Pop Up"),
		(typeof(NotificationPopUp), "Notification Pop Up"),
		(typeof(LoginPanel), "Login Pop Up"),
		(typeof(ProcessingPanel), "Processing Pop Up"),
		(typeof(PhoneCallPopUp), "Phone Call Pop Up"),
		(typeof(SeasonAwardsPanel), "Season Awards Pop Up"),
		(typeof(KitEditor), "Kit Editor Pop Up"),
		(typeof(StaffRenewContractPopUp), "Staff Contract Pop Up"),
		(typeof(Newspaper), "Newspaper"),
		(typeof(CalendarDisplay), "Calendar")
	};

	static readonly (Type Type, string Name)[] CommonPanels =
	{
		(typeof(HomeScreen_Panel), "Home"),
		(typeof(SquadList_Panel), "Team Main"),
		(typeof(AchievementPanel), "Achievements"),
		(typeof(MailDisplay_Panel), "Mail Display"),
		(typeof(JobsScreen_Panel), "Jobs"),
		(typeof(ClubOverviewPanel), "Board - Club Overview"),
		(typeof(Staff_Panel), "Staff EDITOR"),
		(typeof(PlayerInfo_Panel), "Player Info"),
		(typeof(StaffSearchDataCard), "Staff Search Data Card")
	};

	// Adds the common panels the scene hasn't got: the pop-ups in groups of their own, the others to the main group
	static void Finish(PanelManager panels, string mainGroupID)
	{
		BasePanel[] held = panels.m_panelGroups.SelectMany(group => group.m_panels).ToArray();
		foreach ((Type type, string name) in CommonPopups)
		{
			if (!held.Any(type.IsInstanceOfType))
				panels.Panel(type, name + " POPUP", name);
		}
		foreach ((Type type, string name) in CommonPanels)
		{
			if (!held.Any(type.IsInstanceOfType))
				panels.Panel(type, mainGroupID, name);
		}
		// the ticker's answers (a question has up to four), the buttons' labels
		TickerTapePopUp ticker = panels.GetComponentInChildren<TickerTapePopUp>(true);
		ticker.actionBtnsText = Children<Text>(ticker, "Answer", 4);
		ticker.actionBtns = ticker.actionBtnsText.Select(text => text.gameObject).ToArray();
		// the home screen's advance icons (off, on, mail)
		panels.GetComponentInChildren<HomeScreen_Panel>(true)._advancementIcons = Sprites(3);
		// the calendar's day cells (yesterday, today and the days ahead across its width, and one to scroll in), and
		// its bring-in transition: the advance it starts once in must wait until its BringIn has set it up
		CalendarDisplay calendar = panels.GetComponentInChildren<CalendarDisplay>(true);
		Set(calendar, "_entries", Children<CalendarEntry>(calendar, "Day", CalendarDays));
		FadeIn(calendar);
		// the awards' rows: a page shows up to four competitions (England's first four leagues, or its four cups)
		SeasonAwardsPanel awards = panels.GetComponentInChildren<SeasonAwardsPanel>(true);
		awards.competitions = Children<SeasonAwardsEntry>(awards, "Award", AwardRows);
		// the kit editor's kit styles
		KitEditor kitEditor = panels.GetComponentInChildren<KitEditor>(true);
		kitEditor._kitPreviews = Kits(kitEditor, "Kit Preview");
		kitEditor._kitToggles = Kits(kitEditor, "Kit Toggle");
		// the hints' rating texts, one for each kind of hint
		HintsAndTipsPanel hints = panels.GetComponentInChildren<HintsAndTipsPanel>(true);
		hints.ratingText = Children<Text>(hints, "Rating", hints.ratingText.Length);
		// the avatar editor's option pages, which its tabs bring in, in a group of their own; its skin and hair colours
		CreateAvatar_Panel avatarEditor = panels.GetComponentInChildren<CreateAvatar_Panel>(true);
		avatarEditor._optionsPanels = AvatarPages.Select(type => (AvatarOptions_Panel)panels.Panel(type, "Avatar Options", type.Name)).ToArray();
		avatarEditor._skinColorToggles = Children<Toggle>(avatarEditor, "Skin Colour", AvatarManager.SkinColorCount);
		avatarEditor._hairColorToggles = Children<Toggle>(avatarEditor, "Hair Colour", AvatarManager.HairColorCount);
	}

	static readonly Type[] AvatarPages = { typeof(GenderOptions_Panel), typeof(FaceOptions_Panel), typeof(HairOptions_Panel), typeof(FacialHairOptions_Panel), typeof(AccessoriesOptions_Panel), typeof(ClothesOptions_Panel) };

	// A panel's bring-in transition
	static void FadeIn(BasePanel panel)
	{
		Transition fadeIn = new Transition { m_type = Transition.TransitionType.Fade, m_endValue = 1, m_time = 0.25f };
		panel.GetComponent<TransitionManager>().m_transitions[(int)TransitionPlacement.BringIn] = new TransitionManager.TransitionCollection { transitions = { fadeIn } };
	}

	// Toggles that call `changed` with their index, as the inspector wires them
	static Toggle[] Toggles(Component owner, int count, Action<int> changed)
	{
		return Enumerable.Range(0, count).Select(i =>
		{
			Toggle toggle = Child<Toggle>(owner, "Toggle " + i);
			toggle.onValueChanged.AddListener(on => changed(i));
			return toggle;
		}).ToArray();
	}

	// A kit editor's kits, one of each style
	static KitColorer[] Kits(Component editor, string name)
	{
		return Enumerable.Range(1, KitStyles).Select(i => Child<KitColorer>(editor, name + " " + i)).ToArray();
	}

	// A panel under the canvas, last of the group `groupID` (made when new). The scene holds it inactive, as
	// BasePanel expects (its Awake may not have run when it is first brought in), but for the group's first screen.
	static T Panel<T>(this PanelManager panels, string groupID, string name, bool startActive = false) where T : BasePanel
	{
		return (T)panels.Panel(typeof(T), groupID, name, startActive);
	}

	static BasePanel Panel(this PanelManager panels, Type type, string groupID, string name, bool startActive = false)
	{
		PanelGroup group = panels.GetPanelGroup(groupID);
		if (group == null)
		{
			group = new PanelGroup { m_groupID = groupID, m_panels = new BasePanel[0] };
			panels.m_panelGroups = panels.m_panelGroups.Append(group).ToArray();
		}
		GameObject gameObject = new GameObject(name);
		gameObject.transform.SetParent(panels.transform);
		gameObject.SetActive(startActive);
		BasePanel panel = (BasePanel)gameObject.AddComponent(type);
		panel.m_startActive = startActive;
		group.m_panels = group.m_panels.Append(panel).ToArray();
		return panel;
	}

	// A pop-up, in a pop-up group of its own so that it shows over the others
	static T Popup<T>(this PanelManager panels, string name) where T : BasePanel
	{
		return panels.Panel<T>(name + " POPUP", name);
	}

	// The references between a scene's objects: an inspector field naming a component type, still unset, points at
	// the scene's object of that type where the scene holds just one
	static void Link(params GameObject[] roots)
	{
		MonoBehaviour[] scene = roots.SelectMany(root => root.transform.GetComponentsInChildren<MonoBehaviour>(true)).ToArray();
		foreach (MonoBehaviour owner in scene)
		{
			for (Type type = owner.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.IsNotSerialized || field.GetValue(owner) != null)
						continue;
					MonoBehaviour[] matches = scene.Where(field.FieldType.IsInstanceOfType).ToArray();
					if (matches.Length == 1 && matches[0] != owner)
						field.SetValue(owner, matches[0]);
				}
			}
		}
	}
}
