// Stands in for the Android Native Audio plugin (ANAMusic, AndroidNativeAudio): silent.
using System;
using UnityEngine;

public static class ANAMusic
{
    private static int lastId;

    public static int load(string audioFile, bool usePersistentDataPath = false, bool loadAsync = true, Action<int> loadedCallback = null)
    {
        int id = ++lastId;
        if (loadedCallback != null)
            Engine.Post(() => loadedCallback(id));
        return id;
    }

    public static void play(int musicID) { }

    public static void setLooping(int musicID, bool looping) { }

    public static void pauseAll() { }

    public static void release(int musicID) { }

    public static void OnApplicationPause(bool paused) { }
}

public static class AndroidNativeAudio
{
    private static int lastId;

    public static void makePool(int maxStreams = 16) { }

    public static int load(string audioFile, bool usePersistentDataPath = false) { return ++lastId; }

    /// <summary>
    /// Hands back the file ID as the stream ID, where the plugin returns a separate SoundPool
    /// stream ID.
    /// </summary>
    public static int play(int fileID, float leftVolume = 1, float rightVolume = -1) { return fileID; }

    public static void pauseAll() { }

    public static void releasePool() { }
}
