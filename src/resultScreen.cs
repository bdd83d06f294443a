/*
 * Shows the finished round's score and lets the player report it, retry, or return to the menu,
 * scaled from an 854x480 layout. Awake loads saved data and caches the score ScoreHandler stored.
 * Start reads the leaderboard IDs ScoreHandler wrote to "LBT" and "LBP", shows an ad for gameType
 * paided when one is available, and turns on showGUI. On Android or iPhone, Send Score reports to
 * the current mode's leaderboard, completes an achievement for 8000 or more points, and opens that
 * leaderboard's view.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

public class resultScreen : MonoBehaviour {
    Vector3 scale;

    public Type gameType;
    public GUISkin guiSkin;

    public string LeaderBoardTime = "YOUR_LEADERBOARD_ID";
    public string LeaderBoardPresent = "YOUR_LEADERBOARD_ID";

    public Rect ResultRect;
    public Rect ScoreRect;
    public Rect RetryRect;
    public Rect MainMenuRect;

    private bool Sent;
    /// <summary>
    /// Copied from saved data in Awake.
    /// </summary>
    private float Level;
    private float Score;
    public float originalWidth = 854f;  // define here the original resolution
    public float originalHeight = 480f; // you can also give here the of your choice 

    bool showGUI;
    bool _Active = false;

	// Use this for initialization
	void Awake () {
        ScoreSaveManager.saveManager.LoadPlayerData();
        Level = ScoreSaveManager.saveManager.Level;
        Score = ScoreSaveManager.saveManager.Score;
	}

    void Start(){
        LeaderBoardTime = PlayerPrefs.GetString("LBT");
        LeaderBoardPresent = PlayerPrefs.GetString("LBP");

        ScoreSaveManager.saveManager.LoadPlayerData();

        // Every branch ends in EnableGUI, so the results appear whether or not an ad was shown.
        if(gameType == Type.paided){
            Debug.Log(Advertisement.availableCount);
            if(Advertisement.availableCount > 0){
                Advertisement.Show();
                EnableGUI("o");
            }
            else{
                EnableGUI("o");
            }
        }
        else
        {
            EnableGUI("o");
        }

        // Logs the screen only when a GoogleAnalytics instance exists.
        if(GoogleAnalytics.instance){
            GoogleAnalytics.instance.LogScreen("Sending results");
        }
    }

    /// <summary>
    /// The argument is ignored; these methods only set showGUI, and FailedEnableGUI also shows the
    /// GUI when given an exception.
    /// </summary>
    private void DisableGUI(string t) {
        showGUI = false;
    }

    private void EnableGUI(string t) {
        showGUI = true;
    }

    private void FailedEnableGUI(System.Exception t) {
        showGUI = true;
    }

	void OnGUI(){
        scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, scale);
		
		GUI.skin = guiSkin;

        if(showGUI){
            GUILayout.BeginArea(ResultRect);
            GUILayout.Label("RESULTS:");
            GUILayout.Label("Score: "+Score);

            if(!Sent){
                // Paided builds and non-Android platforms get the button; other Android builds see
                // a prompt to buy instead.
                if(gameType == Type.paided || Application.platform != RuntimePlatform.Android){
                    if(GUILayout.Button("Send Score")){
                        // On other platforms the click only sets Sent, which hides the button
                        // without reporting.
                        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            // Mode 0 reports to LeaderBoardTime and mode 1 to LeaderBoardPresent,
                            // the IDs loaded in Start.
                            if(PlayerPrefs.GetInt("Mode") == 0){
                                Social.ReportScore((long)ScoreSaveManager.saveManager.Score, LeaderBoardTime, (bool success) => {
                                });

                            }

                            if(PlayerPrefs.GetInt("Mode") == 1){
                                Social.ReportScore((long)ScoreSaveManager.saveManager.Score, LeaderBoardPresent, (bool success) => {
                                });
                            }

                            // Progress of 100 completes the achievement, so a score of 8500
                            // qualifies and 7999 does not.
                            if(Score >= 8000){
                                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_8K", 100.0, (bool successT) => {
                                });
                            }

                            if(PlayerPrefs.GetInt("Mode") == 0){
                                ((GooglePlayGames.PlayGamesPlatform) Social.Active).ShowLeaderboardUI(this.LeaderBoardTime);
                            }

                            if(PlayerPrefs.GetInt("Mode") == 1){
                                ((GooglePlayGames.PlayGamesPlatform) Social.Active).ShowLeaderboardUI(this.LeaderBoardPresent);
                            }
                        }
                        // Set after one click so the score is reported at most once per visit.
                        Sent = true;
                    }
                }
                else
                {
                    GUILayout.Label("Buy the game for leaderboards!");
                }
            }

            GUILayout.EndArea();

            if(GUI.Button(RetryRect, "Retry?")){
                // Builds the scene name from the "Level" preference, so Level 2 loads "Level2".
                Application.LoadLevel("Level"+PlayerPrefs.GetInt("Level"));
            }

            if(GUI.Button(MainMenuRect, "Main Menu")){
                Application.LoadLevel("MainMenu");
            }
        }

        GUI.matrix = svMat;
    }

    /// <summary>
    /// Logs the score-submit result passed in as its argument.
    /// </summary>
    public void OnSubmitScore(bool result) {
        Debug.Log("GPGUI: OnSubmitScore: " + result);
    }
}
