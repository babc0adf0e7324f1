using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using System.Text;
using UnityEngine.UI;

[Serializable]
public class ScoreData
{
	public float[] highScore = new float[5];
	public bool[] unlockedCharacters = new bool[15];
	public int[] bossLvlReached = new int[5];
	public string character;
	public int diaCount;
	public int bossLvlSelect;
	public float audioVolume;
	public float musicVolume;
	public float sens;
	public bool musicMuted;
	public bool audioMuted;
	public bool tutorial;
	public float selectArrowPosition;
	public int difficulty;
	public TimeSpan totalPlayTime;
	public bool tablet;
	public DateTime doubleDiamStart;
	public bool bundlePurchased;
	public bool ratedGame;
	public int gameStarts;
	public string palette;
	public int paletteNum;
}

[Serializable]
public class PersistentData : MonoBehaviour
{
	public static PersistentData instance;

	public ScoreData data;
	public static string character;

	public static string palette;

	public int diaCount;

	public float highScore;

	public int bossLvlReached;

	public int bossLvlSelect;

	private BinaryFormatter bf;

	private FileStream file;

	public int difficulty;

	public int gameStarts;

	public static int paletteNum;

	public float musicVolume;

	public float audioVolume;

	public static float sens;

	public float selectArrowPosition;

	public bool musicMuted;

	public bool audioMuted;

	public bool tutorial;

	public bool bundlePurchased;

	public bool[] unlockedCharacters;

	public TimeSpan totalPlayTime;

	public TimeSpan timeSinceLastSave;

	public bool tablet;

	public bool infiniteAmmo;

	public DateTime doubleDiamStart;

	public bool doubleDiamActive;

	public bool ratedGame;

	public bool startWithShield;



