using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Random = UnityEngine.Random;

// Remakes the world database a new game loads: ClubsBinary.csd, PlayerBinary.csd and StaffBinary.csd in
// Application.streamingAssetsPath (src/Assets/StreamingAssets unless UNITY_STREAMING_ASSETS_PATH says otherwise).
// The clubs are the fewest that the leagues, cups, friendlies and European competitions of CompetitionManager,
// FixtureGenerator, ChampionsLeague and EuropaLeague draw on; the players and staff are made and hired by the
// game's own code, and DataManager's own save writes the files. The same seed gives the same files.
public static class Program
{
	const int Seed = 2019;
	const int FreeAgentPlayers = 300;
	const int FreeAgentsPerStaffType = 10;
	const int FreeAgentClubID = 159;

	// Pre-season friendly opponents that FixtureGenerator.GenerateFriendlies names by ClubID
	static readonly int[] FriendlyClubIDs =
	{
		56, 75, 88, 134, 138, 188, 230, 263, 296, 303, 309, 326, 338, 346, 362, 373,
		374, 385, 409, 423, 444, 445, 460, 495, 606, 768, 785, 2454, 2519, 5379, 10291, 10600
	};

	// ClubIDs CSDUser names: the Champions League (43) and Europa League (38) holders and the previous cup winners
	// of England (110), France (33), Italy (66), Germany (46) and Spain (34), placed by country and place in the top flight
	static readonly (int ClubID, Country Country, int Place)[] NamedClubs =
	{
		(43, Country.Spain, 1), (38, Country.England, 2), (110, Country.England, 5), (33, Country.France, 3),
		(66, Country.Italy, 4), (46, Country.Germany, 2), (34, Country.Spain, 6)
	};

	// The leagues of CompetitionManager.InitialiseLeagues (team count by tier), the clubs of the tier below the
	// bottom league that relegation and the cups' first rounds draw on, and the strength of the best and worst club
	static readonly (Country Country, int[] TeamCounts, int DummyClubs, int BestStrength, int WorstStrength)[] LeagueCountries =
	{
		(Country.Argentina, new[] { 24, 28 }, 2, 74, 62),
		(Country.Brazil, new[] { 20, 20 }, 4, 75, 62),
		(Country.England, new[] { 20, 24, 24, 24, 24, 22, 22 }, 4, 80, 50),
		(Country.France, new[] { 20, 20, 18 }, 6, 78, 55),
		(Country.Germany, new[] { 18, 18, 20 }, 8, 80, 55),
		(Country.Italy, new[] { 20, 20, 22 }, 3, 80, 55),
		(Country.Mexico, new[] { 18, 16 }, 2, 72, 62),
		(Country.Netherlands, new[] { 18, 18 }, 3, 75, 62),
		(Country.Portugal, new[] { 18, 14 }, 1, 76, 62),
		(Country.Russia, new[] { 16, 18 }, 0, 73, 60),
		(Country.Scotland, new[] { 12, 10, 10 }, 0, 72, 59),
		(Country.Spain, new[] { 20, 22, 22 }, 4, 80, 55),
		(Country.Turkey, new[] { 18, 18 }, 6, 73, 62),
		(Country.US, new[] { 16, 16 }, 2, 71, 62)
	};

	// The countries without leagues whose clubs the Champions and Europa League draw on (each needs a club ranked
	// first last season) and that carry the friendly opponents; their clubs sit in tier 1, below no league
	static readonly Country[] EuropeanCountries =
	{
		Country.Belgium, Country.Ukraine, Country.Greece, Country.Austria, Country.Wales, Country.ROI, Country.Serbia,
		Country.Romania, Country.Denmark, Country.Poland, Country.Croatia, Country.Czech_Republic, Country.Sweden,
		Country.Switzerland
	};

	// Nationalities of the countries Utils.GetNationality has none for
	static readonly Dictionary<Country, string> OtherNationalities = new Dictionary<Country, string>
	{
		{ Country.Argentina, "Argentinian" }, { Country.Brazil, "Brazilian" }, { Country.Croatia, "Croatian" },
		{ Country.Czech_Republic, "Czech" }, { Country.Denmark, "Danish" }, { Country.Mexico, "Mexican" },
		{ Country.Poland, "Polish" }, { Country.ROI, "Irish" }, { Country.Romania, "Romanian" },
		{ Country.Serbia, "Serbian" }, { Country.US, "American" }, { Country.Wales, "Welsh" }
	};

	static readonly string[] TownStarts = { "Ash", "Bel", "Brad", "Carr", "Dun", "Elm", "Fen", "Gar", "Hal", "Kil", "Lan", "Mar", "Nor", "Oak", "Pen", "Red", "Sal", "Tor", "Wes", "Wil" };
	static readonly string[] TownEnds = { "bury", "by", "don", "field", "ford", "ham", "ley", "mere", "more", "ton", "wick", "worth" };
	static readonly string[] ClubSuffixes = { "United", "City", "Town", "Athletic", "Rovers", "Albion", "Wanderers", "Sporting" };
	static readonly string[] GroundSuffixes = { "Park", "Road", "Stadium", "Lane", "Arena" };
	static readonly string[] SurnameEnds = { "son", "er", "ley", "well", "man", "s", "ton", "ell" };
	static readonly string[] KitColours = { "FFFFFF", "000000", "D71920", "1B458F", "FDB913", "00843D", "6CABDD", "7A263A", "F58220", "5C2D91" };

