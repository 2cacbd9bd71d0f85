// Stands in for the parts of BestHTTP's zlib port that are not vendored (codec state, checksum, tree builder, fast path).
using System;

namespace BestHTTP.Decompression.Zlib
{
    internal enum Z { OK = 0, STREAM_END = 1, STREAM_ERROR = -2, DATA_ERROR = -3 }

    public sealed class ZlibCodec
    {
        public byte[] InputBuffer;
        public int NextIn;
        public int AvailableBytesIn;
        public long TotalBytesIn;
        public byte[] OutputBuffer;
        public int NextOut;
        public int AvailableBytesOut;
        public long TotalBytesOut;
        public string Message;
        internal uint AB;
    }

    internal static class InternalInflateConstants
    {
        internal static readonly int[] A = { 0, 1, 3, 7, 15, 31, 63, 127, 255, 511, 1023, 2047, 4095, 8191, 16383, 32767, 65535 };
    }

    internal static class Adler
    {
        internal static uint Adler32(uint adler, byte[] buf, int index, int len)
        {
            if (buf == null)
                return 1;
            uint s1 = adler & 0xffff, s2 = adler >> 16;
            for (int i = index; i < index + len; i++)
            {
                s1 = (s1 + buf[i]) % 65521;
                s2 = (s2 + s1) % 65521;
            }
            return (s2 << 16) | s1;
        }
    }

    /// <summary>
    /// Each method here throws NotSupportedException, unlike the zlib port's tree builder, which
    /// builds the Huffman decoding tables.
    /// </summary>
    internal sealed class InfTree
    {
        internal int inflate_trees_bits(int[] c, int[] bb, int[] tb, int[] hp, ZlibCodec z) => throw new NotSupportedException("inflate");

        internal int inflate_trees_dynamic(int nl, int nd, int[] c, int[] bl, int[] bd, int[] tl, int[] td, int[] hp, ZlibCodec z) => throw new NotSupportedException("inflate");

        internal static int inflate_trees_fixed(int[] bl, int[] bd, int[][] tl, int[][] td, ZlibCodec z) => throw new NotSupportedException("inflate");
    }

    internal sealed partial class InflateCodes
    {
        internal int ABAB;
        internal int BBAB;
        internal int[] AABB;
        internal int BABB;
        internal int ABBB;
        internal int BBBB;
        internal int AAAAB;
        internal int BAAAB;
        internal byte ABAAB;
        internal byte BBAAB;
        internal int[] AABAB;
        internal int BABAB;
        internal int[] ABBAB;
        internal int BBBAB;

        /// <summary>
        /// Throws NotSupportedException, where the zlib port decodes literal and length codes
        /// directly into the sliding window.
        /// </summary>
        internal int InflateFast(int bl, int bd, int[] tl, int tl_index, int[] td, int td_index, InflateBlocks s, ZlibCodec z) => throw new NotSupportedException("inflate");
    }

    internal static class InflateBlocksObfuscatedNames
    {
        extension(InflateBlocks b)
        {
            internal ZlibCodec BBAB => b.codec;
            internal int BABB { get => b.bitb; set => b.bitb = value; }
            internal int AABB { get => b.bitk; set => b.bitk = value; }
            internal int ABAAB { get => b.writeAt; set => b.writeAt = value; }
            internal int BAAAB { get => b.readAt; set => b.readAt = value; }
            internal int AAAAB => b.end;
            internal byte[] BBBB => b.window;
        }
    }
}
