/*
 * Wraps a native score-page entry handle and turns it into a PlayGamesScore. The getters call
 * native ScorePage entry functions on the held pointer. AsScore combines the entry's timestamp and
 * player id with its score's rank, value and metadata.
 */
using System;
using System.Runtime.InteropServices;
using GooglePlayGames.Native;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.OurUtils;
using C = GooglePlayGames.Native.Cwrapper.ScorePage;

namespace GooglePlayGames.Native.PInvoke
{
	internal class NativeScoreEntry : BaseReferenceHolder
	{
        // uint64.max, the default value returned in the event that there is no
        // measured timestamp in the backing C(++) object.
        private const ulong TimestampNone = UInt64.MaxValue;

        internal NativeScoreEntry(IntPtr selfPointer) : base(selfPointer) { }

        internal string GetPlayerId() {
			return PInvokeUtilities.OutParamsToString(
				(out_string, out_size) =>
					C.ScorePage_Entry_PlayerId(SelfPtr(), out_string, out_size));
		}

		internal ulong GetLastModifiedTime() {
			return C.ScorePage_Entry_LastModifiedTime(SelfPtr());
		}

		internal NativeScore GetScore() {
			return new NativeScore(C.ScorePage_Entry_Score(SelfPtr()));
		}

		protected override void CallDispose(HandleRef selfPointer) {
			C.ScorePage_Entry_Dispose(selfPointer);
		}

		internal PlayGamesScore AsScore(string leaderboardId) {
			// Fetch the "best guess" at the score.
			DateTime when = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			ulong msSinceEpoch = GetLastModifiedTime();
			// A missing timestamp becomes 0, so the score is dated at the Unix epoch, since adding
			// UInt64.MaxValue milliseconds would throw; for example, 1500 gives the epoch plus 1.5
			// seconds.
			if (msSinceEpoch == TimestampNone) {
				msSinceEpoch = 0L;
			}
			when = when.AddMilliseconds(msSinceEpoch);

			// Each GetScore call builds a new NativeScore wrapper from a fresh native call, so
			// there are three wrappers here.
			PlayGamesScore toReturn = new PlayGamesScore(
				when,
				leaderboardId,
				GetScore().GetRank(),
				GetPlayerId(),
				GetScore().GetValue(),
				GetScore().GetMetadata());

			return toReturn;
		}
	}
}
