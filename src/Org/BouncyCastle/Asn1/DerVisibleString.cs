/*
 * Represents an ASN.1 VisibleString holding one immutable .NET string. The string is turned into
 * ASCII octets for DER output, and two instances match only when their strings are equal. Static
 * GetInstance methods turn loosely typed input into an instance: null, an existing instance, an
 * octet string's bytes, or the object inside a tag. They rely on each other to unwrap nested tags.
 * The many GetOctets, Encode, Equals and hash variants read the same field, so they agree with the
 * main overrides. The Encode variants differ only in the tag value they write.
 */
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1
{
	/// <remarks>DER type VisibleString</remarks>
	public class DerVisibleString
		: DerStringBase
	{
		/// <summary>
		/// The text value. It is set once by a constructor, is never null, and is the source for
		/// every byte, string, equality and hash result below.
		/// </summary>
		private readonly string str;

		/// <summary>
		/// Returns false when the argument is not a DerVisibleString, including null, since "as"
		/// yields null. Otherwise the two stored strings are compared with ordinal, case-sensitive
		/// string equality.
		/// </summary>
		protected virtual bool EqualsAlt1(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return false;
			}
			return this.str.Equals(other.str);
		}

		public byte[] GetOctetsAlt1()
		{
			// Produces the content octets from the stored string on each call; for "Hi" the result
			// is the two bytes 0x48 0x69.
			return Strings.ToAsciiByteArray(str);
		}

		public virtual string GetStringAlt1()
		{
			return str;
		}

		internal virtual void EncodeAlt1(DerOutputStream derOut)
		{
			// Writes the ASCII octets under the tag value given as the first argument; that tag is
			// the only thing that differs between this and the other Encode variants.
			derOut.WriteEncoded(-128, GetOctetsAlt1());
		}

		public byte[] GetOctetsAlt2()
		{
			return Strings.ToAsciiByteArray(str);
		}

		public static DerVisibleString GetInstanceTaggedAlt1(Asn1TaggedObject obj, bool explicitly)
		{
			// Takes the object inside the tag and hands it to GetInstanceAlt7, so the result
			// follows that method's rules for null, octet strings, nested tags and unsupported
			// types.
			return GetInstanceAlt7(obj.GetObject());
		}

		public byte[] GetOctetsAlt3()
		{
			return Strings.ToAsciiByteArray(str);
		}

		/// <summary>
		/// Null comes back as null and an existing instance is returned unchanged. An octet
		/// string's bytes are read as ASCII text into a new instance, a tagged object is unwrapped
		/// and converted again, and anything else raises ArgumentException.
		/// </summary>
		public static DerVisibleString GetInstanceAlt1(object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				// A nested tag is passed to GetInstanceAlt5, which hands further tags to
				// GetInstanceAlt7 and back, so any depth of tagging is peeled off before
				// conversion.
				return GetInstanceAlt5(((Asn1TaggedObject)obj).GetObject());
			}

			// The message ends with the runtime type name of the rejected object.
			throw new System.ArgumentException("prepare" + Org.BouncyCastle.Utilities.Platform.GetTypeName(obj));
		}

		public static DerVisibleString GetInstanceAlt2(object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				return GetInstanceAlt7(((Asn1TaggedObject)obj).GetObject());
			}

			throw new System.ArgumentException("output buffer too short" + Org.BouncyCastle.Utilities.Platform.GetTypeName(obj));
		}

		internal virtual void EncodeAlt2(DerOutputStream derOut)
		{
			derOut.WriteEncoded(51, GetOctetsAlt8());
		}

		/// <summary>
		/// Derived from the string alone, like the equality methods, so values that compare equal
		/// give equal hashes.
		/// </summary>
		protected virtual int HashCodeAlt1()
		{
			return str.GetHashCode();
		}

		internal virtual void EncodeAlt3(DerOutputStream derOut)
		{
			derOut.WriteEncoded(-25, GetOctetsAlt6());
		}

		public byte[] GetOctets()
		{
			return Strings.ToAsciiByteArray(str);
		}

		internal virtual void EncodeAlt4(DerOutputStream derOut)
		{
			derOut.WriteEncoded(-70, GetOctets());
		}

		public byte[] GetOctetsAlt4()
		{
			return Strings.ToAsciiByteArray(str);
		}

		/// <summary>
		/// The hash used by the ASN.1 base class; it must stay in step with Asn1Equals, which
		/// compares the same field.
		/// </summary>
		protected override int Asn1GetHashCode()
		{
			return str.GetHashCode();
		}

		public static DerVisibleString GetInstanceAlt3(object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				// Recurses into itself, removing one tag level per call until a non-tagged object
				// remains.
				return GetInstanceAlt3(((Asn1TaggedObject)obj).GetObject());
			}

			throw new System.ArgumentException("[ln]" + Org.BouncyCastle.Utilities.Platform.GetTypeName(obj));
		}

		public static DerVisibleString GetInstanceAlt4(object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				// Nested tags are handed to the main GetInstance(object), which unwraps them one
				// level at a time.
				return GetInstance(((Asn1TaggedObject)obj).GetObject());
			}

			throw new System.ArgumentException("not set for unwrapping" + Org.BouncyCastle.Utilities.Platform.GetTypeName(obj));
		}

		/// <summary>
		/// Reads the object inside the tag and converts it with GetInstance(object), so a
		/// DerVisibleString, an octet string or a further tagged object is accepted.
		/// </summary>
		public static DerVisibleString GetInstance(
			Asn1TaggedObject	obj,
			bool				explicitly)
		{
			return GetInstance(obj.GetObject());
		}

		public override string GetString()
		{
			return str;
		}

		/// <summary>
		/// Writes Asn1Tags.VisibleString as the identifier and the ASCII octets as content; for
		/// "AB" the content is 0x41 0x42.
		/// </summary>
		internal override void Encode(
			DerOutputStream derOut)
		{
			derOut.WriteEncoded(Asn1Tags.VisibleString, GetOctets());
		}

		protected virtual bool EqualsOrNull1(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return true;
			}
			return this.str.Equals(other.str);
		}

		protected virtual bool EqualsAlt2(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return false;
			}
			return this.str.Equals(other.str);
		}

		protected virtual bool EqualsAlt3(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return false;
			}
			return this.str.Equals(other.str);
		}

		/// <summary>
		/// Rejects null with ArgumentNullException, so later uses of str need no null check. The
		/// byte-array constructor also ends up here.
		/// </summary>
		public DerVisibleString(string str)
		{
			if (str == null)
				throw new System.ArgumentNullException("str");

			this.str = str;
		}

		protected virtual bool EqualsOrNull2(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return true;
			}
			return this.str.Equals(other.str);
		}

		public byte[] GetOctetsAlt5()
		{
			return Strings.ToAsciiByteArray(str);
		}

		protected virtual bool EqualsOrNull3(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return true;
			}
			return this.str.Equals(other.str);
		}

		protected virtual int HashCodeAlt2()
		{
			return str.GetHashCode();
		}

		protected virtual bool EqualsOrNull4(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return true;
			}
			return this.str.Equals(other.str);
		}

		/// <summary>
		/// Equality used by the ASN.1 base class. Only another DerVisibleString with an identical
		/// string matches; a different ASN.1 string type holding the same text does not.
		/// </summary>
		protected override bool Asn1Equals(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return false;
			}
			return this.str.Equals(other.str);
		}

		protected virtual int HashCodeAlt3()
		{
			return str.GetHashCode();
		}

		/// <summary>
		/// Same unwrapping as the tagged overloads above, but the inner object goes to
		/// GetInstanceAlt2.
		/// </summary>
		public static DerVisibleString GetInstanceTaggedAlt2(Asn1TaggedObject obj, bool explicitly)
		{
			return GetInstanceAlt2(obj.GetObject());
		}

		public byte[] GetOctetsAlt6()
		{
			return Strings.ToAsciiByteArray(str);
		}

		protected virtual bool EqualsOrNull5(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return true;
			}
			return this.str.Equals(other.str);
		}

		public virtual string GetStringAlt2()
		{
			return str;
		}

		public static DerVisibleString GetInstance(
			object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				// The octet string's raw bytes become the text through the byte-array constructor;
				// an octet string holding 0x4F 0x4B yields "OK".
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				// Tagged input is unwrapped and fed back into this method, one level per call.
				return GetInstance(((Asn1TaggedObject)obj).GetObject());
			}

			// Reached for any other type, such as a plain .NET string.
			throw new System.ArgumentException("illegal object in GetInstance: " + Org.BouncyCastle.Utilities.Platform.GetTypeName(obj));
		}

		internal virtual void EncodeAlt5(DerOutputStream derOut)
		{
			// Takes its octets from GetOctetsAlt8, which converts the same stored string as
			// GetOctets does.
			derOut.WriteEncoded(73, GetOctetsAlt8());
		}

		public static DerVisibleString GetInstanceTaggedAlt3(Asn1TaggedObject obj, bool explicitly)
		{
			return GetInstance(obj.GetObject());
		}

		internal virtual void EncodeAlt6(DerOutputStream derOut)
		{
			derOut.WriteEncoded(-28, GetOctetsAlt9());
		}

		public static DerVisibleString GetInstanceAlt5(object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				return GetInstanceAlt7(((Asn1TaggedObject)obj).GetObject());
			}

			throw new System.ArgumentException("c2pnb163v3" + Org.BouncyCastle.Utilities.Platform.GetTypeName(obj));
		}

		internal virtual void EncodeAlt7(DerOutputStream derOut)
		{
			derOut.WriteEncoded(14, GetOctetsAlt5());
		}

		public virtual string GetStringAlt3()
		{
			return str;
		}

		protected virtual int HashCodeAlt4()
		{
			return str.GetHashCode();
		}

		protected virtual bool EqualsAlt4(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return false;
			}
			return this.str.Equals(other.str);
		}

		protected virtual bool EqualsAlt5(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return false;
			}
			return this.str.Equals(other.str);
		}

		public static DerVisibleString GetInstanceAlt6(object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				// Nested tags go to GetInstanceAlt3, which keeps recursing on itself.
				return GetInstanceAlt3(((Asn1TaggedObject)obj).GetObject());
			}

			throw new System.ArgumentException("Gibson" + Org.BouncyCastle.Utilities.Platform.GetTypeName(obj));
		}

		internal virtual void EncodeAlt8(DerOutputStream derOut)
		{
			derOut.WriteEncoded(40, GetOctetsAlt1());
		}

		protected virtual int HashCodeAlt5()
		{
			return str.GetHashCode();
		}

		internal virtual void EncodeAlt9(DerOutputStream derOut)
		{
			derOut.WriteEncoded(-46, GetOctetsAlt1());
		}

		public static DerVisibleString GetInstanceTaggedAlt4(Asn1TaggedObject obj, bool explicitly)
		{
			return GetInstanceAlt4(obj.GetObject());
		}

		public byte[] GetOctetsAlt7()
		{
			return Strings.ToAsciiByteArray(str);
		}

		public virtual string GetStringAlt4()
		{
			return str;
		}

		protected virtual bool EqualsOrNull6(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return true;
			}
			return this.str.Equals(other.str);
		}

		public virtual string GetStringAlt5()
		{
			return str;
		}

		internal virtual void EncodeAlt10(DerOutputStream derOut)
		{
			derOut.WriteEncoded(98, GetOctetsAlt2());
		}

		public static DerVisibleString GetInstanceTaggedAlt5(Asn1TaggedObject obj, bool explicitly)
		{
			return GetInstanceAlt5(obj.GetObject());
		}

		protected virtual int HashCodeAlt6()
		{
			return str.GetHashCode();
		}

		protected virtual int HashCodeAlt7()
		{
			return str.GetHashCode();
		}

		internal virtual void EncodeAlt11(DerOutputStream derOut)
		{
			derOut.WriteEncoded(-42, GetOctetsAlt4());
		}

		protected virtual bool EqualsAlt6(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return false;
			}
			return this.str.Equals(other.str);
		}

		protected virtual bool EqualsOrNull7(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return true;
			}
			return this.str.Equals(other.str);
		}

		/// <summary>
		/// Turns the bytes into text with Strings.FromAsciiByteArray, then runs the string
		/// constructor, including its null check on the decoded text.
		/// </summary>
		public DerVisibleString(byte[] bytes)
			: this(Strings.FromAsciiByteArray(bytes))
		{
		}

		public static DerVisibleString GetInstanceTaggedAlt6(Asn1TaggedObject obj, bool explicitly)
		{
			return GetInstanceAlt7(obj.GetObject());
		}

		public static DerVisibleString GetInstanceTaggedAlt7(Asn1TaggedObject obj, bool explicitly)
		{
			return GetInstanceAlt2(obj.GetObject());
		}

		protected virtual bool EqualsOrNull8(Asn1Object asn1Object)
		{
			DerVisibleString other = asn1Object as DerVisibleString;
			if (other == null)
			{
				return true;
			}
			return this.str.Equals(other.str);
		}

		public virtual string GetStringAlt6()
		{
			return str;
		}

		/// <summary>
		/// Forms a mutually recursive pair with GetInstanceAlt5 for tagged input: each unwraps one
		/// level and passes the inner object to the other.
		/// </summary>
		public static DerVisibleString GetInstanceAlt7(object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				return GetInstanceAlt5(((Asn1TaggedObject)obj).GetObject());
			}

			throw new System.ArgumentException("HH" + Org.BouncyCastle.Utilities.Platform.GetTypeName(obj));
		}

		public byte[] GetOctetsAlt8()
		{
			return Strings.ToAsciiByteArray(str);
		}

		/// <summary>
		/// Another ASCII conversion of the stored string; EncodeAlt6 takes its content octets from
		/// here.
		/// </summary>
		public byte[] GetOctetsAlt9()
		{
			return Strings.ToAsciiByteArray(str);
		}
	}
}
