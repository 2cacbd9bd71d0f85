// Stands in for the Google Play Games plugin's ResultCallbackProxy: the obfuscated twins its subclass overrides.
namespace Com.Google.Android.Gms.Common.Api
{
    public abstract partial class ResultCallbackProxy<R>
    {
        public virtual string __BB_OBFUSCATOR_AAABAB() => toString();
        public virtual string __BB_OBFUSCATOR_BABAAB() => toString();
        public virtual string __BB_OBFUSCATOR_BABBAB() => toString();
        public virtual string __BB_OBFUSCATOR_ABABB() => toString();
        public virtual string __BB_OBFUSCATOR_BBABAB() => toString();
        public virtual void __BB_OBFUSCATOR_BB(R result) { }
        public virtual string __BB_OBFUSCATOR_AABAAB() => toString();
        public virtual void __BB_OBFUSCATOR_ABBBAB(R result) { }
        public virtual string __BB_OBFUSCATOR_BBAB() => toString();
        public virtual void __BB_OBFUSCATOR_AAAAAB(R result) { }
        public virtual void __BB_OBFUSCATOR_AABBAB(R result) { }
        public virtual string __BB_OBFUSCATOR_ABAAAB() => toString();
        public virtual string __BB_OBFUSCATOR_BAABAB() => toString();
        public virtual void __BB_OBFUSCATOR_BAAB(R result) { }
        public virtual string __BB_OBFUSCATOR_ABBBB() => toString();
        public virtual string __BB_OBFUSCATOR_BBAAAB() => toString();
        public virtual string __BB_OBFUSCATOR_BAAAB() => toString();
        public virtual string __BB_OBFUSCATOR_AAAAB() => toString();
        public virtual void __BB_OBFUSCATOR_ABBAB(R result) { }
        public virtual void __BB_OBFUSCATOR_BABAB(R result) { }
        public virtual string __BB_OBFUSCATOR_BBB() => toString();
        public virtual void __BB_OBFUSCATOR_BBBBAB(R result) { }
        public virtual string __BB_OBFUSCATOR_ABBAAB() => toString();
        public virtual string __BB_OBFUSCATOR_BBBAAB() => toString();
        public virtual string __BB_OBFUSCATOR_ABAB() => toString();
        public virtual string __BB_OBFUSCATOR_AABB() => toString();
        public virtual string __BB_OBFUSCATOR_BAB() => toString();
        public virtual void __BB_OBFUSCATOR_AAAB(R result) { }
        public virtual string __BB_OBFUSCATOR_AAB() => toString();
        public virtual void __BB_OBFUSCATOR_ABAAB(R result) { }
        public virtual string __BB_OBFUSCATOR_BABB() => toString();
        public virtual string __BB_OBFUSCATOR_BAAAAB() => toString();
        public virtual void __BB_OBFUSCATOR_AAAABB(R result) { }
        public virtual string __BB_OBFUSCATOR_BBBBB() => toString();
        public virtual string __BB_OBFUSCATOR_ABB() => toString();
        public virtual string __BB_OBFUSCATOR_ABABAB() => toString();
        public virtual string __BB_OBFUSCATOR_BABBB() => toString();
        public virtual string __BB_OBFUSCATOR_BBAAB() => toString();
        public virtual void __BB_OBFUSCATOR_AAABB(R result) { }
        public virtual string __BB_OBFUSCATOR_BBBAB() => toString();
        public virtual string __BB_OBFUSCATOR_AABBB() => toString();
        public virtual string __BB_OBFUSCATOR_BBBB() => toString();
        public virtual void __BB_OBFUSCATOR_BBABB(R result) { }
        public virtual string __BB_OBFUSCATOR_ABBB() => toString();
        public virtual void __BB_OBFUSCATOR_BAABB(R result) { }
        public virtual string __BB_OBFUSCATOR_AABAB() => toString();
    }
}
