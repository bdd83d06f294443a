/*
 * Keeps one scene-wide list of pooled objects. CreateObject reactivates an inactive entry whose
 * name matches the prefab or its "(Clone)" form, or else instantiates and records a new one if
 * growth is allowed. DestroyObject only deactivates, so the object stays in the list for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPoolManager : MonoBehaviour {
    public static GameObjectPoolManager current;
    public List<GameObject> ObjectList = new List<GameObject>();
    public bool WillGrow = true;

    public void Awake() {
        current = this;
    }

    public GameObject CreateObject(GameObject GO, Vector3 Position, Quaternion Rotation, bool Grow) {
        for (int i = 0; i < ObjectList.Count; i++) {
            if (ObjectList[i].name == GO.name || ObjectList[i].name == GO.name + "(Clone)") {
                if (!ObjectList[i].activeSelf) {
                    ObjectList[i].SetActive(true);
                    ObjectList[i].transform.position = Position;
                    ObjectList[i].transform.rotation = Rotation;
                    return ObjectList[i];
                }
            }
        }

        // WillGrow overrides the per-call Grow flag; Grow decides only when WillGrow is false, and
        // null is returned when both are false.
        if (WillGrow) {
            GameObject pooledObject = Instantiate(GO, Position, Rotation) as GameObject;
            ObjectList.Add(pooledObject);
            return pooledObject;
        }

        if (Grow) {
            GameObject pooledObject = Instantiate(GO, Position, Rotation) as GameObject;
            ObjectList.Add(pooledObject);
            return pooledObject;
        }

        return null;
    }

    public void DestroyObject(GameObject GO) {
        GO.SetActive(false);
    }
}
