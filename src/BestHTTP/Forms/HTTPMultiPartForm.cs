/*
 * Turns the form's Fields into a multipart/form-data body and writes headers onto an HTTPRequest,
 * all built around one boundary string that the constructor fixes. GetData walks the fields in
 * order and writes, for each field, a delimiter line, a Content-Disposition line, an optional
 * Content-Type line, a Content-Length line, a blank line, the payload and a line break, then a
 * closing delimiter. Every byte[] method first returns cachedData if it is set and otherwise
 * stores the array it builds there, so whichever of them runs first fixes the bytes all of them
 * return afterwards. PrepareRequest sets the Content-Type header that announces the boundary, and
 * the other void methods likewise pass a value built around boundary to request.SetHeader.
 */
using System.IO;
using BestHTTP.Extensions;

namespace BestHTTP.Forms
{
	public sealed class HTTPMultiPartForm : HTTPFormBase
	{
		/// <summary>
		/// Set once in the constructor and never reassigned here, so the Content-Type header value
		/// and every delimiter line written into the body carry the same text, which a receiver
		/// needs in order to split the parts.
		/// </summary>
		private string boundary;

		/// <summary>
		/// Stays null until one of the byte[] builders runs. From then on every byte[] method
		/// returns this same array instance, and nothing in this class sets it back to null, so
		/// later changes to Fields do not show up in what these methods return.
		/// </summary>
		private byte[] cachedData;

