/*
 * Decodes a message value by value from a MemoryStream through a BinaryReader, in the
 * little-endian layouts and order that MessageWriter writes them. Static factories pick a private
 * constructor by source: some share the source's stream and others read a copy, so whether reading
 * moves a caller's position depends on the factory. Every read_Reference records the id in
 * References. When a context has been set with SetReferenceContext, read_Reference may also
 * rewrite the id inside the stream. ReadWSValue walks a type-name string recursively and renders
 * the bytes as JSON-like text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using TormeTo.DataTypes;
using TormeTo.Networking.LowLevel;
using TormeTo.Utils;

namespace TormeTo.Protocol {
    public class MessageReader {
        public delegate void Delegate(MessageReader reader);

        /// <summary>
        /// Both lists start null and are created on first use, so null means none yet.
        /// isEventFullyReceived depends on failedReferences staying null until addFailedReference
        /// runs.
        /// </summary>
        List<ulong> failedReferences;
        List<ulong> references;

        public MessageReader() {
            this.failedReferences = null;
            this.references = null;
            this.referenceContext = null;
        }

        public List<ulong> FailedReferences {
            get { return failedReferences; }
        }

        public List<ulong> References {
            get { return references; }
        }

        public static MessageReader FromRawData(RawData data) {
            return new MessageReader(data);
        }

        public static MessageReader FromStream(MemoryStream stream) {
            return new MessageReader(stream);
        }

        public static MessageReader FromByteArray(byte[] data) {
            return new MessageReader(data);
        }

        public static MessageReader FromByteData(ByteData data) {
            return new MessageReader(data);
        }

        public static MessageReader FromWriter(MessageWriter data) {
            return new MessageReader(data);
        }

        MemoryStream stream;
        BinaryReader reader;

        /// <summary>
        /// Shares the RawData's stream, so reading advances that stream's position and starts from
        /// wherever that position currently is.
        /// </summary>
        private MessageReader(RawData data) {
            this.failedReferences = null;
            this.references = null;
            this.stream = data.getData();
            this.referenceContext = null;
            this.reader = new BinaryReader(this.stream);
        }

        /// <summary>
        /// Reads from the stream's current position; the stream is not rewound here.
        /// </summary>
        private MessageReader(MemoryStream stream) {
            this.failedReferences = null;
            this.references = null;
            this.stream = stream;
            this.reader = new BinaryReader(this.stream);
            this.referenceContext = null;
        }

        /// <summary>
        /// MemoryStream wraps the array without copying it, so an id rewritten by read_Reference
        /// changes the caller's array.
        /// </summary>
        private MessageReader(byte[] data) {
            this.failedReferences = null;
            this.references = null;
            this.stream = new MemoryStream(data);
            this.stream.Position = 0;
            this.reader = new BinaryReader(this.stream);
            this.referenceContext = null;
        }

        /// <summary>
        /// Position 0 of the new stream maps to getIndex() in the array, so the reader sees only
        /// getSize() bytes starting there.
        /// </summary>
        private MessageReader(ByteData data) {
            this.stream = new MemoryStream(data.getData(), data.getIndex(), data.getSize());
            this.reader = new BinaryReader(this.stream);
            this.failedReferences = null;
            this.references = null;
            this.referenceContext = null;

        }

        /// <summary>
        /// Reads a copy of the writer's bytes made through asRawData, so reading here never moves
        /// or alters the writer. The writer's collected references are not carried over.
        /// </summary>
        private MessageReader(MessageWriter data) {
            this.failedReferences = null;
            this.references = null;
            RawData rawData = data.asRawData();
            this.stream = new MemoryStream(rawData.toBytes(), 0, rawData.getSize(), true, true);
            this.stream.Position = 0;
            this.reader = new BinaryReader(this.stream);
            this.referenceContext = null;
        }

        /// <summary>
        /// Set&lt;...&gt; and List&lt;...&gt; read an int32 count and then each element
        /// recursively. For example, "List&lt;native[int32]&gt;" over a count of 2 and values 7 and
        /// 9 yields "[7,9]". The element type is the text between the first '&lt;' and the last
        /// '&gt;', which lets types nest.
        /// </summary>
        public string ReadWSValue(string typeName, TormeTo.Designed.DesignedDefinitions def) {
            if ( typeName.StartsWith( "Set<" ) || typeName.StartsWith( "List<" ) )
            {
                typeName = typeName.Substring( typeName.IndexOf( "<" ) + 1 );
                typeName = typeName.Remove( typeName.LastIndexOf( ">" ) );
                
                StringBuilder strb = new StringBuilder();
                strb.Append( "[" );
                
                int len = readBigListLength();
                for ( int i = 0 ; i < len ; i++ )
                {
                    if ( i > 0 )
                    { strb.Append( "," ); }

                    strb.Append( ReadWSValue( typeName, def ) );
                }

                strb.Append( "]" );
                return strb.ToString();
            }
            else if ( typeName.StartsWith( "object" ) ) {

                // Goes through read_Reference, so the id is recorded and may be rewritten in the
                // stream.
                return read_Reference().ToString();

            } else if ( typeName.StartsWith( "native" ) ) {
                string res = null;

                switch ( typeName ) {
                    case "native[uint64]": {
                            res = read_uint64().ToString();

                            break;
                        }
                    case "native[int64]": {
                            res = read_int64().ToString();

                            break;
                        }
                    case "native[uint32]": {
                            res = read_uint32().ToString();

                            break;
                        }
                    case "native[int32]": {
                            int val = read_int32();
                            res = val.ToString();

                            break;
                        }
                    case "native[uint16]": {
                            res = read_uint16().ToString();

                            break;
                        }
                    case "native[int16]": {
                            res = read_int16().ToString();

                            break;
                        }
                    case "native[uint8]": {
                            res = read_uint8().ToString();
                            break;
                        }
                    case "native[int8]": {
                            res = read_int8().ToString();
                            break;
                        }
                    case "native[float64]": {
                            // Floats use the invariant culture so the decimal mark is a dot; the
                            // integer cases use the default ToString.
                            res = read_float64().ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    case "native[float32]": {
                            res = read_float32().ToString(CultureInfo.InvariantCulture);

                            break;
                        }
                    case "native[String]": {
                            res = "\"" + PrilaVikUtils.JsonSafeString(this.read_String().ToString()) + "\"";
                            break;
                        }
                    case "native[WString]": {
                            res = "\"" + PrilaVikUtils.JsonSafeString(this.read_WString().ToString()) + "\"";
                            break;
                        }
                    case "native[boolean]": {
                            res = this.read_boolean() ? "true" : "false";
                            break;
                        }
                    case "native[Date]": {
                            // The short date and long time patterns come from the current culture,
                            // so this text varies with the machine's culture settings.
                            DateTime val = read_Date();
                            res = PrilaVikUtils.JsonSafeString("DateTime(" + val.ToShortDateString() + " " + val.ToLongTimeString() + ")");
                            res = "\"" + res + "\"";
                            break;
                        }
                    case "native[SimpleDate]": {
                            DateTime val = read_SimpleDate();
                            res = PrilaVikUtils.JsonSafeString("Date(" + val.ToShortDateString() + ")");
                            res = "\"" + res + "\"";
                            break;
                        }
                    case "native[Time]": {
                            DateTime val = read_Time();
                            res = PrilaVikUtils.JsonSafeString("Time(" + val.ToLongTimeString() + ")");
                            res = "\"" + res + "\"";
                            break;
                        }
                    default: {
                            if ( typeName.StartsWith( "native[Enum(" ) )
                            {
                                // For "native[Enum(Color)]" with stored value 2, this reads an
                                // int16, asks def for "Color.2", and then quotes the answer.
                                int val = read_Enum();

                                typeName = typeName.Substring( typeName.IndexOf( "(" ) + 1 );
                                typeName = typeName.Remove( typeName.LastIndexOf( ")" ) );
                                res = def.GetEnumValue( typeName + "." + val );
                                res = "\"" + res + "\"";
                            }
                            else {
                                throw new Exception("Unknown native type " + typeName);
                            }
                            break;
                        }
                }
                return res;
            } else if ( typeName.StartsWith( "primitive" ) ) {
                // A primitive is a record. For "primitive(x:native[int32],y:native[float32])", the
                // text between the first '(' and the last ')' is split by GetTypesOfList into name
                // and type pairs. The fields are read in that order, giving for example
                // {"x":3,"y":1.5}. The flag named first turns true after the first field, so
                // commas go only between fields.
                typeName = typeName.Substring( typeName.IndexOf( "(" ) + 1 );
                typeName = typeName.Remove( typeName.LastIndexOf( ")" ) );
                StringBuilder strb = new StringBuilder();
                strb.Append( "{" );

                List<string[]> list = MessageWriter.GetTypesOfList( typeName );
                bool first = false;
                foreach ( string[] it in list ) {
                    if ( first )
                        strb.Append( "," );
                    first = true;
                    strb.Append( "\"" + it[0] + "\":" + ReadWSValue( it[1], def ) );
                }

                strb.Append( "}" );
                return strb.ToString();
            } else {
                throw new Exception( "Unknown type " + typeName );
            }
        }

        /// <summary>
        /// Must be set before references are read; until then read_Reference returns ids unchanged.
        /// </summary>
        public void SetReferenceContext(IIdReferenceContext context) {
            referenceContext = context;
        }


        public virtual int getPosition() {
            return (int)this.stream.Position;
        }

        public virtual void setPosition(int pos) {
            this.stream.Position = pos;
        }

        public virtual byte readMessageType() {
            return this.read_uint8();
        }

        public virtual ushort readMessageType2() {
            return this.read_uint16();
        }

        public virtual bool readOptional() {
            return this.read_boolean();
        }

        /// <summary>
        /// Short lists carry a uint16 count. readBigListLength carries an int32 count, which
        /// strings, ReadWSValue collections and their mirrored writes use.
        /// </summary>
        public virtual ushort readListLength() {
            return this.read_uint16();
        }

        public virtual int readBigListLength() {
            return this.read_int32();
        }

        public virtual bool read_boolean() {
            return this.reader.ReadBoolean();
        }

        public virtual byte read_uint8() {
            return this.reader.ReadByte();
        }

        public virtual ushort read_uint16() {
            return this.reader.ReadUInt16();
        }

        public virtual uint read_uint32() {
            return this.reader.ReadUInt32();
        }

        public virtual ulong read_uint64() {
            return this.reader.ReadUInt64();
        }

        public virtual sbyte read_int8() {
            return this.reader.ReadSByte();
        }

        public virtual short read_int16() {
            return this.reader.ReadInt16();
        }

        public virtual int read_int32() {
            return this.reader.ReadInt32();
        }

        public virtual long read_int64() {
            return this.reader.ReadInt64();
        }

        public virtual float read_float32() {
            return this.reader.ReadSingle();
        }

        public virtual double read_float64() {
            return this.reader.ReadDouble();
        }


        /// <summary>
        /// Stays true until addFailedReference has been called once; reading references alone never
        /// makes it false.
        /// </summary>
        public virtual bool isEventFullyReceived() {
            return this.failedReferences == null;
        }

        /// <summary>
        /// Reads an 8-byte id. If the context maps it to another id, this steps back 8 bytes and
        /// overwrites the id in place, so later reads of the same buffer see the mapped id, and the
        /// position ends right after the value again. Example: a stored 5 mapped to 9 leaves 9 in
        /// the bytes, adds 5 to ConvertedReferences and adds 9 to References. Zero and repeated ids
        /// are recorded too, unlike in MessageWriter.write_Reference. The overwrite needs a
        /// writable stream.
        /// </summary>
        public virtual ulong read_Reference() {
            ulong val = this.read_uint64();
            if ( this.referenceContext != null ) {
                ulong converted = this.referenceContext.ConvertReferenceToContext( val );
                if ( converted != val ) {
                    stream.Position -= 8;

                    BinaryWriter writer = new BinaryWriter(this.stream);
                    writer.Write(converted);

                    if (this.ConvertedReferences == null) {
                        this.ConvertedReferences = new List<ulong>();
                    }
                    this.ConvertedReferences.Add(val);
                    val = converted;
                }
            }
            if ( this.references == null ) {
                this.references = new List<ulong>();
            }
            this.references.Add( val );
            return val;
        }

        /// <summary>
        /// Stays null until the first id is rewritten; it then holds the original ids in read
        /// order.
        /// </summary>
        public List<ulong> ConvertedReferences = null;

        /// <summary>
        /// Ids are appended as given, duplicates included.
        /// </summary>
        public void addFailedReference( ulong id ) {
            if ( this.failedReferences == null ) {
                this.failedReferences = new List<ulong>();
            }
            this.failedReferences.Add( id );
        }

        /// <summary>
        /// Enums travel as int16, matching MessageWriter.write_Enum.
        /// </summary>
        public virtual int read_Enum() {
            return this.read_int16();
        }

        /// <summary>
        /// An int32 byte count is followed by one byte per char, and each byte becomes a char code
        /// from 0 to 255. A zero or negative count yields an empty string.
        /// </summary>
        public virtual string read_String() {
            StringBuilder strb = new StringBuilder();

            int bytes = this.readBigListLength();

            for ( int i = 0 ; i < bytes ; i++ ) {
                char c = Convert.ToChar( this.read_uint8() );
                strb.Append( c );
            }



            return strb.ToString();
        }

        /// <summary>
        /// The count is of UTF-16 code units, two bytes each, so a surrogate pair counts as two.
        /// </summary>
        public virtual string read_WString() {
            StringBuilder strb = new StringBuilder();

            int chars = this.readBigListLength();

            for ( int i = 0 ; i < chars ; i++ ) {
                char c = Convert.ToChar( this.read_uint16() );
                strb.Append( c );
            }



            return strb.ToString();
        }

        /// <summary>
        /// The order is day, month, year. The DateTime comes back with Kind Unspecified, and
        /// invalid parts make the constructor throw.
        /// </summary>
        public virtual DateTime read_SimpleDate() {
            int day = this.read_uint8();
            int month = this.read_uint8();
            int year = this.read_uint16();

            return new DateTime( year, month, day );
        }

        public virtual DateTime read_Date() {
            int day = this.read_uint8();
            int month = this.read_uint8();
            int year = this.read_uint16();

            // C# evaluates arguments left to right, so hour, minute, second and millisecond are
            // read in the order MessageWriter.write_Date writes them.
            return new DateTime( year, month, day, this.read_uint8(), this.read_uint8(), this.read_uint8(), this.read_uint16(), DateTimeKind.Utc );
        }

        public virtual DateTime read_Time() {
            // Only the time of day is stored; the date is fixed to 1900-01-01.
            return new DateTime( 1900, 1, 1, this.read_uint8(), this.read_uint8(), this.read_uint8(), this.read_uint16(), DateTimeKind.Utc );
        }

        /// <summary>
        /// An int32 byte count is followed by the bytes; a zero or negative count gives an empty
        /// RawData. ReadBytes returns fewer bytes if the stream ends early. Position is reset to 0
        /// so the result is ready to read.
        /// </summary>
        public virtual RawData read_RawData() {
            int bytes = this.read_int32();

            RawData raw = new RawData();
            BinaryWriter writer = new BinaryWriter( raw.getData() );

            if ( bytes > 0 ) {
                writer.Write( this.reader.ReadBytes( bytes ) );
            }
            raw.getData().Position = 0;

            return raw;
        }

        public virtual MessageReader read_RawDataAsStream() {
            // The nested reader works on a fresh RawData and starts without this reader's
            // reference context or lists.
            return new MessageReader( this.read_RawData() );
        }

        /// <summary>
        /// Null means ids pass through read_Reference unchanged.
        /// </summary>
        private IIdReferenceContext referenceContext;
    }
}
