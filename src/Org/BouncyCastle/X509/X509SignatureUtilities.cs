/*
 * Builds a readable signature algorithm name from an X.509 AlgorithmIdentifier. GetSignatureName
 * reads the parameters only for RSASSA-PSS and ECDSA-with-SHA2 identifiers. It takes the digest
 * OID from those parameters, turns it into a short name through GetDigestAlgName, and appends a
 * suffix for the scheme. Every other case returns the algorithm's dotted OID string.
 */
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Oiw;
using Org.BouncyCastle.Asn1.CryptoPro;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.X509
{
    internal class X509SignatureUtilities
    {
        /// <summary>
        /// Shared sentinel: parameters equal to DER NULL are treated the same as null, meaning no
        /// parameters.
        /// </summary>
        private static readonly Asn1Null derNull = DerNull.Instance;

        internal static string GetSignatureName(
            AlgorithmIdentifier sigAlgID)
        {
            Asn1Encodable asn1Params = sigAlgID.Parameters;

            // With absent or NULL parameters no digest can be read, so even PSS and ECDSA
            // identifiers fall through to the plain OID at the end.
            if (asn1Params != null && !derNull.Equals(asn1Params))
            {
                if (sigAlgID.Algorithm.Equals(PkcsObjectIdentifiers.IdRsassaPss))
                {
                    RsassaPssParameters rsaParams = RsassaPssParameters.GetInstance(asn1Params);
                    // Example: PSS parameters whose hash algorithm is id-sha256 yield
                    // "SHA256withRSAandMGF1".
                    return GetDigestAlgName(rsaParams.HashAlgorithm.Algorithm) + "withRSAandMGF1";
                }
                else if (sigAlgID.Algorithm.Equals(X9ObjectIdentifiers.ECDsaWithSha2))
                {
                    Asn1Sequence ecDsaParams = Asn1Sequence.GetInstance(asn1Params);
                    // The first element of the parameter sequence is taken as the digest OID; the
                    // cast throws if that element is not an OID.
                    return GetDigestAlgName((DerObjectIdentifier)ecDsaParams[0]) + "withECDSA";
                }
            }

            // Returns the dotted numeric OID, not a friendly name, for every identifier not
            // handled above.
            return sigAlgID.Algorithm.Id;
        }

        private static string GetDigestAlgName(
            DerObjectIdentifier digestAlgOid)
        {
            if (PkcsObjectIdentifiers.MD5.Equals(digestAlgOid))
            {
                return "MD5";
            }
            else if (OiwObjectIdentifiers.IdSha1.Equals(digestAlgOid))
            {
                return "SHA1";
            }
            else if (NistObjectIdentifiers.IdSha224.Equals(digestAlgOid))
            {
                return "SHA224";
            }
            else if (NistObjectIdentifiers.IdSha256.Equals(digestAlgOid))
            {
                return "SHA256";
            }
            else if (NistObjectIdentifiers.IdSha384.Equals(digestAlgOid))
            {
                return "SHA384";
            }
            else if (NistObjectIdentifiers.IdSha512.Equals(digestAlgOid))
            {
                return "SHA512";
            }
            else if (TeleTrusTObjectIdentifiers.RipeMD128.Equals(digestAlgOid))
            {
                return "RIPEMD128";
            }
            else if (TeleTrusTObjectIdentifiers.RipeMD160.Equals(digestAlgOid))
            {
                return "RIPEMD160";
            }
            else if (TeleTrusTObjectIdentifiers.RipeMD256.Equals(digestAlgOid))
            {
                return "RIPEMD256";
            }
            else if (CryptoProObjectIdentifiers.GostR3411.Equals(digestAlgOid))
            {
                return "GOST3411";
            }
            // An unrecognised digest keeps its dotted OID, so the caller produces a name such as
            // "<oid>withECDSA".
            return digestAlgOid.Id;
        }

        internal static void SetSignatureParameters(
            ISigner signature,
            Asn1Encodable asn1Params)
        {
            if (asn1Params != null && !derNull.Equals(asn1Params))
            {
            }
        }
    }
}
