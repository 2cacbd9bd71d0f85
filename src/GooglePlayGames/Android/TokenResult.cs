/*
 * Wraps a Java result object held by a pointer and reads its values through the inherited
 * InvokeCall, returning each one as an int, a string, or a Status built from a returned pointer.
 * The constructor hands the pointer to JavaObjWrapper, and every getter then calls into that one
 * shared object. getStatusCode, getAuthCode, getEmail, getIdToken and getStatus pass a Java method
 * name and a JNI signature with no arguments. The other getters pass two strings to InvokeCall in
 * the same way, and some also pass a one-element array. TokenResultCallback calls these getters
 * when a result arrives and hands four of the values to its delegate.
 */
using System;
using Com.Google.Android.Gms.Common.Api;
using Google.Developers;
using UnityEngine;

namespace GooglePlayGames.Android
{
    /// <summary>
    /// The class has no fields of its own. Every getter calls InvokeCall again through the
    /// inherited pointer, so nothing read here is cached, and each repeated call makes a fresh
    /// call.
    /// </summary>
    internal class TokenResult : JavaObjWrapper, Result
    {
        /// <summary>
        /// new object[1] is an array whose only entry is null. Because it is already an object[],
        /// C# uses it as the params array itself rather than wrapping it, so the call carries
        /// exactly one null argument instead of none.
        /// </summary>
        public int __BB_OBFUSCATOR_BBB()
        {
            return InvokeCall<int>("Invalid value for MAC size: ", "BMPString(", new object[1]);
        }

        public string __BB_OBFUSCATOR_BBABAB()
        {
            // With no third argument the params array is empty, so this call carries zero
            // arguments. TokenResultCallback passes this string as the third delegate argument in
            // two of its handlers.
            return InvokeCall<string>("Posiadaj parking na x poziomie", " sec");
        }

        public string __BB_OBFUSCATOR_AABBB()
        {
            return InvokeCall<string>("distributionPoint", "invalid parameter passed to RC564 init - ", new object[1]);
        }

        public string __BB_OBFUSCATOR_ABBAAB()
        {
            return InvokeCall<string>("underground_turn_6", "Spanish/Honduras", new object[1]);
        }

        public int __BB_OBFUSCATOR_AAAAB()
        {
            return InvokeCall<int>("FRP256v1", "_placeholder", new object[1]);
        }

        public int __BB_OBFUSCATOR_AAABB()
        {
            return InvokeCall<int>("Cache-Control", "byte value should have 1 byte in it", new object[1]);
        }

        /// <summary>
        /// The pointer from InvokeCall goes straight into a new Status with no check in this class.
        /// A zero pointer would therefore reach the Status constructor unchanged, and Status
        /// decides what the caller then sees.
        /// </summary>
        public Status __BB_OBFUSCATOR_BBBB()
        {
            IntPtr ptr =
                InvokeCall<IntPtr>(
                    "oversubscribed dynamic bit lengths tree", "dummy.service.id", new object[1]);
            return new Status(ptr);
        }

        public Status __BB_OBFUSCATOR_BAAABB()
        {
            // This uses the two-string form with no array, so the Java call gets no arguments. The
            // returned pointer is wrapped in the same way as in the other Status getters.
            IntPtr ptr = InvokeCall<IntPtr>("Zatrudniony", "\\\"");
            return new Status(ptr);
        }

        public string __BB_OBFUSCATOR_AABAAB()
        {
            return InvokeCall<string>("SHA-512withDSA", "MM", new object[1]);
        }

        public Status __BB_OBFUSCATOR_AAABAB()
        {
            IntPtr ptr =
                InvokeCall<IntPtr>(
                    "883423532389192164791648750360308885314476597252960362792450860609699839",
                    "sr");
            return new Status(ptr);
        }

        public int __BB_OBFUSCATOR_AABAB()
        {
            return InvokeCall<int>("Request did not succeed", "lastRoePowerupId");
        }

        /// <summary>
        /// ()Ljava/lang/String; is JNI notation for a method that takes no arguments and returns
        /// java.lang.String. That return type matches the string type argument given to InvokeCall.
        /// </summary>
        public string getAuthCode()
        {
            return InvokeCall<string>("getAuthCode", "()Ljava/lang/String;");
        }

        /// <summary>
        /// It uses the same no-argument String signature as getAuthCode.
        /// TokenResultCallback.OnResult passes this value as the fourth argument of its delegate.
        /// </summary>
        public string getIdToken()
        {
            return InvokeCall<string>("getIdToken", "()Ljava/lang/String;");
        }

