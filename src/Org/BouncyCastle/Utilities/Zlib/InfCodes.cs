/*
 * Decodes the Huffman-coded literal/length and distance symbols of one DEFLATE block into the
 * sliding window of an InfBlocks, as a resumable state machine. init receives the two decoding
 * tables and their root bit widths. proc is then called repeatedly. Each call copies the bit
 * buffer, input cursor and window write position into locals and stores them back into s and z
 * before every return. When enough window space and input are available, proc hands off to
 * inflate_fast, which decodes whole symbols without per-bit input checks. Otherwise proc decodes
 * one step at a time and keeps its progress in mode and the other fields, so a later call can
 * resume in the middle of a symbol.
 */
using System;
namespace Org.BouncyCastle.Utilities.Zlib
{
	/// <summary>
	/// One instance holds the decoding state of the current block; its fields persist between proc
	/// calls, while all other state lives in the InfBlocks and ZStream passed in.
	/// </summary>
	internal sealed class InfCodes
	{
		/// <summary>
		/// inflate_mask[n] has its low n bits set (2^n - 1), so bitBuffer &amp; inflate_mask[n]
		/// takes the next n unread bits; for example inflate_mask[5] is 31.
		/// </summary>
		private static readonly int[] inflate_mask = new int[]
		{
			0, 
			1, 
			3, 
			7, 
			15, 
			31, 
			63, 
			127, 
			255, 
			511, 
			1023, 
			2047, 
			4095, 
			8191, 
			16383, 
			32767, 
			65535
		};

		/// <summary>
		/// Status values in zlib's numbering; proc and inflate_fast use the literal numbers 0, 1,
		/// -2 and -3 rather than these names.
		/// </summary>
		private const int Z_OK = 0;

		private const int Z_STREAM_END = 1;

		private const int Z_NEED_DICT = 2;

		private const int Z_ERRNO = -1;

		private const int Z_STREAM_ERROR = -2;

		private const int Z_DATA_ERROR = -3;

		private const int Z_MEM_ERROR = -4;

		private const int Z_BUF_ERROR = -5;

		private const int Z_VERSION_ERROR = -6;

		/// <summary>
		/// State names for proc, which switches on the equivalent numbers 0 to 9 instead of these
		/// constants.
		/// </summary>
		private const int START = 0;

		private const int LEN = 1;

		private const int LENEXT = 2;

		private const int DIST = 3;

		private const int DISTEXT = 4;

		private const int COPY = 5;

		private const int LIT = 6;

		private const int WASH = 7;

		private const int END = 8;

		private const int BADCODE = 9;

		/// <summary>
		/// Current state, kept across calls so decoding resumes where input or output ran out; init
		/// resets it to 0.
		/// </summary>
		private int mode;

		/// <summary>
		/// Match length: the table's base value, then plus its extra bits in state 2, then counted
		/// down while state 5 copies.
		/// </summary>
		private int len;

		/// <summary>
		/// Table being walked and the entry offset of the current (sub-)table within it; a link
		/// entry moves tree_index.
		/// </summary>
		private int[] tree;

		private int tree_index;

		/// <summary>
		/// Bits to peek for the next lookup: lbits or dbits at a root, or the sub-table width taken
		/// from a link entry.
		/// </summary>
		private int need;

		/// <summary>
		/// Literal byte waiting in state 6 until window space is free.
		/// </summary>
		private int lit;

		/// <summary>
		/// Count of extra bits still to read, from the low four bits of a length or distance entry.
		/// </summary>
		private int get;

		/// <summary>
		/// Match distance: base from the distance table, then plus its extra bits in state 4.
		/// </summary>
		private int dist;

		/// <summary>
		/// Index widths of the root literal/length and distance tables, used to mask the first
		/// lookup.
		/// </summary>
		private byte lbits;

		private byte dbits;

		/// <summary>
		/// Flat arrays of three-int entries (op, bits used, value); the index fields give each root
		/// table's entry offset, multiplied by 3 on lookup.
		/// </summary>
		private int[] ltree;

