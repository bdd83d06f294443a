/*
 * Runs a round in one of two modes chosen by the "Mode" preference and draws its HUD, scaled from
 * 854x480. Mode 0 counts timeLeft down from 60 seconds, and mode 1 lasts until PresentAmount,
 * which PresentHandler lowers, reaches zero. Either ending stores the score and leaderboard keys
 * through ScoreSaveManager and PlayerPrefs, bumps Play Games achievements on Android or iPhone,
 * and loads the Results scene, which reads those values. The pause button sets paused and enables
 * the OptionsMenu on this object, and Update turns paused into Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class ScoreHandler : MonoBehaviour {

    private Vector3 scale;

    public int Score;

    /// <summary>
    /// The amount shown as "+N" in the HUD until RevertScore clears it.
    /// </summary>
    public int ScoreAdded;

    private int startTime;

    public float timeLeft = 60.0f;

    bool paused;

    public int PresentAmount = 100;
    public float RevertAfter = 2.0f;

    public TDController control;

    /// <summary>
    /// Copied into the "LBT" and "LBP" preferences when a round ends, for the results screen to
    /// report to.
    /// </summary>
    public string LBTime = "wowo";
    public string LBPresent = "wowo";

    public float originalWidth = 854f;  // define here the original resolution
    public float originalHeight = 480f; // you can also give here the of your choice 
    public Rect ScoreRect;
    public Rect EnumScoreRect;
    public Rect TimeRect;
    public Rect Buttons;

    public GUISkin guiSkin;

    //Buttons
    public Texture2D Pause;
    public Texture2D Play;
    public Texture2D Quit;

	// Use this for initialization
	void Start () {
        
        
        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            // Mode 1 has no timer, so the countdown is zeroed and never updated.
            timeLeft = 0;
        }
        
	}


	// Update is called once per frame
	void Update () {
        if (PlayerPrefs.GetInt("Mode") == 0)
        {
            // While paused, timeScale is 0, so deltaTime is 0 and the countdown stops.
            timeLeft -= Time.deltaTime;

            if (timeLeft <= 0)
            {
                // Score replaces the last round's value and is added to the running OverallScore
                // that the shop spends.
                ScoreSaveManager.saveManager.Score = Score;
                ScoreSaveManager.saveManager.OverallScore += Score;
                PlayerPrefs.SetString("LBT", LBTime);
                PlayerPrefs.SetString("LBP", LBPresent);
                ScoreSaveManager.saveManager.SavePlayerData();
                // The first three achievements advance by one per finished round and the rest by
                // EShot. EShot is then reset to zero and saved again so the same shots are not
                // counted twice.
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_1",
                        1, (bool success) => { });

                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_2",
                        1, (bool success) => { });

                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_3",
                        1, (bool success) => { });

                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_4",
                        ScoreSaveManager.saveManager.EShot, (bool successQ) => { });

                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_5",
                        ScoreSaveManager.saveManager.EShot, (bool successZ) => { });

                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_6",
                        ScoreSaveManager.saveManager.EShot, (bool successH) => { });

                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_7",
                        ScoreSaveManager.saveManager.EShot, (bool successU) => { });
                }
                ScoreSaveManager.saveManager.EShot = 0;
                ScoreSaveManager.saveManager.SavePlayerData();
                Application.LoadLevel("Results");
            }
        }


        if (PlayerPrefs.GetInt("Mode") == 1){
            if(PresentAmount <= 0)
            {
                // In mode 1 the stored score is control.Level rather than Score.
                ScoreSaveManager.saveManager.Score = control.Level;
                ScoreSaveManager.saveManager.OverallScore += control.Level;
                PlayerPrefs.SetString("LBT", LBTime);
                PlayerPrefs.SetString("LBP", LBPresent);
                ScoreSaveManager.saveManager.SavePlayerData();
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_1",
                        1, (bool successF) => { });

                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_2",
                        1, (bool successD) => { });

                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_3",
                        1, (bool successJ) => { });

                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_4",
                        ScoreSaveManager.saveManager.EShot, (bool successQ) => {
                            Debug.Log("It's Q" + successQ);
                        });

                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_5",
                        ScoreSaveManager.saveManager.EShot, (bool successZ) => {
                            Debug.Log("It's Z" + successZ);
                        });

                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_8",
                        ScoreSaveManager.saveManager.EShot, (bool successK) => {
                            Debug.Log("It's K" + successK);
                        });
                }
                ScoreSaveManager.saveManager.EShot = 0;
                ScoreSaveManager.saveManager.SavePlayerData();
                Application.LoadLevel("Results");
            }
        }

        // Applied every frame from paused, so timeScale follows the Pause and Play buttons from
        // the frame after a click.
        if (paused)
        {
            Time.timeScale = 0;
        }
        if (!paused)
        {
            Time.timeScale = 1;
        }

	}

    /// <summary>
    /// As a coroutine, it waits RevertAfter seconds of scaled time (2 by default, and stalled while
    /// paused), then zeroes ScoreAdded so the label reads "+0".
    /// </summary>
    public IEnumerator RevertScore() {
        yield return new WaitForSeconds(RevertAfter);
        ScoreAdded = 0;
    }

  
        void OnGUI(){
            scale.x = Screen.width/originalWidth; // calculate hor scale
		    scale.y = Screen.height/originalHeight; // calculate vert scale
		    scale.z = 1;
		    var svMat = GUI.matrix; // save current matrix
		    // substitute matrix - only scale is altered from standard
		    GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, scale);
		
		    GUI.skin = guiSkin;

            GUI.Label(ScoreRect, "Score: " + Score);

            if(PlayerPrefs.GetInt("Mode") == 0){
                // "F0" rounds to whole seconds, so 12.6 shows as "Time: 13".
                GUI.Label(TimeRect, "Time: " + timeLeft.ToString("F0"));
            }
            if(PlayerPrefs.GetInt("Mode") == 1){
                GUI.Label(TimeRect, "Presents: " + PresentAmount.ToString());
            }

            // The "+N" label appears only while "TextDynam" is 1.
            if(PlayerPrefs.GetInt("TextDynam") == 1){
                GUILayout.BeginArea(EnumScoreRect);
                GUILayout.Label("+" + ScoreAdded);
                GUILayout.EndArea();
            }

            GUILayout.BeginArea(Buttons);

            GUILayout.BeginHorizontal();
            // Only one of Pause and Play shows at a time. Pausing also opens the options panel on
            // this object, and playing closes it.
            if(!paused){
                if(GUILayout.Button(Pause)){
                    GetComponent<OptionsMenu>().enabled = true;
                    paused = true;
                }
            }
            if(paused){
                if(GUILayout.Button(Play)){
                    GetComponent<OptionsMenu>().enabled = false;
                    paused = false;
                }
            }
            if(GUILayout.Button(Quit)){
                // Quit loads scene index 0.
                Application.LoadLevel(0);
            }
            GUILayout.EndHorizontal();

            GUILayout.EndArea();

            // Restores the saved matrix so later GUI drawing is not scaled.
            GUI.matrix = svMat;
        }
}
