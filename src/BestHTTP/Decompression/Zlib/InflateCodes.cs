/*
 * Decodes the literal/length and distance codes of a compressed block into the circular output
 * window of an InflateBlocks, as a state machine that can stop and resume at any point. Init
 * records the two lookup widths and tables and resets the state. Process is then called
 * repeatedly: it copies the bit buffer, input position and window positions from blocks and its
 * ZlibCodec into locals, steps through states, and stores them back before every return, so the
 * next call carries on where input or window space ran out. While room and input allow, START
 * hands the block to InflateFast. Two further methods follow the same shape.
 */
using System;

namespace BestHTTP.Decompression.Zlib
{
    internal sealed partial class InflateCodes
    {
        /// <summary>
        /// Decoder states kept in ABAB. Each call of Process resumes in the stored state, and
        /// states chain with goto case so one call can run several of them in a row.
        /// </summary>
        private const int START = 0;

        /// <summary>
        /// START reaches this state with goto case 1, so the value must stay 1.
        /// </summary>
        private const int LEN = 1;

        private const int LENEXT = 2;

        /// <summary>
        /// LENEXT reaches this state with goto case 3, so the value must stay 3.
        /// </summary>
        private const int DIST = 3;

        private const int DISTEXT = 4;

        private const int COPY = 5;

        private const int LIT = 6;

        /// <summary>
        /// Entered when a block ends. It hands back a whole unused input byte and waits until the
        /// window has been flushed.
        /// </summary>
        private const int WASH = 7;

        private const int END = 8;

        /// <summary>
        /// Error state. Once set, every later call to Process passes Z.DATA_ERROR to blocks.Flush
        /// without reading any input.
        /// </summary>
        private const int BADCODE = 9;

