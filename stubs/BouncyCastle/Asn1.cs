// Stands in for the parts of the BouncyCastle library the vendored fragments call: ASN.1 core, DER writing and reading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1
{
    public interface IAsn1Convertible { Asn1Object ToAsn1Object(); }
    public interface IAsn1String { string GetString(); }
    public interface Asn1SequenceParser : IAsn1Convertible { IAsn1Convertible ReadObject(); }
    public interface Asn1SetParser : IAsn1Convertible { IAsn1Convertible ReadObject(); }

    public static class Asn1Tags
    {
        public const int OctetString = 0x04, Null = 0x05, ObjectIdentifier = 0x06, Utf8String = 0x0C, Sequence = 0x10, Set = 0x11;
        public const int PrintableString = 0x13, T61String = 0x14, IA5String = 0x16, GeneralizedTime = 0x18, VisibleString = 0x1A;
        public const int Constructed = 0x20, Tagged = 0x80;
    }

    public abstract class Asn1Encodable : IAsn1Convertible
    {
        public const string Der = "DER";
        public abstract Asn1Object ToAsn1Object();
        public byte[] GetDerEncoded() => DerOutputStream.EncodeAll(new[] { this });
        public override bool Equals(object obj) => obj == this || obj is IAsn1Convertible other && ToAsn1Object().CallAsn1Equals(other.ToAsn1Object());
        public override int GetHashCode() => ToAsn1Object().CallAsn1GetHashCode();
    }

    public abstract class Asn1Object : Asn1Encodable
    {
        public override Asn1Object ToAsn1Object() => this;
        internal abstract void Encode(DerOutputStream derOut);
        // Under DER two values are equal exactly when their encodings are.
        protected virtual bool Asn1Equals(Asn1Object asn1Object) => asn1Object != null && GetDerEncoded().AsSpan().SequenceEqual(asn1Object.GetDerEncoded());
        protected virtual int Asn1GetHashCode() { HashCode h = new HashCode(); h.AddBytes(GetDerEncoded()); return h.ToHashCode(); }
        internal bool CallAsn1Equals(Asn1Object o) => Asn1Equals(o);
        internal int CallAsn1GetHashCode() => Asn1GetHashCode();
    }

    public partial class DerOutputStream : Stream
    {
        private readonly Stream s;
        public DerOutputStream(Stream os) { s = os; }
        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() => s.Flush();
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => s.Write(buffer, offset, count);
        public override void WriteByte(byte value) => s.WriteByte(value);
        protected override void Dispose(bool disposing) { if (disposing) s.Dispose(); base.Dispose(disposing); }

        internal void WriteTag(int flags, int tagNo)
        {
            if (tagNo < 31) WriteByte((byte)(flags | tagNo));
            else { WriteByte((byte)(flags | 0x1f)); WriteBase128(this, tagNo); }
        }

        internal void WriteEncoded(int tag, byte[] bytes)
        {
            WriteByte((byte)tag);
            WriteContents(bytes);
        }

        internal void WriteEncoded(int flags, int tagNo, byte[] bytes)
        {
            WriteTag(flags, tagNo);
            WriteContents(bytes);
        }

        private void WriteContents(byte[] bytes)
        {
            if (bytes.Length < 128) WriteByte((byte)bytes.Length);
            else
            {
                int size = (System.Numerics.BitOperations.Log2((uint)bytes.Length) + 8) / 8;
                WriteByte((byte)(0x80 | size));
                for (int i = (size - 1) * 8; i >= 0; i -= 8) WriteByte((byte)(bytes.Length >> i));
            }
            Write(bytes, 0, bytes.Length);
        }

        public virtual void WriteObject(Asn1Encodable obj) => (obj ?? DerNull.Instance).ToAsn1Object().Encode(this);

        internal static void WriteBase128(Stream os, long value)
        {
            int shift = 0;
            while ((value >> (shift + 7)) != 0) shift += 7;
            for (; shift > 0; shift -= 7) os.WriteByte((byte)(0x80 | (value >> shift) & 0x7f));
            os.WriteByte((byte)(value & 0x7f));
        }

        internal static byte[] EncodeAll(IEnumerable items)
        {
            MemoryStream bOut = new MemoryStream();
            DerOutputStream dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable obj in items) dOut.WriteObject(obj);
            return bOut.ToArray();
        }
    }

    public partial class Asn1EncodableVector : IEnumerable
    {
        private readonly List<Asn1Encodable> v = new List<Asn1Encodable>();
        public void Add(Asn1Encodable obj) => v.Add(obj);
        public int Count => v.Count;
        public IEnumerator GetEnumerator() => v.GetEnumerator();
    }

    public abstract partial class Asn1Sequence(int capacity) : Asn1Object, IEnumerable
    {
        private readonly List<Asn1Encodable> seq = new List<Asn1Encodable>(capacity);
        /// <summary>
        /// Accepts only null or an Asn1Sequence and throws ArgumentException otherwise, whereas
        /// BouncyCastle's GetInstance also takes a byte array or another convertible object whose
        /// ASN.1 form is a sequence.
        /// </summary>
        public static Asn1Sequence GetInstance(object obj) => obj == null || obj is Asn1Sequence ? (Asn1Sequence)obj : throw new ArgumentException("unknown object in GetInstance: " + Platform.GetTypeName(obj));
        public virtual IEnumerator GetEnumerator() => seq.GetEnumerator();
        public virtual Asn1Encodable this[int index] => seq[index];
        public virtual int Count => seq.Count;
        protected internal void AddObject(Asn1Encodable obj) => seq.Add(obj);
    }

    public partial class DerSequence : Asn1Sequence
    {
        public static readonly DerSequence Empty = new DerSequence();
        public DerSequence(params Asn1Encodable[] v) : base(v.Length) { foreach (Asn1Encodable o in v) AddObject(o); }
        public DerSequence(Asn1EncodableVector v) : base(v.Count) { foreach (Asn1Encodable o in v) AddObject(o); }
        internal override void Encode(DerOutputStream derOut) => derOut.WriteEncoded(Asn1Tags.Constructed | Asn1Tags.Sequence, DerOutputStream.EncodeAll(this));
    }

    public abstract partial class Asn1Set(int capacity) : Asn1Object, IEnumerable
    {
        private readonly List<Asn1Encodable> set = new List<Asn1Encodable>(capacity);
        public virtual IEnumerator GetEnumerator() => set.GetEnumerator();
        public virtual Asn1Encodable this[int index] => set[index];
        public virtual int Count => set.Count;
        protected internal void AddObject(Asn1Encodable obj) => set.Add(obj);
        // DER orders SET OF members by their encodings, compared as unsigned octet strings.
        protected internal virtual void Sort() => set.Sort((a, b) => a.GetDerEncoded().AsSpan().SequenceCompareTo(b.GetDerEncoded()));
    }

    public abstract class Asn1TaggedObject(bool explicitly, int tagNo, Asn1Encodable obj) : Asn1Object
    {
        internal int tagNo = tagNo;
        internal bool explicitly = explicitly;
        internal Asn1Encodable obj = obj;
        protected Asn1TaggedObject(int tagNo, Asn1Encodable obj) : this(true, tagNo, obj) { }
        public bool IsEmpty() => false;
        public Asn1Object GetObject() => obj?.ToAsn1Object();
    }

    public abstract class Asn1Generator(Stream outStream)
    {
        protected Stream Out { get; } = outStream;
        public abstract void AddObject(Asn1Encodable obj);
        public abstract Stream GetRawOutputStream();
        public abstract void Close();
    }

    public abstract class DerGenerator : Asn1Generator
    {
        private readonly bool tagged, isExplicit;
        private readonly int tagNo;
        protected DerGenerator(Stream outStream) : base(outStream) { }
        protected DerGenerator(Stream outStream, int tagNo, bool isExplicit) : base(outStream) { tagged = true; this.tagNo = tagNo; this.isExplicit = isExplicit; }

        internal void WriteDerEncoded(int tag, byte[] bytes)
        {
            DerOutputStream dOut = new DerOutputStream(Out);
            if (!tagged) dOut.WriteEncoded(tag, bytes);
            else if (!isExplicit) dOut.WriteEncoded(tag & Asn1Tags.Constructed | Asn1Tags.Tagged, tagNo, bytes);
            else
            {
                MemoryStream inner = new MemoryStream();
                new DerOutputStream(inner).WriteEncoded(tag, bytes);
                dOut.WriteEncoded(Asn1Tags.Constructed | Asn1Tags.Tagged, tagNo, inner.ToArray());
            }
        }
    }

    internal partial class DefiniteLengthInputStream(Stream inStream, int length) : LimitedInputStream(inStream, length)
    {
        private int remaining = length;

        public override int ReadByte()
        {
            if (remaining == 0) return -1;
            int b = aah.ReadByte();
            if (b < 0) throw new EndOfStreamException("DEF length object truncated by " + remaining);
            remaining--;
            return b;
        }

        internal byte[] ToArray()
        {
            byte[] bytes = new byte[remaining];
            aah.ReadExactly(bytes);
            remaining = 0;
            return bytes;
        }
    }

    internal abstract class IndefiniteLengthInputStream(Stream inStream) : LimitedInputStream(inStream, int.MaxValue)
    {
        internal abstract void SetEofOn00(bool eofOn00);
    }

    // Reads definite-length DER: the universal types above and explicit context tags.
    public partial class Asn1InputStream(Stream input)
    {
        public Asn1InputStream(byte[] input) : this(new MemoryStream(input, false)) { }

        /// <summary>
        /// Reads only low tag numbers and definite lengths, where BouncyCastle's reader handles
        /// both. A context-class constructed tag always becomes an explicit DerTaggedObject. Any
        /// tag the switch below does not list throws IOException instead of giving an object, for
        /// example INTEGER, BOOLEAN, BIT STRING, a primitive context tag or an application tag.
        /// </summary>
        public Asn1Object ReadObject()
        {
            int tag = input.ReadByte(), length = input.ReadByte();
            if (tag < 0) return null;
            if ((tag & 0x1f) == 0x1f || length == 0x80) throw new IOException("high tag numbers and indefinite lengths are not supported");
            if (length > 127)
            {
                int n = length & 0x7f;
                // There is no end-of-stream check here, so a -1 from ReadByte is ORed into the
                // length, whereas BouncyCastle throws EndOfStreamException when the length octets
                // run out.
                for (length = 0; n > 0; n--) length = (length << 8) | input.ReadByte();
            }
            DefiniteLengthInputStream content = new DefiniteLengthInputStream(input, length);
            if ((tag & 0xe0) == 0xa0) return new DerTaggedObject(true, tag & 0x1f, new Asn1InputStream(content.ToArray()).ReadObject());
            if (tag == (Asn1Tags.Constructed | Asn1Tags.Sequence)) return CreateDerSequence(content);
            if (tag == (Asn1Tags.Constructed | Asn1Tags.Set)) return CreateDerSet(content);
            byte[] bytes = content.ToArray();
            switch (tag)
            {
                case Asn1Tags.OctetString: return new DerOctetString(bytes);
                case Asn1Tags.Null: return DerNull.Instance;
                case Asn1Tags.ObjectIdentifier:
                    StringBuilder id = new StringBuilder();
                    // Each arc is held in a long, where BouncyCastle switches to BigInteger for
                    // arcs too large for one.
                    long arc = 0;
                    foreach (byte b in bytes)
                    {
                        arc = (arc << 7) | (b & 0x7f);
                        if ((b & 0x80) != 0) continue;
                        long first = System.Math.Min(arc / 40, 2);
                        id.Append(id.Length > 0 ? "." + arc : first + "." + (arc - first * 40));
                        arc = 0;
                    }
                    return new DerObjectIdentifier(id.ToString());
                case Asn1Tags.Utf8String: return new DerUtf8String(Encoding.UTF8.GetString(bytes));
                case Asn1Tags.PrintableString: return new DerPrintableString(Strings.FromAsciiByteArray(bytes));
                case Asn1Tags.T61String: return new DerT61String(bytes);
                case Asn1Tags.IA5String: return new DerIA5String(Strings.FromAsciiByteArray(bytes));
                case Asn1Tags.VisibleString: return new DerVisibleString(bytes);
                default: throw new IOException("unsupported tag " + tag);
            }
        }

        internal static Asn1EncodableVector ReadAll(Stream input)
        {
            Asn1EncodableVector v = new Asn1EncodableVector();
            Asn1InputStream aIn = new Asn1InputStream(input);
            for (Asn1Object o; (o = aIn.ReadObject()) != null;) v.Add(o);
            return v;
        }

        internal virtual DerSequence CreateDerSequence(DefiniteLengthInputStream dIn) => new DerSequence(ReadAll(dIn));
        internal virtual DerSet CreateDerSet(DefiniteLengthInputStream dIn) => new DerSet(ReadAll(dIn), false);
    }

    public partial class Asn1StreamParser(Stream inStream)
    {
        /// <summary>
        /// Returns a fully built object through a fresh Asn1InputStream on each call, whereas
        /// BouncyCastle's parser returns streaming parsers such as an Asn1SequenceParser for
        /// constructed types.
        /// </summary>
        public virtual IAsn1Convertible ReadObject() => new Asn1InputStream(inStream).ReadObject();
        internal Asn1EncodableVector ReadVector() => Asn1InputStream.ReadAll(inStream);
    }
}
