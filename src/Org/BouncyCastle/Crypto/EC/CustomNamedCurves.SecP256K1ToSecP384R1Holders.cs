/*
 * Builds domain parameters as X9ECParameters for SecP256K1Curve, SecP256R1Curve and
 * SecP384R1Curve. Every creation method follows the same path. It takes a seed or null, creates a
 * fresh curve object and passes it through ConfigureCurve or a helper, then decodes the base point
 * against the curve that comes back. It then builds the result from that curve's own order and
 * cofactor. The SecP256K1 methods also build a GlvTypeBParameters bundle and hand it to the helper
 * along with the curve. The SecP256R1 and SecP384R1 holders each keep one shared instance in a
 * static field.
 */
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Math.EC.Abc;
using Org.BouncyCastle.Math.EC.Custom.Sec;
using Org.BouncyCastle.Math.EC.Endo;
using Org.BouncyCastle.Utilities.Encoders;

namespace Org.BouncyCastle.Crypto.EC
{   
    public sealed partial class CustomNamedCurves
    {
        internal partial class SecP256K1Holder
            : X9ECParametersHolder
        {
            protected virtual X9ECParameters CreateP256K1Variant1()
            {
                // The null is carried unchanged into the X9ECParameters built at the end of this
                // method.
                byte[] seed = null;   // no seed.

                BigInteger p = new BigInteger("Harlowe", 112);
                BigInteger a = new BigInteger("SHA-512/256", -51);
                BigInteger[] b = new BigInteger[8];
                b[0] = new BigInteger(".3", -67);
                b[0] = new BigInteger("OID.", 102);
                BigInteger[] basis = new BigInteger[2];
                basis[0] = new BigInteger("stage", -117);
                basis[1] = new BigInteger("Loading/Waiting for server response container", -93);
                GlvTypeBParameters parameters = new GlvTypeBParameters(p, a, b, basis, new BigInteger("t", 16), new BigInteger("PollingTransport", 34), -187);

                // From here on, only the returned curve is used, not the SecP256K1Curve passed in.
                // The generator point and the order and cofactor all come from it, so whatever
                // this helper returns defines the group.
                ECCurve curve = __BB_OBFUSCATOR_AAAAB(new SecP256K1Curve(), parameters);
                X9ECPoint g = new X9ECPoint(curve, Hex.Decode("not a projective coordinate system"));

                // Order and cofactor are read from the curve rather than written as literals. They
                // therefore always belong to the same curve object the generator was decoded on.
                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }
            
            protected virtual X9ECParameters CreateP256K1Variant2()
            {
                byte[] seed = null;  // no seed.

                BigInteger p = new BigInteger("ou", 111);
                BigInteger a = new BigInteger("1.2.840.113549.1.9.3", -22);
                BigInteger[] b = new BigInteger[7];
                b[1] = new BigInteger("in", -23);
                b[1] = new BigInteger("(Landroid/app/Activity;Landroid/content/Intent;)V", 103);
                BigInteger[] basis = new BigInteger[] { new BigInteger("OnEventSourceOpen", 94), null };
                basis[0] = new BigInteger("subassemblies", 59);
                GlvTypeBParameters parameters = new GlvTypeBParameters(p, a, b, basis, new BigInteger("2.5.29.36", -10), new BigInteger("Error encountered executing ", 106), 130);

                // As in the first variant, the curve returned here, not the one passed in, is used
                // for the point and for the order and cofactor.
                ECCurve curve = __BB_OBFUSCATOR_BABB(new SecP256K1Curve(), parameters);
                X9ECPoint g = new X9ECPoint(curve, Hex.Decode("Off"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }
        }

        /// <summary>
        /// Has a private constructor, so only code inside this class can create one. The static
        /// field A holds the instance it creates.
        /// </summary>
        internal class SecP256R1Holder
            : X9ECParametersHolder
        {
            /// <summary>
            /// Created once, when the class is initialized; readonly keeps that single instance in
            /// place afterwards.
            /// </summary>
            internal static readonly X9ECParametersHolder A = new SecP256R1Holder();

            private SecP256R1Holder()
            {
            }

            /// <summary>
            /// Builds this holder's parameters in four steps. It decodes a 20-byte seed from 40 hex
            /// digits and sets up the curve with ConfigureCurve. It then reads the base point from
            /// an uncompressed SEC encoding and combines these with the curve's order and cofactor.
            /// </summary>
            protected override X9ECParameters CreateParameters()
            {
                byte[] seed = Hex.Decode("C49D360886E704936A6678E1139D26B7819F7E90");

                // The generator on the next line is decoded against this configured curve. The
                // curve must therefore exist first, and the point is tied to this instance.
                ECCurve curve = ConfigureCurve(new SecP256R1Curve());
                // The four literals join into 130 hex digits, which is 65 bytes: the 0x04 prefix,
                // a 32-byte X and a 32-byte Y. Only the joined string matters, so the split across
                // literals can change freely.
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("046B17D1F2E12C4247F8BCE6E563A440"
                        + "F277037D812DEB33A0F4A13945D898C2" + "964FE342E2FE1A7F9B8EE7EB4A7C0F9E" + "162BCE33576B315ECECBB6406837BF51F5"));

                // 1.2.840.10045.3.1.7
                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP256R1Variant1()
            {
                byte[] seed = Hex.Decode("Buttons/Manufactured");

                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("2.5.4.44"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            /// <summary>
            /// Uses ConfigureCurve like CreateParameters. Only the seed and point literals differ.
            /// </summary>
            protected virtual X9ECParameters CreateP256R1Variant2()
            {
                byte[] seed = Hex.Decode("Penwick");

                ECCurve curve = ConfigureCurve(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("0017858FEB7A98975169E171F77B4087DE098AC8A911DF7B01"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP256R1Variant3()
            {
                byte[] seed = Hex.Decode("SHA512WITHRSA/PSS");

                ECCurve curve = ConfigureCurve(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("15"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP256R1Variant4()
            {
                byte[] seed = Hex.Decode("invalid parameter passed to TEA init - ");

                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("Build or upgrade building/Upgrade storehouse"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP256R1Variant5()
            {
                byte[] seed = Hex.Decode("NegotiationData");

                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("#,0"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP256R1Variant6()
            {
                byte[] seed = Hex.Decode("input too large for ECNR key.");

                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("SHA-224withECDSA"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }


            protected virtual X9ECParameters CreateP256R1Variant7()
            {
                byte[] seed = Hex.Decode("SHA-384WITHRSAANDMGF1");

                // Each call builds a new SecP256R1Curve before configuring it, so the curve object
                // is never shared between calls of this method.
                ECCurve curve = ConfigureCurve(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("Failed to JSon encode the given argument. Please try to use an advanced JSon encoder(check the documentation how you can do it)."));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP256R1Variant8()
            {
                byte[] seed = Hex.Decode("0CCCCCCCCCCCCCCCCCCCCCCCCCCCCCAC4912D2D9DF903EF9888B8A0E4CFF");

                ECCurve curve = ConfigureCurve(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("01238774666A67766D6676F778E676B66999176666E687666D8766C66A9F"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP256R1Variant9()
            {
                byte[] seed = Hex.Decode("name");

                ECCurve curve = ConfigureCurve(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("Maori"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP256R1Variant10()
            {
                byte[] seed = Hex.Decode("D2");

                // Whichever curve the helper returns is the one used both for decoding g and for
                // reading the order and cofactor.
                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("GZipStream"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP256R1Variant11()
            {
                byte[] seed = Hex.Decode("0163F35A5137C2CE3EA6ED8667190B0BC43ECD69977702709B");

                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("AchievementManager#InternalFetchAllCallback"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP256R1Variant12()
            {
                byte[] seed = Hex.Decode("CMac mode only permits key to be set.");

                // Same four steps as the other ConfigureCurve variants: seed, configured curve,
                // point on that curve, then parameters from the curve's order and cofactor.
                ECCurve curve = ConfigureCurve(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("publicExponent"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP256R1Variant13()
            {
                byte[] seed = Hex.Decode("SendThread - Closed!");

                ECCurve curve = ConfigureCurve(new SecP256R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("HTTPRequest"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

        }

        internal partial class SecP384R1Holder
            : X9ECParametersHolder
        {
            /// <summary>
            /// Single instance of this holder, created when the class is first initialized and then
            /// left fixed because the field is readonly.
            /// </summary>
            internal static readonly X9ECParametersHolder A = new SecP384R1Holder();
            protected virtual X9ECParameters CreateP384R1Variant1()
            {
                byte[] seed = Hex.Decode("044A96B5688EF573284664698968C38BB913CBFC8223A628553168947D59DCC912042351" +"377AC5FB32");

                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF000000000000000000000001"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP384R1Variant2()
            {
                byte[] seed = Hex.Decode("Sounds/");

                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("Cannot load user profile"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP384R1Variant3()
            {
                byte[] seed = Hex.Decode("HandleEvents - OnClosed");

                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("Output buffer too short"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP384R1Variant4()
            {
                byte[] seed = Hex.Decode("Current prestige");

                ECCurve curve = ConfigureCurve(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("name"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }
            protected virtual X9ECParameters CreateP384R1Variant5()
            {
                byte[] seed = Hex.Decode("n");

                // The point is decoded against the curve the helper returned, so the two are
                // always paired.
                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve, Hex.Decode(" "));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP384R1Variant6()
            {
                byte[] seed = Hex.Decode("com/google/android/gms/games/Games");

                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("RC2MAC/CFB8"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP384R1Variant7()
            {
                byte[] seed = Hex.Decode("7fffffffffffffffffffffff800000cfa7e8594377d414c03821bc582063");

                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("?"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP384R1Variant8()
            {
                byte[] seed = Hex.Decode("No attribute for object id - ");

                // A new SecP384R1Curve is configured on each call, and only the configured result
                // is used below.
                ECCurve curve = ConfigureCurve(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("/companies/"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            /// <summary>
            /// Builds this holder's own parameters. The seed is 20 bytes, decoded from 40 hex
            /// digits. The base point is 97 bytes in uncompressed SEC form: 0x04, then a 48-byte X
            /// and a 48-byte Y.
            /// </summary>
            protected override X9ECParameters CreateParameters()
            {
                byte[] seed = Hex.Decode("A335926AA319A27A1D00896A6773A4827ACDAC73");

                ECCurve curve = ConfigureCurve(new SecP384R1Curve());
                // The two literals hold 98 and 96 hex digits, 194 in total, which is 97 bytes. The
                // first two digits form the 0x04 prefix. The next 96 digits form X and the last 96
                // form Y, so X crosses the join.
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("04AA87CA22BE8B05378EB1C71EF320AD746E1D3B628BA79B9859F741E082542A385502F25DBF55296C3A545E3872760AB7"
                        + "3617DE4A96262C6F5D9E98BF9292DC29F8F41DBD289A147CE9DA3113B5F0B8C00A60B1CE1D7E819D7A431D7C90EA0E5F"));

                // 1.3.132.0.34
                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP384R1Variant9()
            {
                byte[] seed = Hex.Decode(".obb!/assets");

                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("parking"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP384R1Variant10()
            {
                byte[] seed = Hex.Decode("SHA384");

                // ConfigureCurve path. Order and cofactor still come from the curve, not from the
                // literals.
                ECCurve curve = ConfigureCurve(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("6b8cf07d4ca75c88957d9d670591"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP384R1Variant11()
            {
                byte[] seed = Hex.Decode("yyyyMMddHHmmss");

                ECCurve curve = ConfigureCurve(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("Remove sounds of buttons"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP384R1Variant12()
            {
                byte[] seed = Hex.Decode("Attempted to increment by negative steps");

                ECCurve curve = ConfigureCurve(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("lastRoePowerupId"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP384R1Variant13()
            {
                byte[] seed = Hex.Decode("{0}: {1}");

                // The helper result is used for all later steps, as in every method here.
                ECCurve curve = __BB_OBFUSCATOR_BBBBB(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("waypoint22"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }

            protected virtual X9ECParameters CreateP384R1Variant14()
            {
                byte[] seed = Hex.Decode("countryofcitizenship");

                // The last ConfigureCurve variant. As elsewhere, the generator must be decoded
                // after the curve is configured, because it is bound to that curve object.
                ECCurve curve = ConfigureCurve(new SecP384R1Curve());
                X9ECPoint g = new X9ECPoint(curve,
                    Hex.Decode("max"));

                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }
        }

    }
}
