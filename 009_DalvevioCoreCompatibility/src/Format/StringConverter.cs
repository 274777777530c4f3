/*
 * Re-encodes a string: it gets the bytes in the source encoding, converts them with
 * Encoding.Convert, and decodes the result with the target encoding.
 */
using System;
using System.Text;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Core.Compatibility.Format
{
	public class StringConverter
	{
		public static string Convert(Encoding sourceEncoding, Encoding targetEncoding, string sourceString)
		{
			var bytes = sourceEncoding.GetBytes(sourceString);
			var resultBytes = Encoding.Convert(sourceEncoding, targetEncoding, bytes);

			return targetEncoding.GetString(resultBytes);
		}
	}
}
