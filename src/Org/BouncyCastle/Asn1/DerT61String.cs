/*
 * Holds a T61 (teletex) character string for ASN.1. It can be built from text, from raw bytes, or
 * from a tagged object, and is written back out under universal tag 20. Bytes and text are
 * converted through the Strings helpers in both directions, and equality looks only at the held
 * text.
 */
using System;
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1
{
    /**
     * DER T61String (also the teletex string), try not to use this if you don't need to.
     */
    public class DerT61String
        : DerStringBase
    {
        private readonly string str;

        public static DerT61String GetInstance(
            object obj)
        {
            // A null input is returned as null, and an existing DerT61String passes through
            // unchanged; anything else throws with its type name.
            if (obj == null || obj is DerT61String)
            {
                return (DerT61String)obj;
            }

            throw new System.ArgumentException("illegal object in GetInstance: " +
                Org.BouncyCastle.Utilities.Platform.GetTypeName(obj));
        }

        public static DerT61String GetInstance(
            Org.BouncyCastle.Asn1.Asn1TaggedObject obj, bool isExplicit)
        {
            Org.BouncyCastle.Asn1.Asn1Object o = obj.GetObject();
            // Under explicit tagging, or when the content already is a T61 string, the content
            // itself must be a DerT61String. Under implicit tagging the content is read as an
            // octet string, and its octets become the characters.
            if (isExplicit || o is DerT61String)
            {
                return GetInstance(o);
            }
            return new DerT61String(
                Org.BouncyCastle.Asn1.Asn1OctetString.GetInstance(
                    o).GetOctets());
        }

        public DerT61String(
            byte[] str)
            : this(Org.BouncyCastle.Utilities.Strings.FromByteArray(str))
        {
        }

        public DerT61String(
            string str)
        {
            if (str == null) throw new System.ArgumentNullException("str");

            this.str = str;
        }

        public override string GetString()
        {
            return str;
        }

        public byte[] GetOctets()
        {
            return Org.BouncyCastle.Utilities.Strings.ToByteArray(str);
        }

        internal override void Encode(
            DerOutputStream derOut)
        {
            // 20 is the universal tag number for T61String; the contents are the octets from
            // GetOctets.
            derOut.WriteEncoded(20, GetOctets());
        }

        protected override bool Asn1Equals(
            Org.BouncyCastle.Asn1.Asn1Object asn1Object)
        {
            DerT61String other = asn1Object as Org.BouncyCastle.Asn1.DerT61String;
            if (other == null)
            {
                return false;
            }

            // An ordinal match of the held text, so values built from different byte arrays that
            // map to the same text compare equal.
            return this.str.Equals(other.str);
        }
    }
}
