/*
 * Runs a given action once after a delay in seconds, via a coroutine on an object kept alive
 * across scene loads.
 */
using System.Collections;
using UnityEngine;

public class Invoker : Singleton<Invoker>
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ShowMethodAfterDelay(System.Action method, float delay)
    {
        StartCoroutine(ShowMethodAfterDelayCoroutine(method, delay));
    }

    IEnumerator ShowMethodAfterDelayCoroutine(System.Action method, float delay)
    {
        yield return new WaitForSeconds(delay);
        // A null action just lets the coroutine end.
        method?.Invoke();
    }

}
