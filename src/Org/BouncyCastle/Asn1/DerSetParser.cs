/*
 * Reads the members of a DER set from one Asn1StreamParser, either one at a time through the
 * ReadObject methods or all at once as a DerSet. The conversion methods differ only in the flag
 * they pass to the DerSet constructor. ToAsn1ObjectVariant1 passes true, so Sort runs; the others
 * pass false and keep the order as read.
 */
namespace Org.BouncyCastle.Asn1
{
    public class DerSetParser
        : Asn1SetParser, IAsn1Convertible
    {
        /// <summary>
        /// Every method uses this one parser, so the order of calls decides which elements each
        /// method sees.
        /// </summary>
        private readonly Asn1StreamParser _parser;

        public IAsn1Convertible ReadObjectVariant1()
        {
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

        public Asn1Object ToAsn1ObjectVariant1()
        {
            // Passing true makes the DerSet constructor run Sort over the elements read.
            return new DerSet(_parser.ReadVector(), true);
        }

        public IAsn1Convertible ReadObjectVariant4()
        {
            return _parser.ReadObject();
        }

        public Asn1Object ToAsn1ObjectVariant2()
        {
            return new DerSet(_parser.ReadVector(), false);
        }

        public Asn1Object ToAsn1ObjectVariant3()
        {
            return new DerSet(_parser.ReadVector(), false);
        }

        public Asn1Object ToAsn1ObjectVariant4()
        {
            return new DerSet(_parser.ReadVector(), false);
        }

        public IAsn1Convertible ReadObjectVariant5()
        {
            return _parser.ReadObject();
        }

        public IAsn1Convertible ReadObject()
        {
            return _parser.ReadObject();
        }

        public IAsn1Convertible ReadObjectVariant6()
        {
            return _parser.ReadObject();
        }

        public Asn1Object ToAsn1Object()
        {
            // Passing false builds the set in the order the elements were read, with no Sort pass.
            return new DerSet(_parser.ReadVector(), false);
        }

        public IAsn1Convertible ReadObjectVariant7()
        {
            return _parser.ReadObject();
        }

        public IAsn1Convertible ReadObjectVariant8()
        {
            return _parser.ReadObject();
        }

        public Asn1Object ToAsn1ObjectVariant5()
        {
            return new DerSet(_parser.ReadVector(), false);
        }

        public IAsn1Convertible ReadObjectVariant9()
        {
            return _parser.ReadObject();
        }

        public IAsn1Convertible ReadObjectVariant10()
        {
            return _parser.ReadObject();
        }

        internal DerSetParser(
            Asn1StreamParser
                parser)
        {
            // The parser is stored without a null check, so a null parser fails on first use.
            _parser = parser;
        }
    }
}