	static DataManager _dataManager;
	static readonly HashSet<string> _clubNames = new HashSet<string>();
	static readonly List<int> _strengths = new List<int>();    // the squad strength of each club, as the clubs are listed

	public static int Main(string[] args)
	{
		// The generator's own PlayerPrefs and saves go to a folder of their own
		string workFolder = Path.Combine(Path.GetTempPath(), "CSD-WorldGen");
		if (Directory.Exists(workFolder))
		{
			Directory.Delete(workFolder, true);
		}
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", workFolder);
		Random.InitState(Seed);

		_dataManager = new GameObject("DataManager").AddComponent<DataManager>();
		_dataManager.Clubs = new List<Club>();
		_dataManager.Players = new List<Player>();
		_dataManager.Staff = new List<Staff>();
		_dataManager.CurrentUser = new CSDUser();
		GameController.Create();

		TextWriter console = Console.Out;
		Console.SetOut(TextWriter.Null);    // GetEmptyPlayer warns for each player it makes anew
		MakeClubs();
		for (int i = 0; i < _dataManager.Clubs.Count; i++)
		{
			_dataManager.Clubs[i].Initialise(false);
			HireSquadAndStaff(_dataManager.Clubs[i], _strengths[i]);
		}
		// Last season's table and the board's expectations follow the squads' ratings
		foreach (IGrouping<(Country, sbyte), Club> clubs in _dataManager.Clubs.GroupBy(c => (c.Country, c.GetTier(false))))
		{
			sbyte rank = 1;
			foreach (Club club in clubs.OrderByDescending(c => c.GetClubRating()))
			{
				club.ExpectedRank = rank;
				club._lastSeasonRank = rank++;
			}
		}
		MakeFreeAgents();
		Console.SetOut(console);

		_dataManager.SaveClubListBinary(success => { });
		_dataManager.SavePlayerListBinary(success => { });
		_dataManager.SaveStaffListBinary(success => { });
		foreach (string file in new[] { "ClubsBinary.csd", "PlayerBinary.csd", "StaffBinary.csd" })
		{
			File.Copy(_dataManager.GlobalFilePath + file, Path.Combine(Application.streamingAssetsPath, file), true);
		}
		Console.WriteLine("Clubs " + _dataManager.Clubs.Count + ", players " + _dataManager.Players.Count + ", staff " + _dataManager.Staff.Count
			+ " written to " + Application.streamingAssetsPath);
		return 0;
	}

	static void MakeClubs()
	{
		HashSet<int> reserved = new HashSet<int>(FriendlyClubIDs.Concat(NamedClubs.Select(n => n.ClubID))) { FreeAgentClubID };
		int nextID = 1;
		Func<int> newID = () =>
		{
			while (reserved.Contains(nextID))
			{
				nextID++;
			}
			return nextID++;
		};

		foreach (var country in LeagueCountries)
		{
			int total = country.TeamCounts.Sum() + country.DummyClubs;
			int index = 0;
			for (int tier = 1; tier <= country.TeamCounts.Length + 1; tier++)
			{
				int count = tier <= country.TeamCounts.Length ? country.TeamCounts[tier - 1] : country.DummyClubs;
				for (int place = 1; place <= count; place++, index++)
				{
					int named = tier == 1 ? NamedClubs.FirstOrDefault(n => n.Country == country.Country && n.Place == place).ClubID : 0;
					int strength = country.BestStrength - (country.BestStrength - country.WorstStrength) * index / (total - 1);
					AddClub(named > 0 ? named : newID(), country.Country, tier, strength);
				}
			}
		}

		int friendly = 0;
		for (int i = 0; i < EuropeanCountries.Length; i++)
		{
			int count = FriendlyClubIDs.Length / EuropeanCountries.Length + (i < FriendlyClubIDs.Length % EuropeanCountries.Length ? 1 : 0);
			for (int j = 0; j < count; j++, friendly++)
			{
				AddClub(FriendlyClubIDs[friendly], EuropeanCountries[i], 1, 72 - 12 * friendly / (FriendlyClubIDs.Length - 1));
			}
		}
	}

