/*
 * Holds an IA5 text value copied from another DerIA5String and offers it through a set of
 * parameterless string methods. The constructor stores the source object's text in the base class.
 * That text is the only state the methods share. Every accessor reads it back through GetString
 * and puts a prefix in front of it, so none of them changes the object and they can be called in
 * any order. ToString follows the same pattern, using the class name as its label.
 */
using System.Text;

namespace Org.BouncyCastle.Asn1.Misc {    
    public class NetscapeRevocationUrl    
        : DerIA5String    
    {
        /// <summary>
        /// Unlike the other accessors, this prefix is the member Der rather than a literal. Der is
        /// not declared in this class, so the returned text depends on how the base hierarchy
        /// defines it.
        /// </summary>
        public override string __BB_OBFUSCATOR_ABAAAB()
        {
		    return Der + this.GetString();
        }

        /// <summary>
        /// Marked override, so its name and signature must keep matching a member declared higher
        /// in the hierarchy. Renaming it breaks that link. The long literal is returned unchanged,
        /// with the stored text appended after it.
        /// </summary>
        public override string __BB_OBFUSCATOR_BABAB()
        {
		    return "046B17D1F2E12C4247F8BCE6E563A440F277037D812DEB33A0F4A13945D898C2964FE342E2FE1A7F9B8EE7EB4A7C0F9E162BCE33576B315ECECBB6406837BF51F5" + this.GetString();
        }

        /// <summary>
        /// Declared virtual rather than override, so this class introduces it and subclasses may
        /// replace it. With stored text "abc" it returns "SHA-384abc", because concatenation adds
        /// no separator.
        /// </summary>
        public virtual string __BB_OBFUSCATOR_AAAB()
        {
		    return "SHA-384" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_ABABAB()
        {
		    return "Found unknown invitation type: " + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBBAAB()
        {
		    return "m" + this.GetString();
        }

        /// <summary>
        /// Only the string returned by Idp.GetString is passed to the base constructor, and nothing
        /// else of Idp is kept. A null Idp makes that call throw NullReferenceException before the
        /// base constructor runs.
        /// </summary>
        public NetscapeRevocationUrl(DerIA5String Idp)
            : base(Idp.GetString())
        {
        }
    
        public override string __BB_OBFUSCATOR_AAAAAB()
        {
		    return "GOST3410" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_ABBAAB()
        {
		    return "lastRoePowerupId" + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_BAAB()
        {
		    return "Ralph" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_AAABB()
        {
		    return ".{0," + this.GetString();
        }

        /// <summary>
        /// With no separator, stored text "23" yields "123".
        /// </summary>
        public override string __BB_OBFUSCATOR_BABB()
        {
		    return "1" + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_BAB()
        {
		    return "Anderson" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BABBB()
        {
		    return "currentActivity" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BAABB()
        {
		    return "WITH" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBBB()
        {
		    return "bs" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_AAAAB()
        {
		    return ".29" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_AABB()
        {
		    return "connect" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBABAB()
        {
		    return "Burns" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_ABAAB()
        {
		    return "SHA-1" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_AAABAB()
        {
		    return "0403F0EBA16286A2D57EA0991168D4994637E8343E3600D51FBC6C71A0094FA2CDD545B11C5C0C797324F1" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_ABBAB()
        {
		    // The prefix is a single double-quote character, so stored text abc comes back as "abc
		    // with only the leading quote.
		    return "\"" + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_AAB()
        {
		    return "Requirements" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BAAAB()
        {
		    return "RC2MAC" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BAABAB()
        {
		    return " " + this.GetString();
        }

        public override string __BB_OBFUSCATOR_AABBB()
        {
		    return "SERVICE_MISSING" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_ABBB()
        {
		    // The prefix ends in a literal newline, so the stored text always starts on a second
		    // line of the result.
		    return "$0\n" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBAAAB()
        {
		    return "must be in the range [0,7]" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_AABAAB()
        {
		    return "Cancel the task" + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_BB()
        {
		    return "Signing Requires Private Key." + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBBAB()
        {
		    return "AADD9DB8DBE9C48B3FD4E6AE33C9FC07CB308DB3B3C9D20ED6639CCA70330870553E5C414CA92619418661197FAC10471DB1D381085DDADDB58796829CA90069" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBAAB()
        {
		    return "I" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BABAAB()
        {
		    return "block incorrect size" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_ABBBB()
        {
		    return "MAX" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBBBB()
        {
		    return "01" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBAB()
        {
		    return "max-age" + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_AB()
        {
		    return "(" + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_ABAB()
        {
		    return "2.5.4.45" + this.GetString();
        }

  

        /// <summary>
        /// Overrides object.ToString, so debugger output and string interpolation of this object
        /// show the class label before the raw text. For example, stored text abc gives
        /// "NetscapeRevocationUrl: abc".
        /// </summary>
        public override string ToString()
        {
            return "NetscapeRevocationUrl: " + this.GetString();
        }

        public override string __BB_OBFUSCATOR_ABABB()
        {
		    // The non-ASCII literal is only concatenated here in .NET string form. No IA5 encoding
		    // is applied to it.
		    return "Więcej fanów z zadań - do prestiżu" + this.GetString();
        }

        public override string __BB_OBFUSCATOR_BBABB()
        {
		    return ") " + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_BBB()
        {
		    return "Base CRL: " + this.GetString();
        }

        public virtual string __BB_OBFUSCATOR_ABB()
        {
		    return "Unknown S-Box - possible types: \"Default\", \"E-Test\", \"E-A\", \"E-B\", \"E-C\", \"E-D\", \"D-Test\", \"D-A\"." + this.GetString();
        }

        public override string __BB_OBFUSCATOR_AABAB()
        {
		    return "GZipStream" + this.GetString();
        }

        /// <summary>
        /// Like the other accessors, this builds a new string on each call and leaves the stored
        /// value untouched.
        /// </summary>
        public override string __BB_OBFUSCATOR_BAAAAB()
        {
		    return "F1FD178C0B3AD58F10126DE8CE42435B3961ADBCABC8CA6DE8FCF353D86E9C03" + this.GetString();
        }

      
    }
}
