using System.Text;

namespace FENREREN.Lib.HTTP
{
    /// <summary>
    /// Status code and body of an answered request.
    /// </summary>
    public class Response
    {
        internal Response(int status, byte[] bytes)
        {
            this.status = status;
            this.bytes = bytes != null ? bytes : new byte[0];
        }

        public int status { get; private set; }

        public byte[] bytes { get; private set; }

        /// <summary>
        /// The body read as UTF-8.
        /// </summary>
        public string Text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }
    }
}
