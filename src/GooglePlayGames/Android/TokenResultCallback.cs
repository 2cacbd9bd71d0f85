/*
 * Receives a TokenResult and hands four values from it to a delegate supplied at construction: an
 * int first, then three strings. OnResult forwards the status code, auth code, email and ID token
 * in that order. The other void handlers follow the same shape but take their four values from
 * different TokenResult getters. Each handler does nothing when the stored delegate is null. Every
 * string-returning override returns this object's ToString text. The only state is the delegate,
 * which is assigned once in the constructor and never reassigned.
 */
using System;
using Com.Google.Android.Gms.Games;
using Google.Developers;
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;
using Google.Developers.Tasks;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames.Android
{
    using System;
    using Com.Google.Android.Gms.Common.Api;
    using Google.Developers.Tasks;
    using GooglePlayGames.OurUtils;

    /// <summary>
    /// The generic argument TokenResult fixes the parameter type of every handler here. That is why
    /// the getters called below are all TokenResult methods.
    /// </summary>
    internal class TokenResultCallback : ResultCallbackProxy<TokenResult>
    {
        /// <summary>
        /// This field may be null. Every handler tests it before touching the result, so when the
        /// delegate is null no getter on the result is ever called.
        /// </summary>
        private Action<int, string, string, string> mCallback;

        /// <summary>
        /// This returns the runtime ToString of this instance. All the string overrides in this
        /// class share this one-line body, so they all return identical text.
        /// </summary>
        public override string __BB_OBFUSCATOR_AAABAB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_BABAAB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_BABBAB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_ABABB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_BBABAB()
        {
            return ToString();
        }

        /// <summary>
        /// C# evaluates the arguments left to right, so the four TokenResult calls run in the
        /// written order. If one of them throws, the later calls are skipped and mCallback is not
        /// invoked.
        /// </summary>
        public override void __BB_OBFUSCATOR_BB(TokenResult result)
        {
            // With a non-null delegate and a null result, the first getter call throws
            // NullReferenceException. With a null delegate, the result is never touched at all.
            if (mCallback != null)
            {
                mCallback(result.__BB_OBFUSCATOR_AAABB(), result.__BB_OBFUSCATOR_AABBB(),
                          result.getEmail(), result.__BB_OBFUSCATOR_AABABB());
            }
        }

        public override string __BB_OBFUSCATOR_AABAAB()
        {
            return ToString();
        }
        public override void __BB_OBFUSCATOR_ABBBAB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.__BB_OBFUSCATOR_BBAABB(), result.__BB_OBFUSCATOR_BAAB(), result.__BB_OBFUSCATOR_BBAAB(), result.__BB_OBFUSCATOR_ABAB());
            }
        }

        public override string __BB_OBFUSCATOR_BBAB()
        {
            return ToString();
        }

        public override void __BB_OBFUSCATOR_AAAAAB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.__BB_OBFUSCATOR_BBBBAB(), result.__BB_OBFUSCATOR_BAAB(), result.__BB_OBFUSCATOR_BBBAAB(), result.__BB_OBFUSCATOR_BABABB());
            }
        }

        public override void __BB_OBFUSCATOR_AABBAB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.__BB_OBFUSCATOR_AAAAB(), result.__BB_OBFUSCATOR_AABBB(), result.__BB_OBFUSCATOR_BBABAB(), result.__BB_OBFUSCATOR_AABABB());
            }
        }

        public override string __BB_OBFUSCATOR_ABAAAB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_BAABAB()
        {
            return ToString();
        }

        public override void __BB_OBFUSCATOR_BAAB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.__BB_OBFUSCATOR_AAAB(), result.__BB_OBFUSCATOR_BBAB(), result.__BB_OBFUSCATOR_ABBBAB(), result.__BB_OBFUSCATOR_BABABB());
            }
        }

        /// <summary>
        /// Example: a result whose getters return 5, "a", "e" and "t" produces mCallback(5, "a",
        /// "e", "t"). Each value comes from its own call on the result, made at this moment rather
        /// than read from a stored copy.
        /// </summary>
        public override void OnResult(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.getStatusCode(), result.getAuthCode(), result.getEmail(),
                          result.getIdToken());
            }
        }

        public override string __BB_OBFUSCATOR_ABBBB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_BBAAAB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_BAAAB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_AAAAB()
        {
            return ToString();
        }

        /// <summary>
        /// This supplies the lowercase toString that the base declares, with the same text as the
        /// C# ToString.
        /// </summary>
        public override string toString()
        {
            return ToString();
        }


        public override void __BB_OBFUSCATOR_ABBAB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.__BB_OBFUSCATOR_BBBBAB(), result.__BB_OBFUSCATOR_BBAB(), result.__BB_OBFUSCATOR_BBBAAB(), result.__BB_OBFUSCATOR_ABAAAB());
            }
        }

        /// <summary>
        /// The delegate is stored as given, null included. No copy or wrapper is made, so the
        /// caller's delegate instance is the one that every handler invokes.
        /// </summary>
        public TokenResultCallback(Action<int, string, string, string> callback)
        {
            mCallback = callback;
        }

        public override void __BB_OBFUSCATOR_BABAB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.getStatusCode(), result.__BB_OBFUSCATOR_BAAB(), result.__BB_OBFUSCATOR_BBABAB(), result.__BB_OBFUSCATOR_ABAB());
            }
        }

        public override string __BB_OBFUSCATOR_BBB()
        {
            return ToString();
        }

        public override void __BB_OBFUSCATOR_BBBBAB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.__BB_OBFUSCATOR_AAAAB(), result.__BB_OBFUSCATOR_AABBAB(), result.__BB_OBFUSCATOR_BBBAAB(), result.__BB_OBFUSCATOR_BABABB());
            }
        }

        public override string __BB_OBFUSCATOR_ABBAAB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_BBBAAB()
        {
            return ToString();
        }
        public override string __BB_OBFUSCATOR_ABAB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_AABB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_BAB()
        {
            return ToString();
        }

        public override void __BB_OBFUSCATOR_AAAB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.__BB_OBFUSCATOR_BABAB(), result.__BB_OBFUSCATOR_BBAB(), result.__BB_OBFUSCATOR_ABBBAB(), result.__BB_OBFUSCATOR_AAAABB());
            }
        }

        public override string __BB_OBFUSCATOR_AAB()
        {
            return ToString();
        }

        public override void __BB_OBFUSCATOR_ABAAB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.__BB_OBFUSCATOR_AABAB(), result.__BB_OBFUSCATOR_AABBAB(), result.__BB_OBFUSCATOR_BBBAB(), result.__BB_OBFUSCATOR_BAAAAB());
            }
        }

        public override string __BB_OBFUSCATOR_BABB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_BAAAAB()
        {
            return ToString();
        }
        public override void __BB_OBFUSCATOR_AAAABB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.__BB_OBFUSCATOR_AAAB(), result.__BB_OBFUSCATOR_AABBAB(), result.__BB_OBFUSCATOR_ABBAAB(), result.__BB_OBFUSCATOR_ABABAB());
            }
        }

        public override string __BB_OBFUSCATOR_BBBBB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_ABB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_ABABAB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_BABBB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_BBAAB()
        {
            return ToString();
        }

        public override void __BB_OBFUSCATOR_AAABB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.getStatusCode(), result.getAuthCode(), result.__BB_OBFUSCATOR_BABBB(), result.__BB_OBFUSCATOR_AABAAB());
            }
        }

        public override string __BB_OBFUSCATOR_BBBAB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_AABBB()
        {
            return ToString();
        }

        public override string __BB_OBFUSCATOR_BBBB()
        {
            return ToString();
        }

        /// <summary>
        /// Like every handler, this does nothing unless the delegate is set. Its four values come
        /// from getters that each pass InvokeCall either one null argument or none.
        /// </summary>
        public override void __BB_OBFUSCATOR_BBABB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.__BB_OBFUSCATOR_AAABB(), result.__BB_OBFUSCATOR_BAAAB(), result.__BB_OBFUSCATOR_ABBBAB(), result.__BB_OBFUSCATOR_AABAAB());
            }
        }

        public override string __BB_OBFUSCATOR_ABBB()
        {
            return ToString();
        }

        public override void __BB_OBFUSCATOR_BAABB(TokenResult result)
        {
            if (mCallback != null)
            {
                mCallback(result.__BB_OBFUSCATOR_AAAAB(), result.__BB_OBFUSCATOR_BAAAB(), result.__BB_OBFUSCATOR_BBABAB(), result.__BB_OBFUSCATOR_BABABB());
            }
        }

        /// <summary>
        /// This is the last of the string overrides. Like the others, it reads no state and returns
        /// the ToString text.
        /// </summary>
        public override string __BB_OBFUSCATOR_AABAB()
        {
            return ToString();
        }
    }
}