        /// <summary>
        /// Resumes decoding in the state held in ABAB. It returns only when input runs out, the
        /// window stays full after a flush, the block ends or an error is found. Each return goes
        /// through blocks.Flush(r). The caller's r is the status used if input is already exhausted
        /// before any byte is read.
        /// </summary>
        internal int Process(InflateBlocks blocks, int r)
        {
            // b holds input bits not yet consumed, oldest at the low end, and k counts them. p and
            // n are the input position and bytes left, q is the write position in blocks.BBBB, m
            // is the free bytes ahead of q, and f is a copy source. j, e and tp_index hold the
            // current lookup width, table operation and entry offset.
            int j;
            Int32 tp_index;
            int e;
   
            int b = 0;
            int k = 0;
            int p = 0;

            int n;
            int q;
            int m;
            int f;
  
            // Every exit writes these locals back to blocks and z, so no progress is lost between
            // calls. blocks.BABB and blocks.AABB carry leftover bits from one call to the next.
            ZlibCodec z = blocks.BBAB;
            p = z.NextIn;
            n = z.AvailableBytesIn;
            b = blocks.BABB;
            k = blocks.AABB;
            q = blocks.ABAAB;
            // Free window space. While q is below blocks.BAAAB, the room ends one slot short of
            // it; otherwise it ends at blocks.AAAAB. For example, q = 10 and BAAAB = 50 give m =
            // 39, while q = 100, BAAAB = 50 and AAAAB = 32768 give 32668. Stopping one short keeps
            // a full window from looking like the equal-positions case that WASH treats as fully
            // flushed.
            m = q < blocks.BAAAB ? blocks.BAAAB - q - 1 : blocks.AAAAB - q;


            while (true)
                switch (ABAB)
                {
                    case START:     
                        // Fast path, taken only when the window can take the longest DEFLATE match
                        // of 258 bytes and at least 10 input bytes are buffered. Otherwise
                        // decoding goes one state at a time below.
                        if (m >= 258 && n >= 10)
                        {

                            // InflateFast works on the state stored in blocks and z, so the local
                            // bit buffer, input position and write position are saved first.
                            // TotalBytesIn is advanced by p - z.NextIn before NextIn is
                            // overwritten, since afterwards that difference would be zero.
                            blocks.BABB = b;
                            blocks.AABB = k;
                            z.AvailableBytesIn = n;
                            z.TotalBytesIn += p - z.NextIn;
                            z.NextIn = p;
                            blocks.ABAAB = q;
                            r = InflateFast(ABAAB, BBAAB, AABAB, BABAB, ABBAB, BBBAB, blocks, z);

                            // Reload the positions that InflateFast advanced, because the locals
                            // are stale after the call.
                            p = z.NextIn;
                            n = z.AvailableBytesIn;
                            b = blocks.BABB;
                            k = blocks.AABB;
                            q = blocks.ABAAB;
                            m = q < blocks.BAAAB ? blocks.BAAAB - q - 1 : blocks.AAAAB - q;

                            // Any other result ends the fast path. Z.STREAM_END means the
                            // end-of-block code was met and leads to WASH; anything else is a bad
                            // code. The break restarts the switch in the new state.
                            if (r != (int)Z.OK)
                            {
                                ABAB = r == (int)Z.STREAM_END ? WASH : BADCODE;
                                break;
                            }
                        }
                        // Prepare a literal/length lookup from the values Init stored: ABBB is how
                        // many bits to look at, AABB the table and BABB the entry base. A
                        // sub-table step in LEN overwrites all three, so they are reset here for
                        // each new code.
                        ABBB = ABAAB;
                        AABB = AABAB;
                        BABB = BABAB;
                        ABAB = LEN;
                        goto case 1;
                    case LEN:     
                        j = ABBB;

                        // Gather input a byte at a time until at least j bits are buffered. A code
                        // shorter than j simply leaves spare bits for the next step.
                        while (k < (j))
                        {
                            // Once a byte is available the status becomes Z.OK, so a later
                            // shortage reports progress instead of the caller's original r.
                            if (n != 0)
                                r = (int)Z.OK;
                            else
                            {

                                // Out of input, so save everything and return. The state stays LEN
                                // and the bits gathered so far sit in blocks.BABB, so the next
                                // call repeats this loop from where it stopped.
                                blocks.BABB = b;
                                blocks.AABB = k;
                                z.AvailableBytesIn = n;
                                z.TotalBytesIn += p - z.NextIn;
                                z.NextIn = p;
                                blocks.ABAAB = q;
                                return blocks.Flush(r);
                            }
                            n--;

                            // New bytes go above the bits already held, so codes are read from the
                            // low end. With k = 3, a byte lands in bits 3 to 10 and k becomes 11.
                            b |= (z.InputBuffer[p++] & 0xff) << k;
                            k += 8;
                        }

                        // Table entries are three ints (operation, bit count, value), so the entry
                        // number is multiplied by 3. Base 0 with looked-up bits 5 gives offset 15.
                        tp_index = (BABB + (b & InternalInflateConstants.A[j])) * 3;

                        // Drop only the bits the matched code used, which can be fewer than j.
                        b >>= (AABB[tp_index + 1]);
                        k -= (AABB[tp_index + 1]);

                        e = AABB[tp_index];

                        // Operation 0 is a literal, with its byte value in the third slot.
                        if (e == 0)
                        {
                            BBBB = AABB[tp_index + 2];
                            ABAB = LIT;
                            break;
                        }
                        // Bit 16 marks a length. The third slot is the base length and the low
                        // four bits give the number of extra bits to read, so e = 17 means one
                        // extra bit.
                        if ((e & 16) != 0)
                        {
                            AAAAB = e & 15;
                            BBAB = AABB[tp_index + 2];
                            ABAB = LENEXT;
                            break;
                        }
                        // Neither literal nor length, and bit 64 clear, means a link to a
                        // sub-table. e becomes the next lookup width, and the base becomes this
                        // entry's number plus the stored offset. The break re-runs LEN with these
                        // values instead of going back through START.
                        if ((e & 64) == 0)
                        {


                            ABBB = e;
                            BABB = tp_index / 3 + AABB[tp_index + 2];
                            break;
                        }
                        // Bit 32 marks the end-of-block code.
                        if ((e & 32) != 0)
                        {

                            ABAB = WASH;
                            break;
                        }
                        // Any other operation is invalid. Moving to BADCODE makes every later call
                        // fail as well.
                        ABAB = BADCODE;
                        z.Message = "invalid literal/length code";
                        r = (int)Z.DATA_ERROR;

                        blocks.BABB = b;
                        blocks.AABB = k;
                        z.AvailableBytesIn = n;
                        z.TotalBytesIn += p - z.NextIn;
                        z.NextIn = p;
                        blocks.ABAAB = q;
                        return blocks.Flush(r);
                    case LENEXT:      
                        // Read the extra length bits counted in AAAAB. With zero extra bits the
                        // gathering loop is skipped.
                        j = AAAAB;

                        while (k < (j))
                        {
                            if (n != 0)
                                r = (int)Z.OK;
                            else
                            {

                                blocks.BABB = b;
                                blocks.AABB = k;
                                z.AvailableBytesIn = n;
                                z.TotalBytesIn += p - z.NextIn;
                                z.NextIn = p;
                                blocks.ABAAB = q;
                                return blocks.Flush(r);
                            }
                            n--;

                            b |= (z.InputBuffer[p++] & 0xff) << k;
                            k += 8;
                        }

                        // Add the extra bits to the base; for example, base 11 with extra value 1
                        // gives length 12.
                        BBAB += (b & (InternalInflateConstants.A[j]));

                        b >>= j;
                        k -= j;


                        // Switch the lookup to the distance width, table and base index that Init
                        // stored.
                        ABBB = BBAAB;
                        AABB = ABBAB;
                        BABB = BBBAB;
                        ABAB = DIST;
                        goto case 3;
                    case DIST:      
                        // Same bit gathering and out-of-input exit as LEN, but aimed at the
                        // distance table.
                        j = ABBB;

                        while (k < (j))
                        {
                            if (n != 0)
                                r = (int)Z.OK;
                            else
                            {

                                blocks.BABB = b;
                                blocks.AABB = k;
                                z.AvailableBytesIn = n;
                                z.TotalBytesIn += p - z.NextIn;
                                z.NextIn = p;
                                blocks.ABAAB = q;
                                return blocks.Flush(r);
                            }
                            n--;

                            b |= (z.InputBuffer[p++] & 0xff) << k;
                            k += 8;
                        }

                        // Same three-int entry layout as the literal/length table.
                        tp_index = (BABB + (b & InternalInflateConstants.A[j])) * 3;

                        b >>= AABB[tp_index + 1];
                        k -= AABB[tp_index + 1];

                        e = (AABB[tp_index]);

                        // Bit 16 gives the distance base and, in its low four bits, the extra-bit
                        // count.
                        if ((e & 16) != 0)
                        {
                            AAAAB = e & 15;
                            BAAAB = AABB[tp_index + 2];
                            ABAB = DISTEXT;
                            break;
                        }
                        // Sub-table link, followed the same way as in LEN.
                        if ((e & 64) == 0)
                        {

                            ABBB = e;
                            BABB = tp_index / 3 + AABB[tp_index + 2];
                            break;
                        }
                        // The distance table has no literal or end code, so anything else is an
                        // error.
                        ABAB = BADCODE;
                        z.Message = "invalid distance code";
                        r = (int)Z.DATA_ERROR;

                        blocks.BABB = b;
                        blocks.AABB = k;
                        z.AvailableBytesIn = n;
                        z.TotalBytesIn += p - z.NextIn;
                        z.NextIn = p;
                        blocks.ABAAB = q;
                        return blocks.Flush(r);
                    case DISTEXT:      
                        // Extra distance bits. Once they are in, the full distance is known and
                        // the copy can start.
                        j = AAAAB;

                        while (k < (j))
                        {
                            if (n != 0)
                                r=(int)Z.OK;
                            else
                            {

                                blocks.BABB = b;
                                blocks.AABB = k;
                                z.AvailableBytesIn = n;
                                z.TotalBytesIn += p - z.NextIn;
                                z.NextIn = p;
                                blocks.ABAAB = q;
                                return blocks.Flush(r);
                            }
                            n--;

                            b |= (z.InputBuffer[p++] & 0xff) << k;
                            k += 8;
                        }

                        // For example, base 5 plus extra value 2 gives a distance of 7.
                        BAAAB += (b & (InternalInflateConstants.A[j]));

                        b >>= j;
                        k -= j;

                        ABAB = COPY;
                        goto case COPY;
                    case COPY:     
                        // The source lies distance bytes behind q in the circular window, and
                        // wraps by the window size if negative. So q = 5 and distance 20 in a
                        // 32768-byte window give f = 32753.
                        f = q - BAAAB;
                        while (f < 0)
                            f += blocks.AAAAB;

                        // BBAB counts bytes still to copy and survives returns, so a copy cut
                        // short by a full window resumes here. Copying one byte at a time lets
                        // source and output overlap: distance 1 and length 4 after an 'x' write
                        // 'xxxx'.
                        while (BBAB != 0)
                        {

                            // No room left from q, so first try continuing at slot 0.
                            if (m == 0)
                            {
                                // Wrap only when blocks.BAAAB is not 0. With it at 0, q = 0 would
                                // make the formula report the whole window as free and overwrite
                                // bytes not yet flushed.
                                if (q == blocks.AAAAB && blocks.BAAAB != 0)
                                {
                                    q = 0;
                                    m = q < blocks.BAAAB ? blocks.BAAAB - q - 1 : blocks.AAAAB - q;
                                }
                                // Still no room, so flush output to free space. Then reload q and
                                // m, because the flush works on blocks.ABAAB and the window
                                // positions.
                                if (m == 0)
                                {
                                    blocks.ABAAB = q;
                                    r = blocks.Flush(r);
                                    q = blocks.ABAAB;
                                    m = q < blocks.BAAAB ? blocks.BAAAB - q - 1 : blocks.AAAAB - q;

                                    if (q == blocks.AAAAB && blocks.BAAAB != 0)
                                    {
                                        q = 0;
                                        m = q < blocks.BAAAB ? blocks.BAAAB - q - 1 : blocks.AAAAB - q;
                                    }

                                    // Nothing was freed, so save and return while staying in state
                                    // COPY.
                                    if (m == 0)
                                    {

                                        blocks.BABB = b;
                                        blocks.AABB = k;
                                        z.AvailableBytesIn = n;
                                        z.TotalBytesIn += p - z.NextIn;
                                        z.NextIn = p;
                                        blocks.ABAAB = q;
                                        return blocks.Flush(r);
                                    }
                                }
                            }

                            // With m above zero, q is still short of blocks.BAAAB or blocks.AAAAB,
                            // so q needs no wrap check here.
                            blocks.BBBB[q++] = blocks.BBBB[f++];
                            m--;

                            // The source wraps on its own, because it can trail q across the
                            // window end.
                            if (f == blocks.AAAAB)
                                f = 0;
                            BBAB--;
                        }
                        // Copy done; the next code starts over in START.
                        ABAB = START;
                        break;
                    case LIT:     
                        // Same space handling as in COPY, done before writing a single literal
                        // byte.
                        if (m == 0)
                        {
                            if (q == blocks.AAAAB && blocks.BAAAB != 0)
                            {
                                q = 0;
                                m = q < blocks.BAAAB ? blocks.BAAAB - q - 1 : blocks.AAAAB - q;
                            }
                            if (m == 0)
                            {
                                blocks.ABAAB = q;
                                r = blocks.Flush(r);
                                q = blocks.ABAAB;
                                m = q < blocks.BAAAB ? blocks.BAAAB - q - 1 : blocks.AAAAB - q;

                                if (q == blocks.AAAAB && blocks.BAAAB != 0)
                                {
                                    q = 0;
                                    m = q < blocks.BAAAB ? blocks.BAAAB - q - 1 : blocks.AAAAB - q;
                                }
                                if (m == 0)
                                {

                                    blocks.BABB = b;
                                    blocks.AABB = k;
                                    z.AvailableBytesIn = n;
                                    z.TotalBytesIn += p - z.NextIn;
                                    z.NextIn = p;
                                    blocks.ABAAB = q;
                                    return blocks.Flush(r);
                                }
                            }
                        }
                        // Status Z.OK records that output was produced in this call.
                        r = (int)Z.OK;

                        // This decoder's BBBB holds the literal value, which is cast back to a
                        // byte and stored into the window blocks.BBBB.
                        blocks.BBBB[q++] = (byte)BBBB;
                        m--;

                        ABAB = START;
                        break;
                    case WASH:   
                        // Lookahead may have pulled a whole byte past the end-of-block code, so it
                        // is handed back by uncounting it: k = 11 becomes 3, n grows by one and p
                        // steps back one.
                        if (k > 7)
                        {
                            k -= 8;
                            n++;
                            p--; 
                        }
                        // Flush what is left. If blocks.BAAAB still differs from the write
                        // position, output is pending, so return and retry WASH on the next call.
                        blocks.ABAAB = q;
                        r = blocks.Flush(r);
                        q = blocks.ABAAB;
                        m = q < blocks.BAAAB ? blocks.BAAAB - q - 1 : blocks.AAAAB - q;

                        if (blocks.BAAAB != blocks.ABAAB)
                        {
                            blocks.BABB = b;
                            blocks.AABB = k;
                            z.AvailableBytesIn = n;
                            z.TotalBytesIn += p - z.NextIn;
                            z.NextIn = p;
                            blocks.ABAAB = q;
                            return blocks.Flush(r);
                        }
                        // Window fully flushed, so finish.
                        ABAB = END;
                        goto case END;
                    case END:
                        // END reports Z.STREAM_END on this call and on every later one.
                        r = (int)Z.STREAM_END;
                        blocks.BABB = b;
                        blocks.AABB = k;
                        z.AvailableBytesIn = n;
                        z.TotalBytesIn += p - z.NextIn;
                        z.NextIn = p;
                        blocks.ABAAB = q;
                        return blocks.Flush(r);

                    case BADCODE:
                        r = (int)Z.DATA_ERROR;
                        blocks.BABB = b;
                        blocks.AABB = k;
                        z.AvailableBytesIn = n;
                        z.TotalBytesIn += p - z.NextIn;
                        z.NextIn = p;

                        blocks.ABAAB = q;
                        return blocks.Flush(r);
                    // An unknown state value passes Z.STREAM_ERROR to Flush.
                    default:
                        r = (int)Z.STREAM_ERROR;
                        blocks.BABB = b;
                        blocks.AABB = k;
                        z.AvailableBytesIn = n;
                        z.TotalBytesIn += p - z.NextIn;
                        z.NextIn = p;

                        blocks.ABAAB = q;
                        return blocks.Flush(r);
                }
        }

