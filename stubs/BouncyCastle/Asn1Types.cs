// Stands in for the parts of the BouncyCastle library the vendored fragments call: ASN.1 value types, X.509 names and object identifiers.
using System;
using System.IO;
using System.Text;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Encoders;

namespace Org.BouncyCastle.Asn1
{
    public abstract class Asn1OctetString(byte[] str) : Asn1Object
    {
        internal readonly byte[] str = str ?? throw new ArgumentNullException("str");
        public static Asn1OctetString GetInstance(object obj)
        {
            if (obj == null || obj is Asn1OctetString) return (Asn1OctetString)obj;
            if (obj is Asn1TaggedObject tagged) return GetInstance(tagged.GetObject());
            throw new ArgumentException("illegal object in GetInstance: " + Platform.GetTypeName(obj));
        }
        public virtual byte[] GetOctets() => str;
    }

    public class DerOctetString(byte[] str) : Asn1OctetString(str)
    {
        internal override void Encode(DerOutputStream derOut) => derOut.WriteEncoded(Asn1Tags.OctetString, str);
    }

    public abstract class Asn1Null : Asn1Object { }

    public class DerNull : Asn1Null
    {
        public static readonly DerNull Instance = new DerNull();
        protected internal DerNull() { }
        internal override void Encode(DerOutputStream derOut) => derOut.WriteEncoded(Asn1Tags.Null, new byte[0]);
    }

    public partial class DerObjectIdentifier(string identifier) : Asn1Object
    {
        /// <summary>
        /// Only null is rejected here. BouncyCastle's constructor also throws FormatException for a
        /// string that is not a dotted OID, while this stub fails only later, when Encode parses
        /// the arcs.
        /// </summary>
        public string Id { get; } = identifier ?? throw new ArgumentNullException("identifier");
        internal override void Encode(DerOutputStream derOut)
        {
            string[] arcs = Id.Split('.');
            MemoryStream bOut = new MemoryStream();
            DerOutputStream.WriteBase128(bOut, long.Parse(arcs[0]) * 40 + long.Parse(arcs[1]));
            for (int i = 2; i < arcs.Length; i++) DerOutputStream.WriteBase128(bOut, long.Parse(arcs[i]));
            derOut.WriteEncoded(Asn1Tags.ObjectIdentifier, bOut.ToArray());
        }
    }

    public partial class DerIA5String(string str) : DerStringBase
    {
        private readonly string str = str ?? throw new ArgumentNullException("str");
        public override string GetString() => str;
        internal override void Encode(DerOutputStream derOut) => derOut.WriteEncoded(Asn1Tags.IA5String, Strings.ToAsciiByteArray(str));
    }

    public class DerPrintableString(string str) : DerStringBase
    {
        private readonly string str = str ?? throw new ArgumentNullException("str");
        public override string GetString() => str;
        internal override void Encode(DerOutputStream derOut) => derOut.WriteEncoded(Asn1Tags.PrintableString, Strings.ToAsciiByteArray(str));
    }

    public class DerUtf8String(string str) : DerStringBase
    {
        private readonly string str = str ?? throw new ArgumentNullException("str");
        public override string GetString() => str;
        internal override void Encode(DerOutputStream derOut) => derOut.WriteEncoded(Asn1Tags.Utf8String, Encoding.UTF8.GetBytes(str));
    }

    public class DerGeneralizedTime(string time) : Asn1Object
    {
        /// <summary>
        /// Only null is rejected, whereas BouncyCastle's constructor also parses the time and
        /// throws ArgumentException on an invalid date string.
        /// </summary>
        private readonly string time = time ?? throw new ArgumentNullException("time");
        internal override void Encode(DerOutputStream derOut) => derOut.WriteEncoded(Asn1Tags.GeneralizedTime, Strings.ToAsciiByteArray(time));
    }
}

namespace Org.BouncyCastle.Asn1.X509
{
    /// <summary>
    /// This is a plain record rather than an Asn1Encodable as in BouncyCastle, so it cannot be
    /// passed to WriteObject or DER-encoded.
    /// </summary>
    public record AlgorithmIdentifier(DerObjectIdentifier Algorithm, Asn1Encodable Parameters = null);

