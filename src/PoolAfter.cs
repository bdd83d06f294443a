using UnityEngine;
using System.Collections;

/// <summary>
/// This destroys an object after a while and is used on effects.
/// </summary>
public class PoolAfter : MonoBehaviour {

    public float PoolAft = 5f;

	// Use this for initialization
	void OnEnable () {
        StartCoroutine(Pooling());
	}

    //Pools item.
    IEnumerator Pooling(){
        yield return new WaitForSeconds(PoolAft);
        GameObjectPoolManager.current.DestroyObject(gameObject);
    }
}
