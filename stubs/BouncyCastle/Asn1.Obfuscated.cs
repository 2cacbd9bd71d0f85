// Stands in for the parts of the BouncyCastle library the vendored fragments call: the obfuscated twins of ASN.1 members that the fragments call or override.
using System.Collections;

namespace Org.BouncyCastle.Asn1
{
    public partial class Asn1InputStream
    {
        internal virtual DerSequence __BB_OBFUSCATOR_AAABB(DefiniteLengthInputStream l) => CreateDerSequence(l);
        internal virtual DerSequence __BB_OBFUSCATOR_AAB(DefiniteLengthInputStream l) => CreateDerSequence(l);
        internal virtual DerSequence __BB_OBFUSCATOR_ABAAB(DefiniteLengthInputStream l) => CreateDerSequence(l);
        internal virtual DerSequence __BB_OBFUSCATOR_ABBAB(DefiniteLengthInputStream l) => CreateDerSequence(l);
        internal virtual DerSequence __BB_OBFUSCATOR_BAAAB(DefiniteLengthInputStream l) => CreateDerSequence(l);
        internal virtual DerSequence __BB_OBFUSCATOR_BAAB(DefiniteLengthInputStream l) => CreateDerSequence(l);
        internal virtual DerSequence __BB_OBFUSCATOR_BBAAB(DefiniteLengthInputStream l) => CreateDerSequence(l);
        internal virtual DerSequence __BB_OBFUSCATOR_BBAB(DefiniteLengthInputStream l) => CreateDerSequence(l);
        internal virtual DerSequence __BB_OBFUSCATOR_BBB(DefiniteLengthInputStream l) => CreateDerSequence(l);
        internal virtual DerSet __BB_OBFUSCATOR_AAAAB(DefiniteLengthInputStream l) => CreateDerSet(l);
        internal virtual DerSet __BB_OBFUSCATOR_AAAB(DefiniteLengthInputStream l) => CreateDerSet(l);
        internal virtual DerSet __BB_OBFUSCATOR_AABAB(DefiniteLengthInputStream l) => CreateDerSet(l);
        internal virtual DerSet __BB_OBFUSCATOR_AABB(DefiniteLengthInputStream l) => CreateDerSet(l);
        internal virtual DerSet __BB_OBFUSCATOR_ABAB(DefiniteLengthInputStream l) => CreateDerSet(l);
        internal virtual DerSet __BB_OBFUSCATOR_ABB(DefiniteLengthInputStream l) => CreateDerSet(l);
        internal virtual DerSet __BB_OBFUSCATOR_ABBB(DefiniteLengthInputStream l) => CreateDerSet(l);
        internal virtual DerSet __BB_OBFUSCATOR_BAABB(DefiniteLengthInputStream l) => CreateDerSet(l);
        internal virtual DerSet __BB_OBFUSCATOR_BAB(DefiniteLengthInputStream l) => CreateDerSet(l);
        internal virtual DerSet __BB_OBFUSCATOR_BABAB(DefiniteLengthInputStream l) => CreateDerSet(l);
        internal virtual DerSet __BB_OBFUSCATOR_BABB(DefiniteLengthInputStream l) => CreateDerSet(l);
        internal virtual DerSet __BB_OBFUSCATOR_BBBAB(DefiniteLengthInputStream l) => CreateDerSet(l);
        internal virtual DerSet __BB_OBFUSCATOR_BBBB(DefiniteLengthInputStream l) => CreateDerSet(l);
    }

    public partial class DerSequence
    {
        internal virtual void __BB_OBFUSCATOR_AAAB(DerOutputStream derOut) => Encode(derOut);
        internal virtual void __BB_OBFUSCATOR_BABB(DerOutputStream derOut) => Encode(derOut);
        public virtual Asn1Encodable __BB_OBFUSCATOR_ABBB(int index) => this[index];
        public virtual Asn1Encodable __BB_OBFUSCATOR_BAAAB(int index) => this[index];
        public virtual Asn1Encodable __BB_OBFUSCATOR_BBAB(int index) => this[index];
        public virtual IEnumerator __BB_OBFUSCATOR_AAAAB() => GetEnumerator();
        public virtual IEnumerator __BB_OBFUSCATOR_AABB() => GetEnumerator();
        public virtual IEnumerator __BB_OBFUSCATOR_ABAB() => GetEnumerator();
        public virtual IEnumerator __BB_OBFUSCATOR_BAAB() => GetEnumerator();
        public virtual int __BB_OBFUSCATOR_BBAAB() => Count;
        public virtual int __BB_OBFUSCATOR_BBB() => Count;
    }

