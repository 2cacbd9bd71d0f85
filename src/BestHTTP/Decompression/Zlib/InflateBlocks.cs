/*
 * Decodes the block layer of a DEFLATE stream, turning compressed input from a ZlibCodec into
 * bytes in a circular window and copying them out to the codec's output buffer. Process is a
 * resumable state machine that keeps its position in the mode field, its bit buffer in bitb/bitk
 * and the pending output between readAt and writeAt, so it can stop whenever input or output space
 * runs out and continue on the next call. Stored blocks are copied straight into the window.
 * Huffman blocks are decoded by first building tables through InfTree, then handing the symbol
 * work to InflateCodes, which reads and updates this object's fields. Every exit from Process goes
 * through Flush, which drains the window into the output and keeps a running Adler-32 when checkfn
 * is set.
 */
using System;

namespace BestHTTP.Decompression.Zlib
{
    internal sealed class InflateBlocks
    {
        /// <summary>
        /// Number of three-int entries that hufts holds; the constructor sizes hufts as 1440 * 3 =
        /// 4320 ints.
        /// </summary>
        private const int MANY = 1440;

        /// <summary>
        /// Current state of Process; it persists across calls so decoding resumes exactly where the
        /// last call ran out of input or output.
        /// </summary>
        private InflateBlockMode mode;
        
        /// <summary>
        /// Bytes still to be copied for the current stored block, taken from its LEN field and
        /// counted down as the STORED state copies.
        /// </summary>
        internal int left;
        
        /// <summary>
        /// The 14-bit dynamic-block header: bits 0-4 give extra literal/length codes, bits 5-9 give
        /// extra distance codes, bits 10-13 give extra code-length codes beyond four.
        /// </summary>
        internal int table;
        
        /// <summary>
        /// Position within the code-length reading in BTREE (an index into border) and in DTREE (an
        /// index into blens).
        /// </summary>
        internal int index;
        
        /// <summary>
        /// Code lengths for the current dynamic block; reused across blocks when large enough and
        /// set to null after a data error.
        /// </summary>
        internal int[] blens;
        
        /// <summary>
        /// 1 when the block being decoded has the final-block bit set, which sends the machine to
        /// DRY instead of TYPE once the block ends.
        /// </summary>
        internal int last;
        
        internal ZlibCodec codec;
        
        /// <summary>
        /// Number of valid bits in bitb, saved here between calls and whenever InflateCodes takes
        /// over.
        /// </summary>
        internal int bitk;
        
        /// <summary>
        /// Bit buffer holding not-yet-used input bits, least significant bit first as DEFLATE
        /// requires.
        /// </summary>
        internal int bitb;
        
        /// <summary>
        /// Storage for Huffman lookup tables as consecutive triples; DTREE reads the code length at
        /// offset 1 and the symbol at offset 2 of an entry.
        /// </summary>
        internal int[] hufts;

        /// <summary>
        /// Circular output window: decoded bytes are written at writeAt and flushed from readAt.
        /// The bytes behind writeAt stay available as history for back references.
        /// </summary>
        internal byte[] window;
        
        /// <summary>
        /// Length of window; writeAt and readAt wrap back to 0 when they reach it.
        /// </summary>
        internal int end;
        
        /// <summary>
        /// Next window position to copy to the codec output; bytes from readAt up to writeAt
        /// (wrapping at end) are decoded but not yet flushed.
        /// </summary>
        internal int readAt;
        
        /// <summary>
        /// Next window position to receive decoded bytes.
        /// </summary>
        internal int writeAt;
        
        /// <summary>
        /// Only compared with null: when set, Flush and Reset keep an Adler-32 checksum of the
        /// output.
        /// </summary>
        internal object checkfn;
        
        /// <summary>
        /// Running Adler-32 over all bytes flushed so far, valid only while checkfn is non-null.
        /// </summary>
        internal uint check;

