/*
 * Runs the main menu. On enable it sets up Play Games sign-in, ads for the free build, analytics,
 * and resets the enemy speed multiplier. OnGUI draws a title, then a three-stage button flow
 * controlled by SelectMode and SelectLevel: main buttons, mode choice, then level choice, which
 * stores "Mode" and "Level" in PlayerPrefs and loads a scene. Other menus take over by being
 * enabled while this component disables itself. Player data is saved on quit.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour {
    private int labelFontSize;

    private bool SelectMode;
    private bool SelectLevel;
    public int GUISpace = 20;
    public string[] LevelAmount;

    public Type gameType;

    private string HelloAchievement = "ACHIEVEMENT_ID_HELLO";
    public string LeadBoard = "LEADERBOARD_ID";

    public bool mAuthenticating;
    public bool Authenticated;
    public bool SignedIn;

    public HowToPlayMenu playMenu;
    public OptionsMenu optionMenu;

    private bool showGUI;
    private bool _Active;

    private Vector3 scale;
    public float originalWidth = 854.0f;
    public float originalHeight = 480.0f;

    public Rect TitleRect;
    public Rect ButtonRect;

    public GUISkin guiSkin;

    private ShopHandler sh;

    public void OnEnable() {
        Application.targetFrameRate = 60;
        // Signs out before sign-in is attempted again below on device platforms.
        PlayGamesPlatform.Instance.SignOut();
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            Authenticate();
        }

        if (gameType == Type.free) {
            Advertisement.Initialize("AD_APP_ID", "AD_SECRET");
        }

        sh = GetComponent<ShopHandler>();

        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        // Resets to 1 so the next run starts at base speed; EnemyHandler.OnEnable reads this key.
        PlayerPrefs.SetFloat("EneSpeMulti", 1.0f);

        // OnGUI raises the shared skin's label size to 85 for the title, so the original size is
        // kept here and restored after the title is drawn.
        labelFontSize = guiSkin.label.fontSize;

        if (GoogleAnalytics.instance) {
            GoogleAnalytics.instance.LogScreen("Main Menu");
        }

        // When ads are available the ad is shown first, but every branch ends in EnableGUI, so the
        // buttons always appear.
        if (gameType == Type.free) {
            if (Advertisement.availableCount > 0) {
                Advertisement.Show();
                EnableGUI("o");
            } else {
                EnableGUI("o");
            }
        } else {
            EnableGUI("o");
        }
    }

    private void EnableGUI(string t) {
        showGUI = true;
    }

    private void OnGUI() {
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1.0f;
        Matrix4x4 svMat = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, scale);
        GUI.skin = guiSkin;

        GUI.skin.label.fontSize = 85;
        GUI.Label(TitleRect, "Snow Day");

        if (gameType == Type.free) {
            // Sits 75 virtual pixels below the title and uses the same large font.
            GUI.Label(new Rect(TitleRect.x, TitleRect.y + 75, TitleRect.width, TitleRect.height), "Lite");
        }

        GUI.skin.label.fontSize = labelFontSize;

        GUILayout.BeginArea(ButtonRect);
        if (showGUI) {
            // With neither flag set the main buttons show; SelectMode alone shows mode choice;
            // SelectLevel shows the level list.
            if (!SelectMode) {
                if (GUILayout.Button("Start")) {
                    SelectMode = true;
                }
                GUILayout.Space(GUISpace);
                if (GUILayout.Button("Shop")) {
                    sh.enabled = true;
                    enabled = false;
                }
                GUILayout.Space(GUISpace);
                if (GUILayout.Button("How To Play")) {
                    playMenu.enabled = true;
                    enabled = false;
                }
                GUILayout.Space(GUISpace);
                if (GUILayout.Button("Options")) {
                    optionMenu.enabled = true;
                    enabled = false;
                }
                GUILayout.Space(GUISpace);


                if (!SignedIn) {
                    if (GUILayout.Button("Sign In")) {
                        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                            Authenticate();
                        } else {
                            // On other platforms the sign-in is only flagged, with no service
                            // call.
                            SignedIn = true;
                        }
                    }
                } else {
                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {

                        if (gameType == Type.paided) {
                            if (GUILayout.Button("Leaderboards")) {
                                Social.ShowLeaderboardUI();
                            }
                            GUILayout.Space(20);
                        }

                        if (GUILayout.Button("Achievements")) {
                            Social.ShowAchievementsUI();
                        }
                    }
                }

                GUILayout.Space(GUISpace);

            }

            if (SelectMode && !SelectLevel) {
                if (GUILayout.Button("Time Mode")) {
                    SelectLevel = true;
                    // 0 means time mode and 1 means level-up mode; SpawnHandler runs its timed
                    // speed-ups only when this is 0.
                    PlayerPrefs.SetInt("Mode", 0);
                }
                if (gameType == Type.paided) {
                    GUILayout.Space(20);
                    if (GUILayout.Button("Level Up Mode")) {
                        SelectLevel = true;
                        PlayerPrefs.SetInt("Mode", 1);
                    }
                }
                GUILayout.Space(GUISpace);
                if (GUILayout.Button("Back")) {
                    SelectMode = false;
                }
            }

            if (SelectLevel) {
                // Only the array length is used: button i stores level i + 1 and loads the scene
                // named "Level" followed by that number.
                for (int i = 0; i < LevelAmount.Length; i++) {
                    if (GUILayout.Button("Level " + (i + 1))) {
                        PlayerPrefs.SetInt("Level", i + 1);
                        Application.LoadLevel("Level" + (i + 1));
                    }
                }
                GUILayout.Space(GUISpace);
                if (GUILayout.Button("Back")) {
                    SelectLevel = false;
                }
            }
        }

        GUILayout.EndArea();
        GUI.matrix = svMat;
    }

    public void Authenticate() {
        // Prevents a second sign-in attempt while one is in progress or after success.
        if (Authenticated || mAuthenticating) {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }

        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(LeadBoard);

        mAuthenticating = true;
        // The callback runs later, so mAuthenticating stays true until the service replies.
        Social.localUser.Authenticate((bool success) => {
            mAuthenticating = false;
            if (success) {
                Debug.Log("Signed!");
                SignedIn = true;
                Social.ReportProgress(HelloAchievement, 100.0, (bool successT) => {
                });
            } else {
                Debug.LogWarning("Failed to sign in with Google Play Games.");
            }
        });
    }

    void OnApplicationQuit() {
        ScoreSaveManager.saveManager.SavePlayerData();
    }
}
