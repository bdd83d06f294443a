/*
 * Drives the game through the Play harness on the Android path and checks what reaches Play Games
 * through Engine.log. It covers sending a score and opening the leaderboard, the lite edition's
 * buy prompt, achievement progress from shots, kills and the end of a game, and quitting on pause.
 * EndTheGame is the shared step that forces a finished round with a chosen score.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AndroidTests : Play
{
	/// <summary>
	/// Sets the score directly and leaves 0.1 seconds on the clock, then waits 0.2 seconds so the
	/// countdown runs out and the results show exactly this score.
	/// </summary>
	static void EndTheGame(int score)
	{
		ScoreHandler main = Find<ScoreHandler>("Main");
		main.Score = score;
		main.timeLeft = 0.1f;
		Do("wait 0.2");
	}

	[Fact]
	public void SendScoreOnAndroidPostsToTheModesLeaderboardAndOpensIt()
	{
		StartLevel(full: true, android: true);
		EndTheGame(120);
		Assert.Contains("label: Score: 120", Do("show"));
		// After one click the Send Score button is gone from the results, and the score is
		// reported to the time-mode leaderboard.
		Assert.DoesNotContain("Send Score", Do("click \"Send Score\"", "show"));
		Assert.Contains("PlayGames: ReportScore 120 LEADERBOARD_ID_TIME", Engine.log);
		Assert.Contains(Engine.log, l => l.StartsWith("PlayGames UI: leaderboard LEADERBOARD_ID_TIME best "));
	}

	/// <summary>
	/// Lite on Android gets the buy prompt in place of the button, lite on desktop still shows Send
	/// Score, and both show Retry.
	/// </summary>
	[Theory]
	[InlineData(false, true, "label: Buy the game for leaderboards!")]
	[InlineData(false, false, "button: Send Score")]
	public void TheLiteEditionOnAndroidAsksToBuyTheGameForLeaderboards(bool full, bool android, string shown)
	{
		StartLevel(full, android);
		EndTheGame(50);
		string results = Do("show");
		Assert.Contains(shown, results);
		Assert.Contains("button: Retry?", results);
	}

	[Fact]
	public void ShotsAndKillsAndTheGamesEndReachPlayGames()
	{
		StartLevel(full: true, android: true);
		// line is the unit vector from the cannon toward the origin, since 6.5 and 3 give a length
		// of about 7.159. The five targets therefore sit 2 to 8 units along the path of a shot
		// aimed at Vector3.zero.
		Vector3 cannon = new Vector3(-6.5f, -3, 0), line = new Vector3(6.5f, 3, 0) / 7.159f;
		foreach (float along in new[] { 2, 3.5f, 5, 6.5f, 8 })
			Target(cannon.x + line.x * along, cannon.y + line.y * along);
		Shoot(Vector3.zero);
		Do("wait 1.5");
		// Five enemies hit on one line earn the five-hit achievement but not the seven-hit one.
		Assert.Contains("PlayGames: ReportProgress ACHIEVEMENT_ID_MULTI_HIT_5 100", Engine.log);
		Assert.DoesNotContain(Engine.log, l => l.Contains("MULTI_HIT_7"));
		Assert.Contains("PlayGames: ReportProgress ACHIEVEMENT_ID_FLYING 100", Engine.log);

		// One ice charge arms the next shot; hitting the target at y -3.5 earns both the ice-shot
		// and ground achievements.
		Find<TDController>("Player").IceC = 1;
		Do("click \"Ice X1\"");
		Shoot(Target(0, -3.5f, 1).transform.position);
		Do("wait 1.5");
		Assert.Contains("PlayGames: ReportProgress ACHIEVEMENT_ID_ICE_SHOT 100", Engine.log);
		Assert.Contains("PlayGames: ReportProgress ACHIEVEMENT_ID_GROUND 100", Engine.log);

		EndTheGame(0);
		Assert.Contains("PlayGames: IncrementAchievement YOUR_ACHIEVEMENT_ID_1 1", Engine.log);
		Assert.Contains(Engine.log, l => l.StartsWith("PlayGames: IncrementAchievement YOUR_ACHIEVEMENT_ID_7 "));
	}

	[Theory]
	[InlineData(true, "On", true)]
	[InlineData(true, "Off", false)]
	[InlineData(false, "On", false)]
	public void LeavingTheAppQuitsItOnAndroidWhenCloseOnHomeIsOn(bool android, string close, bool quits)
	{
		// Only Android with Close On Home turned On quits on pause, and only then does
		// SnowDayInfo.dat exist in dataPath.
		Game.Start(false, android);
		Do("click Options", "click " + close, "wait 0.1", "pause on");
		Assert.Equal(quits, Engine.quit);
		Assert.Equal(quits, File.Exists(Path.Combine(dataPath, "SnowDayInfo.dat")));
	}
}
