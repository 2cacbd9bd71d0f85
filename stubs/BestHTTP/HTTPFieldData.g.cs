// Stands in for BestHTTP's HTTPFieldData: the obfuscated getter twins the vendored forms call.
using System.Text;

namespace BestHTTP.Forms
{
    public partial class HTTPFieldData
    {
        public string __BB_OBFUSCATOR_AAAAAAB() => Name;
        public byte[] __BB_OBFUSCATOR_AAAABAB() => Payload;
        public byte[] __BB_OBFUSCATOR_AAABAAB() => Payload;
        public string __BB_OBFUSCATOR_AAABB() => Name;
        public string __BB_OBFUSCATOR_AABAB() => Name;
        public string __BB_OBFUSCATOR_AABABAB() => Name;
        public byte[] __BB_OBFUSCATOR_AABABB() => Payload;
        public byte[] __BB_OBFUSCATOR_AABBAAB() => Payload;
        public string __BB_OBFUSCATOR_AABBAB() => Name;
        public string __BB_OBFUSCATOR_AABBB() => Name;
        public string __BB_OBFUSCATOR_AABBBB() => Name;
        public string __BB_OBFUSCATOR_ABAAAB() => Name;
        public string __BB_OBFUSCATOR_ABAABAB() => Name;
        public byte[] __BB_OBFUSCATOR_ABAABB() => Payload;
        public string __BB_OBFUSCATOR_ABABBB() => Name;
        public string __BB_OBFUSCATOR_ABBAAB() => Name;
        public string __BB_OBFUSCATOR_ABBABAB() => Name;
        public string __BB_OBFUSCATOR_ABBABB() => Name;
        public string __BB_OBFUSCATOR_ABBB() => Name;
        public string __BB_OBFUSCATOR_ABBBAB() => Name;
        public string __BB_OBFUSCATOR_BAAAAAB() => Name;
        public string __BB_OBFUSCATOR_BAAAB() => Name;
        public string __BB_OBFUSCATOR_BAAABB() => Name;
        public byte[] __BB_OBFUSCATOR_BAABB() => Payload;
        public byte[] __BB_OBFUSCATOR_BAABBB() => Payload;
        public string __BB_OBFUSCATOR_BABAAAB() => Name;
        public byte[] __BB_OBFUSCATOR_BABAAB() => Payload;
        public byte[] __BB_OBFUSCATOR_BABAB() => Payload;
        public string __BB_OBFUSCATOR_BABABAB() => Name;
        public string __BB_OBFUSCATOR_BABBAB() => Name;
        public string __BB_OBFUSCATOR_BBAAAAB() => Name;
        public string __BB_OBFUSCATOR_BBAABAB() => Name;
        public string __BB_OBFUSCATOR_BBAABB() => Name;
        public byte[] __BB_OBFUSCATOR_BBABAAB() => Payload;
        public string __BB_OBFUSCATOR_BBBABB() => Name;
        public string __BB_OBFUSCATOR_BBBB() => Name;
        public string __BB_OBFUSCATOR_BBBBAAB() => Name;
        public byte[] __BB_OBFUSCATOR_BBBBAB() => Payload;
        public string __BB_OBFUSCATOR_BBBBB() => Name;
    }
}
