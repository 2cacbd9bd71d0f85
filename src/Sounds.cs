/*
 * Plays the looping music track and the one-shot effects listed in SoundName through one of two
 * back ends, chosen by platform. On Android it calls native plugins: ANAMusic for the music and an
 * AndroidNativeAudio pool for effects, with pool ids kept in _loadedSounds. Elsewhere it loads
 * clips from StreamingAssets with WWW coroutines and plays them through two AudioSources added to
 * this object. Start picks the back end and begins loading, and music starts from the load
 * callback if the music setting is on. PlaySound checks the sound setting, loads Android ids on
 * demand, and on pool failures rebuilds the pool and retries a frame later.
 */
#pragma warning disable 649
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Each member name is also a file name: an effect is loaded from "Sounds/" plus the name plus
/// ".mp3".
/// </summary>
public enum SoundName
{
    Bankrupt,
    BarrierExplosion,
    BuildingOrUpgradingFinished,
    BuildingOrUpgradingStarted,
    ButtonPressed,
    CarSold,
    CashRegister,
    CompensationAttack,
    CongratulationsAndAchievement,
    CriticalSale,
    DisabledButtonPressed,
    GnomePowerup,
    MaterialBought,
    MaterialSold,
    MenuButtonPressed,
    Merchant,
    OfflineIncomeCounting,
    PanelClosed,
    PanelOpened,
    PlanePowerUp,
    PopupCloseButton,
    PowerUp,
    PrestigeAccepted,
    PrestigeOffer,
    SelectAgent,
    Slider,
    StopTheFire,
    TaskCompleted,
    TaskFailed,
    TurretBoxOpen
}

public class Sounds : Singleton<Sounds>
{
    // music

    private int musicSoundID;

    private AudioSource _audioSourceMusic;

    private AudioSource _audioSourceSounds;

    private AudioClip _clip;

    private const string _soundsSubdirectoryPath = "Sounds/";

    private const string _musicPath = "Music.mp3";

    /// <summary>
    /// Set only on the non-Android path, where LoadMusic and LoadSound put it in front of each file
    /// name.
    /// </summary>
    private string _uri;

    /// <summary>
    /// PlaySound looks for this text in exception messages from AndroidNativeAudio.load to decide
    /// whether to rebuild the pool.
    /// </summary>
    private const string _poolErrorMessage = "Use makePool() before load()";

    /// <summary>
    /// Used as the left and right volume of Android effects and as the volume of the non-Android
    /// effects source. Music volume is never set here.
    /// </summary>
    private const float _maxVolume = 0.25f;

    /// <summary>
    /// Static, so it is shared by every instance. PlayMusic does nothing while it is true, and
    /// StopMusic clears it so the next PlayMusic resumes playback.
    /// </summary>
    private static bool _musicIsPlaying;

    /// <summary>
    /// ReleaseMusicAndSounds releases the ANAMusic id only after PlayMusic has set this.
    /// </summary>
    private bool musicStartWithLoop;

    private readonly Dictionary<SoundName, int> _loadedSounds = new Dictionary<SoundName, int>();

    /// <summary>
    /// Filled only as each LoadSound coroutine finishes, so PlaySound quietly skips any sound whose
    /// clip has not arrived yet.
    /// </summary>
    private readonly Dictionary<SoundName, AudioClip> _loadedSoundsIos = new Dictionary<SoundName, AudioClip>();

    /// <summary>
    /// ANAMusic.load calls this with an int. If reading the setting or playing throws, it retries
    /// once after one second through the coroutine overload, which has no catch of its own.
    /// </summary>
    private void OnMusicLoaded(int i)
    {
        try
        {
            if (Settings.Instance.data.isMusicOn)
                PlayMusic();
        }
        catch
        {
            StartCoroutine(OnMusicLoaded(1f));
        }
    }

    private IEnumerator OnMusicLoaded(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (Settings.Instance.data.isMusicOn)
            PlayMusic();
    }

    IEnumerator LoadMusic()
    {
        WWW www = new WWW(_uri + _musicPath);
        yield return www;

        _clip = www.GetAudioClip(false, false, AudioType.MPEG);
        www.Dispose();
        // The int argument selects the callback overload, not the coroutine.
        OnMusicLoaded(0);
    }

    public void OnApplicationQuit()
    {
        if (Application.platform == RuntimePlatform.Android && !LeavingGame.gameWasClosed)
        {
            ReleaseMusicAndSounds();
        }
    }

    void Start()
    {
        // Keeps the loaded sounds and pool alive across scene loads.
        DontDestroyOnLoad(gameObject);

        if (Application.platform == RuntimePlatform.Android)
        {
            musicSoundID = ANAMusic.load(Sounds._soundsSubdirectoryPath + Sounds._musicPath, false, true, OnMusicLoaded);
            
            // The pool has one slot per SoundName member, which is 30 here.
            AndroidNativeAudio.makePool(Enum.GetValues(typeof (SoundName)).Length);

            foreach (SoundName soundName in Enum.GetValues(typeof (SoundName)))
            {
                if (!this._loadedSounds.ContainsKey(soundName))
                {
                    this._loadedSounds.Add(soundName, AndroidNativeAudio.load(Sounds._soundsSubdirectoryPath + soundName + ".mp3", false));
                }
            }
        }
        else
        {
            _uri = "file://" + Application.streamingAssetsPath.Replace("//", "/") + "//Sounds//";

            _audioSourceMusic = gameObject.AddComponent<AudioSource>();

            _audioSourceSounds = gameObject.AddComponent<AudioSource>();
            _audioSourceSounds.volume = _maxVolume;

            StartCoroutine(LoadMusic());

            foreach (SoundName soundName in Enum.GetValues(typeof(SoundName)))
            {
                StartCoroutine(LoadSound(soundName));
            }
        }
    }

