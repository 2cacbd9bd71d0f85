/*
 * Accepts a turn-based invitation by id: the native client looks the id up and, if something is
 * found, accepts it and reports success plus the match; if nothing is found, it reports false and
 * null. A private helper fetches every invitation and scans it for a matching id, passing the
 * match or null to its callback.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames.Native
{
	public partial class NativeTurnBasedMultiplayerClient : ITurnBasedMultiplayerClient
	{
		public void AcceptInvitation(string invitationId, Action<bool, TurnBasedMatch> callback)
		{
			Logger.d("AcceptFromInbox");
			mNativeClient.GetMatch(invitationId, delegate(MultiplayerInvitation match)
			{
				if (match != null)
				{
					mNativeClient.AcceptInvitation(match, BridgeMatchToUserCallback(delegate(UIStatus result, TurnBasedMatch match2)
					{
						// Only UIStatus.Valid counts as success, but match2 is passed on whatever
						// the status.
						callback(result == UIStatus.Valid, match2);
					}));
				}
				else
				{
					Logger.e("Could not find invitation with id " + invitationId);
					callback(false, null);
				}
			});
		}

		private void FindInvitationWithId(string invitationId, Action<MultiplayerInvitation> callback)
		{
			mNativeClient.FetchInvitations(delegate(TurnBasedManager.TurnBasedMatchesResponse response)
			{
				// A zero or negative status counts as failure, so the callback gets null without
				// scanning.
				if (response.Status() <= 0)
				{
					callback(null);
					return;
				}
				foreach (MultiplayerInvitation invitation in response.Invitations())
				{
					// Each invitation is disposed after its check, including a matched one once
					// its callback returns.
					using (invitation)
					{
						if (invitation.Id().Equals(invitationId))
						{
							callback(invitation);
							return;
						}
					}
				}
				// Reached when no id matched.
				callback(null);
			});
		}
	}
}
