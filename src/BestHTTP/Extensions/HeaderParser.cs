using System.Collections.Generic;
using System;

namespace BestHTTP.Extensions
{
	/// <summary>
	/// It'll parse pairs of a given string.
	/// </summary>
	public sealed class HeaderParser : KeyValuePairList
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="headerLine">The header line that should be parsed.</param>
		public HeaderParser(string headerLine)
			: base()
		{
			this.Values = Parse(headerLine);
		}

		/// <summary>
		/// Parse from the values of the string.
		/// </summary>
		/// <returns>List of HeaderValues.</returns>
		List<HeaderValue> Parse( string Str )
		{
		    List<HeaderValue> result = new List<HeaderValue>();
		
		    int i = 0;
		
		    try
		    {
		        while (i < Str.Length)
		        {
		            HeaderValue headerValue = new HeaderValue();
		            headerValue.Parse(Str, ref i);
		
		            result.Add(headerValue);
		        }
		    }
		    catch(Exception ex)
		    {
		        HTTPManager.Logger.Exception("HeaderParser - Parse", Str, ex);
		    }
		
		    return result;
		}
	}
}
