#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS))
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.OurUtils;
using UnityEngine;

namespace GooglePlayGames.Native
{
    // ReSharper disable once InconsistentNaming
    public partial class NativeTurnBasedMultiplayerClient : ITurnBasedMultiplayerClient
    {
        private static Action<TurnBasedMatch, bool> ToMatchCallback(MatchDelegate matchDelegate)
        {
            return (match, shouldAutoLaunch) => matchDelegate(match, shouldAutoLaunch);
        }

        private Action DeliverMatch(Action<TurnBasedMatch, bool> callback, NativeTurnBasedMatch match,
            bool shouldAutoLaunch)
        {
            return () =>
            {
                callback(match.AsTurnBasedMatch(mNativeClient.GetUserId()), shouldAutoLaunch);
                match.ForgetMe();
            };
        }

        private Action<MultiplayerParticipant, NativeTurnBasedMatch> TakeTurnWith(byte[] data,
            Action<TurnBasedManager.TurnBasedMatchResponse> onTurnTaken)
        {
            return (pendingParticipant, foundMatch) =>
                mTurnBasedManager.TakeTurn(foundMatch, data, pendingParticipant, onTurnTaken);
        }

        private IEnumerator WaitForLogin(Action method)
        {
            while (string.IsNullOrEmpty(mNativeClient.GetUserId()))
            {
                yield return null;
            }

            method.Invoke();
        }

        private void GetInvitationFromIdFetchedFromAllInvitations(string invitationId,
            Action<MultiplayerInvitation> callback)
        {
            mTurnBasedManager.FetchMatches(response =>
            {
                if (response.Status() <= 0)
                {
                    callback(null);
                    return;
                }

                foreach (MultiplayerInvitation invitation in response.Invitations())
                {
                    using (invitation)
                    {
                        if (invitation.Id().Equals(invitationId))
                        {
                            callback(invitation);
                            return;
                        }
                    }
                }

                callback(null);
            });
        }
    }
}
#endif