	static void AddClub(int clubID, Country country, int tier, int strength)
	{
		Club club = new Club();
		club.ClubID = clubID;
		club.Country = country;
		// A club's tier has no public setter: only promotion and relegation move it, from a league it is already in
		typeof(Club).GetProperty("Tier", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(club, (sbyte)tier);
		typeof(Club).GetProperty("LastTier").SetValue(club, (sbyte)tier);
		string town;
		do
		{
			town = TownStarts[Random.Range(0, TownStarts.Length)] + TownEnds[Random.Range(0, TownEnds.Length)];
			club.ClubName = town + " " + ClubSuffixes[Random.Range(0, ClubSuffixes.Length)];
		}
		while (!_clubNames.Add(club.ClubName));
		club.Ground = town + " " + GroundSuffixes[Random.Range(0, GroundSuffixes.Length)];
		club.BoardStyle = (sbyte)Random.Range(1, 6);
		club.PlayingStyle = (sbyte)Random.Range(1, 5);
		club.SetStadiumTier(Mathf.Clamp((strength - 44) / 6, 1, 6), Random.Range(1, 6));
		club.FacilitiesLevel = FacilityLevel(strength);
		club.TrainingLevel = FacilityLevel(strength);
		club.YouthLevel = FacilityLevel(strength);
		club.FitnessLevel = FacilityLevel(strength);
		club.MedicalLevel = FacilityLevel(strength);
		club.KitStyle = (sbyte)Random.Range(0, 8);
		int colour = Random.Range(0, KitColours.Length);
		club.Color1 = KitColours[colour];
		club.Color2 = KitColours[(colour + Random.Range(1, KitColours.Length)) % KitColours.Length];
		club.Fanbase = Mathf.Clamp((int)(50000 * Mathf.Pow(1.12f, strength - 50)), 50000, 5000000);
		_dataManager.Clubs.Add(club);
		_strengths.Add(strength);
	}

	static sbyte FacilityLevel(int strength)
	{
		return (sbyte)Mathf.Clamp((strength - 48) / 6 + Random.Range(-1, 2), 1, 6);
	}

	// The club's staff for each core role, then its squad, as the game hires them
	static void HireSquadAndStaff(Club club, int strength)
	{
		club._financeController.UpdateBalance(club.Fanbase * Random.Range(0, 5));
		club._financeController.AdjustFinancialHealth();
		for (int role = (int)StaffType.Manager; role <= (int)StaffType.SportsScientist; role++)
		{
			Staff staff = NewStaff((StaffType)role, Mathf.Clamp(strength + Random.Range(-6, 5), 40, 95), club.Country);
			club._staffController.Hire(staff, 0, 0, Random.Range(1, 5));
		}
		PlayerRole[] roles = { PlayerRole.GoalKeeper, PlayerRole.Defender, PlayerRole.Midfielder, PlayerRole.Forward };
		int[] counts = { 3, 7, 8, 4 };
		for (int r = 0; r < roles.Length; r++)
		{
			for (int i = 0; i < counts[r]; i++)
			{
				Player player = NewPlayer(strength + Random.Range(-4, 5), roles[r], Random.Range(17, 34), club);
				club._squadController.Hire(player, player.GetWageEstimateForClub(club), 0);
			}
		}
		club._squadController.ResetTransferStates();
		club._squadController.UpdateSquadStatuses();
	}

	static void MakeFreeAgents()
	{
		PlayerRole[] roles = { PlayerRole.GoalKeeper, PlayerRole.Defender, PlayerRole.Defender, PlayerRole.Midfielder, PlayerRole.Midfielder, PlayerRole.Forward };
		for (int i = 0; i < FreeAgentPlayers; i++)
		{
			NewPlayer(45 + 30 * i / FreeAgentPlayers, roles[i % roles.Length], Random.Range(18, 32), null);
		}
		for (int role = 0; role < (int)StaffType.NumTypes; role++)
		{
			for (int i = 0; i < FreeAgentsPerStaffType; i++)
			{
				NewStaff((StaffType)role, Random.Range(50, 86), RandomCountry());
			}
		}
	}

	static Player NewPlayer(int targetPotential, PlayerRole role, int age, Club club)
	{
		Player player = _dataManager.GetEmptyPlayer(club);
		player.PlayerName = NewPersonName();
		player.Nationality = Nationality(club != null && Random.Range(0, 100) < 85 ? club.Country : RandomCountry());
		player.GenerateAsNewPlayer(targetPotential, role, false, age);
		return player;
	}

	static Staff NewStaff(StaffType role, int rating, Country country)
	{
		Staff staff = new Staff();
		staff.StaffID = (short)_dataManager.Staff.Count;
		staff.InitialiseAsNewStaffMember(NewPersonName(), rating, Nationality(country), role);
		_dataManager.Staff.Add(staff);
		return staff;
	}

	static string NewPersonName()
	{
		return Utils.GetRandomLetter() + "." + TownStarts[Random.Range(0, TownStarts.Length)] + SurnameEnds[Random.Range(0, SurnameEnds.Length)];
	}

	static string Nationality(Country country)
	{
		string nationality = Utils.GetNationality(country);
		return string.IsNullOrEmpty(nationality) ? OtherNationalities[country] : nationality;
	}

	static Country RandomCountry()
	{
		return Random.Range(0, 2) == 0 ? LeagueCountries[Random.Range(0, LeagueCountries.Length)].Country : EuropeanCountries[Random.Range(0, EuropeanCountries.Length)];
	}
}
