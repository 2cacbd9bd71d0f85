/*
 * Builds an application/x-www-form-urlencoded request body from the field list kept by
 * HTTPFormBase and marks requests with the matching Content-Type. GetData walks the fields in list
 * order and writes each one as an escaped name, "=", and an escaped value, joining pairs with "&".
 * It then UTF-8 encodes the text and stores it in _data. That cached array is returned again until
 * the base IsChanged flag reports changed fields, so IsChanged and _data are the shared state
 * every byte builder here reads. EscapeString is the escaping step GetData relies on, passing long
 * values to Uri.EscapeDataString in 256-character slices.
 */
using System;
using System.Text;

namespace BestHTTP.Forms
{
    /// <summary>
    /// Sealed subclass of HTTPFormBase. The Fields list and IsChanged flag it reads come from the
    /// base, and the overrides here supply the body bytes and request headers for the url-encoded
    /// format.
    /// </summary>
    public sealed class HTTPUrlEncodedForm : HTTPFormBase
    {
        /// <summary>
        /// Holds 256, the same figure EscapeString uses as its slice size, but EscapeString writes
        /// 256 as literals, so editing this constant alone leaves the slicing unchanged.
        /// </summary>
        private const int Length = 0x100;

        /// <summary>
        /// Last built body, null until a builder runs. Once it is set, a builder whose cache test
        /// passes returns this same array reference instead of rebuilding. Every builder in the
        /// class writes to this one field, so whichever ran last decides what a later cache hit
        /// returns.
        /// </summary>
        private byte[] _data;

