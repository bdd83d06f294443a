/*
 * Plays three cases: Retry on Results reloads the level just played, the Android 8K achievement is
 * reported at 8000 points but not 7999, and a second shot adds the second enemy's XP exactly once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SlipTests : Play
{
	[Fact]
	public void RetryAfterATimeModeGamePlaysThatLevelAgain()
	{
		StartLevel();
		Do("wait 60");
		Assert.Equal("Results", Application.loadedLevelName);
		Do("click Retry?", "wait 0.1");
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(8000, true)]
	[InlineData(7999, false)]
	public void EightThousandPointsReportThe8KAchievementOnAndroid(int score, bool reported)
	{
		StartLevel(full: true, android: true);
		ScoreHandler main = Find<ScoreHandler>("Main");
		main.Score = score;
		// With 0.1 seconds left, the round ends during the 0.2-second wait before Send Score is
		// clicked.
		main.timeLeft = 0.1f;
		Do("wait 0.2", "click \"Send Score\"");
		Assert.Equal(reported, Engine.log.Any(l => l.Contains("ReportProgress YOUR_ACHIEVEMENT_ID_8K")));
	}

	[Fact]
	public void AReusedBallsFirstHitGivesTheEnemysXPOnce()
	{
		StartLevel();
		TDController player = Find<TDController>("Player");
		Shoot(Target(0, -1).transform.position);
		Do("wait 2.6");
		int xp = player.XP;
		Assert.True(xp > 0);
		EnemyHandler second = Target(0, 1);
		Shoot(second.transform.position);
		Do("wait 1.5");
		// The XP must rise by exactly the second enemy's XPGive, not twice.
		Assert.Equal(xp + second.XPGive, player.XP);
	}
}