    public abstract partial class Asn1Set
    {
        internal virtual void __BB_OBFUSCATOR_AAAAB(DerOutputStream derOut) => Encode(derOut);
        internal virtual void __BB_OBFUSCATOR_AAABB(DerOutputStream derOut) => Encode(derOut);
        internal virtual void __BB_OBFUSCATOR_ABABAB(DerOutputStream derOut) => Encode(derOut);
        internal virtual void __BB_OBFUSCATOR_ABBAB(DerOutputStream derOut) => Encode(derOut);
        internal virtual void __BB_OBFUSCATOR_BABAAB(DerOutputStream derOut) => Encode(derOut);
        internal virtual void __BB_OBFUSCATOR_BBAAAB(DerOutputStream derOut) => Encode(derOut);
        internal virtual void __BB_OBFUSCATOR_BBBBAB(DerOutputStream derOut) => Encode(derOut);
        internal virtual void __BB_OBFUSCATOR_BBBBB(DerOutputStream derOut) => Encode(derOut);
        public virtual Asn1Encodable __BB_OBFUSCATOR_AAABAB(int index) => this[index];
        public virtual Asn1Encodable __BB_OBFUSCATOR_ABAAB(int index) => this[index];
        public virtual Asn1Encodable __BB_OBFUSCATOR_ABAB(int index) => this[index];
        public virtual IEnumerator __BB_OBFUSCATOR_AABBB() => GetEnumerator();
        public virtual IEnumerator __BB_OBFUSCATOR_ABABB() => GetEnumerator();
        public virtual IEnumerator __BB_OBFUSCATOR_BBBAB() => GetEnumerator();
        public virtual IEnumerator __BB_OBFUSCATOR_BBBB() => GetEnumerator();
        public virtual int __BB_OBFUSCATOR_AABAAB() => Count;
        public virtual int __BB_OBFUSCATOR_AABAB() => Count;
        public virtual int __BB_OBFUSCATOR_AABBAB() => Count;
        public virtual int __BB_OBFUSCATOR_ABBAAB() => Count;
        public virtual int __BB_OBFUSCATOR_ABBB() => Count;
        public virtual int __BB_OBFUSCATOR_ABBBB() => Count;
        public virtual int __BB_OBFUSCATOR_BAAAAB() => Count;
        public virtual int __BB_OBFUSCATOR_BAAAB() => Count;
        public virtual int __BB_OBFUSCATOR_BAABAB() => Count;
        public virtual int __BB_OBFUSCATOR_BABB() => Count;
        public virtual int __BB_OBFUSCATOR_BABBB() => Count;
        public virtual int __BB_OBFUSCATOR_BBABAB() => Count;
        public virtual int __BB_OBFUSCATOR_BBABB() => Count;
        public virtual int __BB_OBFUSCATOR_BBBAAB() => Count;
    }

    public partial class DerIA5String
    {
        public virtual string __BB_OBFUSCATOR_AAAAAB() => GetString();
        public virtual string __BB_OBFUSCATOR_AAAAB() => GetString();
        public virtual string __BB_OBFUSCATOR_AAABAB() => GetString();
        public virtual string __BB_OBFUSCATOR_AAABB() => GetString();
        public virtual string __BB_OBFUSCATOR_AABAAB() => GetString();
        public virtual string __BB_OBFUSCATOR_AABAB() => GetString();
        public virtual string __BB_OBFUSCATOR_AABB() => GetString();
        public virtual string __BB_OBFUSCATOR_AABBB() => GetString();
        public virtual string __BB_OBFUSCATOR_ABAAAB() => GetString();
        public virtual string __BB_OBFUSCATOR_ABAAB() => GetString();
        public virtual string __BB_OBFUSCATOR_ABABAB() => GetString();
        public virtual string __BB_OBFUSCATOR_ABABB() => GetString();
        public virtual string __BB_OBFUSCATOR_ABBAAB() => GetString();
        public virtual string __BB_OBFUSCATOR_ABBAB() => GetString();
        public virtual string __BB_OBFUSCATOR_ABBB() => GetString();
        public virtual string __BB_OBFUSCATOR_ABBBB() => GetString();
        public virtual string __BB_OBFUSCATOR_BAAAAB() => GetString();
        public virtual string __BB_OBFUSCATOR_BAAAB() => GetString();
        public virtual string __BB_OBFUSCATOR_BAABAB() => GetString();
        public virtual string __BB_OBFUSCATOR_BAABB() => GetString();
        public virtual string __BB_OBFUSCATOR_BABAAB() => GetString();
        public virtual string __BB_OBFUSCATOR_BABAB() => GetString();
        public virtual string __BB_OBFUSCATOR_BABB() => GetString();
        public virtual string __BB_OBFUSCATOR_BABBB() => GetString();
        public virtual string __BB_OBFUSCATOR_BBAAAB() => GetString();
        public virtual string __BB_OBFUSCATOR_BBAAB() => GetString();
        public virtual string __BB_OBFUSCATOR_BBAB() => GetString();
        public virtual string __BB_OBFUSCATOR_BBABAB() => GetString();
        public virtual string __BB_OBFUSCATOR_BBABB() => GetString();
        public virtual string __BB_OBFUSCATOR_BBBAAB() => GetString();
        public virtual string __BB_OBFUSCATOR_BBBAB() => GetString();
        public virtual string __BB_OBFUSCATOR_BBBB() => GetString();
        public virtual string __BB_OBFUSCATOR_BBBBB() => GetString();
    }
}
