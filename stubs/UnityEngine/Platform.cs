// Stand-in for Unity's platform services: Application, Debug, PlayerPrefs (a JSON file), Screen, Input, Ping, WWW, Social and the like.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static LogCallback logMessageReceived;
        public static readonly List<string> OpenedURLs = new List<string>();

        /// <summary>
        /// Always reports Android, whatever the host is; Unity reports the platform it actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        /// <summary>
        /// Settable here and placed under the system temp folder; in Unity this property is
        /// read-only.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "player-data");
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>
        /// A fixed string; Unity returns the version set in the player settings.
        /// </summary>
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Follows the host's Engine.NetworkReachable flag, so it never reports a carrier network.
        /// </summary>
        public static NetworkReachability internetReachability =>
            Engine.NetworkReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        /// <summary>
        /// Nothing is opened: the URL only goes to standard error and to OpenedURLs, where the host
        /// can inspect it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.Error.WriteLine("OpenURL " + url);
            OpenedURLs.Add(url);
        }

        /// <summary>
        /// Calls the host's Engine.QuitHandler, if one is set, instead of ending the process.
        /// </summary>
        public static void Quit() => Engine.QuitHandler?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message, "");
        public static void LogWarning(object message) => Write(LogType.Warning, message, "");
        public static void LogError(object message) => Write(LogType.Error, message, "");
        public static void LogException(Exception exception, Object context = null) =>
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");

        static void Write(LogType type, object message, string stackTrace)
        {
            var text = message?.ToString() ?? "Null";
            // Log, LogWarning and LogError pass an empty stack trace to the handlers, while Unity
            // supplies one; exceptions thrown by a handler are caught here and printed.
            Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text + (stackTrace == "" ? "" : "\n" + stackTrace));
            try { Application.logMessageReceived?.Invoke(text, stackTrace, type); }
            catch (Exception e) { Console.Error.WriteLine("Exception in a log handler: " + e); }
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
                        prefs[p.Name] = p.Value.Type == JTokenType.Integer ? p.Value.Value<int>() : (object)p.Value.Value<string>();
                return prefs;
            }
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void DeleteKey(string key) => Prefs.Remove(key);
        public static void DeleteAll() => Prefs.Clear();

        /// <summary>
        /// Changes reach the file only through this call, while Unity also saves on quit.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 whatever the window is.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class SystemInfo
    {
        public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
        public static string deviceModel => "PC";
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        internal static void NextFrame()
        {
            down = new HashSet<KeyCode>(pending);
            pending.Clear();
        }

        public static bool GetKey(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Same as GetKey here: a key queued in pending counts as held for exactly one frame, then
        /// clears unless queued again.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static Vector3 mousePosition => Vector3.zero;
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
        public static Touch GetTouch(int index) => touches[index];
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public sealed class Ping
    {
        readonly int frame = Time.frameCount;
        public Ping(string address) { }
        /// <summary>
        /// The address is ignored and nothing is sent; the ping finishes on any later frame while
        /// the host reports the network as reachable.
        /// </summary>
        public bool isDone => Engine.NetworkReachable && Time.frameCount > frame;
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string url;
        public WWW(string url) { this.url = url; }
        /// <summary>
        /// Finishes at once without downloading anything; the audio clip is an empty one named
        /// after the URL's file name.
        /// </summary>
        public override bool keepWaiting => false;
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) =>
            new AudioClip { name = Path.GetFileNameWithoutExtension(url) };
        public static string EscapeURL(string s, Encoding e) => HttpUtility.UrlEncode(s, e);
        public void Dispose() { }
    }

    public class WWWForm
    {
        const string Boundary = "form-boundary-7d41";
        readonly List<(string name, byte[] data, string file, string type)> fields = new List<(string, byte[], string, string)>();
        bool Multipart => fields.Any(f => f.file != null);

        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            ["Content-Type"] = Multipart ? "multipart/form-data; boundary=" + Boundary : "application/x-www-form-urlencoded"
        };

        public void AddField(string fieldName, string value, Encoding e) => fields.Add((fieldName, e.GetBytes(value), null, null));
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) =>
            fields.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));

        public byte[] data
        {
            get
            {
                if (!Multipart)
                    return Encoding.ASCII.GetBytes(string.Join("&", fields.Select(f => HttpUtility.UrlEncode(f.name) + "=" + HttpUtility.UrlEncode(f.data))));
                var body = new MemoryStream();
                void Put(string s) { var b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); }
                foreach (var f in fields)
                {
                    Put("--" + Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"");
                    Put(f.file == null ? "\r\n\r\n" : "; filename=\"" + f.file + "\"\r\nContent-Type: " + f.type + "\r\n\r\n");
                    body.Write(f.data, 0, f.data.Length);
                    Put("\r\n");
                }
                Put("--" + Boundary + "--\r\n");
                return body.ToArray();
            }
        }
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            // Writes an empty file rather than a screen image.
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), new byte[0]);
        }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and never reports a click.
        /// </summary>
        public static bool Button(Rect position, string text) => false;
        public static void Label(Rect position, string text) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Social
    {
        static LocalUser user;
        public static ILocalUser localUser => user ??= new LocalUser();
        static Social() => Engine.Resetting += () => user = null;

        sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            /// <summary>
            /// Always succeeds: the callback gets true, run later through Engine.Post.
            /// </summary>
            public void Authenticate(Action<bool> callback) => Engine.Post(() =>
            {
                authenticated = true;
                callback?.Invoke(true);
            });
        }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) => Clones.Fields(objectType).Cast<MemberInfo>().ToList();
        }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum KeyCode { None = 0, Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum AudioType { MPEG = 13 }
    public enum SystemLanguage { English = 10, French = 14, German = 15, Polish = 30, Russian = 33, Spanish = 34, Turkish = 37 }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
