/*
 * Keeps the player's scores, level and unlock flags in one object that survives scene loads, and
 * writes them to a binary file in the persistent data folder. Loading happens on enable and on
 * start, saving on disable. The file holds a header string followed by the fields in a fixed
 * order, and loading reads them back in exactly that order, so both methods must change together.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// Carrier for the saved fields; its members mirror the manager's fields under shorter names.
/// </summary>
[System.Serializable]
class PlayerData
{
	public float OverallScore;
	public float Score;
	public float Level;
	public int EShot;
	public bool CLEnalbed;
	public bool CL;
	public bool CCEnalbed;
	public bool CC;
	public bool SignedIn;
}

public class ScoreSaveManager : MonoBehaviour 
{
		private const string SaveHeader = "SnowDayInfo2";

		public static ScoreSaveManager saveManager;
		public float OverallScore;
		public float Score;
		public float Level;
		public bool ChristmasLightsEnabled;
		public bool ChristmasLights;
		public bool ChineseCannonEnabled;
		public bool ChineseCannon;
		public bool SignedIn;

		public int EShot;
		
		void Awake()
		{
				// The first instance becomes the shared one and persists across scenes; any later
				// copy destroys itself.
				if (saveManager == null) 
				{
						DontDestroyOnLoad(gameObject);
						saveManager = this;
				} 
				else if(saveManager != this)
				{
						Destroy (gameObject);
				}
		}
		
		void Start()
		{
				LoadPlayerData(); 
				// SignedIn is cleared after loading, so a saved true does not carry into a new
				// session.
				saveManager.SignedIn = false;
		}
		
		void OnEnable()
		{
				LoadPlayerData(); 
		}
		
		void OnDisable()
		{
				SavePlayerData(); 
		}

		public void SavePlayerData()
		{
				FileStream file = File.Create (Application.persistentDataPath + "/SnowDayInfo.dat");
				BinaryWriter writer = new BinaryWriter(file);
				
				PlayerData data = new PlayerData();
				data.Score = Score;
				data.Level = Level;
				data.OverallScore = OverallScore;
				data.CLEnalbed = ChristmasLightsEnabled;
				data.CL = ChristmasLights;
				data.CCEnalbed = ChineseCannonEnabled;
				data.CC = ChineseCannon;
				data.EShot = EShot;
				data.SignedIn = SignedIn;

				writer.Write(SaveHeader);
				writer.Write(data.OverallScore);
				writer.Write(data.Score);
				writer.Write(data.Level);
				writer.Write(data.EShot);
				writer.Write(data.CLEnalbed);
				writer.Write(data.CL);
				writer.Write(data.CCEnalbed);
				writer.Write(data.CC);
				writer.Write(data.SignedIn);
				writer.Flush();
				file.Close();

	}
	
	public void LoadPlayerData()
	{
			if(File.Exists(Application.persistentDataPath + "/SnowDayInfo.dat"))
			{
					FileStream file = File.Open(Application.persistentDataPath + "/SnowDayInfo.dat", FileMode.Open);
					BinaryReader reader = new BinaryReader(file);
					PlayerData data = null;
					try
					{
							// A file that does not start with the header leaves data null and
							// every field unchanged.
							if (reader.ReadString() == SaveHeader)
							{
									data = new PlayerData();
									data.OverallScore = reader.ReadSingle();
									data.Score = reader.ReadSingle();
									data.Level = reader.ReadSingle();
									data.EShot = reader.ReadInt32();
									data.CLEnalbed = reader.ReadBoolean();
									data.CL = reader.ReadBoolean();
									data.CCEnalbed = reader.ReadBoolean();
									data.CC = reader.ReadBoolean();
									data.SignedIn = reader.ReadBoolean();
							}
					}
					catch (IOException)
					{
							data = null;
					}
					catch (System.FormatException)
					{
							data = null;
					}
					file.Close();

					if (data == null)
							return;

					Score = data.Score;
					Level = data.Level;
					OverallScore = data.OverallScore; 
					ChristmasLightsEnabled = data.CLEnalbed;
					ChristmasLights = data.CL;
					ChineseCannonEnabled = data.CCEnalbed;
					ChineseCannon = data.CC;
					EShot = data.EShot;
					SignedIn = data.SignedIn;

			}
	}
}