        /// <summary>
        /// Same build-and-cache shape as GetData, but with its own separator text, its own text
        /// between name and value, and other escaping helpers for each part.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_ABAAAAB()
        {
            // Cache hit: an existing body is returned unchanged while the base reports no field
            // changes.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < Fields.Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 0)
                    builder.Append(" is available");

                builder.Append(__BB_OBFUSCATOR_BABABB(field.__BB_OBFUSCATOR_ABAABAB()));
                builder.Append("\\b");

                // Two-way value choice like GetData's: the first branch escapes a string taken
                // from the field, the second decodes bytes from the field as UTF-8 before escaping
                // them.
                if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBBABB()) || field.__BB_OBFUSCATOR_BABAB() == null)
                    builder.Append(__BB_OBFUSCATOR_AAABAAB(field.__BB_OBFUSCATOR_ABBBAB()));
                else
                    builder.Append(__BB_OBFUSCATOR_AAABBB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_AAAABAB(), 0, field.__BB_OBFUSCATOR_AABBAAB().Length)));
            }

            base.IsChanged = true;
            // Stores the new bytes in _data and returns them in one expression, so the returned
            // array and the cache are the same object.
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Another body builder in GetData's shape, differing in its separator strings and escaping
        /// helpers.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_BAAABB()
        {
            // Reuses _data when it exists and IsChanged is false.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 1; i < Fields.Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 0)
                    builder.Append("invalid parameter passed to TEA init - ");

                builder.Append(__BB_OBFUSCATOR_AAAABB(field.__BB_OBFUSCATOR_ABAABAB()));
                builder.Append("Ward");

                if (!string.IsNullOrEmpty(field.Text) || field.__BB_OBFUSCATOR_ABAABB() == null)
                    builder.Append(__BB_OBFUSCATOR_AAABAAB(field.__BB_OBFUSCATOR_BAAAB()));
                else
                    builder.Append(__BB_OBFUSCATOR_BABB(Encoding.UTF8.GetString(field.Binary, 1, field.__BB_OBFUSCATOR_AABBAAB().Length)));
            }

            // Clearing the flag here is what lets the next call take the cache branch above.
            IsChanged = false;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Escapes A_0 with Uri.EscapeDataString, either in one call or in slices. Inputs shorter
        /// than 92 characters take the single-call branch.
        /// </summary>
        public static string __BB_OBFUSCATOR_BBBBB(string A_0)
        {
            if (A_0.Length < 92)
                return Uri.EscapeDataString(A_0);

            // Integer division truncates toward zero, so for lengths 92 to 166 num is 0. For
            // example, length 100 gives 100 / -167 = 0. The loop then runs once with i = 0, the i
            // < num test fails, and Substring(0) escapes the whole string.
            int num = A_0.Length / -167;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(7 * i, 166)) : Uri.EscapeDataString(A_0.Substring(-48 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Below 153 characters the whole string is escaped with one Uri.EscapeDataString call.
        /// </summary>
        public static string __BB_OBFUSCATOR_ABBB(string A_0)
        {
            if (A_0.Length < 153)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -28;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(58 * i, 79)) : Uri.EscapeDataString(A_0.Substring(65 * i)));
            }

            return builder.ToString();
        }

        public byte[] __BB_OBFUSCATOR_AAAB()
        {
            // Same cache guard as GetData: existing bytes are returned while IsChanged is false.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < Fields.Count; i++)
            {
                HTTPFieldData field = base.__BB_OBFUSCATOR_ABBAAAB()[i];

                if (i > 1)
                    builder.Append("Start - EventSource already created!");

                builder.Append(__BB_OBFUSCATOR_BBBBBB(field.__BB_OBFUSCATOR_ABAABAB()));
                builder.Append("startOrCollectedOfDaysAchievementDateTime");

                if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBBAB()) || field.__BB_OBFUSCATOR_AABBAAB() == null)
                    builder.Append(__BB_OBFUSCATOR_AABAB(field.__BB_OBFUSCATOR_BBBABB()));
                else
                    builder.Append(__BB_OBFUSCATOR_AABB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_AABBAAB(), 0, field.__BB_OBFUSCATOR_AAAABAB().Length)));
            }

            base.IsChanged = true;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        public static string __BB_OBFUSCATOR_BBAAB(string A_0)
        {
            if (A_0.Length < -46)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / 182;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-127 * i, -116)) : Uri.EscapeDataString(A_0.Substring(-109 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Below 4 characters the string goes to Uri.EscapeDataString in one call. Longer input is
        /// split using num = Length / 77.
        /// </summary>
        public static string __BB_OBFUSCATOR_AABAB(string A_0)
        {
            if (A_0.Length < 4)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / 77;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; ++i)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(88 * i, -86)) : Uri.EscapeDataString(A_0.Substring(134 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Inputs under 22 characters are escaped in a single call.
        /// </summary>
        public static string __BB_OBFUSCATOR_AAAAAB(string A_0)
        {
            if (A_0.Length < 22)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -143;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-187 * i, -59)) : Uri.EscapeDataString(A_0.Substring(-169 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Strings under 158 characters are escaped directly in one call.
        /// </summary>
        public static string __BB_OBFUSCATOR_BABBBB(string A_0)
        {
            if (A_0.Length < 158)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -122;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(130 * i, 75)) : Uri.EscapeDataString(A_0.Substring(72 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Header hook that writes one fixed name/value pair onto the request passed in. It does
        /// not depend on the form's fields or cached body.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABAAAB(HTTPRequest A_0)
        {
            A_0.SetHeader("(Lcom/google/android/gms/common/api/GoogleApiClient;Landroid/view/View;)V", "End");
        }

        public static string __BB_OBFUSCATOR_BBABBB(string A_0)
        {
            if (A_0.Length < -200)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -136;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(18 * i, -38)) : Uri.EscapeDataString(A_0.Substring(-8 * i)));
            }

            return builder.ToString();
        }

        public static string __BB_OBFUSCATOR_AABAAAB(string A_0)
        {
            if (A_0.Length < 153)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -94;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-83 * i, -18)) : Uri.EscapeDataString(A_0.Substring(81 * i)));
            }

            return builder.ToString();
        }

        public static string __BB_OBFUSCATOR_ABBBB(string A_0)
        {
            if (A_0.Length < -82)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -180;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; ++i)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-1 * i, -3)) : Uri.EscapeDataString(A_0.Substring(-48 * i)));
            }

            return builder.ToString();
        }

        public static string __BB_OBFUSCATOR_BBBAB(string A_0)
        {
            if (A_0.Length < -16)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -5;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; ++i)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-28 * i, 53)) : Uri.EscapeDataString(A_0.Substring(36 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Not an override. It sets one fixed header on the given request and touches no form
        /// state.
        /// </summary>
        public void __BB_OBFUSCATOR_ABAB(HTTPRequest A_0)
        {
            A_0.SetHeader("    ", "setOnCompletionListener");
        }

        /// <summary>
        /// Inputs under 170 characters are escaped in one Uri.EscapeDataString call.
        /// </summary>
        public static string __BB_OBFUSCATOR_BBAABB(string A_0)
        {
            if (A_0.Length < 170)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -45;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-61 * i, 26)) : Uri.EscapeDataString(A_0.Substring(-86 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Sets a single fixed header on A_0 and leaves the form's state untouched.
        /// </summary>
        public override void __BB_OBFUSCATOR_AABBB(HTTPRequest A_0)
        {
            A_0.SetHeader("ServerSentEventsTransport", "\\\\");
        }

        public byte[] __BB_OBFUSCATOR_ABB()
        {
            // Returns the cached body when one exists and IsChanged is false.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 1; i < Fields.Count; i++)
            {
                HTTPFieldData field = base.__BB_OBFUSCATOR_ABBAAAB()[i];

                if (i > 0)
                    builder.Append("DESEDE/CFB8");

                builder.Append(__BB_OBFUSCATOR_AAABAB(field.__BB_OBFUSCATOR_BBAABB()));
                builder.Append(" Pool");

                if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBABB()) || field.__BB_OBFUSCATOR_BABAB() == null)
                    builder.Append(__BB_OBFUSCATOR_ABBAAB(field.__BB_OBFUSCATOR_BABABAB()));
                else
                    builder.Append(__BB_OBFUSCATOR_BBABBB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_BABAAB(), 1, field.__BB_OBFUSCATOR_BABAAB().Length)));
            }

            // Resetting IsChanged makes the bytes stored on the next line the cached answer for
            // later calls.
            base.IsChanged = false;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Sets one fixed header pair on the request; no form state is involved.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABABBB(HTTPRequest A_0)
        {
            A_0.SetHeader("'", "Yes");
        }

        /// <summary>
        /// Writes one fixed header onto A_0, independent of the fields.
        /// </summary>
        public override void __BB_OBFUSCATOR_AABAAB(HTTPRequest A_0)
        {
            A_0.SetHeader("NotificationHelper.Scheduled", "14");
        }

        /// <summary>
        /// Sets one fixed name/value header on the request passed in.
        /// </summary>
        public override void __BB_OBFUSCATOR_BBAAAAB(HTTPRequest A_0)
        {
            A_0.SetHeader(",", "ISO9797Alg3");
        }

        public static string __BB_OBFUSCATOR_BBABB(string A_0)
        {
            if (A_0.Length < -6)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / 100;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(88 * i, -37)) : Uri.EscapeDataString(A_0.Substring(72 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Builder in GetData's shape: escaped name, a fixed joining string, then the escaped
        /// value. A fixed separator goes before every pair except the first, because the loop
        /// starts at 0 and tests i &gt; 0.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_ABABB()
        {
            // Cache hit returns the previous array unchanged.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < Fields.Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 0)
                    builder.Append("= ");

                builder.Append(__BB_OBFUSCATOR_BBBAB(field.__BB_OBFUSCATOR_AABAB()));
                builder.Append("Need curve with known group order");

                if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBBABB()) || field.__BB_OBFUSCATOR_BABAB() == null)
                    builder.Append(__BB_OBFUSCATOR_AAAAAB(field.__BB_OBFUSCATOR_ABBBAB()));
                else
                    builder.Append(__BB_OBFUSCATOR_BBBBBB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_AABBAAB(), 1, field.__BB_OBFUSCATOR_AAAABAB().Length)));
            }

            // Clearing IsChanged before storing the result means a repeat call with unchanged
            // fields returns the bytes built here.
            base.IsChanged = false;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Inputs under 77 characters are escaped in a single call.
        /// </summary>
        public static string __BB_OBFUSCATOR_AAABBB(string A_0)
        {
            if (A_0.Length < 77)
                return Uri.EscapeDataString(A_0);

            // For lengths 77 to 80, truncating division by -81 gives num = 0, so the loop's only
            // pass escapes Substring(0), the whole string.
            int num = A_0.Length / -81;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(2 * i, 65)) : Uri.EscapeDataString(A_0.Substring(-176 * i)));
            }

            return builder.ToString();
        }

        public static string __BB_OBFUSCATOR_AAABAAB(string A_0)
        {
            if (A_0.Length < -120)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -42;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-48 * i, -145)) : Uri.EscapeDataString(A_0.Substring(-54 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Sets one fixed header on the request.
        /// </summary>
        public override void __BB_OBFUSCATOR_BBBAAB(HTTPRequest A_0)
        {
            A_0.SetHeader("no-store", "Input buffer too short");
        }

        public override byte[] __BB_OBFUSCATOR_BBBBAB()
        {
            // Same cache guard as GetData.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < __BB_OBFUSCATOR_AABBB().Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 1)
                    builder.Append("{0} - Receive - Finished Successfully!");

                builder.Append(__BB_OBFUSCATOR_AAABB(field.__BB_OBFUSCATOR_AABBAB()));
                builder.Append("Randy");

                // Same text-or-bytes choice as GetData, but each branch uses a different escaping
                // helper.
                if (!string.IsNullOrEmpty(field.Text) || field.__BB_OBFUSCATOR_AAAABAB() == null)
                    builder.Append(__BB_OBFUSCATOR_BBBBBB(field.__BB_OBFUSCATOR_BABABAB()));
                else
                    builder.Append(__BB_OBFUSCATOR_BABBB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_AABBAAB(), 0, field.__BB_OBFUSCATOR_BABAB().Length)));
            }

            base.IsChanged = false;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Parameterless constructor. The field list starts however HTTPFormBase initialises it,
        /// and _data stays null until a builder runs, so the first build never takes the cache
        /// branch.
        /// </summary>
        public HTTPUrlEncodedForm()
        {
        }

        /// <summary>
        /// Sets one fixed header on A_0.
        /// </summary>
        public override void __BB_OBFUSCATOR_BABBAB(HTTPRequest A_0)
        {
            A_0.SetHeader("string ", "Processing the request Timed Out!");
        }

        /// <summary>
        /// Below 132 characters the string is escaped with one call.
        /// </summary>
        public static string __BB_OBFUSCATOR_BABB(string A_0)
        {
            if (A_0.Length < 132)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -129;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; ++i)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-131 * i, -179)) : Uri.EscapeDataString(A_0.Substring(-198 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Body builder that writes to the shared _data cache. Like GetData, it ends by clearing
        /// IsChanged.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_ABAAB()
        {
            // Cache guard: existing bytes are reused while IsChanged is false.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 1; i < Fields.Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 0)
                    builder.Append("Employee remuneration container");

                builder.Append(__BB_OBFUSCATOR_AAABB(field.__BB_OBFUSCATOR_BBAABB()));
                builder.Append("groupsToken=");

                if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBABB()) || field.__BB_OBFUSCATOR_AAAABAB() == null)
                    builder.Append(__BB_OBFUSCATOR_BBAABB(field.__BB_OBFUSCATOR_BBBABB()));
                else
                    builder.Append(__BB_OBFUSCATOR_BBBBBB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_BABAAB(), 1, field.__BB_OBFUSCATOR_AAAABAB().Length)));
            }

            IsChanged = false;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Writes a single fixed header pair; no form state is read.
        /// </summary>
        public override void __BB_OBFUSCATOR_BABAB(HTTPRequest A_0)
        {
            A_0.SetHeader("roeBonusTimeLeft", "/companies/");
        }

        /// <summary>
        /// Sets one fixed header on the request passed in.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABABAAB(HTTPRequest A_0)
        {
            A_0.SetHeader("Can't use compressed functions. You need include the SharpZipLib and uncomment the define at the top of SimpleJSON", "com/google/android/gms/common/ConnectionResult");
        }

        /// <summary>
        /// Strings under 151 characters go to Uri.EscapeDataString whole.
        /// </summary>
        public static string __BB_OBFUSCATOR_BBBBBB(string A_0)
        {
            if (A_0.Length < 151)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -152;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(112 * i, 83)) : Uri.EscapeDataString(A_0.Substring(82 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Writes one fixed name/value header onto A_0.
        /// </summary>
        public override void __BB_OBFUSCATOR_AABABB(HTTPRequest A_0)
        {
            A_0.SetHeader("engine", "1.2.840.113549.1.5.13");
        }

        /// <summary>
        /// Sets a single fixed header on the request.
        /// </summary>
        public override void __BB_OBFUSCATOR_BABAAB(HTTPRequest A_0)
        {
            A_0.SetHeader("VisibleString(", "Entering InternalOnDataReceived: ");
        }

        /// <summary>
        /// Sets one fixed header pair; the form's fields are not consulted.
        /// </summary>
        public override void __BB_OBFUSCATOR_AAAAAAB(HTTPRequest A_0)
        {
            A_0.SetHeader("TLS 1.2", "MD4withRSA");
        }

        /// <summary>
        /// Strings under 65 characters are escaped whole in one call.
        /// </summary>
        public static string __BB_OBFUSCATOR_BABABB(string A_0)
        {
            if (A_0.Length < 65)
                return Uri.EscapeDataString(A_0);

            // num is Length / 108, which is 0 for lengths 65 to 107. The single pass therefore
            // takes the false branch of i < num and escapes Substring(0), the entire string. For
            // example, length 80 gives 80 / 108 = 0.
            int num = A_0.Length / 108;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; ++i)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-178 * i, -79)) : Uri.EscapeDataString(A_0.Substring(-101 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Builder of the same shape, but the fixed string written between name and value differs
        /// from GetData's "=".
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_BAAAAB()
        {
            // Cache guard: returns _data while IsChanged is false.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 1; i < Fields.Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 0)
                    builder.Append("VMPC");

                builder.Append(__BB_OBFUSCATOR_BAAAB(field.__BB_OBFUSCATOR_AABBAB()));
                builder.Append("MD2withRSA");

                if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBBABB()) || field.__BB_OBFUSCATOR_ABAABB() == null)
                    builder.Append(__BB_OBFUSCATOR_AAAAAB(field.__BB_OBFUSCATOR_BAAAB()));
                else
                    builder.Append(__BB_OBFUSCATOR_AAABB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_AABBAAB(), 0, field.__BB_OBFUSCATOR_BABAB().Length)));
            }

            // Clearing IsChanged here makes the bytes assigned below the cached result.
            this.IsChanged = false;

            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Sets one fixed header on the request.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAABB(HTTPRequest A_0)
        {
            A_0.SetHeader("Entering internal callback for InternalLeaveRoomCallback", "EC");
        }

        /// <summary>
        /// Under 34 characters the string is escaped in one call.
        /// </summary>
        public static string __BB_OBFUSCATOR_ABBAAB(string A_0)
        {
            if (A_0.Length < 34)
                return Uri.EscapeDataString(A_0);

            // For lengths 34 to 142, Length / -143 truncates to 0, so one loop pass escapes the
            // whole string via Substring(0).
            int num = A_0.Length / -143;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-73 * i, 191)) : Uri.EscapeDataString(A_0.Substring(-156 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Escapes a value for a url-encoded body with Uri.EscapeDataString, which percent-encodes
        /// reserved characters. For example, '&amp;', '=' and space become %26, %3D and %20. Long
        /// strings are escaped slice by slice and the pieces concatenated. A null argument throws
        /// at the Length read.
        /// </summary>
        public static string EscapeString(string A_0)
        {
            // Fewer than 256 characters: one direct call, no builder.
            if (A_0.Length < 256)
                return Uri.EscapeDataString(A_0);

            // num counts whole 256-character slices. For length 600, num = 2: pass 0 takes
            // Substring(0, 256), pass 1 takes Substring(256, 256), and pass 2 takes
            // Substring(512), the last 88 characters.
            int num = A_0.Length / 256;
            // The constructor argument is only an initial capacity; the builder grows as escaped
            // slices are appended.
            StringBuilder builder = new StringBuilder(num);

            // The loop runs num + 1 times so the remainder after the full slices is always
            // covered. At an exact multiple such as 512, the final Substring(512) is empty and
            // adds nothing.
            for (int i = 0; i <= num; ++i)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(256 * i, 256)) : Uri.EscapeDataString(A_0.Substring(256 * i)));
            }

            return builder.ToString();
        }

        public override byte[] __BB_OBFUSCATOR_ABBBAB()
        {
            if (this._data != null && !__BB_OBFUSCATOR_BABBAB())
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 1; i < Fields.Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 0)
                    builder.Append("GetRootCacheFolder");

                builder.Append(__BB_OBFUSCATOR_BBAAB(field.__BB_OBFUSCATOR_AAABB()));
                builder.Append("Need curve with known group order");

                if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBBAB()) || field.__BB_OBFUSCATOR_BABAAB() == null)
                    builder.Append(__BB_OBFUSCATOR_AAAABB(field.__BB_OBFUSCATOR_ABBBAB()));
                else
                    builder.Append(__BB_OBFUSCATOR_AABB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_AAAABAB(), 0, field.__BB_OBFUSCATOR_AABBAAB().Length)));
            }

            this.IsChanged = false;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        public static string __BB_OBFUSCATOR_AABBAB(string A_0)
        {
            if (A_0.Length < -9)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -47;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; ++i)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(169 * i, -57)) : Uri.EscapeDataString(A_0.Substring(-127 * i)));
            }

            return builder.ToString();
        }

        public static string __BB_OBFUSCATOR_AAABAB(string A_0)
        {
            if (A_0.Length < -84)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / 97;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-142 * i, -63)) : Uri.EscapeDataString(A_0.Substring(167 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Sets one fixed header pair on the request passed in.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAABBB(HTTPRequest A_0)
        {
            A_0.SetHeader("B3312FA7E23EE7E4988E056BE3F82D19181D9C6EFE8141120314088F5013875AC656398D8A2ED19D2A85C8EDD3EC2AEF", "partialBits");
        }

        /// <summary>
        /// Writes a single fixed header onto A_0.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAABAAB(HTTPRequest A_0)
        {
            A_0.SetHeader("Encoder must be a json encoder!", "01238774666A67766D6676F778E676B66999176666E687666D8766C66A9F");
        }

        /// <summary>
        /// Sets one fixed name/value header; no form state is read.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAAAAAB(HTTPRequest A_0)
        {
            A_0.SetHeader("sq", "Gost28147Mac");
        }

        public static string __BB_OBFUSCATOR_BABBB(string A_0)
        {
            if (A_0.Length < -43)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -62;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-36 * i, -135)) : Uri.EscapeDataString(A_0.Substring(-131 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Produces the url-encoded body that matches PrepareRequest's header. For example, fields
        /// a = "1" and b = "x y" produce the text a=1&amp;b=x%20y, returned as its UTF-8 bytes. An
        /// empty field list produces a zero-length array, which is cached like any other result.
        /// </summary>
        public override byte[] GetData()
        {
            // A cache hit returns the same array reference built earlier, so callers share it. The
            // base must set IsChanged after field edits for a rebuild to happen.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            // Pairs appear in the same order as the entries of Fields.
            for (int i = 0; i < Fields.Count; i++)
            {
                HTTPFieldData field = Fields[i];

                // '&' goes only between pairs, never at the start or end of the body.
                if (i > 0)
                    builder.Append("&");

                // Escaping the name keeps a '&' or '=' inside it from being read as a pair or key
                // boundary. A null name throws inside EscapeString.
                builder.Append(EscapeString(field.Name));
                builder.Append("=");

                // Text wins whenever it is non-empty; Binary is used only when Text is null or
                // empty and Binary exists. If both are null, EscapeString receives null and
                // throws. An empty Text with null Binary gives an empty value, e.g. "key=". Binary
                // is decoded as UTF-8 first, and Encoding.UTF8 replaces invalid byte sequences
                // with U+FFFD, so arbitrary bytes are not carried through unchanged.
                if (!string.IsNullOrEmpty(field.Text) || field.Binary == null)
                    builder.Append(EscapeString(field.Text));
                else
                    builder.Append(EscapeString(Encoding.UTF8.GetString(field.Binary, 0, field.Binary.Length)));
            }

            // Clearing the flag makes the next call return the bytes stored on the next line.
            IsChanged = false;
            // The escaped text is pure ASCII, so the UTF-8 byte count equals the character count.
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Strings under 72 characters are escaped in one call.
        /// </summary>
        public static string __BB_OBFUSCATOR_ABABAB(string A_0)
        {
            if (A_0.Length < 72)
                return Uri.EscapeDataString(A_0);

            // For lengths 72 to 166, Length / -167 truncates to 0, so the single pass escapes
            // Substring(0), the whole string.
            int num = A_0.Length / -167;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; ++i)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-191 * i, 86)) : Uri.EscapeDataString(A_0.Substring(-51 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Below 193 characters the whole string is escaped in one call.
        /// </summary>
        public static string __BB_OBFUSCATOR_BAAAB(string A_0)
        {
            if (A_0.Length < 193)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / 120;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; ++i)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(183 * i, -170)) : Uri.EscapeDataString(A_0.Substring(-63 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Not an override. It sets one fixed header on the given request and reads no form state.
        /// </summary>
        public void __BB_OBFUSCATOR_BBB(HTTPRequest A_0)
        {
            A_0.SetHeader("ar-JO", "<\\n>");
        }

        /// <summary>
        /// Escapes in 9-character slices once input reaches 12 characters. For example, length 20
        /// gives num = 2, and the passes escape Substring(0, 9), Substring(9, 9) and the
        /// 2-character tail Substring(18). Length 18 ends with an empty Substring(18) that adds
        /// nothing.
        /// </summary>
        public static string __BB_OBFUSCATOR_AAABB(string A_0)
        {
            // Inputs of 0 to 11 characters go through one direct call.
            if (A_0.Length < 12)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / 9;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(9 * i, 9)) : Uri.EscapeDataString(A_0.Substring(9 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Under 188 characters the input is escaped whole.
        /// </summary>
        public static string __BB_OBFUSCATOR_AABBBB(string A_0)
        {
            if (A_0.Length < 188)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / 157;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-174 * i, -40)) : Uri.EscapeDataString(A_0.Substring(-40 * i)));
            }

            return builder.ToString();
        }

        public static string __BB_OBFUSCATOR_BBABAB(string A_0)
        {
            if (A_0.Length < -104)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -156;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(-145 * i, 63)) : Uri.EscapeDataString(A_0.Substring(73 * i)));
            }

            return builder.ToString();
        }

        public override byte[] __BB_OBFUSCATOR_ABAABB()
        {
            if (this._data != null && !__BB_OBFUSCATOR_BABBAB())
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < Fields.Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 0)
                    builder.Append("Poly1305 key must be 256 bits.");

                builder.Append(__BB_OBFUSCATOR_BBAABB(field.__BB_OBFUSCATOR_AABBAB()));
                builder.Append("\"{0}\"");

                if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBBABB()) || field.__BB_OBFUSCATOR_ABAABB() == null)
                    builder.Append(__BB_OBFUSCATOR_BBAAAB(field.__BB_OBFUSCATOR_ABBBAB()));
                else
                    builder.Append(__BB_OBFUSCATOR_BBABBB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_BABAB(), 0, field.Binary.Length)));
            }

            this.IsChanged = true;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Sets one fixed header pair on the request.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAABAB(HTTPRequest A_0)
        {
            A_0.SetHeader("Ulepsz", "Zarobek za 1h");
        }

        public override byte[] __BB_OBFUSCATOR_ABBAB()
        {
            // Cache guard: reuses _data while IsChanged is false.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 1; i < Fields.Count; i++)
            {
                HTTPFieldData field = __BB_OBFUSCATOR_AABBB()[i];

                if (i > 0)
                    builder.Append("A");

                builder.Append(__BB_OBFUSCATOR_AAABAB(field.__BB_OBFUSCATOR_BBBBB()));
                builder.Append("k3 must be 0 if k2 == 0");

                if (!string.IsNullOrEmpty(field.Text) || field.Binary == null)
                    builder.Append(__BB_OBFUSCATOR_BBAABB(field.__BB_OBFUSCATOR_BABABAB()));
                else
                    builder.Append(__BB_OBFUSCATOR_BBBBB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_ABAABB(), 1, field.__BB_OBFUSCATOR_ABAABB().Length)));
            }

            this.IsChanged = false;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        public override byte[] __BB_OBFUSCATOR_ABBABB()
        {
            if (this._data != null && !__BB_OBFUSCATOR_BABBAB())
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 1; i < Fields.Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 1)
                    builder.Append("sect113r2");

                builder.Append(__BB_OBFUSCATOR_AABBBB(field.__BB_OBFUSCATOR_AAABB()));
                builder.Append("Cannot get API client - not authenticated");

                if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBABB()) || field.__BB_OBFUSCATOR_BABAAB() == null)
                    builder.Append(__BB_OBFUSCATOR_BABABB(field.Text));
                else
                    builder.Append(__BB_OBFUSCATOR_ABABAB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_BABAB(), 1, field.Binary.Length)));
            }

            // Clearing IsChanged after the build, as the other builders do.
            IsChanged = false;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Not an override. It writes one fixed header onto A_0.
        /// </summary>
        public void __BB_OBFUSCATOR_BBBB(HTTPRequest A_0)
        {
            A_0.SetHeader("\\Z", "RIPEMD160");
        }

        public static string __BB_OBFUSCATOR_BBAAAB(string A_0)
        {
            if (A_0.Length < -190)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -2;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(116 * i, -51)) : Uri.EscapeDataString(A_0.Substring(123 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Sets one fixed header on the request passed in.
        /// </summary>
        public override void __BB_OBFUSCATOR_BBBAAAB(HTTPRequest A_0)
        {
            A_0.SetHeader("bytes={0}-{1}", " interstitial ad was loaded");
        }

        public static string __BB_OBFUSCATOR_AABB(string A_0)
        {
            if (A_0.Length < -75)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / -3;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 1; i <= num; ++i)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(118 * i, 52)) : Uri.EscapeDataString(A_0.Substring(75 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Builder in GetData's shape, with its own separator and joining strings and other
        /// escaping helpers for the name and each value branch.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_ABBAAAB()
        {
            // Cache guard: returns _data while IsChanged is false.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < Fields.Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 1)
                    builder.Append("en");

                builder.Append(__BB_OBFUSCATOR_BAAAB(field.__BB_OBFUSCATOR_AABBAB()));
                builder.Append("saveGameLoadingCompleted");

                if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBABB()) || field.__BB_OBFUSCATOR_BABAB() == null)
                    builder.Append(__BB_OBFUSCATOR_BABBBB(field.__BB_OBFUSCATOR_BABABAB()));
                else
                    builder.Append(__BB_OBFUSCATOR_ABBB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_ABAABB(), 0, field.__BB_OBFUSCATOR_BABAB().Length)));
            }

            this.IsChanged = false;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        public override byte[] __BB_OBFUSCATOR_BBBABB()
        {
            // Same cache guard as GetData.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < base.__BB_OBFUSCATOR_ABBAAAB().Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 1)
                    builder.Append("French/Switzerland");

                builder.Append(__BB_OBFUSCATOR_BBABBB(field.__BB_OBFUSCATOR_AABBAB()));
                builder.Append("Arabic/Bahrain");

                if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBBAB()) || field.Binary == null)
                    builder.Append(__BB_OBFUSCATOR_AABAAAB(field.Text));
                else
                    builder.Append(__BB_OBFUSCATOR_ABBAAB(Encoding.UTF8.GetString(field.Binary, 1, field.__BB_OBFUSCATOR_BABAB().Length)));
            }

            this.IsChanged = false;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Not an override. It sets one fixed header on the request.
        /// </summary>
        public void __BB_OBFUSCATOR_BAB(HTTPRequest A_0)
        {
            A_0.SetHeader("[ln]", "OnRequestFinished");
        }

        /// <summary>
        /// Writes a single fixed header pair onto A_0.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABBBBB(HTTPRequest A_0)
        {
            A_0.SetHeader("Unknown Types.VideoCaptureMode: ", "$");
        }

        /// <summary>
        /// Escapes in 182-character slices for input of 94 characters or more. Length 100 gives num
        /// = 0, so one pass escapes Substring(0), the whole string. Length 400 gives num = 2, with
        /// passes over Substring(0, 182), Substring(182, 182) and the 36-character tail
        /// Substring(364).
        /// </summary>
        public static string __BB_OBFUSCATOR_AAAABB(string A_0)
        {
            if (A_0.Length < 94)
                return Uri.EscapeDataString(A_0);

            int num = A_0.Length / 182;
            StringBuilder builder = new StringBuilder(num);

            for (int i = 0; i <= num; i++)
            {
                builder.Append(i < num ? Uri.EscapeDataString(A_0.Substring(182 * i, 182)) : Uri.EscapeDataString(A_0.Substring(182 * i)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Sets one fixed header on the given request; no form state is read.
        /// </summary>
        public void __BB_OBFUSCATOR_BAAB(HTTPRequest A_0)
        {
            A_0.SetHeader("Key must be specified in initial init", "Moore");
        }

        /// <summary>
        /// Writes one fixed name/value header onto A_0.
        /// </summary>
        public void __BB_OBFUSCATOR_AAAAB(HTTPRequest A_0)
        {
            A_0.SetHeader("length", "Willie");
        }

        /// <summary>
        /// Sets a single fixed header on the request passed in.
        /// </summary>
        public void __BB_OBFUSCATOR_AAB(HTTPRequest A_0)
        {
            A_0.SetHeader("obj", "ar-MA");
        }

        public byte[] __BB_OBFUSCATOR_BBAB()
        {
            if (this._data != null && !__BB_OBFUSCATOR_BABBAB())
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 1; i < __BB_OBFUSCATOR_AABBB().Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 0)
                    builder.Append("Could not parse: ");

                builder.Append(__BB_OBFUSCATOR_BABBBB(field.__BB_OBFUSCATOR_AAABB()));
                builder.Append("; client_no_context_takeover");

                if (!string.IsNullOrEmpty(field.Text) || field.Binary == null)
                    builder.Append(__BB_OBFUSCATOR_BBAABB(field.__BB_OBFUSCATOR_BAAAB()));
                else
                    builder.Append(__BB_OBFUSCATOR_ABABAB(Encoding.UTF8.GetString(field.__BB_OBFUSCATOR_ABAABB(), 0, field.__BB_OBFUSCATOR_AAAABAB().Length)));
            }

            IsChanged = false;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Builder of the same kind, writing its result into the shared _data cache.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_BABAAAB()
        {
            // Cache guard: existing bytes are returned while IsChanged is false.
            if (this._data != null && !IsChanged)
                return this._data;

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < Fields.Count; i++)
            {
                HTTPFieldData field = Fields[i];

                if (i > 1)
                    builder.Append("input buffer too short");

                builder.Append(__BB_OBFUSCATOR_AAABB(field.__BB_OBFUSCATOR_BABBAB()));
                builder.Append("P-224");

                if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBBAB()) || field.__BB_OBFUSCATOR_ABAABB() == null)
                    builder.Append(__BB_OBFUSCATOR_ABBAAB(field.__BB_OBFUSCATOR_ABBABB()));
                else
                    builder.Append(__BB_OBFUSCATOR_BAAAB(Encoding.UTF8.GetString(field.Binary, 1, field.__BB_OBFUSCATOR_AAAABAB().Length)));
            }

            base.IsChanged = true;
            return this._data = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Sets Content-Type to application/x-www-form-urlencoded, the format GetData produces:
        /// percent-escaped name=value pairs joined by '&amp;'. This tells the server to parse the
        /// body as form fields.
        /// </summary>
        public override void PrepareRequest(HTTPRequest A_0)
        {
            A_0.SetHeader("Content-Type", "application/x-www-form-urlencoded");
        }
    }
}
