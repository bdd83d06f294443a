/*
 * Holds two tunable float settings that are set in the inspector.
 */
using UnityEngine;

public class LevelHandler : MonoBehaviour 
{
	public float SnowballTime = 2.5f;
	public float SnowballSpeed = 250;
}
