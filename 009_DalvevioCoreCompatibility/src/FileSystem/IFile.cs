namespace Dalvevio.Core.Compatibility.FileSystem {
    using System.IO;

    public interface IFile {
        bool Exists { get; }
        /// <summary>
        /// The file name with extension, without the directory.
        /// </summary>
        string Name { get; }
        string FullName { get; }

        /// <summary>
        /// Opens the existing file for reading as UTF-8 text.
        /// </summary>
        StreamReader OpenText();
        /// <summary>
        /// Opens the existing file for reading bytes.
        /// </summary>
        Stream OpenRead();
        /// <summary>
        /// Opens the file for appending UTF-8 text, creating it when missing.
        /// </summary>
        StreamWriter AppendText();
        /// <summary>
        /// A missing file is no error.
        /// </summary>
        void Delete();
    }
}
