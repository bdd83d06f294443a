/*
 * Each frame stops this particle system while the "Effect" preference is 1 (effects Off), and
 * otherwise plays it unless it is paused.
 */
using UnityEngine;

public class EffectHandler : MonoBehaviour {

	void Update () {
        if (PlayerPrefs.GetInt("Effect") == 1)
        {
            gameObject.particleSystem.Stop();
        }
        else
        {
            if (!gameObject.particleSystem.isPaused)
            {
                gameObject.particleSystem.Play();
            }
        }
	}
}
