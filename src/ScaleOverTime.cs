using UnityEngine;

/// <summary>
/// This is used as a fancy effect for particle systems that need to wind down.
/// </summary>
public class ScaleOverTime : MonoBehaviour {

    public float ScaleSpeed = 0.75f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        //Lerps the sacle fo the particle system over time.

        gameObject.transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0, 0, 0), ScaleSpeed * Time.deltaTime);
	}
}
