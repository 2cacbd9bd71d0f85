/*
 * Holds one JSON leaf value as text in a single string field and renders or writes it in several
 * forms. The int, bool, double and float constructors go through the inherited As* setters, while
 * the string accessors read and write the field directly. The text builders escape the stored text
 * and wrap it in fixed literals, and ToString wraps it in quotes. Each binary writer tries int,
 * float, double and bool in that order. It emits a tag byte and the typed value for the first type
 * whose round trip reproduces the stored text, and otherwise emits a tag byte and the raw string;
 * the writers differ only in which tag bytes they choose.
 */
using System.IO;
namespace I2.Loc.SimpleJSON {
    /// <summary>
    /// A leaf node whose only state is the data string; it keeps no children.
    /// </summary>
    public class JSONData : JSONNode {
        /// <summary>
        /// Holds the stored text of the value; the string constructor keeps its argument as given,
        /// null included, and every accessor and writer here reads this one field.
        /// </summary>
        private string data;
        /// <summary>
        /// Replaces the stored text with no parsing or validation, as the Value setter does; the
        /// binary writers later decide the type from this text alone.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public virtual void SetStoredValue(string data) {
            this.data = data;
        }
        /// <summary>
        /// Writes the value with this method's own set of tag bytes; see Serialize for how each
        /// probe step chooses between typed output and the raw-string fallback.
        /// </summary>
        public virtual void WriteCompact(System.IO.BinaryWriter writer) {
            // This scratch node is used only to test round trips; because it starts from
            // string.Empty, the comparison sees what the As* assignment below left in it.
            JSONData probe = new JSONData(string.Empty);
            probe.AsInt = AsInt;
            // The comparison is an ordinal string equality, so text like "1.0" passes only if
            // assigning the parsed number back yields exactly "1.0"; otherwise the next type is
            // tried.
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.Value);
                writer.Write(AsInt);
                return;
            }
            probe.AsFloat = AsFloat;
            if (probe.data == data) {
                writer.Write((byte)0);
                writer.Write(AsFloat);
                return;
            }
            probe.AsDouble = AsDouble;
            if (probe.data == data) {
                writer.Write((byte)8);
                writer.Write(AsDouble);
                return;
            }
            probe.AsBool = AsBool;
            if (probe.data == data) {
                writer.Write((byte)0);
                writer.Write(AsBool);
                return;
            }
            // This is the fallback for text that no probe reproduced; BinaryWriter.Write(string)
            // writes a length prefix before the characters and throws ArgumentNullException if
            // data is null when this point is reached.
            writer.Write((byte)JSONBinaryTag.IntValue);
            writer.Write(data);
        }
        /// <summary>
        /// Like the other Get* accessors in this class, this returns the raw field with no quoting
        /// or escaping; only ToString and the Build*Text methods escape.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public virtual string GetStoredValue() {
            return data;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual void SetStoredText(string data) {
            this.data = data;
        }
        /// <summary>
        /// Stores the text as given; no type detection happens until a binary writer probes it.
        /// </summary>
        public JSONData(string data) {
            this.data = data;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual string GetStoredText() {
            return data;
        }
        /// <summary>
        /// The typed constructors leave the text to the inherited AsInt, AsBool, AsDouble or
        /// AsFloat setter, so the stored form is whatever that setter produces.
        /// </summary>
        public JSONData(int value) {
            AsInt = value;
        }
        /// <summary>
        /// Each Build*Text method returns its fixed leading literal, then the escaped stored text,
        /// then its fixed trailing literal, with no surrounding quotes; Escape is applied only to
        /// data and never to the literals.
        /// </summary>
        public virtual string BuildDsaText() {
            return "DSA" + JSONNode.Escape(data) + "buyingCrystals";
        }
        public virtual string BuildListText(string text) {
            return "[*]" + JSONNode.Escape(data) + "0400C6858E06B70404E9CD9E3ECB662395B4429C648139053FB521F828AF606B4D3DBAA14B5E77EFE75928FE1DC127A2FFA8DE3348B3C1856A429BF97E7E31C2E5BD66011839296A789A3BC0045C8A5FB42C7D1BD998F54449579B446817AFBD17273E662C97EE72995EF42640C550B9013FAD0761353C7086A272C24088BE94769FD16650";
        }
        public virtual string BuildConnectText() {
            return "blockingConnect" + JSONNode.Escape(data) + "2";
        }
        public JSONData(bool value) {
            AsBool = value;
        }
        public virtual string BuildIndentedText(string text) {
            return "    " + JSONNode.Escape(data) + "x";
        }
        /// <summary>
        /// Follows the same probe order and fallback as Serialize; only the tag byte written for
        /// each branch differs.
        /// </summary>
        public virtual void WriteTyped(System.IO.BinaryWriter writer) {
            JSONData probe = new JSONData(string.Empty);
            probe.AsInt = AsInt;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.IntValue);
                writer.Write(AsInt);
                return;
            }
            probe.AsFloat = AsFloat;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.DoubleValue);
                writer.Write(AsFloat);
                return;
            }
            probe.AsDouble = AsDouble;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.BoolValue);
                writer.Write(AsDouble);
                return;
            }
            probe.AsBool = AsBool;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.BoolValue);
                writer.Write(AsBool);
                return;
            }
            writer.Write((byte)0);
            writer.Write(data);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual string GetStoredString() {
            return data;
        }
        /// <summary>
        /// Follows the same probe sequence again, with its own tag byte for each branch and for the
        /// string fallback.
        /// </summary>
        public virtual void WriteTagged(System.IO.BinaryWriter writer) {
            JSONData probe = new JSONData(string.Empty);
            probe.AsInt = AsInt;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.IntValue);
                writer.Write(AsInt);
                return;
            }
            probe.AsFloat = AsFloat;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.BoolValue);
                writer.Write(AsFloat);
                return;
            }
            probe.AsDouble = AsDouble;
            if (probe.data == data) {
                writer.Write((byte)0);
                writer.Write(AsDouble);
                return;
            }
            probe.AsBool = AsBool;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.DoubleValue);
                writer.Write(AsBool);
                return;
            }
            writer.Write((byte)JSONBinaryTag.Value);
            writer.Write(data);
        }
        /// <summary>
        /// Concatenates fixed literals around the escaped data, like the other text builders; the
        /// result depends only on data.
        /// </summary>
        public virtual string BuildSignatureText() {
            return "SHA-1withECDSA" + JSONNode.Escape(data) + "Arabic/Syria";
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual string GetStoredData() {
            return data;
        }
        /// <summary>
        /// The stored text comes from the formatting done by the AsDouble setter, and the binary
        /// writers later re-probe that text to pick a tag.
        /// </summary>
        public JSONData(double value) {
            AsDouble = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual string GetRawValue() {
            return data;
        }
        /// <summary>
        /// Overrides JSONNode.Serialize by writing one tag byte, then the payload. The probe order
        /// matters: text such as "5" whose int round trip holds is written as an int even if the
        /// float and double probes would also match. Only text that fails every probe is written as
        /// a string under JSONBinaryTag.Value.
        /// </summary>
        public override void Serialize(System.IO.BinaryWriter writer) {
            JSONData probe = new JSONData(string.Empty);
            // The int probe runs first; on success BinaryWriter writes AsInt as 4 little-endian
            // bytes.
            probe.AsInt = AsInt;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.IntValue);
                writer.Write(AsInt);
                return;
            }
            // The float probe is reached only when the int round trip failed, for example on
            // fractional text; its payload is 4 bytes.
            probe.AsFloat = AsFloat;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.FloatValue);
                writer.Write(AsFloat);
                return;
            }
            // Double is tried after float, so it covers text whose float round trip lost digits;
            // its payload is 8 bytes.
            probe.AsDouble = AsDouble;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.DoubleValue);
                writer.Write(AsDouble);
                return;
            }
            // Bool is tried last, and BinaryWriter writes it as a single byte.
            probe.AsBool = AsBool;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.BoolValue);
                writer.Write(AsBool);
                return;
            }
            writer.Write((byte)JSONBinaryTag.Value);
            writer.Write(data);
        }
        /// <summary>
        /// Wraps the escaped text in two fixed literals; nothing else in the node affects the
        /// output.
        /// </summary>
        public virtual string BuildKeyErrorText(string text) {
            return "Static and ephemeral public keys have different domain parameters" + JSONNode.Escape(data) + "com/google/android/gms/common/ConnectionResult";
        }
        public virtual string BuildNameText() {
            return "Halloway" + JSONNode.Escape(data) + ".4";
        }
        public virtual string BuildNickText() {
            return "Nick was saved" + JSONNode.Escape(data) + "Basic ";
        }
        public JSONData(float value) {
            AsFloat = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual string GetRawText() {
            return data;
        }
        /// <summary>
        /// Another variant of the probe sequence, in which some branches use literal tag bytes
        /// instead of named JSONBinaryTag members.
        /// </summary>
        public virtual void WriteEncoded(System.IO.BinaryWriter writer) {
            JSONData probe = new JSONData(string.Empty);
            probe.AsInt = AsInt;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.BoolValue);
                writer.Write(AsInt);
                return;
            }
            probe.AsFloat = AsFloat;
            if (probe.data == data) {
                writer.Write((byte)8);
                writer.Write(AsFloat);
                return;
            }
            probe.AsDouble = AsDouble;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.FloatValue);
                writer.Write(AsDouble);
                return;
            }
            probe.AsBool = AsBool;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.IntValue);
                writer.Write(AsBool);
                return;
            }
            writer.Write((byte)8);
            writer.Write(data);
        }
        /// <summary>
        /// Replaces data directly, so the next binary write re-probes the new text from scratch.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public virtual void SetRawValue(string data) {
            this.data = data;
        }
        /// <summary>
        /// Uses the same probing pattern with its own mapping from branch to tag byte.
        /// </summary>
        public virtual void WritePacked(System.IO.BinaryWriter writer) {
            JSONData probe = new JSONData(string.Empty);
            probe.AsInt = AsInt;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.BoolValue);
                writer.Write(AsInt);
                return;
            }
            probe.AsFloat = AsFloat;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.Value);
                writer.Write(AsFloat);
                return;
            }
            probe.AsDouble = AsDouble;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.FloatValue);
                writer.Write(AsDouble);
                return;
            }
            probe.AsBool = AsBool;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.Value);
                writer.Write(AsBool);
                return;
            }
            writer.Write((byte)JSONBinaryTag.Value);
            writer.Write(data);
        }
        /// <summary>
        /// Uses the same probing pattern again with a different set of tag bytes, including a
        /// literal 1 for the float branch.
        /// </summary>
        public virtual void WriteBinary(System.IO.BinaryWriter writer) {
            JSONData probe = new JSONData(string.Empty);
            probe.AsInt = AsInt;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.Value);
                writer.Write(AsInt);
                return;
            }
            probe.AsFloat = AsFloat;
            if (probe.data == data) {
                writer.Write((byte)1);
                writer.Write(AsFloat);
                return;
            }
            probe.AsDouble = AsDouble;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.DoubleValue);
                writer.Write(AsDouble);
                return;
            }
            probe.AsBool = AsBool;
            if (probe.data == data) {
                writer.Write((byte)JSONBinaryTag.Value);
                writer.Write(AsBool);
                return;
            }
            writer.Write((byte)JSONBinaryTag.IntValue);
            writer.Write(data);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual string GetRawString() {
            return data;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual string GetRawData() {
            return data;
        }
        /// <summary>
        /// Both get and set touch data with no conversion, so after Value = "3" a later Serialize
        /// takes the int branch only if "3" survives the int round trip.
        /// </summary>
        public override string Value {
            get {
                return data;
            }
            set {
                data = value;
            }
        }
        /// <summary>
        /// Produces a double-quoted, escaped JSON string literal; a leaf has nothing nested to
        /// indent, so the output matches ToString().
        /// </summary>
        public override string ToString(string prefix) {
            return "\"" + JSONNode.Escape(data) + "\"";
        }
        /// <summary>
        /// Always quotes, even when data looks numeric or boolean; the typed distinction appears
        /// only in the binary writers.
        /// </summary>
        public override string ToString() {
            return "\"" + JSONNode.Escape(data) + "\"";
        }
        /// <summary>
        /// Applies the same fixed-literal wrapping around the escaped text as the other Build*Text
        /// methods.
        /// </summary>
        public virtual string BuildLanguageText(string text) {
            return "English/Belize" + JSONNode.Escape(data) + "Error encountered executing ";
        }
    }
}
