/*
 * Checks several BouncyCastle primitives against values worked out by hand: TBC block padding,
 * basic Diffie-Hellman agreement, Base64, exact DER encodings of strings, sets and tagged objects,
 * lazy ASN.1 sequence parsing, and the random nonce generator used for DSA. The tests share no
 * state and need no setup.
 */
using System.Collections.Generic;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto.Agreement;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Xunit;

namespace Tests
{
    public class BouncyCastleTests
    {
        [Fact]
        public void TbcPaddingPadsWithTheInverseOfTheLastDataBitAndCountsIt()
        {
            TbcPadding padding = new TbcPadding();
            byte[] block = { 7, 9, 4, 0, 0, 0, 0, 0 };
            // TBC pads with the inverse of the last data byte's lowest bit: 4 ends in bit 0, so
            // the five bytes after index 3 become 0xff and AddPadding returns 8 - 3 = 5.
            Assert.Equal(5, padding.AddPadding(block, 3));
            Assert.Equal(new byte[] { 7, 9, 4, 0xff, 0xff, 0xff, 0xff, 0xff }, block);
            // PadCount counts the trailing run of bytes equal to the last byte, here the five
            // 0xff.
            Assert.Equal(5, padding.PadCount(block));

            byte[] odd = { 3, 0, 0, 0 };
            // The data byte 3 ends in bit 1, so the padding is 0x00 and the array looks unchanged;
            // the count is 4 - 1 = 3.
            Assert.Equal(3, padding.AddPadding(odd, 1));
            Assert.Equal(new byte[] { 3, 0, 0, 0 }, odd);
            Assert.Equal(3, padding.PadCount(odd));
        }

        [Fact]
        public void DHBasicAgreementGivesBothPartiesTheSameSecret()
        {
            // p = 2^127 - 1 is prime; the numbers are built with System.Numerics and passed over
            // as decimal strings, so the expected results come from a second big-integer library.
            System.Numerics.BigInteger p = System.Numerics.BigInteger.Pow(2, 127) - 1, g = 3, a = 123456789, b = 987654321;
            DHParameters parameters = new DHParameters(new BigInteger(p.ToString()), new BigInteger(g.ToString()));
            // A public key is g^x mod p for the private exponent x.
            DHPublicKeyParameters PublicKey(System.Numerics.BigInteger x) => new DHPublicKeyParameters(new BigInteger(System.Numerics.BigInteger.ModPow(g, x, p).ToString()), parameters);

            DHBasicAgreement alice = new DHBasicAgreement();
            alice.Init(new DHPrivateKeyParameters(new BigInteger(a.ToString()), parameters));
            DHBasicAgreement bob = new DHBasicAgreement();
            // Bob's private key arrives wrapped in ParametersWithRandom; the agreement must unwrap
            // it and still match Alice's.
            bob.Init(new ParametersWithRandom(new DHPrivateKeyParameters(new BigInteger(b.ToString()), parameters), new SecureRandom()));

            BigInteger secret = alice.CalculateAgreement(PublicKey(b));
            Assert.Equal(secret, bob.CalculateAgreement(PublicKey(a)));
            // Both sides compute (g^b)^a = (g^a)^b = g^(ab) mod p.
            Assert.Equal(System.Numerics.BigInteger.ModPow(g, a * b, p).ToString(), secret.ToString());
            // The field size is the byte length of p: 127 bits round up to 16 bytes.
            Assert.Equal(16, alice.GetFieldSize());
        }

        [Fact]
        public void Base64RoundTrips()
        {
            byte[] data = Encoding.ASCII.GetBytes("factory line 7");
            // 14 input bytes make four full 3-byte groups plus 2 left over, so 20 characters
            // ending in one '=' pad.
            Assert.Equal("ZmFjdG9yeSBsaW5lIDc=", Encoding.ASCII.GetString(Base64.Encode(data)));
            Assert.Equal(data, Base64.Decode(Base64.Encode(data)));
            Assert.Equal(data, Base64.Decode(Base64.ToBase64String(data)));
        }

        [Fact]
        public void DerEncodingsAreExact()
        {
            // Each encoding is tag, length, contents: 0x14 marks T61String, 0x1A VisibleString,
            // and the contents are the ASCII bytes.
            Assert.Equal(new byte[] { 0x14, 0x02, 0x68, 0x69 }, new DerT61String("hi").GetDerEncoded());
            Assert.Equal(new byte[] { 0x1A, 0x01, 0x41 }, new DerVisibleString("A").GetDerEncoded());
            // DER sorts SET members by their encodings, so "a" (0x61) comes before "b" although
            // "b" was passed first; 0x31 is a constructed SET with 6 content bytes.
            Assert.Equal(new byte[] { 0x31, 0x06, 0x14, 0x01, 0x61, 0x14, 0x01, 0x62 }, new DerSet(new DerT61String("b"), new DerT61String("a")).GetDerEncoded());
            // Tagging is explicit by default: 0xA1 is constructed context tag 1 around the whole
            // inner encoding.
            Assert.Equal(new byte[] { 0xA1, 0x04, 0x14, 0x02, 0x68, 0x69 }, new DerTaggedObject(1, new DerT61String("hi")).GetDerEncoded());
            // With explicit set to false the tag is implicit: primitive 0x82 replaces the T61 tag
            // and keeps its contents.
            Assert.Equal(new byte[] { 0x82, 0x02, 0x68, 0x69 }, new DerTaggedObject(false, 2, new DerT61String("hi")).GetDerEncoded());
            // A tagged object with no inner object encodes as an empty constructed tag 3.
            Assert.Equal(new byte[] { 0xA3, 0x00 }, new DerTaggedObject(3).GetDerEncoded());
        }

        [Fact]
        public void LazyAsn1InputStreamReadsASequenceBackOnDemand()
        {
            Assert.Equal("1.2.840.113549.1.1.1", ((DerObjectIdentifier)((Asn1Sequence)new LazyAsn1InputStream(
                new DerSequence(new DerObjectIdentifier("1.2.840.113549.1.1.1"), DerNull.Instance).GetDerEncoded()).ReadObject())[0]).Id);
            byte[] encoded = new DerSequence(new DerT61String("hi"), new DerVisibleString("A")).GetDerEncoded();
            Asn1Sequence sequence = (Asn1Sequence)new LazyAsn1InputStream(encoded).ReadObject();
            // The lazily read sequence re-encodes to the exact input bytes, and Count and indexing
            // still reach its elements.
            Assert.Equal(encoded, sequence.GetDerEncoded());
            Assert.Equal(2, sequence.Count);
            Assert.Equal("A", ((DerVisibleString)sequence[1]).GetString());
        }

        [Fact]
        public void RandomDsaKCalculatorStaysWithinOneToOrderMinusOne()
        {
            RandomDsaKCalculator calculator = new RandomDsaKCalculator();
            // 0x61 is 97, so every k must lie between 1 and 96; SignValue 1 rules out zero and
            // negatives.
            BigInteger order = new BigInteger("61", 16);
            calculator.Init(order, new SecureRandom());
            HashSet<string> seen = new HashSet<string>();
            for (int i = 0; i < 200; i++)
            {
                BigInteger k = calculator.NextK();
                Assert.Equal(1, k.SignValue);
                Assert.True(k.CompareTo(order) < 0);
                seen.Add(k.ToString());
            }
            Assert.False(calculator.IsDeterministic);
            // 200 draws over 96 values should give far more than 20 distinct ones; fewer would
            // mean a stuck or narrow generator.
            Assert.True(seen.Count > 20);
        }
    }
}
