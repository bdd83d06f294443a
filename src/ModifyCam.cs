using UnityEngine;

/// <summary>
/// This is here just for scalability so the screens look nice in any resolution without making stretching leave half the screen black.
/// </summary>
public class ModifyCam : MonoBehaviour {

	public float SCREEN_WIDTH = 960.0f;
	public float SCREEN_HEIGHT = 600.0f;
	
	void Awake ()
	{
		gameObject.camera.aspect = SCREEN_WIDTH / SCREEN_HEIGHT;
	}
}
