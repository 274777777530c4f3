/*
 * Builds a binary message by appending values to a MemoryStream through a BinaryWriter, in the
 * little-endian layouts MessageReader reads back. write_Reference with a non-zero id,
 * copyReferences and write_Stream add ids to a set, which callers query through containsReferences
 * and getReferences. The bytes leave either as a snapshot (asRawData, toBytes) or as the live
 * stream (asBytes, asReader, getBuffer). addWSData and WriteWSValue turn text, a "name:type,..."
 * field list with an "a=1&b=2" body, into the same binary values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using TormeTo.DataTypes;
using TormeTo.Networking.LowLevel;
using TormeTo.Utils;

namespace TormeTo.Protocol
{
    public class MessageWriter
    {
        private MemoryStream stream;
        private BinaryWriter writer;
        /// <summary>
        /// Stays null until something adds ids. containsReferences tests only for null, so an empty
        /// set created by copyReferences with an empty list still reports true.
        /// </summary>
        private HashSet<ulong> references_;

        public MessageWriter()
        {
            this.reset();
            this.references_ = null;
        }

        /// <summary>
        /// Shares the RawData's stream and appends at its current position, so the RawData sees
        /// every write. A stream built from a byte array cannot grow, so writing past its end
        /// fails. Only EventId is taken from data.
        /// </summary>
        public MessageWriter(RawData data)
        {
            this.EventId = data.EventId;
            this.stream = data.getData();
            this.writer = new BinaryWriter(this.stream);
            this.references_ = null;
        }

        /// <summary>
        /// Replaces the stream instead of clearing it, so a stream handed out earlier by asBytes
        /// keeps the old bytes; collected references are dropped too.
        /// </summary>
        public virtual void reset()
        {
            this.stream = new MemoryStream();
            this.writer = new BinaryWriter(this.stream);
            this.references_ = null;
        }

        /// <summary>
        /// A null list is ignored, and the set drops duplicate ids.
        /// </summary>
        public void copyReferences(List<ulong> list)
        {
            if (list == null)
                return;

            if (this.references_ == null)
            {
                this.references_ = new HashSet<ulong>();
            }
            foreach (ulong reference in list)
            {
                this.references_.Add(reference);
            }
        }

        public virtual void writeMessageType(byte type)
        {
            this.write_uint8(type);
        }

        public virtual void writeMessageType2(ushort type)
        {
            this.write_uint16(type);
        }

        public virtual void writeOptional(bool opt)
        {
            this.write_boolean(opt);
        }

        public virtual void writeListLength(ushort len)
        {
            this.write_uint16(len);
        }

        public virtual void writeBigListLength(int len)
        {
            this.write_int32(len);
        }

        public virtual void write_boolean(bool val)
        {
            this.writer.Write(val);
        }

        public virtual void write_uint8(byte val)
        {
            this.writer.Write(val);
        }

        public virtual void write_uint16(ushort val)
        {
            this.writer.Write(val);
        }

        public virtual void write_uint32(uint val)
        {
            this.writer.Write(val);
        }

        public virtual void write_uint64(ulong val)
        {
            this.writer.Write(val);
        }

        public virtual void write_int8(sbyte val)
        {
            this.writer.Write(val);
        }

        public virtual void write_int16(short val)
        {
            this.writer.Write(val);
        }

        public virtual void write_int32(int val)
        {
            this.writer.Write(val);
        }

        public virtual void write_int64(long val)
        {
            this.writer.Write(val);
        }

        /// <summary>
        /// Each null writer puts a zero of the matching width, so the layout is the same as with a
        /// value and the reader gets 0.
        /// </summary>
        public virtual void write_null_uint8()
        {
            this.writer.Write((byte)0);
        }

        public virtual void write_null_uint16()
        {
            this.writer.Write((ushort)0);
        }

        public virtual void write_null_uint32()
        {
            this.writer.Write((uint)0);
        }

        public virtual void write_null_uint64()
        {
            this.writer.Write((UInt64)0);
        }

        public virtual void write_null_int8()
        {
            this.writer.Write((sbyte)0);
        }

        public virtual void write_null_int16()
        {
            this.writer.Write((short)0);
        }

        public virtual void write_null_int32()
        {
            // The literal 0 is an int, so this writes 4 bytes.
            this.writer.Write(0);
        }

        public virtual void write_null_int64()
        {
            this.writer.Write((Int64)0);
        }

        public virtual void write_float32(float val)
        {
            this.writer.Write(val);
        }

        public virtual void write_float64(double val)
        {
            this.writer.Write(val);
        }

        public virtual void write_Enum(short val)
        {
            this.write_int16(val);
        }

        /// <summary>
        /// Merges the other writer's references first, then copies its whole content, from 0 to
        /// Length, whatever its position. There is no length prefix, so the reader must know where
        /// the nested data ends.
        /// </summary>
        public virtual void write_Stream(MessageWriter stream)
        {
            if (stream.containsReferences())
            {
                if (this.references_ == null)
                {
                    this.references_ = new HashSet<ulong>();
                }
                foreach (ulong reference in stream.references_)
                {
                    this.references_.Add(reference);
                }
            }
            this.writer.Write(stream.asBytes().GetBuffer(), 0, (int)stream.asBytes().Length);
        }

        /// <summary>
        /// Writes the char count as int32, then each char as one byte; Convert.ToByte throws
        /// OverflowException for any char above 255. Null is written like an empty string. Example:
        /// "hé" gives 2, then 0x68 and 0xE9.
        /// </summary>
        public virtual void write_String(string val)
        {
            if (val == null)
            {
                this.writeBigListLength(0);
            }
            else
            {
                this.writeBigListLength(val.Length);

                char[] laenge = val.ToCharArray();

                for (int i = 0; i < laenge.Length; i++)
                {
                    char letter = laenge[i];

                    this.write_uint8(Convert.ToByte(letter));
                }
            }
        }

        /// <summary>
        /// Each UTF-16 code unit becomes a uint16, so both the count and the data treat the two
        /// halves of a surrogate pair separately.
        /// </summary>
        public virtual void write_WString(string val)
        {
            if (val == null)
            {
                this.writeBigListLength(0);
            }
            else
            {
                this.writeBigListLength(val.Length);

                char[] laenge = val.ToCharArray();

                for (int i = 0; i < laenge.Length; i++)
                {
                    char letter = laenge[i];

                    this.write_uint16(letter);
                }
            }
        }

        /// <summary>
        /// Unlike write_Date and write_Time, this does no UTC conversion, so the calendar day is
        /// kept as given.
        /// </summary>
        public virtual void write_SimpleDate(DateTime date)
        {
            this.write_uint8((byte)date.Day);
            this.write_uint8((byte)date.Month);
            this.write_uint16((ushort)date.Year);
        }

        public virtual void write_Date(DateTime date_)
        {
            // Converts to UTC first, and ToUniversalTime treats a DateTime of Kind Unspecified as
            // local. MessageReader.read_Date returns the value with Kind Utc.
            DateTime date = date_.ToUniversalTime();
            this.write_uint8((byte)date.Day);
            this.write_uint8((byte)date.Month);
            this.write_uint16((ushort)date.Year);
            this.write_uint8((byte)date.Hour);
            this.write_uint8((byte)date.Minute);
            this.write_uint8((byte)date.Second);
            this.write_uint16((ushort)date.Millisecond);
        }

        public virtual void write_Time(DateTime date_)
        {
            // Only the time-of-day fields are written after UTC conversion, so the date part is
            // dropped.
            DateTime date = date_.ToUniversalTime();

            this.write_uint8((byte)date.Hour);
            this.write_uint8((byte)date.Minute);
            this.write_uint8((byte)date.Second);
            this.write_uint16((ushort)date.Millisecond);
        }

        /// <summary>
        /// The id is always written, but only non-zero ids are recorded, each once.
        /// </summary>
        public virtual void write_Reference(ulong val)
        {
            this.write_uint64(val);

            if (val != 0)
            {
                if (this.references_ == null)
                {
                    this.references_ = new HashSet<ulong>();
                }
                if ( !this.references_.Contains( val ) )
                    this.references_.Add(val);
            }
        }

        /// <summary>
        /// Writes the int32 size, then the first getSize() bytes of the buffer starting at offset
        /// 0, whatever the stream's position. GetBuffer can be longer than the content, which is
        /// why the count is limited.
        /// </summary>
        public virtual void write_RawData(RawData val)
        {
            this.write_int32(val.getSize());
            if (val.getSize() > 0)
                this.writer.Write(val.getData().GetBuffer(), 0, val.getSize());
        }

        /// <summary>
        /// Writes the same bytes without the prefix, so the reader must already know the length.
        /// </summary>
        public virtual void write_RawDataWithoutLength(RawData val)
        {
            if (val.getSize() > 0)
                this.writer.Write(val.getData().GetBuffer(), 0, val.getSize());
        }

        /// <summary>
        /// Returns a snapshot: copy takes ToArray of the stream, so later writes never reach the
        /// returned RawData. DebugInfo and the receive ids carry over into its From ids; EventId
        /// does not.
        /// </summary>
        public virtual RawData asRawData()
        {
            RawData data = new RawData();
            data.DebugInfo = this.DebugInfo;
            data.FromClientId = this.ReceiveClientId;
            data.FromServerId = this.ReceiveServerId;
            data.copy(this.stream);

            return data;
        }

        /// <summary>
        /// Returns the live stream, not a copy; reset() swaps in a new one.
        /// </summary>
        public virtual MemoryStream asBytes() {
            return this.stream;
        }

        /// <summary>
        /// Rewinds this writer's own stream and shares it with the reader. Reading then moves this
        /// writer's position, getSize reports the reader's position, and any later write starts
        /// from there.
        /// </summary>
        public virtual MessageReader asReader() {
            this.stream.Position = 0;
            MessageReader reader = MessageReader.FromStream(this.stream);
            return reader;
        }

        public virtual void write_RawDataAsStream(MessageWriter val)
        {
            this.write_RawData(val.asRawData());
        }

        public virtual void write_RawDataAsStreamWithoutLength(MessageWriter val)
        {
            this.write_RawDataWithoutLength(val.asRawData());
        }

        public bool containsReferences()
        {
            return this.references_ != null;
        }

        public IEnumerable<UInt64> getReferences()
        {
            if ( this.references_ != null)
                return this.references_;
            else
                return null;
        }

        public byte[] toBytes()
        {
            return this.stream.ToArray();
        }

        public String DebugInfo { get; set; }

        public long EventId { get; set; }

        public UInt64 ReceiveClientId { get; set; }

        public UInt32 ReceiveServerId { get; set; }

        /// <summary>
        /// The raw buffer can be longer than the content, so pair it with getIndex and getSize.
        /// </summary>
        internal byte[] getBuffer()
        {
            return this.stream.GetBuffer();
        }

        /// <summary>
        /// Uses Position, not Length, so it equals the written size only while the position sits at
        /// the end.
        /// </summary>
        public int getSize()
        {
            return (int)this.stream.Position;
        }

        /// <summary>
        /// The content always starts at offset 0 of getBuffer().
        /// </summary>
        internal int getIndex()
        {
            return 0;
        }

        /// <summary>
        /// For dataType "x:native[int32],name:native[String]" and body "x=5&amp;name=bob", this
        /// writes int32 5 then String "bob"; fields follow dataType order, not body order. A field
        /// missing from the body passes null, which the numeric parsers reject and which strings
        /// write as empty. Any other dataType writes body as a single value.
        /// </summary>
        public void addWSData( String dataType, String body ) {
            // Treats "name:type,..." lists as a record when the first ':' comes before the first
            // '['. A dataType with a ':' and no '[' is also treated as a record.
            if ( dataType.Contains( ":" ) && ( dataType.IndexOf("[") < 0 || dataType.IndexOf(":") < dataType.IndexOf("[") ) ) {
                    String output = "";
                    Dictionary<String, String> parameters = GetParams( body );

                    foreach (String[] it in GetTypesOfList( dataType ) ) {
                        if ( output != "" )
                            output += ", ";

                        String val = null;
                        if ( parameters.ContainsKey( it[ 0 ] ) )
                            val = parameters[ it[ 0 ] ];
                        else
                            val = null;

                        WriteWSValue( it[ 1 ], val );
                    }
                } else {
                    WriteWSValue( dataType, body );
                }
            }
        /// <summary>
        /// Splits "a=1&amp;b=2" at each '&amp;' and then at '='. A pair without '=' throws
        /// IndexOutOfRangeException, and a repeated key makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<String, String> GetParams( String body ) {
            Dictionary<String, String> result = new Dictionary<String, String>();
            while ( body.Contains( "&" ) ) {
                String par = body.Remove( body.IndexOf( "&" ) );
                String[] split = par.Split('=');
                result.Add( split[ 0 ], split[ 1 ] );
                body = body.Substring( body.IndexOf( "&" ) + 1 );
            }
            String[] lastPair = body.Split( '=' );
            result.Add( lastPair[ 0 ], lastPair[ 1 ] );
            return result;
        }
        /// <summary>
        /// Splits at the first ':' into name and type, then cuts the type at the next ','.
        /// "a:native[int32],b:native[String]" gives [a, native[int32]] and [b, native[String]]. An
        /// empty string gives an empty list, and a segment with no ':' throws because Remove
        /// receives -1.
        /// </summary>
        public static List<String[]> GetTypesOfList( String dataType ) {
            List<String[]> list = new List<String[]>();
            while ( dataType != "" ) {
                String key = dataType.Remove( dataType.IndexOf( ":" ) );
                dataType = dataType.Substring(dataType.IndexOf( ":" ) + 1);
                String value = dataType;
                if ( value.Contains( "," ) ) {
                    value = value.Remove( value.IndexOf( "," ) );
                    dataType = dataType.Substring(dataType.IndexOf( "," ) + 1);
                } else {
                    dataType = "";
                }

                list.Add( new String[] { key, value } );
            }
            return list;
        }
        /// <summary>
        /// Floats are parsed with the invariant culture, so "1.5" is read with a dot decimal
        /// separator. Dates, enums and collections are not supported here.
        /// </summary>
        public void WriteWSValue( String typeName, String value ) {
            if ( typeName.StartsWith( "object" ) ) {

                // The value is parsed as a decimal UInt64 and, unless it is zero, recorded like
                // any other reference.
                write_Reference( UInt64.Parse( value ) );

            } else if ( typeName.StartsWith( "native" ) ) {

                switch ( typeName ) {
                    case "native[uint64]": {
                            // The integer cases parse with the current culture and throw on null,
                            // malformed or out-of-range text.
                            write_uint64( UInt64.Parse( value ) );

                            break;
                        }
                    case "native[int64]": {
                            write_int64( Int64.Parse( value ) );

                            break;
                        }
                    case "native[uint32]": {
                            write_uint32( UInt32.Parse( value ) );

                            break;
                        }
                    case "native[int32]": {
                            write_int32( Int32.Parse( value ) );

                            break;
                        }
                    case "native[uint16]": {
                            write_uint16( UInt16.Parse( value ) );

                            break;
                        }
                    case "native[int16]": {
                            write_int16( Int16.Parse( value ) );

                            break;
                        }
                    case "native[uint8]": {
                            write_uint8( byte.Parse( value ) );

                            break;
                        }
                    case "native[int8]": {
                            write_int8( sbyte.Parse( value ) );

                            break;
                        }
                    case "native[float64]": {
                            write_float64( double.Parse( value, CultureInfo.InvariantCulture ) );

                            break;
                        }
                    case "native[float32]": {
                            write_float32( float.Parse( value, CultureInfo.InvariantCulture ) );

                            break;
                        }
                    // Strings go through unparsed, and null is written as an empty string.
                    case "native[String]": {
                            write_String( value );

                            break;
                        }
                    case "native[WString]": {
                            write_WString( value );

                            break;
                        }
                    case "native[boolean]": {
                            // Boolean.Parse accepts "true" or "false" in any letter case, ignoring
                            // surrounding white space.
                            write_boolean( Boolean.Parse( value ) );

                            break;
                        }
                    default: {
                            throw new Exception( "Unknown native type " + typeName );
                        }
                }
            } else {
                throw new Exception( "Unknown type " + typeName );
            }
        }
    }
}