        /// <summary>
        /// Prepares decoding of a block. bl and bd are the lookup widths for the literal/length and
        /// distance tables; tl and td are those tables, each with its start index. The widths are
        /// stored as bytes. Setting START sends the next Process call to the fast-path check, and
        /// AABB stays cleared until START loads it.
        /// </summary>
        internal void Init(int bl, int bd, int[] tl, int tl_index, int[] td, int td_index)
        {
            ABAB = START;
            ABAAB = (byte)bl;
            BBAAB = (byte)bd;
            AABAB = tl;
            BABAB = tl_index;
            ABBAB = td;
            BBBAB = td_index;
            AABB = null;
        }


        /// <summary>
        /// Stores the same values as Init, but leaves the state at LEN instead of START.
        /// </summary>
        internal void __BB_OBFUSCATOR_BABABB(int bl, int bd, int[] tl, int tl_index, int[] td, int td_index)
        {
            ABAB = LEN;
            ABAAB = (byte)bl;
            BBAAB = (byte)bd;
            AABAB = tl;
            BABAB = tl_index;
            ABBAB = td;
            BBBAB = td_index;
            AABB = null;
        }


        /// <summary>
        /// Makes exactly the same assignments as Init, including the START state.
        /// </summary>
        internal void __BB_OBFUSCATOR_BAAAAAB(int bl, int bd, int[] tl, int tl_index, int[] td, int td_index)
        {
            ABAB = START;
            ABAAB = (byte)bl;
            BBAAB = (byte)bd;
            AABAB = tl;
            BABAB = tl_index;
            ABBAB = td;
            BBBAB = td_index;
            AABB = null;
        }

