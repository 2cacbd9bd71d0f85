/*
 * Holds the raw content bytes of a DER sequence and decodes them into element objects only when a
 * caller first asks for an element, the element count or an enumerator. Each accessor first runs
 * one of the parse methods, which all share the same body. Under a lock on the instance, a parse
 * method reads objects from the bytes, appends them through AddObject, then sets the stored bytes
 * to null. Every other member checks that null. While the bytes are present, the encode methods
 * copy them out unchanged; once parsing has run, they hand the work to the base class, which
 * encodes from the element list.
 */
namespace Org.BouncyCastle.Asn1
{
    using System.Collections;
    /// <summary>
    /// Callers use it as any DerSequence. After parsing, the base collection is the only place the
    /// elements live, which is why every accessor parses before it reads from base.
    /// </summary>
    internal class LazyDerSequence : DerSequence
    {
        /// <summary>
        /// Raw content bytes given to the constructor, or null once they have been parsed into the
        /// base collection. Null is the only sign that parsing is done, and after construction this
        /// class reads and writes the field only inside lock(this).
        /// </summary>
        private byte[] encoded;
        /// <summary>
        /// Indexed accessor: it parses first so that base[index] sees the decoded elements. An
        /// index outside the parsed range is left to the base indexer.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_BBBBB(int index)
        {
            // If the bytes were already parsed, this call only takes the lock, finds null and
            // returns, so repeated indexing costs no further decoding.
            ParseVariant13();
            return base[index];
        }
        /// <summary>
        /// The base enumerator is fetched only after parsing, so it walks the objects read from the
        /// stored bytes.
        /// </summary>
        public virtual IEnumerator __BB_OBFUSCATOR_AABBB()
        {
            ParseVariant10();
            return base.GetEnumerator();
        }
        internal virtual void __BB_OBFUSCATOR_ABAAAAB(DerOutputStream derOut)
        {
            // The lock joins the null check and the write into one step, so a parse on another
            // thread cannot clear the bytes between the check and their use.
            lock (this)
            {
                if (this.encoded == null)
                {
                    // Parsed case: the stored bytes are gone, so the base class encodes the
                    // sequence from its element list.
                    base.Encode(derOut);
                }
                else
                {
                    // Unparsed case: the stored bytes are written out unchanged under the tag
                    // value passed here, so no element objects are built or re-encoded.
                    derOut.WriteEncoded(123, this.encoded);
                }
            }
        }
        public virtual IEnumerator __BB_OBFUSCATOR_ABBAAAB()
        {
            ParseVariant12();
            return base.GetEnumerator();
        }
        /// <summary>
        /// Count accessor: the count is read only after parsing, so it includes every object
        /// decoded from the bytes.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_BABBAAB()
        {
            ParseVariant8();
            return base.Count;
        }
        /// <summary>
        /// Same steps as Parse. Every numbered parse method has this body and guard, so once any
        /// one of them completes, the rest find null and do nothing.
        /// </summary>
        private void ParseVariant1()
        {
            // Locking the instance keeps two threads from both seeing non-null bytes and adding
            // the same elements twice.
            lock (this)
            {
                if (encoded != null)
                {
                    // Reads the whole stored array as a run of consecutive encoded objects; how
                    // each object is decoded is up to the stream class.
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    // ReadObject returning null marks the end of the bytes and ends the loop.
                    while ((obj = input.ReadObject()) != null)
                    {
                        // Objects are appended in the order they appear in the bytes, so index 0
                        // is the first encoded element.
                        AddObject(obj);
                    }
                    // The bytes are cleared only after the loop finishes. If ReadObject throws,
                    // the field keeps the bytes, and a later accessor reads them again from the
                    // start. From this point on, the encode methods delegate to the base class.
                    encoded = null;
                }
            }
        }
        private void ParseVariant2()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_BAABAAB(int index)
        {
            ParseVariant6();
            return base[index];
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_AAAAAB(int index)
        {
            ParseVariant14();
            return base[index];
        }
        public override IEnumerator __BB_OBFUSCATOR_BAAB()
        {
            ParseVariant11();
            return base.GetEnumerator();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_ABABAB()
        {
            ParseVariant9();
            return base.Count;
        }
        public override IEnumerator __BB_OBFUSCATOR_AABB()
        {
            ParseVariant6();
            return base.GetEnumerator();
        }
        public virtual IEnumerator __BB_OBFUSCATOR_AABAAB()
        {
            ParseVariant9();
            return base.GetEnumerator();
        }
        private void ParseVariant3()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        /// <summary>
        /// Uses Parse itself rather than a numbered copy; the result is the same because every copy
        /// shares the null guard.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_AABBAAB(int index)
        {
            Parse();
            return base[index];
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_ABABB()
        {
            ParseVariant1();
            return base.Count;
        }
        /// <summary>
        /// Standard enumerator override: a foreach over the sequence triggers the parse on first
        /// use and then iterates the decoded elements.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            Parse();
            return base.GetEnumerator();
        }
        public virtual IEnumerator __BB_OBFUSCATOR_BAABAB()
        {
            ParseVariant4();
            return base.GetEnumerator();
        }
        /// <summary>
        /// Override of a base encode method. Like the other encode methods, it chooses between the
        /// stored bytes and the base encoding solely by whether parsing has run.
        /// </summary>
        internal override void __BB_OBFUSCATOR_BABB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(-45, this.encoded);
                }
            }
        }
        /// <summary>
        /// Count accessor through ParseVariant14; which parse copy it uses does not change the
        /// count returned.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_BBBBBB()
        {
            ParseVariant14();
            return base.Count;
        }
        private void ParseVariant4()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_BABAB()
        {
            ParseVariant1();
            return base.Count;
        }
        private void ParseVariant5()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_AAABAAB()
        {
            ParseVariant3();
            return base.Count;
        }
        /// <summary>
        /// Another encode variant; only the tag value used for the stored bytes differs from the
        /// others.
        /// </summary>
        internal virtual void __BB_OBFUSCATOR_AAAAAAB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(19, this.encoded);
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_ABBAAB()
        {
            ParseVariant8();
            return base.Count;
        }
        public virtual IEnumerator __BB_OBFUSCATOR_AABBAB()
        {
            ParseVariant2();
            return base.GetEnumerator();
        }
        private void ParseVariant6()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_ABBBB()
        {
            Parse();
            return base.Count;
        }
        /// <summary>
        /// Main parse routine, used by Count, the indexer and GetEnumerator. Example: if the stored
        /// bytes hold two encoded elements, the first call reads two objects, appends both, sets
        /// the field to null and returns. A second call takes the lock, sees null and returns at
        /// once, so Count stays 2.
        /// </summary>
        private void Parse()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        /// <summary>
        /// Encode variant whose parsed case differs from its siblings.
        /// </summary>
        internal virtual void __BB_OBFUSCATOR_AAABB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    // This calls the base class's method of that name instead of base.Encode.
                    // Because a base call is non-virtual, it runs DerSequence's version, not the
                    // override defined in this class.
                    base.__BB_OBFUSCATOR_BABB(derOut);
                }
                else
                {
                    derOut.WriteEncoded(-51, this.encoded);
                }
            }
        }
        /// <summary>
        /// Enumerator accessor: it parses through ParseVariant9 before handing out the base
        /// enumerator.
        /// </summary>
        public virtual IEnumerator __BB_OBFUSCATOR_ABBAB()
        {
            ParseVariant9();
            return base.GetEnumerator();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_AABAAAB()
        {
            ParseVariant10();
            return base.Count;
        }
        /// <summary>
        /// Encode variant: it writes the stored bytes with its own tag value until parsing clears
        /// them.
        /// </summary>
        internal virtual void __BB_OBFUSCATOR_BAAAAAB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(39, this.encoded);
                }
            }
        }
        /// <summary>
        /// Index accessor through Parse. As with all accessors here, the parse runs outside any
        /// caller-held lock, and the base read happens after the lock is released.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_BABBAB(int index)
        {
            Parse();
            return base[index];
        }
        private void ParseVariant7()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        private void ParseVariant8()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_ABBBBB(int index)
        {
            ParseVariant2();
            return base[index];
        }
        public override IEnumerator __BB_OBFUSCATOR_AAAAB()
        {
            ParseVariant9();
            return base.GetEnumerator();
        }
        /// <summary>
        /// Count accessor through ParseVariant7; it returns the base count after any pending parse.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_BBBAAAB()
        {
            ParseVariant7();
            return base.Count;
        }
        /// <summary>
        /// Encode variant: it holds the lock for both the check and the write, as the other encode
        /// methods do.
        /// </summary>
        internal virtual void __BB_OBFUSCATOR_BABBB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(17, this.encoded);
                }
            }
        }
        /// <summary>
        /// Enumerator override: it parses, then returns the base enumerator over the decoded
        /// elements.
        /// </summary>
        public override IEnumerator __BB_OBFUSCATOR_ABAB()
        {
            Parse();
            return base.GetEnumerator();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_BABBBB()
        {
            ParseVariant4();
            return base.Count;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_BABABB(int index)
        {
            ParseVariant7();
            return base[index];
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_BBABBB(int index)
        {
            ParseVariant7();
            return base[index];
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_BAABB(int index)
        {
            ParseVariant4();
            return base[index];
        }
        /// <summary>
        /// Encode variant: it writes the stored bytes unchanged under its own tag value until they
        /// are parsed.
        /// </summary>
        internal virtual void __BB_OBFUSCATOR_BBBAB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(-81, this.encoded);
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_BAABBB(int index)
        {
            ParseVariant14();
            return base[index];
        }
        /// <summary>
        /// Index override: because the member is virtual, indexing through a base-typed reference
        /// still reaches this code and triggers the parse.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override Asn1Encodable __BB_OBFUSCATOR_BBAB(int index)
        {
            Parse();
            return base[index];
        }
        private void ParseVariant9()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        /// <summary>
        /// Indexer override: parsing inside the getter means even the first element lookup sees the
        /// decoded elements.
        /// </summary>
        public override Asn1Encodable this[int index]
        {
            get
            {
                Parse();
                return base[index];
            }
        }
        public virtual IEnumerator __BB_OBFUSCATOR_ABABAAB()
        {
            ParseVariant5();
            return base.GetEnumerator();
        }
        public virtual IEnumerator __BB_OBFUSCATOR_BBABAAB()
        {
            ParseVariant7();
            return base.GetEnumerator();
        }
        public virtual IEnumerator __BB_OBFUSCATOR_ABBBAB()
        {
            ParseVariant13();
            return base.GetEnumerator();
        }
        /// <summary>
        /// Keeps a reference to the caller's array rather than a copy, so changes to that array
        /// before the first parse change what gets decoded. Passing null leaves nothing to parse,
        /// so accessors read the base collection as it is and Encode goes straight to base.Encode.
        /// </summary>
        internal LazyDerSequence(byte[] encoded)
        {
            this.encoded = encoded;
        }
        /// <summary>
        /// Count override: the first read triggers Parse. For example, after two objects are
        /// decoded it returns 2, and later reads skip decoding because the field is null.
        /// </summary>
        public override int Count
        {
            get
            {
                Parse();
                return base.Count;
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_BBAAAAB(int index)
        {
            ParseVariant9();
            return base[index];
        }
        /// <summary>
        /// 48 is 0x30, the DER tag byte of a constructed SEQUENCE. Before parsing, the stored bytes
        /// are written back as the contents under that tag; after parsing, base.Encode writes the
        /// sequence from the element list instead.
        /// </summary>
        internal override void Encode(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(48, this.encoded);
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_AABAB(int index)
        {
            ParseVariant13();
            return base[index];
        }
        /// <summary>
        /// Index override through ParseVariant5: it parses first, then reads base[index].
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override Asn1Encodable __BB_OBFUSCATOR_ABBB(int index)
        {
            ParseVariant5();
            return base[index];
        }
        private void ParseVariant10()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        /// <summary>
        /// Encode override: before parsing it writes the stored bytes under its own tag value;
        /// afterwards it uses base.Encode.
        /// </summary>
        internal override void __BB_OBFUSCATOR_AAAB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(-35, this.encoded);
                }
            }
        }
        /// <summary>
        /// Parses through ParseVariant8 before indexing; which parse copy is called makes no
        /// difference to the element returned.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override Asn1Encodable __BB_OBFUSCATOR_BAAAB(int index)
        {
            ParseVariant8();
            return base[index];
        }
        private void ParseVariant11()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        /// <summary>
        /// Count override through ParseVariant8: it parses any pending bytes, then returns the base
        /// count.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_BBB()
        {
            ParseVariant8();
            return base.Count;
        }
        public virtual IEnumerator __BB_OBFUSCATOR_ABABBB()
        {
            ParseVariant7();
            return base.GetEnumerator();
        }
        public virtual IEnumerator __BB_OBFUSCATOR_BBABAB()
        {
            ParseVariant8();
            return base.GetEnumerator();
        }
        /// <summary>
        /// Encode variant: it writes the stored bytes unchanged under its own tag value until
        /// parsing has run.
        /// </summary>
        internal virtual void __BB_OBFUSCATOR_BBBAAB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(-46, this.encoded);
                }
            }
        }
        /// <summary>
        /// Count override through ParseVariant14; it gives the same count as the Count property.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_BBAAB()
        {
            ParseVariant14();
            return base.Count;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_AAABBB(int index)
        {
            Parse();
            return base[index];
        }
        private void ParseVariant12()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_AABABB()
        {
            ParseVariant2();
            return base.Count;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual Asn1Encodable __BB_OBFUSCATOR_ABBABB(int index)
        {
            ParseVariant2();
            return base[index];
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_AAABAB()
        {
            ParseVariant8();
            return base.Count;
        }
        private void ParseVariant13()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual int __BB_OBFUSCATOR_ABAAAB()
        {
            ParseVariant5();
            return base.Count;
        }
        /// <summary>
        /// Last of the parse copies, used by several index and count accessors. It changes the same
        /// field and base collection as Parse.
        /// </summary>
        private void ParseVariant14()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    encoded = null;
                }
            }
        }
    }
}
