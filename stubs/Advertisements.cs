/*
 * Stand-in for the Unity Ads plug-in, not the plug-in: no ad service is reached, so no ad is
 * ever ready to show.
 */
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static int availableCount { get { return 0; } }
		public static void Initialize(string appId, string secret) { Debug.Log("Ads: initialized, no ad service here"); }
		public static void Show() { Debug.Log("Ads: no ad to show"); }
	}
}
