// Stands in for the Google Play Games plugin's Android (JNI) and native (C wrapper) layers; unusable off the device.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;

namespace Google.Developers
{
    public class JavaObjWrapper
    {
        protected IntPtr raw;

        public JavaObjWrapper(IntPtr rawObject) { raw = rawObject; }

        /// <summary>
        /// Every JNI call and static field read throws PlatformNotSupportedException here, whereas
        /// the plugin goes through AndroidJNI.
        /// </summary>
        public T InvokeCall<T>(string name, string sig, params object[] args) { throw new PlatformNotSupportedException("JNI call " + name + sig); }

        public static int GetStaticIntField(string clsName, string name)
        {
            throw new PlatformNotSupportedException("JNI field " + clsName + "." + name);
        }

        public static float GetStaticFloatField(string clsName, string name)
        {
            throw new PlatformNotSupportedException("JNI field " + clsName + "." + name);
        }
    }
}

namespace Google.Developers.Tasks
{
    internal static class NamespaceAnchor { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result { }

    public class Status : global::Google.Developers.JavaObjWrapper, Result
    {
        public Status(IntPtr ptr) : base(ptr) { }
    }

    public abstract partial class ResultCallbackProxy<R> : global::Google.Developers.JavaInterfaceProxy where R : Result
    {
        public ResultCallbackProxy() : base("com/google/android/gms/common/api/ResultCallback") { }

        public abstract void OnResult(R result);

        public virtual string toString() { return ToString(); }
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats { }
}

namespace GooglePlayGames
{
    public class PlayGamesScore
    {
        /// <summary>
        /// All six arguments are dropped here, whereas the plugin's PlayGamesScore keeps them as
        /// its date, leaderboard id, rank, user id, value and metadata.
        /// </summary>
        public PlayGamesScore(DateTime date, string leaderboardId, ulong rank, string playerId, ulong value, string metadata) { }
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger
    {
        public static void d(string msg)
        {
            if (PlayGamesPlatform.DebugLogEnabled)
                UnityEngine.Debug.Log("[Play Games Plugin] DEBUG: " + msg);
        }

        public static void e(string msg) { UnityEngine.Debug.Log("[Play Games Plugin] ERROR: " + msg); }
    }

    public static class Misc
    {
        public static T CheckNotNull<T>(T value)
        {
            if (value == null)
                throw new ArgumentNullException();
            return value;
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum UIStatus { Valid = 1 }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch { }

    public interface ITurnBasedMultiplayerClient { }
}

namespace GooglePlayGames.Native
{
    public partial class NativeTurnBasedMultiplayerClient
    {
        private TurnBasedManager mNativeClient;

        private Action<UIStatus, TurnBasedMatch> BridgeMatchToUserCallback(Action<UIStatus, TurnBasedMatch> userCallback) { return userCallback; }
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    /// <summary>
    /// No finalizer backs this holder, so one that is never disposed never reaches CallDispose,
    /// whereas the plugin's holder also disposes from its finalizer.
    /// </summary>
    internal abstract class BaseReferenceHolder : IDisposable
    {
        private HandleRef mSelfPointer;

        protected BaseReferenceHolder(IntPtr pointer) { mSelfPointer = new HandleRef(this, pointer); }

        protected abstract void CallDispose(HandleRef selfPointer);

        /// <summary>
        /// After Dispose this returns a zeroed handle, whereas the plugin throws
        /// InvalidOperationException for use after cleanup.
        /// </summary>
        internal HandleRef SelfPtr() { return mSelfPointer; }

        public void Dispose()
        {
            if (mSelfPointer.Handle != IntPtr.Zero)
                CallDispose(mSelfPointer);
            mSelfPointer = new HandleRef(this, IntPtr.Zero);
        }
    }

    internal abstract class PlatformConfiguration : BaseReferenceHolder
    {
        protected PlatformConfiguration(IntPtr pointer) : base(pointer) { }
    }

    internal class NativeScorePage { internal static NativeScorePage FromPointer(IntPtr pointer) => throw new PlatformNotSupportedException(); }

    internal class NativeScoreSummary { internal static NativeScoreSummary FromPointer(IntPtr pointer) => throw new PlatformNotSupportedException(); }

    internal class NativeVideoCapabilities { internal static NativeVideoCapabilities FromPointer(IntPtr pointer) => throw new PlatformNotSupportedException(); }

