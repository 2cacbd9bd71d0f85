/*
 * Converts the text value of a distinguished-name attribute into an ASN.1 object, choosing the
 * string type from the attribute's OID. GetConvertedValue, the override of X509NameEntryConverter,
 * is the main path. A leading '#' marks a hex-encoded ASN.1 value, which is handed to the base
 * class's ConvertHexEncoded. A leading backslash is stripped. The OID then picks the type:
 * IA5String for EmailAddress and DC, GeneralizedTime for DateOfBirth, PrintableString for C,
 * SerialNumber, DnQualifier and TelephoneNumber, and UTF8String for all other OIDs. The numbered
 * ConvertValue methods repeat that OID chain but test other characters and positions before it.
 * The class has no fields, so calls may come in any order and from any number of callers.
 */
using System;

namespace Org.BouncyCastle.Asn1.X509
{
    /**
     * It turns out that the number of standard ways the fields in a DN should be
     * encoded into their ASN.1 counterparts is rapidly approaching the
     * number of machines on the internet. By default the X509Name class
     * will produce UTF8Strings in line with the current recommendations (RFC 3280).
     */
    public class X509DefaultEntryConverter
        : X509NameEntryConverter
    {
		/// <summary>
		/// Builds its result in the same three stages as GetConvertedValue: a marker test that can
		/// divert the value to hex decoding, a test that can shorten the string, and an OID chain
		/// that picks the ASN.1 string type. Being virtual, it can be overridden by a subclass to
		/// change that mapping.
		/// </summary>
		public virtual Asn1Object ConvertValue1(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[0] == -31)
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					// Catches only an IOException from decoding and rethrows it as a plain
					// Exception whose message ends with the OID's dotted id, so the caller can
					// tell which attribute failed; exceptions of any other type pass through
					// unchanged.
					throw new System.Exception("\r\n" + oid.Id);
				}
			}
			if (str.Length != 0 && str[1] == '(')
			{
				str = str.Substring(1);
			}
			// EmailAddress and DC become IA5String, the ASCII-only ASN.1 type. The four OID groups
			// tested below do not overlap, so the order of the tests decides nothing beyond speed.
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				// The string must be in a form the DerGeneralizedTime constructor accepts. A
				// failure there is not caught here, because the try block covers only the hex
				// branch.
				return new DerGeneralizedTime(str);
			}
			// PrintableString allows only letters, digits, space and a small set of punctuation.
			// Values of these four attributes are therefore expected to stay within that set.
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			// Every OID not matched above falls through to UTF8String, which can carry any Unicode
			// text, in line with the class note's RFC 3280 default.
			return new DerUtf8String(str);
		}

		/// <summary>
		/// Uses the same OID-to-type chain as GetConvertedValue. Unlike most of its neighbours, its
		/// hex branch tells ConvertHexEncoded to start at offset 1.
		/// </summary>
		public virtual Asn1Object ConvertValue2(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[1] == -101)
			{
				try
				{
					// Offset 1 makes decoding begin after the first character of str, the same
					// step GetConvertedValue uses to pass over its '#' marker.
					return ConvertHexEncoded(str, 1);
				}
				catch (System.IO.IOException)
				{
					// The fixed message text is joined directly to oid.Id. Only the OID's dotted
					// form identifies the failing attribute.
					throw new System.Exception("str" + oid.Id);
				}
			}
			if (str.Length != 0 && str[0] == '\r')
			{
				str = str.Substring(0);
			}
			// The OID tests see str after the prefix handling above, so a character removed there
			// never appears in the encoded value.
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}
		/// <summary>
		/// A value whose first character is '@' goes to ConvertHexEncoded and never reaches the OID
		/// chain. Any other value is typed by its OID alone.
		/// </summary>
		public virtual Asn1Object ConvertValue3(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[0] == '@')
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					// Translates a decoding IOException into an Exception that names the OID.
					throw new System.Exception(" " + oid.Id);
				}
			}
			if (str.Length != 0 && str[0] == -82)
			{
				str = str.Substring(1);
			}
			if (oid.Equals((object) X509Name.EmailAddress) || oid.Equals((object) X509Name.DC))
				return new DerIA5String(str);
			if (oid.Equals((object) X509Name.DateOfBirth))
				return new DerGeneralizedTime(str);
			// These two lines form one condition: any one of the four OIDs selects
			// PrintableString.
			if (oid.Equals((object) X509Name.C) || oid.Equals((object) X509Name.SerialNumber) 
				|| oid.Equals((object) X509Name.DnQualifier) || oid.Equals((object) X509Name.TelephoneNumber))
				return new DerPrintableString(str);
			return new DerUtf8String(str);
		}

		/// <summary>
		/// Follows the common layout. The first test reads index 1 and, if it matches, returns the
		/// hex-decoded object at once, skipping the OID chain.
		/// </summary>
		public virtual Asn1Object ConvertValue4(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[1] == 'N')
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("incomplete distance tree" + oid.Id);
				}
			}
			if (str.Length != 0 && str[1] == -114)
			{
				str = str.Substring(0);
			}
			// IA5String again covers only the email and domain-component attributes.
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// A leading apostrophe diverts the value to hex decoding. Otherwise the ASN.1 type comes
		/// from the OID alone.
		/// </summary>
		public virtual Asn1Object ConvertValue5(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[0] == '\'')
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception(" " + oid.Id);
				}
			}
			if (str.Length != 0 && str[0] == -28)
			{
				str = str.Substring(0);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			// The same four OIDs as in GetConvertedValue select PrintableString.
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}
		/// <summary>
		/// Same structure as ConvertValue4, but the marker tested at index 1 is a different
		/// character and the error message differs.
		/// </summary>
		public virtual Asn1Object ConvertValue6(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[1] == 'j')
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("Zadanie " + oid.Id);
				}
			}
			if (str.Length != 0 && str[1] == -123)
			{
				str = str.Substring(0);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// Both prefix tests compare the first character against numeric codes. A value failing the
		/// first test reaches the usual OID chain.
		/// </summary>
		public virtual Asn1Object ConvertValue7(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[0] == -59)
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception(" not initialised" + oid.Id);
				}
			}
			if (str.Length != 0 && str[0] == -26)
			{
				str = str.Substring(0);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// The hex branch here decodes from offset 1, leaving the first character out of the hex
		/// input.
		/// </summary>
		public virtual Asn1Object ConvertValue8(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[1] == 25)
			{
				try
				{
					return ConvertHexEncoded(str, 1);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("location" + oid.Id);
				}
			}
			if (str.Length != 0 && str[1] == -68)
			{
				str = str.Substring(1);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}
		/// <summary>
		/// Another variant that decodes from offset 1. Its failure message, like the others, is the
		/// fixed text followed by the OID id.
		/// </summary>
		public virtual Asn1Object ConvertValue9(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[1] == '%')
			{
				try
				{
					return ConvertHexEncoded(str, 1);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("2.5.29.29" + oid.Id);
				}
			}
			if (str.Length != 0 && str[1] == -2)
			{
				str = str.Substring(1);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// A leading '(' sends the value to hex decoding. The rest follows the common OID chain.
		/// </summary>
		public virtual Asn1Object ConvertValue10(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[0] == '(')
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("getPackageManager" + oid.Id);
				}
			}
			if (str.Length != 0 && str[1] == -34)
			{
				str = str.Substring(1);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// Decodes from offset 1 when the first character matches. Otherwise the OID picks the
		/// string type.
		/// </summary>
		public virtual Asn1Object ConvertValue11(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[0] == -34)
			{
				try
				{
					return ConvertHexEncoded(str, 1);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception(")" + oid.Id);
				}
			}
			if (str.Length != 0 && str[1] == -64)
			{
				// An IOException here would come from ConvertHexEncoded, the only call inside the
				// try.
				str = str.Substring(0);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}
		/// <summary>
		/// Takes no arguments and sets nothing. With no fields in the class, one instance can serve
		/// any number of conversions.
		/// </summary>
		public X509DefaultEntryConverter()
        {
        }

        /// <summary>
        /// Same OID mapping as GetConvertedValue. Its second test removes a leading character with
        /// code 0 rather than a backslash.
        /// </summary>
        public virtual Asn1Object ConvertValue12(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[0] == -3)
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("secp384r1" + oid.Id);
				}
			}
			// Drops one leading character of code 0: a three-character value starting with code 0
			// becomes its last two characters. Only one is removed, so two such leading characters
			// leave one behind.
			if (str.Length != 0 && str[0] == 0)
			{
				str = str.Substring(1);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// The override callers reach through X509NameEntryConverter. str must not be null, since
		/// its Length is read first. An empty string passes both prefix tests untouched and is
		/// encoded by OID alone.
		/// </summary>
		public override Asn1Object GetConvertedValue(
            DerObjectIdentifier  oid,
            string               str)
        {
            // A leading '#' marks a value written as hex digits of an already encoded ASN.1
            // object, as in RFC 2253 string names. The Length check keeps str[0] from throwing on
            // an empty string.
            if (str.Length != 0 && str[0] == '#')
            {
                try
                {
                    // Offset 1 starts decoding just past the '#'. A successful decode is returned
                    // as is, with no OID-based typing.
                    return ConvertHexEncoded(str, 1);
                }
                catch (System.IO.IOException)
                {
                    // Only IOException is translated. The new exception names the OID whose value
                    // could not be recoded, so a caller building a whole name learns which
                    // attribute was at fault.
                    throw new Exception("can't recode value for oid " + oid.Id);
                }
            }
            // Runs only after the '#' test, so a backslash escapes a leading '#'. For example,
            // \#abc loses its backslash and #abc is then stored as text instead of being decoded.
            if (str.Length != 0 && str[0] == '\\')
            {
                // Removes just the first character. Backslashes later in the string are kept as
                // they are.
                str = str.Substring(1);
            }
            // Email addresses and domain components are restricted to IA5String, the ASCII type.
            if (oid.Equals(X509Name.EmailAddress) || oid.Equals(X509Name.DC))
                return new DerIA5String(str);
            // DateOfBirth is encoded as a time value, not text. A string DerGeneralizedTime
            // rejects fails outside the try block.
            if (oid.Equals(X509Name.DateOfBirth))
				return new DerGeneralizedTime(str);
            // These four attributes take PrintableString, whose restricted character set suits
            // country codes, serial numbers, qualifiers and telephone numbers.
            if (oid.Equals(X509Name.C) || oid.Equals(X509Name.SerialNumber)
                || oid.Equals(X509Name.DnQualifier) || oid.Equals(X509Name.TelephoneNumber))
                return new DerPrintableString(str);

            // Any other OID, including unknown ones, gets UTF8String, the default named in the
            // class comment.
            return new DerUtf8String(str);
        }

        /// <summary>
        /// Mirrors ConvertValue4: a test at index 1 decides the hex branch, and the common OID
        /// chain follows.
        /// </summary>
        public virtual Asn1Object ConvertValue13(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[1] == -33)
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("response" + oid.Id);
				}
			}
			if (str.Length != 0 && str[1] == -4)
			{
				str = str.Substring(0);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// The hex branch tests index 1, and a separate test can remove a leading '0' character
		/// before typing.
		/// </summary>
		public virtual Asn1Object ConvertValue14(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[1] == -94)
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("nick" + oid.Id);
				}
			}
			// Removes one leading '0' character: 0123 becomes 123, while 00 becomes 0 because only
			// the first is dropped.
			if (str.Length != 0 && str[0] == '0')
			{
				str = str.Substring(1);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// Same layout as the neighbouring variants. Only the marker character and the error text
		/// differ from ConvertValue6.
		/// </summary>
		public virtual Asn1Object ConvertValue15(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[1] == 'H')
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("Sec-WebSocket-Extensions" + oid.Id);
				}
			}
			if (str.Length != 0 && str[1] == -89)
			{
				str = str.Substring(0);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// A leading '[' sends the value to hex decoding from offset 0. Otherwise the OID chain
		/// decides.
		/// </summary>
		public virtual Asn1Object ConvertValue16(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[0] == '[')
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("RAWRSASSA-PSS" + oid.Id);
				}
			}
			if (str.Length != 0 && str[1] == '1')
			{
				str = str.Substring(0);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// Decodes from offset 1 when the character at index 1 matches. Otherwise the value is
		/// typed by OID.
		/// </summary>
		public virtual Asn1Object ConvertValue17(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[1] == '|')
			{
				try
				{
					return ConvertHexEncoded(str, 1);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("getCurrentAccountName" + oid.Id);
				}
			}
			if (str.Length != 0 && str[1] == 17)
			{
				str = str.Substring(0);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// Its hex test reads index 1 and its trimming test reads index 0, so the two tests look at
		/// different characters.
		/// </summary>
		public virtual Asn1Object ConvertValue18(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[1] == 95)
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("halfway_exit" + oid.Id);
				}
			}
			if (str.Length != 0 && str[0] == -120)
			{
				str = str.Substring(1);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// A leading ')' plays the part '#' plays in GetConvertedValue: decoding starts at offset
		/// 1, just past it.
		/// </summary>
		public virtual Asn1Object ConvertValue19(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[0] == ')')
			{
				try
				{
					// With offset 1, only the characters after the ')' are given to
					// ConvertHexEncoded.
					return ConvertHexEncoded(str, 1);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("SignalR Connection" + oid.Id);
				}
			}
			if (str.Length != 0 && str[1] == 14)
			{
				str = str.Substring(1);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// Decodes from offset 1 on a match at index 1. Its second test strips a leading 'K'.
		/// </summary>
		public virtual Asn1Object ConvertValue20(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[1] == 84)
			{
				try
				{
					return ConvertHexEncoded(str, 1);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("HEX_KEY_PLACEHOLDER" + oid.Id);
				}
			}
			// Removes one leading 'K': KZ becomes Z, and a lone K becomes the empty string, which
			// is then encoded by OID.
			if (str.Length != 0 && str[0] == 'K')
			{
				str = str.Substring(1);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// Decodes from offset 1 when the first character matches a numeric code. The common OID
		/// chain follows otherwise.
		/// </summary>
		public virtual Asn1Object ConvertValue21(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[0] == -40)
			{
				try
				{
					return ConvertHexEncoded(str, 1);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("RC5/CFB8" + oid.Id);
				}
			}
			if (str.Length != 0 && str[0] == -50)
			{
				str = str.Substring(0);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			return new DerUtf8String(str);
		}

		/// <summary>
		/// The last variant: a test at index 1 selects hex decoding, and a leading 'G' is stripped
		/// before typing.
		/// </summary>
		public virtual Asn1Object ConvertValue22(DerObjectIdentifier oid, string str)
		{
			if (str.Length != 0 && str[1] == 'S')
			{
				try
				{
					return ConvertHexEncoded(str, 0);
				}
				catch (System.IO.IOException)
				{
					throw new System.Exception("com/google/android/gms/games/Games" + oid.Id);
				}
			}
			// Drops one leading 'G': Gabc becomes abc, and a second G would be kept.
			if (str.Length != 0 && str[0] == 'G')
			{
				str = str.Substring(1);
			}
			if (oid.Equals((object)X509Name.EmailAddress) || oid.Equals((object)X509Name.DC))
			{
				return new DerIA5String(str);
			}
			if (oid.Equals((object)X509Name.DateOfBirth))
			{
				return new DerGeneralizedTime(str);
			}
			if (oid.Equals((object)X509Name.C) || oid.Equals((object)X509Name.SerialNumber) || oid.Equals((object)X509Name.DnQualifier) || oid.Equals((object)X509Name.TelephoneNumber))
			{
				return new DerPrintableString(str);
			}
			// As in every method here, any OID outside the listed groups ends as UTF8String.
			return new DerUtf8String(str);
		}
	}
}
