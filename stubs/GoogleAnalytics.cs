/*
 * Stand-in for the analytics script, not the script: it sends nothing and logs each screen.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake()
	{
		instance = this;
	}

	public void LogScreen(string title)
	{
		Debug.Log("Analytics: screen " + title);
	}
}