		private int ltree_index;

		private int[] dtree;

		private int dtree_index;

		internal InfCodes()
		{
		}

		/// <summary>
		/// Must run before proc for each block; setting mode to 0 drops any partly decoded symbol.
		/// The z argument is not read.
		/// </summary>
		internal void init(int bl, int bd, int[] tl, int tlIndex, int[] td, int tdIndex, ZStream z)
		{
			mode = 0;
			lbits = (byte)bl;
			dbits = (byte)bd;
			ltree = tl;
			ltree_index = tlIndex;
			dtree = td;
			dtree_index = tdIndex;
			tree = null;
		}

		/// <summary>
		/// r carries the caller's status into inflate_flush on each exit and is set to 0 once a
		/// byte of input is consumed. The result is whatever inflate_flush returns, so the caller
		/// sees the 1 set at end of block or the -3 of a bad code through it.
		/// </summary>
		internal int proc(InfBlocks s, ZStream z, int r)
		{
			int neededBits;
			int tableIndex;
			int entry;
			int copyFrom = 0;
			int bitBuffer = 0;
			int bitCount = 0;
			int inIndex = 0;
			inIndex = z.next_in_index;
			int inAvail = z.avail_in;
			bitBuffer = s.AAAAAB;
			bitCount = s.BBBBB;
			int writePos = s.BABAAB;
			// Free bytes before the write position reaches s.AABAAB, stopping one short of it, or
			// up to s.BBAAAB when writing is ahead of it. Example: writePos 100, s.AABAAB 40,
			// s.BBAAAB 32768 gives 32668.
			int writeSpace = ((writePos < s.AABAAB)? (s.AABAAB - writePos - 1): (s.BBAAAB - writePos));
			while (true)
			{
                switch (mode)
                {
                case 0:
                    // 258 is the longest DEFLATE match and 10 bytes cover the input one symbol can
                    // need, so inflate_fast can skip bounds checks inside a symbol.
                    if (writeSpace >= 258 && inAvail >= 10)
                    {
                        // Store the locals first because inflate_fast reads and updates s and z
                        // directly, then reload them afterwards.
                        s.AAAAAB = bitBuffer;
                        s.BBBBB = bitCount;
                        z.avail_in = inAvail;
                        z.total_in += (inIndex - z.next_in_index);
                        z.next_in_index = inIndex;
                        s.BABAAB = writePos;
                        r = inflate_fast(lbits, dbits, ltree, ltree_index, dtree, dtree_index, s, z);
                        inIndex = z.next_in_index;
                        inAvail = z.avail_in;
                        bitBuffer = s.AAAAAB;
                        bitCount = s.BBBBB;
                        writePos = s.BABAAB;
                        writeSpace = ((writePos < s.AABAAB)? (s.AABAAB - writePos - 1): (s.BBAAAB - writePos));
                        if (r != 0)
                        {
                            // A nonzero result is 1 for the end-of-block code (go to state 7) or
                            // -3 for a bad code (state 9).
                            mode = ((r != 1) ? 9 : 7);
                            continue;
                        }
                    }
                    need = lbits;
                    tree = ltree;
                    tree_index = ltree_index;
                    mode = 1;
                    goto case 1;
                case 1:
                {
                    neededBits = need;
                    // Pull whole bytes until need bits are buffered; if input runs out, save
                    // everything and return so the next call re-enters this same state.
                    while (bitCount < neededBits)
                    {
                        if (inAvail == 0)
                        {
                            s.AAAAAB = bitBuffer;
                            s.BBBBB = bitCount;
                            z.avail_in = inAvail;
                            z.total_in += (inIndex - z.next_in_index);
                            z.next_in_index = inIndex;
                            s.BABAAB = writePos;
                            return s.inflate_flush(z, r);
                        }
                        r = 0;
                        inAvail--;
                        bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
                        bitCount += 8;
                    }
                    // Index by the low need bits. Example: need 9 with low bits 0x105 selects
                    // entry tree_index + 261, at array position (tree_index + 261) * 3. The
                    // entry's second int is how many bits the code really used, and only those are
                    // dropped.
                    tableIndex = (tree_index + (bitBuffer & inflate_mask[neededBits])) * 3;
                    bitBuffer >>= tree[tableIndex + 1];
                    bitCount -= tree[tableIndex + 1];
                    entry = tree[tableIndex];
                    // op 0 is a literal whose byte value is the entry's third int.
                    if (entry == 0)
                    {
                        lit = tree[tableIndex + 2];
                        mode = 6;
                        continue;
                    }
                    // Bit 16 marks a length base; the low four bits give how many extra bits
                    // follow.
                    if ((entry & 16) != 0)
                    {
                        get = (entry & 15);
                        len = tree[tableIndex + 2];
                        mode = 2;
                        continue;
                    }
                    // Bit 64 clear means a link: op is the sub-table's index width and the third
                    // int its offset from this entry, so look up again in the same state.
                    if ((entry & 64) == 0)
                    {
                        need = entry;
                        tree_index = tableIndex / 3 + tree[tableIndex + 2];
                        continue;
                    }
                    // Bit 32 marks the end-of-block code.
                    if ((entry & 32) != 0)
                    {
                        mode = 7;
                        continue;
                    }
                    mode = 9;
                    z.msg = "invalid literal/length code";
                    r = -3;
                    s.AAAAAB = bitBuffer;
                    s.BBBBB = bitCount;
                    z.avail_in = inAvail;
                    z.total_in += (inIndex - z.next_in_index);
                    z.next_in_index = inIndex;
                    s.BABAAB = writePos;
                    return s.inflate_flush(z, r);
                }
                // Add the extra bits to the length base (for example base 11 plus one extra bit of
                // 1 gives 12), then switch to the distance table.
                case 2:
                    neededBits = get;
                    while (bitCount < neededBits)
                    {
                        if (inAvail == 0)
                        {
                            s.AAAAAB = bitBuffer;
                            s.BBBBB = bitCount;
                            z.avail_in = inAvail;
                            z.total_in += (inIndex - z.next_in_index);
                            z.next_in_index = inIndex;
                            s.BABAAB = writePos;
                            return s.inflate_flush(z, r);
                        }
                        r = 0;
                        inAvail--;
                        bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
                        bitCount += 8;
                    }
                    len += (bitBuffer & inflate_mask[neededBits]);
                    bitBuffer >>= neededBits;
                    bitCount -= neededBits;
                    need = dbits;
                    tree = dtree;
                    tree_index = dtree_index;
                    mode = 3;
                    goto case 3;
                case 3:
                {
                    neededBits = need;
                    while (bitCount < neededBits)
                    {
                        if (inAvail == 0)
                        {
                            s.AAAAAB = bitBuffer;
                            s.BBBBB = bitCount;
                            z.avail_in = inAvail;
                            z.total_in += (inIndex - z.next_in_index);
                            z.next_in_index = inIndex;
                            s.BABAAB = writePos;
                            return s.inflate_flush(z, r);
                        }
                        r = 0;
                        inAvail--;
                        bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
                        bitCount += 8;
                    }
                    tableIndex = (tree_index + (bitBuffer & inflate_mask[neededBits])) * 3;
                    bitBuffer >>= tree[tableIndex + 1];
                    bitCount -= tree[tableIndex + 1];
                    entry = tree[tableIndex];
                    // The distance table has no literal or end code, so an entry that is neither a
                    // base nor a link is invalid.
                    if ((entry & 16) != 0)
                    {
                        get = (entry & 15);
                        dist = tree[tableIndex + 2];
                        mode = 4;
                        continue;
                    }
                    if ((entry & 64) == 0)
                    {
                        need = entry;
                        tree_index = tableIndex / 3 + tree[tableIndex + 2];
                        continue;
                    }
                    mode = 9;
                    z.msg = "invalid distance code";
                    r = -3;
                    s.AAAAAB = bitBuffer;
                    s.BBBBB = bitCount;
                    z.avail_in = inAvail;
                    z.total_in += (inIndex - z.next_in_index);
                    z.next_in_index = inIndex;
                    s.BABAAB = writePos;
                    return s.inflate_flush(z, r);
                }
                case 4:
                    neededBits = get;
                    while (bitCount < neededBits)
                    {
                        if (inAvail == 0)
                        {
                            s.AAAAAB = bitBuffer;
                            s.BBBBB = bitCount;
                            z.avail_in = inAvail;
                            z.total_in += (inIndex - z.next_in_index);
                            z.next_in_index = inIndex;
                            s.BABAAB = writePos;
                            return s.inflate_flush(z, r);
                        }
                        r = 0;
                        inAvail--;
                        bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
                        bitCount += 8;
                    }
                    // Example: base 25 plus 3 extra bits of value 5 gives distance 30.
                    dist += (bitBuffer & inflate_mask[neededBits]);
                    bitBuffer >>= neededBits;
                    bitCount -= neededBits;
                    mode = 5;
                    goto case 5;
                case 5:
                    // Step back dist bytes, adding the window size until the index is valid.
                    // Example: writePos 10, dist 30, s.BBAAAB 32768 gives copyFrom 32748.
                    for (copyFrom = writePos - dist; copyFrom < 0; copyFrom += s.BBAAAB)
                    {
                    }
                    // Copying one byte at a time lets a source that overlaps the bytes just
                    // written repeat them: dist 1 with len 4 writes the previous byte four times.
                    while (len != 0)
                    {
                        // Out of room: wrap writePos to 0 if it sits at s.BBAAAB and s.AABAAB is
                        // not 0, then flush to free space. If there is still none, save and
                        // return; len keeps the remainder for the next call.
                        if (writeSpace == 0)
                        {
                            if (writePos == s.BBAAAB && s.AABAAB != 0)
                            {
                                writePos = 0;
                                writeSpace = ((writePos < s.AABAAB)? (s.AABAAB - writePos - 1): (s.BBAAAB - writePos));
                            }
                            if (writeSpace == 0)
                            {
                                s.BABAAB = writePos;
                                r = s.inflate_flush(z, r);
                                writePos = s.BABAAB;
                                writeSpace = ((writePos < s.AABAAB)? (s.AABAAB - writePos - 1): (s.BBAAAB - writePos));
                                if (writePos == s.BBAAAB && s.AABAAB != 0)
                                {
                                    writePos = 0;
                                    writeSpace = ((writePos < s.AABAAB)? (s.AABAAB - writePos - 1): (s.BBAAAB - writePos));
                                }
                                if (writeSpace == 0)
                                {
                                    s.AAAAAB = bitBuffer;
                                    s.BBBBB = bitCount;
                                    z.avail_in = inAvail;
                                    z.total_in += (inIndex - z.next_in_index);
                                    z.next_in_index = inIndex;
                                    s.BABAAB = writePos;
                                    return s.inflate_flush(z, r);
                                }
                            }
                        }
                        s.ABAAAB[writePos++] = s.ABAAAB[copyFrom++];
                        writeSpace--;
                        // The source index wraps independently of writePos.
                        if (copyFrom == s.BBAAAB)
                        {
                            copyFrom = 0;
                        }
                        len--;
                    }
                    mode = 0;
                    break;
                case 6:
                    // Same space handling as in state 5; lit stays stored, so a return here
                    // retries the same byte later.
                    if (writeSpace == 0)
                    {
                        if (writePos == s.BBAAAB && s.AABAAB != 0)
                        {
                            writePos = 0;
                            writeSpace = ((writePos < s.AABAAB)? (s.AABAAB - writePos - 1): (s.BBAAAB - writePos));
                        }
                        if (writeSpace == 0)
                        {
                            s.BABAAB = writePos;
                            r = s.inflate_flush(z, r);
                            writePos = s.BABAAB;
                            writeSpace = ((writePos < s.AABAAB)? (s.AABAAB - writePos - 1): (s.BBAAAB - writePos));
                            if (writePos == s.BBAAAB && s.AABAAB != 0)
                            {
                                writePos = 0;
                                writeSpace = ((writePos < s.AABAAB)? (s.AABAAB - writePos - 1): (s.BBAAAB - writePos));
                            }
                            if (writeSpace == 0)
                            {
                                s.AAAAAB = bitBuffer;
                                s.BBBBB = bitCount;
                                z.avail_in = inAvail;
                                z.total_in += (inIndex - z.next_in_index);
                                z.next_in_index = inIndex;
                                s.BABAAB = writePos;
                                return s.inflate_flush(z, r);
                            }
                        }
                    }
                    r = 0;
                    s.ABAAAB[writePos++] = (byte)lit;
                    writeSpace--;
                    mode = 0;
                    break;
                case 7:
                    // Whole bytes read ahead beyond the end code's bits are given back to the
                    // input, one byte here.
                    if (bitCount > 7)
                    {
                        bitCount -= 8;
                        inAvail++;
                        inIndex--;
                    }
                    s.BABAAB = writePos;
                    r = s.inflate_flush(z, r);
                    writePos = s.BABAAB;
                    writeSpace = ((writePos < s.AABAAB)? (s.AABAAB - writePos - 1): (s.BBAAAB - writePos));
                    // If the flush left output unwritten, return while staying in state 7; end of
                    // block is reported only after the flush brings s.AABAAB level with s.BABAAB.
                    if (s.AABAAB != s.BABAAB)
                    {
                        s.AAAAAB = bitBuffer;
                        s.BBBBB = bitCount;
                        z.avail_in = inAvail;
                        z.total_in += (inIndex - z.next_in_index);
                        z.next_in_index = inIndex;
                        s.BABAAB = writePos;
                        return s.inflate_flush(z, r);
                    }
                    mode = 8;
                    goto case 8;
                // End state: every call from here reports 1 through inflate_flush.
                case 8:
                    r = 1;
                    s.AAAAAB = bitBuffer;
                    s.BBBBB = bitCount;
                    z.avail_in = inAvail;
                    z.total_in += (inIndex - z.next_in_index);
                    z.next_in_index = inIndex;
                    s.BABAAB = writePos;
                    return s.inflate_flush(z, r);
                // Error state is sticky: every later call reports -3 again.
                case 9:
                    r = -3;
                    s.AAAAAB = bitBuffer;
                    s.BBBBB = bitCount;
                    z.avail_in = inAvail;
                    z.total_in += (inIndex - z.next_in_index);
                    z.next_in_index = inIndex;
                    s.BABAAB = writePos;
                    return s.inflate_flush(z, r);
                // Any other mode value reports -2.
                default:
                    r = -2;
                    s.AAAAAB = bitBuffer;
                    s.BBBBB = bitCount;
                    z.avail_in = inAvail;
                    z.total_in += (inIndex - z.next_in_index);
                    z.next_in_index = inIndex;
                    s.BABAAB = writePos;
                    return s.inflate_flush(z, r);
                }
            }
		}

