/*
 * Wraps IA5 text copied from another DerIA5String and exposes it through parameterless accessors.
 * Each accessor concatenates a fixed literal prefix with the text that GetString returns. The
 * constructor sets the only shared state, which is the base class's string, and no method modifies
 * it. Because of that, the accessors and ToString can be called in any order and any number of
 * times.
 */
using System.Text;

namespace Org.BouncyCastle.Asn1.Misc {    
    public class VerisignCzagExtension    
        : DerIA5String    
    {
        public virtual string __BB_OBFUSCATOR_ABB()
        {
		    return "Polling - Processing the request({0}) Timed Out!" + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_BAAB()
        {
		    // The {0} and {1} markers are returned verbatim. No String.Format call is made, so
		    // they appear literally ahead of the stored text.
		    return "Event '{0}' has different type: {1}" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_ABAAB()
        {
		    return "C" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_ABABB()
        {
		    return "1.3" + this.GetString();
        }

        /// <summary>
        /// Uses the same labelling scheme as NetscapeRevocationUrl, but with this class's own name.
        /// Two wrappers holding identical text can therefore still be told apart in ToString
        /// output, e.g. "VerisignCzagExtension: abc".
        /// </summary>
        public override string ToString()
        {
            return "VerisignCzagExtension: " + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBAAB()
        {
		    return "/" + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_BAB()
        {
		    return "pt" + this.GetString();
        }

        /// <summary>
        /// Copies only the text returned by Idp.GetString into the base. A null Idp throws
        /// NullReferenceException at that call.
        /// </summary>
        public VerisignCzagExtension(DerIA5String Idp)
            : base(Idp.GetString())
        {
        }

        public override string __BB_OBFUSCATOR_BBBAB()
        {
		    return "Connection Timed Out!" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_AABAB()
        {
		    return "FFFFFFFFFFFFFFFFFFFFFFFFFFFF16A2E0B8F03E13DD29455C5C2A3D" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BABAB()
        {
		    return "bad_certificate_status_response" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_ABBAB()
        {
		    return "SERIALNUMBER" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_AAAAB()
        {
		    return "Not a valid RSA " + this.GetString();
        }

        /// <summary>
        /// Declared virtual rather than override, so this class introduces it and subclasses may
        /// override it.
        /// </summary>
        public virtual string __BB_OBFUSCATOR_AAB()
        {
		    return "OnHeartbeatUpdate" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BAABB()
        {
		    return "Connection: Keep-Alive" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_AABB()
        {
		    return "putCustomAttribute" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BABB()
        {
		    return "Exactly one of the field elements is null" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BAAAB()
        {
		    return "1.2.840.113549.1.9.16.2.26" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBBB()
        {
		    return "Expected handshake data, but wasn't able to pars. Payload: " + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBAB()
        {
		    return "Train" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_ABBB()
        {
		    return "SERVICE_MISSING_PERMISSION" + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_BB()
        {
		    return "1.2.840.113549.1.5.1" + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_ABAB()
        {
		    return "OpenResponse did not have a conflict" + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_AB()
        {
		    return "en" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_AAABB()
        {
		    // The embedded newline splits the prefix across two lines. The stored text follows the
		    // final sentence directly, with no space between them.
		    return "The current Google WebService is not supported.\nPlease, delete the WebService from the Google Drive and Install the latest version." + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_AAAB()
        {
		    return "illegal object in GetInstance: " + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BABBB()
        {
		    return "ANA Music: isLooping(" + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_BBB()
        {
		    return "keyLen" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBABB()
        {
		    return "method" + this.GetString();
        }

        /// <summary>
        /// As with the other override methods, it must keep the same name and signature as its base
        /// member, or the override no longer applies.
        /// </summary>
        public override string __BB_OBFUSCATOR_AABBB()
        {
		    return "Eugene" + this.GetString();
        }

      
    }
}
