/*
 * Reads the members of a DER sequence from one Asn1StreamParser, which the object holds for its
 * whole life. The members can be taken one at a time or all at once as a DerSequence. Every
 * ReadObject method returns whatever that parser yields next. Every ToAsn1Object method takes the
 * parser's vector of elements and wraps it in a new DerSequence. Because all of them draw on the
 * same parser, the order in which they are called decides what each one returns.
 */
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1
{
    public class DerSequenceParser
         : Asn1SequenceParser, IAsn1Convertible
    {
        /// <summary>
        /// Every read and convert method uses this one parser. Only the internal constructor sets
        /// it, so only code in the same assembly can create instances.
        /// </summary>
        private readonly Asn1StreamParser _parser;
        public IAsn1Convertible ReadObjectVariant1()
        {
            // Nothing is cached in this object. The call goes straight to the stream parser and
            // returns its result unchanged.
            return _parser.ReadObject();
        }

        public IAsn1Convertible ReadObjectVariant2()
        {
            return _parser.ReadObject();
        }

        public IAsn1Convertible ReadObjectVariant3()
        {
            return _parser.ReadObject();
        }

        public IAsn1Convertible ReadObjectVariant4()
        {
            return _parser.ReadObject();
        }

        public IAsn1Convertible ReadObjectVariant5()
        {
            return _parser.ReadObject();
        }

        public Asn1Object ToAsn1ObjectVariant1()
        {
            return new DerSequence(_parser.ReadVector());
        }

        public IAsn1Convertible ReadObjectVariant6()
        {
            return _parser.ReadObject();
        }

        public Asn1Object ToAsn1ObjectVariant2()
        {
            return new DerSequence(_parser.ReadVector());
        }

        public IAsn1Convertible ReadObjectVariant7()
        {
            return _parser.ReadObject();
        }

        public Asn1Object ToAsn1ObjectVariant3()
        {
            return new DerSequence(_parser.ReadVector());
        }

        public Asn1Object ToAsn1ObjectVariant4()
        {
            return new DerSequence(_parser.ReadVector());
        }

        internal DerSequenceParser(
            Asn1StreamParser
                parser)
        {
            // The parser is stored without a null check. A null parser fails later, when a read or
            // convert method first dereferences it.
            _parser = parser;
        }

        public Asn1Object ToAsn1Object()
        {
            // Builds the sequence from the vector the stream parser reads at this moment. If
            // ReadObject calls came first, this works on whatever the parser still yields.
            return new DerSequence(_parser.ReadVector());
        }

        public Asn1Object ToAsn1ObjectVariant5()
        {
            return new DerSequence(_parser.ReadVector());
        }

        public IAsn1Convertible ReadObjectVariant8()
        {
            return _parser.ReadObject();
        }

        public Asn1Object ToAsn1ObjectVariant6()
        {
            return new DerSequence(_parser.ReadVector());
        }

        public Asn1Object ToAsn1ObjectVariant7()
        {
            return new DerSequence(_parser.ReadVector());
        }

        public IAsn1Convertible ReadObjectVariant9()
        {
            return _parser.ReadObject();
        }

        public Asn1Object ToAsn1ObjectVariant8()
        {
            return new DerSequence(_parser.ReadVector());
        }

        public Asn1Object ToAsn1ObjectVariant9()
        {
            return new DerSequence(_parser.ReadVector());
        }

        public Asn1Object ToAsn1ObjectVariant10()
        {
            return new DerSequence(_parser.ReadVector());
        }

        public Asn1Object ToAsn1ObjectVariant11()
        {
            return new DerSequence(_parser.ReadVector());
        }

        /// <summary>
        /// Each call forwards to the shared stream parser and returns its result as is.
        /// Interleaving this with ToAsn1Object changes what each of them receives.
        /// </summary>
        public IAsn1Convertible ReadObject()
        {
            return _parser.ReadObject();
        }

        public IAsn1Convertible ReadObjectVariant10()
        {
            return _parser.ReadObject();
        }

        public Asn1Object ToAsn1ObjectVariant12()
        {
            return new DerSequence(_parser.ReadVector());
        }

        public Asn1Object ToAsn1ObjectVariant13()
        {
            return new DerSequence(_parser.ReadVector());
        }
    }
}