	void Awake()
	{
		if (instance == null)
		{
			DontDestroyOnLoad(this.gameObject);
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(this.gameObject);
		}
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
		Debug.Log("Set Environment Variable.");

		infiniteAmmo = false;
		Application.targetFrameRate = 60;

	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SaveGameData(difficulty);
			Application.Quit();
		}
	}

	public static string pathForDocumentsFile(string filename)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			String path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(Path.Combine(path, "Documents/"), filename);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			string path = Application.persistentDataPath;
			path = path.Substring(0, path.LastIndexOf('/'));

			return Path.Combine(path, filename);
		}
		else
		{
			String path = Application.dataPath;
			path = path.Substring(0, path.LastIndexOf('/'));

			return Path.Combine(path, filename);
		}
	}

	public void SaveGameData(int i)
	{
		bf = new BinaryFormatter();

		string path = pathForDocumentsFile("ArcherDash2GameData.dat");

		FileStream file = new FileStream(path, FileMode.Open, FileAccess.Write);
		data.bossLvlReached[i] = bossLvlReached;
		data.unlockedCharacters = unlockedCharacters;
		data.character = character;
		data.highScore[i] = highScore;
		data.diaCount = diaCount;
		data.bossLvlSelect = bossLvlSelect;
		data.audioVolume = audioVolume;
		data.musicVolume = musicVolume;
		data.sens = sens;
		data.difficulty = difficulty;
		data.musicMuted = musicMuted;
		data.audioMuted = audioMuted;
		data.selectArrowPosition = selectArrowPosition;
		data.tutorial = tutorial;
		data.totalPlayTime = totalPlayTime + new TimeSpan(0, 0, (int)Time.realtimeSinceStartup) - GooglePlayServicesSystems.timeOfLastSave;
		totalPlayTime = data.totalPlayTime;
		data.tablet = tablet;
		data.bundlePurchased = bundlePurchased;
		data.doubleDiamStart = doubleDiamStart;
		data.ratedGame = ratedGame;
		data.gameStarts = gameStarts;
		data.palette = palette;
		data.paletteNum = paletteNum;

		bf.Serialize(file, data);
		file.Close();

		timeSinceLastSave = new TimeSpan(0, 0, (int)Time.realtimeSinceStartup);
		GooglePlayServicesSystems.timeOfLastSave = new TimeSpan(0, 0, (int)Time.realtimeSinceStartup);

	}

	public void LoadHighScore(int i)
	{
		string path = pathForDocumentsFile("ArcherDash2GameData.dat");

		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
		data = (ScoreData)bf.Deserialize(file);

		highScore = data.highScore[i];

		file.Close();
	}

	public void LoadBossUnlocks(int i)
	{
		string path = pathForDocumentsFile("ArcherDash2GameData.dat");

		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
		data = (ScoreData)bf.Deserialize(file);

		bossLvlReached = data.bossLvlReached[i];

		file.Close();
	}

	public void LoadGameData(int i)
	{

		bool loaded = false;

		string path = pathForDocumentsFile("ArcherDash2GameData.dat");
		Debug.Log(path);

		if (!File.Exists(path))
		{
			data = new ScoreData();
			this.bf = new BinaryFormatter();
			this.file = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, share: FileShare.None);
			loaded = false;
		}
		else
		{
			this.bf = new BinaryFormatter();
			this.file = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, share: FileShare.None);
			data = (ScoreData)this.bf.Deserialize(this.file);

			loaded = true;

		}

		//if selected is not null, load it. Otherwise create new data
		if (loaded)
		{
			difficulty = data.difficulty;
			i = difficulty;
		}
		else
		{
			data.difficulty = 0;
			difficulty = 0;
			i = difficulty;
		}

		//if bossLevelReached is not null, load it. Otherwise create new data
		if (loaded)
		{
			bossLvlReached = data.bossLvlReached[i];
			Debug.Log("Boss Level Reached was not null, reading data. Boss Level Reached is " + bossLvlReached);
		}
		else
		{
			for(int j = 0; j < data.bossLvlReached.Length; j++)
			{
				data.bossLvlReached[j] = 0;
			}
			bossLvlReached = 0;
			Debug.Log("Boss Level Reached was null, creating data. Highscore is " + bossLvlReached);
		}

		//if highscore is not null, load it. Otherwise create new data
		if (loaded)
		{
			highScore = data.highScore[i];
			Debug.Log("Highscore was not null, reading data. Highscore is " + highScore);
		}
		else
		{
			for (int j = 0; j < data.highScore.Length; j++)
			{
				data.highScore[j] = 0;
			}
			highScore = 0;
			Debug.Log("Highscore was null, creating data. Highscore is " + highScore);
		}
		HighScore1.currentHS1 = highScore;

		//if unlocked characters is not null, load it. Otherwise create new data 
		if (data.unlockedCharacters[0] && loaded)
		{
			unlockedCharacters = data.unlockedCharacters;
			Debug.Log("Unlocked Characters was not null, reading data.");
		}
		else
		{
			data.unlockedCharacters[0] = true;
			unlockedCharacters = data.unlockedCharacters;
			for(int j = 1; j < 15; j++)
			{
				data.unlockedCharacters[j] = false;
			}
			Debug.Log("Unlocked Characters was null, creating data.");
		}

		//if current character is not null, load it. Otherwise create new data
		if (data.character != null && loaded)
		{
			character = data.character;
			Debug.Log("Current character was not null, reading data. Current charater is " + character);
		}
		else
		{
			data.character = "RobinHood";
			character = "RobinHood";
			Debug.Log("Current character was null, creating data. Current charater is " + character);
		}

		//if diamond count is not null, load it. Otherwise create new data
		if (loaded)
		{
			diaCount = data.diaCount;
			Debug.Log("Diamond Count was not null, reading data. Diamond Count is " + diaCount);
		}
		else
		{
			data.diaCount = 10;
			diaCount = 10;
			Debug.Log("Diamond Count was null, creating data. Diamond Count is " + diaCount);
		}

		//if the last selected boss level is not null, load it. Otherwise create new data
		if (loaded)
		{
			bossLvlSelect = data.bossLvlSelect;
			Debug.Log("Selected Boss was not null, reading data. Selected Boss is " + bossLvlSelect);
		}
		else
		{
			data.bossLvlSelect = 0;
			bossLvlSelect = 0;
			Debug.Log("Selected Boss was null, creating data. Selected Boss is " + bossLvlSelect);
		}

		if (loaded)
		{
			selectArrowPosition = data.selectArrowPosition;
			Debug.Log("Select Arrow Position was not null, reading data.");
		}
		else
		{
			data.selectArrowPosition = 32;
			selectArrowPosition = 32;
			Debug.Log("Select Arrow Position was null");
		}

		if (loaded)
		{
			audioMuted = data.audioMuted;
			Debug.Log("Audio Muted Position was not null, reading data.");
		}
		else
		{
			data.audioMuted = false;
			audioMuted = false;
			Debug.Log("Audio Muted Position was null");
		}

		if (loaded)
		{
			musicMuted = data.musicMuted;
			Debug.Log("Music Muted Position was not null, reading data.");
		}
		else
		{
			data.musicMuted = false;
			musicMuted = false;
			Debug.Log("Music Muted Position was null");
		}

		if (loaded)
		{
			musicVolume = data.musicVolume;
			Debug.Log("Music Volume Position was not null, reading data.");
		}
		else
		{
			data.musicVolume = .3f;
			musicVolume = .3f;
			Debug.Log("Music Volume Position was null");
		}

		if (loaded)
		{
			audioVolume = data.audioVolume;
			Debug.Log("Audio Volume Position was not null, reading data.");
		}
		else
		{
			data.audioVolume = 1;
			audioVolume = 1;
			Debug.Log("Audio Volume Position was null");
		}

		if (loaded)
		{
			sens = data.sens;
			Debug.Log("Sensitivity Position was not null, reading data.");
		}
		else
		{
			data.sens = 1;
			sens = 1;
			Debug.Log("Sensitivity Position was null");
		}

		if (loaded)
		{
			totalPlayTime = data.totalPlayTime;
			Debug.Log("Total Play Time Position was not null, reading data.");
		}
		else
		{
			data.totalPlayTime = new TimeSpan(0,0,0);
			totalPlayTime = new TimeSpan(0, 0, 0);
			Debug.Log("Total Play Time Position was null");
		}

		if (loaded)
		{
			tutorial = data.tutorial;
			Debug.Log("Tutorial Position was not null, reading data.");
		}
		else
		{
			data.tutorial = true;
			tutorial = true;
			Debug.Log("Tutorial Position was null");
		}

		if (loaded)
		{
			tablet = data.tablet;
			Debug.Log("Tablet Position was not null, reading data.");
		}
		else
		{
			data.tablet = false;
			tablet = false;
			Debug.Log("Tablet Position was null");
		}

		if (loaded)
		{
			bundlePurchased = data.bundlePurchased;
			Debug.Log("Bundle Purchased Position was not null, reading data. " + bundlePurchased);
		}
		else
		{
			data.bundlePurchased = false;
			bundlePurchased = false;
			Debug.Log("Bundle Purchased Position was null, " + bundlePurchased);
		}

		if (loaded)
		{
			doubleDiamStart = data.doubleDiamStart;
			Debug.Log("Doublie Diamond Date Position was not null, " + doubleDiamStart.ToString());
		}
		else
		{
			data.doubleDiamStart = new DateTime(17, 1, 1);
			doubleDiamStart = new DateTime(17, 1, 1);
			Debug.Log("Doublie Diamond Date Position was null, " + doubleDiamStart.ToString());
		}

		if (loaded)
		{
			ratedGame = data.ratedGame;
			Debug.Log("Rated Game Position was not null, reading data. " + ratedGame);
		}
		else
		{
			data.ratedGame = false;
			ratedGame = false;
			Debug.Log("Rated Game Position was null, " + ratedGame);
		}

		//if game starts is not null, load it. Otherwise create new data
		if (loaded)
		{
			gameStarts = data.gameStarts;
			Debug.Log("Game Starts Position was not null, reading data. " + gameStarts);
		}
		else
		{
			data.gameStarts = 0;
			gameStarts = 0;
			Debug.Log("Game Starts Position was null, " + gameStarts);
		}

		// palette
		if (data.palette != null && loaded)
		{
			palette = data.palette;
			Debug.Log("Palette was not null, reading data. " + palette);
		}
		else
		{
			data.palette = "Default";
			palette = "Default";
			Debug.Log("Palette was null, " + palette);
		}

		paletteNum = data.paletteNum;
		Debug.Log("Palette was not null, reading data. " + paletteNum);


		this.bf.Serialize(this.file, data);
		file.Close();

		if (SceneManager.GetActiveScene().buildIndex == 0)
		{
			SceneManager.LoadScene(1);
		}
		
	}

	public string SaveToCloud()
	{

		if (Social.localUser.authenticated)
		{
			GooglePlayServicesSystems.isSaving = true;
			GooglePlayServicesSystems.OpenSavedGame("SavedGame");
		}

		string path = pathForDocumentsFile("ArcherDash2GameData.dat");
		if (!File.Exists(path))
		{
			BinaryFormatter newBf = new BinaryFormatter();
			FileStream newFile = new FileStream(path, FileMode.Create, FileAccess.Write);
			data = new ScoreData();
			for (int i = 0; i < data.highScore.Length; i++)
			{
				data.highScore[i] = 0f;
			}
			for (int i = 0; i < data.bossLvlReached.Length; i++)
			{
				data.bossLvlReached[i] = 0;
			}
			data.unlockedCharacters[0] = true;
			for (int i = 1; i < data.unlockedCharacters.Length; i++)
			{
				data.unlockedCharacters[i] = false;
			}
			data.character = "RobinHood";
			data.diaCount = 10;
			data.difficulty = 0;
			data.bossLvlSelect = 0;
			data.selectArrowPosition = 32;
			data.audioMuted = false;
			data.musicMuted = false;
			data.musicVolume = .3f;
			data.audioVolume = 1;
			data.sens = .3f;
			data.totalPlayTime = new TimeSpan(0, 0, 0);
			data.tutorial = true;

			newBf.Serialize(newFile, data);
			newFile.Close();
		}

		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);


		//Deserializing our file into our array so I can get the data from it
		data = (ScoreData)bf.Deserialize(file);

		file.Close();

		string transferString = string.Empty;

		//Here I am taking all the data from the file and I am putting it to a string, which will then be passed to another method that is going to save it
		transferString += data.highScore[0].ToString() + "%" +
			data.highScore[1].ToString() + "%" +
			data.highScore[2].ToString() + "%" +
			data.highScore[3].ToString() + "%" +
			data.highScore[4].ToString() + "%" +
			data.bossLvlReached[0].ToString() + "%" +
			data.bossLvlReached[1].ToString() + "%" +
			data.bossLvlReached[2].ToString() + "%" +
			data.bossLvlReached[3].ToString() + "%" +
			data.bossLvlReached[4].ToString() + "%" +
			data.character.ToString() + "%" +
			data.diaCount.ToString() + "%" +
			data.bossLvlSelect.ToString() + "%" +
			data.audioVolume.ToString() + "%" +
			data.musicVolume.ToString() + "%" +
			data.sens.ToString() + "%" +
			data.difficulty.ToString() + "%" +
			data.musicMuted.ToString() + "%" +
			data.audioMuted.ToString() + "%" +
			data.selectArrowPosition.ToString() + "%" +
			data.tutorial.ToString() + "|" +
			data.unlockedCharacters[0].ToString() + "%" +
			data.unlockedCharacters[1].ToString() + "%" +
			data.unlockedCharacters[2].ToString() + "%" +
			data.unlockedCharacters[3].ToString() + "%" +
			data.unlockedCharacters[4].ToString() + "%" +
			data.unlockedCharacters[5].ToString() + "%" +
			data.unlockedCharacters[6].ToString() + "%" +
			data.unlockedCharacters[7].ToString() + "%" +
			data.unlockedCharacters[8].ToString() + "%" +
			data.unlockedCharacters[9].ToString() + "%" +
			data.unlockedCharacters[10].ToString() + "%" +
			data.unlockedCharacters[11].ToString() + "%" +
			data.unlockedCharacters[12].ToString() + "%" +
			data.unlockedCharacters[13].ToString() + "%" +
			data.unlockedCharacters[14].ToString() + "|";
		Debug.Log(transferString);
		return transferString;
	}

	public void LoadFromCloud(byte[] newData)
	{
		string path = pathForDocumentsFile("ArcherDash2GameData.dat");
		if (!File.Exists(path))
		{
			BinaryFormatter newBf = new BinaryFormatter();
			FileStream newFile = new FileStream(path, FileMode.Create, FileAccess.Write);
			data = new ScoreData();
			for (int i = 0; i < data.highScore.Length; i++)
			{
				data.highScore[i] = 0f;
			}
			for (int i = 0; i < data.bossLvlReached.Length; i++)
			{
				data.bossLvlReached[i] = 0;
			}
			data.unlockedCharacters[0] = true;
			for (int i = 1; i < data.unlockedCharacters.Length; i++)
			{
				data.unlockedCharacters[i] = false;
			}
			data.character = "RobinHood";
			data.diaCount = 10;
			data.difficulty = 0;
			data.bossLvlSelect = 0;
			data.selectArrowPosition = 75;
			data.audioMuted = false;
			data.musicMuted = false;
			data.musicVolume = .3f;
			data.audioVolume = 1;
			data.sens = .3f;
			data.totalPlayTime = new TimeSpan(0, 0, 0);
			data.tutorial = true;
			newBf.Serialize(newFile, data);
			newFile.Close();
		}

		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = new FileStream(path, FileMode.Open, FileAccess.Write);

		//This line takes the byte array that has been passed to the method and it converts it to a string that I can access
		string deserial = Encoding.ASCII.GetString(newData);

		//So basically, this splits the string up at the | and puts what is before it into firstString and what is after into the second string
		string[] strings = deserial.Split('|');

		string[] firstString = strings[0].Split('%');
		string[] secondString = strings.Length > 1 ? strings[1].Split('%') : new string[0];

		//If the string is not blank, then the user had file saved so I am going to just transfer the banked cloud data over to the file data
		if (deserial != string.Empty)
		{
			data.highScore[0] = float.Parse(firstString[0]);
			data.highScore[1] = float.Parse(firstString[1]);
			data.highScore[2] = float.Parse(firstString[2]);
			data.highScore[3] = float.Parse(firstString[3]);
			data.highScore[4] = float.Parse(firstString[4]);

			data.bossLvlReached[0] = int.Parse(firstString[5]);
			data.bossLvlReached[1] = int.Parse(firstString[6]);
			data.bossLvlReached[2] = int.Parse(firstString[7]);
			data.bossLvlReached[3] = int.Parse(firstString[8]);
			data.bossLvlReached[4] = int.Parse(firstString[9]);

			data.character = firstString[10];

			data.diaCount = int.Parse(firstString[11]);


			data.bossLvlSelect = int.Parse(firstString[12]);

			data.audioVolume = float.Parse(firstString[13]);

			data.musicVolume = float.Parse(firstString[14]);

			data.sens = float.Parse(firstString[15]);

			data.difficulty = int.Parse(firstString[16]);

			data.musicMuted = bool.Parse(firstString[17]);

			data.audioMuted = bool.Parse(firstString[18]);

			data.selectArrowPosition = float.Parse(firstString[19]);

			data.tutorial = bool.Parse(firstString[20]);

			data.unlockedCharacters[0] = bool.Parse(secondString[0]);
			data.unlockedCharacters[1] = bool.Parse(secondString[1]);
			data.unlockedCharacters[2] = bool.Parse(secondString[2]);
			data.unlockedCharacters[3] = bool.Parse(secondString[3]);
			data.unlockedCharacters[4] = bool.Parse(secondString[4]);
			data.unlockedCharacters[5] = bool.Parse(secondString[5]);
			data.unlockedCharacters[6] = bool.Parse(secondString[6]);
			data.unlockedCharacters[7] = bool.Parse(secondString[7]);
			data.unlockedCharacters[8] = bool.Parse(secondString[8]);
			data.unlockedCharacters[9] = bool.Parse(secondString[9]);
			data.unlockedCharacters[10] = bool.Parse(secondString[10]);
			data.unlockedCharacters[11] = bool.Parse(secondString[11]);
			data.unlockedCharacters[12] = bool.Parse(secondString[12]);
			data.unlockedCharacters[13] = bool.Parse(secondString[13]);
			data.unlockedCharacters[14] = bool.Parse(secondString[14]);



			bf.Serialize(file, data);
			file.Close();

			LoadGameData(int.Parse(firstString[16]));
		}
		//If the string was empty, meaning no file was returned from the cloud, just save to the cloud from local
		else
		{
			file.Close();

			ISavedGameMetadata masterCopyMetadata = GooglePlayServicesSystems.metadata;

			TimeSpan totaldue = masterCopyMetadata.TotalTimePlayed.Add(new TimeSpan(0, 0, (int)Time.realtimeSinceStartup) - timeSinceLastSave);
			byte[] savedData = ASCIIEncoding.ASCII.GetBytes(PersistentData.instance.SaveToCloud());
			GooglePlayServicesSystems.SaveGame(masterCopyMetadata, savedData, totaldue);
		}
	}

	public void ReportScoreToGooglePlay(float newHighScore)
	{
		if (Social.localUser.authenticated)
		{
			//String for whatever leaderboard we are editing based on the selected difficulty, reports the score and updates the leaderboard
			string leaderboardID = string.Empty;
			if (difficulty == 0)
			{
				leaderboardID = "LEADERBOARD_ID_DIFFICULTY_0";
			}
			else if (difficulty == 1)
			{
				leaderboardID = "LEADERBOARD_ID_DIFFICULTY_1";
			}
			else if (difficulty == 2)
			{
				leaderboardID = "LEADERBOARD_ID_DIFFICULTY_2";
			}
			else if (difficulty == 3)
			{
				leaderboardID = "LEADERBOARD_ID_DIFFICULTY_3";
			}
			else if (difficulty == 4)
			{
				leaderboardID = "LEADERBOARD_ID_DIFFICULTY_4";
			}

			//Reports the score to the leaderboard
			Social.ReportScore((long)newHighScore, leaderboardID, (bool success) =>
			{
				if (success)
				{
					Debug.Log("Score reported.");
				}
				else
				{

					PopUpManager.instance.NewPopUp("Error!", "There was an error posting to the leaderboard.");

				}
			});
		}
	}
}