        public Status __BB_OBFUSCATOR_BBABB()
        {
            IntPtr ptr = InvokeCall<IntPtr>("tak", "0400000000000000016954A233049BA98F");
            return new Status(ptr);
        }

        public string __BB_OBFUSCATOR_ABBAB()
        {
            return InvokeCall<string>("DER", "underground_turn_3", new object[1]);
        }

        public int __BB_OBFUSCATOR_BBBBAB()
        {
            return InvokeCall<int>("Need curve with known group order", "James");
        }

        public int __BB_OBFUSCATOR_AAAB()
        {
            return InvokeCall<int>("E", "unregisterConnectionFailedListener", new object[1]);
        }

        /// <summary>
        /// InvokeCall returns a pointer here, not a value, so the result must be wrapped in a
        /// Status before it is handed back. The array again supplies one null argument.
        /// </summary>
        public Status __BB_OBFUSCATOR_BBAAAB()
        {
            IntPtr ptr =
                InvokeCall<IntPtr>("()F", "{0}:{1}", new object[1]);
            return new Status(ptr);
        }

        public int __BB_OBFUSCATOR_BBAABB()
        {
            return InvokeCall<int>("Error GooglePlayGames authentication", "str");
        }

        /// <summary>
        /// The pointer given here is the Java object that every getter in this class calls into.
        /// The base constructor keeps it, so it must be set before any getter is used.
        /// </summary>
        public TokenResult(IntPtr ptr) : base(ptr)
        {
        }

        public string __BB_OBFUSCATOR_BBAB()
        {
            return InvokeCall<string>("]", "Invalid DHPublicKey: ", new object[1]);
        }

        public string __BB_OBFUSCATOR_ABABAB()
        {
            return InvokeCall<string>("-", "MD2WITHRSA");
        }

        public string __BB_OBFUSCATOR_BBBAB()
        {
            return InvokeCall<string>("07B6882CAAEFA84F9554FF8428BD88E246D2782AE2",
                                      "1.2.840.113549.1.9.16.5.1", new object[1]);
        }

        public string __BB_OBFUSCATOR_BBBAAB()
        {
            return
                InvokeCall<string>(
                    "(JLjava/util/concurrent/TimeUnit;)Lcom/google/android/gms/common/api/Result;",
                    "obj", new object[1]);
        }

        public Status __BB_OBFUSCATOR_BABBAB()
        {
            IntPtr ptr =
                InvokeCall<IntPtr>("71169be7330b3038edb025f1d0f9",
                                   "()Lcom/google/android/gms/common/api/PendingResult;");
            return new Status(ptr);
        }

        public string __BB_OBFUSCATOR_AABB()
        {
            return InvokeCall<string>(" ", "1.2.840.113549.1.1.1", new object[1]);
        }

        /// <summary>
        /// The JNI signature means no arguments, returning
        /// com.google.android.gms.common.api.Status. The pointer is wrapped inline instead of
        /// through a local variable, but the effect is the same as in the other Status getters.
        /// </summary>
        public Status getStatus()
        {
            return new Status(InvokeCall<IntPtr>("getStatus", "()Lcom/google/android/gms/common/api/Status;"));
        }

        public Status __BB_OBFUSCATOR_AAAAAB()
        {
            IntPtr ptr =
                InvokeCall<IntPtr>("51DEF1815DB5ED74FCC34C85D709",
                                   "incomplete literal/length tree", new object[1]);
            return new Status(ptr);
        }

        public Status __BB_OBFUSCATOR_ABB()
        {
            IntPtr ptr =
                InvokeCall<IntPtr>("value invalid for SecP256R1FieldElement",
                                   "com/google/android/gms/games/Games", new object[1]);
            return new Status(ptr);
        }

        public int __BB_OBFUSCATOR_BABAB()
        {
            return InvokeCall<int>("Gratuluje, właśnie założyłeś spółkę!", "es");
        }

        public string __BB_OBFUSCATOR_ABBBAB()
        {
            return InvokeCall<string>(" {2,}", "play", new object[1]);
        }

        public string getEmail()
        {
            return InvokeCall<string>("getEmail", "()Ljava/lang/String;");
        }

        public Status __BB_OBFUSCATOR_ABBBB()
        {
            IntPtr ptr =
                InvokeCall<IntPtr>("packet.Attachments are null!", "x");
            return new Status(ptr);
        }

