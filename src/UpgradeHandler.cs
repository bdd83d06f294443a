/*
 * At start, shows or hides this object from the saved unlock flags. For the cannon upgrade, the
 * object named DragonCannon appears only when it is unlocked and every other cannon only when it
 * is not, so one cannon shows.
 */
using UnityEngine;

public class UpgradeHandler : MonoBehaviour 
{
		public Upgrades upgrade;
		void Start () 
		{
				if(upgrade == Upgrades.ChristmasLights)
				{
						gameObject.SetActive(ScoreSaveManager.saveManager.ChristmasLightsEnabled);
				}

				if(upgrade == Upgrades.ChineseCannon)
				{
						if(gameObject.name == "DragonCannon")
						{
								gameObject.SetActive(ScoreSaveManager.saveManager.ChineseCannonEnabled);
						}
						else
						{
								if(ScoreSaveManager.saveManager.ChineseCannonEnabled == false)
								{
										gameObject.SetActive(true);
								}
								else
								{
										gameObject.SetActive(false);
								}
						}
				}
		}
}
