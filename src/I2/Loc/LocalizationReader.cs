/*
 * Splits localization source text into rows of fields or into term/translation pairs. ReadCSV
 * keeps one index into the whole text; each ParseCSVline call reads one row from it and hands each
 * field span to AddCSVtoken, which moves the field start past the separator and removes quoting.
 * ReadI2CSV splits on "[ln]" and "[*]" markers with no quoting rules. ReadTextAsset evens out line
 * endings and feeds each line to TextAsset_ReadLine, which separates the description, category,
 * term and translation. EncodeString and DecodeString swap line breaks with the "<\n>" marker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Text;

namespace I2.Loc
{
	public class LocalizationReader
	{
        /// <summary>
        /// Takes the characters from BB up to but not including AB, then moves BB one past AB so
        /// the separator is skipped; for "a,b" with BB=0 and AB=1 the token is "a" and BB becomes
        /// 2. Doubled quotes collapse before the outer quotes are stripped, so "x""y" (quotes
        /// included) becomes x"y.
        /// </summary>
        private static void AddCSVtoken(ref List<string> A, ref string B, int AB, ref int BB)
        {
            string a = B.Substring(BB, AB - BB);
            BB = AB + 1;

            // Replace 2 double quotes "" with 1 double qoute "
            a = a.Replace("\"\"", "\"");

            // Remove quotes on the start and end of the string
            if (a.Length>1 && a[0] == '"' && a[a.Length-1] == '"')
                    a = a.Substring(1,a.Length-2);

            A.Add(a);
        }

        public static string EncodeString(string Text)
		{
			if (string.IsNullOrEmpty(Text))
			{
				return string.Empty;
			}
			// "\r\n" is replaced first so a Windows line break becomes one marker rather than two.
			return Text.Replace("\r\n", "<\\n>").Replace("\r", "<\\n>").Replace("\n", "<\\n>");
		}

        public static bool TextAsset_ReadLine(string Line, out string Term, out string Translation, out string Comment, out string Description, out string Category)
		{
			Term = string.Empty;
			Comment = string.Empty;
			Category = string.Empty;
			Description = string.Empty;
			Translation = string.Empty;

			// Only text after the last "//" becomes the description; any earlier "//" stays in the
			// translation.
			int num = Line.LastIndexOf("//");
			if (num >= 0)
			{
				Description = Line.Substring(num + 2).Trim();
				Description = DecodeString(Description);
				Line = Line.Substring(0, num);
			}
			int num2 = Line.IndexOf("=");
			if (num2 < 0)
			{
				return false;
			}
			Term = Line.Substring(0, num2).Trim();
			Translation = Line.Substring(num2 + 1).Trim();
			Translation = Translation.Replace("\r\n", "\n").Replace("\n", "\\n");
			Translation = DecodeString(Translation);
			// A term such as "[UI]Title" gives Category "UI" and Term "Title"; without a closing
			// bracket the term is kept whole.
			if (Term.Length > 2 && Term[0] == '[')
			{
				int num3 = Term.IndexOf(']');
				if (num3 >= 0)
				{
					Category = Term.Substring(1, num3 - 1);
					Term = Term.Substring(num3 + 1);
				}
			}
			// Path separators in the term are normalized after the category prefix is removed.
			ValidateFullTerm(ref Term);
			return true;
		}

        /// <summary>
        /// Each ParseCSVline call moves num past one row, so the loop ends when the whole text is
        /// consumed.
        /// </summary>
        public static List<string[]> ReadCSV(string Text, char Separator = ',')
		{
			int num = 0;
			List<string[]> list = new List<string[]>();
			while (num < Text.Length)
			{
				string[] array = ParseCSVline(Text, ref num, Separator);
				if (array == null)
				{
					break;
				}
				list.Add(array);
			}
			return list;
		}

        public static List<string[]> ReadI2CSV(string Text)
        {
            string[] s = new string[]
            {
                "[*]"
            };
            string[] a = new string[]
            {
                "[ln]"
            };
            List<string[]> list = new List<string[]>();
            string[] array2 = Text.Split(a, StringSplitOptions.None);
            int num2 = 0;
            while (num2 < array2.Length)
            {
                string text = array2[num2];
                list.Add(text.Split(s, StringSplitOptions.None));
                num2++;
            }
            return list;
        }

        public static Dictionary<string, string> ReadTextAsset(TextAsset FileContents)
        {
            string text = Encoding.UTF8.GetString(FileContents.bytes, 0, FileContents.bytes.Length);
            // Line endings are unified before reading so StringReader sees one break per line.
            text = text.Replace("\r\n", "\n");
            text = text.Replace("\r", "\n");
            StringReader stringReader = new StringReader(text);
            string text2;
            Dictionary<string, string> dictionary = new Dictionary<string, string>(StringComparer.Ordinal);
            while ((text2 = stringReader.ReadLine()) != null)
            {
                string key;
                string text3;
                string text4;
                string text5;
                string text6;
                // Lines with no "=", or with an empty term or translation, are skipped; a later
                // duplicate term overwrites the earlier one, and keys are compared
                // case-sensitively.
                if (TextAsset_ReadLine(text2, out key, out text3, out text4, out text5, out text6)
                    && !string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(text3))
                {
                    dictionary[key] = text3;
                }
            }
            return dictionary;
        }

        public static string ReadCSVfile(string path, Encoding Encoding)
		{
			string text = string.Empty;
			using (StreamReader streamReader = new StreamReader(path, Encoding))
			{
				text = streamReader.ReadToEnd();
			}
            // Replace Windows text/line Endings
            text = text.Replace("\r\n", "\n").Replace("\r", "\n");
			return text;
		}

        /// <summary>
        /// Backslashes become slashes, then every slash after the first is removed: "A\B/C" becomes
        /// "A/B/C", the last slash at index 3 is removed giving "A/BC", and the loop stops once the
        /// last slash is the first one.
        /// </summary>
        public static void ValidateFullTerm(ref string keyFull)
		{
			keyFull = keyFull.Replace('\\', '/');
			int num = keyFull.IndexOf('/');
			if (num < 0)
			{
				return;
			}
			int num2;
			while ((num2 = keyFull.LastIndexOf('/')) != num)
			{
				keyFull = keyFull.Remove(num2, 1);
			}
		}

        public static string DecodeString(string Text)
		{
			if (string.IsNullOrEmpty(Text))
			{
				return string.Empty;
			}
			// Decoded breaks are always "\r\n", whatever break was encoded.
			return Text.Replace("<\\n>", "\r\n");
		}

        /// <summary>
        /// flag is true inside a quoted field, where separators and newlines do not end the field
        /// or row.
        /// </summary>
        private static string[] ParseCSVline(string Line, ref int i, char Separator)
        {
            List<string> list = new List<string>();
            int length = Line.Length;
            int num = i;
            bool flag = false;
            while (i < length)
            {
                char c = Line[i];
                if (flag)
                {
                    if (c == '"')
                    {
                        // Inside quotes, a single quote closes the field, a doubled "" is skipped
                        // as an escaped quote, and a tripled """ is read as an escaped quote
                        // followed by the closing one.
                        if (i + 1 >= length || Line[i+1] != '"')
                            flag = false;
                        else
                        if (i + 2 < length && Line[i+2] == '"')
                        {
                            flag = false;
                            i += 2;
                        }
                        else
                            i += 1;
                    }
                }
                else if (c == '\n' || c == Separator)
                {
                    AddCSVtoken(ref list, ref Line, i, ref num);
                    // A newline ends the row; i is moved past it so the next call starts on the
                    // following line.
                    if (c == '\n')
                    {
                        i++;
                        break;
                    }
                }
                else if (c == '"')
                {
                    flag = true;
                }
                i++;
            }
            // Flushes the last field when the text ends without a newline; after a final newline,
            // or a separator at the very end of the text, i equals num, so no empty field is
            // added.
            if (i > num)
            {
                AddCSVtoken(ref list, ref Line, i, ref num);
            }
            return list.ToArray();
        }
    }
}
