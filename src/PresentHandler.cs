/*
 * Acts as a present trigger in mode 1. A "Help" collider returns to the pool and grants the player
 * an ice or fire upgrade. An "Enemy" collider returns to the pool and removes one present from
 * ScoreHandler's count.
 */
using UnityEngine;

/// <summary>
/// The handler for presents.
/// </summary>
public class PresentHandler : MonoBehaviour {

    TDController Player;
    public ScoreHandler mainObj;

	// Use this for initialization
	void Start () {
        mainObj = GameObject.Find("Main").GetComponent<ScoreHandler>();
        Player = GameObject.Find("Player").GetComponent<TDController>();
	}
	
	void OnTriggerEnter2D(Collider2D other){
        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            if (other.tag == "Help")
            {

                // Range(0, 4) yields 0 to 3, so 0 or 1 adds IceC and 2 or 3 adds FireC, each half
                // the time.
                int upgrade = Random.Range(0, 4);

                if (upgrade == 0 || upgrade == 1)
                {
                    Player.IceC++;
                }

                if (upgrade == 2 || upgrade == 3 || upgrade == 4)
                {
                    Player.FireC++;
                }

                GameObjectPoolManager.current.DestroyObject(other.gameObject);
            }

            if (other.tag == "Enemy")
            {
                GameObjectPoolManager.current.DestroyObject(other.gameObject);
                mainObj.PresentAmount--;
            }
        }
	}
}