    internal class NativeScore
    {
        internal NativeScore(IntPtr pointer) => throw new PlatformNotSupportedException();
        internal ulong GetRank() => throw new PlatformNotSupportedException();
        internal ulong GetValue() => throw new PlatformNotSupportedException();
        internal string GetMetadata() => throw new PlatformNotSupportedException();
    }

    internal static class PInvokeUtilities
    {
        internal delegate UIntPtr OutStringMethod(byte[] out_bytes, UIntPtr out_size);

        internal static string OutParamsToString(OutStringMethod outStringMethod)
        {
            // A reported size of zero yields an empty string here, whereas the plugin returns null
            // for it.
            UIntPtr size = outStringMethod(null, UIntPtr.Zero);
            byte[] bytes = new byte[(int)size.ToUInt32()];
            outStringMethod(bytes, size);
            return Encoding.UTF8.GetString(bytes).TrimEnd('\0');
        }
    }

    internal class MultiplayerInvitation : BaseReferenceHolder
    {
        internal MultiplayerInvitation(IntPtr pointer) : base(pointer) { }

        protected override void CallDispose(HandleRef selfPointer) => throw new PlatformNotSupportedException();
        internal string Id() => throw new PlatformNotSupportedException();
    }

    internal class TurnBasedManager
    {
        internal class TurnBasedMatchesResponse
        {
            internal CommonErrorStatus.MultiplayerStatus Status() => throw new PlatformNotSupportedException();
            internal IEnumerable<MultiplayerInvitation> Invitations() => throw new PlatformNotSupportedException();
        }

        internal void GetMatch(string matchId, Action<MultiplayerInvitation> callback) => throw new PlatformNotSupportedException();
        internal void AcceptInvitation(MultiplayerInvitation invitation, Action<UIStatus, TurnBasedMatch> callback) => throw new PlatformNotSupportedException();
        internal void FetchInvitations(Action<TurnBasedMatchesResponse> callback) => throw new PlatformNotSupportedException();
    }
}

namespace GooglePlayGames.Native.Cwrapper
{
    internal static class CommonErrorStatus
    {
        internal enum ResponseStatus { VALID = 1 }
        internal enum MultiplayerStatus { VALID = 1 }
    }

    internal static class Types { }

    internal static class LeaderboardManager
    {
        [DllImport("gpg")] internal static extern IntPtr LeaderboardManager_FetchScorePageResponse_GetData(HandleRef self);
        [DllImport("gpg")] internal static extern CommonErrorStatus.ResponseStatus LeaderboardManager_FetchScorePageResponse_GetStatus(HandleRef self);
        [DllImport("gpg")] internal static extern void LeaderboardManager_FetchScorePageResponse_Dispose(HandleRef self);
        [DllImport("gpg")] internal static extern IntPtr LeaderboardManager_FetchScoreSummaryResponse_GetData(HandleRef self);
        [DllImport("gpg")] internal static extern CommonErrorStatus.ResponseStatus LeaderboardManager_FetchScoreSummaryResponse_GetStatus(HandleRef self);
        [DllImport("gpg")] internal static extern void LeaderboardManager_FetchScoreSummaryResponse_Dispose(HandleRef self);
    }

    internal static class VideoManager
    {
        [DllImport("gpg")] internal static extern IntPtr VideoManager_GetCaptureCapabilitiesResponse_GetVideoCapabilities(HandleRef self);
        [DllImport("gpg")] internal static extern CommonErrorStatus.ResponseStatus VideoManager_GetCaptureCapabilitiesResponse_GetStatus(HandleRef self);
        [DllImport("gpg")] internal static extern void VideoManager_GetCaptureCapabilitiesResponse_Dispose(HandleRef self);
    }

    internal static class IosPlatformConfiguration
    {
        [DllImport("gpg")] internal static extern IntPtr IosPlatformConfiguration_Construct();
        [DllImport("gpg")] internal static extern void IosPlatformConfiguration_Dispose(HandleRef self);
        [DllImport("gpg")] internal static extern void IosPlatformConfiguration_SetClientID(HandleRef self, string client_id);
    }

    internal static class ScorePage
    {
        [DllImport("gpg")] internal static extern UIntPtr ScorePage_Entry_PlayerId(HandleRef self, byte[] out_arg, UIntPtr out_size);
        [DllImport("gpg")] internal static extern ulong ScorePage_Entry_LastModifiedTime(HandleRef self);
        [DllImport("gpg")] internal static extern IntPtr ScorePage_Entry_Score(HandleRef self);
        [DllImport("gpg")] internal static extern void ScorePage_Entry_Dispose(HandleRef self);
    }
}
