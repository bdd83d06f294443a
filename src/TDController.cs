/*
 * Aims the cannon at the mouse, fires pooled snowballs with the current power, and in Mode 1 turns
 * XP into levels and upgrade points. Snowballs add XP on hits; Update converts it into levels and
 * speeds up spawning, and the on-screen buttons spend ice and fire charges or upgrade points. A
 * chosen power applies to one volley only and is reset to Regular after firing.
 */
using UnityEngine;

public class TDController : MonoBehaviour 
{
	
		public GameObject Cannon;
		public GameObject SnowBall;
		public SpawnHandler spawnHand;
		public PowerSType snowPower;
		private float NextShoot;
		private bool fireDown;
		public int Level;
		public int XP;
		public AudioClip shoot;
		
		//UPGRADES//
		
		[HideInInspector]
		public bool canShoot = true;
		public int PreSpawnS = 10;
		public float BallSpeedMax = 400;
		public float BallSpeed = 300;
		public float ShootDelayMax = 0.2f;
		public float ShootDelay = 0.5f;
		
		private int XPGet = 100;
		public int UpgradeP;
		public int Snowballs = 1;
		public int IceC;
		public int FireC;
		
		//GUI Controls//
		
		private Vector3 scale;
		public float originalWidth = 854, originalHeight = 480; //Enable GUI Scale to world//
		[HideInInspector]
		public Vector2 mouse;
		[HideInInspector]
		public bool EnterGUI = false; 
		public GUISkin guiSkin; 
		public Rect BPosition;
		public Rect LevelInfo;
		public Rect UpgradeInfo;
		
	//Setup//

	void Start () 
	{
				PlayerPrefs.SetFloat("EneSpeMulti", 1.0f);
				if (GoogleAnalytics.instance)
						GoogleAnalytics.instance.LogScreen( "Playing: " + Application.loadedLevelName );
				// Creates PreSpawnS snowballs and returns each at once, so the pool already holds
				// them before the first shot.
				for (int i = 0; i < PreSpawnS; i++) 
				{
						GameObject PoolO = GameObjectPoolManager.current.CreateObject(SnowBall, transform.position, transform.rotation, true);
						GameObjectPoolManager.current.DestroyObject(PoolO);
				}
	}

	//Updates//

	void Update () 
	{
				NextShoot -= Time.deltaTime;
				// A click is read here, where no frame is skipped, and taken by the next physics step;
				// while time is stopped no physics step runs, so no click is kept.
				if (Input.GetButtonDown ("Fire1") && Time.timeScale > 0)
						fireDown = true;

				if(PlayerPrefs.GetInt("Mode") == 1)
				{
						if (XP == XPGet) 
						{
								Level++;
								UpgradeP++;
								XP = 0;
								// The XP needed grows by a third each level: 100, then 133, then
								// 177.
								XPGet += XPGet / 3;
								spawnHand.SpeedUp(0.04f);
								ScoreSaveManager.saveManager.Level = Level;
						}
						
						// Carries extra XP over: with XPGet 100 and XP 130, XP becomes 30 and the
						// next target 133. A larger surplus levels up again on later frames.
						if (XP >= XPGet) 
						{
								Level++;
								UpgradeP++;
								XP -= XPGet;
								XPGet += XPGet / 3;
								spawnHand.SpeedUp(0.04f);
								ScoreSaveManager.saveManager.Level = Level;
						}
				}
	}

	void FixedUpdate () 
	{
		//Movements//
		Vector3 Direction = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z - Camera.main.transform.position.z); 
		Vector3 WorldPosition = Camera.main.ScreenToWorldPoint (Direction); 
		// Subtracting 90 degrees turns the cannon's local up axis, which is the firing direction
		// below, toward the mouse.
		float Angle = Mathf.Atan2 (WorldPosition.y - Cannon.transform.position.y, WorldPosition.x - Cannon.transform.position.x) * Mathf.Rad2Deg - 90; 
		Cannon.transform.eulerAngles = new Vector3 (0, 0, Angle); 

		//Spawing Snowball//

