/*
 * Pairs a 16-bit field id with a raw data payload and serializes them id first, payload second.
 * Both stream methods must keep that order.
 */
using System;
using TormeTo.DataTypes;

namespace TormeTo.Protocol.APlayLevel
{
    public class DataField
    {
        private UInt16 Id_;
        public UInt16 Id
        {
            get { return Id_; }
            set { Id_ = value; }
        }

        private TormeTo.DataTypes.RawData Data_;
        public TormeTo.DataTypes.RawData Data
        {
            get { return Data_; }
            set { Data_ = value; }
        }

        /// <summary>
        /// Data starts as null rather than as an empty payload. A default instance written before
        /// Data is set therefore passes null to write_RawData.
        /// </summary>
        public DataField()
        {
            Id_ = 0;
            Data_ = null;
        }

        public DataField(UInt16 Id__, TormeTo.DataTypes.RawData Data__)
        {
            Id_ = Id__;
            Data_ = Data__;
        }

        public virtual void readFromStream(MessageReader reader_)
        {
            Id_ = reader_.read_uint16();
            Data_ = reader_.read_RawData();
        }

        public virtual void writeToStream(MessageWriter writer_)
        {
            writer_.write_uint16(Id_);
            writer_.write_RawData(Data_);
        }
    }
}