        /// <summary>
        /// The order in which a dynamic block lists the lengths of the 19 code-length symbols;
        /// BTREE stores the n-th 3-bit value read at blens[border[n]].
        /// </summary>
        internal static readonly int[] border = new[]
        {
            16,
            17,
            18,
            0,
            8,
            7,
            9,
            6,
            10,
            5,
            11,
            4,
            12,
            3,
            13,
            2,
            14,
            1,
            15
        };


        /// <summary>
        /// Copies pending window bytes to codec.OutputBuffer, limited by AvailableBytesOut, and
        /// returns r, except that -5 becomes 0 once any byte can be copied. Pass 0 copies from
        /// readAt up to writeAt, or up to end when the data wraps. Pass 1 copies the wrapped part
        /// from 0 to writeAt. For example, with end=100, readAt=90 and writeAt=10, pass 0 sends 10
        /// bytes, readAt wraps to 0, and pass 1 sends 10 more.
        /// </summary>
        internal int Flush(int r)
        {
            int outIndex;
            {
                int count;
                int pass = 0;
                for (; pass < 2; pass++)
                {
                    if (pass == 0)
                    {
                        outIndex = writeAt;
                        // When writeAt is behind readAt the pending data wraps, so only the
                        // stretch up to the window end is contiguous for this pass.
                        count = (readAt <= outIndex ? outIndex : end) - readAt;
                    }
                    else
                    {
                        outIndex = writeAt;
                        count = outIndex - readAt;
                    }

                    // Nothing left to send, so return early; a pending -5 is cleared because there
                    // is no pending output for it to report.
                    if (count == 0)
                    {
                        if (r == -5)
                        {
                            r = 0;
                        }

                        return r;
                    }

                    // Output space limits the copy, so a partial flush leaves readAt somewhere
                    // before writeAt and the rest for a later call.
                    if (count > codec.AvailableBytesOut)
                    {
                        count = codec.AvailableBytesOut;
                    }

                    if (count != 0 && r == -5)
                    {
                        r = 0;
                    }

                    codec.AvailableBytesOut -= count;
                    codec.TotalBytesOut += count;
                    // The checksum is updated before readAt advances, so it covers exactly the
                    // bytes about to be copied out.
                    if (checkfn != null)
                    {
                        codec.AB = check = Adler.Adler32(check, window, readAt, count);
                    }

                    Array.Copy(window, readAt, codec.OutputBuffer, codec.NextOut, count);
                    codec.NextOut += count;
                    readAt += count;
                    // Reaching the window end in pass 0 means the data wraps: readAt restarts at 0
                    // and pass 1 copies the rest. writeAt is also wrapped if it sat at end, so
                    // both stay inside the window.
                    if (readAt == end && pass == 0)
                    {
                        readAt = 0;
                        if (writeAt == end)
                        {
                            writeAt = 0;
                        }
                    }
                    else
                    {
                        // Not wrapped, or already on pass 1: this extra increment together with
                        // the loop's own makes the loop end.
                        pass++;
                    }
                }
            }

            return r;
        }


        /// <summary>
        /// Returns the checksum as it was before the reset, then puts the decoder back to reading a
        /// block header with an empty bit buffer and an empty window. The window contents and
        /// tables are kept for reuse.
        /// </summary>
        internal uint Reset()
        {
            uint oldCheck = check;
            mode = InflateBlockMode.TYPE;
            bitk = 0;
            bitb = 0;
            readAt = writeAt = 0;
            if (checkfn != null)
            {
                // Restarts the running checksum at the Adler-32 value of no data.
                codec.AB = check = Adler.Adler32(0u, null, 0, 0);
            }

            return oldCheck;
        }


        /// <summary>
        /// Preloads a preset dictionary at the start of the window. Because readAt and writeAt both
        /// move to length, the bytes serve as history for back references but are never flushed as
        /// output. length must not exceed the window size.
        /// </summary>
        internal void SetDictionary(byte[] dictionary, int start, int length)
        {
            Array.Copy(dictionary, start, window, 0, length);
            readAt = writeAt = length;
        }


