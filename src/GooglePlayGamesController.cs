/*
 * Configures Google Play Games with saved games enabled, activates it when the component starts,
 * then tries to sign in. Sign-in runs only on Android when the local user is not yet
 * authenticated. It checks internet connectivity first, then authenticates, and tells
 * SaveGameCloud after a successful sign-in.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Events;

public class GooglePlayGamesController : Singleton<GooglePlayGamesController>
{
    protected GooglePlayGamesController()
    {
    }

    private void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        // Activate the Google Play Games platform
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.InitializeInstance(config);
#pragma warning disable CS0618 // Type or member is obsolete
        PlayGamesPlatform.Activate();
        SignIn();
#pragma warning restore CS0618 // Type or member is obsolete

    }

    /// <summary>
    /// Both callbacks are static and built lazily once, so every SignIn call reuses the same
    /// delegate instances.
    /// </summary>
    private static UnityAction<bool> _onInternetConnectionChecked;
    private static Action<bool> _onAuthenticated;

    private static void SignIn()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // A user who is already signed in skips the connectivity check and authentication
            // entirely.
            if (Social.localUser.authenticated)
                return;

            if (_onInternetConnectionChecked == null)
            {
                _onInternetConnectionChecked = (hasConnection) =>
                {
                    // Without a connection, sign-in is abandoned; nothing here retries it.
                    if (!hasConnection)
                        return;
                    if (_onAuthenticated == null)
                    {
                        _onAuthenticated = (success) =>
                        {
                            // A failed authentication only logs a warning, so SaveGameCloud is not
                            // notified.
                            if (!success)
                            {
                                Debug.LogWarning("Error GooglePlayGames authentication");
                                return;
                            }
                            Singleton<SaveGameCloud>.Instance.OnSignIn();
                        };
                    }
                    Social.localUser.Authenticate(_onAuthenticated);
                };
            }
            InternetConnectionChecker.CheckConnection(_onInternetConnectionChecked);
        }
    }
}