    IEnumerator LoadSound(SoundName soundName)
    {
        WWW www = new WWW(_uri + soundName + ".mp3");
        yield return www;

        AudioClip clip = www.GetAudioClip(false, false, AudioType.MPEG);
        www.Dispose();
        // Dictionary.Add throws on a duplicate key, and Start starts one load per name.
        this._loadedSoundsIos.Add(soundName, clip);
    }

    public void StopMusic()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            ANAMusic.pauseAll();
        }
        else
        {
            _audioSourceMusic.Pause();
        }

        _musicIsPlaying = false;
    }

    public void StopSounds()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidNativeAudio.pauseAll();
        }
        else
        {
            _audioSourceSounds.Stop();
        }
    }

    public void ReleasePool()
    {
        AndroidNativeAudio.releasePool();
    }

    /// <summary>
    /// With these entries removed, the next PlaySound of either sound loads it again.
    /// </summary>
    public void RemoveSoundsOfButtons()
    {
        _loadedSounds.Remove(SoundName.ButtonPressed);
        _loadedSounds.Remove(SoundName.PanelClosed);
    }

    public void PlayMusic()
    {
        if (!_musicIsPlaying)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                ANAMusic.setLooping(this.musicSoundID, true);
                ANAMusic.play(this.musicSoundID);
            }
            else
            {
                // Pause leaves isPlaying false, so resuming after StopMusic sets the clip again
                // and restarts it from the beginning with Play.
                if (!_audioSourceMusic.isPlaying)
                {
                    _audioSourceMusic.clip = _clip;
                    _audioSourceMusic.loop = true;
                    _audioSourceMusic.Play();
                }
                else
                    _audioSourceMusic.UnPause();
            }

            _musicIsPlaying = true;
            this.musicStartWithLoop = true;
        }
    }

    private void ReleaseMusicAndSounds()
    {
        if (this.musicStartWithLoop)
            ANAMusic.release(this.musicSoundID);

        AndroidNativeAudio.releasePool();

        _loadedSounds.Clear();
    }

    /// <summary>
    /// Clears every stored id but reloads only the requested sound. The others are reloaded on
    /// their next PlaySound.
    /// </summary>
    private void OnPoolProblem(SoundName soundName)
    {
        AndroidNativeAudio.makePool(Enum.GetValues(typeof(SoundName)).Length);

        this._loadedSounds.Clear();

        this._loadedSounds.Add(soundName, AndroidNativeAudio.load(_soundsSubdirectoryPath + soundName + ".mp3", false));
    }

    IEnumerator PlaySoundInNextFrame(SoundName soundName)
    {
        yield return null;
        PlaySound(soundName);
    }

    public void PlaySound(SoundName soundName)
    {
        if (Settings.Instance.data.isSoundOn)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (!this._loadedSounds.ContainsKey(soundName))
                {
                    try
                    {
                        // If the load fails with the pool error, the pool is rebuilt. Any other
                        // exception is swallowed, and the lookup below then throws and is caught.
                        this._loadedSounds.Add(soundName, AndroidNativeAudio.load(_soundsSubdirectoryPath + soundName + ".mp3"));
                    }
                    catch(Exception e)
                    {
                        if (e.Message.Contains(_poolErrorMessage))
                        {
                            OnPoolProblem(soundName);
                        }
                    }

                }

                try
                {
                    int sound = AndroidNativeAudio.play(this._loadedSounds[soundName], _maxVolume, _maxVolume);
                
                    // A return of 0 means the sound did not play, so it tries again next frame,
                    // and keeps doing so each frame while the result stays 0.
                    if (sound == 0)
                    {
                        StartCoroutine(PlaySoundInNextFrame(soundName));
                    }
                }
                catch
                {
                    // Any failure rebuilds the pool and reloads this sound, then retries on the
                    // next frame.
                    OnPoolProblem(soundName);
                    StartCoroutine(PlaySoundInNextFrame(soundName));
                }
            }
            else
            {
                if (this._loadedSoundsIos.ContainsKey(soundName))
                {
                    _audioSourceSounds.PlayOneShot(this._loadedSoundsIos[soundName]);                
                }
            }
        }
    }

    /// <summary>
    /// Must be run with StartCoroutine. After the given number of seconds it writes back the value
    /// it saw at the start, which overwrites any change made while waiting.
    /// </summary>
    public IEnumerator DisableSoundsForATime(float time)
    {
        bool isOn = Settings.Instance.data.isSoundOn;

        Settings.Instance.data.isSoundOn = false;

        yield return new WaitForSeconds(time);

        Settings.Instance.data.isSoundOn = isOn;
    }
}
