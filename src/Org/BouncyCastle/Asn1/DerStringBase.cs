namespace Org.BouncyCastle.Asn1
{
	/// <summary>
	/// Base class for ASN.1 universal type equivalents of Strings
	/// </summary>
	public abstract class DerStringBase
		: Asn1Object, IAsn1String
	{
		public abstract string GetString();

        /// <summary>
        /// Returns the raw string value, not a description of the object.
        /// </summary>
        public override string ToString()
        {
            return GetString();
        }

		/// <summary>
		/// The hash depends only on the string value.
		/// </summary>
		protected override int Asn1GetHashCode()
		{
			return GetString().GetHashCode();
		}
	}
}
