using UnityEngine;

/// <summary>
/// This destroys an object after a while and is used on effects.
/// </summary>
public class DestroyAfter : MonoBehaviour {

    public float timeAfter = 5f;

	// Use this for initialization
	void Start () {
        Destroy(gameObject, timeAfter);

	}
}
