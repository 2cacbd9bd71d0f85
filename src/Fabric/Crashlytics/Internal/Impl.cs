using System;
using System.Collections.Generic;
using System.Diagnostics;

using System.Text.RegularExpressions;

using Fabric.Crashlytics.Internal;
using Fabric.Internal.Runtime;

namespace Fabric.Crashlytics.Internal {
	// Default (no-op) implementation of functionality.
	class Impl {
		protected const string TAG = "Crashlytics";

		static public Impl Make() {
			#if UNITY_ANDROID && !UNITY_EDITOR
			return new AndroidImpl();
			#elif UNITY_IPHONE && !UNITY_EDITOR
			return new iOSImpl();
			#else
			return new Impl();
			#endif
		}

		private delegate Dictionary<string, string> FrameParser(string line);

		private static readonly string filenameUnknown = "<filename unknown>";

		private static readonly string[] frameDelimiter = new string[] { System.Environment.NewLine };
		private static readonly string argumentPattern = "\\s?\\(.*\\)";
		private static readonly string androidPattern = @"(?<class>[^\s]+)\.(?<method>[^\s\.]+)" + argumentPattern;
		private static readonly string iOSPattern     = androidPattern + @" .*[/|\\](?<file>.+):(?<line>\d+)";


		protected static Dictionary<string, string>[] ParseStackTraceString(string stackTrace) {
			List<Dictionary<string, string>> frames = new List<Dictionary<string, string>>();
			string[] lines = stackTrace.Split(frameDelimiter, System.StringSplitOptions.None);
			if (lines.Length < 1) {
				return frames.ToArray();
			}

			string pattern;
			if (Regex.Matches(lines[0], iOSPattern).Count == 1) {
				pattern = iOSPattern;
			} else if (Regex.Matches(lines[0], androidPattern).Count == 1) {
				pattern = androidPattern;
			} else {
				return frames.ToArray();
			}

			foreach (string line in lines) {
				Dictionary<string, string> frame = ParseFrameString(pattern, line);
				if (frame != null) {
					frames.Add(frame);
				}
			}

			return frames.ToArray();
		}

		private static Dictionary<string, string> ParseFrameString(string pattern, string line) {
			MatchCollection matches = Regex.Matches(line, pattern);
			if (matches.Count < 1) {
				return null;
			}

			Match match = matches[0];
			if (!match.Groups["class"].Success || !match.Groups["method"].Success) {
				return null;
			}

			string fileString = match.Groups["file"].Success ? match.Groups["file"].Value : match.Groups["class"].Value;
			string lineString = match.Groups["line"].Success ? match.Groups["line"].Value : "0";

			// Wipe out the filename in favor of the class name because GCC (which compiles iOS behind
			// the scenes currently) doesn't retain the actual filename.
			if (fileString == filenameUnknown) {
				fileString = match.Groups["class"].Value;
				lineString = "0";
			}

			Dictionary<string, string> result = new Dictionary<string, string> {
				{ "class",  match.Groups["class"].Value },
				{ "method", match.Groups["method"].Value },
				{ "file",   fileString },
				{ "line",   lineString }
			};
			return result;
		}

		public virtual void RecordCustomException(string name, string reason, StackTrace stackTrace) {
			Utils.Log(TAG, "Would record custom exception if running on a physical device: " + name + ", " + reason);
		}

		public virtual void RecordCustomException(string name, string reason, string stackTrace) {
			Utils.Log(TAG, "Would record custom exception if running on a physical device: " + name + ", " + reason);
		}
		
		public virtual void Crash() {
			Utils.Log(TAG, "Method Crash () is unimplemented on this platform");
		}

		public virtual void ThrowNonFatal() {
			string value = null;
			string lowered = value.ToLower();
			Utils.Log(TAG, lowered);
		}

		public virtual void SetDebugMode(bool debug) {}
		public virtual void SetUserEmail(string email) {
			Utils.Log(TAG, "Would set user email if running on a physical device: " + email);
		}
		public virtual void SetUserName(string name) {
			Utils.Log(TAG, "Would set user name if running on a physical device: " + name);
		}
		public virtual void SetUserIdentifier(string identifier) {
			Utils.Log(TAG, "Would set user identifier if running on a physical device: " + identifier);
		}
		public virtual void SetKeyValue(string key, string value) {
			Utils.Log(TAG, "Would set key-value if running on a physical device: " + key + ":" + value);
		}
		public virtual void Log(string message) {
			Utils.Log(TAG, "Would log custom message if running on a physical device: " + message);
		}
	}
}
