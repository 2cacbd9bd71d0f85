/*
 * Prepares text by setting RTLFixerTool's static flags, then splitting the text into lines or word
 * runs and passing each piece through RTLFixerTool.FixLine.
 */
using System;

namespace I2.Loc
{
	public class RTLFixer
	{
		public RTLFixer()
		{
		}

		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			// These static flags stay set after return and apply to every later FixLine call.
			RTLFixerTool.showTashkeel = showTashkeel;
			RTLFixerTool.useHinduNumbers = useHinduNumbers;
			if (str.Contains("\n"))
			{
				// Turns each "\n" into the platform newline so the split below breaks the text at
				// each one.
				str = str.Replace("\n", Environment.NewLine);
			}
			if (str.Contains(Environment.NewLine))
			{
				string[] separator = new string[1] { Environment.NewLine };
				string[] array = str.Split(separator, StringSplitOptions.None);
				if (array.Length == 0)
				{
					return RTLFixerTool.FixLine(str);
				}
				if (array.Length == 1)
				{
					return RTLFixerTool.FixLine(str);
				}
				string text = RTLFixerTool.FixLine(array[0]);
				for (int i = 1; i < array.Length; i++)
				{
					text = text + Environment.NewLine + RTLFixerTool.FixLine(array[i]);
				}
				return text;
			}
			return RTLFixerTool.FixLine(str);
		}

		public static string Fix(string str, bool ignoreNumbers)
		{
			if (ignoreNumbers)
			{
				return Fix(str);
			}
			string[] array = str.Split(' ');
			string text = string.Empty;
			string text2 = string.Empty;
			foreach (string text3 in array)
			{
				// A word whose middle character is still a lowercase letter after lowercasing is
				// kept as is, after the run gathered before it is fixed. For "x1 hello 22", "x1 "
				// is fixed, "hello " follows unchanged, and "22 " is fixed at the end.
				if (text3.Length > 0 && char.IsLower(text3.ToLower()[text3.Length / 2]))
				{
					text = text + Fix(text2) + text3 + " ";
					text2 = string.Empty;
				}
				else
				{
					text2 = text2 + text3 + " ";
				}
			}
			if (text2 != string.Empty)
			{
				text += Fix(text2);
			}
			return text;
		}

		/// <summary>
		/// Hides tashkeel and turns Hindu numbers on.
		/// </summary>
		public static string Fix(string str)
		{
			return Fix(str, false, true);
		}
	}
}