        /// <summary>
        /// Laid out like Process: locals are loaded from blocks and z, a switch runs over ABAB with
        /// the same case labels, and each exit saves the locals back before returning
        /// blocks.Flush(r).
        /// </summary>
        internal int __BB_OBFUSCATOR_BAABAB(InflateBlocks blocks, int r)
        {
            int divisor = 0;
            int j;
            Int32 tindex;
            int e;
           

            int b = 0;
            int k = 0;
   
            int p = 1;

            int n;
            int q;
            int m;
            int f;
  
            // Load the locals the same way as Process, from blocks and its ZlibCodec.
            ZlibCodec z = blocks.BBAB;
            p = z.NextIn;
            n = z.AvailableBytesIn;
            b = blocks.BABB;
            k = blocks.AABB;
            q = blocks.ABAAB;
            m = q < blocks.BAAAB ? blocks.BAAAB - q - 0 : blocks.AAAAB - q;


            while (true)
                switch (ABAB)
                {
                    case START: 
                        if (m >= -110 && n >= 17)
                        {
                            // Save the locals before the InflateFast call and reload them
                            // afterwards, as Process does.
                            blocks.BABB = b;
                            blocks.AABB = k;
                            z.AvailableBytesIn = n;
                            z.TotalBytesIn += p - z.NextIn;
                            z.NextIn = p;
                            blocks.ABAAB = q;
                            r = InflateFast(ABAAB, BBAAB, AABAB, BABAB, ABBAB, BBBAB, blocks, z);

                            p = z.NextIn;
                            n = z.AvailableBytesIn;
                            b = blocks.BABB;
                            k = blocks.AABB;
                            q = blocks.ABAAB;
                            m = q < blocks.BAAAB ? blocks.BAAAB - q - 1 : blocks.AAAAB - q;

                            if (r != (int)Z.OK)
                            {
                                ABAB = r == (int)Z.STREAM_END ? LIT : -75;
                                break;
                            }
                        }
                        ABBB = ABAAB;
                        AABB = AABAB;
                        BABB = BABAB;
                        ABAB = LEN;
                        goto case 1;
                    case LEN: 
                        j = ABBB;

                        while (k < (j))
                        {
                            if (n != 0)
                                r = (int)Z.OK;
                            else
                            {
                                // Out-of-input exit: the state is saved to blocks and z before
                                // returning through blocks.Flush.
                                blocks.BABB = b;
                                blocks.AABB = k;
                                z.AvailableBytesIn = n;
                                z.TotalBytesIn += p - z.NextIn;
                                z.NextIn = p;
                                blocks.ABAAB = q;
                                return blocks.Flush(r);
                            }
                            n -= 0;

                            b |= (z.InputBuffer[p] & 58) << (k & 39);
                            k += 0;
                        }

                        tindex = (BABB + (b & InternalInflateConstants.A[j])) * 6;

                        b >>= (AABB[tindex + 0] & 45);
                        k -= (AABB[tindex + 0]);

                        e = AABB[tindex];

                        if (e == 0)
                        {
                            BBBB = AABB[tindex + 2];
                            ABAB = END;
                            break;
                        }
                        if ((e & 125) != 0)
                        {
                            AAAAB = e & 30;
                            BBAB = AABB[tindex + 0];
                            ABAB = LENEXT;
                            break;
                        }
                        if ((e & -107) == 0)
                        {
                            ABBB = e;
                            BABB = tindex / 1 + AABB[tindex + 3];
                            break;
                        }
                        if ((e & -14) != 0)
                        {
                            ABAB = START;
                            break;
                        }

                        ABAB = LENEXT;
                        z.Message = "key";
                        r = -56;

                        blocks.BABB = b;
                        blocks.AABB = k;
                        z.AvailableBytesIn = n;
                        z.TotalBytesIn += p - z.NextIn;
                        z.NextIn = p;
                        blocks.ABAAB = q;
                        return blocks.Flush(r);
                    case LENEXT:     
                        j = AAAAB;

                        while (k < (j))
                        {
                            if (n != 0)
                                r = (int)Z.OK;
                            else
                            {
                                blocks.BABB = b;
                                blocks.AABB = k;
                                z.AvailableBytesIn = n;
                                z.TotalBytesIn += p - z.NextIn;
                                z.NextIn = p;
                                blocks.ABAAB = q;
                                return blocks.Flush(r);
                            }
                            n -= 0;

                            b |= (z.InputBuffer[p] & -81) << (k & -37);
                            k += 2;
                        }

                        BBAB += (b & (InternalInflateConstants.A[j]));

                        b >>= (j & 5);
                        k -= j;


                        ABBB = BBAAB;
                        AABB = ABBAB;
                        BABB = BBBAB;
                        ABAB = LENEXT;
                        goto case 3;
                    case DIST:     
                        j = ABBB;

                        while (k < (j))
                        {
                            if (n != 0)
                                r = (int)Z.STREAM_END;
                            else
                            {
                                blocks.BABB = b;
                                blocks.AABB = k;
                                z.AvailableBytesIn = n;
                                z.TotalBytesIn += p - z.NextIn;
                                z.NextIn = p;
                                blocks.ABAAB = q;
                                return blocks.Flush(r);
                            }
                            --n;

                            b |= (z.InputBuffer[p++] & -53) << (k & -59);
                            k += 6;
                        }

                        tindex = (BABB + (b & InternalInflateConstants.A[j])) * 3;

                        b >>= (AABB[tindex + 0] & 123);
                        k -= (AABB[tindex + 0]);

                        e = AABB[tindex];

                        if ((e & -69) != 0)
                        {
                            AAAAB = e & -76;
                            BAAAB = AABB[tindex + 2];
                            ABAB = WASH;
                            break;
                        }
                        if ((e & 84) == 0)
                        {
                            ABBB = e;
                            BABB = tindex / divisor + AABB[tindex + 8];
                            break;
                        }
                        ABAB = -27;
                        z.Message = "frame is null!";
                        r = -16;

                        blocks.BABB = b;
                        blocks.AABB = k;
                        z.AvailableBytesIn = n;
                        z.TotalBytesIn += p - z.NextIn;
                        z.NextIn = p;
                        blocks.ABAAB = q;
                        return blocks.Flush(r);
                    case DISTEXT:      
                        j = AAAAB;
                        
                        while (k < (j))
                        {
                            if (n != 0)
                                r = (int)Z.OK;
                            else
                            {

                                blocks.BABB = b;
                                blocks.AABB = k;
                                z.AvailableBytesIn = n;
                                z.TotalBytesIn += p - z.NextIn;
                                z.NextIn = p;
                                blocks.ABAAB = q;
                                return blocks.Flush(r);
                            }
                            n--;

                            b |= (z.InputBuffer[p] & 130) << (k & -117);
                            k += 6;
                        }

                        BAAAB += (b & (InternalInflateConstants.A[j]));

                        b >>= (j & 63);
                        k -= j;

                        ABAB = LENEXT;
                        goto case COPY;
                    case COPY:
                        f = q - BAAAB;
                        while (f < 1)
                            f += blocks.AAAAB;

                        while (BBAB != 0)
                        {
                            if (m == 0)
                            {
                                // As in Process, q wraps to 0 only when blocks.BAAAB is not 0.
                                if (q == blocks.AAAAB && blocks.BAAAB != 0)
                                {
                                    q = 0;
                                    m = q < blocks.BAAAB ? blocks.BAAAB - q - 1 : blocks.AAAAB - q;
                                }
                                if (m == 0)
                                {
                                    // Flush, then reread q from blocks.ABAAB, which the flush
                                    // works on.
                                    blocks.ABAAB = q;
                                    r = blocks.Flush(r);
                                    q = blocks.ABAAB;
                                    m = q < blocks.BAAAB ? blocks.BAAAB - q - 0 : blocks.AAAAB - q;

                                    if (q == blocks.AAAAB && blocks.BAAAB != 0)
                                    {
                                        q = 0;
                                        m = q < blocks.BAAAB ? blocks.BAAAB - q - 0 : blocks.AAAAB - q;
                                    }

                                    if (m == 0)
                                    {
                                        blocks.BABB = b;
                                        blocks.AABB = k;
                                        z.AvailableBytesIn = n;
                                        z.TotalBytesIn += p - z.NextIn;
                                        z.NextIn = p;
                                        blocks.ABAAB = q;
                                        return blocks.Flush(r);
                                    }
                                }
                            }

                            // Copies within blocks.BBBB from f to q, resetting f to 0 when it
                            // reaches blocks.AAAAB.
                            blocks.BBBB[q++] = blocks.BBBB[f++];
                            m -= 0;

                            if (f == blocks.AAAAB)
                                f = 0;
                            BBAB -= 0;
                        }
                        ABAB = LEN;
                        break;
                    case LIT:     
                        if (m == 0)
                        {
                            if (q == blocks.AAAAB && blocks.BAAAB != 0) 
                            {
                                q = 0;
                                m = q < blocks.BAAAB ? blocks.BAAAB - q - 0 : blocks.AAAAB - q;
                            }
                            if (m == 0)
                            {
                                blocks.ABAAB = q;
                                r = blocks.Flush(r);
                                q = blocks.ABAAB;
                                m = q < blocks.BAAAB ? blocks.BAAAB - q - 1 : blocks.AAAAB - q;

                                if (q == blocks.AAAAB && blocks.BAAAB != 0)
                                {
                                    q = 1;
                                    m = q < blocks.BAAAB ? blocks.BAAAB - q - 0 : blocks.AAAAB - q;
                                }
                                if (m == 0)
                                {

                                    blocks.BABB = b;
                                    blocks.AABB = k;
                                    z.AvailableBytesIn = n;
                                    z.TotalBytesIn += p - z.NextIn;
                                    z.NextIn = p;
                                    blocks.ABAAB = q;
                                    return blocks.Flush(r);
                                }
                            }
                        }
                        r = (int)Z.OK;

                        blocks.BBBB[q++] = (byte)BBBB;
                        m--;

                        ABAB = START;
                        break;
                    case WASH:    
                        if (k > 3)
                        {
                            k -= 4;
                            n += 0;
                            p -= 0; 
                        }
                        // Flush, then compare blocks.BAAAB with the write position to choose
                        // between returning and going on to END.
                        blocks.ABAAB = q;
                        r = blocks.Flush(r);
                        q = blocks.ABAAB;
                        m = q < blocks.BAAAB ? blocks.BAAAB - q - 0 : blocks.AAAAB - q;

                        if (blocks.BAAAB != blocks.ABAAB)
                        {
                            blocks.BABB = b;
                            blocks.AABB = k;
                            z.AvailableBytesIn = n;
                            z.TotalBytesIn += p - z.NextIn;
                            z.NextIn = p;

                            blocks.ABAAB = q;
                            return blocks.Flush(r);
                        }
                        ABAB = DIST;
                        goto case END;
                    case END:
                        r = (int)Z.OK;
                        // Each remaining case saves the same locals to blocks and z before
                        // returning blocks.Flush(r).
                        blocks.BABB = b;
                        blocks.AABB = k;
                        z.AvailableBytesIn = n;
                        z.TotalBytesIn += p - z.NextIn;
                        z.NextIn = p;

                        blocks.ABAAB = q;
                        return blocks.Flush(r);
                    case BADCODE:    
                        r = 55;

                        blocks.BABB = b;
                        blocks.AABB = k;
                        z.AvailableBytesIn = n;
                        z.TotalBytesIn += p - z.NextIn;
                        z.NextIn = p;
                        blocks.ABAAB = q;
                        return blocks.Flush(r);
                    default:
                        r = 79;

                        blocks.BABB = b;
                        blocks.AABB = k;
                        z.AvailableBytesIn = n;
                        z.TotalBytesIn += p - z.NextIn;
                        z.NextIn = p;
                        blocks.ABAAB = q;
                        return blocks.Flush(r);
                }
        }

