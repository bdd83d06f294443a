/*
 * Draws an options panel scaled from an 854x480 layout, with music and SFX volume sliders and
 * on/off buttons that write preference keys other components read. Volumes pass through the AudioO
 * and AudioT fields: Start loads them from "Music" and "SFX", OnGUI sets them from the sliders,
 * and Update writes them back every frame, so a slider change is stored on the next Update. InGame
 * hides the Back button that hands control back to mainMenu.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour {

    //This is the GUISkin we will use, just drag and drop the right one
    public GUISkin guiSkin;

    private float MusicVolume = 0.15f;
    public float AudioO = 0.01f;
    public float AudioT = 0.01f;


    private Vector3 scale;
    public float originalWidth = 854;  // define here the original resolution
    public float originalHeight = 480; // you can also give here the of your choice 
    //buttons to define
    public Rect Back;
    public Rect RowOne;
    public Rect RowTwo;

    public MainMenu mainMenu;
    public AudioClip Select;

    public bool InGame;

    void Start()
    {
        AudioO = PlayerPrefs.GetFloat("Music");
        AudioT = PlayerPrefs.GetFloat("SFX");
    }

    void Update()
    {
        // Runs every frame whether or not a slider moved, so the stored volumes lag the sliders by
        // at most one frame.
        PlayerPrefs.SetFloat("Music", AudioO);
        PlayerPrefs.SetFloat("SFX", AudioT);


    }

    void OnGUI(){
		// Scale maps the fixed layout to the screen; on a 1708x960 screen both factors are 2, so
		// every Rect below is drawn at double size.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, scale);
		
		GUI.skin = guiSkin;

        // Hidden while InGame; Back swaps this panel for mainMenu by enabling it and disabling
        // this component.
        if(!InGame){
            if (GUI.Button(Back, "Back"))
            {
                mainMenu.enabled = true;
                this.enabled = false;
            }
        }

        GUILayout.BeginArea(RowOne);
        GUILayout.Label("VOLUME: ");
        GUILayout.Space(10);

        GUILayout.Label("Music Volume");
        // The slider starts from the stored value rather than AudioO and is clamped to 0.01 to
        // 0.3.
        AudioO = GUILayout.HorizontalSlider(PlayerPrefs.GetFloat("Music"), 0.01f, 0.3f);

        GUILayout.Label("SFX Volume");
        AudioT = GUILayout.HorizontalSlider(PlayerPrefs.GetFloat("SFX"), 0.01f, 0.3f);

        GUILayout.EndArea();

        GUILayout.BeginArea(RowTwo);
        GUILayout.Label("OTHER: ");
        GUILayout.Space(10);

        GUILayout.Label("Close app on home?");
        GUILayout.BeginHorizontal();
        if(GUILayout.Button("On")){
            audio.PlayOneShot(Select);
            PlayerPrefs.SetInt("Close", 1);
        }
        if(GUILayout.Button("Off")){
            audio.PlayOneShot(Select);
            PlayerPrefs.SetInt("Close", 0);
        }
        GUILayout.EndHorizontal();

        GUILayout.Space(10);

        GUILayout.Label("EFFECTS: ");
        GUILayout.BeginHorizontal();
        // The "Effect" key is inverted: On stores 0 and Off stores 1, which EffectHandler checks
        // to stop particles.
        if(GUILayout.Button("On")){
            audio.PlayOneShot(Select);
            PlayerPrefs.SetInt("Effect", 0);
        }
        if(GUILayout.Button("Off"))
        {
            audio.PlayOneShot(Select);
            PlayerPrefs.SetInt("Effect", 1);
            Debug.Log("Disabled");
        }
        GUILayout.EndHorizontal();

        GUILayout.Label("DYNAMIC SCORE: ");
        GUILayout.BeginHorizontal();
        if(GUILayout.Button("On")){
            audio.PlayOneShot(Select);
            PlayerPrefs.SetInt("TextDynam", 0);
        }
        if(GUILayout.Button("Off"))
        {
            audio.PlayOneShot(Select);
            PlayerPrefs.SetInt("TextDynam", 1);
            Debug.Log("Disabled");
        }
        GUILayout.EndHorizontal();

        GUILayout.EndArea();


        // Restores the saved matrix so later GUI drawing is not scaled.
        GUI.matrix = svMat;
    }
}
