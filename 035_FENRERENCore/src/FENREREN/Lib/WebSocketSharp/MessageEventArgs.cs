using System;
using System.Text;

namespace FENREREN.Lib.WebSocketSharp
{
    /// <summary>
    /// A received message: RawData holds the bytes as they arrived, Data the same bytes read as UTF-8.
    /// </summary>
    internal class MessageEventArgs : EventArgs
    {
        private string mData;

        internal MessageEventArgs(Opcode type, byte[] rawData)
        {
            Type = type;
            RawData = rawData != null ? rawData : new byte[0];
        }

        public Opcode Type { get; private set; }

        public byte[] RawData { get; private set; }

        public string Data
        {
            get
            {
                if (mData == null)
                {
                    mData = Encoding.UTF8.GetString(RawData);
                }
                return mData;
            }
        }
    }
}