        public string __BB_OBFUSCATOR_ABAABB()
        {
            return InvokeCall<string>("Achievements", "Poly1305 requires a 128 bit IV.",
                                      new object[1]);
        }

        public string __BB_OBFUSCATOR_BABBB()
        {
            return InvokeCall<string>("ar-SA", "CN");
        }

        public string __BB_OBFUSCATOR_ABAB()
        {
            return InvokeCall<string>("Image/Car image", "FFFFFFFDFFFFFFFFFFFFFFFFFFFFFFFC", new object[1]);
        }

        public Status __BB_OBFUSCATOR_BAABAB()
        {
            IntPtr ptr = InvokeCall<IntPtr>(
                "Player was disconnected from the multiplayer session.",
                "close");
            return new Status(ptr);
        }

        public string __BB_OBFUSCATOR_BAAB()
        {
            return InvokeCall<string>("Bell",
                                      "04A3E8EB3CC1CFE7B7732213B23A656149AFA142C47AAFBC2B79A191562E1305F42D996C823439C56D7F7B22E14644417E69BCB6DE39D027001DABE8F35B25C9BE");
        }

        /// <summary>
        /// Four TokenResultCallback handlers pass this value as the last argument of their
        /// delegate.
        /// </summary>
        public string __BB_OBFUSCATOR_BABABB()
        {
            return InvokeCall<string>("Sullivan", "/Amount container");
        }

        public string __BB_OBFUSCATOR_AAAABB()
        {
            return InvokeCall<string>("DC", "leaderboardId", new object[1]);
        }

        public int __BB_OBFUSCATOR_BAABB()
        {
            return InvokeCall<int>("io.fabric.unity.crashlytics.android.CrashlyticsAndroidWrapper",
                                   "getDaysSinceLastPlayed", new object[1]);
        }

        public string __BB_OBFUSCATOR_BAAAAB()
        {
            return InvokeCall<string>("Basic ", "Cache Service Disabled!", new object[1]);
        }

        public string __BB_OBFUSCATOR_ABAAAB()
        {
            return
                InvokeCall<string>("Produkowany",
                                   "0400C6858E06B70404E9CD9E3ECB662395B4429C648139053FB521F828AF606B4D3DBAA14B5E77EFE75928FE1DC127A2FFA8DE3348B3C1856A429BF97E7E31C2E5BD66011839296A789A3BC0045C8A5FB42C7D1BD998F54449579B446817AFBD17273E662C97EE72995EF42640C550B9013FAD0761353C7086A272C24088BE94769FD16650",
                                   new object[1]);
        }

        public string __BB_OBFUSCATOR_BBAAB()
        {
            return
                InvokeCall<string>("Error message", "android.media.SoundPool$OnLoadCompleteListener",
                                   new object[1]);
        }

        public Status __BB_OBFUSCATOR_BBBBB()
        {
            IntPtr ptr = InvokeCall<IntPtr>("auth_token", "Authorization", new object[1]);
            return new Status(ptr);
        }

        public string __BB_OBFUSCATOR_ABBB()
        {
            return InvokeCall<string>("Suffix", "Starting Auth with token client.");
        }

        public string __BB_OBFUSCATOR_AABABB()
        {
            return
                InvokeCall<string>("Could not find invitation with id ", ")");
        }

        public int __BB_OBFUSCATOR_BABB()
        {
            return InvokeCall<int>(" is ready ", "CREATOR", new object[1]);
        }

        public string __BB_OBFUSCATOR_AABBAB()
        {
            return InvokeCall<string>("01", ": ");
        }

        public string __BB_OBFUSCATOR_BABAAB()
        {
            return InvokeCall<string>("en-NZ", "RESOLUTION_REQUIRED", new object[1]);
        }

        public string __BB_OBFUSCATOR_BAAAB()
        {
            return InvokeCall<string>("p", "de-AT", new object[1]);
        }

        public int __BB_OBFUSCATOR_ABAAB()
        {
            return InvokeCall<int>("flating: ", "setVisibility", new object[1]);
        }

        public string __BB_OBFUSCATOR_ABABB()
        {
            return InvokeCall<string>("2.5.4.10", "com.crashlytics.android.Crashlytics");
        }

        public int getStatusCode()
        {
            return InvokeCall<int>("getStatusCode", "()I");
        }
    }
}
