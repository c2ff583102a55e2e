/*
 * Holds the game's static registry of domestic leagues and cups and the two continental
 * competitions, and routes work on any competition by its string ID. Setup runs HardReset, then
 * InitialiseLoadedGame, which fills Leagues and Cups from hard-coded tables and, for a loaded
 * save, rebuilds league tables from played fixtures. Most lookups test the special IDs first
 * ("UEFA_1", "UEFA_2", "F", "U23", the winners-cup codes), then search Leagues by ID or playoff
 * ID, then Cups. GetCompetitionIndex gives every league and cup a fixed slot in the user's
 * competitionNames array, and the serialise methods walk the same order so saved custom names line
 * up with their competitions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// All state lives in static fields, so every caller shares one set of competitions; starting over
/// goes through HardReset before the lists are filled again.
/// </summary>
public static class CompetitionManager
{
	#region Static Methods
	/// <summary>
	/// Empties Leagues and Cups so InitialiseLeagues and InitialiseCups can refill them without
	/// appending duplicates. ChampsLeague and EuroLeague are not touched or replaced here.
	/// </summary>
	public static void HardReset( )
	{
		// The fields start as empty lists, so these checks only matter if a list is ever set to
		// null from outside.
		if( Leagues != null )
		{
			Leagues.Clear( );
		}

		if( Cups != null )
		{
			Cups.Clear( );
		}
	}

	/// <summary>
	/// Builds the domestic structure first, because every later step looks leagues and cups up by
	/// ID. For a new game it stops there; for a loaded game the continental competitions load their
	/// own state, and league tables are rebuilt from the saved fixtures rather than stored
	/// directly.
	/// </summary>
	public static void InitialiseLoadedGame( bool newGame )
	{
		InitialiseLeagues( );
		InitialiseCups( );
		if( newGame )
			return;

		ChampsLeague.Load( );
		EuroLeague.Load( );

		// The length test keeps league fixtures only: every league ID is three characters ("E_1",
		// "SC1"), while playoff IDs like "E_2_P", cup IDs like "E_1C" or "E_C2", "UEFA_1", "F" and
		// the two-letter winners-cup codes all have other lengths. Unplayed fixtures are dropped
		// because they have no score to add.
		List <Fixture> leagueAndCupFixtures = FixtureManager.GetAllFixtures( ).FindAll( f => f._compID.Length == 3 && f._played );
		for( int i = 0; i < leagueAndCupFixtures.Count; i ++ )
		{
			// Each side gets its own goals first and the goals it conceded second, so a 2-1 home
			// win adds (2, 1) to the home club and (1, 2) to the away club.
			leagueAndCupFixtures[ i ]._homeTeam.AddLeagueResult( leagueAndCupFixtures[ i ]._homeScore, leagueAndCupFixtures[ i ]._awayScore );
			leagueAndCupFixtures[ i ]._awayTeam.AddLeagueResult( leagueAndCupFixtures[ i ]._awayScore, leagueAndCupFixtures[ i ]._homeScore );
		}

		// Ranks are set once, after every result has been added, so positions reflect the whole
		// replayed season rather than a partial one.
		UpdateClubRanks( );
	}

	/// <summary>
	/// Appends one League per division without clearing the list; calling it twice without
	/// HardReset doubles every entry, and FirstOrDefault lookups then only ever see the first copy.
	/// Each league ID must stay three characters long for the fixture replay in
	/// InitialiseLoadedGame, and each country's leagues need tiers running from 1 up to its league
	/// count with no gap, because GetCompetitionIndex and SerialiseCompetitionNames step through
	/// tiers 1..count and GetLeagueID throws on a missing tier.
	/// </summary>
	public static void InitialiseLeagues( )
	{
		//new Format (ID, Name, short name)
		Leagues.Add(new League("A_1", "Primera Division", "PLge", Country.Argentina, 1,24,2,0,null,League.PlayoffType.None,false,false));
		Leagues.Add(new League("A_2", "Primeria B", "PriB", Country.Argentina, 2,28,2,2,null,League.PlayoffType.None,true,false));

		//B
		Leagues.Add( new League( "B_1", "Liga A", "LgA", Country.Brazil, 1, 20, 4, 0, null, League.PlayoffType.None, false, false ) );
		Leagues.Add( new League( "B_2", "Liga B", "LgB", Country.Brazil, 2, 20, 2, 4, null, League.PlayoffType.None, true, false ) );

		//E = tier 1
		Leagues.Add(new League("E_1", "Prem League", "Prem", Country.England,1,20,3,0,null,League.PlayoffType.None,false,false));
		// Lookups in this class also match a league by its _playoffID, so a playoff fixture's ID
		// resolves to the league itself; GetCompetitionType then tells the two apart, returning
		// League for the main ID and Playoffs for the other.
		Leagues.Add(new League("E_2", "Championship", "Champ", Country.England, 2, 24, 3, 2, "E_2_P", League.PlayoffType.Standard, false, false));
		Leagues.Add(new League("E_3", "League One", "Lge1", Country.England, 3, 24, 4, 2, "E_3_P", League.PlayoffType.Standard, false, false));
		Leagues.Add(new League("E_4", "League Two", "Lge2", Country.England, 4, 24, 2, 3, "E_4_P", League.PlayoffType.Standard, false, false));
		Leagues.Add(new League("E_5", "National Lge", "NLge", Country.England, 5, 24, 4, 1, "E_5_P", League.PlayoffType.Standard, false, false));
		Leagues.Add(new League("E_6", "National North", "NLgeN", Country.England, 6, 22, 2, 1, "E_6_P", League.PlayoffType.Standard, true, true));
		Leagues.Add(new League("E_7", "National South", "NLgeS", Country.England, 7, 22, 2, 1, "E_7_P", League.PlayoffType.Standard, true, true));

		//F = tier 1
		Leagues.Add(new League("F_1", "Ligue 1", "Lig1", Country.France, 1,20,3,0,null,League.PlayoffType.None,false,false));
		Leagues.Add(new League("F_2", "Ligue 2", "Lig2", Country.France, 2, 20, 3, 2, "F_2_P", League.PlayoffType.Standard, false, false));
		Leagues.Add(new League("F_3", "Ligue 3", "Lig3", Country.France, 3, 18, 4, 2, "F_3_P", League.PlayoffType.Standard, true, false));

		//G
		Leagues.Add(new League("G_1", "Liga 1", "Lig1", Country.Germany, 1, 18, 2, 0, "G_1_P", League.PlayoffType.OneDownOneUp, false, false));
		Leagues.Add(new League("G_2", "Liga 2", "Lig2", Country.Germany, 2, 18, 2, 2, "G_2_P", League.PlayoffType.OneUpAndOneDown, false, false));
		Leagues.Add(new League("G_3", "Liga 3", "Lig3", Country.Germany, 3, 20, 2, 2, "G_3_P", League.PlayoffType.OneUpAndOneDown, true, false));

		//I
		Leagues.Add(new League("I_1", "Lega A", "LgA", Country.Italy,1,20,3,0,null,League.PlayoffType.None,false,false));
		Leagues.Add(new League("I_2", "Lega B", "LgB", Country.Italy, 2, 20, 3, 2, "I_2_P", League.PlayoffType.Standard, false, false));
		Leagues.Add(new League("I_3", "Lega C", "LgC", Country.Italy, 3, 22, 3, 2, "I_3_P", League.PlayoffType.Standard, true, false));

		//M
		Leagues.Add(new League("M_1", "Liga MX", "Liga", Country.Mexico, 1, 18, 3, 0, null, League.PlayoffType.None, false, false));
		Leagues.Add(new League("M_2", "Ascenso MX", "Asce", Country.Mexico, 2, 16, 2, 2, "M_2_P", League.PlayoffType.Standard, true, false));

		//N
		Leagues.Add(new League("N_1", "Eredivisie", "Ered", Country.Netherlands, 1, 18, 3, 0, null, League.PlayoffType.None, false, false));
		Leagues.Add(new League("N_2", "Eerste Divisie", "Eers", Country.Netherlands, 2, 18, 3, 2, "N_2_P", League.PlayoffType.Standard, true, false));

		//P
		Leagues.Add( new League( "P_1", "Primeira Liga", "Prim", Country.Portugal, 1, 18, 2, 0, null, League.PlayoffType.None, false, false ) );
		Leagues.Add( new League( "P_2", "Liga Pro", "LPro", Country.Portugal, 2, 14, 1, 1, "P_2_P", League.PlayoffType.Standard, true, false ) );

		//R
		Leagues.Add(new League("R_1", "Prem League", "Prem", Country.Russia, 1, 16, 2, 0, "R_1_P",League.PlayoffType.OneDownOneUp,false,false));
		Leagues.Add(new League("R_2", "National League", "NatL", Country.Russia, 2, 18, 0,2, null, League.PlayoffType.OneUpOneDown, true, false));

		//S = tier 1
		Leagues.Add( new League( "SC1", "Scottish Prem", "SPrem", Country.Scotland, 1, 12, 2, 0, null, League.PlayoffType.None, false, false ) );
		Leagues.Add( new League( "SC2", "Championship", "SChamp", Country.Scotland, 2, 10, 2, 1, "SC2_P", League.PlayoffType.Standard, false, false ) );
		Leagues.Add( new League( "SC3", "Lge One", "SLge1", Country.Scotland, 3, 10, 0, 1, "SC3_P", League.PlayoffType.Standard, true, false ) );

		Leagues.Add(new League("S_1", "Liga 1", "Lg1", Country.Spain,1,20,3,0,null,League.PlayoffType.None,false,false));
		Leagues.Add(new League("S_2", "Liga 2", "Lg2", Country.Spain, 2, 22, 4, 2, "S_2_P", League.PlayoffType.Standard, false, false));
		Leagues.Add(new League("S_3", "Liga 3", "Lg3", Country.Spain, 3, 22, 4, 3, "S_3_P", League.PlayoffType.Standard, true, false));

		//T
		Leagues.Add(new League("T_1", "Super lig", "SLig", Country.Turkey, 1, 18, 3, 0, null, League.PlayoffType.None, false, false));
		Leagues.Add(new League("T_2", "Lig 1", "Lig1", Country.Turkey, 2, 18, 3, 2, "T_2_P", League.PlayoffType.Standard, true, false));

		//U
		Leagues.Add( new League( "U_1", "Major League", "MajL", Country.US, 1, 16, 3, 0, null, League.PlayoffType.None, false, false ) );
		Leagues.Add( new League( "U_2", "League 1", "Lge1", Country.US, 2, 16, 2, 2, "U_2_P", League.PlayoffType.Standard, true, false ) );
	}

	/// <summary>
	/// Calls Reset on every cup in list order; leagues and the two continental competitions are
	/// left alone.
	/// </summary>
	public static void ResetCups( )
	{
		for( int i = 0; i < Cups.Count; i ++ )
		{
			Cups[ i ].Reset( );
		}
	}

	/// <summary>
	/// Asks each league to recompute its club positions from the results it currently holds;
	/// InitialiseLoadedGame calls it after replaying all played league fixtures.
	/// </summary>
	public static void UpdateClubRanks( )
	{
		foreach( League l in Leagues )
		{
			l.SetClubRanks( );
		}
	}

	/// <summary>
	/// Counts entries in Leagues with the given country, 0 when there are none, which makes the
	/// index and serialise loops skip that country. England, for example, counts 7 (E_1 to E_7).
	/// </summary>
	public static int GetLeagueCountForCountry( Country country )
	{
		return Leagues.FindAll( l => l._country == country ).Count;
	}

	/// <summary>
	/// Unlike GetLeague, which returns null, this logs and then throws when no league has the given
	/// country and tier. SerialiseCompetitionNames calls it for tiers 1..count, so a gap in a
	/// country's tiers stops serialisation with this exception.
	/// </summary>
	public static string GetLeagueID( Country country, int tier )
	{
		League league = Leagues.FirstOrDefault( l => ( l._country == country && l._tier == tier ) );
		if( league != null )
		{
			return league._compID;
		}

		else
		{
			Debug.LogError( "No league exists for " + country + " and tier " + tier );
			throw new Exception( "Invalid league/tier combination requested " + country + " and tier " + tier );
		}
	}

	/// <summary>
	/// Returns the first league with that country and tier, or null when none exists; callers must
	/// handle the null.
	/// </summary>
	public static League GetLeague( Country country, int tier )
	{
		return Leagues.FirstOrDefault( l => ( l._country == country && l._tier == tier ) );
	}

	/// <summary>
	/// Matches the main ID only, not a playoff ID, and returns null when absent; GetCompetition
	/// also accepts playoff IDs.
	/// </summary>
	public static League GetLeagueByID( string id )
	{
		return Leagues.FirstOrDefault( l => ( l._compID == id ) );
	}

	/// <summary>
	/// Builds every domestic cup, appending to Cups without clearing it. Round numbers go 1, 2, 3
	/// and so on, and the last round added is taken as the final: GetRoundCount returns the cup's
	/// round count and GetCompetitionWinner looks for the fixture whose round equals it. GetCupID
	/// looks cups up by country and _tier for 1 up to the country's cup count, so each country's
	/// cups need tiers without gaps.
	/// </summary>
	public static void InitialiseCups( )
	{
		CupData cupData = new CupData( "A_1C", "Copa Argentina", "Copa", Country.Argentina, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "A_2" },
		                  new[ ] { new FixtureGenerator.TargetDate( 18, DayOfWeek.Saturday, 14, 0 ) },
		                  new[ ]
		                  {
			                  new CupData.Participants( 2, Country.Argentina, 26, CupData.RankPref.Bottom ),
			                  new CupData.Participants( 3, Country.Argentina, 2, CupData.RankPref.Top )
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "A_2" },
		                  new[ ] { new FixtureGenerator.TargetDate( 22, DayOfWeek.Saturday, 8, 0 ) },
		                  new[ ] { new CupData.Participants( 2, Country.Argentina, 2, CupData.RankPref.Top ) } );
		cupData.AddRound( 3, "Round 3", CupData.RoundType.ReplayOnDraw, new[ ] { "A_2", "A_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) },
		                  new[ ]
		                  {
			                  new CupData.Participants( 1, Country.Argentina, 24, CupData.RankPref.Top ),
		                  } );
		cupData.AddRound( 4, "Round 4", CupData.RoundType.ReplayOnDraw, new[ ] { "A_2", "A_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 5, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "A_2", "A_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 6, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "A_2", "A_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 7, "Final", CupData.RoundType.OneLeg, new[ ] { "A_2", "A_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		// A cup joins the list only after all its rounds have been added, so Cups never holds a
		// partly built cup.
		Cups.Add( cupData );

		//B
		cupData = new CupData( "B_1C", "Copa Do Brazil", "Copa", Country.Brazil, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "B_2" }, new[ ] { new FixtureGenerator.TargetDate( 27, DayOfWeek.Saturday, 12, 0 ) },
		                  new[ ] {new CupData.Participants( 3, Country.Brazil, 4, CupData.RankPref.Top ),
			                  new CupData.Participants( 2, Country.Brazil, 20, CupData.RankPref.Top ),
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "B_2", "B_1" }, new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) },
		                  new[ ] { new CupData.Participants( 1, Country.Brazil, 20, CupData.RankPref.Top ) } );
		cupData.AddRound( 3, "Round 3", CupData.RoundType.ReplayOnDraw, new[ ] { "B_2", "B_1" }, new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 4, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "B_2", "B_1" }, new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 5, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "B_2", "B_1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 6, "Final", CupData.RoundType.OneLeg, new[ ] { "B_2", "B_1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );

		//E
		cupData = new CupData( "E_1C", "FA Cup", "FAC", Country.England, 1 );
		// The FA Cup ends up with ten rounds, so GetRoundCount("E_1C") returns 10 and its round-10
		// fixture decides the winner.
		cupData.AddRound( 1, "Qualifying Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "E_7", "E_6" },
		                  new[ ] { new FixtureGenerator.TargetDate( 10, DayOfWeek.Saturday, 8, 0 ) },
		                  new[ ]
		                  {
			                  new CupData.Participants( 6, Country.England, 6, CupData.RankPref.Bottom ),
			                  new CupData.Participants( 7, Country.England, 6, CupData.RankPref.Bottom ),
			                  new CupData.Participants( 8, Country.England, 4, CupData.RankPref.Top ),
		                  } );
		cupData.AddRound( 2, "Qualifying Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "E_7", "E_6", "E_5" },
		                  new[ ] { new FixtureGenerator.TargetDate( 14, DayOfWeek.Saturday, 32, 0 ) }, new[ ]
		                  {
			                  new CupData.Participants( 5, Country.England, 24, CupData.RankPref.Top ),
			                  new CupData.Participants( 6, Country.England, 16, CupData.RankPref.Top ),
			                  new CupData.Participants( 7, Country.England, 16, CupData.RankPref.Top ),
		                  } );
		cupData.AddRound( 3, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "E_7", "E_6", "E_5", "E_4", "E_3" },
		                  new[ ] { new FixtureGenerator.TargetDate( 18, DayOfWeek.Saturday, 40, 0 ) }, new[ ]
		                  {
			                  new CupData.Participants( 3, Country.England, 24, CupData.RankPref.Top ),
			                  new CupData.Participants( 4, Country.England, 24, CupData.RankPref.Top ),
		                  } );
		cupData.AddRound( 4, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "E_7", "E_6", "E_5", "E_4", "E_3" },
		                  new[ ] { new FixtureGenerator.TargetDate( 22, DayOfWeek.Saturday, 20, 0 ) } );
		cupData.AddRound( 5, "Round 3", CupData.RoundType.ReplayOnDraw, new[ ] { "E_5", "E_4", "E_3", "E_2", "E_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 27, DayOfWeek.Saturday, 32, 0 ) }, new[ ]
		                  {
			                  new CupData.Participants( 2, Country.England, 24, CupData.RankPref.Top ), new CupData.Participants( 1, Country.England, 20, CupData.RankPref.Top ),
		                  } );
		cupData.AddRound( 6, "Round 4", CupData.RoundType.ReplayOnDraw, new[ ] { "E_5", "E_4", "E_3", "E_2", "E_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) } );
		cupData.AddRound( 7, "Round 5", CupData.RoundType.ReplayOnDraw, new[ ] { "E_5", "E_4", "E_3", "E_2", "E_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 8, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "E_5", "E_4", "E_3", "E_2", "E_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 9, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "E_5", "E_4", "E_3", "E_2", "E_1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 10, "Final", CupData.RoundType.OneLeg, new[ ] { "E_5", "E_4", "E_3", "E_2", "E_1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );

		// "E_C2" has four characters like "E_1C", so its fixtures are likewise excluded from the
		// league replay in InitialiseLoadedGame; every lookup in this class compares the full ID.
		cupData = new CupData( "E_C2", "League Cup", "LgeCup", Country.England, 2 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.OneLeg, new[] {"E_4","E_3","E_2"}, new[] {new FixtureGenerator.TargetDate(6,DayOfWeek.Tuesday,36,0)}, 
			new[]{new CupData.Participants(4, Country.England, 24, CupData.RankPref.Top), new CupData.Participants(3, Country.England, 24, CupData.RankPref.Top), 
                new CupData.Participants(2, Country.England, 24, CupData.RankPref.Top)} );
		cupData.AddRound(2, "Round 2", CupData.RoundType.OneLeg, new[] { "E_4", "E_3", "E_2", "E_1" }, new[] { new FixtureGenerator.TargetDate(8, DayOfWeek.Tuesday, 24, 0) },
			new[]{new CupData.Participants(1, Country.England, 12, CupData.RankPref.Bottom)} );
		cupData.AddRound(3, "Round 3", CupData.RoundType.OneLeg, new[] { "E_4", "E_3", "E_2", "E_1" }, new[] { new FixtureGenerator.TargetDate(12, DayOfWeek.Tuesday, 16, 0) },
			new[] { new CupData.Participants(1, Country.England, 8, CupData.RankPref.Top) } );
		cupData.AddRound( 4, "Round 4", CupData.RoundType.OneLeg, new[] { "E_4", "E_3", "E_2", "E_1" }, new[] { new FixtureGenerator.TargetDate(17, DayOfWeek.Tuesday, 8, 0) } );
		cupData.AddRound(5, "Quarter Final", CupData.RoundType.OneLeg, new[] { "E_4", "E_3", "E_2", "E_1" }, new[] { new FixtureGenerator.TargetDate(22, DayOfWeek.Tuesday, 4, 0) } );
		// A TwoLeg round gets two TargetDate entries, one for each leg, while OneLeg and
		// ReplayOnDraw rounds get a single one.
		cupData.AddRound(6, "Semi Final", CupData.RoundType.TwoLeg, new[] { "E_4", "E_3", "E_2", "E_1" }, new[] { new FixtureGenerator.TargetDate(27, DayOfWeek.Tuesday, 2, 0), new FixtureGenerator.TargetDate(30, DayOfWeek.Wednesday, 2, 0) } );
		cupData.AddRound(7, "Final", CupData.RoundType.OneLeg, new[] { "E_4", "E_3", "E_2", "E_1" }, new[] { new FixtureGenerator.TargetDate(34, DayOfWeek.Sunday, 1, 0) } );
		Cups.Add( cupData );

		cupData = new CupData( "E_C3", "League Trophy", "LgeT", Country.England, 3 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.OneLeg, new[] {"E_4","E_3"}, new[] {new FixtureGenerator.TargetDate(9,DayOfWeek.Tuesday,16,0)}, 
			new[]{new CupData.Participants(3, Country.England, 8, CupData.RankPref.Bottom), new CupData.Participants(4, Country.England, 24, CupData.RankPref.Top) } );
		cupData.AddRound(2, "Round 2", CupData.RoundType.OneLeg, new[] { "E_4", "E_3" }, new[] { new FixtureGenerator.TargetDate(14, DayOfWeek.Tuesday, 16, 0) },
			new[]{new CupData.Participants(3, Country.England, 16, CupData.RankPref.Top)} );
		cupData.AddRound(3, "Round 3", CupData.RoundType.OneLeg, new[] { "E_4", "E_3" }, new[] { new FixtureGenerator.TargetDate(20, DayOfWeek.Tuesday, 8, 0) } );
		cupData.AddRound( 4, "Quarter Final", CupData.RoundType.OneLeg, new[] { "E_4", "E_3" }, new[] { new FixtureGenerator.TargetDate(24, DayOfWeek.Tuesday, 4, 0) } );
		cupData.AddRound(5, "Semi Final", CupData.RoundType.TwoLeg, new[] { "E_4", "E_3" }, new[] { new FixtureGenerator.TargetDate(29, DayOfWeek.Tuesday, 2, 0), new FixtureGenerator.TargetDate(31, DayOfWeek.Thursday, 2, 0) } );
		cupData.AddRound(6, "Final", CupData.RoundType.OneLeg, new[] { "E_4", "E_3" }, new[] { new FixtureGenerator.TargetDate(39, DayOfWeek.Sunday, 1, 0) } );
		Cups.Add( cupData );

		// England is the only country with more than one cup here, four in all, so its cups occupy
		// four consecutive slots after its seven leagues in GetCompetitionIndex.
		cupData = new CupData( "E_C4", "Non League Trophy", "NLT", Country.England, 4 );
		cupData.AddRound( 1, "Qualifying Round 1", CupData.RoundType.OneLeg, new[] {"E_7","E_6"}, new[] {new FixtureGenerator.TargetDate(6,DayOfWeek.Tuesday,16,0)}, 
			new[]{new CupData.Participants(8, Country.England, 4, CupData.RankPref.Top), new CupData.Participants(7, Country.England, 14, CupData.RankPref.Top), new CupData.Participants(6, Country.England, 14, CupData.RankPref.Top)} );
		cupData.AddRound(2, "Qualifying Round 2", CupData.RoundType.OneLeg, new[] { "E_7", "E_6" }, new[] { new FixtureGenerator.TargetDate(8, DayOfWeek.Tuesday, 16, 0) },
			new[]{new CupData.Participants(7, Country.England, 8, CupData.RankPref.Bottom), new CupData.Participants(6, Country.England, 8, CupData.RankPref.Bottom)} );
		cupData.AddRound(3, "Qualifying Round 3", CupData.RoundType.OneLeg, new[] { "E_7", "E_6", "E_5" }, new[] { new FixtureGenerator.TargetDate(12, DayOfWeek.Tuesday, 8, 0) } );
		cupData.AddRound( 4, "Round 1", CupData.RoundType.OneLeg, new[] { "E_7", "E_6", "E_5" }, new[] { new FixtureGenerator.TargetDate(16, DayOfWeek.Tuesday, 16, 0) },
			new[]{new CupData.Participants(5, Country.England, 24, CupData.RankPref.Top)} );
		cupData.AddRound(5, "Round 2", CupData.RoundType.OneLeg, new[] { "E_7", "E_6", "E_5" }, new[] { new FixtureGenerator.TargetDate(32, DayOfWeek.Tuesday, 8, 0) } );
		cupData.AddRound(6, "Quarter Final", CupData.RoundType.OneLeg, new[] { "E_7", "E_6", "E_5" }, new[] { new FixtureGenerator.TargetDate(35, DayOfWeek.Tuesday, 4, 0) } );
		cupData.AddRound(7, "Semi Final", CupData.RoundType.TwoLeg, new[] { "E_7", "E_6", "E_5" }, new[] { new FixtureGenerator.TargetDate(36, DayOfWeek.Tuesday, 2, 0), new FixtureGenerator.TargetDate(40, DayOfWeek.Tuesday, 2, 0) } );
		cupData.AddRound(8, "Final", CupData.RoundType.OneLeg, new[] { "E_7", "E_6", "E_5" }, new[] { new FixtureGenerator.TargetDate(47, DayOfWeek.Sunday, 1, 0) } );
		Cups.Add( cupData );

		//F
		cupData = new CupData( "F_1C", "Coupe De Fra", "Coupe", Country.France, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "F_3", "F_2", "F_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 27, DayOfWeek.Saturday, 32, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 4, Country.France, 6, CupData.RankPref.Top ),
			                  new CupData.Participants( 3, Country.France, 18, CupData.RankPref.Top ),
			                  new CupData.Participants( 2, Country.France, 20, CupData.RankPref.Top ),
			                  new CupData.Participants( 1, Country.France, 20, CupData.RankPref.Top )
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "F_3", "F_2", "F_1" }, new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) } );
		cupData.AddRound( 3, "Round 3", CupData.RoundType.ReplayOnDraw, new[ ] { "F_3", "F_2", "F_1" }, new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 4, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "F_3", "F_2", "F_1" }, new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 5, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "F_3", "F_2", "F_1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 6, "Final", CupData.RoundType.OneLeg, new[ ] { "F_3", "F_2", "F_1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );

		//G
		cupData = new CupData( "G_1C", "German Cup", "GCup", Country.Germany, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "G_3", "G_2", "G_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 27, DayOfWeek.Saturday, 32, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 4, Country.Germany, 8, CupData.RankPref.Top ),
			                  new CupData.Participants( 3, Country.Germany, 20, CupData.RankPref.Top ),
			                  new CupData.Participants( 2, Country.Germany, 18, CupData.RankPref.Top ),
			                  new CupData.Participants( 1, Country.Germany, 18, CupData.RankPref.Top )
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "G_3", "G_2", "G_1" }, new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) } );
		cupData.AddRound( 3, "Round 3", CupData.RoundType.ReplayOnDraw, new[ ] { "G_3", "G_2", "G_1" }, new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 4, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "G_3", "G_2", "G_1" }, new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 5, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "G_3", "G_2", "G_1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 6, "Final", CupData.RoundType.OneLeg, new[ ] { "G_3", "G_2", "G_1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );

		//I
		cupData = new CupData( "I_1C", "Coppa Italia", "Coppa", Country.Italy, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "I_3", "I_2", "I_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 27, DayOfWeek.Saturday, 32, 0 ) },
		                  new[ ]
		                  {
			                  new CupData.Participants( 4, Country.Italy, 2, CupData.RankPref.Top ),
			                  new CupData.Participants( 3, Country.Italy, 22, CupData.RankPref.Top ),
			                  new CupData.Participants( 2, Country.Italy, 20, CupData.RankPref.Top ),
			                  new CupData.Participants( 1, Country.Italy, 20, CupData.RankPref.Top )
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "I_3", "I_2", "I_1" }, new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) } );
		cupData.AddRound( 3, "Round 3", CupData.RoundType.ReplayOnDraw, new[ ] { "I_3", "I_2", "I_1" }, new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 4, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "I_3", "I_2", "I_1" }, new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 5, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "I_3", "I_2", "I_1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 6, "Final", CupData.RoundType.OneLeg, new[ ] { "I_3", "I_2", "I_1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );

		//M
		cupData = new CupData( "M_1C", "Copa MX", "Copa MX", Country.Mexico, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "M_2" }, new[ ] { new FixtureGenerator.TargetDate( 27, DayOfWeek.Saturday, 4, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 3, Country.Mexico, 2, CupData.RankPref.Top ),
			                  new CupData.Participants( 2, Country.Mexico, 6, CupData.RankPref.Bottom )
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "M_2", "M_1" }, new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 2, Country.Mexico, 10, CupData.RankPref.Top ),
			                  new CupData.Participants( 1, Country.Mexico, 18, CupData.RankPref.Top )
		                  } );
		cupData.AddRound( 3, "Round 3", CupData.RoundType.ReplayOnDraw, new[ ] { "M_2", "M_1" }, new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 4, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "M_2", "M_1" }, new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 5, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "M_2", "M_1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 6, "Final", CupData.RoundType.OneLeg, new[ ] { "M_2", "M_1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );

		//N
		cupData = new CupData( "N_1C", "Dutch Cup", "DCup", Country.Netherlands, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "N_2" }, new[ ] { new FixtureGenerator.TargetDate( 27, DayOfWeek.Saturday, 6, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 3, Country.Netherlands, 2, CupData.RankPref.Top ),
			                  new CupData.Participants( 2, Country.Netherlands, 10, CupData.RankPref.Bottom )
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "N_2", "N_1" }, new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 2, Country.Netherlands, 8, CupData.RankPref.Top ),
			                  new CupData.Participants( 1, Country.Netherlands, 18, CupData.RankPref.Top )
		                  } );
		cupData.AddRound( 3, "Round 3", CupData.RoundType.ReplayOnDraw, new[ ] { "N_2", "N_1" }, new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 4, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "N_2", "N_1" }, new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 5, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "N_2", "N_1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 6, "Final", CupData.RoundType.OneLeg, new[ ] { "N_2", "N_1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );

		//P
		cupData = new CupData( "P_1C", "Taca de Portugal", "Taca", Country.Portugal, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "P_2", "P_1" }, new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 2, Country.Portugal, 14, CupData.RankPref.Top ),
			                  new CupData.Participants( 1, Country.Portugal, 18, CupData.RankPref.Top )
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "P_2", "P_1" }, new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 3, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "P_2", "P_1" }, new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 4, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "P_2", "P_1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 5, "Final", CupData.RoundType.OneLeg, new[ ] { "P_2", "P_1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );

		//R
		cupData = new CupData( "R_1C", "Russian Cup", "RCup", Country.Russia, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "R_2", "R_1" }, new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 2, Country.Russia, 16, CupData.RankPref.Top ),
			                  new CupData.Participants( 1, Country.Russia, 16, CupData.RankPref.Top )
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "R_2", "R_1" }, new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 3, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "R_2", "R_1" }, new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 4, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "R_2", "R_1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 5, "Final", CupData.RoundType.OneLeg, new[ ] { "R_2", "R_1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );

		//S
		cupData = new CupData( "SC1C", "Scottish Cup", "SCup", Country.Scotland, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "SC3", "SC2", "SC1" }, new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 3, Country.Scotland, 10, CupData.RankPref.Top ),
			                  new CupData.Participants( 2, Country.Scotland, 10, CupData.RankPref.Top ),
			                  new CupData.Participants( 1, Country.Scotland, 12, CupData.RankPref.Top )
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "SC3", "SC2", "SC1" }, new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 3, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "SC3", "SC2", "SC1" }, new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 4, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "SC3", "SC2", "SC1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 5, "Final", CupData.RoundType.OneLeg, new[ ] { "SC3", "SC2", "SC1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );

		cupData = new CupData( "S_1C", "Copa Del Rey", "Copa", Country.Spain, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "S_3", "S_2", "S_1" },
		                  new[ ] { new FixtureGenerator.TargetDate( 27, DayOfWeek.Saturday, 32, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 3, Country.Spain, 22, CupData.RankPref.Top ),
			                  new CupData.Participants( 2, Country.Spain, 22, CupData.RankPref.Top ),
			                  new CupData.Participants( 1, Country.Spain, 20, CupData.RankPref.Top )
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "S_3", "S_2", "S_1" }, new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) } );
		cupData.AddRound( 3, "Round 3", CupData.RoundType.ReplayOnDraw, new[ ] { "S_3", "S_2", "S_1" }, new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 4, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "S_3", "S_2", "S_1" }, new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 5, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "S_3", "S_2", "S_1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 6, "Final", CupData.RoundType.OneLeg, new[ ] { "S_3", "S_2", "S_1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );

		//T
		cupData = new CupData( "T_1C", "Turkish Cup", "Cup", Country.Turkey, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "T_2" }, new[ ] { new FixtureGenerator.TargetDate( 27, DayOfWeek.Saturday, 10, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 3, Country.Turkey, 6, CupData.RankPref.Top ),
			                  new CupData.Participants( 2, Country.Turkey, 14, CupData.RankPref.Bottom )
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "T_2", "T_1" }, new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 2, Country.Turkey, 4, CupData.RankPref.Top ),
			                  new CupData.Participants( 1, Country.Turkey, 18, CupData.RankPref.Top )
		                  } );
		cupData.AddRound( 3, "Round 3", CupData.RoundType.ReplayOnDraw, new[ ] { "T_2", "T_1" }, new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 4, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "T_2", "T_1" }, new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 5, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "T_2", "T_1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 6, "Final", CupData.RoundType.OneLeg, new[ ] { "T_2", "T_1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );

		//U
		cupData = new CupData( "U_1C", "National Cup", "Cup", Country.US, 1 );
		cupData.AddRound( 1, "Round 1", CupData.RoundType.ReplayOnDraw, new[ ] { "U_2", "U_1" }, new[ ] { new FixtureGenerator.TargetDate( 30, DayOfWeek.Saturday, 16, 0 ) },
		                  new[ ] {
			                  new CupData.Participants( 2, Country.US, 16, CupData.RankPref.Top ),
			                  new CupData.Participants( 1, Country.US, 16, CupData.RankPref.Top )
		                  } );
		cupData.AddRound( 2, "Round 2", CupData.RoundType.ReplayOnDraw, new[ ] { "U_2", "U_1" }, new[ ] { new FixtureGenerator.TargetDate( 33, DayOfWeek.Saturday, 8, 0 ) } );
		cupData.AddRound( 3, "Quarter Final", CupData.RoundType.ReplayOnDraw, new[ ] { "U_2", "U_1" }, new[ ] { new FixtureGenerator.TargetDate( 36, DayOfWeek.Saturday, 4, 0 ) } );
		cupData.AddRound( 4, "Semi Final", CupData.RoundType.OneLeg, new[ ] { "U_2", "U_1" }, new[ ] { new FixtureGenerator.TargetDate( 42, DayOfWeek.Saturday, 2, 0 ) } );
		cupData.AddRound( 5, "Final", CupData.RoundType.OneLeg, new[ ] { "U_2", "U_1" }, new[ ] { new FixtureGenerator.TargetDate( 46, DayOfWeek.Saturday, 1, 0 ) } );
		Cups.Add( cupData );
	}

	/// <summary>
	/// Finds the final by asking GetRoundCount for the last round and taking the first fixture of
	/// that competition with that round number. Returns null when no such fixture exists or it has
	/// not been played. For "E_C2" the count is 7, so the winner comes from the round-7 fixture.
	/// For a league ID, GetRoundCount logs an error and returns 0, and the search then looks for a
	/// round-0 fixture.
	/// </summary>
	public static Club GetCompetitionWinner( string competitionID )
	{
		Fixture finalFixture = FixtureManager.GetAllFixtures( ).Find( c => c._compID == competitionID && c._round == GetRoundCount( competitionID ) );
		if( finalFixture != null && finalFixture._played )
		{
			return finalFixture.GetWinner( );
		}

		return null;
	}

	/// <summary>
	/// Continental and special competitions have fixed counts: 7 for "UEFA_1", 6 for "UEFA_2", 3
	/// for "F", 1 for "U23" and 1 for each winners cup. Domestic cups report the number of rounds
	/// in their CupData. Any other ID, league IDs included, logs an error and gives 0.
	/// </summary>
	public static int GetRoundCount( string compID )
	{
		if( compID == "UEFA_1" )
		{
			return 7;
		}

		if( compID == "UEFA_2" )
		{
			return 6;
		}

		if( compID == "F" )
		{
			return 3;
		}

		if( compID == "U23" )
		{
			return 1;
		}

		if( IsWinnersCup( compID ) )
		{
			return 1;
		}

		CupData cup = Cups.FirstOrDefault( c => c._compID == compID );
		if( cup != null )
		{
			return cup.GetRoundCount( );
		}

		Debug.LogError( "Trying to get round count for none cup" );
		return 0;
	}

	public static int GetGuaranteedCLQualifiers( Country country )
	{
		return 0;
	}

	public static int GetGuaranteedEuropaQualifiers( Country country )
	{
		return 0;
	}

	/// <summary>
	/// The group lookup is passed straight to the Europa League object, which handles any range
	/// checking on groupNum.
	/// </summary>
	public static CupEntry[ ] GetEuropaLeagueGroup( int groupNum )
	{
		return EuroLeague.GetGroup( groupNum );
	}

	public static CupEntry[ ] GetChampionsLeagueGroup( int groupNum )
	{
		// Same as GetEuropaLeagueGroup, but for the Champions League object.
		return ChampsLeague.GetGroup( groupNum );
	}

	/// <summary>
	/// End-of-season step, and the order matters. The user's title is credited while ranks still
	/// describe the finished season; each league then runs its promotion and relegation; cup
	/// winners are stored; every club's league is cleared; and each league repopulates, so no club
	/// keeps a league from the old season.
	/// </summary>
	public static void HandlePromotionRelegation( )
	{
		DataManager.Instance.CurrentUser.RelegatedLastSeason = false;
		Club player = GameController.Instance.GetMyClub();
		// Rank 1, as GetCurrentRank reports it, records a title for the current league ID and
		// year, adds 1 to reputation and, only when the club's tier is 1, adds 200000 fans.
		if (player != null && player.GetCurrentRank() == 1)
		{
			DataManager.Instance.CurrentUser.IncreaseLeagueTitles(player.GetCurrentLeague()._compID, DateManager.GetDate().Year);
			DataManager.Instance.CurrentUser.AdjustReputation(1f, true);
			if (player.GetTier(false) == 1)
			{
				player.AdjustFanbase(200000);
			}			
		}
		for( int i = 0; i < Leagues.Count; i ++ )
		{
			Leagues[ i ].HandlePromotionRelegation( );
		}

		// Runs before the league memberships are cleared and repopulated, and reads
		// GetCupWinner().ClubID for every cup, so each cup needs a winner by this point.
		StoreCupWinners( );
		// Clearing every club first means PopulateLeague starts from clubs with no league; without
		// this, clubs would stay attached to their old division.
		for( int i = 0; i < DataManager.Instance.Clubs.Count; i ++ )
		{
			DataManager.Instance.Clubs[ i ].SetCurrentLeague( null );
		}

		for( int i = 0; i < Leagues.Count; i ++ )
		{
			Leagues[ i ].PopulateLeague( true );
		}
	}

	/// <summary>
	/// Recognises the eleven two-letter winners-cup codes. GetRoundCount, GetCompetitionIndex,
	/// GetCompetition, GetCompetitionType and the name methods all test this before searching
	/// Leagues and Cups. A code added here also needs a case in GetCompetitionName, or that method
	/// falls through to the league and cup search and returns an empty name.
	/// </summary>
	public static bool IsWinnersCup( string compID )
	{
		switch( compID )
		{
			case "AS":
			case "BS":
			case "ES":
			case "FS":
			case "GS":
			case "IS":
			case "NS":
			case "PS":
			case "RS":
			case "SS":
			case "TS":
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Records each domestic cup's winner against the cup ID, in list order; it calls ClubID on
	/// GetCupWinner's result without checking for null.
	/// </summary>
	public static void StoreCupWinners( )
	{
		for( int i = 0; i < Cups.Count; i ++ )
		{
			DataManager.Instance.CurrentUser.SetDomCupWinner( Cups[ i ]._compID, Cups[ i ].GetCupWinner( ).ClubID );
		}
	}

	/// <summary>
	/// Maps an ID to its slot in the user's competitionNames array. Slot 0 is "UEFA_1" and slot 1
	/// is "UEFA_2". After that, for each Country value in declaration order, come that country's
	/// leagues by tier, then its cups by tier. A playoff ID gives its league's slot. "F", "U23",
	/// winners cups and unknown IDs give -1, meaning no custom name.
	/// </summary>
	public static int GetCompetitionIndex( string compID )
	{
		if( compID == "F" || compID == "U23" || IsWinnersCup( compID ) )
		{
			return -1;
		}

		int idx = 0;
		if (compID == "UEFA_1")
		{
			return idx;
		}

		idx ++;
		if (compID == "UEFA_2")
		{
			return idx;
		}

		idx ++;
		// Matching _playoffID too means "E_2_P" gets the same slot as "E_2", so a league and its
		// playoffs share one custom name.
		Competition comp = Leagues.FirstOrDefault( c => ( c._compID == compID || c._playoffID == compID ) );
		bool isLeague = true;
		if( comp == null )
		{
			// Only reached when no league matched, so a cup is never confused with a league that
			// has the same country and tier.
			comp = Cups.FirstOrDefault( c => c._compID == compID );
			isLeague = false;

			if( comp == null )
			{
				return -1;
			}
		}

		// If Argentina were the first Country value, A_1 would get 2, A_2 3, the cup "A_1C" 4, and
		// the next country would start at 5. Countries with no leagues or cups add nothing. This
		// counting must match SerialiseCompetitionNames step for step, or loaded names end up
		// attached to the wrong competitions.
		foreach( Country country in Enum.GetValues( typeof( Country ) ) )
		{
			int count = GetLeagueCountForCountry( country );
			for( int i = 0; i < count; i ++ )
			{
				// Every tier advances idx even when comp is not a league, so later cups get the
				// right offset, and the isLeague test keeps a cup with the same country and tier
				// from matching here.
				if( isLeague && comp._country == country && comp._tier == i + 1 )
				{
					return idx;
				}

				idx ++;
			}

			count = GetCupCountForCountry( country );
			for( int i = 0; i < count; i ++ )
			{
				if( !isLeague && comp._country == country && comp._tier == i + 1 )
				{
					return idx;
				}

				idx ++;
			}
		}

		return -1;
	}

	/// <summary>
	/// Writes two length-prefixed strings: a 16-bit byte count from BitConverter, in machine byte
	/// order, followed by the UTF-8 bytes. The ID comes first, then the user's custom name at slot
	/// idx. A null or empty string writes only a zero count. "E_1" with no custom name yields 2 + 3
	/// + 2 = 7 bytes. idx must lie inside competitionNames, and the short cast limits each string
	/// to 32767 bytes.
	/// </summary>
	public static byte[ ] SerialiseCompetitionName( string compid, int idx )
	{
		List <byte> bytelist = new List <byte>( );
		if( string.IsNullOrEmpty( compid ) )
		{
			bytelist.AddRange( BitConverter.GetBytes( (short)0 ) );
		}

		else
		{
			// The prefix counts UTF-8 bytes, not characters, so the reader can skip exactly that
			// many bytes even for non-ASCII names.
			bytelist.AddRange( BitConverter.GetBytes( (short)System.Text.Encoding.UTF8.GetByteCount( compid ) ) );
			byte[ ] bytes = System.Text.Encoding.UTF8.GetBytes( compid );
			bytelist.AddRange( bytes );
		}

		if( string.IsNullOrEmpty( DataManager.Instance.CurrentUser.competitionNames[ idx ] ) )
		{
			bytelist.AddRange( BitConverter.GetBytes( (short)0 ) );
		}

		else
		{
			bytelist.AddRange( BitConverter.GetBytes( (short)System.Text.Encoding.UTF8.GetByteCount( DataManager.Instance.CurrentUser.competitionNames[ idx ] ) ) );
			byte[ ] bytes = System.Text.Encoding.UTF8.GetBytes( DataManager.Instance.CurrentUser.competitionNames[ idx ] );
			bytelist.AddRange( bytes );
		}

		return bytelist.ToArray( );
	}

	/// <summary>
	/// Emits one record per slot, in the same order as GetCompetitionIndex, so record n carries
	/// competitionNames[n] together with its ID. GetLeagueID throws on a gap in a country's league
	/// tiers, while GetCupID returns an empty ID, which is written as a zero-length string.
	/// </summary>
	public static byte[ ] SerialiseCompetitionNames( )
	{
		List <byte> bytelist = new List <byte>( );

		int idx = 0;

		bytelist.AddRange( SerialiseCompetitionName( "UEFA_1", idx ) );
		idx ++;

		bytelist.AddRange( SerialiseCompetitionName( "UEFA_2", idx ) );
		idx ++;

		foreach( Country country in Enum.GetValues( typeof( Country ) ) )
		{
			int count = GetLeagueCountForCountry( country );
			for( int i = 0; i < count; i ++ )
			{
				bytelist.AddRange( SerialiseCompetitionName( GetLeagueID( country, i + 1 ), idx ) );
				idx ++;
			}

			count = GetCupCountForCountry( country );
			for( int i = 0; i < count; i ++ )
			{
				bytelist.AddRange( SerialiseCompetitionName( GetCupID( country, i + 1 ), idx ) );
				idx ++;
			}
		}

		return bytelist.ToArray( );
	}

	/// <summary>
	/// Reads one record written by SerialiseCompetitionName starting at index, and returns the
	/// index just past it so callers can chain calls over a buffer. A record at 10 holding "E_1"
	/// and an empty name returns 10 + 2 + 3 + 2 = 17. A zero or negative count reads as an empty
	/// string and advances only past the 2-byte count.
	/// </summary>
	public static int DeserializeCompetitionName( byte[ ] data, int index )
	{
		short num = 0;
		num = BitConverter.ToInt16( data, index );
		index += 2;
		string compid;
		if( num > 0 )
		{
			compid = System.Text.Encoding.UTF8.GetString( data, index, num );
			index += num;
		}

		else
		{
			compid = string.Empty;
		}

		num = BitConverter.ToInt16( data, index );
		index += 2;
		string cname;
		if( num > 0 )
		{
			cname = System.Text.Encoding.UTF8.GetString( data, index, num );
			index += num;
		}

		else
		{
			cname = string.Empty;
		}

		// The name is applied by ID through SetCompetitionName, not by record position; an ID that
		// resolves to slot -1 or past the array has its name dropped.
		SetCompetitionName( compid, cname );

		return index;
	}

	/// <summary>
	/// Resolves IDs in this order: the two continental objects, then a new Friendly or WinnersCup
	/// instance on every call, then leagues by main or playoff ID, then cups. Any other ID throws,
	/// so GoToExtraTime and GetRevenueType also fail on unknown IDs.
	/// </summary>
	public static Competition GetCompetition( string id )
	{
		if( id == "UEFA_1" )
			return ChampsLeague;

		if( id == "UEFA_2" )
			return EuroLeague;

		if( id == "F" || id == "U23" )
			return new Friendly( );

		if( IsWinnersCup( id ) )
			return new WinnersCup( );

		Competition comp = Leagues.FirstOrDefault( c => ( c._compID == id || c._playoffID == id ) );
		if( comp == null )
		{
			comp = Cups.FirstOrDefault( c => c._compID == id );
		}

		if( comp == null )
		{
			throw new Exception( "Competition not found for id: " + id );
		}

		return comp;
	}

	/// <summary>
	/// Follows the same order as GetCompetition. A league found by its playoff ID rather than its
	/// main ID gives Playoffs, so "E_2_P" gives Playoffs and "E_2" gives League. Unknown IDs throw.
	/// </summary>
	public static FixtureType GetCompetitionType( string id )
	{
		if( id == "UEFA_1" )
		{
			return FixtureType.Champs;
		}

		if( id == "UEFA_2" )
		{
			return FixtureType.Euro;
		}

		if( id == "F" || id == "U23" )
		{
			return FixtureType.Friendly;
		}

		if( IsWinnersCup( id ) )
		{
			return FixtureType.WinnersCup;
		}

		Competition comp = Leagues.FirstOrDefault( c => ( c._compID == id || c._playoffID == id ) );
		if( comp != null )
		{
			if( id == comp._compID )
			{
				return FixtureType.League;
			}

			return FixtureType.Playoffs;
		}

		comp = Cups.FirstOrDefault( c => c._compID == id );

		if( comp != null )
		{
			return FixtureType.DomCup;
		}

		if( comp == null )
		{
			throw new Exception( "Competition not found for id: " + id );
		}

		return FixtureType.Friendly;
	}

	/// <summary>
	/// Fixtures of type None are ignored entirely. For the rest, fans can shift between a decided
	/// match's two clubs, and then the result goes to the owning competition. Friendly and
	/// WinnersCup fixtures can still get the fan shift, but no competition update, because the
	/// switch has no case for them.
	/// </summary>
	public static void ReportMatchResult( Fixture fixture )
	{
		if( fixture._fixtureType == FixtureType.None )
		{
			return;
		}

		// fanbase reaction
		Club winner, loser;
		int fanReaction;

		if( fixture.GetWinner( ) != null )
		{
			winner = fixture.GetWinner( );
			loser = fixture.GetLoser( );
			// Fans move only when the winner's fanbase is more than a tenth larger than the
			// loser's, using integer division. The amount is the smaller of 1/300 of the loser's
			// fans and 1/150 of the winner's. With a loser at 30000 and a winner at 40000, 40000 >
			// 33000 and min(100, 266) = 100 fans move from loser to winner. A smaller club that
			// wins gains nothing, and nothing changes when GetWinner returns null.
			if( winner.Fanbase > loser.Fanbase + loser.Fanbase / 10 )
			{
				fanReaction = Mathf.Min( loser.Fanbase / 300, winner.Fanbase / 150 );
				winner.AdjustFanbase( fanReaction );
				loser.AdjustFanbase( -fanReaction );
			}
		}

		switch( fixture._fixtureType )
		{
			case FixtureType.Champs:
				ChampsLeague.ReportMatchResult( fixture );
				break;

			case FixtureType.Euro:
				EuroLeague.ReportMatchResult( fixture );
				break;

			case FixtureType.League:
			case FixtureType.Playoffs:
				// The null-conditional call quietly skips a fixture whose ID matches no league or
				// playoff.
				Competition comp = Leagues.FirstOrDefault( c => c._compID == fixture._compID || c._playoffID == fixture._compID );
				comp?.ReportMatchResult( fixture );

				break;

			case FixtureType.DomCup:
				// Reuses the comp variable declared in the League case; an ID matching no cup is
				// skipped the same way.
				comp = Cups.FirstOrDefault( c => c._compID == fixture._compID );
				comp?.ReportMatchResult( fixture );

				break;
		}
	}

	/// <summary>
	/// Uses the same routing as ReportMatchResult, without the None check or the fan shift; fixture
	/// types with no case do nothing.
	/// </summary>
	public static void CheckForCompetitionMessages( int result, Fixture fixture, int ourRank, Club opponent, int opponentRank )
	{
		switch( fixture._fixtureType )
		{
			case FixtureType.Champs:
				ChampsLeague.CheckForCompetitionMessages( result, fixture, ourRank, opponent, opponentRank );
				break;

			case FixtureType.Euro:
				EuroLeague.CheckForCompetitionMessages( result, fixture, ourRank, opponent, opponentRank );
				break;

			case FixtureType.League:
			case FixtureType.Playoffs:
				Competition comp = Leagues.FirstOrDefault( c => c._compID == fixture._compID || c._playoffID == fixture._compID );
				comp?.CheckForCompetitionMessages( result, fixture, ourRank, opponent, opponentRank );

				break;

			case FixtureType.DomCup:
				comp = Cups.FirstOrDefault( c => c._compID == fixture._compID );
				comp?.CheckForCompetitionMessages( result, fixture, ourRank, opponent, opponentRank );

				break;
		}
	}

	/// <summary>
	/// Leaves the extra-time rule to the fixture's competition; an unknown ID throws inside
	/// GetCompetition.
	/// </summary>
	public static bool GoToExtraTime( Fixture fixture )
	{
		return GetCompetition( fixture._compID ).GoToExtraTime( fixture );
	}

	/// <summary>
	/// Gives a round's match count for domestic cups only; every other ID, continental ones
	/// included, yields 0. CheckForClubCupDrawMessages treats a count of 1 as a final.
	/// </summary>
	public static int GetMatchCount( string compID, int round )
	{
		CupData cup = Cups.FirstOrDefault( c => c._compID == compID );
		if( cup != null )
		{
			return cup.GetRound( round )._matchCount;
		}

		return 0;
	}

	/// <summary>
	/// Stores a custom name only when the ID has a slot inside the array; other IDs are ignored
	/// silently. Storing an empty string restores the default, because GetCompetitionName skips
	/// empty custom names.
	/// </summary>
	public static void SetCompetitionName( string compID, string newName )
	{
		int idx = GetCompetitionIndex( compID );
		if( idx != -1 && idx < DataManager.Instance.CurrentUser.competitionNames.Length )
		{
			DataManager.Instance.CurrentUser.competitionNames[ idx ] = newName;
		}
	}

	/// <summary>
	/// Returns null when the ID has no slot, otherwise whatever is stored, which may be empty.
	/// </summary>
	public static string GetUserSetCompetitionName( string compID )
	{
		int idx = GetCompetitionIndex( compID );
		if( idx != -1 && idx < DataManager.Instance.CurrentUser.competitionNames.Length )
		{
			return DataManager.Instance.CurrentUser.competitionNames[ idx ];
		}

		return null;
	}

	/// <summary>
	/// A non-empty custom name wins over every default. After that come the localised continental
	/// and friendly names, the hard-coded winners-cup names, and then the league's or cup's own
	/// Name(). Unknown IDs give an empty string, and a playoff ID shows its league's name.
	/// </summary>
	public static string GetCompetitionName( string compID )
	{
		string n = GetUserSetCompetitionName( compID );
		if( n != null && n != string.Empty )
		{
			return n;
		}

		if( compID == "UEFA_1" )
		{
			return ScriptLocalization.ChampionsLeague;
		}

		if( compID == "UEFA_2" )
		{
			return ScriptLocalization.EuropaLeague;
		}

		if( compID == "F" || compID == "U23" )
		{
			return ScriptLocalization.Friendly;
		}

		if( IsWinnersCup( compID ) )
		{
			switch( compID )
			{
				case "AS":
					return "Supercopa Argentina";
				case "BS":
					return "Supercopa do Brasil";
				case "ES":
					return "Community Shield";
				case "FS":
					return "Trophée des Championes";
				case "GS":
					return "DFL Supercup";
				case "IS":
					return "Supercoppa Italiana";
				case "NS":
					return "Johan Cruyff Shield";
				case "PS":
					return "Supertaça Cândido de Oliveira";
				case "RS":
					return "Russian Supercup";
				case "SS":
					return "Supercope de Espana";
				case "TS":
					return "Turkish Super Cup";
			}
		}

		Competition comp = Leagues.FirstOrDefault( c => ( c._compID == compID || c._playoffID == compID ) );
		if( comp != null )
		{
			return comp.Name( );
		}

		comp = Cups.FirstOrDefault( c => c._compID == compID );
		if( comp != null )
		{
			return comp.Name( );
		}

		return string.Empty;
	}

	/// <summary>
	/// Does no custom-name lookup, so a renamed competition keeps its default short name. Every
	/// winners cup shares the same short label.
	/// </summary>
	public static string GetShortCompetitionName( string compID )
	{
		if( compID == "UEFA_1" )
		{
			return "LCha";
		}

		if( compID == "UEFA_2" )
		{
			return "Euro";
		}

		if( compID == "F" || compID == "U23" )
		{
			return ScriptLocalization.FriendlyShort;
		}

		if( IsWinnersCup( compID ) )
		{
			return "SCup";
		}

		Competition comp = Leagues.FirstOrDefault( c => ( c._compID == compID || c._playoffID == compID ) );

		if( comp != null )
		{
			return comp.ShortName( );
		}

		comp = Cups.FirstOrDefault( c => c._compID == compID );
		if( comp != null )
		{
			return comp.ShortName( );
		}

		return string.Empty;
	}

	/// <summary>
	/// Counts cups with the given country; England gives 4, and a country with none gives 0.
	/// </summary>
	public static int GetCupCountForCountry( Country country )
	{
		return Cups.FindAll( c => c._country == country ).Count;
	}

	/// <summary>
	/// Returns an empty string instead of throwing when no cup has that country and tier, unlike
	/// GetLeagueID.
	/// </summary>
	public static string GetCupID( Country country, int cupTier )
	{
		Competition comp = Cups.FirstOrDefault( c => c._country == country && c._tier == cupTier );
		if( comp != null )
		{
			return comp._compID;
		}

		return string.Empty;
	}

	/// <summary>
	/// Round names come from the static methods of the two continental classes or from the domestic
	/// cup's data; leagues, friendlies, winners cups and unknown IDs give an empty string.
	/// </summary>
	public static string GetRoundName( string compID, int round )
	{
		if( compID == "UEFA_1" )
		{
			return ChampionsLeague.GetRoundName( round );
		}

		if( compID == "UEFA_2" )
		{
			return EuropaLeague.GetRoundName( round );
		}

		CupData cup = Cups.FirstOrDefault( c => c._compID == compID );
		if( cup != null )
		{
			return cup.GetRoundName( round );
		}

		return string.Empty;
	}

	public static int GetPrematchAward( Fixture fixture )
	{
		return 0;
	}
	#endregion
	#region Draw Handlers

	/// <summary>
	/// Stops at the first fixture involving the user's club, so one batch of draws sends at most
	/// one mail.
	/// </summary>
	public static void CheckForClubCupDrawMessages( List <Fixture> newFixtures )
	{
		for( int i = 0; i < newFixtures.Count; i ++ )
		{
			if( CheckForClubCupDrawMessages( newFixtures[ i ] ) )
			{
				break;
			}
		}
	}

	/// <summary>
	/// Returns true once a mail is sent for the user's club, and false when there is no club or the
	/// club is not in the fixture. The mail names the other side of the fixture as the opponent,
	/// and a match count of 1 marks the final. GetMatchCount returns 0 for anything but domestic
	/// cups, so draws from other competitions always get the normal draw mail.
	/// </summary>
	public static bool CheckForClubCupDrawMessages( Fixture newFixture )
	{
		Club c = GameController.Instance.GetMyClub( );
		if( c == null )
		{
			return false;
		}

		if( newFixture._homeTeam == c )
		{
			// Final
			if( GetMatchCount( newFixture._compID, newFixture._round ) == 1 )
			{
				MailManager.AddMail( Mail.MailType.CupDrawFinal, ScriptLocalization.The_Board, 7, 1, -2, null, null,
				                     newFixture._awayTeam, newFixture._round, newFixture._compID, newFixture._gameID );
			}

			// normal draw
			else
			{
				MailManager.AddMail( Mail.MailType.CupDraw, ScriptLocalization.The_Board, 7, 1, -2, null, null,
				                     newFixture._awayTeam, newFixture._round, newFixture._compID, newFixture._gameID );
			}

			return true;
		}

		if( newFixture._awayTeam == c )
		{
			// Final
			if( GetMatchCount( newFixture._compID, newFixture._round ) == 1 )
			{
				MailManager.AddMail( Mail.MailType.CupDrawFinal, ScriptLocalization.The_Board, 7, 1, -2, null, null,
				                     newFixture._homeTeam, newFixture._round, newFixture._compID, newFixture._gameID );
			}

			// normal draw
			else
			{
				MailManager.AddMail( Mail.MailType.CupDraw, ScriptLocalization.The_Board, 7, 1, -2, null, null,
				                     newFixture._homeTeam, newFixture._round, newFixture._compID, newFixture._gameID );
			}

			return true;
		}

		return false;
	}
	#endregion
	#region Revenue Handlers

	/// <summary>
	/// Asks the fixture's own competition for the revenue type; an unknown ID throws through
	/// GetCompetition.
	/// </summary>
	public static int GetRevenueType( Fixture f )
	{
		return GetCompetition( f._compID ).GetRevenueType( f );
	}
	#endregion

	/// <summary>
	/// Returns the localised name for each country with a case; any other value falls back to the
	/// enum's own name.
	/// </summary>
	public static string GetCountryName( Country country )
	{
		switch( country )
		{
			case Country.England:
				return ScriptLocalization.England;
			case Country.France:
				return ScriptLocalization.France;
			case Country.Germany:
				return ScriptLocalization.Germany;
			case Country.Italy:
				return ScriptLocalization.Italy;
			case Country.Spain:
				return ScriptLocalization.Spain;
			case Country.Argentina:
				return ScriptLocalization.Argentina;
			case Country.Brazil:
				return ScriptLocalization.Brazil;
			case Country.Mexico:
				return ScriptLocalization.Mexico;
			case Country.Netherlands:
				return ScriptLocalization.Netherlands;
			case Country.Portugal:
				return ScriptLocalization.Portugal;
			case Country.Russia:
				return ScriptLocalization.Russia;
			case Country.Turkey:
				return ScriptLocalization.Turkey;
			case Country.Scotland:
				return ScriptLocalization.Scotland;
			case Country.US:
				return ScriptLocalization.USA;
			default:
				return country.ToString( );
		}
	}
	#region Properties

	/// <summary>
	/// Shared lists filled by InitialiseLeagues and InitialiseCups and emptied by HardReset. List
	/// order decides which entry FirstOrDefault returns when more than one matches.
	/// </summary>
	public static List <League> Leagues = new List <League>( );
	public static List <CupData> Cups = new List <CupData>( );

	// global
	public static ChampionsLeague ChampsLeague = new ChampionsLeague( );
	public static EuropaLeague EuroLeague = new EuropaLeague( );
	#endregion
}
