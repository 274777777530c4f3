/*
 * Formats records as delimited text, quoting every field and doubling embedded quote characters.
 * Each record, and each Flush, fetches a writer from the factory, so a factory that returns
 * different writers can switch output between records. Object records are converted to strings
 * first, with floats and doubles in invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Core.Compatibility.Format {
	public class CsvWriter {
		private readonly string mDoubledQuote;
		private readonly string mFieldDelimiter;
		private readonly Func<TextWriter> mOutputStreamFactory;
		private readonly string mQuoteCharacter;
		private readonly string mRecordDelimiter;

		public CsvWriter(Func<TextWriter> outputStreamFactory, char recordDelimiter, char fieldDelimiter,
		                 char quoteCharacter) {
			mOutputStreamFactory = outputStreamFactory;
			mRecordDelimiter = recordDelimiter.ToString(CultureInfo.InvariantCulture);
			mFieldDelimiter = fieldDelimiter.ToString(CultureInfo.InvariantCulture);
			mQuoteCharacter = quoteCharacter.ToString(CultureInfo.InvariantCulture);
			mDoubledQuote = new string(quoteCharacter, 2);
		}

		private string EscapeField(string field) {
		    // With quote '"', the field a"b becomes "a""b"; fields x and y with ',' and '\n'
		    // produce "x","y" followed by a newline.
		    return string.Format("{0}{1}{0}", mQuoteCharacter, field.Replace(mQuoteCharacter, mDoubledQuote));
		}

		private static string ConvertToString(object o) {
			if (o is float)
				return ((float)o).ToString(CultureInfo.InvariantCulture);
			if (o is double)
				return ((double)o).ToString(CultureInfo.InvariantCulture);
			// Other types use ToString under the current culture; a null element throws
			// NullReferenceException.
			return o.ToString();
		}

		public void WriteRecord(IEnumerable<string> record) {
			var fields = record.Select(EscapeField).ToArray();
			var s = string.Format("{0}{1}", string.Join(mFieldDelimiter, fields), mRecordDelimiter);
			mOutputStreamFactory().Write(s);
		}

		public void WriteRecords(IEnumerable<IEnumerable<string>> records) {
			records.Apply(WriteRecord);
		}

		public void WriteRecord(IEnumerable<object> record) {
			WriteRecord(record.Select(ConvertToString));
		}

		public void WriteRecords(IEnumerable<IEnumerable<object>> records) {
			records.Apply(WriteRecord);
		}

		public void Flush() {
			mOutputStreamFactory().Flush();
		}
	}
}
