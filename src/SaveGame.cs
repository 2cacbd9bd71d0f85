/*
 * Keeps the game's save state as an in-memory key/value dictionary and mirrors each entry into its
 * own PlayerPrefs string, passed through XORCipher as JSON of the value's invariant-culture text.
 * The typed Save helpers write both copies at once, then either commit immediately or schedule a
 * delayed commit. A commit records play time, optionally the save timestamp, and flushes
 * PlayerPrefs. On Start, LoadGame first moves an older single blob (base64, CryptographyClass,
 * BinaryFormatter) into per-key entries if needed, then rebuilds the dictionary from the known key
 * list. The same blob format is produced for export and consumed when a cloud save is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using UnityEngine;
using Fabric.Crashlytics;
using UnityEngine.SceneManagement;

public class SaveGame : Singleton<SaveGame>
{
    public const string ON_NICK_WAS_SAVED = "Nick was saved";
    /// <summary>
    /// PlayerPrefs key of the single-blob format; per-key entries instead use the literal prefix
    /// "savegame " followed by the key.
    /// </summary>
    private const string saveKeyName = "savegame";

    private SaveGameData data = new SaveGameData();
    /// <summary>
    /// Surrogates let Vector3 and Vector2 values inside the dictionary go through BinaryFormatter.
    /// </summary>
    private readonly BinaryFormatter bf = new BinaryFormatter { SurrogateSelector = GetSurrogateSelector() };
	
    private bool isLoaded;

    /// <summary>
    /// Static gate for writing "savedAt" in Commit; while false, offline and bonus times keep
    /// measuring from the previously stored timestamp.
    /// </summary>
    public static bool canSaveSavedAt;
    private bool coroutineIsRunning;

    public static void SaveInt(string key, int value, bool instantCommit = false)
    {
        Save(key, value, instantCommit);
    }

    public static void SaveTimeSpan(string key, TimeSpan value, bool instantCommit = false)
    {
        Save(key, value, instantCommit);
    }

    public static void SaveBool(string key, bool value, bool instantCommit = false)
    {
        Save(key, value, instantCommit);
    }

    public static void SaveString(string key, string value, bool instantCommit = false)
    {
        Save(key, value, instantCommit);
    }
    
    public static void SaveLong(string key, long value, bool instantCommit = false)
    {
        Save(key, value, instantCommit);
    }
    
    public static void SaveFloat(string key, float value, bool instantCommit = false)
    {
        Save(key, value, instantCommit);
    }
    
    public static void SaveUlong(string key, ulong value, bool instantCommit = false)
    {
        Save(key, value, instantCommit);
    }

    /// <summary>
    /// The dictionary and the PlayerPrefs entry are updated right away; the commit choice only
    /// decides when timePlayed/savedAt are refreshed and PlayerPrefs.Save runs.
    /// </summary>
    public static void Save<T>(string key, T value, bool instantCommit = false)
    {
        UpdateKey(key, value);

        if (instantCommit)
        {
            Instance.ForceInstantCommit();
        }
        else
        {
            Instance.PrepareCommit();
        }
    }

    private TimeSpan timePlayedOnStart;
    private DateTime onStartDateTimeUtcNow;
    private DateTime lastCommitDateTimeUtcNow;

    /// <summary>
    /// Seconds from the stored savedAt to the server time, or device UTC when the server time is
    /// null. For example, savedAt 10:00:00 and server 10:05:30 give 330. Negative spans become 0,
    /// and a span too large for Convert.ToInt32 is caught and also gives 0.
    /// </summary>
    public int GetOfflineTime()
    {
        var savedAt = Get<DateTime>("savedAt");

        if (savedAt == default(DateTime))
        {
            return 0;
        }

        try
        {
            var offlineTime = Convert.ToInt32(((ApiManager.Instance.serverDateTime ?? DateTime.UtcNow) - savedAt).TotalSeconds);
            return offlineTime < 0 ? 0 : offlineTime;
        }
        catch
        {
            return 0;
        }
    }
    
    /// <summary>
    /// Seconds from savedAt to the bonus end time. This is not clamped, so an end of 11:59 with
    /// savedAt 12:00 gives -60, while an end of 12:10 gives 600. Returns 0 if either time is unset.
    /// </summary>
    public int GetBonusToEarningsTime()
    {
        var savedAt = Get<DateTime>("savedAt");

        if (savedAt == new DateTime() || Bonuses.Instance.timeWhenBonusToEarningsWillFinish == new DateTime())
        {
            return 0;
        }

        try
        {
            var bonusTime = Bonuses.Instance.timeWhenBonusToEarningsWillFinish - savedAt;
            return Convert.ToInt32(bonusTime.TotalSeconds);
        }
        catch
        {
            return 0;
        }
    }

    public static string GetSaveGameData()
    {
        return System.Convert.ToBase64String(PrepareEncryptedData());
    }

    private static SurrogateSelector GetSurrogateSelector()
    {
        SurrogateSelector selector = new SurrogateSelector(); 
        Vector3SerializationSurrogate vector3Surrogate = new Vector3SerializationSurrogate();
        Vector2SerializationSurrogate vector2Surrogate = new Vector2SerializationSurrogate();
        selector.AddSurrogate(typeof(Vector3), new StreamingContext(StreamingContextStates.All), vector3Surrogate);
        selector.AddSurrogate(typeof(Vector2), new StreamingContext(StreamingContextStates.All), vector2Surrogate);
        return selector;
    }

    /// <summary>
    /// The blob key is left in place, so ShouldImportDataFromSinglePlayerPrefs relies on the
    /// "savegame nick" entry existing afterwards to stop a second import.
    /// </summary>
    private void ImportDataFromSinglePlayerPrefs()
    {
        var encryptedData = PlayerPrefs.GetString(saveKeyName);
        var saveGameData = GetSaveGameData(encryptedData);

        foreach(var item in saveGameData.dictionary)
        {
            // Every value is stored as a quoted JSON string, whatever its type;
            // TryToAddDictionaryItem chooses the target type by key to turn it back.
            PlayerPrefs.SetString("savegame " + item.Key, XORCipher.Encrypt(JsonConvert.SerializeObject(Convert.ToString(item.Value, CultureInfo.InvariantCulture))));
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Base64 decode, decrypt, then deserialize; malformed input throws and is not caught here.
    /// </summary>
    public SaveGameData GetSaveGameData(string saveGameDataString)
    {
        var encryptedSaveData = System.Convert.FromBase64String(saveGameDataString);
        byte[] decryptedSaveData = CryptographyClass.Decrypt(encryptedSaveData);
        var memStream = new MemoryStream(decryptedSaveData);
        return (SaveGameData)bf.Deserialize(memStream);
    }

    /// <summary>
    /// Only names returned by SaveKeyName.GetAllFields are read, so an entry saved under any other
    /// key is not restored into the dictionary.
    /// </summary>
    public SaveGameData GetSaveGameDataFromPlayerPrefs()
    {
        var saveGameData = new SaveGameData {dictionary = new Dictionary<string, object>()};

        var fieldNames = SaveKeyName.GetAllFields();
        var saveKeyName = new SaveKeyName();

        foreach (var fieldInfo in fieldNames)
        {
            var fieldName = System.Convert.ToString(fieldInfo.GetValue(saveKeyName));
            TryToAddDictionaryItem(saveGameData, fieldName);
        }

        return saveGameData;
    }

    /// <summary>
    /// Missing or empty entries are skipped. The type depends only on the key, and unlisted keys
    /// come back as strings. A repeated key would make Dictionary.Add throw.
    /// </summary>
    private void TryToAddDictionaryItem(SaveGameData saveGameData, string key)
    {
        var value = XORCipher.Decrypt(PlayerPrefs.GetString("savegame " + key));

        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        
        if (key.Equals("savedAt"))
        {
            saveGameData.dictionary.Add(key, JsonConvert.DeserializeObject<DateTime>(value));
        }
        else if (key.Equals("timePlayed"))
        {
            saveGameData.dictionary.Add(key, JsonConvert.DeserializeObject<TimeSpan>(value));
        }
        else if (key.Equals("money") || key.Equals("earnedMoney") || key.Equals("earnedMoneyCurrentPrestige"))
        {
            saveGameData.dictionary.Add(key, JsonConvert.DeserializeObject<ulong>(value));
        }
        else if (key.Equals("crystals") || key.Equals("fans"))
        {
            saveGameData.dictionary.Add(key, JsonConvert.DeserializeObject<long>(value));
        }
        else if (key.Equals("prestige"))
        {
            saveGameData.dictionary.Add(key, JsonConvert.DeserializeObject<int>(value));
        }
        else if (key.Equals("percentOfIncreasePriceOfCars") || key.Equals("kiteBonusTimeLeft") || key.Equals("roeBonusTimeLeft"))
        {
            saveGameData.dictionary.Add(key, JsonConvert.DeserializeObject<float>(value));
        }
        else if (key.Equals("hasNegativeAmountOfMoney"))
        {
            saveGameData.dictionary.Add(key, JsonConvert.DeserializeObject<bool>(value));
        }
        else
        {
            saveGameData.dictionary.Add(key, JsonConvert.DeserializeObject<string>(value));
        }
    }

    /// <summary>
    /// Pausing saves like quitting does; resuming cancels scheduled notifications.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            OnPauseOrQuit();
        }
        else
        {
            NotificationManager.CancelAll();
        }
    }

    private void OnApplicationQuit()
    {
        OnPauseOrQuit();
    }

    protected SaveGame() {}

    private void Start()
    {
        LoadGame();
    }

    public static bool IsGameLoaded()
    {
        return Instance.isLoaded;
    }

    /// <summary>
    /// With no argument the live dictionary is exported; the result is encrypted BinaryFormatter
    /// bytes, the format GetSaveGameData(string) reads.
    /// </summary>
    public static byte[] PrepareEncryptedData(SaveGameData data = null)
    {
        if (data == null)
        {
            data = Instance.data;
        }

        MemoryStream memStream = new MemoryStream();

        Instance.bf.Serialize(memStream, data);
        byte[] rawSaveGameData = memStream.ToArray();

        memStream.Dispose();
        return CryptographyClass.Encrypt(rawSaveGameData);
    }

    /// <summary>
    /// The per-key "nick" entry is what marks a save as present.
    /// </summary>
    private static bool SaveGameExists()
    {
        return PlayerPrefs.HasKey("savegame nick");
    }

    /// <summary>
    /// DeleteAll removes every PlayerPrefs key, including ones not written by this class. The scene
    /// is then reloaded and the player reloaded.
    /// </summary>
    public static void ClearSavedGame()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Instance.data = new SaveGameData();
        SceneManager.LoadScene("Game");
        Player.Instance.Load();
    }

    private void DeleteAllKeys()
    {
        var fields = SaveKeyName.GetAllFields();
        var saveKeyName = new SaveKeyName();

        foreach (var fieldInfo in fields)
        {
            var fieldName = System.Convert.ToString(fieldInfo.GetValue(saveKeyName));
            PlayerPrefs.DeleteKey("savegame " + fieldName);
        }

        data.dictionary.Clear();
    }

    private void SaveEncryptedDataToPlayerPrefs(byte[] encryptedData)
    {
        var encryptedDataString = System.Convert.ToBase64String(encryptedData);
        PlayerPrefs.SetString(saveKeyName, encryptedDataString);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The dictionary keeps the typed value, so Get&lt;T&gt; must ask for that exact type.
    /// PlayerPrefs gets only the string form, and it is not flushed here.
    /// </summary>
    private static void UpdateKey<T>(string key, T value)
    {
        Instance.data.dictionary[key] = value;
        PlayerPrefs.SetString("savegame " + key, XORCipher.Encrypt(JsonConvert.SerializeObject(Convert.ToString(value, CultureInfo.InvariantCulture))));
    }

    /// <summary>
    /// Outside the "Game" scene, pause and quit save nothing.
    /// </summary>
    private void OnPauseOrQuit()
    {
        if (!SceneManager.GetActiveScene().name.Equals("Game"))
        {
            return;
        }

        Achievements.Instance.Save();
        Notifications.Instance.Set();
        ForceInstantCommit();
    }

    /// <summary>
    /// Play time is the stored total at load plus wall-clock time since load; 2h stored and 30min
    /// since Start give 2h30m.
    /// </summary>
    public static TimeSpan GetTimePlayed(DateTime dateTime = default(DateTime))
    {
        if (dateTime == default(DateTime))
        {
            dateTime = Player.DateTimeUtcNow();
        }

        var timeSinceStart = dateTime - Instance.onStartDateTimeUtcNow;
        return Instance.timePlayedOnStart + timeSinceStart;
    }

    /// <summary>
    /// Also updates lastCommitDateTimeUtcNow, which PrepareCommit uses to space out commits.
    /// </summary>
    private void Commit()
    {
        var savedAt = Player.DateTimeUtcNow();
        lastCommitDateTimeUtcNow = savedAt;

        UpdateKey("timePlayed", GetTimePlayed(savedAt));

        if (canSaveSavedAt)
        {
            UpdateKey("savedAt", savedAt);
        }
        
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Stopping the pending coroutine keeps it from committing again a few seconds after this
    /// immediate commit.
    /// </summary>
    public void ForceInstantCommit()
    {
        if (coroutineIsRunning)
        {
            StopCoroutine(enumerator);
            coroutineIsRunning = false;
        }

        Commit();
    }

    /// <summary>
    /// At most one delayed commit is pending. The wait is 5 s minus the time since the last commit,
    /// with a floor of 0.5 s: a commit 2 s ago gives 3 s, and 10 s ago gives 0.5 s. Duration()
    /// keeps a backwards clock jump positive. Before the first commit, lastCommitDateTimeUtcNow is
    /// DateTime's default, so the wait is 0.5 s.
    /// </summary>
    private void PrepareCommit()
    {
        if (coroutineIsRunning)
        {
            return;
        }

        var now = Player.DateTimeUtcNow();
        var secondsSinceLastCommit = Convert.ToDouble((now - lastCommitDateTimeUtcNow).Duration().TotalSeconds);
        float waitingTime = TIME_FOR_COMMIT - ((float)secondsSinceLastCommit);

        waitingTime = Math.Max(waitingTime, TIME_FOR_COMMIT_MIN);

        enumerator = WaitingToCommitCoroutine(waitingTime);
        StartCoroutine(enumerator);
    }

    private IEnumerator enumerator = null;
    private const float TIME_FOR_COMMIT_MIN = 0.5f;
    private const int TIME_FOR_COMMIT = 5;

    /// <summary>
    /// Unity runs a coroutine up to its first yield inside StartCoroutine, so coroutineIsRunning is
    /// already true when PrepareCommit returns.
    /// </summary>
    private IEnumerator WaitingToCommitCoroutine(float waitingTime)
    {
        coroutineIsRunning = true;
        yield return new WaitForSeconds(waitingTime);
        Commit();

        coroutineIsRunning = false;
    }

    /// <summary>
    /// A missing key returns defaultValue. Unboxing needs the exact stored type: a stored long read
    /// as int throws an exception naming both types.
    /// </summary>
    public static T Get<T>(string key, T defaultValue = default(T))
    {
        try
        {
            return (T)Instance.data.dictionary[key];
        }
        catch (KeyNotFoundException)
        {
            return defaultValue;
        }
        catch (InvalidCastException)
        {
            var returnedType = defaultValue.GetType();
            var valueType = Instance.data.dictionary[key].GetType();
            throw new Exception(string.Format("The value type you're trying to get ({0}) differs from the one stored in the SaveGame ({1}).", returnedType, valueType));
        }
    }

	public static int GetInt(string key, int defaultValue = 0)
	{
		return Get<int>(key, defaultValue);
	}

	public static long GetLong(string key, long defaultValue = 0)
	{
		return Get<long>(key, defaultValue);
	}

	public static ulong GetUlong(string key, ulong defaultValue = 0)
	{
        return Get<ulong>(key, defaultValue);
	}

	public static string GetString(string key, string defaultValue = null)
	{
		return Get(key, defaultValue);
	}

	public static float GetFloat(string key, float defaultValue = 0)
	{
		return Get<float>(key, defaultValue);
	}

	public static TimeSpan GetTimeSpan(string key, TimeSpan defaultValue = new TimeSpan())
	{
		return Get(key, defaultValue);
	}

	public static bool GetBool(string key, bool defaultValue = false)
	{
		return Get(key, defaultValue);
	}

    /// <summary>
    /// Removes the key from memory and deletes its PlayerPrefs entry without flushing.
    /// </summary>
    public void Remove(string key)
	{
		data.dictionary.Remove(key);

        PlayerPrefs.DeleteKey("savegame " + key);
	}

	/// <summary>
	/// Order matters. The incoming blob is stored first, then old per-key entries and the
	/// dictionary are cleared, so stale keys cannot survive. The blob is then expanded into per-key
	/// entries, and the dictionary is rebuilt from those.
	/// </summary>
	public void LoadSaveGameFromCloud(byte[] encryptedData)
	{
        SaveEncryptedDataToPlayerPrefs(encryptedData);
		DeleteAllKeys();
		ImportDataFromSinglePlayerPrefs();
		data = GetSaveGameDataFromPlayerPrefs();
	}

    /// <summary>
    /// If the nick entry is absent, the save counts as not loaded. When the ON_NICK_WAS_SAVED
    /// marker exists, the missing nick is reported to Crashlytics. If the rebuilt dictionary is
    /// null, the throw skips setting the start time and firing "saveGameLoadingCompleted".
    /// </summary>
    private void LoadGame()
    {
        if (ShouldImportDataFromSinglePlayerPrefs())
        {
            ImportDataFromSinglePlayerPrefs();
        }

        if (SaveGameExists())
        {
            data = GetSaveGameDataFromPlayerPrefs();

            if (data.dictionary == null)
            {
                data.dictionary = new Dictionary<string, object>();
                throw new Exception("Error deserializing saved game.");
            }

            isLoaded = true;
            timePlayedOnStart = Get<TimeSpan>("timePlayed");
        }
        else
        {
            isLoaded = false;

            if (PlayerPrefs.HasKey(ON_NICK_WAS_SAVED))
            {
                Crashlytics.RecordCustomException("Nick was not read from memory.", PlayerPrefs.GetString(ON_NICK_WAS_SAVED, string.Empty), string.Empty);
            }
        }

        onStartDateTimeUtcNow = Player.DateTimeUtcNow();
        EventManager.TriggerEvent("saveGameLoadingCompleted");
    }

    /// <summary>
    /// An old blob with no per-key save yet is the only case that triggers the import.
    /// </summary>
    private bool ShouldImportDataFromSinglePlayerPrefs()
    {
        return PlayerPrefs.HasKey(saveKeyName) && !PlayerPrefs.HasKey("savegame nick");
    }
}