		if (fireDown)
		{
				fireDown = false;
				// NextShoot counts down in Update; firing also waits while EnterGUI is true.
				if(NextShoot <= 0 && EnterGUI == false)
				{
						NextShoot = ShootDelay;
						canShoot = false;
						audio.PlayOneShot(shoot);
						
						for (int i = 0; i < Snowballs; i++)
						{
								GameObject SnowO = GameObjectPoolManager.current.CreateObject(SnowBall, Cannon.transform.position, Cannon.transform.rotation, false);
								Vector3 snScale = SnowO.transform.localScale;
								SnowBall sN = SnowO.GetComponent<SnowBall>();
								// Each ball in a volley is shrunk by the ball count, so three
								// balls are each a third of the size.
								SnowO.transform.localScale = new Vector3(snScale.x/Snowballs,snScale.y/Snowballs,snScale.z/Snowballs);
								sN.powerType = snowPower;
								
								if(Snowballs > 1)
										SnowO.rigidbody2D.AddForce((Cannon.transform.up + new Vector3(0, Random.Range(-0.15f, 0.15f), 0)) * BallSpeed);
								else
										SnowO.rigidbody2D.AddForce(Cannon.transform.up * BallSpeed);
						}
						
						if(snowPower == PowerSType.Ice)
						{
								Social.ReportProgress("ACHIEVEMENT_ID_ICE_SHOT", 100, (bool successF) => {});
						}
						
						if(snowPower == PowerSType.Fire)
						{
								Social.ReportProgress("ACHIEVEMENT_ID_FIRE_SHOT", 100, (bool successD) => {});
						}
						
						// A power lasts for one volley only.
						snowPower = PowerSType.Regular;
				}
		}
	}

	//GUI Controls//

	void OnGUI()
	{
				scale.x = Screen.width/originalWidth; // calculate hor scale
				scale.y = Screen.height/originalHeight ;// calculate vert scale
				scale.z = 1;
				var svMat = GUI.matrix; // save current matrix
				GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, scale);
				GUI.skin = guiSkin;

				GUILayout.BeginArea(BPosition);
				GUILayout.BeginHorizontal ();
				// A click is taken only while a charge remains; it arms the next volley and uses
				// up one charge.
				if (GUILayout.Button("Ice X" + IceC) && IceC >= 1)
				{
						snowPower = PowerSType.Ice;
						IceC--;
				}

				GUILayout.Space(10);

				if (GUILayout.Button("Fire X" + FireC) && FireC >= 1)
				{
						snowPower = PowerSType.Fire;
						FireC--;
				}
				GUILayout.EndHorizontal ();
				GUILayout.EndArea();

				GUILayout.BeginArea(LevelInfo);
				GUILayout.BeginHorizontal ();

				if (PlayerPrefs.GetInt("Mode") == 1) 
				{
						GUILayout.Label("Level "+ Level);
						GUILayout.Label("XP " + XP);
				}
				GUILayout.EndHorizontal();
				GUILayout.EndArea();

				GUILayout.BeginArea(UpgradeInfo);
				GUILayout.BeginVertical ();

				// Upgrades are offered only while time is stopped in Mode 1.
				if (Time.timeScale == 0 && PlayerPrefs.GetInt("Mode") == 1) 
				{
						GUILayout.Label("Points Avaliable: " + UpgradeP);
						// At most four balls per volley.
						if (GUILayout.Button("Snowballs " + Snowballs) && UpgradeP >= 1 && Snowballs < 4)
						{
								UpgradeP--;
								Snowballs++;
						}

						// The limit is checked before adding, so starting at 300 in steps of 10
						// the speed can reach 410.
						if (GUILayout.Button("Speed " + BallSpeed.ToString("F0")) && UpgradeP >= 1 && BallSpeed <= BallSpeedMax)
						{
								UpgradeP--;
								BallSpeed+=10;
						}

						// Each point cuts the delay by 0.025 while it is still at or above
						// ShootDelayMax.
						if(GUILayout.Button("Delay " + ShootDelay.ToString("F4")) && UpgradeP >= 1 && ShootDelay >= ShootDelayMax)
						{
								UpgradeP--;
								ShootDelay-=0.025f;
						}
				}
				GUILayout.EndVertical();
				GUILayout.EndArea();

				GUI.matrix = svMat;
	}
}
