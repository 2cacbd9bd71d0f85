/*
 * Routes named events between callers that don't reference each other. Listeners register under a
 * string name, and a trigger invokes every listener stored under that name. Each name maps, in one
 * dictionary on the singleton instance, to a UnityEvent with zero, one or two parameters, created
 * on the first AddListener for that name. Every add, remove and trigger first checks the stored
 * object's exact runtime type, so a name must always be used with the same parameter types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventManager : Singleton<EventManager>
{
    protected EventManager()
    {
        _eventDictionary = new Dictionary<string, System.Object>();
    }

    #region Base Event Registration

    /// <summary>
    /// Entries are never removed, even after their last listener goes, so a name stays bound to its
    /// first event type for the life of the instance.
    /// </summary>
    private readonly Dictionary<string, System.Object> _eventDictionary;

    /// <summary>
    /// When no instance exists, nothing is stored and the listener that prompted the call is lost.
    /// Dictionary.Add throws on a duplicate name, but callers reach this method only after a lookup
    /// found nothing.
    /// </summary>
    private static void AddEvent(string eventName, System.Object eventObject)
    {
        if (Instance != null)
        {
            Instance._eventDictionary.Add(eventName, eventObject);
        }
    }

    private static System.Object GetEvent(string eventName)
    {
        // This has to be a try-catch one-liner. ?. gives you a NullReferenceException instead, not
        // matching null, as expected
        try { return (Instance != null) ? Instance._eventDictionary[eventName] : null; }
        catch (KeyNotFoundException) { return null; }
    }

    // True if the event exists and has the right type. False If the event doesn't exist but there
    // Isn't other event with that name. Throws exception otherwise.
    private static bool EventOfRightTypeExist(string eventName, Type eventType)
    {
        var eventExist = GetEvent(eventName);

        if (eventExist == null)
            return false;

        var realEventType = eventExist.GetType();
        // The check is exact. For example, after AddListener<int>("score", f), calling
        // TriggerEvent("score") compares UnityEvent with UnitySingleParamEvent<int> and throws
        // instead of returning false. A trigger with a long argument also throws, because it
        // resolves to a different closed generic type.
        if (realEventType != eventType)
            throw new Exception(string.Format(ExceptionMessage, eventName, realEventType));

        return true;
    }

    private const string ExceptionMessage = "Event '{0}' has different type: {1}";

    #endregion

    #region Null Param Listeners

    public static void AddListener(string eventName, UnityAction listener)
    {
        if (EventOfRightTypeExist(eventName, typeof(UnityEvent)))
        {
            ((UnityEvent) GetEvent(eventName)).AddListener(listener);
        }
        else
        {
            var newEvent = new UnityEvent();
            newEvent.AddListener(listener);
            AddEvent(eventName, newEvent);
        }
    }

    /// <summary>
    /// Removing a listener from a name that was never registered does nothing. Removing one from a
    /// registered name leaves the event, possibly now empty, in the dictionary.
    /// </summary>
    public static void RemoveListener(string eventName, UnityAction listener)
    {
        if (!EventOfRightTypeExist(eventName, typeof(UnityEvent)))
            return;

        ((UnityEvent) GetEvent(eventName)).RemoveListener(listener);
    }

    /// <summary>
    /// Triggering a name that has no event yet does nothing, so events raised before anyone
    /// subscribes are not queued.
    /// </summary>
    public static void TriggerEvent(string eventName)
    {
        if (EventOfRightTypeExist(eventName, typeof(UnityEvent)))
        {
            ((UnityEvent) GetEvent(eventName)).Invoke();
        }
    }
    #endregion
    #region Single Param Listeners

    public static void AddListener<T>(string eventName, UnityAction<T> listener)
    {
        if (EventOfRightTypeExist(eventName, typeof(UnitySingleParamEvent<T>)))
        {
            ((UnitySingleParamEvent<T>) GetEvent(eventName)).AddListener(listener);
        }
        else
        {
            var newEvent = new UnitySingleParamEvent<T>();
            newEvent.AddListener(listener);
            AddEvent(eventName, newEvent);
        }
    }

    public static void RemoveListener<T>(string eventName, UnityAction<T> listener)
    {
        if (!EventOfRightTypeExist(eventName, typeof(UnitySingleParamEvent<T>)))
            return;

        ((UnitySingleParamEvent<T>) GetEvent(eventName)).RemoveListener(listener);
    }

    public static void TriggerEvent<T>(string eventName, T param)
    {
        if (EventOfRightTypeExist(eventName, typeof(UnitySingleParamEvent<T>)))
        {
            ((UnitySingleParamEvent<T>) GetEvent(eventName)).Invoke(param);
        }
    }

    #endregion
    #region Double Param Listeners

    public static void AddListener<T0, T1>(string eventName, UnityAction<T0, T1> listener)
    {
        if (EventOfRightTypeExist(eventName, typeof(UnityDoubleParamEvent<T0, T1>)))
        {
            ((UnityDoubleParamEvent<T0, T1>) GetEvent(eventName)).AddListener(listener);
        }
        else
        {
            var newEvent = new UnityDoubleParamEvent<T0, T1>();
            newEvent.AddListener(listener);
            AddEvent(eventName, newEvent);
        }
    }

    public static void RemoveListener<T0, T1>(string eventName, UnityAction<T0, T1> listener)
    {
        if (!EventOfRightTypeExist(eventName, typeof(UnityDoubleParamEvent<T0, T1>)))
            return;

        ((UnityDoubleParamEvent<T0, T1>) GetEvent(eventName)).RemoveListener(listener);
    }

    public static void TriggerEvent<T0, T1>(string eventName, T0 param0, T1 param1)
    {
        if (EventOfRightTypeExist(eventName, typeof(UnityDoubleParamEvent<T0, T1>)))
        {
            ((UnityDoubleParamEvent<T0, T1>) GetEvent(eventName)).Invoke(param0, param1);
        }
    }

    #endregion
}
