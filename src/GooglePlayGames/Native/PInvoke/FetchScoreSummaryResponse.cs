/*
 * Wraps a native leaderboard score-summary response handle, reading its status and summary through
 * LeaderboardManager calls and freeing it with the matching native dispose call.
 */
using System;
using System.Runtime.InteropServices;
using GooglePlayGames.Native.Cwrapper;

namespace GooglePlayGames.Native.PInvoke
{
    class FetchScoreSummaryResponse : BaseReferenceHolder
    {
        internal CommonErrorStatus.ResponseStatus GetStatus() { return LeaderboardManager.LeaderboardManager_FetchScoreSummaryResponse_GetStatus(SelfPtr()); }
        /// <summary>
        /// A zero pointer returns null instead of a wrapper, so callers must null-check the result
        /// before use.
        /// </summary>
        internal static FetchScoreSummaryResponse FromPointer(System.IntPtr A) { if (A.Equals(System.IntPtr.Zero)) { return null; } return new FetchScoreSummaryResponse(A); }
        protected override void CallDispose(HandleRef A) { LeaderboardManager.LeaderboardManager_FetchScoreSummaryResponse_Dispose(A); }
        internal NativeScoreSummary GetScoreSummary() { return NativeScoreSummary.FromPointer(LeaderboardManager.LeaderboardManager_FetchScoreSummaryResponse_GetData(SelfPtr())); }
        internal FetchScoreSummaryResponse(System.IntPtr A) : base(A) { }
    }
}
