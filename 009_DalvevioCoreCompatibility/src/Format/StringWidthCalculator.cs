/*
 * Measures display width by counting characters in a fixed set of code-point ranges as two and all
 * other characters as one. The ranges sit in a static list that the first constructor call fills
 * and all instances share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Core.Compatibility.Format
{
	[CLSCompliant(false)]
	public class StringWidthCalculator
	{
		private static List<KeyValuePair<ushort, ushort>> sUtf8Ranges;

		public StringWidthCalculator()
		{
			if (sUtf8Ranges == null)
			{
				sUtf8Ranges = new List<KeyValuePair<ushort, ushort>>
				{
					new KeyValuePair<ushort, ushort>(0x4e00, 0x9fff),
					new KeyValuePair<ushort, ushort>(0x3040, 0x309f),
					new KeyValuePair<ushort, ushort>(0x30a0, 0x30ff),
					new KeyValuePair<ushort, ushort>(0xFF21, 0xFF3A),
					new KeyValuePair<ushort, ushort>(0xFF41, 0xFF5A),
					new KeyValuePair<ushort, ushort>(0xFF70, 0xFF70),
					new KeyValuePair<ushort, ushort>(0x309D, 0x309D),
					new KeyValuePair<ushort, ushort>(0x30FD, 0x30FD),
					new KeyValuePair<ushort, ushort>(0x309E, 0x309E),
					new KeyValuePair<ushort, ushort>(0x30FE, 0x30FE),
				};
			}
		}

		public bool IsFullWidthCharacter(ushort character)
		{
			// Both ends of each range are inclusive, so a range whose bounds are equal matches
			// exactly one character.
			return sUtf8Ranges.Any(fullWidthRange => fullWidthRange.Key <= character && character <= fullWidthRange.Value);
		}

		public int GetHalfWidthLength(string source)
		{
			var sourceBytes = StringConverter.Convert(Encoding.Unicode, Encoding.UTF8, source);
			// For "a" followed by one character inside a listed range, the sum is 1 + 2 = 3.
			return sourceBytes.SumAotCompatible(character => IsFullWidthCharacter(character) ? 2 : 1);
		}

		public string WidthReport(string source)
		{
			var calculator = new StringWidthCalculator();
			var result = new StringBuilder();
			foreach (var character in source)
			{
				// Writes one line per character with the character, its hex code and its width
				// class.
				result.AppendLine(string.Format("{0} 0x{1:x4} {2}", character, (int)character, calculator.IsFullWidthCharacter(character) ? "full-width" : "half-width"));
			}

			return result.ToString();
		}
	}
}
