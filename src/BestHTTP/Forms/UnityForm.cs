/*
 * Wraps a Unity WWWForm so that form fields become an HTTP request body and a Content-Type header.
 * One private WWWForm reference sits behind the Form property and behind every one-line getter and
 * setter below, so all of them read or replace the same object. The copy methods take the field
 * list from another form. Only when no WWWForm exists yet do they create one and add each field to
 * it as text or binary data. The data and header methods then read that form, so one must come
 * from the constructor, a setter or a copy method before any of them runs, since each dereferences
 * it.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using UnityEngine;

namespace BestHTTP.Forms
{
    /// <summary>
    /// Form whose body bytes and content type are produced by Unity's WWWForm rather than encoded
    /// in this class.
    /// </summary>
    public sealed class UnityForm : HTTPFormBase
    {
        /// <summary>
        /// The single WWWForm this instance holds. It stays null until the WWWForm constructor, the
        /// Form setter, a setter method or a copy method assigns it. It is hidden from the
        /// debugger's variable view.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private WWWForm wf;

        /// <summary>
        /// When the wrapped form's header dictionary holds the probed key, a value read from that
        /// dictionary is set on the request and the method returns. Otherwise a fixed name and
        /// value pair is set. The early return keeps the fallback from overwriting the copied
        /// value.
        /// </summary>
        public override void __BB_OBFUSCATOR_AAAABB(HTTPRequest A)
        {
            if (this.__BB_OBFUSCATOR_AAAB().headers.ContainsKey("ar"))
            {
                A.SetHeader("\n", this.__BB_OBFUSCATOR_AABABB().headers["0"]);
                return;
            }
            A.SetHeader("savegame", "message");
        }

        /// <summary>
        /// Returns the same reference as the Form getter; every parameterless WWWForm-returning
        /// method in this class does the same, so callers may use any of them interchangeably.
        /// </summary>
        [CompilerGenerated]
        public WWWForm __BB_OBFUSCATOR_AAABB()
        {
            return this.wf;
        }

        [CompilerGenerated]
        public WWWForm __BB_OBFUSCATOR_BBBBAB()
        {
            return this.wf;
        }

        /// <summary>
        /// Returns WWWForm.data, the same bytes GetData returns; Unity encodes them from the fields
        /// added to the form so far.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_BABAAB()
        {
            return this.__BB_OBFUSCATOR_AAAB().data;
        }

        [CompilerGenerated]
        public WWWForm __BB_OBFUSCATOR_BAAABB()
        {
            return this.wf;
        }

        [CompilerGenerated]
        public WWWForm __BB_OBFUSCATOR_AABABB()
        {
            return this.wf;
        }

        /// <summary>
        /// Same two-branch shape as the header method above, with its own probed key and its own
        /// fallback pair.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABBBB(HTTPRequest A)
        {
            if (this.__BB_OBFUSCATOR_AAABB().headers.ContainsKey("01FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF"))
            {
                A.SetHeader("ElGamalPrivateKeyParameters are required for decryption.", this.__BB_OBFUSCATOR_BBBBAB().headers["Accept-Encoding"]);
                return;
            }
            A.SetHeader(".mp3", "error is not available unless state is Error.");
        }

        /// <summary>
        /// Another route to WWWForm.data, identical in result to GetData.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_AABBB()
        {
            return this.__BB_OBFUSCATOR_BAAABB().data;
        }

        /// <summary>
        /// Same header pattern, not marked override; it sets exactly one header per call on either
        /// branch.
        /// </summary>
        public void __BB_OBFUSCATOR_BAAAB(HTTPRequest A)
        {
            if (this.__BB_OBFUSCATOR_BABAB().headers.ContainsKey(" "))
            {
                A.SetHeader("reconnecting", this.__BB_OBFUSCATOR_AABABB().headers["1"]);
                return;
            }
            A.SetHeader("Passing converted match to user callback:", "Poly1305 requires a 128 bit IV.");
        }

        [CompilerGenerated]
        public WWWForm __BB_OBFUSCATOR_BAABB()
        {
            return this.wf;
        }

        [CompilerGenerated]
        public WWWForm __BB_OBFUSCATOR_ABABAB()
        {
            return this.wf;
        }

        /// <summary>
        /// Replaces the wrapped form just as the Form setter does, even when a copy method has
        /// already filled the current one.
        /// </summary>
        [CompilerGenerated]
        public void __BB_OBFUSCATOR_BBAAAB(WWWForm A)
        {
            this.wf = A;
        }

        /// <summary>
        /// Copy variant that sets IsChanged to false where the other copy methods set it to true.
        /// The field list is always taken, but the WWWForm is built only when none exists. On an
        /// instance that already wraps a form, this adopts the new fields without adding them to
        /// the body.
        /// </summary>
        public void __BB_OBFUSCATOR_BAAB(HTTPFormBase A)
        {
            this.Fields = A.Fields;
            base.IsChanged = false;
            if (this.__BB_OBFUSCATOR_BBBB() == null)
            {
                this.__BB_OBFUSCATOR_ABBB(new WWWForm());
                if (base.__BB_OBFUSCATOR_AABBB() != null)
                {
                    // Inclusive bounds: with Count = 3 the loop visits indices 0, 1 and 2, while
                    // an empty list gives last = -1 and adds nothing.
                    int first = 0;
                    int last = this.__BB_OBFUSCATOR_ABBAAAB().Count - 1;
                    for (int i = first; i <= last; i++)
                    {
                        HTTPFieldData fieldData = this.Fields[i];
                        // A field goes in as binary data only when its text is null or empty and
                        // binary data exists; every other field, including one with neither, goes
                        // in as a text field.
                        if (string.IsNullOrEmpty(fieldData.Text) && fieldData.__BB_OBFUSCATOR_ABAABB() != null)
                        {
                            this.__BB_OBFUSCATOR_AAAAAB().AddBinaryData(fieldData.__BB_OBFUSCATOR_BABBAB(), fieldData.Binary, fieldData.__BB_OBFUSCATOR_BAAAAAB(), fieldData.__BB_OBFUSCATOR_ABABBB());
                        }
                        else
                        {
                            this.__BB_OBFUSCATOR_AAAAAB().AddField(fieldData.Name, fieldData.__BB_OBFUSCATOR_ABBBAB(), fieldData.Encoding);
                        }
                    }
                }
            }
        }

        [CompilerGenerated]
        public void __BB_OBFUSCATOR_BABBAB(WWWForm A)
        {
            this.wf = A;
        }

        /// <summary>
        /// Same probe-then-fallback header shape; whichever branch runs, the request receives one
        /// SetHeader call.
        /// </summary>
        public void __BB_OBFUSCATOR_BBAB(HTTPRequest A)
        {
            if (this.__BB_OBFUSCATOR_AAABB().headers.ContainsKey("es-CR"))
            {
                A.SetHeader("es", this.__BB_OBFUSCATOR_AAAB().headers["10C0FB15760860DEF1EEF4D696E676875615175D"]);
                return;
            }
            A.SetHeader("IA5String(", "DER");
        }

        [CompilerGenerated]
        public void __BB_OBFUSCATOR_BBABAB(WWWForm A)
        {
            this.wf = A;
        }

        /// <summary>
        /// Leaves the wrapped form null, so a copy method or the Form setter must run before any
        /// body or header method.
        /// </summary>
        public UnityForm()
        {
        }


        /// <summary>
        /// Public view of the wrapped WWWForm, used directly by GetData, PrepareRequest and
        /// CopyFrom.
        /// </summary>
        public WWWForm Form
        {
            [CompilerGenerated]
            get
            {
                return this.wf;
            }
            [CompilerGenerated]
            set
            {
                this.wf = value;
            }
        }

        /// <summary>
        /// Returns the wrapped form's encoded bytes, the same result as GetData.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_BBBAB()
        {
            return this.__BB_OBFUSCATOR_AABABB().data;
        }

        [CompilerGenerated]
        public WWWForm __BB_OBFUSCATOR_BBBB()
        {
            return this.wf;
        }

        [CompilerGenerated]
        public WWWForm __BB_OBFUSCATOR_BABAB()
        {
            return this.wf;
        }

        public override byte[] __BB_OBFUSCATOR_BABBB()
        {
            return this.__BB_OBFUSCATOR_BBBBAB().data;
        }

        /// <summary>
        /// Returns WWWForm.data through another getter alias; not an override.
        /// </summary>
        public byte[] __BB_OBFUSCATOR_BBB()
        {
            return this.__BB_OBFUSCATOR_AAAAAB().data;
        }

        /// <summary>
        /// Header variant with the same early return: the fallback pair is set only when the probed
        /// key is absent from the form's headers.
        /// </summary>
        public override void __BB_OBFUSCATOR_BBBAAB(HTTPRequest A)
        {
            if (this.__BB_OBFUSCATOR_BBBBAB().headers.ContainsKey("RIPEMD256"))
            {
                A.SetHeader("obj", this.__BB_OBFUSCATOR_BBBBAB().headers["Thompson"]);
                return;
            }
            A.SetHeader("prestige", "Corrupted stream - out of bounds length found");
        }

        public override byte[] __BB_OBFUSCATOR_ABBBAB()
        {
            return this.__BB_OBFUSCATOR_BBBB().data;
        }

        public override void __BB_OBFUSCATOR_BBAAB(HTTPRequest A)
        {
            if (this.__BB_OBFUSCATOR_AAAB().headers.ContainsKey(","))
            {
                A.SetHeader("0100000000000000000001B8FA16DFAB9ACA16B6B3", this.__BB_OBFUSCATOR_AABABB().headers["NONEwithDSA"]);
                return;
            }
            A.SetHeader("Image/Worker image", "0400C6858E06B70404E9CD9E3ECB662395B4429C648139053FB521F828AF606B4D3DBAA14B5E77EFE75928FE1DC127A2FFA8DE3348B3C1856A429BF97E7E31C2E5BD66011839296A789A3BC0045C8A5FB42C7D1BD998F54449579B446817AFBD17273E662C97EE72995EF42640C550B9013FAD0761353C7086A272C24088BE94769FD16650");
        }

        /// <summary>
        /// Request body bytes, taken from the WWWForm. With a null form this throws instead of
        /// returning an empty body.
        /// </summary>
        public override byte[] GetData()
        {
            return this.Form.data;
        }

        public byte[] __BB_OBFUSCATOR_AABB()
        {
            return this.__BB_OBFUSCATOR_BAAABB().data;
        }

        [CompilerGenerated]
        public void __BB_OBFUSCATOR_AABAAB(WWWForm A)
        {
            this.wf = A;
        }

        /// <summary>
        /// Another alias of GetData reading the same field.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_ABBAAB()
        {
            return this.__BB_OBFUSCATOR_AAABB().data;
        }

        /// <summary>
        /// Header variant following the same probe, copy and fallback order as PrepareRequest.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABAABB(HTTPRequest A)
        {
            if (this.__BB_OBFUSCATOR_AABABB().headers.ContainsKey("Error while sending PING message!"))
            {
                A.SetHeader("1.2.840.113549.2.10", this.__BB_OBFUSCATOR_AAAAAB().headers["data error"]);
                return;
            }
            A.SetHeader("\n", "putLevelName");
        }

        [CompilerGenerated]
        public void __BB_OBFUSCATOR_ABBB(WWWForm A)
        {
            this.wf = A;
        }

        [CompilerGenerated]
        public WWWForm __BB_OBFUSCATOR_BBAABB()
        {
            return this.wf;
        }

        [CompilerGenerated]
        public void __BB_OBFUSCATOR_AABBAB(WWWForm A)
        {
            this.wf = A;
        }

        [CompilerGenerated]
        public void __BB_OBFUSCATOR_BBBBB(WWWForm A)
        {
            this.wf = A;
        }

        /// <summary>
        /// Copy variant marking the form changed; like CopyFrom it adds fields only when it has
        /// just created the WWWForm.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAAAAB(HTTPFormBase A)
        {
            base.Fields = A.Fields;
            base.IsChanged = true;
            if (this.__BB_OBFUSCATOR_BBAABB() == null)
            {
                this.__BB_OBFUSCATOR_BABBAB(new WWWForm());
                if (base.__BB_OBFUSCATOR_AABBB() != null)
                {
                    int i = 0;
                    while (i < base.Fields.Count)
                    {
                        HTTPFieldData fieldData = base.Fields[i];
                        // Binary test matches CopyFrom's: empty text plus present bytes selects
                        // AddBinaryData.
                        if (string.IsNullOrEmpty(fieldData.__BB_OBFUSCATOR_ABBBAB()) && fieldData.Binary != null)
                        {
                            this.__BB_OBFUSCATOR_BABAB().AddBinaryData(fieldData.__BB_OBFUSCATOR_AAABB(), fieldData.__BB_OBFUSCATOR_BABAB(), fieldData.__BB_OBFUSCATOR_AAAAAAB(), fieldData.__BB_OBFUSCATOR_AABBB());
                        }
                        else
                        {
                            this.__BB_OBFUSCATOR_ABABAB().AddField(fieldData.__BB_OBFUSCATOR_AABBAB(), fieldData.__BB_OBFUSCATOR_ABBBAB(), fieldData.Encoding);
                        }
                        i++;
                    }
                }
            }
        }

        [CompilerGenerated]
        public WWWForm __BB_OBFUSCATOR_AAAAAB()
        {
            return this.wf;
        }

        /// <summary>
        /// Copy variant identical in flow to CopyFrom, checking the field list for null before
        /// iterating.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABAAB(HTTPFormBase A)
        {
            this.Fields = A.Fields;
            base.IsChanged = true;
            if (this.__BB_OBFUSCATOR_BABAB() == null)
            {
                this.__BB_OBFUSCATOR_ABBB(new WWWForm());
                if (this.Fields != null)
                {
                    int i = 0;
                    while (i < this.Fields.Count)
                    {
                        HTTPFieldData fieldData = this.Fields[i];
                        if (string.IsNullOrEmpty(fieldData.__BB_OBFUSCATOR_BBBABB()) && fieldData.Binary != null)
                        {
                            this.__BB_OBFUSCATOR_BAAABB().AddBinaryData(fieldData.Name, fieldData.__BB_OBFUSCATOR_BABAB(), fieldData.__BB_OBFUSCATOR_ABBABAB(), fieldData.__BB_OBFUSCATOR_ABAAAB());
                        }
                        else
                        {
                            this.__BB_OBFUSCATOR_BBBBAB().AddField(fieldData.__BB_OBFUSCATOR_BABBAB(), fieldData.__BB_OBFUSCATOR_ABBABB(), fieldData.Encoding);
                        }
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Header variant that reads the copied value through the Form property rather than a
        /// getter method.
        /// </summary>
        public override void __BB_OBFUSCATOR_AABAB(HTTPRequest A)
        {
            if (this.__BB_OBFUSCATOR_ABABAB().headers.ContainsKey("sq"))
            {
                A.SetHeader("Gibson", this.Form.headers["B-163"]);
                return;
            }
            A.SetHeader("Upgrade time", "scale may not be negative");
        }

        public override byte[] __BB_OBFUSCATOR_ABAAAB()
        {
            return this.Form.data;
        }

        public override byte[] __BB_OBFUSCATOR_BBABB()
        {
            return this.__BB_OBFUSCATOR_AAAB().data;
        }

        /// <summary>
        /// Copy variant marking the form changed; the while loop stops at Count, so an empty list
        /// adds nothing.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABABB(HTTPFormBase A)
        {
            this.Fields = A.Fields;
            this.IsChanged = true;
            if (this.__BB_OBFUSCATOR_ABABAB() == null)
            {
                this.__BB_OBFUSCATOR_BBABAB(new WWWForm());
                if (base.__BB_OBFUSCATOR_AABBB() != null)
                {
                    int i = 0;
                    while (i < this.Fields.Count)
                    {
                        HTTPFieldData fieldData = this.__BB_OBFUSCATOR_ABBAAAB()[i];
                        if (string.IsNullOrEmpty(fieldData.Text) && fieldData.__BB_OBFUSCATOR_AABBAAB() != null)
                        {
                            this.__BB_OBFUSCATOR_BAAABB().AddBinaryData(fieldData.Name, fieldData.Binary, fieldData.__BB_OBFUSCATOR_BAAABB(), fieldData.MimeType);
                        }
                        else
                        {
                            this.__BB_OBFUSCATOR_ABABAB().AddField(fieldData.__BB_OBFUSCATOR_AABAB(), fieldData.__BB_OBFUSCATOR_BABABAB(), fieldData.Encoding);
                        }
                        i++;
                    }
                }
            }
        }

        [CompilerGenerated]
        public WWWForm __BB_OBFUSCATOR_AAAB()
        {
            return this.wf;
        }

        /// <summary>
        /// Copy variant with the same order as CopyFrom: take fields, mark changed, then build only
        /// a missing WWWForm.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAABAB(HTTPFormBase A)
        {
            this.Fields = A.Fields;
            this.IsChanged = true;
            if (this.__BB_OBFUSCATOR_BBAABB() == null)
            {
                this.__BB_OBFUSCATOR_ABAB(new WWWForm());
                if (this.Fields != null)
                {
                    int i = 0;
                    while (i < this.Fields.Count)
                    {
                        HTTPFieldData fieldData = this.__BB_OBFUSCATOR_ABBAAAB()[i];
                        if (string.IsNullOrEmpty(fieldData.Text) && fieldData.Binary != null)
                        {
                            this.__BB_OBFUSCATOR_BABAB().AddBinaryData(fieldData.__BB_OBFUSCATOR_BBAABB(), fieldData.__BB_OBFUSCATOR_BABAB(), fieldData.__BB_OBFUSCATOR_ABBAAB(), fieldData.__BB_OBFUSCATOR_ABABBB());
                        }
                        else
                        {
                            this.__BB_OBFUSCATOR_BBBB().AddField(fieldData.__BB_OBFUSCATOR_AABAB(), fieldData.__BB_OBFUSCATOR_BAAAB(), fieldData.Encoding);
                        }
                        i++;
                    }
                }
            } 
        }

        /// <summary>
        /// Takes the other form's field list and marks this form changed. When no WWWForm is
        /// wrapped yet, it creates one and adds each field in list order, so the multipart body
        /// keeps the caller's order.
        /// </summary>
        public override void CopyFrom(HTTPFormBase A)
        {
            this.Fields = A.Fields;
            this.IsChanged = true;
            if (this.Form == null)
            {
                // Because creation happens only here, a WWWForm supplied to the constructor is
                // kept as it is and the copied fields are not added to it.
                this.Form = new WWWForm();
                if (this.Fields != null)
                {
                    int i = 0;
                    while (i < this.Fields.Count)
                    {
                        HTTPFieldData fieldData = this.Fields[i];
                        // Example: a field with Text null and 10 bytes of Binary goes to
                        // AddBinaryData with its name, file name and MIME type. A field with Text
                        // "a" and binary bytes goes to AddField instead, so its bytes are not
                        // sent.
                        if (string.IsNullOrEmpty(fieldData.Text) && fieldData.Binary != null)
                        {
                            this.Form.AddBinaryData(fieldData.Name, fieldData.Binary, fieldData.FileName, fieldData.MimeType);
                        }
                        else
                        {
                            // The field's Encoding is passed so Unity encodes the text value with
                            // it.
                            this.Form.AddField(fieldData.Name, fieldData.Text, fieldData.Encoding);
                        }
                        i++;
                    }
                }
            }
        }

        [CompilerGenerated]
        public void __BB_OBFUSCATOR_ABAB(WWWForm A)
        {
            this.wf = A;
        }

        [CompilerGenerated]
        public void __BB_OBFUSCATOR_BABB(WWWForm A)
        {
            this.wf = A;
        }

        [CompilerGenerated]
        public void __BB_OBFUSCATOR_AAAAB(WWWForm A)
        {
            this.wf = A;
        }

        /// <summary>
        /// Sets the request's Content-Type from the WWWForm when the form reports one, so the
        /// header describes the body GetData returns, including any multipart boundary. Otherwise
        /// it falls back to the URL-encoded type. The return stops the fallback from replacing the
        /// copied value.
        /// </summary>
        public override void PrepareRequest(HTTPRequest A)
        {
            if (this.Form.headers.ContainsKey("Content-Type"))
            {
                A.SetHeader("Content-Type", this.Form.headers["Content-Type"]);
                return;
            }
            A.SetHeader("Content-Type", "application/x-www-form-urlencoded");
        }

        [CompilerGenerated]
        public void __BB_OBFUSCATOR_ABBAB(WWWForm A)
        {
            this.wf = A;
        }

        /// <summary>
        /// Wraps an existing WWWForm. A later copy method still replaces Fields but adds nothing to
        /// this form.
        /// </summary>
        public UnityForm(WWWForm A)
        {
            this.Form = A;
        }

        /// <summary>
        /// Returns the wrapped form's encoded bytes, matching GetData.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_AAABAB()
        {
            return this.__BB_OBFUSCATOR_BBBB().data;
        }
    }
}
