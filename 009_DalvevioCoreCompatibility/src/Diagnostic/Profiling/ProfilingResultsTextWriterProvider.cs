/*
 * Supplies a text writer over daily, numbered CSV files under logs\profiling, relative to the
 * working directory, and rolls over when the current file grows past a size limit. The constructor
 * creates the folder, picks the next index for today from existing files and opens an appending,
 * auto-flushing, synchronized writer. Every read of TextWriter checks the size under a lock; on
 * rollover it closes the old writer, opens the next index and sets WriteHeader again.
 */
using System;
using System.IO;
using Functional = Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Core.Compatibility.Diagnostic.Profiling {
	public class ProfilingResultsTextWriterProvider : IProfilingResultsTextWriterProvider, IDisposable {
		private const string OUTPUT_PATH = @"logs\profiling";
		private const int OUTPUT_MAX_SIZE_KB = 10000;
		private readonly DirectoryInfo mDirectoryInfo;

		private int mLastLogIndex = 0;
		private FileInfo mLogFile;
		private TextWriter mTextWriter;
		private readonly object mRotationLock = new object();

		public ProfilingResultsTextWriterProvider() {
			mDirectoryInfo = new DirectoryInfo(OUTPUT_PATH);
			if (!mDirectoryInfo.Exists)
				mDirectoryInfo.Create();
			mLogFile = GetLogFile();
			PrepareOutputStream(mLogFile);
			WriteHeader = true;
		}

		public bool WriteHeader { get; set; }
		public TextWriter TextWriter {
			get {
				lock (mRotationLock) {
					mLogFile.Refresh();
					// The limit is 10000*1024 = 10,240,000 bytes. It is checked only when the
					// writer is fetched, so a file can grow past it between fetches.
					if (mLogFile.Exists && mLogFile.Length > OUTPUT_MAX_SIZE_KB*1024) {
						mLogFile = GetNextLogFile();
						PrepareOutputStream(mLogFile);
						WriteHeader = true;
					}
					return mTextWriter;
				}
			}
		}

		public void Dispose() {
			mTextWriter.Close();
		}

		private void PrepareOutputStream(FileInfo file) {
			if (mTextWriter != null)
				mTextWriter.Close();
			var streamWriter = new StreamWriter(Path.Combine(OUTPUT_PATH, file.Name), true) {AutoFlush = true};
			mTextWriter = TextWriter.Synchronized(streamWriter);
		}

		private static string GenerateFileStringPreFix() {
			DateTime now = DateTime.Now;
			return string.Format("{0:0000}_{1:00}_{2:00}-", now.Year, now.Month, now.Day);
		}

		private FileInfo GetLogFile() {
			FileInfo[] existing = mDirectoryInfo.GetFiles(string.Format("{0}*.csv", GenerateFileStringPreFix()));
			if (Functional.Enumerable.IsEmpty(existing))
				return new FileInfo(string.Format(@"{0}\{1}{2}.csv", OUTPUT_PATH, GenerateFileStringPreFix(), mLastLogIndex));
			foreach (FileInfo file in existing) {
				// Names look like yyyy_MM_dd-N.csv: splitting on '-' gives "N.csv", and splitting
				// again on '.' yields N.
				string indexString = file.Name.Split('-')[1];
				int indexOfLog;
				if (int.TryParse(indexString.Split('.')[0], out indexOfLog) && (indexOfLog > mLastLogIndex))
					mLastLogIndex = indexOfLog;
			}
			// When files for today already exist, a new file one past the highest index is started
			// instead of appending to the last.
			return GetNextLogFile();
		}

		private FileInfo GetNextLogFile() {
			mLastLogIndex++;
			return new FileInfo(string.Format(@"{0}\{1}{2}.csv", OUTPUT_PATH, GenerateFileStringPreFix(), mLastLogIndex));
		}
	}
}