    public abstract class X509NameEntryConverter
    {
        protected Asn1Object ConvertHexEncoded(string hexString, int offset) => new Asn1InputStream(Hex.Decode(hexString.Substring(offset))).ReadObject();
        public abstract Asn1Object GetConvertedValue(DerObjectIdentifier oid, string value);
    }

    public class X509Name
    {
        public static readonly DerObjectIdentifier C = new DerObjectIdentifier("2.5.4.6");
        public static readonly DerObjectIdentifier SerialNumber = new DerObjectIdentifier("2.5.4.5");
        public static readonly DerObjectIdentifier TelephoneNumber = new DerObjectIdentifier("2.5.4.20");
        public static readonly DerObjectIdentifier DnQualifier = new DerObjectIdentifier("2.5.4.46");
        public static readonly DerObjectIdentifier DateOfBirth = new DerObjectIdentifier("1.3.6.1.5.5.7.9.1");
        public static readonly DerObjectIdentifier EmailAddress = new DerObjectIdentifier("1.2.840.113549.1.9.1");
        public static readonly DerObjectIdentifier DC = new DerObjectIdentifier("0.9.2342.19200300.100.1.25");
    }
}

namespace Org.BouncyCastle.Asn1.Pkcs
{
    using Org.BouncyCastle.Asn1.X509;

    public static class PkcsObjectIdentifiers
    {
        public static readonly DerObjectIdentifier IdRsassaPss = new DerObjectIdentifier("1.2.840.113549.1.1.10");
        public static readonly DerObjectIdentifier MD5 = new DerObjectIdentifier("1.2.840.113549.2.5");
    }

    public record RsassaPssParameters(AlgorithmIdentifier HashAlgorithm)
    {
        /// <summary>
        /// Accepts only null or an existing instance, whereas BouncyCastle's GetInstance also
        /// builds the parameters from an Asn1Sequence.
        /// </summary>
        public static RsassaPssParameters GetInstance(object obj) => obj == null || obj is RsassaPssParameters ? (RsassaPssParameters)obj : throw new ArgumentException("unknown object in factory: " + Platform.GetTypeName(obj));
    }
}

namespace Org.BouncyCastle.Asn1.X9
{
    public static class X9ObjectIdentifiers { public static readonly DerObjectIdentifier ECDsaWithSha2 = new DerObjectIdentifier("1.2.840.10045.4.3"); }
}

namespace Org.BouncyCastle.Asn1.Oiw
{
    public static class OiwObjectIdentifiers { public static readonly DerObjectIdentifier IdSha1 = new DerObjectIdentifier("1.3.14.3.2.26"); }
}

namespace Org.BouncyCastle.Asn1.Nist
{
    public static class NistObjectIdentifiers
    {
        public static readonly DerObjectIdentifier IdSha256 = new DerObjectIdentifier("2.16.840.1.101.3.4.2.1");
        public static readonly DerObjectIdentifier IdSha384 = new DerObjectIdentifier("2.16.840.1.101.3.4.2.2");
        public static readonly DerObjectIdentifier IdSha512 = new DerObjectIdentifier("2.16.840.1.101.3.4.2.3");
        public static readonly DerObjectIdentifier IdSha224 = new DerObjectIdentifier("2.16.840.1.101.3.4.2.4");
    }
}

namespace Org.BouncyCastle.Asn1.TeleTrust
{
    public static class TeleTrusTObjectIdentifiers
    {
        public static readonly DerObjectIdentifier RipeMD160 = new DerObjectIdentifier("1.3.36.3.2.1");
        public static readonly DerObjectIdentifier RipeMD128 = new DerObjectIdentifier("1.3.36.3.2.2");
        public static readonly DerObjectIdentifier RipeMD256 = new DerObjectIdentifier("1.3.36.3.2.3");
    }
}

namespace Org.BouncyCastle.Asn1.CryptoPro
{
    public static class CryptoProObjectIdentifiers { public static readonly DerObjectIdentifier GostR3411 = new DerObjectIdentifier("1.2.643.2.2.9"); }
}

// Namespaces the fragments import without using anything from them.
namespace Org.BouncyCastle.Asn1.Anssi { }
namespace Org.BouncyCastle.Asn1.Cryptlib { }
namespace Org.BouncyCastle.Asn1.GM { }
namespace Org.BouncyCastle.Asn1.Rosstandart { }
namespace Org.BouncyCastle.Asn1.Sec { }
