/*
 * On Android or iPhone, quits the application on any pause or resume callback while the "Close"
 * preference equals 1.
 */
using UnityEngine;

public class AndroidCheck : MonoBehaviour {
    private void OnApplicationPause(bool pausestatus) {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            if (PlayerPrefs.GetInt("Close") == 1) {
                Application.Quit();
            }
        }
    }
}
