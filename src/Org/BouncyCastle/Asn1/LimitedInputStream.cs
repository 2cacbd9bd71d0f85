/*
 * Base for streams that wrap another stream with an int limit, which GetRemaining returns as
 * stored.
 */
namespace Org.BouncyCastle.Asn1
{
    using System.IO;
    internal abstract class LimitedInputStream : Org.BouncyCastle.Utilities.IO.BaseInputStream
    {
        protected readonly Stream aah;
        private int limit;
        internal LimitedInputStream(Stream inStream, int limit)
        {
            aah = inStream;
            this.limit = limit;
        }
        internal virtual int GetRemaining()
        {
            return limit;
        }
        protected virtual void SetParentEofDetect(bool on)
        {
            // This only has an effect when the wrapped stream is an IndefiniteLengthInputStream;
            // otherwise it does nothing.
            if (aah is IndefiniteLengthInputStream)
            {
                ((IndefiniteLengthInputStream)aah).SetEofOn00(on);
            }
        }
    }
}
