/*
 * Sets this object's volume every frame from the saved Music or SFX setting.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour 
{
	public SoundType soundType;
	
	void Update()
	{
			if(soundType == SoundType.Music)
					audio.volume = PlayerPrefs.GetFloat("Music");

			
			if(soundType == SoundType.SFX)
				audio.volume = PlayerPrefs.GetFloat("SFX");
	}
}
