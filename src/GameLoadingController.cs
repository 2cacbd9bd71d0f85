/*
 * Waits for the save-game loading event and then picks a path. With no stored nick and no old
 * data, it opens the Register scene. With only old data, it imports that data and registers the
 * imported nick. Otherwise, it requests the server time. Every path that reaches the game ends in
 * LoadGameSceneInNextFrame.
 */
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLoadingController : MonoBehaviour
{
    void OnEnable()
    {
        // Paired with the removal in OnDisable, so the callback only fires while this component is
        // enabled.
        EventManager.AddListener("saveGameLoadingCompleted", OnSaveGameLoaded);
    }

    void OnDisable()
    {
        EventManager.RemoveListener("saveGameLoadingCompleted", OnSaveGameLoaded);
    }

    void OnSaveGameLoaded()
    {
        var nick = SaveGame.GetString("nick", null);
        var token = SaveGame.GetString("authToken", null);

        // An empty nick counts as no account, the same as a missing key.
        var accountExists = !string.IsNullOrEmpty(nick);
        var oldSaveExists = ImportData.IsOldDataAvailable();

        if(!accountExists && !oldSaveExists)
        {
            SceneManager.LoadScene("Register");
        }
        else if(!accountExists && oldSaveExists)
        {
            ImportData.LoadOldData(OnLoginWithNickSucceed);
        }
        else
        {
            Singleton<ApiManager>.Instance.SetServerTime(OnServerTimeDownloaded);
        }
    }

    void OnLoginWithNickSucceed()
    {
        // The success callback and both failure callbacks all commit the save and go on to the
        // game, so a failed registration does not stop loading.
        Singleton<ApiManager>.Instance.Register(PlayerPrefs.GetString("Nick"), true, delegate(JObject jObject)
        {
            var result = JObject.Parse(jObject.ToString());
            var token = (string) result.SelectToken("auth_token");

            // A missing or empty auth_token skips SetAuthToken.
            if(!string.IsNullOrEmpty(token))
            {
                Singleton<ApiManager>.Instance.SetAuthToken(XORCipher.Encrypt(token));
            }

            Singleton<SaveGame>.Instance.ForceInstantCommit();
            StartCoroutine(LoadGameSceneInNextFrame());
        }, delegate
        {
            Singleton<SaveGame>.Instance.ForceInstantCommit();
            StartCoroutine(LoadGameSceneInNextFrame());
        }, delegate (string nick)
        {
            Singleton<SaveGame>.Instance.ForceInstantCommit();
            StartCoroutine(LoadGameSceneInNextFrame());
        });
    }

    IEnumerator LoadGameSceneInNextFrame()
    {
        // Yielding null defers the scene load by one frame, so it runs outside the callback that
        // started the coroutine.
        yield return null;
        SceneManager.LoadScene("Game");
    }

    void OnServerTimeDownloaded()
    {
        StartCoroutine(LoadGameSceneInNextFrame());
    }

    void Start()
    {
        Testing.OnGameWasStarted();
    }
}
