/*
 * Writes a context-specific tagged ASN.1 value in DER, either wrapping the inner object's whole
 * encoding (explicit) or replacing the inner identifier octet with the context tag (implicit).
 */
namespace Org.BouncyCastle.Asn1
{
    /**
     * A DER encoded tagged object.
     */
    public class DerTaggedObject
        : Asn1TaggedObject
    {
        public DerTaggedObject(bool explicitly, int tagNo, Org.BouncyCastle.Asn1.Asn1Encodable
            obj)
            : base
            (explicitly, tagNo, obj)
        {
        }

        public DerTaggedObject(int tagNo)
            : base
            (false, tagNo,
            Org.BouncyCastle.Asn1.DerSequence.Empty)
        {
        }

        public DerTaggedObject(int tagNo, Org.BouncyCastle.Asn1.Asn1Encodable
            obj)
            : base
            (tagNo, obj)
        {
        }

        internal override void Encode(
            Org
            .
            BouncyCastle
            .
            Asn1
            .DerOutputStream
            derOut)
        {
            if (!IsEmpty())
            {
                byte[] bytes = obj.
                    GetDerEncoded();
                if (explicitly)
                {
                    // 0xa0 marks the tag as context-specific and constructed; the whole inner
                    // encoding, its own tag included, becomes the content.
                    derOut.WriteEncoded(0xa0
                        , this.tagNo, bytes);

                    return;
                }
                // Keeps the inner constructed bit and sets the context-specific class, so an inner
                // SEQUENCE tag 0x30 gives 0xA0 and an inner INTEGER tag 0x02 gives 0x80.
                int flags = bytes[0] & 0x20 | 0x80;
                derOut.WriteTag(flags, this.tagNo);
                // Skipping the first byte drops the inner tag, leaving its length and contents
                // after the new tag.
                derOut.Write(bytes,
                    1, bytes.Length - 1);
            }
            else
            {
                derOut.WriteEncoded(0xa0, this.tagNo, new byte[0]);
            }
        }
    }
}
