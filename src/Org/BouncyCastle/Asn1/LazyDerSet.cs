/*
 * Holds the raw content bytes of a DER set and decodes them only when an element, the count or an
 * enumerator is requested. Each accessor calls one of several parse methods with the same body.
 * Under a lock on the instance, a parse method reads objects from the bytes, adds them through
 * AddObject, then sets the stored bytes to null. Until that happens, the encode methods write the
 * stored bytes out directly; afterwards they leave encoding to the DerSet base class.
 */
namespace Org.BouncyCastle.Asn1
{
    using System.Collections;
    /// <summary>
    /// Callers use it as any DerSet. The decoded elements live only in the base collection, so each
    /// accessor parses before it reads from base.
    /// </summary>
    internal class LazyDerSet : DerSet
    {
        /// <summary>
        /// Raw content bytes from the constructor, or null after parsing. Every parse and encode
        /// method checks this field under lock(this) to decide what to do.
        /// </summary>
        private byte[] encoded;
        /// <summary>
        /// Enumerator override: parsing first ensures the enumerator walks the objects decoded from
        /// the bytes.
        /// </summary>
        public override IEnumerator __BB_OBFUSCATOR_BBBAB()
        {
            ParseVariant3();
            return base.GetEnumerator();
        }
        internal virtual void __BB_OBFUSCATOR_ABB(DerOutputStream derOut)
        {
            // The lock keeps the null check and the write together, so a concurrent parse cannot
            // clear the bytes halfway through.
            lock (this)
            {
                if (this.encoded == null)
                {
                    // Parsed case: the base class encodes from the element list.
                    base.Encode(derOut);
                }
                else
                {
                    // Unparsed case: the stored bytes go out unchanged under the tag value passed
                    // here.
                    derOut.WriteEncoded(109, this.encoded);
                }
            }
        }
        /// <summary>
        /// Count override: the first read parses; later reads find the field null and return the
        /// base count directly.
        /// </summary>
        public override int Count
        {
            get
            {
                Parse();
                return base.Count;
            }
        }
        internal override void __BB_OBFUSCATOR_ABABAB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(18, this.encoded);
                }
            }
        }
        /// <summary>
        /// Index override through Parse: the element at index is read from the base collection only
        /// after decoding.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override Asn1Encodable __BB_OBFUSCATOR_ABAAB(int index)
        {
            Parse();
            return base[index];
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override Asn1Encodable __BB_OBFUSCATOR_AAABAB(int index)
        {
            ParseVariant4();
            return base[index];
        }
        internal override void __BB_OBFUSCATOR_AAABB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(-33, this.encoded);
                }
            }
        }
        /// <summary>
        /// Count override through ParseVariant5. Every parse copy has the same body, so the count
        /// matches the Count property.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_BAABAB()
        {
            ParseVariant5();
            return base.Count;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override Asn1Encodable __BB_OBFUSCATOR_ABAB(int index)
        {
            ParseVariant9();
            return base[index];
        }
        /// <summary>
        /// Same steps as Parse. Once any parse copy completes, all the others find null and do
        /// nothing.
        /// </summary>
        private void ParseVariant1()
        {
            lock (this)
            {
                if (encoded != null)
                {
                    Asn1InputStream input = new LazyAsn1InputStream(encoded);
                    Asn1Object obj;
                    // Loops until ReadObject returns null at the end of the bytes, adding each
                    // object as it is read.
                    while ((obj = input.ReadObject()) != null)
                    {
                        AddObject(obj);
                    }
                    // The bytes are cleared only after the loop. If ReadObject throws, they stay,
                    // and the next accessor reads them again from the start.
                    encoded = null;
                }
            }
        }
        public override IEnumerator __BB_OBFUSCATOR_AABBB()
        {
            ParseVariant2();
            return base.GetEnumerator();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_BBABB()
        {
            ParseVariant8();
            return base.Count;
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
        public override int __BB_OBFUSCATOR_BBABAB()
        {
            ParseVariant6();
            return base.Count;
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
        /// Enumerator accessor: it parses through ParseVariant1 before returning the base
        /// enumerator.
        /// </summary>
        public virtual IEnumerator __BB_OBFUSCATOR_AAAB()
        {
            ParseVariant1();
            return base.GetEnumerator();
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
        /// <summary>
        /// Encode override: before parsing it writes the stored bytes under its own tag value, and
        /// after parsing it uses base.Encode.
        /// </summary>
        internal override void __BB_OBFUSCATOR_BBBBAB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(-44, this.encoded);
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_BAAAB()
        {
            ParseVariant3();
            return base.Count;
        }
        /// <summary>
        /// Encode variant whose parsed case does not call base.Encode.
        /// </summary>
        internal override void __BB_OBFUSCATOR_BBBBB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.__BB_OBFUSCATOR_BBAAAB(derOut);
                }
                else
                {
                    derOut.WriteEncoded(-68, this.encoded);
                }
            }
        }
        /// <summary>
        /// Same delegation as the method above; only the tag value used for the stored bytes
        /// differs.
        /// </summary>
        internal override void __BB_OBFUSCATOR_AAAAB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.__BB_OBFUSCATOR_BBAAAB(derOut);
                }
                else
                {
                    derOut.WriteEncoded(-115, this.encoded);
                }
            }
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
        /// <summary>
        /// 49 is 0x31, the DER tag byte of a constructed SET. Before parsing, the stored bytes are
        /// written back as the set's contents under that tag; after parsing, base.Encode writes the
        /// set from its elements.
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
                    derOut.WriteEncoded(49, this.encoded);
                }
            }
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
        /// <summary>
        /// Encode override: it holds the lock across the null check and the write, as the other
        /// encode methods do.
        /// </summary>
        internal override void __BB_OBFUSCATOR_ABBAB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(-107, this.encoded);
                }
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_BABBB()
        {
            ParseVariant9();
            return base.Count;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_BBBAAB()
        {
            ParseVariant2();
            return base.Count;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_AABAB()
        {
            ParseVariant7();
            return base.Count;
        }
        public override IEnumerator __BB_OBFUSCATOR_BBBB()
        {
            ParseVariant2();
            return base.GetEnumerator();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_AABAAB()
        {
            ParseVariant2();
            return base.Count;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_AABBAB()
        {
            ParseVariant3();
            return base.Count;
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
        /// <summary>
        /// Standard enumerator override: a foreach over the set triggers the parse on first use.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            Parse();
            return base.GetEnumerator();
        }
        /// <summary>
        /// Encode override: the sibling methods above reach this class's version only through
        /// virtual calls, not through their base calls.
        /// </summary>
        internal override void __BB_OBFUSCATOR_BBAAAB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(-24, this.encoded);
                }
            }
        }
        /// <summary>
        /// Encode variant: it writes the stored bytes under its own tag value until they are
        /// parsed.
        /// </summary>
        internal virtual void __BB_OBFUSCATOR_BBB(DerOutputStream derOut)
        {
            lock (this)
            {
                if (this.encoded == null)
                {
                    base.Encode(derOut);
                }
                else
                {
                    derOut.WriteEncoded(16, this.encoded);
                }
            }
        }
        public override IEnumerator __BB_OBFUSCATOR_ABABB()
        {
            ParseVariant2();
            return base.GetEnumerator();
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
        /// <summary>
        /// Main parse routine, used by Count, the indexer and GetEnumerator. Example: with three
        /// encoded elements stored, the first call adds three objects and clears the field. Count
        /// then returns 3, and later calls return at once.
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
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_ABBB()
        {
            ParseVariant2();
            return base.Count;
        }
        /// <summary>
        /// Indexer override: the first lookup by position triggers decoding, and later lookups read
        /// base directly.
        /// </summary>
        public override Asn1Encodable this[int index]
        {
            get
            {
                Parse();
                return base[index];
            }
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
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_ABBAAB()
        {
            ParseVariant5();
            return base.Count;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_BABB()
        {
            ParseVariant3();
            return base.Count;
        }
        /// <summary>
        /// Keeps the caller's array by reference, without copying it. A null argument means nothing
        /// is ever parsed, and Encode goes straight to base.Encode.
        /// </summary>
        internal LazyDerSet(byte[] encoded)
        {
            this.encoded = encoded;
        }
        /// <summary>
        /// Encode override: it writes the stored bytes under its own tag value until parsing clears
        /// them.
        /// </summary>
        internal override void __BB_OBFUSCATOR_BABAAB(DerOutputStream derOut)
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
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_BAAAAB()
        {
            ParseVariant7();
            return base.Count;
        }
        /// <summary>
        /// Count override through ParseVariant7; like every count accessor here, it parses any
        /// pending bytes first.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override int __BB_OBFUSCATOR_ABBBB()
        {
            ParseVariant7();
            return base.Count;
        }
    }
}
