/*
 * Wraps a native leaderboard score-page fetch response. It reads the response's status and score
 * page through the native LeaderboardManager calls, and frees the native response on dispose.
 */
using System;
using System.Runtime.InteropServices;
using GooglePlayGames.Native.Cwrapper;

namespace GooglePlayGames.Native.PInvoke
{
    internal class FetchScorePageResponse : BaseReferenceHolder {
        internal NativeScorePage GetScorePage()
        {
            return NativeScorePage.FromPointer(LeaderboardManager.LeaderboardManager_FetchScorePageResponse_GetData
                (SelfPtr()));
        }

        internal CommonErrorStatus.ResponseStatus GetStatus()
        {
            return LeaderboardManager.LeaderboardManager_FetchScorePageResponse_GetStatus(SelfPtr());
        }

        protected override void CallDispose(HandleRef selfPointer)
        {
            // Frees the native response handle when this wrapper is disposed.
            LeaderboardManager.LeaderboardManager_FetchScorePageResponse_Dispose(SelfPtr());
        }

        internal FetchScorePageResponse(IntPtr pointer) : base(pointer)
        {
        }

        internal static FetchScorePageResponse FromPointer(IntPtr pointer)
        {
            // A zero pointer yields null rather than a wrapper, so callers must null-check the
            // result.
            if (pointer.Equals(IntPtr.Zero))
            {
                return null;
            }

            return new FetchScorePageResponse(pointer);
        }
    }
}
