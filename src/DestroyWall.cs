/*
 * Acts as a barrier that deactivates pooled objects tagged "Help" or "Enemy" when they hit it, and
 * credits the player's IceC or FireC counter for each "Help" object.
 */
using UnityEngine;

public class DestroyWall : MonoBehaviour {
    TDController Player;

    // Use this for initialization
    void Start() {
        Player = GameObject.Find("Player").GetComponent<TDController>();
    }

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag == "Help") {
            // The integer Range excludes its upper bound, so ice is 0 to 3: values 0 and 1 go to
            // IceC, and 2 and 3 go to FireC.
            int ice = Random.Range(0, 4);
            if (ice == 0 || ice == 1) {
                Player.IceC += 1;
            } else if (ice == 2 || ice == 3 || ice == 4) {
                Player.FireC += 1;
            }
            GameObjectPoolManager.current.DestroyObject(coll.gameObject);
        }

        if (coll.gameObject.tag == "Enemy") {
            GameObjectPoolManager.current.DestroyObject(coll.gameObject);
        }
    }
}
