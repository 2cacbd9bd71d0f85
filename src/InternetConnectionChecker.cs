/*
 * Checks internet connectivity and shares one check among all waiting callers. A check tests the
 * platform's reachability, then pings a fixed host every frame until it answers or the timeout
 * passes. All queued callbacks get the same result. A failure is reused for the timeout period,
 * but a success is not, so later calls start a new check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InternetConnectionChecker : Singleton<InternetConnectionChecker>
{
    private const string DEFAULT_ADDRESS = "8.8.8.8";

    private const int DEFAULT_SAMPLE_COUNT = 5;
    private const float DEFAULT_TIMEOUT = 5.0F;

    private readonly List<UnityAction<bool>> _callbacks = new List<UnityAction<bool>>();

    /// <summary>
    /// Time.time when the last check finished; used to let a cached failure expire.
    /// </summary>
    private float _lastCheckTime;
    private bool _result;

    private bool _sessionInProgress;

    private bool _wasLastCheckSuccessful = true;

    protected InternetConnectionChecker()
    {
    }

    public static void CheckConnection(UnityAction<bool> callback)
    {
        Instance._CheckConnection(callback);
    }

    private void _CheckConnection(UnityAction<bool> callback)
    {
        // Example: a failure at time 10 is returned straight away until time 15, and a call at 15
        // starts a new check.
        if (!_wasLastCheckSuccessful &&
            Time.time - _lastCheckTime < DEFAULT_TIMEOUT)
        {
            callback(_result);
        }
        else
        {
            AddCallback(callback);
            // Calls made while a check is running join its batch instead of starting a second
            // coroutine.
            if (!_sessionInProgress)
            {
                StartCoroutine(IsConnectedCoroutine());
            }
        }
    }

    private void CompleteWithResult(bool result)
    {
        _lastCheckTime = Time.time;
        _result = result;
        _wasLastCheckSuccessful = result;
        for (var i = 0; i < _callbacks.Count; i++)
        {
            _callbacks[i](result);
        }

        // Cleared after the calls so that no callback is invoked twice.
        _callbacks.Clear();
        _sessionInProgress = false;
    }

    private void AddCallback(UnityAction<bool> callback)
    {
        _callbacks.Add(callback);
    }

    private IEnumerator IsConnectedCoroutine()
    {
        _sessionInProgress = true;
        if (!IsNetworkReachable())
        {
            CompleteWithResult(false);
            yield break;
        }

        var ping = new Ping(DEFAULT_ADDRESS);
        var startTime = Time.time;
        var isTimedOut = false;
        while (!isTimedOut)
        {
            if (ping.isDone)
            {
                CompleteWithResult(true);
                yield break;
            }

            // The timeout is measured in Time.time seconds since the ping started.
            isTimedOut = Time.time - startTime >= DEFAULT_TIMEOUT;
            if (!isTimedOut)
            {
                yield return null;
            }
        }

        // Completion is checked once more after the timeout.
        CompleteWithResult(ping.isDone);
    }

    private static bool IsNetworkReachable()
    {
        return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
               Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
    }
}
