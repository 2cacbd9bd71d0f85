// Stands in for the parts of the BouncyCastle library the vendored fragments call: cipher parameters, SecureRandom, encoders, string and stream utilities, zlib state.
using System;
using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;

namespace Org.BouncyCastle.Crypto
{
    public interface ICipherParameters { }
    public interface ISigner { }

    public interface IBasicAgreement
    {
        void Init(ICipherParameters parameters);
        int GetFieldSize();
        BigInteger CalculateAgreement(ICipherParameters pubKey);
    }
}

namespace Org.BouncyCastle.Crypto.Parameters
{
    public class ParametersWithRandom(ICipherParameters parameters, SecureRandom random) : ICipherParameters
    {
        public ICipherParameters Parameters { get; } = parameters;
        public SecureRandom Random { get; } = random;
    }

    public record DHParameters(BigInteger P, BigInteger G) : ICipherParameters;

    public abstract class DHKeyParameters(DHParameters parameters) : ICipherParameters
    {
        public DHParameters Parameters { get; } = parameters;
    }

    public class DHPrivateKeyParameters(BigInteger x, DHParameters parameters) : DHKeyParameters(parameters)
    {
        public BigInteger X { get; } = x;
    }

    public class DHPublicKeyParameters(BigInteger y, DHParameters parameters) : DHKeyParameters(parameters)
    {
        public BigInteger Y { get; } = y;
    }
}

namespace Org.BouncyCastle.Crypto.Paddings
{
    public interface IBlockCipherPadding
    {
        void Init(SecureRandom random);
        string PaddingName { get; }
        int AddPadding(byte[] input, int inOff);
        int PadCount(byte[] input);
    }
}

namespace Org.BouncyCastle.Crypto.Signers
{
    public interface IDsaKCalculator
    {
        bool IsDeterministic { get; }
        void Init(BigInteger n, SecureRandom random);
        void Init(BigInteger n, BigInteger d, byte[] message);
        BigInteger NextK();
    }
}

// Namespace the fragments import without using anything from it.
namespace Org.BouncyCastle.Crypto.Utilities { }

namespace Org.BouncyCastle.Security
{
    public class SecureRandom : Random
    {
        public override void NextBytes(byte[] buffer) => RandomNumberGenerator.Fill(buffer);
        protected override double Sample() => RandomNumberGenerator.GetInt32(int.MaxValue) / (double)int.MaxValue;
    }
}

namespace Org.BouncyCastle.Utilities
{
    public static class Strings
    {
        public static byte[] ToAsciiByteArray(string s) => Array.ConvertAll(s.ToCharArray(), c => (byte)c);
        public static string FromAsciiByteArray(byte[] bytes) => new string(Array.ConvertAll(bytes, b => (char)b));
        public static byte[] ToByteArray(string s) => ToAsciiByteArray(s);
        public static string FromByteArray(byte[] bs) => FromAsciiByteArray(bs);
    }

    internal static class Platform
    {
        internal static string GetTypeName(object obj) => obj.GetType().FullName;
        internal static void Dispose(Stream s) => s.Dispose();
    }
}

namespace Org.BouncyCastle.Utilities.Encoders
{
    public static class Hex
    {
        /// <summary>
        /// Whitespace in the input makes Convert.FromHexString throw FormatException in this stub,
        /// whereas BouncyCastle's Hex.Decode skips spaces, tabs and line breaks.
        /// </summary>
        public static byte[] Decode(string data) => Convert.FromHexString(data);
    }
}

namespace Org.BouncyCastle.Utilities.IO
{
    public abstract class BaseInputStream : Stream
    {
        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override int Read(byte[] buffer, int offset, int count)
        {
            int n = 0, b;
            while (n < count && (b = ReadByte()) >= 0) buffer[offset + n++] = (byte)b;
            return n;
        }
    }
}

namespace Org.BouncyCastle.Utilities.Zlib
{
    public sealed class ZStream
    {
        public byte[] next_in;
        public int next_in_index;
        public int avail_in;
        public long total_in;
        public string msg;
    }

    // Window and bit-buffer state of the block decoder; the decoder itself is not vendored.
    internal abstract class InfBlocks
    {
        internal int AAAAAB, BBBBB, AABAAB, BABAAB, BBAAAB;
        internal byte[] ABAAAB;
        internal abstract int inflate_flush(ZStream z, int r);
    }
}
