/*
 * Drives one pooled snowball: it shrinks while flying, goes back to the pool after a fixed delay,
 * and on hitting an enemy awards XP, score and achievements, applies its power and shows a
 * floating score popup. XP and score grow with the number of enemies this same ball has hit, so
 * one shot that passes through several enemies pays more for each hit. Collision sets the popup
 * state, Update and OnGUI draw it, and a coroutine clears it. ScoreHandler and TDController are
 * found by object name at start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SnowBall : MonoBehaviour
{
		
		public SnowType snowTy;
		public PowerSType powerType;
		public ScoreHandler scoreHandle;
		public AudioClip hit;
		public ParticleSystem particle;
		private ParticleSystem part;
		
		public Color Fire;
		public Color Ice;
		public Color Ghost;
		
		/// <summary>
		/// Count of enemies this shot has hit; it multiplies XP and score, so the third hit gives
		/// three times the enemy's XPGive.
		/// </summary>
		private int HitEnemies = 0;
		/// <summary>
		/// Running total of score from this ball's hits; each hit adds the whole total to the
		/// player's score again.
		/// </summary>
		private int ScoreToAdd = 0;
		
		public float ScaleSpeed = 10;
		public TDController PoolHandler;
		
		public int ScoreTA;
		
		public int Dam = 20;
		public int IceDivi = 2;
		
		public float PoolAfter = 2.5f;
		
		private Vector3 scale;
		public float originalWidth = 854, originalHeight = 480; //Enable GUI Scale to world//
		public GUISkin guiSkin;
		public Rect Score;
		public int TextSize;
		public int TextChangedSize;
		public float lerpToIn = 40;
		public float revertAfter = 0.5f;
		private bool lerp = true; 

		void Start()
		{
				scoreHandle = GameObject.Find("Main").GetComponent<ScoreHandler>();
				PoolHandler = GameObject.Find("Player").GetComponent<TDController>();
		}

	void OnEnable()
	{
				ScoreToAdd = 0;
				HitEnemies = 0;
				powerType = PowerSType.Regular;
				// Starts the lifetime countdown each time the pool reactivates the ball.
				StartCoroutine(Pooling(PoolAfter));
				if(powerType == PowerSType.Ghost) 
						GetComponent<CircleCollider2D>().isTrigger = true;
				gameObject.transform.localScale = new Vector3(5, 5, 1);
	}

	//On Updates//

	void Update()
	{
		float time = 0;
			if(gameObject.activeSelf == true)
			{
					// Moves a fraction of the remaining size toward zero each frame, so the ball
					// shrinks fast at first and then more slowly.
					gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, new Vector3(0,0,0), ScaleSpeed * Time.deltaTime);
			}

			if(lerp) {
					time = Time.time;
					ScoreTA = ScoreToAdd;
			}

			float t = (Time.time - time) / lerpToIn;
			TextChangedSize = (int)Mathf.Lerp(TextSize, 0, t);
	}

	//Pooling and Destruction//

	public IEnumerator Pooling(float After)
	{
			yield return new WaitForSeconds(After);
			// Resets scale and power and removes the particle systems parented on hits before the
			// ball goes back to the pool, so the next shot starts clean.
			transform.localScale = new Vector3(5, 5, 1);
			powerType = PowerSType.Regular;
			List<GameObject> children = new List<GameObject>();
			foreach (Transform child in transform) children.Add(child.gameObject);
			children.ForEach(child => Destroy(child));
			GameObjectPoolManager.current.DestroyObject(gameObject);
	}
	
	//Collision Scripts//
	void OnCollisionEnter2D(Collision2D coll)
	{
				
				// && binds tighter than ||, so this matches an Enemy or a Help object hit by a
				// Regular snow type.
				if(coll.gameObject.tag == "Enemy" && snowTy == SnowType.Regular || coll.gameObject.tag =="Help" && snowTy == SnowType.Regular)
				{
							// The first hit always counts; later hits need the target's canBeHit
							// flag.
							if(HitEnemies == 0 || coll.gameObject.GetComponentInChildren<EnemyHandler>().canBeHit)
							{
									HitEnemies++;
									GameObject.Find("Player").GetComponent<TDController>().XP += coll.gameObject.GetComponentInChildren<EnemyHandler>().XPGive * HitEnemies;
				
									if(HitEnemies >= 5)
									{
											Social.ReportProgress("ACHIEVEMENT_ID_MULTI_HIT_5", 100, (bool successF) => {});
									}

									if(HitEnemies >= 7)
									{
											Social.ReportProgress("ACHIEVEMENT_ID_MULTI_HIT_7", 100, (bool successF) => {});
									}
				//Powers Reactions//
									if(powerType == PowerSType.Ice)
									{
											part = Instantiate(particle, transform.position, Quaternion.Euler(270, 0, 0)) as ParticleSystem;
											part.startColor = Ice;
											part.transform.parent = transform;
											coll.gameObject.GetComponentInChildren<EnemyHandler>().movespeed /= IceDivi;
									}

									if(powerType == PowerSType.Fire)
									{
											part = Instantiate (particle, transform.position, Quaternion.Euler(270, 0, 0)) as ParticleSystem;
											part.startColor = Fire;
											part.transform.parent = transform;
											Dam *= 2;
									}

									if(powerType == PowerSType.Ghost)
									{
											part = Instantiate (particle, transform.position, Quaternion.Euler(270, 0, 0)) as ParticleSystem;
											part.startColor = Ghost;
											part.transform.parent = transform;
								
							}
					
									audio.PlayOneShot(hit);
									coll.gameObject.GetComponentInChildren<EnemyHandler>().Damage(Dam);
									if(powerType == PowerSType.Fire)
											Dam /= 2;

									// The cast applies before the integer division. Example: a
									// second hit (HitEnemies 2) on an enemy with movespeed 57.8
									// adds 20 + 57/10 = 25; with 20 from the first hit, ScoreToAdd
									// becomes 45 and 45 is added to the score.
									ScoreToAdd += 10 * HitEnemies + (int)coll.gameObject.GetComponentInChildren<EnemyHandler>().movespeed / 10;
									scoreHandle.Score += ScoreToAdd;
				
						if(PlayerPrefs.GetInt("TextDynam") == 0)
						{
								lerp = true;
								// A fresh popup, with nothing showing, gets a random spot; later
								// hits keep that spot while it shows.
								if (ScoreTA == 0) Score = new Rect(Random.Range(0, 400), Random.Range(0, 400), Score.width, Score.height);
					
								ScoreTA = ScoreToAdd;
								// Font size is twice the score, capped at 90: 35 gives 70, 50
								// gives 90.
								TextSize = Mathf.Clamp(ScoreTA * 2, 0, 90);
								TextChangedSize = TextSize;
					
								StopCoroutine("RevertS");
								StartCoroutine("RevertS");
					}
							
							if(PlayerPrefs.GetInt("TextDynam") == 1)
							{
									// In this mode the score goes to the ScoreHandler's shared
									// counter instead of a popup on the ball, and its revert timer
									// restarts.
									scoreHandle.ScoreAdded += 10 * HitEnemies + (int)coll.gameObject.GetComponentInChildren<EnemyHandler>().movespeed / 10;
									scoreHandle.StopAllCoroutines();
									scoreHandle.StartCoroutine(scoreHandle.RevertScore());
					}
		}
			
				}
				
				if(coll.gameObject.tag == "Snowball")
				{
						audio.PlayOneShot(hit);
				}



	}
	
	//Score Reverts//
	
	IEnumerator RevertS() {
			// After revertAfter seconds the popup stops updating and disappears, because OnGUI
			// draws it only while ScoreTA is not zero.
			yield return new WaitForSeconds (revertAfter);
				lerp = false;
				Debug.Log("Revert!!");
				ScoreTA = 0;

	}
	
	//GUI Elements//
	
	void OnGUI()
	{
					// Maps the 854x480 design layout to the current screen; at 1708x960 every rect
					// doubles. The saved matrix is put back at the end so other GUI code is not
					// scaled.
					scale.x = Screen.width/originalWidth; // calculate hor scale
					scale.y = Screen.height/originalHeight ;// calculate vert scale
					scale.z = 1;
					var svMat = GUI.matrix; // save current matrix
					GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, scale);
					GUI.skin = guiSkin;

					GUIStyle popupStyle = new GUIStyle(GUI.skin.button);
					popupStyle.fontSize = TextChangedSize;
					if (ScoreTA != 0 && PlayerPrefs.GetInt("TextDynam") == 0)
							GUI.Label(Score, "+"+ScoreTA, popupStyle);

					GUI.matrix = svMat;
	}
}
