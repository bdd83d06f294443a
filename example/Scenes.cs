/*
 * The engine's part of a player: builds the game's scenes from its real classes, with the
 * inspector values that the code needs, and registers them in build order. Art and sound are
 * blank placeholders with a name.
 */
using UnityEngine;

public static class Scenes
{
	static Type edition;

	public static void Register(Type gameType)
	{
		edition = gameType;
		Engine.AddScene("MainMenu", MainMenuScene);
		Engine.AddScene("Level1", LevelScene);
		Engine.AddScene("Results", ResultsScene);
	}

	static T Named<T>(string name) where T : Object, new()
	{
		return new T { name = name };
	}

	static GUISkin Skin()
	{
		GUISkin skin = Named<GUISkin>("Skin");
		skin.label.fontSize = 30;
		skin.button.fontSize = 30;
		return skin;
	}

	static GameObject Make(string name, float x, float y, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static void Camera()
	{
		GameObject cam = Make("Main Camera", 0, 0);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<ModifyCam>();
	}

	static void Sound(string name, SoundType type)
	{
		GameObject g = Make(name, 0, 0);
		g.AddComponent<AudioSource>();
		g.AddComponent<SoundHandler>().soundType = type;
	}

	static OptionsMenu Options(GameObject g, GUISkin skin)
	{
		g.AddComponent<AudioSource>();
		OptionsMenu options = g.AddComponent<OptionsMenu>();
		options.guiSkin = skin;
		options.Select = Named<AudioClip>("Select");
		options.enabled = false;
		return options;
	}

	static void MainMenuScene()
	{
		GUISkin skin = Skin();
		Make("ScoreSaveManager", 0, 0).AddComponent<ScoreSaveManager>();
		GameObject menu = Make("Menu", 0, 0);
		MainMenu main = menu.AddComponent<MainMenu>();
		main.LevelAmount = new[] { "Level1" };
		main.gameType = edition;
		main.guiSkin = skin;
		ShopHandler shop = menu.AddComponent<ShopHandler>();
		shop.guiSkin = skin;
		shop.enabled = false;
		HowToPlayMenu howTo = menu.AddComponent<HowToPlayMenu>();
		howTo.guiSkin = skin;
		howTo.mainMenu = main;
		howTo.Showcase = Named<Texture2D>("Showcase");
		howTo.enabled = false;
		main.playMenu = howTo;
		main.optionMenu = Options(menu, skin);
		main.optionMenu.mainMenu = main;
		menu.AddComponent<AndroidCheck>();
		Make("GAv3", 0, 0).AddComponent<GoogleAnalytics>();
		Camera();
		Sound("Music", SoundType.Music);
	}

	static GameObject Particles(string name)
	{
		GameObject g = Engine.Prefab(name);
		g.AddComponent<ParticleSystem>();
		g.AddComponent<ScaleOverTime>();
		g.AddComponent<DestroyAfter>().timeAfter = 1;
		return g;
	}

	static GameObject Ball(string name, float radius, float gravity)
	{
		GameObject g = Engine.Prefab(name);
		g.tag = "Snowball";
		g.AddComponent<Rigidbody2D>().gravityScale = gravity;
		g.AddComponent<CircleCollider2D>().radius = radius;
		g.AddComponent<AudioSource>();
		return g;
	}

	static GameObject Enemy(string name, string tag, enemyType type, float scale, float radius, int health, float speed, GameObject ball, GameObject gold)
	{
		GameObject root = Engine.Prefab(name);
		root.tag = tag;
		root.layer = 9;
		root.AddComponent<Rigidbody2D>().gravityScale = type == enemyType.Flying ? 0 : 1;
		root.AddComponent<CircleCollider2D>().radius = radius;
		GameObject body = Make(name + "Body", 0, 0, root.transform);
		EnemyHandler enemy = body.AddComponent<EnemyHandler>();
		enemy.Type = type;
		enemy.layMask = 1 << 8;
		enemy.GroundCheck = 0.6f;
		enemy.Flash = new[] { new Color(1, 0.3f, 0.3f), Color.white };
		enemy.Particles = gold;
		enemy.SnowBall = ball;
		enemy.HealthMax = enemy.Health = health;
		enemy.movespeedMax = enemy.movespeed = speed;
		body.AddComponent<Animator>();
		body.AddComponent<Renderer>();
		root.transform.localScale = new Vector3(scale, scale, 1);
		return root;
	}

	static void LevelScene()
	{
		GUISkin skin = Skin();
		Make("Pool", 0, 0).AddComponent<GameObjectPoolManager>();

		GameObject snowball = Ball("SnowBall", 0.1f, 0);
		SnowBall ball = snowball.AddComponent<SnowBall>();
		ball.particle = Particles("HitParticles").particleSystem;
		ball.hit = Named<AudioClip>("Hit");
		ball.guiSkin = skin;
		ball.ScaleSpeed = 1;
		ball.Score = new Rect(0, 0, 100, 50);
		ball.Ice = new Color(0.5f, 0.8f, 1);
		ball.Fire = new Color(1, 0.4f, 0);
		GameObject enemyBall = Ball("EnemySnowball", 0.15f, 1);
		enemyBall.AddComponent<DestroyAfter>().timeAfter = 3;
		GameObject gold = Particles("GoldParticles");
		GameObject words = Engine.Prefab("Words");
		words.AddComponent<TextMesh>();
		words.AddComponent<PoolAfter>().PoolAft = 2;

		GameObject main = Make("Main", 0, 3.5f);
		ScoreHandler score = main.AddComponent<ScoreHandler>();
		score.guiSkin = skin;
		score.Pause = Named<Texture2D>("Pause");
		score.Play = Named<Texture2D>("Play");
		score.Quit = Named<Texture2D>("Quit");
		score.LBTime = "LEADERBOARD_ID_TIME";
		score.LBPresent = "LEADERBOARD_ID_PRESENTS";
		Options(main, skin).InGame = true;
		main.AddComponent<AndroidCheck>();

		GameObject player = Make("Player", -6.5f, -3);
		GameObject turret = Make("Turret", -6.5f, -3, player.transform);
		Make("Cannon", -6.5f, -3, turret.transform).AddComponent<UpgradeHandler>().upgrade = Upgrades.ChineseCannon;
		Make("DragonCannon", -6.5f, -3, turret.transform).AddComponent<UpgradeHandler>().upgrade = Upgrades.ChineseCannon;
		TDController control = player.AddComponent<TDController>();
		control.Cannon = turret;
		control.SnowBall = snowball;
		control.guiSkin = skin;
		control.shoot = Named<AudioClip>("Shoot");
		player.AddComponent<AudioSource>();
		score.control = control;

		Make("ChristmasLights", 0, 4.5f).AddComponent<UpgradeHandler>().upgrade = Upgrades.ChristmasLights;

		GameObject spawner = Make("SpawnEnemy", 9, 0);
		SpawnHandler spawn = spawner.AddComponent<SpawnHandler>();
		spawn.Area = 3.5f;
		spawn.words = words.GetComponent<TextMesh>();
		spawn.scoreHandle = score;
		spawn.Enemies = new[] {
			Enemy("FlyingElf", "Enemy", enemyType.Flying, 1, 0.5f, 20, 2.5f, enemyBall, gold),
			Enemy("Elf", "Enemy", enemyType.Ground, 1, 0.5f, 20, 2.5f, enemyBall, gold),
			Enemy("Snowman", "Enemy", enemyType.Ground, 1.2f, 0.4f, 20, 2, enemyBall, gold),
			Enemy("Help", "Help", enemyType.Ground, 2, 0.25f, 40, 1.5f, enemyBall, gold) };
		control.spawnHand = spawn;

		GameObject wall = Make("Wall", -8.2f, 0);
		wall.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 12);
		wall.AddComponent<DestroyWall>();
		GameObject presents = Make("Presents", -7.3f, 0);
		BoxCollider2D area = presents.AddComponent<BoxCollider2D>();
		area.size = new Vector2(0.6f, 12);
		area.isTrigger = true;
		presents.AddComponent<PresentHandler>();
		GameObject ground = Make("Ground", 0, -4.5f);
		ground.layer = 8;
		ground.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);

		Camera();
		Make("Temp", 0, 0).AddComponent<Temp>();
		Sound("Music", SoundType.Music);
		Sound("Effects", SoundType.SFX);
		GameObject snowfall = Make("Snowfall", 0, 5);
		snowfall.AddComponent<ParticleSystem>();
		snowfall.AddComponent<EffectHandler>();
	}

	static void ResultsScene()
	{
		resultScreen results = Make("Results", 0, 0).AddComponent<resultScreen>();
		results.gameType = edition;
		results.guiSkin = Skin();
		Camera();
	}
}
