/*
 * Builds a DER SET step by step. Each added member is DER-encoded straight into a private memory
 * buffer. Close then wraps the buffered bytes as one constructed SET and hands them to the
 * DerGenerator base to write. Members appear in the order they were added, and nothing in this
 * class sorts them. Callers add every member, or write raw encodings through the stream from
 * GetRawOutputStream, and then call Close.
 */
using Org.BouncyCastle.Utilities;
using System.IO;

namespace Org.BouncyCastle.Asn1
{
    public class DerSetGenerator
        : DerGenerator
    {
        public virtual Stream GetRawOutputStreamVariant1()
        {
            return bOut;
        }

        public virtual Stream GetRawOutputStreamVariant2()
        {
            return bOut;
        }

        public virtual void CloseVariant1()
        {
            // The same as Close, except that it passes the literal 18 as the tag argument.
            WriteDerEncoded(18, bOut.ToArray());
        }

        public virtual Stream GetRawOutputStreamVariant3()
        {
            return bOut;
        }

        public virtual Stream GetRawOutputStreamVariant4()
        {
            return bOut;
        }

        public virtual void CloseVariant2()
        {
            WriteDerEncoded(83, bOut.ToArray());
        }

        public override void AddObject(Asn1Encodable obj)
        {
            // Each call makes a new DerOutputStream over bOut and appends one encoding to it, so
            // members build up across calls in call order.
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public virtual void AddObjectVariant1(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public virtual Stream GetRawOutputStreamVariant5()
        {
            return bOut;
        }

        public virtual void AddObjectVariant2(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public virtual void CloseVariant3()
        {
            WriteDerEncoded(124, bOut.ToArray());
        }

        public virtual void AddObjectVariant3(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public virtual void CloseVariant4()
        {
            WriteDerEncoded(120, bOut.ToArray());
        }

        public virtual void AddObjectVariant4(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public virtual void AddObjectVariant5(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public virtual void AddObjectVariant6(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public virtual void AddObjectVariant7(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public virtual void AddObjectVariant8(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public virtual Stream GetRawOutputStreamVariant6()
        {
            return bOut;
        }

        public virtual void CloseVariant5()
        {
            WriteDerEncoded(11, bOut.ToArray());
        }

        public virtual Stream GetRawOutputStreamVariant7()
        {
            return bOut;
        }

        /// <summary>
        /// Holds the content octets of the set until Close. Close reads it with ToArray but does
        /// not reset it.
        /// </summary>
        readonly MemoryStream bOut = new MemoryStream();

        /// <summary>
        /// Constructor for a derSet generator.
        /// </summary>
        /// <param name="outStream">The stream to store the generated set in.</param>
        /// <param name="tagNo">The tagging tag value to use.</param>
        /// <param name="isExplicit">If true the object is explicitly tagged.</param>
        public DerSetGenerator(
            Stream outStream,
            int tagNo,
            bool isExplicit)
            : base(outStream, tagNo, isExplicit)
        {
        }

        public virtual void AddObjectVariant9(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public virtual void CloseVariant6()
        {
            WriteDerEncoded(76, bOut.ToArray());
        }

        /// <summary>
        /// Constructor for a derSet generator.
        /// </summary>
        /// <param name="outStream">The stream to store the generated set in.</param>
        public DerSetGenerator(
            Stream outStream)
            : base(outStream)
        {
        }

        public virtual void AddObjectVariant10(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public virtual void AddObjectVariant11(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public override void Close()
        {
            WriteDerEncoded(Asn1Tags.Constructed | Asn1Tags.Set, bOut.ToArray());
        }

        public override Stream GetRawOutputStream()
        {
            // Bytes written to this stream land directly among the members without any checking,
            // so they must already be complete DER encodings.
            return bOut;
        }

        public virtual void AddObjectVariant12(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }

        public virtual void AddObjectVariant13(Asn1Encodable obj)
        {
            new DerOutputStream(bOut).WriteObject(obj);
        }
    }
}