		internal void free(ZStream z)
		{
		}

		/// <summary>
		/// The caller must ensure at least 10 input bytes and 258 bytes of window space, because
		/// input is read and output written without bounds checks. The loop repeats while both
		/// still hold. It returns 0 when it stops for lack of room or input, 1 at end of block and
		/// -3 on a bad code, saving state to s and z in each case.
		/// </summary>
		internal int inflate_fast(int bl, int bd, int[] tl, int tlIndex, int[] td, int tdIndex, InfBlocks s, ZStream z)
		{
			int code;
			int[] table;
			int tableBase;
			int op;
			int bitBuffer;
			int bitCount;
			int inIndex = z.next_in_index;
			int inAvail = z.avail_in;
			bitBuffer = s.AAAAAB;
			bitCount = s.BBBBB;
			int writePos = s.BABAAB;
			int writeSpace = ((writePos < s.AABAAB)? (s.AABAAB - writePos - 1): (s.BBAAAB - writePos));
			int litMask = inflate_mask[bl];
			int distMask = inflate_mask[bd];
			int copyLength;
			do
			{
				// 20 bits cover a literal/length code of up to 15 bits plus its at most 5 extra
				// bits.
				while (bitCount < 20)
				{
					inAvail--;
					bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
					bitCount += 8;
				}
				code = bitBuffer & litMask;
				table = tl;
				tableBase = tlIndex;
				int distance;
				int copyFrom;
				int pos = (tableBase + code) * 3;
				// A literal at the root is written at once and the next symbol starts.
				if ((op = table[pos]) == 0)
				{
					bitBuffer >>= table[pos + 1];
					bitCount -= table[pos + 1];
					s.ABAAAB[writePos++] = (byte)table[pos + 2];
					writeSpace--;
				}
				else
				{
					// Walk link entries until the literal/length code resolves.
					while (true)
					{
						bitBuffer >>= table[pos + 1];
						bitCount -= table[pos + 1];
						if ((op & 16) != 0)
						{
							op &= 15;
							// Match length is the base plus op extra bits.
							copyLength = table[pos + 2] + (bitBuffer & inflate_mask[op]);
							bitBuffer >>= op;
							bitCount -= op;
							// 15 bits cover a distance code; its extra bits are topped up
							// separately below.
							while (bitCount < 15)
							{
								inAvail--;
								bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
								bitCount += 8;
							}
							code = bitBuffer & distMask;
							table = td;
							tableBase = tdIndex;
							pos = (tableBase + code) * 3;
							op = table[pos];
							while (true)
							{
								bitBuffer >>= table[pos + 1];
								bitCount -= table[pos + 1];
								if ((op & 16) != 0)
								{
									op &= 15;
									while (bitCount < op)
									{
										inAvail--;
										bitBuffer |= (z.next_in[inIndex++] & 255) << bitCount;
										bitCount += 8;
									}
									distance = table[pos + 2] + (bitBuffer & inflate_mask[op]);
									bitBuffer >>= op;
									bitCount -= op;
									// Reserve room for the whole match up front; the 258-byte
									// precondition keeps this from going negative within one
									// symbol.
									writeSpace -= copyLength;
									// The source lies before writePos without wrapping. Every
									// match is at least 3 bytes, so two are copied at once.
									// Distance 1 goes byte by byte, because Array.Copy on
									// overlapping ranges copies the original bytes rather than the
									// ones just written.
									if (writePos >= distance)
									{
										copyFrom = writePos - distance;
										if (writePos - copyFrom > 0 && 2 > writePos - copyFrom)
										{
											s.ABAAAB[writePos++] = s.ABAAAB[copyFrom++];
											s.ABAAAB[writePos++] = s.ABAAAB[copyFrom++];
											copyLength -= 2;
										}
										else
										{
											Array.Copy(s.ABAAAB, copyFrom, s.ABAAAB, writePos, 2);
											writePos += 2;
											copyFrom += 2;
											copyLength -= 2;
										}
									}
									else
									{
										// The source wraps: bring it into range, copy the op bytes
										// up to the window end, then continue from index 0 with
										// the rest.
										copyFrom = writePos - distance;
										do
										{
											copyFrom += s.BBAAAB;
										}
										while (copyFrom < 0);
										op = s.BBAAAB - copyFrom;
										if (copyLength > op)
										{
											copyLength -= op;
											if (writePos - copyFrom > 0 && op > writePos - copyFrom)
											{
												do
												{
													s.ABAAAB[writePos++] = s.ABAAAB[copyFrom++];
												}
												while (--op != 0);
											}
											else
											{
												Array.Copy(s.ABAAAB, copyFrom, s.ABAAAB, writePos, op);
												writePos += op;
												copyFrom += op;
												op = 0;
											}
											copyFrom = 0;
										}
									}
									// Copy the rest byte by byte when the source is fewer than
									// copyLength bytes behind writePos (an overlapping pattern),
									// otherwise with one Array.Copy.
									if (writePos - copyFrom > 0 && copyLength > writePos - copyFrom)
									{
										do
										{
											s.ABAAAB[writePos++] = s.ABAAAB[copyFrom++];
										}
										while (--copyLength != 0);
									}
									else
									{
										Array.Copy(s.ABAAAB, copyFrom, s.ABAAAB, writePos, copyLength);
										writePos += copyLength;
										copyFrom += copyLength;
										copyLength = 0;
									}
									break;
								}
								// A link in the distance table: add the sub-table offset and the
								// next op bits, then look up again.
								if ((op & 64) == 0)
								{
									code += table[pos + 2];
									code += bitBuffer & inflate_mask[op];
									pos = (tableBase + code) * 3;
									op = table[pos];
									continue;
								}
								// Give back unread whole bytes, at most as many as this call
								// consumed, before reporting -3.
								z.msg = "invalid distance code";
								copyLength = z.avail_in - inAvail;
								copyLength = ((bitCount >> 3 < copyLength)? (bitCount >> 3): copyLength);
								inAvail += copyLength;
								inIndex -= copyLength;
								bitCount -= copyLength << 3;
								s.AAAAAB = bitBuffer;
								s.BBBBB = bitCount;
								z.avail_in = inAvail;
								z.total_in += inIndex - z.next_in_index;
								z.next_in_index = inIndex;
								s.BABAAB = writePos;
								return -3;
							}
							break;
						}
						// A link in the literal/length table; a literal found there is written at
						// once.
						if ((op & 64) == 0)
						{
							code += table[pos + 2];
							code += bitBuffer & inflate_mask[op];
							pos = (tableBase + code) * 3;
							if ((op = table[pos]) == 0)
							{
								bitBuffer >>= table[pos + 1];
								bitCount -= table[pos + 1];
								s.ABAAAB[writePos++] = (byte)table[pos + 2];
								writeSpace--;
								break;
							}
							continue;
						}
						// End-of-block code: give back unused whole bytes and report 1.
						if ((op & 32) != 0)
						{
							copyLength = z.avail_in - inAvail;
							copyLength = ((bitCount >> 3 < copyLength)? (bitCount >> 3): copyLength);
							inAvail += copyLength;
							inIndex -= copyLength;
							bitCount -= copyLength << 3;
							s.AAAAAB = bitBuffer;
							s.BBBBB = bitCount;
							z.avail_in = inAvail;
							z.total_in += inIndex - z.next_in_index;
							z.next_in_index = inIndex;
							s.BABAAB = writePos;
							return 1;
						}
						z.msg = "invalid literal/length code";
						copyLength = z.avail_in - inAvail;
						copyLength = ((bitCount >> 3 < copyLength)? (bitCount >> 3): copyLength);
						inAvail += copyLength;
						inIndex -= copyLength;
						bitCount -= copyLength << 3;
						s.AAAAAB = bitBuffer;
						s.BBBBB = bitCount;
						z.avail_in = inAvail;
						z.total_in += inIndex - z.next_in_index;
						z.next_in_index = inIndex;
						s.BABAAB = writePos;
						return -3;
					}
				}
			}
			while (writeSpace >= 258 && inAvail >= 10);
			// Return unused whole bytes from the bit buffer, never more than this call read.
			// Example: bitCount 19 after reading 6 bytes gives back 2 bytes, leaving 3 bits.
			copyLength = z.avail_in - inAvail;
			copyLength = ((bitCount >> 3 < copyLength)? (bitCount >> 3): copyLength);
			inAvail += copyLength;
			inIndex -= copyLength;
			bitCount -= copyLength << 3;
			s.AAAAAB = bitBuffer;
			s.BBBBB = bitCount;
			z.avail_in = inAvail;
			z.total_in += inIndex - z.next_in_index;
			z.next_in_index = inIndex;
			s.BABAAB = writePos;
			return 0;
		}
	}
}
