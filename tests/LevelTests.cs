/*
 * Plays a level through the harness, placing enemies with Target and firing with Shoot. It
 * advances time with "wait" and checks object counts, component fields, Save values and the shown
 * UI text. The tests cover aiming and the shoot delay, ice and fire powers, chained hit payouts,
 * the clock and results screen, level-up mode, the pause menu, shop unlocks and timed effects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Counts objects in Engine.SceneObjects by exact name, which is how spawned SnowBall(Clone)
	/// volleys are counted.
	/// </summary>
	static int Active(string name)
	{
		return Engine.SceneObjects.Count(g => g.name == name);
	}

	[Fact]
	public void TheCannonTurnsToTheMouseAndFiresOneVolleyPerShootDelay()
	{
		StartLevel();
		Shoot(new Vector3(0, -3, 0));
		// A mouse point at (0, -3) must turn the turret to a z angle of 270, checked to one
		// decimal place.
		Assert.Equal(270, GameObject.Find("Turret").transform.eulerAngles.z, 1);
		GameObject ball = GameObject.Find("SnowBall(Clone)");
		// A second fire right after the first still leaves one ball, so the shoot delay holds it
		// back. After 0.5 seconds the ball has moved over 2 units right and shrunk below scale 4,
		// and a new fire adds a second volley.
		Do("fire");
		Assert.Equal(1, Active("SnowBall(Clone)"));
		float x = ball.transform.position.x;
		Do("wait 0.5");
		Assert.True(ball.transform.position.x > x + 2);
		Assert.True(ball.transform.localScale.x < 4);
		Do("fire");
		Assert.Equal(2, Active("SnowBall(Clone)"));
	}

	[Fact]
	public void PowersArmTheNextVolleyOnlyWhileAChargeIsLeft()
	{
		StartLevel();
		TDController player = Find<TDController>("Player");
		// With no ice charge, clicking Ice X0 leaves the power Regular.
		Do("click Ice X0");
		Assert.Equal(PowerSType.Regular, player.snowPower);

		// Letting this target walk through at speed 5 for one second removes it and grants one
		// charge of ice or fire.
		EnemyHandler help = Target(-5, -3.5f, 3);
		help.movespeed = 5;
		Do("wait 1");
		Assert.False(help.gameObject.activeInHierarchy);
		Assert.Equal(1, player.IceC + player.FireC);

		// Clicking Ice X1 arms ice and spends the charge at once. The hit halves the target's
		// speed from 0.4 to 0.2 and leaves its Health at 20, and the power falls back to Regular
		// after the volley.
		player.IceC = player.FireC = 1;
		Do("click \"Ice X1\"");
		Assert.Equal(PowerSType.Ice, player.snowPower);
		Assert.Equal(0, player.IceC);
		EnemyHandler slowed = Target(0, -1, 3);
		slowed.movespeed = 0.4f;
		Shoot(slowed.transform.position + new Vector3(-0.3f, 0, 0));
		Do("wait 1.5");
		Assert.Equal(0.2f, slowed.movespeed, 3);
		Assert.Equal(20, slowed.Health);
		Assert.Equal(PowerSType.Regular, player.snowPower);

		// The fire shot aimed at the origin reaches both targets and takes both to zero Health.
		Do("click \"Fire X1\"");
		EnemyHandler giant = Target(-3.25f, -1.5f, 3), next = Target(0, 0, 3);
		Shoot(Vector3.zero);
		Do("wait 1.5");
		Assert.Equal(0, giant.Health);
		Assert.Equal(0, next.Health);
	}

	[Fact]
	public void AHitPaysMoreForEachEnemyTheSameShotHitsAndShowsAPopup()
	{
		StartLevel();
		// (-3.25, -1.5) lies halfway from the cannon at (-6.5, -3) to the origin, so one shot at
		// the origin hits both targets.
		EnemyHandler first = Target(-3.25f, -1.5f), second = Target(0, 0);
		Assert.DoesNotContain("label: +", Do("show"));
		Shoot(new Vector3(0, 0, 0));
		Do("wait 1.3");
		// The first hit pays 10 XP and 10 score and the second pays 20 XP and 30 score; the popup
		// shows the second hit's +30.
		Assert.Equal(10 + 20, Find<TDController>("Player").XP);
		Assert.Equal(10 + 30, Find<ScoreHandler>("Main").Score);
		Assert.Contains("label: +30", Do("show"));
		Assert.True(first.Health <= 0 && second.Health <= 0);
		// A dead enemy stays where it fell, and about 5.5 seconds later its parent object is
		// deactivated. Both kills are counted in Save.EShot.
		Vector3 stopped = second.transform.position;
		Do("wait 1");
		Assert.Equal(stopped, second.transform.position);
		Do("wait 4.5");
		Assert.False(second.transform.parent.gameObject.activeSelf);
		Assert.Equal(2, Save.EShot);
	}

	[Fact]
	public void WithDynamicScoreOffAHitShowsOnTheScoresLabel()
	{
		StartLevel();
		// After the third Off button in the pause menu, the score label shows +0. A hit shows +10
		// there, and the label returns to +0 within 2 seconds.
		Do("click Pause", "click Off 3", "click Play");
		Assert.Contains("label: +0", Do("show"));
		Shoot(Target(0, -1).transform.position);
		Do("wait 1.3");
		Assert.Contains("label: +10", Do("show"));
		Assert.Contains("label: +0", Do("wait 2", "show"));
	}

	[Fact]
	public void EnemiesComeFromTheRightAndSpeedUp()
	{
		StartLevel();
		// The level starts with two "Speed Up!" text meshes.
		Assert.Equal(2, Engine.SceneObjects.Count(g => g.GetComponent<TextMesh>() && g.GetComponent<TextMesh>().text == "Speed Up!"));
		var seen = new System.Collections.Generic.List<EnemyHandler>();
		bool grounded = false, faster = false;
		// 1700 waits of 0.02 seconds cover 34 seconds. Every new enemy must first appear right of
		// x 8.5, both kinds must show up, one must be grounded, and one must reach a SpeedUpBy
		// over 1.8.
		for (int i = 0; i < 1700; i++)
		{
			Do("wait 0.02");
			foreach (EnemyHandler e in Engine.SceneObjects.Select(g => g.GetComponent<EnemyHandler>()).Where(e => e != null))
			{
				if (!seen.Contains(e))
				{
					Assert.True(e.transform.position.x > 8.5f);
					seen.Add(e);
				}
				grounded |= e.Grounded;
				faster |= e.SpeedUpBy > 1.8f;
			}
		}
		Assert.Contains(seen, e => e.Type == enemyType.Flying);
		Assert.Contains(seen, e => e.Type == enemyType.Ground);
		Assert.True(grounded && faster);
	}

	[Fact]
	public void AGoldEnemyBackFromThePoolRollsAgainFromItsOwnJumpChance()
	{
		StartLevel();
		EnemyHandler elf = Target(0, 0, 1);
		elf.GoldChance = 1;
		for (int i = 0; i < 2; i++)
		{
			// Each of the two returns to the pool hands back the same instance, and with
			// GoldChance forced to 1 its jumpchance ends at 5.
			GameObjectPoolManager.current.DestroyObject(elf.transform.parent.gameObject);
			Assert.Same(elf, Target(0, 0, 1));
		}
		Assert.Equal(5, elf.jumpchance);
	}

	[Fact]
	public void ATimeModeGameCountsDownAndSavesItsScoreForTheResults()
	{
		StartLevel();
		// The clock starts at 60 and shows 30 after 29.8 seconds. 30.5 more seconds take it past
		// zero and load Results, with the single 10-point kill saved as both Score and
		// OverallScore.
		Assert.Contains("label: Time: 60", Do("show"));
		Shoot(Target(0, -1).transform.position);
		Assert.Contains("label: Time: 30", Do("wait 29.8", "show"));
		Do("wait 30.5");
		Assert.Equal("Results", Application.loadedLevelName);
		Assert.Equal(10, Save.Score);
		Assert.Equal(10, Save.OverallScore);
		string results = Do("show");
		Assert.Contains("label: RESULTS:", results);
		Assert.Contains("label: Score: 10", results);
		Assert.Contains("button: Main Menu", results);
		// Do's output is prefixed to the scene name, so this passes only if the click prints
		// nothing and MainMenu loads.
		Assert.Equal("MainMenu", Do("click \"Main Menu\"") + Application.loadedLevelName);
	}

	[Fact]
	public void LevelUpModeTurnsXPIntoLevelsUntilThePresentsAreGone()
	{
		StartLevel(full: true, mode: 1);
		TDController player = Find<TDController>("Player");
		ScoreHandler main = Find<ScoreHandler>("Main");
		// From 90 XP one kill gives level 1 and one upgrade point. Setting 173 XP then gives level
		// 2 with 40 left, so that level cost 133.
		player.XP = 90;
		Shoot(Target(0, -1).transform.position);
		Do("wait 1.3");
		Assert.Equal(1, player.Level);
		Assert.Equal(1, player.UpgradeP);
		player.XP = 173;
		Do("wait 0.1");
		Assert.Equal(2, player.Level);
		Assert.Equal(40, player.XP);
		Assert.Contains("label: XP 40", Do("show"));

		// A plain target walking off the left costs one present, leaving 99. A type 3 target doing
		// the same costs none and gives one power charge.
		Target(-6, 0).movespeed = 5;
		Do("wait 1");
		Assert.Contains("label: Presents: 99", Do("show"));
		EnemyHandler help = Target(-6, 0, 3);
		help.movespeed = 5;
		Do("wait 1");
		Assert.Equal(1, player.IceC + player.FireC);
		Assert.Equal(99, main.PresentAmount);

		// With one present left, the next escape ends the game and saves Score and Level as 2.
		main.PresentAmount = 1;
		Target(-6, 0).movespeed = 5;
		Do("wait 1");
		Assert.Equal("Results", Application.loadedLevelName);
		Assert.Equal(2, Save.Score);
		Assert.Equal(2, Save.Level);
		Assert.Equal(0, Save.EShot);
	}

	[Fact]
	public void PauseStopsTimeAndSpendsUpgradePointsWithinTheirLimits()
	{
		StartLevel(full: true, mode: 1);
		TDController player = Find<TDController>("Player");
		// Pausing sets timeScale to 0 and shows the volume and points labels. With 0 points,
		// clicking Snowballs 1 leaves one snowball.
		string paused = Do("click Pause", "show");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("label: VOLUME: ", paused);
		Assert.Contains("label: Points Avaliable: 0", paused);
		Do("click \"Snowballs 1\"");
		Assert.Equal(1, player.Snowballs);
		player.UpgradeP = 5;
		// Five clicks with 5 points spend only 4, reaching 4 snowballs and a BallSpeed of 310.
		Do("click \"Snowballs 1\"", "click \"Snowballs 2\"", "click \"Snowballs 3\"", "click \"Snowballs 4\"", "click \"Speed 300\"");
		Assert.Equal(4, player.Snowballs);
		Assert.Equal(310, player.BallSpeed);
		Assert.Equal(1, player.UpgradeP);
		// While paused, fire spawns nothing; after Play, one fire spawns all 4 balls.
		Do("fire");
		Assert.Equal(0, Active("SnowBall(Clone)"));
		Do("click Play", "fire");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(4, Active("SnowBall(Clone)"));
		Do("click Quit");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void UnlocksTurnedOnInTheShopShowInTheLevel()
	{
		Game.Start(false, false);
		Do("click Start", "click Time Mode", "click \"Level 1\"");
		Assert.Null(GameObject.Find("ChristmasLights"));
		Assert.Null(GameObject.Find("DragonCannon"));
		Assert.NotNull(GameObject.Find("Cannon"));
		Do("click Quit");
		// The unlock flags are set straight on Save between two visits to Level 1. With both
		// enabled, the lights and DragonCannon appear and Cannon is gone.
		Save.ChristmasLightsEnabled = Save.ChineseCannonEnabled = true;
		Do("click Start", "click Time Mode", "click \"Level 1\"");
		Assert.NotNull(GameObject.Find("ChristmasLights"));
		Assert.NotNull(GameObject.Find("DragonCannon"));
		Assert.Null(GameObject.Find("Cannon"));
	}

	[Fact]
	public void EffectsGoAwayAfterTheirTimeAndTheLevelHidesTheCursor()
	{
		StartLevel();
		// The level hides the cursor and runs the camera at a 1.6 aspect.
		Assert.False(Screen.showCursor);
		Assert.Equal(1.6f, Camera.main.aspect);
		// Words clones are absent at 2 seconds, two exist at 30 seconds, and none remain at 32.
		Do("wait 2");
		Assert.Equal(0, Active("Words(Clone)"));
		Do("wait 28");
		Assert.Equal(2, Active("Words(Clone)"));
		Do("wait 2");
		Assert.Equal(0, Active("Words(Clone)"));

		Find<TDController>("Player").FireC = 1;
		Do("click \"Fire X1\"");
		Shoot(Target(0, -1).transform.position);
		// The fire-shot HitParticles clone shrinks over 0.2 seconds and is gone about a second
		// later.
		Do("wait 1.2");
		Transform effect = GameObject.Find("HitParticles(Clone)").transform;
		float scale = effect.localScale.x;
		Do("wait 0.2");
		Assert.True(effect.localScale.x < scale);
		Do("wait 1");
		Assert.Null(GameObject.Find("HitParticles(Clone)"));
	}
}
