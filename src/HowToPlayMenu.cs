/*
 * Draws the how-to-play screen, with a Back button and two text areas laid out in a fixed 854 by
 * 480 virtual resolution scaled to the screen. The menu is shown and hidden by toggling the
 * enabled flags of this component and MainMenu.
 */
using UnityEngine;

public class HowToPlayMenu : MonoBehaviour {
    private Vector3 scale;

    public GUISkin guiSkin;
    public float originalWidth = 854.0f;
    public float originalHeight = 480.0f;
    public MainMenu mainMenu;

    public Rect BackRect;
    public Rect AreaOne;
    public Rect AreaTwo;

    public Texture2D Showcase;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnGUI() {
        // Maps the virtual layout onto the real screen; on a 1708 by 960 display both scale
        // factors are 2, so every Rect doubles.
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1.0f;
        // The previous matrix is saved and restored at the end, so other OnGUI code is not drawn
        // with this scale.
        Matrix4x4 svMat = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, scale);
        GUI.skin = guiSkin;

        if (GUI.Button(BackRect, "Back")) {
            // Hands control back by enabling MainMenu and disabling itself, so only one menu draws
            // at a time.
            mainMenu.enabled = true;
            enabled = false;
        }

        // AreaOne and AreaTwo are inspector rects in virtual coordinates that hold the two text
        // columns.
        GUILayout.BeginArea(AreaOne);
        GUILayout.Label("Basics: ");
        GUILayout.BeginHorizontal();
        GUILayout.Label(Showcase);
        GUILayout.EndHorizontal();
        GUILayout.Label("These here? your enemies. They've come to take your presents away from your home and your not having it.  With a snowball cannon, your fighting back. Use your finger to shoot a snowball to rack up as many points as you can.");
        GUILayout.Space(5);

        GUILayout.Label("Score is based on how many enemies you hit with one snowball multiplied, so try your hadest to hit as many as you can!");
        GUILayout.Space(5);

        GUILayout.Label("Sometimes a enemy will give off golden particles, giving them the ability to move faster than regular. These enemiesgive you more points than regular!");
        GUILayout.Label("Giant elfs will give you powerups to use!");
        GUILayout.EndArea();

        GUILayout.BeginArea(AreaTwo);
        GUILayout.Label("Level Up Mode: ");
        GUILayout.BeginVertical();
        GUILayout.Label("Present mode is simple enough, but what about Level Up mode?");
        GUILayout.Space(5);
        GUILayout.Label("Basically, as you hit enemies you gain xp, which makes you level up and each level up causes all enemies to gain speed!");
        GUILayout.Label("Get upgrades from the pause menu and try to last as long as you can!");
        GUILayout.Label("Giant elfs will give you powerups to use!");
        GUILayout.EndVertical();
        GUILayout.EndArea();
        GUI.matrix = svMat;
    }
}
