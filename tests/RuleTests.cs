/*
 * Checks the sorting rules of the two comparers, and that a league win in the top league keeps the
 * player there and pays the bonus.
 */
using System;
using System.Linq;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void ResultsSortByTimeWithUnsetTimesLastAndStandingsByPoints()
	{
		// An unset time of -1 sorts after every real time, even the quit time of 100000.
		RaceResults[] results = { new RaceResults("unset", -1), new RaceResults("quit", 100000), new RaceResults("fast", 50), new RaceResults("slow", 70) };
		Array.Sort(results, new RaceResultsComparer());
		Assert.Equal(new[] { "fast", "slow", "quit", "unset" }, results.Select(r => r.name));
		RaceResultsComparer comparer = new RaceResultsComparer();
		Assert.Equal((1, -1, 0), (comparer.Compare(results[3], results[0]), comparer.Compare(results[0], results[3]), comparer.Compare(results[3], results[3])));
		// Standings sort by points, highest first.
		PlayerStandings[] standings = { new PlayerStandings("b", 3), new PlayerStandings("a", 10), new PlayerStandings("c", 0) };
		Array.Sort(standings, new PlayerStandingsComparer());
		Assert.Equal(new[] { "a", "b", "c" }, standings.Select(s => s.name));
	}

	[Fact]
	public void PromotionStopsAtTheTopLeague()
	{
		NewCareer("Nina");
		League.startLeague(6);
		// With 30 points and the standings sorted, Nina is first when the league ends. She stays
		// in league 6 and is paid the 1000 bonus.
		League.standings.Single(s => s.name == "Nina").points = 30;
		Array.Sort(League.standings, new PlayerStandingsComparer());
		Menu.GetComponent<GeneralManager>().onLeagueOver();
		Assert.Equal((6, "The Great ATV Champions leauge", 1000), (League.LeagueId, League.leagueName, UnityEngine.PlayerPrefs.GetInt("PlayerCash")));
	}
}