        /// <summary>
        /// Resets state and drops the window and table buffers; the object can't decode afterwards.
        /// </summary>
        internal void Free()
        {
            Reset();
            window = null;
            hufts = null;
        }


        /// <summary>
        /// Runs the block state machine until it needs more input or output space, finishes the
        /// stream or finds bad data, and returns the status from Flush. Codec input position and
        /// bit buffer are copied into locals for speed. Every return writes them back first:
        /// TotalBytesIn is increased by how far inIndex moved before NextIn is overwritten, so the
        /// order of those lines matters. r is set to 0 whenever a byte is consumed, so a caller's
        /// -5 survives only if no progress was made.
        /// </summary>
        internal int Process(int r)
        {
            int temp;
            int bits;
            int bitCount;
            int inIndex = codec.NextIn;
            int inAvail = codec.AvailableBytesIn;
            bits = bitb;
            bitCount = bitk;
            int outIndex = writeAt;
            // Free contiguous window space after writeAt: when writeAt is behind readAt, one byte
            // is left unused so a full window is never mistaken for an empty one (readAt ==
            // writeAt).
            int outFree = outIndex < readAt ? readAt - outIndex - 1 : end - outIndex;
            while (true)
            {
                switch (mode)
                {
                    case InflateBlockMode.TYPE:
                        // Pulls whole bytes into the bit buffer until the 3 header bits are
                        // present; each byte is shifted to sit above the bits already held.
                        for (; bitCount < 3; bitCount += 8)
                        {
                            if (inAvail != 0)
                            {
                                r = 0;
                            }
                            else
                            {
                                bitb = bits;
                                bitk = bitCount;
                                codec.AvailableBytesIn = inAvail;
                                codec.TotalBytesIn += inIndex - codec.NextIn;
                                codec.NextIn = inIndex;
                                writeAt = outIndex;
                                return Flush(r);
                            }

                            inAvail--;
                            bits |= (codec.InputBuffer[inIndex++] & byte.MaxValue) << bitCount;
                        }

                        // Bit 0 is the final-block flag and bits 1-2 the block type. For example,
                        // low bits 101 give last=1 and type 2 (dynamic Huffman).
                        temp = bits & 7;
                        last = temp & 1;
                        switch ((uint) temp >> 1)
                        {
                            case 0:
                                // Stored block: after the 3 header bits, the bitCount & 7 leftover
                                // bits of the current byte are dropped so LEN starts on a byte
                                // boundary.
                                bits >>= 3;
                                bitCount -= 3;
                                temp = bitCount & 7;
                                bits >>= temp;
                                bitCount -= temp;
                                mode = InflateBlockMode.LENS;
                                break;
                            case 1:
                                // Fixed Huffman block: the one-element arrays are output
                                // parameters that inflate_trees_fixed fills with the fixed table
                                // sizes and tables before InflateCodes is set up with them.
                                int[] fixedBl = new int[1];
                                int[] fixedBd = new int[1];
                                int[][] fixedTl = new int[1][];
                                int[][] fixedTd = new int[1][];
                                InfTree.inflate_trees_fixed(fixedBl, fixedBd, fixedTl, fixedTd, codec);
                                codes.Init(fixedBl[0], fixedBd[0], fixedTl[0], 0, fixedTd[0], 0);
                                bits >>= 3;
                                bitCount -= 3;
                                mode = InflateBlockMode.CODES;
                                break;
                            case 2:
                                bits >>= 3;
                                bitCount -= 3;
                                mode = InflateBlockMode.TABLE;
                                break;
                            // Type 3 is reserved in DEFLATE, so the stream is rejected with -3 and
                            // the machine stays in BAD.
                            case 3:
                                bits >>= 3;
                                bitCount -= 3;
                                mode = InflateBlockMode.BAD;
                                codec.Message = "invalid block type";
                                r = -3;
                                bitb = bits;
                                bitk = bitCount;
                                codec.AvailableBytesIn = inAvail;
                                codec.TotalBytesIn += inIndex - codec.NextIn;
                                codec.NextIn = inIndex;
                                writeAt = outIndex;
                                return Flush(r);
                        }

                        break;
                    case InflateBlockMode.LENS:
                        // bitCount is a multiple of 8 after the byte alignment, so this loop stops
                        // at exactly 32 bits: LEN in the low 16 and its one's complement NLEN in
                        // the high 16.
                        for (; bitCount < 32; bitCount += 8)
                        {
                            if (inAvail != 0)
                            {
                                r = 0;
                            }
                            else
                            {
                                bitb = bits;
                                bitk = bitCount;
                                codec.AvailableBytesIn = inAvail;
                                codec.TotalBytesIn += inIndex - codec.NextIn;
                                codec.NextIn = inIndex;
                                writeAt = outIndex;
                                return Flush(r);
                            }

                            inAvail--;
                            bits |= (codec.InputBuffer[inIndex++] & byte.MaxValue) << bitCount;
                        }

                        // NLEN must be the bitwise complement of LEN. For LEN 5 (0x0005), NLEN
                        // must be 0xFFFA.
                        if ((~bits >> 16 & 65535) != (bits & 65535))
                        {
                            mode = InflateBlockMode.BAD;
                            codec.Message = "invalid stored block lengths";
                            r = -3;
                            bitb = bits;
                            bitk = bitCount;
                            codec.AvailableBytesIn = inAvail;
                            codec.TotalBytesIn += inIndex - codec.NextIn;
                            codec.NextIn = inIndex;
                            writeAt = outIndex;
                            return Flush(r);
                        }

                        left = bits & 65535;
                        // All 32 bits were LEN and NLEN, so the bit buffer is emptied and the raw
                        // data is read straight from the input bytes.
                        bits = bitCount = 0;
                        // A zero-length stored block has nothing to copy and goes straight to the
                        // next header, or to DRY if it was the final block.
                        mode = left != 0 ? InflateBlockMode.STORED : last != 0 ? InflateBlockMode.DRY : InflateBlockMode.TYPE;
                        break;
                    case InflateBlockMode.STORED:
                        // Stored data needs whole input bytes; with none left the call ends here
                        // and the copy resumes in the next call.
                        if (inAvail == 0)
                        {
                            bitb = bits;
                            bitk = bitCount;
                            codec.AvailableBytesIn = inAvail;
                            codec.TotalBytesIn += inIndex - codec.NextIn;
                            codec.NextIn = inIndex;
                            writeAt = outIndex;
                            return Flush(r);
                        }

                        if (outFree == 0)
                        {
                            // At the window end, writing wraps to 0 only if readAt isn't 0;
                            // otherwise writeAt would meet readAt and the full window would look
                            // empty.
                            if (outIndex == end && readAt != 0)
                            {
                                outIndex = 0;
                                outFree = outIndex < readAt ? readAt - outIndex - 1 : end - outIndex;
                            }

                            if (outFree == 0)
                            {
                                // Still no room: flush to the output to free window space, reload
                                // writeAt and free space, then try wrapping again.
                                writeAt = outIndex;
                                r = Flush(r);
                                outIndex = writeAt;
                                outFree = outIndex < readAt ? readAt - outIndex - 1 : end - outIndex;
                                if (outIndex == end && readAt != 0)
                                {
                                    outIndex = 0;
                                    outFree = outIndex < readAt ? readAt - outIndex - 1 : end - outIndex;
                                }

                                // Output is full too, so return and let the caller drain the
                                // output before copying more.
                                if (outFree == 0)
                                {
                                    bitb = bits;
                                    bitk = bitCount;
                                    codec.AvailableBytesIn = inAvail;
                                    codec.TotalBytesIn += inIndex - codec.NextIn;
                                    codec.NextIn = inIndex;
                                    writeAt = outIndex;
                                    return Flush(r);
                                }
                            }
                        }

                        r = 0;
                        // Copies as much of the stored block as input and window space allow. For
                        // example, left=1000, inAvail=300, outFree=500 copies 300 bytes and leaves
                        // left=700.
                        temp = left;
                        if (temp > inAvail)
                        {
                            temp = inAvail;
                        }

                        if (temp > outFree)
                        {
                            temp = outFree;
                        }

                        Array.Copy(codec.InputBuffer, inIndex, window, outIndex, temp);
                        inIndex += temp;
                        inAvail -= temp;
                        outIndex += temp;
                        outFree -= temp;
                        if ((left -= temp) != 0)
                        {
                            break;
                        }

                        mode = last != 0 ? InflateBlockMode.DRY : InflateBlockMode.TYPE;
                        break;
                    case InflateBlockMode.TABLE:
                        // Reads the 14-bit dynamic header: 5 bits of extra length codes, 5 bits of
                        // extra distance codes and 4 bits of extra code-length codes.
                        for (; bitCount < 14; bitCount += 8)
                        {
                            if (inAvail != 0)
                            {
                                r = 0;
                            }
                            else
                            {
                                bitb = bits;
                                bitk = bitCount;
                                codec.AvailableBytesIn = inAvail;
                                codec.TotalBytesIn += inIndex - codec.NextIn;
                                codec.NextIn = inIndex;
                                writeAt = outIndex;
                                return Flush(r);
                            }

                            inAvail--;
                            bits |= (codec.InputBuffer[inIndex++] & byte.MaxValue) << bitCount;
                        }

                        table = temp = bits & 16383;
                        // Each 5-bit count may be at most 29, capping the block at 286
                        // literal/length codes and 30 distance codes.
                        if ((temp & 31) > 29 || (temp >> 5 & 31) > 29)
                        {
                            mode = InflateBlockMode.BAD;
                            codec.Message = "too many length or distance symbols";
                            r = -3;
                            bitb = bits;
                            bitk = bitCount;
                            codec.AvailableBytesIn = inAvail;
                            codec.TotalBytesIn += inIndex - codec.NextIn;
                            codec.NextIn = inIndex;
                            writeAt = outIndex;
                            return Flush(r);
                        }

                        // Total code lengths to read: (257 + hlit) + (1 + hdist). For example,
                        // hlit=29 and hdist=29 give 316. This is at least 258, so blens always has
                        // room for the 19 slots that BTREE fills.
                        temp = 258 + (temp & 31) + (temp >> 5 & 31);
                        if (blens == null || blens.Length < temp)
                        {
                            blens = new int[temp];
                        }
                        else
                        {
                            // A reused buffer is zeroed over the part this block will use, so
                            // lengths left over from an earlier block don't leak in.
                            Array.Clear(blens, 0, temp);
                        }

                        bits = bits >> 14;
                        bitCount -= 14;
                        index = 0;
                        mode = InflateBlockMode.BTREE;
                        goto case InflateBlockMode.BTREE;
                    case InflateBlockMode.BTREE:
                        // Reads 4 + (table >> 10) lengths of 3 bits each, stored in the permuted
                        // order from border; index keeps the count if input runs out partway.
                        while (index < 4 + (table >> 10))
                        {
                            for (; bitCount < 3; bitCount += 8)
                            {
                                if (inAvail != 0)
                                {
                                    r = 0;
                                }
                                else
                                {
                                    bitb = bits;
                                    bitk = bitCount;
                                    codec.AvailableBytesIn = inAvail;
                                    codec.TotalBytesIn += inIndex - codec.NextIn;
                                    codec.NextIn = inIndex;
                                    writeAt = outIndex;
                                    return Flush(r);
                                }

                                inAvail--;
                                bits |= (codec.InputBuffer[inIndex++] & byte.MaxValue) << bitCount;
                            }

                            blens[border[index++]] = bits & 7;
                            bits >>= 3;
                            bitCount -= 3;
                        }

                        // Code-length symbols that weren't listed get length 0, meaning they are
                        // unused.
                        while (index < 19)
                        {
                            blens[border[index++]] = 0;
                        }

                        // bb[0] asks for 7 bits of lookup; after a successful build, bb[0] gives
                        // the bits to peek and tb[0] gives the table's start in hufts for DTREE.
                        bb[0] = 7;
                        temp = inftree.inflate_trees_bits(blens, bb, tb, hufts, codec);
                        if (temp != 0)
                        {
                            r = temp;
                            // Only a data error drops blens and enters BAD; any other nonzero
                            // result is returned while the mode stays BTREE.
                            if (r == -3)
                            {
                                blens = null;
                                mode = InflateBlockMode.BAD;
                            }

                            bitb = bits;
                            bitk = bitCount;
                            codec.AvailableBytesIn = inAvail;
                            codec.TotalBytesIn += inIndex - codec.NextIn;
                            codec.NextIn = inIndex;
                            writeAt = outIndex;
                            return Flush(r);
                        }

                        index = 0;
                        mode = InflateBlockMode.DTREE;
                        goto case InflateBlockMode.DTREE;
                    case InflateBlockMode.DTREE:
                        // Decodes the literal/length and distance code lengths with the
                        // code-length table until index reaches the total from the header.
                        while (true)
                        {
                            temp = table;
                            if (index >= 258 + (temp & 31) + (temp >> 5 & 31))
                            {
                                break;
                            }

                            // Ensures bb[0] bits are buffered, then uses them to find the entry in
                            // hufts whose offset 1 gives the code's bit length and offset 2 its
                            // symbol.
                            temp = bb[0];
                            for (; bitCount < temp; bitCount += 8)
                            {
                                if (inAvail != 0)
                                {
                                    r = 0;
                                }
                                else
                                {
                                    bitb = bits;
                                    bitk = bitCount;
                                    codec.AvailableBytesIn = inAvail;
                                    codec.TotalBytesIn += inIndex - codec.NextIn;
                                    codec.NextIn = inIndex;
                                    writeAt = outIndex;
                                    return Flush(r);
                                }

                                inAvail--;
                                bits |= (codec.InputBuffer[inIndex++] & byte.MaxValue) << bitCount;
                            }

                            temp = hufts[(tb[0] + (bits & InternalInflateConstants.A[temp])) * 3 + 1];
                            int extraBits;
                            int repeat;
                            int code = hufts[(tb[0] + (bits & InternalInflateConstants.A[temp])) * 3 + 2];
                            // Symbols 0-15 are literal code lengths: one length is stored and the
                            // code's bits are consumed.
                            if (code < 16)
                            {
                                bits >>= temp;
                                bitCount -= temp;
                                blens[index++] = code;
                            }
                            else
                            {
                                // Repeat symbols: 16 repeats the previous length 3-6 times (2
                                // extra bits), 17 writes 3-10 zeros (3 extra bits), 18 writes
                                // 11-138 zeros (7 extra bits).
                                extraBits = code == 18 ? 7 : code - 14;
                                repeat = code == 18 ? 11 : 3;
                                for (; bitCount < temp + extraBits; bitCount += 8)
                                {
                                    if (inAvail != 0)
                                    {
                                        r = 0;
                                    }
                                    else
                                    {
                                        bitb = bits;
                                        bitk = bitCount;
                                        codec.AvailableBytesIn = inAvail;
                                        codec.TotalBytesIn += inIndex - codec.NextIn;
                                        codec.NextIn = inIndex;
                                        writeAt = outIndex;
                                        return Flush(r);
                                    }

                                    inAvail--;
                                    bits |= (codec.InputBuffer[inIndex++] & byte.MaxValue) << bitCount;
                                }

                                bits >>= temp;
                                bitCount -= temp;
                                // The extra bits add to the base count; for example, symbol 17
                                // with extra value 5 gives 3 + 5 = 8 zeros.
                                repeat += bits & InternalInflateConstants.A[extraBits];
                                bits >>= extraBits;
                                bitCount -= extraBits;
                                // extraBits is reused here as the write position into blens.
                                extraBits = index;
                                temp = table;
                                // A repeat can't run past the total number of lengths, and symbol
                                // 16 needs an earlier length to copy.
                                if (extraBits + repeat > 258 + (temp & 31) + (temp >> 5 & 31) || code == 16 && extraBits < 1)
                                {
                                    blens = null;
                                    mode = InflateBlockMode.BAD;
                                    codec.Message = "invalid bit length repeat";
                                    r = -3;
                                    bitb = bits;
                                    bitk = bitCount;
                                    codec.AvailableBytesIn = inAvail;
                                    codec.TotalBytesIn += inIndex - codec.NextIn;
                                    codec.NextIn = inIndex;
                                    writeAt = outIndex;
                                    return Flush(r);
                                }

                                // Symbol 16 copies the length just before the run; 17 and 18 write
                                // zeros.
                                code = code == 16 ? blens[extraBits - 1] : 0;
                                int remaining;
                                do
                                {
                                    blens[extraBits++] = code;
                                    remaining = repeat - 1;
                                    repeat = remaining;
                                } while (remaining != 0);

                                index = extraBits;
                            }
                        }

                        // bl and bd carry the requested lookup bits (9 and 6) into
                        // inflate_trees_dynamic, which returns the used sizes in them and the
                        // table starts in tl and td.
                        tb[0] = -1;
                        int[] bl = new[]
                        {
                            9
                        };
                        int[] bd = new[]
                        {
                            6
                        };
                        int[] tl = new int[1];
                        int[] td = new int[1];
                        temp = table;
                        // The code lengths split as the first 257 + hlit for literals/lengths and
                        // the next 1 + hdist for distances.
                        temp = inftree.inflate_trees_dynamic(257 + (temp & 31), 1 + (temp >> 5 & 31), blens, bl, bd, tl, td, hufts,
                            codec);
                        if (temp != 0)
                        {
                            if (temp == -3)
                            {
                                blens = null;
                                mode = InflateBlockMode.BAD;
                            }

                            r = temp;
                            bitb = bits;
                            bitk = bitCount;
                            codec.AvailableBytesIn = inAvail;
                            codec.TotalBytesIn += inIndex - codec.NextIn;
                            codec.NextIn = inIndex;
                            writeAt = outIndex;
                            return Flush(r);
                        }

                        // Both tables live in hufts, told apart by their start offsets tl[0] and
                        // td[0].
                        codes.Init(bl[0], bd[0], hufts, tl[0], hufts, td[0]);
                        mode = InflateBlockMode.CODES;
                        goto case InflateBlockMode.CODES;
                    case InflateBlockMode.CODES:
                        // The local state is stored in the fields and codec first, because
                        // InflateCodes.Process reads and updates them through this object.
                        bitb = bits;
                        bitk = bitCount;
                        codec.AvailableBytesIn = inAvail;
                        codec.TotalBytesIn += inIndex - codec.NextIn;
                        codec.NextIn = inIndex;
                        writeAt = outIndex;
                        r = codes.Process(this, r);
                        // Any result other than 1 (end of block) means InflateCodes stopped for
                        // lack of input or output, or on an error, so that result is flushed and
                        // returned.
                        if (r != 1)
                        {
                            return Flush(r);
                        }

                        r = 0;
                        // Reloads the locals that InflateCodes moved on, so header decoding
                        // continues from where the block's symbols ended.
                        inIndex = codec.NextIn;
                        inAvail = codec.AvailableBytesIn;
                        bits = bitb;
                        bitCount = bitk;
                        outIndex = writeAt;
                        outFree = outIndex < readAt ? readAt - outIndex - 1 : end - outIndex;
                        if (last == 0)
                        {
                            mode = InflateBlockMode.TYPE;
                        }
                        else
                        {
                            mode = InflateBlockMode.DRY;
                            goto case InflateBlockMode.DRY;
                        }

                        break;
                    // After the final block, all pending window data must still be sent out before
                    // the stream is reported as done.
                    case InflateBlockMode.DRY:
                        writeAt = outIndex;
                        r = Flush(r);
                        outIndex = writeAt;
                        outFree = outIndex < readAt ? readAt - outIndex - 1 : end - outIndex;
                        // Output space ran out with bytes still pending, so the call returns and
                        // stays in DRY, and the next call flushes again.
                        if (readAt != writeAt)
                        {
                            bitb = bits;
                            bitk = bitCount;
                            codec.AvailableBytesIn = inAvail;
                            codec.TotalBytesIn += inIndex - codec.NextIn;
                            codec.NextIn = inIndex;
                            writeAt = outIndex;
                            return Flush(r);
                        }

                        mode = InflateBlockMode.DONE;
                        goto case InflateBlockMode.DONE;
                    case InflateBlockMode.DONE:
                        // 1 reports that the last block is fully decoded and flushed; this state
                        // returns 1 on every later call.
                        r = 1;
                        bitb = bits;
                        bitk = bitCount;
                        codec.AvailableBytesIn = inAvail;
                        codec.TotalBytesIn += inIndex - codec.NextIn;
                        codec.NextIn = inIndex;
                        writeAt = outIndex;
                        return Flush(r);
                    case InflateBlockMode.BAD:
                        // BAD keeps returning -3 on every call once bad data has been seen.
                        r = -3;
                        bitb = bits;
                        bitk = bitCount;
                        codec.AvailableBytesIn = inAvail;
                        codec.TotalBytesIn += inIndex - codec.NextIn;
                        codec.NextIn = inIndex;
                        writeAt = outIndex;
                        return Flush(r);
                    default:
                        // An unknown mode yields -2.
                        r = -2;
                        bitb = bits;
                        bitk = bitCount;
                        codec.AvailableBytesIn = inAvail;
                        codec.TotalBytesIn += inIndex - codec.NextIn;
                        codec.NextIn = inIndex;
                        writeAt = outIndex;
                        return Flush(r);
                }
            }
        }