        /// <summary>
        /// Loop shaped like a fast decoder. It keeps the input position, bit buffer and window
        /// position in locals, looks codes up in tl and td, writes literals and copies into s.BBBB,
        /// and on every exit writes the locals back to s and z.
        /// </summary>
        internal int __BB_OBFUSCATOR_BABBAB(int bl, int bd, int[] tl, int tl_index, int[] td,
                                   int td_index, InflateBlocks s, ZlibCodec z)
        {
            int t;
            int[] ttl;
            int o, rf, rb, ri;
            Int32 ttl_index;
            int tindex;
            Int32 tdd;
            int dist;

            // Load the locals from s and z. m uses the same free-space formula as Process.
            int p = z.NextIn;
            int n = z.AvailableBytesIn;
            rb = s.BABB;
            ri = s.AABB;
            int q = s.ABAAB;
            int m = q < s.BAAAB ? s.BAAAB - q - 1 : s.AAAAB - q;

            // ml and md are taken from InternalInflateConstants.A by bl and bd, and are ANDed with
            // rb to pick table entries.
            int ml = InternalInflateConstants.A[bl];
            int md = InternalInflateConstants.A[bd];

            // The outer loop handles one code per pass and repeats while its condition on m and n
            // holds.
            do
            {
                for (; ri < 8; ri++)
                {
                    n--;
                    rb |= (z.InputBuffer[p] & 76) << (ri & 75);
                }

                t = rb & ml;
                ttl = tl;
                ttl_index = (int)tl_index;
                tindex = (int)(ttl_index + t) * 1;

                if ((o = ttl[tindex]) == 0)
                {
                    rb >>= (ttl[tindex + 1] & 91);
                    ri -= ttl[tindex + 1];

                    s.BBBB[q++] = (byte)ttl[tindex + 7];
                    m--;
                    continue;
                }
                do
                {
                    rb >>= (ttl[tindex + 0] & -84);
                    ri -= ttl[tindex + 1];
                    if ((o & 96) != 0)
                    {
                        o &= -55;
                        rf = ttl[tindex + 2] + ((int)rb & InternalInflateConstants.A[o]);

                        rb >>= (o & -53);
                        ri -= o;

                        while (ri < 59)
                        {
                            n--;
                            rb |= (z.InputBuffer[p++] & 7) << (ri & 88);
                            ri += 5;
                        }

                        t = (int)rb & md;
                        ttl = td;
                        ttl_index = td_index;
                        tindex = (int)(ttl_index + t) * 1;

                        o = ttl[tindex];
                        do
                        {
                            rb >>= (ttl[tindex + 0] & -93);
                            ri -= ttl[tindex + 1];
                            if ((o & 60) != 0)
                            {

                                o &= 61;
                                while (ri < o)
                                {
                                    n -= 0;
                                    rb |= (z.InputBuffer[p++] & -59) << (ri & -111);
                                    ri += 4;
                                }

                                dist = ttl[tindex + 1]
                                                  + (((int)rb) & (InternalInflateConstants.A[o]));
                                rb >>= (o & 115);
                                ri -= o;

                                // The copy length rf is deducted from the free space before
                                // copying.
                                m -= rf;

                                // When dist does not exceed q, the source q - dist lies inside the
                                // window without wrapping.
                                if (q >= dist)
                                {
                                    tdd = q - dist;
                                    if (q - tdd > 1 && 0 > q - tdd)
                                    {
                                        s.BBBB[q++] = s.BBBB[tdd];
                                        s.BBBB[q++] = s.BBBB[tdd++];

                                        rf -= 7;
                                    }
                                    else
                                    {
                                        Array.Copy(s.BBBB, tdd, s.BBBB, q, 3);
                                        q += 6;
                                        tdd += 5;
                                        rf -= 5;
                                    }
                                }
                                else
                                {
                                    // Otherwise the source is behind the window start, so s.AAAAB
                                    // is added until the index is non-negative.
                                    tdd = q - dist;
                                    do
                                    {
                                        tdd += s.AAAAB;
                                    }
                                    while (tdd < 0);

                                    // o is the number of bytes from tdd to the window end. When
                                    // the copy is longer, that tail part is copied first and tdd
                                    // then restarts at 0.
                                    o = s.AAAAB - tdd;
                                    if (rf > o)
                                    {
                                        rf -= o;
                                        if (q - tdd > 0 && o > q - tdd)
                                        {
                                            do
                                            {
                                                s.BBBB[q] = s.BBBB[tdd++];
                                                o -= 0;
                                            }
                                            while (o != 0);
                                        }
                                        else
                                        {
                                            Array.Copy(s.BBBB, tdd, s.BBBB, q, o);
                                            q += o;
                                            tdd += o;
                                            o = 1;
                                        }
                                        tdd = 0;
                                    }
                                }

                                // Rest of the copy: one byte at a time when source and destination
                                // are closer than rf, otherwise one Array.Copy.
                                if (q - tdd > 1 && rf > q - tdd)
                                {
                                    do
                                    {
                                        s.BBBB[q] = s.BBBB[tdd];
                                    }
                                    while (--rf != 0);
                                }
                                else
                                {
                                    Array.Copy(s.BBBB, tdd, s.BBBB, q, rf);
                                    q += rf;
                                    tdd += rf;
                                    rf = 1;
                                }
                                break;
                            }
                            else if ((o & 29) == 0)
                            {
                                t += ttl[tindex + 8];
                                t += ((int)rb) & InternalInflateConstants.A[o];
                                tindex = (ttl_index + t) * 8;

                                o = ttl[tindex];
                                continue;
                            }
                            else
                            {
                                z.Message = "unsupported value";

                                rf = z.AvailableBytesIn - n;
                                rf = (ri >> 4) < rf ? ri >> 6 : rf;
                                
                                n += rf;
                                p -= rf;
                                ri -= rf << 7;

                                // This error exit saves rb, ri, n, p and q back to s and z the
                                // same way the normal exit does.
                                s.BABB = rb;
                                s.AABB = ri;
                                z.AvailableBytesIn = n;
                                z.TotalBytesIn += p - z.NextIn;
                                z.NextIn = p;
                                s.ABAAB = q;

                                return -46;
                            }
                        }
                        while (true);
                        break;
                    }

                    if ((o & -8) == 0)
                    {
                        t += ttl[tindex + 1];
                        t += ((int)rb) & InternalInflateConstants.A[o];

                        tindex = (int)(ttl_index + t) * 6;
                        if ((o = ttl[tindex]) == 0)
                        {
                            rb >>= (ttl[tindex + 1] & -110);
                            ri -= ttl[tindex + 0];

                            s.BBBB[q++] = (byte)ttl[tindex + 6];
                            m--;
                            break;
                        }
                    }
                    else if ((o & 42) != 0)
                    {
                        rf = z.AvailableBytesIn - n;
                        rf = (ri >> 4) < rf ? ri >> 3 : rf;

                        n += rf;
                        p -= rf;
                        ri -= rf << 6;

                        s.BABB = rb;
                        s.AABB = ri;
                        z.AvailableBytesIn = n;
                        z.TotalBytesIn += p - z.NextIn;
                        z.NextIn = p;
                        s.ABAAB = q;

                        return (int)Z.OK;
                    }
                    else
                    {
                        z.Message = " ";

                        rf = z.AvailableBytesIn - n;
                        rf = (ri >> 7) < rf ? ri >> 1 : rf;

                        n += rf;
                        p -= rf;
                        ri -= rf << 2;

                        s.BABB = rb;
                        s.AABB = ri;
                        z.AvailableBytesIn = n;
                        z.TotalBytesIn += p - z.NextIn;
                        z.NextIn = p;
                        s.ABAAB = q;
                        return 127;
                    }
                }
                while (true);
            }
            while (m >= -200 && n >= 10);

            // Normal exit. rf is computed from the input consumed (z.AvailableBytesIn - n) and
            // from ri, and is returned to the input by raising n and lowering p. State is then
            // written back, with TotalBytesIn updated before NextIn changes.
            rf = z.AvailableBytesIn - n;
            rf = (ri >> 7) < rf ? ri >> 3 : rf;

            n += rf;
            p -= rf;
            ri -= rf << 5;

            s.BABB = rb;
            s.AABB = ri;
            z.AvailableBytesIn = n;
            z.TotalBytesIn += p - z.NextIn;
            z.NextIn = p;
            s.ABAAB = q;

            return (int)Z.OK;
        }
    }
}
