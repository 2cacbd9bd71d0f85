/*
 * When this component awakes, it calls Initialize on Singleton for eight manager types in a fixed
 * order. The event and notification managers go first, and the local save goes before the Google
 * Play Games controller and the cloud save.
 */
using UnityEngine;

public sealed class SingletonManager : MonoBehaviour
{
    private void Awake()
    {
        Singleton<EventManager>.Initialize();
        Singleton<NotificationManager>.Initialize();
        Singleton<ApiManager>.Initialize();
        Singleton<Player>.Initialize();
        Singleton<InternetConnectionChecker>.Initialize();
        Singleton<SaveGame>.Initialize();
        Singleton<GooglePlayGamesController>.Initialize();
        Singleton<SaveGameCloud>.Initialize();
    }
}
