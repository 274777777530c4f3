/*
 * Packs GUIDs and 16-bit values into char arrays at one byte per char, and reads them back from
 * strings, so binary values can travel inside string payloads.
 */
using System;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons {
    public static class ByteSerializerTools {

        public const int GuidByteLength = 16;


        /// <summary>
        /// Takes the GUID part of the identifier through StringGuidUtility.GetGuid and writes its
        /// 16 bytes starting at startIndex, so charData needs 16 free slots from there.
        /// </summary>
        public static void PlaceGuidInCharArray( char[] charData, int startIndex, string characterIdentifier ) {
            var idAsBytes = StringGuidUtility.GetGuid( characterIdentifier ).ToByteArray();
            Array.Copy( idAsBytes, 0, charData, startIndex, idAsBytes.Length );
        }


        /// <summary>
        /// Reads the first 16 chars as bytes. Convert.ToByte throws OverflowException for any char
        /// above 255.
        /// </summary>
        public static Guid ExtractGuidFromString( string guidAsString ) {
            return new Guid( guidAsString.ToCharArray( 0, GuidByteLength ).Select( Convert.ToByte ).ToArray() );
        }


        /// <summary>
        /// Uses little-endian order, low byte first. For example, 0x1234 becomes chars 0x34 then
        /// 0x12, and ExtractShortFromString reverses this.
        /// </summary>
        public static void PlaceShortInCharArray( char[] charData, int startIndex, short x ) {
            charData[ startIndex ] = Convert.ToChar( (byte)x );
            charData[ startIndex + 1 ] = Convert.ToChar( (byte)( x >> 8 ) );
        }


        public static short ExtractShortFromString( string substring, int startIndex ) {
            return (short)(substring[ startIndex ] | ( substring[ startIndex + 1 ] << 8 ));
        }
    }
}
