/*
 * Keeps the mouse cursor hidden by setting it again every frame.
 */
using UnityEngine;

public class Temp : MonoBehaviour 
{
		void Start () 
		{
			Screen.showCursor = false;
		}

		void Update () 
		{
			Screen.showCursor = false;
		}
}
