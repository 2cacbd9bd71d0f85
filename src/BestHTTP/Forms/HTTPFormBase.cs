/*
 * Collects the fields of an HTTP form, text or binary, into one lazily created list of
 * HTTPFieldData. Each add method fills in defaults (MIME type, file name) and raises flags that
 * summarise the form: IsChanged after any addition or copy, HasBinary once binary content is
 * present, and HasLongValue once a text value exceeds a length threshold. These flags are only
 * ever set to true here, and CopyFrom carries them over from another form.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace BestHTTP.Forms
{
    public partial class HTTPFormBase
    {
        /// <summary>
        /// Threshold in characters: a 257-character text value sets HasLongValue, while a
        /// 256-character one does not.
        /// </summary>
        private const int MaxBeforeLongValueDetect = 256;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<HTTPFieldData> _fields;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isChanged;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _hasBinary;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _hasLongValue;

        /// <summary>
        /// Null until the first add or a copy, so IsEmpty treats a null list and an empty list the
        /// same way.
        /// </summary>
        public List<HTTPFieldData> Fields { get { return this._fields; } set { this._fields = value; } }
        public bool IsChanged { get { return this._isChanged; } protected set { this._isChanged = value; } }
        public bool HasBinary { get { return this._hasBinary; } protected set { this._hasBinary = value; } }
        public bool HasLongValue { get { return this._hasLongValue; } protected set { this._hasLongValue = value; } }
        public bool IsEmpty { get { return this._fields == null || this._fields.Count == 0; } }

        public void AddField(string key, string value)
        {
            this.AddField(key, value, Encoding.UTF8);
        }
        public void AddField(string key, string value, Encoding encoding)
        {
            if (this.Fields == null)
                this.Fields = new List<HTTPFieldData>();

            HTTPFieldData field = new HTTPFieldData();
            field.Name = key;
            field.FileName = null;

            // With a null encoding the MIME type stays unset, though the null encoding is still
            // stored on the field.
            if (encoding != null)
                field.MimeType = "text/plain; charset=" + encoding.WebName;

            field.Text = value;
            field.Encoding = encoding;

            Fields.Add(field);

            this.IsChanged = true;
            // The |= keeps the flag set once any long value is added, and Length counts UTF-16
            // characters, not encoded bytes.
            this.HasLongValue |= value.Length > MaxBeforeLongValueDetect;
        }

        /// <summary>
        /// Copies settings from another form instance.
        /// </summary>
        /// <param name="form"></param>
        public virtual void CopyFrom(HTTPFormBase form)
        {
            // The new list holds the same HTTPFieldData objects as the source, so later edits to a
            // field object show in both forms.
            this.Fields = new List<HTTPFieldData>(form.Fields);
            this.IsChanged = true;
            this.HasBinary = form.HasBinary;
            this.HasLongValue = form.HasLongValue;
        }
        
        #region Binary Data

        /// <summary>
        /// Adds a new binary field.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] content, string fileName)
        {
            AddBinaryData(fieldName, content, fileName, null);
        }

        /// <summary>
        /// Adds a new binary field.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] content)
        {
            AddBinaryData(fieldName, content, null, null);
        }

        /// <summary>
        /// Adds a new binary field.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] content, string fileName, string mimeType)
        {
            if (this.Fields == null)
                this.Fields = new List<HTTPFieldData>();

            HTTPFieldData field = new HTTPFieldData();
            field.Name = fieldName;

            // For example, field "avatar" with no file name gets "avatar.dat".
            if (fileName == null)
                field.FileName = fieldName + ".dat";
            else
                field.FileName = fileName;

            if (mimeType == null)
                field.MimeType = "application/octet-stream";
            else
                field.MimeType = mimeType;

            field.Binary = content;

            this.Fields.Add(field);

            // HasBinary is not reset by any method here, so it stays true for later additions.
            this.IsChanged = this.HasBinary = true;
        }
        #endregion
    }
}