        /// <summary>
        /// One-element holder for the code-length table's lookup bits, filled and read around
        /// inflate_trees_bits.
        /// </summary>
        internal int[] bb = new int[1];

        /// <summary>
        /// One-element holder for the code-length table's start offset in hufts.
        /// </summary>
        internal int[] tb = new int[1];

        /// <summary>
        /// Decoder for a block's literal/length and distance symbols, set up at the start of each
        /// Huffman block.
        /// </summary>
        internal InflateCodes codes = new InflateCodes();

        /// <summary>
        /// Builds the Huffman tables for dynamic blocks into hufts.
        /// </summary>
        internal InfTree inftree = new InfTree();


        /// <summary>
        /// windowSize sets both the window length and end; checkfn only decides whether an Adler-32
        /// is kept. The Reset call also empties the window pointers and starts the checksum.
        /// </summary>
        internal InflateBlocks(ZlibCodec codec, object checkfn, int windowSize)
        {
            this.codec = codec;
            hufts = new int[4320];
            window = new byte[windowSize];
            end = windowSize;
            this.checkfn = checkfn;
            mode = InflateBlockMode.TYPE;
            Reset();
        }


        /// <summary>
        /// Returns 1 only while waiting for a stored block's LEN/NLEN, which begins on a byte
        /// boundary, and 0 otherwise.
        /// </summary>
        internal int SyncPoint()
        {
            return mode == InflateBlockMode.LENS ? 1 : 0;
        }

        /// <summary>
        /// States of Process: reading a header (TYPE), stored-block lengths and data (LENS,
        /// STORED), dynamic-table setup (TABLE, BTREE, DTREE), symbol decoding (CODES), final
        /// flushing (DRY), and the end states DONE and BAD.
        /// </summary>
        private enum InflateBlockMode
        {
            TYPE,
            LENS,
            STORED,
            TABLE,
            BTREE,
            DTREE,
            CODES,
            DRY,
            DONE,
            BAD
        }
    }
}
