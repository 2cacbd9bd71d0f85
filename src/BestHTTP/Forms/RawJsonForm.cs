/*
 * Builds a JSON request body from the form's fields: each field's name and text become one entry
 * of a dictionary, which is JSON-encoded and stored as UTF-8 bytes in _formData. Every
 * byte-returning method first checks the shared cache, returning _formData when it exists and the
 * base IsChanged flag is false, and otherwise re-encodes. Some of these methods clear IsChanged
 * after encoding, so later calls reuse the bytes; others set it to true, so the next call to any
 * of them encodes again. PrepareRequest marks the body as application/json, and every other void
 * method sets one fixed header on the request it is given.
 */
using System;
using System.Linq;
using System.Text;
using BestHTTP.JSON;

namespace BestHTTP.Forms
{
    public sealed class RawJsonForm : HTTPFormBase
    {
        /// <summary>
        /// Cached encoded body shared by all byte-returning methods; null until the first encode,
        /// so the first call always encodes.
        /// </summary>
        private byte[] _formData;
        public byte[] __BB_OBFUSCATOR_BAAB()
        {
            // A cached body is reused only while the base class reports no change, so editing
            // fields (which sets IsChanged) forces a fresh encode.
            if (_formData != null && !base.IsChanged)
                return _formData;

            System.Collections.Generic.List<HTTPFieldData> fields = __BB_OBFUSCATOR_ABBAAAB();
            // ToDictionary throws on duplicate keys, so two fields whose keys match make this call
            // fail instead of keeping one value. Example: fields a="1" and b="2" become the
            // dictionary {a: "1", b: "2"}, which is encoded as one JSON object.
            var aggregatedData = Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.__BB_OBFUSCATOR_AABAB(), p => p.Text));

            // Setting IsChanged to true here means the cache check fails on the next call, so that
            // call encodes again even if nothing was edited.
            base.IsChanged = true;

            // The assignment both updates the cache and returns the same array, so callers share
            // the cached buffer.
            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        /// <summary>
        /// Same encode path keyed by Name with values from Text; it leaves IsChanged true
        /// afterwards.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_BABABB()
        {
            if (_formData != null && !base.IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.Name, p => p.Text));

            IsChanged = true;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        /// <summary>
        /// Encodes Name/Text pairs, then clears IsChanged so that later calls return the cached
        /// bytes until a field changes again.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_AABAB()
        {
            if (_formData != null && !IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = BestHTTP.JSON.Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.Name, p => p.Text));

            base.IsChanged = false;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        /// <summary>
        /// Sets a single fixed header on the given request; it neither reads nor alters the form
        /// data or the cache.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABBAB(HTTPRequest request)
        {
            request.SetHeader("Opening", "/2/");
        }

        /// <summary>
        /// Declares the body as JSON so the receiver parses the bytes from GetData as a JSON
        /// object.
        /// </summary>
        public override void PrepareRequest(HTTPRequest request)
        {
            request.SetHeader("Content-Type", "application/json");
        }

        public override void __BB_OBFUSCATOR_BBBAAB(HTTPRequest request)
        {
            request.SetHeader("Ciężarówka", "errors");
        }

        /// <summary>
        /// Name/Text encode that clears IsChanged, which matches the caching behaviour of GetData.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_BBBBAB()
        {
            if (_formData != null && !base.IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.Name, p => p.Text));

            base.IsChanged = false;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        public override void __BB_OBFUSCATOR_AAABB(HTTPRequest request)
        {
            request.SetHeader("malformed end-of-contents marker", "qu");
        }

        public override void __BB_OBFUSCATOR_ABAAAB(HTTPRequest request)
        {
            request.SetHeader("(Lcom/google/android/gms/common/api/GoogleApiClient;)Lcom/google/android/gms/common/api/PendingResult;", "HTTPConnection");
        }

        public override void __BB_OBFUSCATOR_AABAAAB(HTTPRequest request)
        {
            request.SetHeader("5037EA654196CFF0CD82B2C14A2FCF2E3FF8775285B545722F03EACDB74B", "WebSocketResponse");
        }

        public override void __BB_OBFUSCATOR_BABAAB(HTTPRequest request)
        {
			request.SetHeader ("Report problem", "cannot be negative");
        }

        public override void __BB_OBFUSCATOR_BBBAAAB(HTTPRequest request)
        {
			request.SetHeader ("/", "Slovak");
        }

        public override void __BB_OBFUSCATOR_ABAABB(HTTPRequest request)
        {
			request.SetHeader ("totalCoinsCurrentPrestige", "money");
        }

        /// <summary>
        /// Name/Text encode that sets IsChanged to true, so each call re-encodes.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_AAAAAAB()
        {
            if (_formData != null && !base.IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.Name, p => p.Text));

            base.IsChanged = true;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        public override void __BB_OBFUSCATOR_BBBBBB(HTTPRequest request)
        {
			request.SetHeader ("v", "id");
        }

