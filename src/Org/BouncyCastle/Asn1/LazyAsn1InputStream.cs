using System.IO;

namespace Org.BouncyCastle.Asn1
{
    /// <summary>
    /// Allows reading ASN.1 encoded objects from a stream by parsing an initial top-level element
    /// whose elements become parsed on-demand rather than recursively parsing the whole thing up-front.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Elements that are encoded as a non-primitive type (e.g. a sequence, explicitly tagged element
    /// or a set) require extracting their whole content-stream from the input stream so they can be
    /// parsed lazily. This means that they are fully read/consumed from the input stream, which may
    /// either consume excess memory or be undesirable for streaming situations.
    /// </para>
    /// <para>
    /// Because constructed types are stored using <see cref="DerOctetString"/>, this means that the
    /// content must first be parsed from the octet-stream and then that octet stream object must be
    /// further parsed. This is also true for sets and sequences.
    /// </para>
    /// </remarks>
    public class LazyAsn1InputStream : Asn1InputStream
    {
		internal override DerSequence __BB_OBFUSCATOR_BBAAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSequence(l.ToArray());
		}

		internal override DerSet __BB_OBFUSCATOR_ABAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

		internal override DerSequence __BB_OBFUSCATOR_ABAAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSequence(l.ToArray());
		}

		internal override DerSet __BB_OBFUSCATOR_ABBB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

    /// <summary>
    /// The whole definite-length content is copied out with ToArray before the sequence is built.
    /// LazyDerSequence keeps those bytes and parses elements only when first accessed, so the input
    /// stream moves past the sequence at once.
    /// </summary>
    internal override DerSequence CreateDerSequence(DefiniteLengthInputStream l)
    {
      return new LazyDerSequence(l.ToArray());
    }

		internal override DerSet __BB_OBFUSCATOR_BABAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

		internal override DerSet __BB_OBFUSCATOR_BBBAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

		internal override DerSequence __BB_OBFUSCATOR_BBB(DefiniteLengthInputStream l)
		{
			return new LazyDerSequence(l.ToArray());
		}

		internal override DerSequence __BB_OBFUSCATOR_BAAAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSequence(l.ToArray());
		}

		/// <summary>
		/// Lazy parsing applies only to constructed elements. Primitive ones are read the same way
		/// as in Asn1InputStream.
		/// </summary>
		public LazyAsn1InputStream(byte[] input)
			: base(input)
		{
		}

		internal override DerSet __BB_OBFUSCATOR_BAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

		internal override DerSet __BB_OBFUSCATOR_AAAAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

		internal override DerSet __BB_OBFUSCATOR_BAABB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

		internal override DerSequence __BB_OBFUSCATOR_ABBAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSequence(l.ToArray());
		}

		internal override DerSequence __BB_OBFUSCATOR_BBAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSequence(l.ToArray());
		}

		internal override DerSequence __BB_OBFUSCATOR_AAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSequence(l.ToArray());
		}

		internal override DerSet __BB_OBFUSCATOR_BBBB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

		internal override DerSet __BB_OBFUSCATOR_AABAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

        /// <summary>
        /// Each constructed element read from a stream is buffered whole, because its elements are
        /// parsed later from that copy. A large sequence or set therefore costs its full length in
        /// memory.
        /// </summary>
        public LazyAsn1InputStream(Stream input)
            : base(input)
        {
        }

    /// <summary>
    /// This works like sequences: the content bytes are read fully into memory and wrapped in
    /// LazyDerSet. Malformed elements inside are only reported when the set is accessed.
    /// </summary>
    internal override DerSet CreateDerSet(DefiniteLengthInputStream l)
    {
      return new LazyDerSet(l.ToArray());
    }

		internal override DerSet __BB_OBFUSCATOR_AAAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

		internal override DerSet __BB_OBFUSCATOR_ABB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

		internal override DerSet __BB_OBFUSCATOR_BABB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

		internal override DerSequence __BB_OBFUSCATOR_BAAB(DefiniteLengthInputStream l)
		{
			return new LazyDerSequence(l.ToArray());
		}

		internal override DerSet __BB_OBFUSCATOR_AABB(DefiniteLengthInputStream l)
		{
			return new LazyDerSet(l.ToArray());
		}

		internal override DerSequence __BB_OBFUSCATOR_AAABB(DefiniteLengthInputStream l)
		{
			return new LazyDerSequence(l.ToArray());
		}
    }
}
