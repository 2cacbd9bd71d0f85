/*
 * Checks library code bundled with the game without a Device: BestHTTP's three form encoders, its
 * SignalR message parsers and header parser, I2 Localization's CSV reader and SimpleJSON values,
 * and the Crashlytics stack-trace parser. It sits outside the Engine collection, since none of it
 * touches game singletons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using BestHTTP;
using BestHTTP.Forms;
using BestHTTP.JSON;
using BestHTTP.SignalR.Messages;
using I2.Loc;
using I2.Loc.SimpleJSON;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class VendorTests
    {
        [Fact]
        public void UrlEncodedFormEscapesNamesAndValues()
        {
            var form = new HTTPUrlEncodedForm();
            form.AddField("a b", "x&y");
            form.AddField("c", "d");
            // Spaces become %20 and an & inside a value is escaped, so it cannot split the pair.
            Assert.Equal("a%20b=x%26y&c=d", Encoding.UTF8.GetString(form.GetData()));
        }

        [Fact]
        public void MultiPartFormWritesOnePartPerField()
        {
            var form = new HTTPMultiPartForm();
            form.AddField("name", "Ann");
            // Rebuilt the way the form makes it, from its hash code in hex, so the expected body
            // can be spelled out.
            string boundary = "BestHTTP_HTTPMultiPartForm_" + form.GetHashCode().ToString("X");
            Assert.Equal("--" + boundary + "\r\nContent-Disposition: form-data; name=\"name\"\r\nContent-Type: text/plain; charset=utf-8\r\n" +
                "Content-Length: 3\r\n\r\nAnn\r\n--" + boundary + "--\r\n", Encoding.UTF8.GetString(form.GetData()));
        }

        [Fact]
        public void RawJsonFormSendsFieldsAsAnObject()
        {
            var form = new RawJsonForm();
            form.AddField("a", "1");
            form.AddField("b", "x");
            // Values stay strings, so 1 is written quoted.
            Assert.Equal("{\"a\":\"1\",\"b\":\"x\"}", Encoding.UTF8.GetString(form.GetData()));
        }

        [Fact]
        public void FailureMessageParsesItsFields()
        {
            IServerMessage message = new FailureMessage();
            message.Parse(new Dictionary<string, object> { ["I"] = "5", ["E"] = "boom", ["H"] = 1, ["T"] = "trace" });
            var failure = (FailureMessage)message;
            Assert.Equal(5ul, failure.InvocationId);
            Assert.Equal("boom", failure.ErrorMessage);
            Assert.True(failure.IsHubError);
            Assert.Equal("trace", failure.StackTrace);
        }

        [Fact]
        public void MultiMessageParsesEachInnerMessage()
        {
            IServerMessage message = new MultiMessage();
            // Each inner item is typed by its shape: one with H is a method call, one with P a
            // progress message, a bare value a data message; S set to 1 marks initialization.
            message.Parse(Json.Decode("{\"C\":\"d-1\",\"S\":1,\"G\":\"g\",\"M\":[{\"H\":\"hub\",\"M\":\"go\",\"A\":[1]},{\"I\":\"3\",\"P\":{\"I\":\"3\",\"D\":50}},\"x\"]}"));
            var multi = (MultiMessage)message;
            Assert.Equal("d-1", multi.MessageId);
            Assert.True(multi.IsInitialization);
            Assert.Equal("g", multi.GroupsToken);
            Assert.IsType<MethodCallMessage>(multi.Data[0]);
            Assert.Equal(50.0, ((ProgressMessage)multi.Data[1]).Progress);
            Assert.Equal("x", ((DataMessage)multi.Data[2]).Data);
        }

        [Fact]
        public void ProgressMessageParsesIdAndProgress()
        {
            IServerMessage message = new ProgressMessage();
            // D given as the text 12.5 is still read as a double.
            message.Parse(new Dictionary<string, object> { ["P"] = new Dictionary<string, object> { ["I"] = "7", ["D"] = "12.5" } });
            Assert.Equal(7ul, ((ProgressMessage)message).InvocationId);
            Assert.Equal(12.5, ((ProgressMessage)message).Progress);
        }

        [Fact]
        public void HeaderParserKeepsAQuotedValueWhole()
        {
            // The quoted comma does not split the value, and the quotes are dropped.
            Assert.Equal(new[] { "max-age=60", "foo=a,b" }, new BestHTTP.Extensions.HeaderParser("max-age=60, foo=\"a,b\"").Values.Select(v => v.Key + "=" + v.Value));
        }

        [Fact]
        public void LocalizationReaderSplitsQuotedCsv()
        {
            // A doubled quote inside a quoted field gives one quote, and the comma there stays in
            // the field.
            List<string[]> rows = LocalizationReader.ReadCSV("Key,English\nHi,\"Say \"\"hi\"\", Bob\"\n");
            Assert.Equal(new[] { "Key", "English" }, rows[0]);
            Assert.Equal(new[] { "Hi", "Say \"hi\", Bob" }, rows[1]);
        }

        [Fact]
        public void JsonDataKeepsValuesAsText()
        {
            var number = new JSONData(42);
            // The number is held as text, so ToString quotes it, yet AsInt reads it back.
            Assert.Equal("\"42\"", number.ToString());
            Assert.Equal(42, number.AsInt);
            var stream = new MemoryStream();
            number.Serialize(new BinaryWriter(stream));
            // Binary form is the IntValue tag, then the int as four little-endian bytes: 42 gives
            // 42, 0, 0, 0.
            Assert.Equal(new byte[] { (byte)JSONBinaryTag.IntValue, 42, 0, 0, 0 }, stream.ToArray());
            Assert.Equal("\"a\\\"b\"", new JSONData("a\"b").ToString());
        }

        [Fact]
        public void CrashlyticsParsesUnityStackTraces()
        {
            // The parser is a private static method of an internal class, so it is looked up by
            // name.
            Type impl = typeof(Fabric.Crashlytics.Crashlytics).Assembly.GetType("Fabric.Crashlytics.Internal.Impl");
            MethodInfo parse = impl.GetMethod("ParseStackTraceString", BindingFlags.NonPublic | BindingFlags.Static);
            string trace = "Player.Load () (at Assets/Player.cs:42)" + Environment.NewLine + "Stand.Start () (at Assets/Stand.cs:7)";
            var frames = (Dictionary<string, string>[])parse.Invoke(null, new object[] { trace });
            Assert.Equal(2, frames.Length);
            // Each frame yields class and method from the text before the parentheses, and file
            // name and line from the part after at, without the Assets/ folder.
            Assert.Equal(new[] { "Player", "Load", "Player.cs", "42" }, new[] { frames[0]["class"], frames[0]["method"], frames[0]["file"], frames[0]["line"] });
            Assert.Equal("Stand", frames[1]["class"]);
        }
    }
}
