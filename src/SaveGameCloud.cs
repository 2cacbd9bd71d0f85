/*
 * Moves the save game between the device and Google Play Games saved-games storage. Save and
 * OnSignIn both go through PrepareCloudOperation, which needs a signed-in user and an Internet
 * connection before it opens the single named save. Opening starts a callback chain: the reading
 * path reads the bytes and caches them in fileData, and the writing path commits encrypted local
 * data. Both paths set saveGameIsAvailable from whether the decoded data holds a non-empty
 * authToken. Load then merges selected local keys into the cached bytes and switches to the Game
 * scene, so a successful read must come first, or fileData is null and Base64 conversion throws.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveGameCloud:Singleton<SaveGameCloud>
{
	[HideInInspector]
	public bool saveGameIsAvailable;

	const string unable = "Unable to save/load game to GooglePlayGames: {0}";

	//Filename used for the save in GooglePlayGames

	const string fileName = "savegame.dat";

	
	/// <summary>
	/// Raw bytes of the last save read from or written to the cloud; Load builds on these bytes.
	/// </summary>
	byte[] fileData;

	protected SaveGameCloud()
	{
	}

	static void ErrorSavingGameToCloud(SavedGameRequestStatus status)
	{
		Singleton<SettingsPanel>.Instance.OnSaveError();
	}
	
	static void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] fileData) 
	{
		if(status == SavedGameRequestStatus.Success && fileData.Length > 0) 
		{
			// The bytes are Base64-encoded first because GetSaveGameData takes a string.
			SaveGameData sgd = Singleton<SaveGame>.Instance.GetSaveGameData(Convert.ToBase64String(fileData));
			Singleton<SaveGameCloud>.Instance.fileData = fileData;
			Singleton<SaveGameCloud>.Instance.saveGameIsAvailable = sgd.dictionary.ContainsKey("authToken") && !string.IsNullOrEmpty((string)sgd.dictionary["authToken"]);
			
			// Only the Register scene reacts to a successful read by showing the cloud-loading
			// panel.
			if(SceneManager.GetActiveScene().name == "Register")
			{
				Singleton<LoginManager>.Instance.ShowLoadingFromCloudPanel();
			}
		}
		else if(status == SavedGameRequestStatus.Success)
		{
			Singleton<SaveGameCloud>.Instance.saveGameIsAvailable = false;
		}
		else 
		{
			ErrorLoadingGameFromCloud(status);
		}
	}

	static void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game) 
	{
		if(status != SavedGameRequestStatus.Success)
		{
			ErrorSavingGameToCloud(status);
			return;
		}
		Singleton<SettingsPanel>.Instance.OnSaveSucces();
	}
	
	static void ErrorLoadingGameFromCloud(SavedGameRequestStatus status) 
	{
		Debug.LogWarning("Error loading game from GooglePlayGames cloud. Status: " + status);
		Singleton<SettingsPanel>.Instance.OnLoadError();
	}
	
	static void OnSavedGameOpenedForReading(SavedGameRequestStatus status, ISavedGameMetadata game) 
	{
		if(status == SavedGameRequestStatus.Success) 
		{
			PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, OnSavedGameDataRead);
		}
		else 
		{
			ErrorLoadingGameFromCloud(status);
		}
	}
	
	static void OnSavedGameOpenedForWriting(SavedGameRequestStatus status, ISavedGameMetadata game) 
	{
		if(status == SavedGameRequestStatus.Success) 
		{
			SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

			builder = builder.WithUpdatedDescription("Saved at " + DateTime.Now);
			builder = builder.WithUpdatedPlayedTime(SaveGame.GetTimePlayed());

			SavedGameMetadataUpdate updatedMetadata = builder.Build();

			byte[] encrypedData = SaveGame.PrepareEncryptedData();

			PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, updatedMetadata, encrypedData, OnSavedGameWritten);
			// The cache and flag are updated as soon as the commit is started, without waiting for
			// OnSavedGameWritten to report its status.
			SaveGameData sgd = Singleton<SaveGame>.Instance.GetSaveGameData(Convert.ToBase64String(encrypedData));
			Singleton<SaveGameCloud>.Instance.fileData = encrypedData;
			Singleton<SaveGameCloud>.Instance.saveGameIsAvailable = sgd.dictionary.ContainsKey("authToken") && !string.IsNullOrEmpty((string)sgd.dictionary["authToken"]);

		}
		else 
		{
			ErrorSavingGameToCloud(status);
		}
	}

	static void SavingProcess()
	{
		// ReadNetworkOnly skips any locally cached copy, and UseLongestPlaytime keeps whichever
		// conflicting copy has more played time.
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(fileName, DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpenedForWriting);
	}

	static void LoadingProcess()
	{
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(fileName, DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpenedForReading);
	}

	//Public methods

	public static void Save()
	{
		PrepareCloudOperation(SavingProcess);
	}

	public void OnSignIn()
	{
		PrepareCloudOperation(LoadingProcess);
	}

	public void Load()
	{
		string comp = Singleton<Player>.Instance.company;

		string lcomp = SaveGame.GetString("leaveCompany", null);

		string tcomp = SaveGame.GetString("takingOverCompany", null);

		string cheating = SaveGame.GetString("detectionOfCheating", null);

		string settings = SaveGame.GetString("settings", null);

		SaveGameData sgd = Singleton<SaveGame>.Instance.GetSaveGameData(Convert.ToBase64String(fileData));

		// True when the player has no local company but the cloud save has one. In that case the
		// cloud values for company, leaveCompany and takingOverCompany are kept. Example: local
		// company empty and cloud company "X" keeps "X"; local company "Y" overwrites the cloud
		// with "Y".
		bool sameNextTime = string.IsNullOrEmpty(comp) && sgd.dictionary.ContainsKey("company") && !string.IsNullOrEmpty((string)sgd.dictionary["company"]);

		if(!sameNextTime)
		{
			SaveData("company", comp, sgd);
			SaveData("leaveCompany", lcomp, sgd);
			SaveData("takingOverCompany", tcomp, sgd);
		}

		// Cheat detection and settings take the local value whenever it is non-empty, whatever
		// sameNextTime is.
		SaveData("detectionOfCheating", cheating, sgd);

		SaveData("settings", settings, sgd);

		// The merged data is re-encrypted and passed to SaveGame before that object is destroyed
		// and the Game scene is loaded.
		fileData = SaveGame.PrepareEncryptedData(sgd);

		Singleton<SaveGame>.Instance.LoadSaveGameFromCloud(fileData);

		Destroy(Singleton<SaveGame>.Instance.gameObject);

		SceneManager.LoadScene("Game");

		Singleton<Player>.Instance.Load();

		StartCoroutine(Singleton<Player>.Instance.TryToLoadCompanyNameFromServer());

	}

	/// <summary>
	/// A null or empty value leaves any existing entry untouched, so cloud values survive when
	/// there is no local value; otherwise the key is added or overwritten.
	/// </summary>
	static void SaveData(string key, string value, SaveGameData sgd)
    {
        if(!string.IsNullOrEmpty(value))
        {
            if (!sgd.dictionary.ContainsKey(key))
                sgd.dictionary.Add(key, value);
            else
                sgd.dictionary[key] = value;
        }
    }

	static void PrepareCloudOperation(UnityEngine.Events.UnityAction _delegate) 
	{
		// Without a signed-in user the operation is dropped with only a warning, and SettingsPanel
		// gets no error callback.
		if (!UnityEngine.Social.localUser.authenticated)
		{
			Debug.LogWarning(string.Format(unable, "not authenticated"));
			return;
		}

		InternetConnectionChecker.CheckConnection((bool isConnected) =>
		{
			if (!isConnected)
			{
				Debug.LogWarning(string.Format(unable, "no connection to the Internet"));
				return;
			}

			// Exceptions thrown while starting the operation are logged, not rethrown; failures
			// reported later through status callbacks go to the error handlers instead.
			try
			{
				_delegate.Invoke();
			}
			catch (Exception e)
			{
				Debug.LogWarning(string.Format(unable, e));
			}
		});
	}
}
