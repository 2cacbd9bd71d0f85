// Stands in for BestHTTP's HTTPFormBase: the obfuscated twins of its members that the vendored forms call or override.
using System.Collections.Generic;

namespace BestHTTP.Forms
{
    public partial class HTTPFormBase
    {
        public virtual byte[] __BB_OBFUSCATOR_AAAAAAB() => GetData();
        public virtual void __BB_OBFUSCATOR_AAAAAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_AAAAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_AAAABB() => GetData();
        public virtual void __BB_OBFUSCATOR_AAAABB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_AAABAAB() => GetData();
        public virtual byte[] __BB_OBFUSCATOR_AAABAB() => GetData();
        public virtual void __BB_OBFUSCATOR_AAABAB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_AAABB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_AAABBB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_AABAAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_AABAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_AABAB() => GetData();
        public virtual void __BB_OBFUSCATOR_AABAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_AABABB() => GetData();
        public virtual void __BB_OBFUSCATOR_AABABB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_AABBAB() => GetData();
        public virtual void __BB_OBFUSCATOR_AABBAB(HTTPRequest request) => PrepareRequest(request);
        public virtual dynamic __BB_OBFUSCATOR_AABBB() => Fields;
        public virtual void __BB_OBFUSCATOR_AABBB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_ABAAAAB() => GetData();
        public virtual byte[] __BB_OBFUSCATOR_ABAAAB() => GetData();
        public virtual void __BB_OBFUSCATOR_ABAAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_ABAAB() => GetData();
        public virtual void __BB_OBFUSCATOR_ABAAB(HTTPFormBase form) => CopyFrom(form);
        public virtual byte[] __BB_OBFUSCATOR_ABAABB() => GetData();
        public virtual void __BB_OBFUSCATOR_ABAABB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_ABABAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_ABABAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_ABABB() => GetData();
        public virtual void __BB_OBFUSCATOR_ABABB(HTTPFormBase form) => CopyFrom(form);
        public virtual void __BB_OBFUSCATOR_ABABB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_ABABBB() => GetData();
        public virtual void __BB_OBFUSCATOR_ABABBB(HTTPRequest request) => PrepareRequest(request);
        public virtual dynamic __BB_OBFUSCATOR_ABBAAAB() => Fields;
        public virtual void __BB_OBFUSCATOR_ABBAAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_ABBAAB() => GetData();
        public virtual byte[] __BB_OBFUSCATOR_ABBAB() => GetData();
        public virtual void __BB_OBFUSCATOR_ABBAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_ABBABB() => GetData();
        public virtual byte[] __BB_OBFUSCATOR_ABBBAB() => GetData();
        public virtual void __BB_OBFUSCATOR_ABBBB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_ABBBBB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_BAAAAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_BAAAAB() => GetData();
        public virtual void __BB_OBFUSCATOR_BAAAAB(HTTPFormBase form) => CopyFrom(form);
        public virtual byte[] __BB_OBFUSCATOR_BAAABB() => GetData();
        public virtual void __BB_OBFUSCATOR_BAAABB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_BAABAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_BAABAB() => GetData();
        public virtual void __BB_OBFUSCATOR_BAABAB(HTTPFormBase form) => CopyFrom(form);
        public virtual void __BB_OBFUSCATOR_BAABAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_BAABB() => GetData();
        public virtual void __BB_OBFUSCATOR_BAABB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_BAABBB() => GetData();
        public virtual void __BB_OBFUSCATOR_BAABBB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_BABAAAB() => GetData();
        public virtual byte[] __BB_OBFUSCATOR_BABAAB() => GetData();
        public virtual void __BB_OBFUSCATOR_BABAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_BABAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_BABABB() => GetData();
        public virtual dynamic __BB_OBFUSCATOR_BABBAB() => IsChanged;
        public virtual void __BB_OBFUSCATOR_BABBAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_BABBB() => GetData();
        public virtual void __BB_OBFUSCATOR_BABBBB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_BBAAAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_BBAAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_BBAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_BBAABB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_BBABAB() => GetData();
        public virtual void __BB_OBFUSCATOR_BBABAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_BBABB() => GetData();
        public virtual void __BB_OBFUSCATOR_BBBAAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_BBBAAB() => GetData();
        public virtual void __BB_OBFUSCATOR_BBBAAB(HTTPRequest request) => PrepareRequest(request);
        public virtual byte[] __BB_OBFUSCATOR_BBBAB() => GetData();
        public virtual byte[] __BB_OBFUSCATOR_BBBABB() => GetData();
        public virtual byte[] __BB_OBFUSCATOR_BBBBAB() => GetData();
        public virtual void __BB_OBFUSCATOR_BBBBB(HTTPRequest request) => PrepareRequest(request);
        public virtual void __BB_OBFUSCATOR_BBBBBB(HTTPRequest request) => PrepareRequest(request);
    }
}
