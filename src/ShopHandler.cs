/*
 * Shows a shop screen, scaled from an 800x480 layout, that spends the saved OverallScore on two
 * cosmetic items held in ScoreSaveManager. Each item shows a Buy button until it is owned and an
 * on/off toggle afterwards. Back returns to the MainMenu on the same object and disables this one,
 * which triggers OnDisable to save every change, including toggles that are not saved when
 * clicked.
 */
using UnityEngine;

public class ShopHandler : MonoBehaviour {

    public GUISkin guiSkin;

    public Rect BackButton;
    public Rect ShopItems;
    public Rect TotalScore;

    MainMenu mm;

    private Vector3 scale;
    public float originalWidth = 800;  // define here the original resolution
    public float originalHeight = 480; // you can also give here the of your choice 

    /// <summary>
    /// Saves on disable because the Turn On and Turn Off buttons only change flags in memory.
    /// </summary>
    void OnDisable(){
        ScoreSaveManager.saveManager.SavePlayerData();
    }

    void Start(){
        // Looked up on this same GameObject; Back re-enables it.
        mm = GetComponent<MainMenu>();
    }

    void OnGUI(){
        // On a 1600x960 screen both factors are 2, doubling every Rect.
        scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, scale);
		GUI.skin = guiSkin;

        if(GUI.Button(BackButton,"Back")){
            mm.enabled = true;
            this.enabled = false;
        }

        GUI.Label(TotalScore, "Total Score: " + ScoreSaveManager.saveManager.OverallScore);

        GUILayout.BeginArea(ShopItems);

        GUILayout.Label("Christmas Lights");
        GUILayout.Label("Shows Christmas lights in-game!");
        GUILayout.Label("Price: 100000");

        if(!ScoreSaveManager.saveManager.ChristmasLights){
            if(GUILayout.Button("Buy Item")){
                // A click with too few points does nothing. With 120000 points, buying leaves
                // 20000, and the purchase is saved at once.
                if(ScoreSaveManager.saveManager.OverallScore >= 100000){
                    ScoreSaveManager.saveManager.ChristmasLights = true;
                    ScoreSaveManager.saveManager.OverallScore -= 100000;
                    ScoreSaveManager.saveManager.SavePlayerData();
                }
            }
        }
        else if (ScoreSaveManager.saveManager.ChristmasLights){
            // Once the item is owned, the button toggles whether the lights are enabled: it shows
            // Turn Off while they are on and Turn On while they are off.
            if(ScoreSaveManager.saveManager.ChristmasLightsEnabled){
                if(GUILayout.Button("Turn Off")){
                    ScoreSaveManager.saveManager.ChristmasLightsEnabled = false;
                }
            }
            else if(!ScoreSaveManager.saveManager.ChristmasLightsEnabled){
                if(GUILayout.Button("Turn On")){
                    ScoreSaveManager.saveManager.ChristmasLightsEnabled = true;
                }
            }
        }

        GUILayout.Label("Chinese Cannon");
        GUILayout.Label("Changes your cannon to a chinese dragon!");
        GUILayout.Label("Price: 250000");

        if(!ScoreSaveManager.saveManager.ChineseCannon){
            if(GUILayout.Button("Buy Item")){
                // Follows the same rule as the lights at 250000 points, so 300000 leaves 50000.
                if(ScoreSaveManager.saveManager.OverallScore >= 250000){
                    ScoreSaveManager.saveManager.ChineseCannon = true;
                    ScoreSaveManager.saveManager.OverallScore -= 250000;
                    ScoreSaveManager.saveManager.SavePlayerData();
                }
            }
        }
        else if (ScoreSaveManager.saveManager.ChineseCannon){
            if(ScoreSaveManager.saveManager.ChineseCannonEnabled){
                if(GUILayout.Button("Turn Off")){
                    ScoreSaveManager.saveManager.ChineseCannonEnabled = false;
                }
            }
            else if(!ScoreSaveManager.saveManager.ChineseCannonEnabled){
                if(GUILayout.Button("Turn On")){
                    ScoreSaveManager.saveManager.ChineseCannonEnabled = true;
                }
            }
        }



        GUILayout.EndArea();

        GUI.matrix = svMat;
    }
}