        public override void __BB_OBFUSCATOR_BABBBB(HTTPRequest request)
        {
			request.SetHeader (": ", ".44");
        }

        /// <summary>
        /// Not an override, unlike most header setters here; it is reachable only through a
        /// RawJsonForm reference.
        /// </summary>
        public void __BB_OBFUSCATOR_AABB(HTTPRequest request)
        {
			request.SetHeader ("method", "saveGameLoadingCompleted");
        }

        public override void __BB_OBFUSCATOR_ABBAAAB(HTTPRequest request)
        {
			request.SetHeader("Request Finished with Error! : ", "Nagroda:");
        }

        /// <summary>
        /// Also declared without override; it writes one fixed header pair to the request.
        /// </summary>
        public void __BB_OBFUSCATOR_AAAB(HTTPRequest request)
        {
			request.SetHeader("On ad was watched in ", "{0} - LoadFromCache for Uri: {1} - Cached entity not found!");
        }

        public override void __BB_OBFUSCATOR_BBABAB(HTTPRequest request)
        {
			request.SetHeader("Connected to ", "Exactly one of the field elements is null");
        }

        public override void __BB_OBFUSCATOR_BBAAAB(HTTPRequest request)
        {
			request.SetHeader("Use makePool() before load()", "ReadRaw - contentLength: {0:N0}");
        }

        /// <summary>
        /// Encodes Name/Text pairs and leaves IsChanged true, so the cached bytes are written but
        /// not reused on the next call.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_BABBAB()
        {
            if (_formData != null && !base.IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.Name, p => p.Text));

            base.IsChanged = true;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        public override byte[] __BB_OBFUSCATOR_ABABBB()
        {
            if (_formData != null && !base.IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.Name, p => p.Text));

            base.IsChanged = false;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        /// <summary>
        /// Uses the same cache check and encode as the others, then sets IsChanged to true
        /// afterwards.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_BAABB()
        {
            if (_formData != null && !IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.Name, p => p.Text));

            base.IsChanged = true;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        public override byte[] __BB_OBFUSCATOR_AAABAAB()
        {
            if (_formData != null && !base.IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.Name, p => p.Text));

            base.IsChanged = false;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        /// <summary>
        /// Encodes Name/Text pairs and clears IsChanged, so repeat calls return the stored array.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_ABBAAB()
        {
            if (_formData != null && !IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.Name, p => p.Text));

            base.IsChanged = false;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        public override byte[] __BB_OBFUSCATOR_AABBAB()
        {
            if (_formData != null && !base.IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.__BB_OBFUSCATOR_AABAB(), p => p.Text));

            base.IsChanged = false;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        /// <summary>
        /// Main body accessor: with no fields the dictionary is empty, and an empty field list
        /// still yields an encoded body rather than null.
        /// </summary>
        public override byte[] GetData()
        {
            if (_formData != null && !IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = BestHTTP.JSON.Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.Name, p => p.Text));

            // Clearing the flag after caching makes consecutive GetData calls with no edits in
            // between return the identical array.
            IsChanged = false;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        public override void __BB_OBFUSCATOR_BBAABB(HTTPRequest request)
        {
			request.SetHeader ("Retiree", "Arthur");
        }

        public byte[] __BB_OBFUSCATOR_BAAAB()
        {
            if (_formData != null && !IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = BestHTTP.JSON.Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.__BB_OBFUSCATOR_BABBAB(), p => p.__BB_OBFUSCATOR_ABBBAB()));

            base.IsChanged = true;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        /// <summary>
        /// Name/Text encode that clears IsChanged after caching.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_BAAAAB()
        {
            if (_formData != null && !base.IsChanged)
                return _formData;

            var fields = Fields;
            var aggregatedData = BestHTTP.JSON.Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.Name, p => p.Text));

            base.IsChanged = false;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        public override void __BB_OBFUSCATOR_ABABB(HTTPRequest request)
        {
			request.SetHeader("()I", "secondsRemaining cannot be lower than 0, given: ");
        }

        public byte[] __BB_OBFUSCATOR_BAB()
        {
            if (_formData != null && !base.IsChanged)
                return _formData;

            System.Collections.Generic.List<HTTPFieldData> fields = __BB_OBFUSCATOR_AABBB();
            var aggregatedData = BestHTTP.JSON.Json.Encode((from field in fields select (field as HTTPFieldData)).ToDictionary(p => p.Name, p => p.__BB_OBFUSCATOR_ABBBAB()));

            IsChanged = false;

            return _formData = Encoding.UTF8.GetBytes(aggregatedData);
        }

        /// <summary>
        /// Same name as the field-list method used above but a different overload; this one only
        /// sets a fixed header on the request.
        /// </summary>
        public override void __BB_OBFUSCATOR_AABBB(HTTPRequest request)
        {
			request.SetHeader ("SHA-512/256", "EE353FCA5428A9300D4ABA754A44C00FDFEC0C9AE4B1A1803075ED967B7BB73F");
        }
    } // class RawJsonForm
} // namespace BestHTTP.Forms