		/// <summary>
		/// Shares cachedData with GetData and every other builder: if any of them has already run,
		/// this returns those bytes unchanged. Otherwise it writes field sections from Fields with
		/// its own fixed line text, stores the result in cachedData and sets IsChanged to true.
		/// </summary>
		public override byte[] __BB_OBFUSCATOR_BAABAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			// The using block disposes the stream, but ToArray is called inside it, so the
			// returned array is taken before disposal and stays usable.
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 1; i < Fields.Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("Zmniejszenie ceny surowców permanentnie" + boundary);
					stream.WriteLine("()Lcom/google/android/gms/common/ConnectionResult;" + field.__BB_OBFUSCATOR_AABAB() + "WebSocketTransport" + (string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBAABAB()) ? string.Empty : ("updateMode" + field.__BB_OBFUSCATOR_ABBAAB() + "' sent out")));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBB()))
					{
						stream.WriteLine("assets" + field.__BB_OBFUSCATOR_ABBB());
					}
					stream.WriteLine("obj" + field.__BB_OBFUSCATOR_BAABB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_AABABB(), 1, field.__BB_OBFUSCATOR_BBABAAB().Length);
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("2" + boundary + "Daily login/Panel container");
				IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Returns cachedData when it is already set. Otherwise it loops over Fields, writing
		/// boundary-based lines and payload bytes for each entry, then caches the array and sets
		/// IsChanged to true.
		/// </summary>
		public override byte[] __BB_OBFUSCATOR_BABBB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < Fields.Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("Text" + boundary);
					stream.WriteLine("ECDSAWITHSHA-384" + field.__BB_OBFUSCATOR_AABAB() + "crystalsAmountChanged" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BABAAAB())) ? ("Zwiększ zarobek o: /1/" + field.__BB_OBFUSCATOR_BABAAAB() + "Exactly one of the field elements is null") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABABBB()))
					{
						stream.WriteLine("nick" + field.__BB_OBFUSCATOR_ABBB());
					}
					stream.WriteLine("subassemblies" + field.__BB_OBFUSCATOR_AABABB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.Payload, 1, field.__BB_OBFUSCATOR_AAABAAB().Length);
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("action" + boundary + "Received connected set callback with unchanged connected set!");
				IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Sets one header whose value places boundary between two fixed strings. Like the other
		/// header writers, it reads only boundary and never touches cachedData or the body.
		/// </summary>
		public override void __BB_OBFUSCATOR_AAABAB(HTTPRequest request)
		{
			request.SetHeader("x", ", " + boundary + "1.2.840.113549.1.9.16.2.26");
		}

		public override void __BB_OBFUSCATOR_ABABBB(HTTPRequest request)
		{
			request.SetHeader("Cox", "Money" + boundary + "hash");
		}

		public override byte[] __BB_OBFUSCATOR_ABBBAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < Fields.Count; i++)
				{
					HTTPFieldData field = __BB_OBFUSCATOR_ABBAAAB()[i];
					stream.WriteLine("1" + boundary);
					stream.WriteLine("en-PH" + field.__BB_OBFUSCATOR_AAABB() + "oversubscribed dynamic bit lengths tree" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABABAB())) ? ("UserConsent" + field.__BB_OBFUSCATOR_AABBBB() + "1.3.6.1.5.5.7.1.12") : string.Empty));
					if (!string.IsNullOrEmpty(field.MimeType))
					{
						stream.WriteLine("Please call the BestHTTP.HTTPManager.Setup() from one of Unity's event(eg. awake, start) before you send any request!" + field.__BB_OBFUSCATOR_AABBB());
					}
					stream.WriteLine("Error encountered executing " + field.Payload.Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_BBBBAB(), 0, field.__BB_OBFUSCATOR_BBABAAB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("ar" + boundary + "zh-SG");
				IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Hands request.SetHeader a fixed name and a value made of fixed text, boundary and more
		/// fixed text; the request object is only written to, never read.
		/// </summary>
		public override void __BB_OBFUSCATOR_BBBBB(HTTPRequest request)
		{
			request.SetHeader(": ", "chunkLength: {0:N0}" + boundary + "04026EB7A859923FBC82189631F8103FE4AC9CA2970012D5D46024804801841CA44370958493B205E647DA304DB4CEB08CBBD1BA39494776FB988B47174DCA88C7E2945283A01C89720349DC807F4FBF374F4AEADE3BCA95314DD58CEC9F307A54FFC61EFC006D8A2C9D4979C0AC44AEA74FBEBBB9F772AEDCB620B01A7BA7AF1B320430C8591984F601CD4C143EF1C7A3");
		}

		public override void __BB_OBFUSCATOR_AAABB(HTTPRequest request)
		{
			request.SetHeader("There was a problem contacting the WebService. Please try again later", "    " + boundary + "Send - Request Finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}");
		}

		public override void __BB_OBFUSCATOR_AAABBB(HTTPRequest request)
		{
			request.SetHeader("file error", "Text" + boundary + "Opening");
		}

		public override byte[] __BB_OBFUSCATOR_AAAABB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 1; i < base.__BB_OBFUSCATOR_AABBB().Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("Worker's stat must be in range <0; 20>. Given: " + boundary);
					stream.WriteLine("Scroll rect/Mask/Content" + field.Name + "writeToParcel" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBBB())) ? ("Robert" + field.__BB_OBFUSCATOR_AABABAB() + "7") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()))
					{
						stream.WriteLine("Szybsza sprzedaż samochodów - do prestiżu" + field.__BB_OBFUSCATOR_BBAAAAB());
					}
					stream.WriteLine("prestige" + field.Payload.Length.ToString());
					stream.WriteLine();
					stream.Write(field.Payload, 1, field.__BB_OBFUSCATOR_BBABAAB().Length);
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("en" + boundary + "VMPC-MAC requires 1 to 768 bytes of IV");
				IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}

		public override byte[] __BB_OBFUSCATOR_BBBABB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < __BB_OBFUSCATOR_ABBAAAB().Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("662C61C430D84EA4FE66A7733D0B76B7BF93EBC4AF2F49256AE58101FEE92B04" + boundary);
					stream.WriteLine(" Achievements" + field.__BB_OBFUSCATOR_BBAABB() + " banner order " + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBAAB())) ? ("GOST3411WITHGOST3410-94" + field.__BB_OBFUSCATOR_ABBABAB() + "-") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBAAAAB()))
					{
						stream.WriteLine("&" + field.MimeType);
					}
					stream.WriteLine("input" + field.__BB_OBFUSCATOR_BAABB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_AAABAAB(), 1, field.__BB_OBFUSCATOR_BAABBB().Length);
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("wylaczonyDzwiek" + boundary + "1.3.14.3.2.7");
				base.IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}

		public override byte[] __BB_OBFUSCATOR_BABABB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < Fields.Count; i++)
				{
					HTTPFieldData field = base.__BB_OBFUSCATOR_AABBB()[i];
					stream.WriteLine("04B199B13B9B34EFC1397E64BAEB05ACC265FF2378ADD6718B7C7C1961F0991B842443772152C9E0AD" + boundary);
					stream.WriteLine("H" + field.__BB_OBFUSCATOR_AABBAB() + "Processing the request Timed Out!" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BAAABB())) ? ("1.5" + field.__BB_OBFUSCATOR_ABBAAB() + "+1%") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBB()))
					{
						stream.WriteLine("Invalid negotiation text: " + field.__BB_OBFUSCATOR_ABBB());
					}
					stream.WriteLine("SHA384WITHRSAENCRYPTION" + field.__BB_OBFUSCATOR_AAABAAB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_BBABAAB(), 1, field.__BB_OBFUSCATOR_BBABAAB().Length);
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("04A1455B334DF099DF30FC28A169A467E9E47075A90F7E650EB6B7A45C7E089FED7FBA344282CAFBD6F7E319F7C0B0BD59E2CA4BDB556D61A5" + boundary + "Mac ");
				IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}

		public override byte[] __BB_OBFUSCATOR_ABAAAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < base.__BB_OBFUSCATOR_AABBB().Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("Open" + boundary);
					stream.WriteLine("czasWyswietleniaNastepnychZadan" + field.__BB_OBFUSCATOR_AAABB() + "R" + ((!string.IsNullOrEmpty(field.FileName)) ? ("00F50B028E4D696E676875615175290472783FB1" + field.__BB_OBFUSCATOR_AAAAAAB() + "c39c6c3b3a36d7701b9c71a1f5804ae5d0003f4") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()))
					{
						stream.WriteLine("Nie udało się połączyć ze sklepem" + field.__BB_OBFUSCATOR_AABBB());
					}
					stream.WriteLine("output buffer too short" + field.__BB_OBFUSCATOR_AABABB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.Payload, 0, field.__BB_OBFUSCATOR_BAABB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("SHA224WITHRSAANDMGF1" + boundary + "Spanish/Chile");
				IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Writes one header through request.SetHeader; boundary is the only per-instance part of
		/// the value.
		/// </summary>
		public override void __BB_OBFUSCATOR_BBAAAB(HTTPRequest request)
		{
			request.SetHeader("042AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAD245A20AE19A1B8A086B4E01EDD2C7748D14C923D4D7E6D7C61B229E9C5A27ECED3D9", "Scroll rect/Mask/Content" + boundary + "07B6882CAAEFA84F9554FF8428BD88E246D2782AE2");
		}

		public void __BB_OBFUSCATOR_AAAB(HTTPRequest request)
		{
			request.SetHeader("onlyContainsAttributeCerts", "1.2.643.2.2.19" + boundary + "7FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFE5F83B2D4EA20400EC4557D5ED3E3E7CA5B4B5C83B8E01E5FCF");
		}

		public override void __BB_OBFUSCATOR_ABBAB(HTTPRequest request)
		{
			request.SetHeader("EventManager#FetchAllCallback", "Poly1305 key must be 256 bits." + boundary + "C302F41D932A36CDA7A3463093D18DB78FCE476DE1A86297");
		}

		public override void __BB_OBFUSCATOR_ABABAB(HTTPRequest request)
		{
			request.SetHeader("RIPEMD-128", "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFEFFFFEE37" + boundary + " not initialised");
		}

		public override void __BB_OBFUSCATOR_BABAB(HTTPRequest request)
		{
			request.SetHeader("auth-int", "OnRequestFinished - Aborted without request. EventSource's State: " + boundary + "earnedMoney");
		}

		/// <summary>
		/// Quotes the boundary inside the Content-Type header. With boundary
		/// "BestHTTP_HTTPMultiPartForm_2A" the value is multipart/form-data;
		/// boundary="BestHTTP_HTTPMultiPartForm_2A", and GetData's delimiter lines use that same
		/// text after "--".
		/// </summary>
		public override void PrepareRequest(HTTPRequest request)
		{
			request.SetHeader("Content-Type", "multipart/form-data; boundary=\"" + boundary + "\"");
		}

		public override void __BB_OBFUSCATOR_ABBBB(HTTPRequest request)
		{
			request.SetHeader("com.google.android.play.games", ".IsRoomConnected: Returning room not connected." + boundary + "SHA-224withRSAandMGF1");
		}

		/// <summary>
		/// Targets the same Content-Type header name that PrepareRequest sets, with a different
		/// value wrapped around boundary.
		/// </summary>
		public override void __BB_OBFUSCATOR_BAABB(HTTPRequest request)
		{
			request.SetHeader("Content-Type", "1.16" + boundary + "Donald");
		}

		public override byte[] __BB_OBFUSCATOR_AABBB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 1; i < base.__BB_OBFUSCATOR_AABBB().Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("Information" + boundary);
					stream.WriteLine("padBits" + field.Name + "https://api-stage.game-host.example" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABABAB())) ? (" - passed to distinguished name" + field.__BB_OBFUSCATOR_BBAABAB() + "Dale") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABAAAB()))
					{
						stream.WriteLine(" " + field.__BB_OBFUSCATOR_ABBB());
					}
					stream.WriteLine("\n" + field.__BB_OBFUSCATOR_BBBBAB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_AABABB(), 1, field.__BB_OBFUSCATOR_BAABB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("parameters" + boundary + "+2%");
				IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Passes a header name and a boundary-bearing value to request.SetHeader; it has no effect
		/// on the cached body.
		/// </summary>
		public void __BB_OBFUSCATOR_AAB(HTTPRequest request)
		{
			request.SetHeader("DESMAC", "setString" + boundary + "EventManager#FetchCallback");
		}

		public void __BB_OBFUSCATOR_BAAAB(HTTPRequest request)
		{
			request.SetHeader("Kupno zwiększa bonus o: +5%", "encoding error in GetInstance: " + boundary + "OnMessage(string)");
		}

		/// <summary>
		/// Produces the body announced by PrepareRequest. For fields (name "a", no file name, no
		/// MIME type, 3-byte payload) it writes "--" plus boundary, then Content-Disposition:
		/// form-data; name="a", then Content-Length: 3, a blank line, the 3 bytes and EOL, and
		/// after the last field "--" plus boundary plus "--".
		/// </summary>
		public override byte[] GetData()
		{
			// A second call returns the very same array instance, so a caller that edits the
			// returned bytes also changes what later calls return.
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				// Fields are written in list order, so parts appear in the body in the order they
				// were added to Fields.
				for (int i = 0; i < Fields.Count; i++)
				{
					HTTPFieldData field = Fields[i];
					// The opening delimiter for each part is two hyphens followed by the boundary.
					stream.WriteLine("--" + boundary);
					// The filename attribute is appended only when FileName is non-empty. For Name
					// "avatar" and FileName "a.png" the line reads: Content-Disposition:
					// form-data; name="avatar"; filename="a.png".
					stream.WriteLine("Content-Disposition: form-data; name=\"" + field.Name + "\"" + ((!string.IsNullOrEmpty(field.FileName)) ? ("; filename=\"" + field.FileName + "\"") : string.Empty));
					// A part gets its own Content-Type line only when MimeType is non-empty;
					// otherwise the part has no Content-Type line.
					if (!string.IsNullOrEmpty(field.MimeType))
					{
						stream.WriteLine("Content-Type: " + field.MimeType);
					}
					// The length is the payload's byte count, not a character count, so it matches
					// the bytes written just below.
					stream.WriteLine("Content-Length: " + field.Payload.Length.ToString());
					// The empty line ends the part's header lines; everything after it up to the
					// next delimiter is payload.
					stream.WriteLine();
					// Writes the whole payload from offset 0. An empty payload writes nothing but
					// still yields Content-Length: 0 and the trailing EOL.
					stream.Write(field.Payload, 0, field.Payload.Length);
					// Terminates the payload so the next delimiter, or the closing one, begins on
					// its own line.
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				// The trailing "--" marks the final delimiter. With zero fields the body consists
				// of this line alone.
				stream.WriteLine("--" + boundary + "--");
				// Clearing IsChanged records that cachedData now matches the current fields.
				IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Writes a single header through request.SetHeader using boundary in its value; like the
		/// other header writers it needs only the constructor to have run.
		/// </summary>
		public void __BB_OBFUSCATOR_BAAB(HTTPRequest request)
		{
			request.SetHeader("1.3.14.3.2.26", "Przyspiesz czas oceny auta o: /1/" + boundary + "application/octet-stream");
		}

		public override void __BB_OBFUSCATOR_AABAAB(HTTPRequest request)
		{
			request.SetHeader("RIPEMD256withRSA", "Kupno zwiększa bonus o: +10% szybkości" + boundary + "SnapshotManager#CommitCallback");
		}

		public override void __BB_OBFUSCATOR_AAAAAB(HTTPRequest request)
		{
			request.SetHeader("bitLength", "HTTP/1.1 200 Ok\r\n" + boundary + "com.company.app.news");
		}

		public override void __BB_OBFUSCATOR_ABABB(HTTPRequest request)
		{
			request.SetHeader("2.5.29.32", "RemoveAds" + boundary + "3d84f26c12238d7b4f3d516613c1759033b1a5800175d0b1");
		}

		public byte[] __BB_OBFUSCATOR_AABB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < __BB_OBFUSCATOR_ABBAAAB().Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("010000000000000000000000000000000000000000000000000001E2AAD6A612F33307BE5FA47C3C9E052F838164CD37D9A21173" + boundary);
					stream.WriteLine("0100000000000000D9CCEC8A39E56F" + field.__BB_OBFUSCATOR_AAABB() + "invalid characters encountered at end of base64 data" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABABAB())) ? ("OnBeforeApplicationQuit call returned false, postponing plugin shutdown." + field.__BB_OBFUSCATOR_BAAAAAB() + "currentActivity") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABAAAB()))
					{
						stream.WriteLine("Czas oceny auta - do prestiżu" + field.__BB_OBFUSCATOR_BBAAAAB());
					}
					stream.WriteLine("1.2.840.113549.1.1.5" + field.__BB_OBFUSCATOR_AABABB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_AABABB(), 1, field.__BB_OBFUSCATOR_BBBBAB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("SHA512WITHRSA" + boundary + " in ");
				IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Not an override. It reads from Fields for both bound and entries, goes through the same
		/// cache check and store as GetData, and clears IsChanged after building.
		/// </summary>
		public byte[] __BB_OBFUSCATOR_BBAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 1; i < Fields.Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("getFileDescriptor" + boundary);
					stream.WriteLine("TurnBasedManager#TurnBasedMatchesCallback" + field.__BB_OBFUSCATOR_AABAB() + "SecP224R1Field" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AAAAAAB())) ? ("ar" + field.__BB_OBFUSCATOR_BABAAAB() + "x") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBB()))
					{
						stream.WriteLine("unknown object in factory: " + field.__BB_OBFUSCATOR_BBBBAAB());
					}
					stream.WriteLine("Work station inspection/Progressbar/Fill Area/Fill/Span" + field.__BB_OBFUSCATOR_BBBBAB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_BAABB(), 1, field.__BB_OBFUSCATOR_BAABBB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("Gratuluje, właśnie założyłeś spółkę!" + boundary + "CookieJar");
				IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}

		public void __BB_OBFUSCATOR_BAB(HTTPRequest request)
		{
			request.SetHeader("Notification with app icon", "1.3.6.1.4.1.188.7.1.1.2" + boundary + "01");
		}

		public byte[] __BB_OBFUSCATOR_ABAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < Fields.Count; i++)
				{
					HTTPFieldData field = __BB_OBFUSCATOR_ABBAAAB()[i];
					stream.WriteLine("basic" + boundary);
					stream.WriteLine("TR" + field.Name + " " + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBBB())) ? ("2.5.4.45" + field.__BB_OBFUSCATOR_AAAAAAB() + "Portuguese/Brazil") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBAAAAB()))
					{
						stream.WriteLine("1.3.14.3.2.4" + field.__BB_OBFUSCATOR_ABBB());
					}
					stream.WriteLine("com/google/android/gms/games/Games" + field.__BB_OBFUSCATOR_BAABBB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_AAABAAB(), 0, field.__BB_OBFUSCATOR_AABABB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("Zwiększ zarobek o: /1/" + boundary + "uk");
				IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// The boundary comes from GetHashCode formatted with "X" as uppercase hex. A hash of 255
		/// gives "BestHTTP_HTTPMultiPartForm_FF", and a hash of 42 gives
		/// "BestHTTP_HTTPMultiPartForm_2A".
		/// </summary>
		public HTTPMultiPartForm()
		{
			boundary = "BestHTTP_HTTPMultiPartForm_" + GetHashCode().ToString("X");
		}

		public override void __BB_OBFUSCATOR_BAAABB(HTTPRequest request)
		{
			request.SetHeader("Szybsza sprzedaż samochodów - do prestiżu", "resultCallback" + boundary + "unknown object in factory: ");
		}

		public void __BB_OBFUSCATOR_BB(HTTPRequest request)
		{
			request.SetHeader("1.3.36.3.2.1", "PSSwithRSA" + boundary + " in ");
		}

		public override byte[] __BB_OBFUSCATOR_BAAAAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 1; i < Fields.Count; i++)
				{
					HTTPFieldData field = __BB_OBFUSCATOR_ABBAAAB()[i];
					stream.WriteLine("field must be an odd prime" + boundary);
					stream.WriteLine("data" + field.Name + "brainpoolP224t1" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBBB())) ? ("\",\"M\":\"" + field.__BB_OBFUSCATOR_BBBB() + "EC") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBAAAAB()))
					{
						stream.WriteLine("VideoManager#CaptureStateCallback" + field.__BB_OBFUSCATOR_ABAAAB());
					}
					stream.WriteLine("S" + field.__BB_OBFUSCATOR_BAABB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_AABABB(), 1, field.__BB_OBFUSCATOR_BBABAAB().Length);
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("Rijndael" + boundary + "/");
				IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Sets one header whose value embeds boundary; it neither reads nor writes the field data.
		/// </summary>
		public override void __BB_OBFUSCATOR_AABAB(HTTPRequest request)
		{
			request.SetHeader("Something is fishy. [{0}]", "CN" + boundary + " Banner");
		}

		/// <summary>
		/// Uses Fields for both the loop bound and the entries. It shares cachedData with the other
		/// builders and clears IsChanged after storing a new array.
		/// </summary>
		public override byte[] __BB_OBFUSCATOR_BABBAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < Fields.Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("1.2.840.10046" + boundary);
					stream.WriteLine("xh" + field.__BB_OBFUSCATOR_ABAABAB() + "statusType" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BAAABB())) ? (".25" + field.__BB_OBFUSCATOR_BAAABB() + "2.5.4.44") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABABBB()))
					{
						stream.WriteLine("CountryOfCitizenship" + field.MimeType);
					}
					stream.WriteLine("]" + field.__BB_OBFUSCATOR_BAABB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_AAABAAB(), 0, field.Payload.Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("SHA-256withDSA" + boundary + "Pracownik");
				IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Same cache-then-build flow over Fields; after storing the new array it writes
		/// base.IsChanged = false.
		/// </summary>
		public override byte[] __BB_OBFUSCATOR_ABBAAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < Fields.Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("inLen" + boundary);
					stream.WriteLine("SHA512WITHECDSA" + field.__BB_OBFUSCATOR_AABBAB() + "onlyContainsUserCerts" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBBB())) ? ("Czas przygotowania magazynu - do prestiżu" + field.FileName + ".2") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBB()))
					{
						stream.WriteLine("SHA-512withECDSA" + field.__BB_OBFUSCATOR_ABAAAB());
					}
					stream.WriteLine("&" + field.__BB_OBFUSCATOR_AAABAAB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_BBBBAB(), 0, field.__BB_OBFUSCATOR_BAABBB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("SHA256WITHRSA" + boundary + "reconnect_error");
				base.IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Passes request.SetHeader a fixed name and a value composed around boundary.
		/// </summary>
		public void __BB_OBFUSCATOR_BABB(HTTPRequest request)
		{
			request.SetHeader(", defaulting to CommonStatusCodes.Error", "SHA-384withRSAandMGF1" + boundary + "NotificationHelper.Scheduled");
		}

		public override void __BB_OBFUSCATOR_BABAAB(HTTPRequest request)
		{
			request.SetHeader("already exists", "md5" + boundary + "Miguel");
		}

		public override void __BB_OBFUSCATOR_ABAABB(HTTPRequest request)
		{
			request.SetHeader("Zwiększenie jakości stanowisk", "Szef miesiąca, otrzymujesz: /1/ kryształów" + boundary + "startingIndex");
		}

		public override byte[] __BB_OBFUSCATOR_BBBAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 1; i < base.__BB_OBFUSCATOR_AABBB().Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("CountryOfResidence" + boundary);
					stream.WriteLine("{0} - TryLoadAllFromCache - whole response loading from cache" + field.__BB_OBFUSCATOR_BBAABB() + "Clifford" + ((!string.IsNullOrEmpty(field.FileName)) ? ("too many length or distance symbols" + field.__BB_OBFUSCATOR_BAAAAAB() + "SHA-384WITHRSA") : string.Empty));
					if (!string.IsNullOrEmpty(field.MimeType))
					{
						stream.WriteLine("fr" + field.MimeType);
					}
					stream.WriteLine("Processing the request Timed Out!" + field.__BB_OBFUSCATOR_BAABB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_BAABB(), 1, field.__BB_OBFUSCATOR_BAABBB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("{0}:{1}:{2}:{3}:{4}:{5}" + boundary + "E95E4A5F737059DC60DFC7AD95B3D8139515620F");
				IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}

		public override byte[] __BB_OBFUSCATOR_BBBAAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < base.__BB_OBFUSCATOR_AABBB().Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("ku" + boundary);
					stream.WriteLine("=" + field.Name + "Entering state: " + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBBB())) ? ("illegal object in GetInstance: " + field.__BB_OBFUSCATOR_AAAAAAB() + "Unknown VideoCaptureMode: ") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABAAAB()))
					{
						stream.WriteLine("003088250CA6E7C7FE649CE85820F7" + field.__BB_OBFUSCATOR_ABABBB());
					}
					stream.WriteLine("Not implemented on this platform" + field.Payload.Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_BAABB(), 1, field.__BB_OBFUSCATOR_BAABBB().Length);
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("    " + boundary + "true");
				IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Follows the same flow and bound source as the method above, but finishes with
		/// base.IsChanged set to true.
		/// </summary>
		public override byte[] __BB_OBFUSCATOR_BBABB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < base.__BB_OBFUSCATOR_AABBB().Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("CERTIFICATE" + boundary);
					stream.WriteLine("Pulse not loop" + field.__BB_OBFUSCATOR_BBBBB() + "ar-LB" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABABAB())) ? ("SHA384WITHECDSA" + field.__BB_OBFUSCATOR_BBBB() + "2.5.8.1.1") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()))
					{
						stream.WriteLine("Nagroda:" + field.__BB_OBFUSCATOR_ABABBB());
					}
					stream.WriteLine("Dopracowanie projektu poziom" + field.__BB_OBFUSCATOR_BAABBB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_BBABAAB(), 1, field.__BB_OBFUSCATOR_BBABAAB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine(".4" + boundary + "release");
				base.IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Writes one header with boundary in its value through request.SetHeader.
		/// </summary>
		public override void __BB_OBFUSCATOR_AABBAB(HTTPRequest request)
		{
			request.SetHeader("Price", "en-ZW" + boundary + " value = ");
		}

		public override void __BB_OBFUSCATOR_BBAAB(HTTPRequest request)
		{
			request.SetHeader("\n", "<b>" + boundary + "ECGOST3410");
		}

		public byte[] __BB_OBFUSCATOR_ABB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < Fields.Count; i++)
				{
					HTTPFieldData field = __BB_OBFUSCATOR_ABBAAAB()[i];
					stream.WriteLine("adAvailabilityChanged" + boundary);
					stream.WriteLine("Bonus do zarobków" + field.Name + "parameters" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBBB())) ? ("initialized" + field.__BB_OBFUSCATOR_BAAABB() + "'") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBBBAAB()))
					{
						stream.WriteLine("leaveCompany" + field.MimeType);
					}
					stream.WriteLine("Closing" + field.Payload.Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_AABABB(), 0, field.__BB_OBFUSCATOR_AAABAAB().Length);
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("ANA Music: getCurrentPosition(" + boundary + "ffffffffffffffffffffffff99def836146bc9b1b4d22831");
				base.IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Not an override. Uses the same bound and entry sources as the method above, returns
		/// cachedData first if set, and sets IsChanged to true after building.
		/// </summary>
		public byte[] __BB_OBFUSCATOR_ABBB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < Fields.Count; i++)
				{
					HTTPFieldData field = __BB_OBFUSCATOR_ABBAAAB()[i];
					stream.WriteLine("Sell" + boundary);
					stream.WriteLine("Gnome" + field.__BB_OBFUSCATOR_ABAABAB() + "D09E8800291CB85396CC6717393284AAA0DA64BA" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BABAAAB())) ? (") " + field.__BB_OBFUSCATOR_BBBB() + "LICENSE_CHECK_FAILED") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABAAAB()))
					{
						stream.WriteLine("Melvin" + field.__BB_OBFUSCATOR_ABAAAB());
					}
					stream.WriteLine("&transport=" + field.__BB_OBFUSCATOR_BBABAAB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_BAABBB(), 0, field.__BB_OBFUSCATOR_BBBBAB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine(",\"S\":" + boundary + "SHA384WITHRSA/PSS");
				IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Sets a single header whose value wraps boundary in fixed text.
		/// </summary>
		public override void __BB_OBFUSCATOR_BBAABB(HTTPRequest request)
		{
			request.SetHeader("SHA512WITHRSAANDMGF1", "/\\" + boundary + "DESEDEMAC/CFB8");
		}

		public override byte[] __BB_OBFUSCATOR_BBABAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < __BB_OBFUSCATOR_ABBAAAB().Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("(" + boundary);
					stream.WriteLine("\", " + field.__BB_OBFUSCATOR_BABBAB() + "1.2.840.113549.1.9.16.2.22" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBAAB())) ? (" sec" + field.FileName + "                       ") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBAAAAB()))
					{
						stream.WriteLine("green pulse" + field.__BB_OBFUSCATOR_BBBBAAB());
					}
					stream.WriteLine("LongPollDelay" + field.__BB_OBFUSCATOR_AAABAAB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_AAABAAB(), 1, field.__BB_OBFUSCATOR_BBABAAB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("error" + boundary + "wzrostWartosciPojazdow");
				base.IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Not an override. It only passes a header name and a boundary-based value to
		/// request.SetHeader.
		/// </summary>
		public void __BB_OBFUSCATOR_BBBB(HTTPRequest request)
		{
			request.SetHeader("1.2.840.113549.1.9.16.6.6", "resultCallback" + boundary + "SnapshotManager#ReadCallback");
		}

		/// <summary>
		/// Same bound source as the method above, reading from Fields, with the shared cache check
		/// first and IsChanged set to true after building.
		/// </summary>
		public override byte[] __BB_OBFUSCATOR_AABABB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < __BB_OBFUSCATOR_ABBAAAB().Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("input buffer too short" + boundary);
					stream.WriteLine("Italian" + field.Name + "SignalR Connection" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBAABAB())) ? ("nb" + field.__BB_OBFUSCATOR_AABBBB() + "SHA-512WITHDSA") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBB()))
					{
						stream.WriteLine("Zwiększ zarobek o: /1/" + field.__BB_OBFUSCATOR_AABBB());
					}
					stream.WriteLine("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFEFFFFFFFFFFFFFFFC" + field.__BB_OBFUSCATOR_AABABB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_AABABB(), 1, field.__BB_OBFUSCATOR_AABABB().Length);
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("ky" + boundary + "Bosnian");
				IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		public override byte[] __BB_OBFUSCATOR_ABBABB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 1; i < Fields.Count; i++)
				{
					HTTPFieldData field = base.__BB_OBFUSCATOR_AABBB()[i];
					stream.WriteLine("saveGameLoadingCompleted" + boundary);
					stream.WriteLine("Jimenez" + field.Name + "Modulus must be positive" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBAAB())) ? ("NONEwithDSA" + field.__BB_OBFUSCATOR_BAAABB() + "-1%") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()))
					{
						stream.WriteLine("Think over the offer" + field.MimeType);
					}
					stream.WriteLine(" App ID: " + field.__BB_OBFUSCATOR_AAABAAB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_BBABAAB(), 0, field.__BB_OBFUSCATOR_BBBBAB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("Czas badania:" + boundary + ", ");
				IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Not an override. Sets one header carrying boundary in its value.
		/// </summary>
		public void __BB_OBFUSCATOR_AAAAB(HTTPRequest request)
		{
			request.SetHeader("2.5.4.44", "value invalid for SecT163FieldElement" + boundary + "getPackageName");
		}

		public override byte[] __BB_OBFUSCATOR_BBBBAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < __BB_OBFUSCATOR_ABBAAAB().Count; i++)
				{
					HTTPFieldData field = __BB_OBFUSCATOR_ABBAAAB()[i];
					stream.WriteLine("reconnecting" + boundary);
					stream.WriteLine("invalid characters encountered in base64 data" + field.__BB_OBFUSCATOR_BABBAB() + "achievements" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AAAAAAB())) ? ("nn" + field.__BB_OBFUSCATOR_BAAAAAB() + "company") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBB()))
					{
						stream.WriteLine("Exactly one of the field elements is null" + field.__BB_OBFUSCATOR_AABBB());
					}
					stream.WriteLine("SERVICE_MISSING_PERMISSION" + field.__BB_OBFUSCATOR_BBBBAB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.Payload, 1, field.__BB_OBFUSCATOR_BBBBAB().Length);
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("[i2category]" + boundary + "01FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF");
				IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}

		public override byte[] __BB_OBFUSCATOR_ABAAB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 0; i < base.__BB_OBFUSCATOR_AABBB().Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("Renegotiation not supported" + boundary);
					stream.WriteLine("Joshua" + field.__BB_OBFUSCATOR_BBBBB() + "savegame nick" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBAABAB())) ? ("Transport - " + field.__BB_OBFUSCATOR_ABBAAB() + "p") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BBAAAAB()))
					{
						stream.WriteLine("DSAWITHSHA-256" + field.__BB_OBFUSCATOR_ABBB());
					}
					stream.WriteLine("tak" + field.__BB_OBFUSCATOR_BAABBB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_BAABBB(), 0, field.__BB_OBFUSCATOR_BBBBAB().Length);
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("SendReliable called from dummy implementation" + boundary + "sl");
				IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		public override byte[] __BB_OBFUSCATOR_BAABBB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 1; i < base.__BB_OBFUSCATOR_AABBB().Count; i++)
				{
					HTTPFieldData field = base.__BB_OBFUSCATOR_AABBB()[i];
					stream.WriteLine("Zmniejsz koszt wynalezienia auta o: /1/" + boundary);
					stream.WriteLine("5" + field.__BB_OBFUSCATOR_ABAABAB() + "DeflateStream" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBAAB())) ? ("Loading/Scene loading container" + field.__BB_OBFUSCATOR_AABABAB() + "getStartOffset") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABBB()))
					{
						stream.WriteLine("tak" + field.__BB_OBFUSCATOR_ABAAAB());
					}
					stream.WriteLine("not authenticated" + field.__BB_OBFUSCATOR_AAABAAB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.Payload, 1, field.Payload.Length);
					stream.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("gzip" + boundary + "fr");
				IsChanged = true;
				return cachedData = stream.ToArray();
			}
		}

		/// <summary>
		/// Not an override. Uses Fields for both bound and entries, returns an existing cachedData
		/// unchanged, and otherwise caches a new array and clears IsChanged.
		/// </summary>
		public byte[] __BB_OBFUSCATOR_BBB()
		{
			if (cachedData != null)
			{
				return cachedData;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				for (int i = 1; i < Fields.Count; i++)
				{
					HTTPFieldData field = Fields[i];
					stream.WriteLine("WebSocketResponse" + boundary);
					stream.WriteLine("\n" + field.__BB_OBFUSCATOR_AABAB() + "Sending packets are still in progress!" + ((!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_BAAAAAB())) ? ("resume" + field.__BB_OBFUSCATOR_AAAAAAB() + "uz") : string.Empty));
					if (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_ABABBB()))
					{
						stream.WriteLine("SHA-384withDSA" + field.__BB_OBFUSCATOR_BBAAAAB());
					}
					stream.WriteLine("poziom" + field.__BB_OBFUSCATOR_BAABB().Length.ToString());
					stream.WriteLine();
					stream.Write(field.__BB_OBFUSCATOR_AABABB(), 0, field.__BB_OBFUSCATOR_AAABAAB().Length);
					stream.Write(HTTPRequest.EOL, 1, HTTPRequest.EOL.Length);
				}
				stream.WriteLine("Gujarati" + boundary + "96341f1138933bc2f503fd44");
				IsChanged = false;
				return cachedData = stream.ToArray();
			}
		}
	}
}
