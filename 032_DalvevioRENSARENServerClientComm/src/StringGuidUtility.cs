/*
 * Builds and parses character identifiers made of an account GUID, a separator and an extension,
 * which is either a career index or a custom string. Every creation overload funnels into the
 * string-based CreateIndexed, and integer indices are formatted with the invariant culture.
 * Parsing splits at the last separator. GetGuid throws on a malformed identifier, while
 * GetCustomExtension and GetIndex log the problem and return an empty string or int.MinValue.
 */
using System;
using System.Globalization;
using System.IO;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons {
    public static class StringGuidUtility {

        private const string CHARACTER_IDENTIFIER_SEPARATOR = ":";


        /// <summary>
        /// For example, an account GUID with career index 2 gives the GUID's default hyphenated
        /// text followed by ":2".
        /// </summary>
        public static string CreateIndexed( Guid accountId, int careerIndex, string separator = CHARACTER_IDENTIFIER_SEPARATOR ) {
            return CreateIndexed( accountId.ToString(), careerIndex.ToString( CultureInfo.InvariantCulture ), separator );
        }

        public static string CreateCustom( Guid accountId, string customExtension, string separator = CHARACTER_IDENTIFIER_SEPARATOR ) {
            return CreateIndexed( accountId.ToString(), customExtension, separator );
        }

        public static string CreateIndexed( string accountId, int careerIndex, string separator = CHARACTER_IDENTIFIER_SEPARATOR ) {
            return CreateIndexed( accountId, careerIndex.ToString( CultureInfo.InvariantCulture ), separator );
        }

        /// <summary>
        /// Concatenates without checking, so an extension that itself contains the separator is
        /// later split inside the extension, because parsing uses the last occurrence.
        /// </summary>
        public static string CreateIndexed( string accountId, string extension, string separator ) {
            return accountId + separator + extension;
        }

        /// <summary>
        /// Throws InvalidDataException when the separator is missing or at position 0, and the Guid
        /// constructor throws FormatException when the first part is not a GUID.
        /// </summary>
        public static Guid GetGuid( string characterIdentifier ) {
            return new Guid( GetFirstPartOfIdentifier( characterIdentifier ) );
        }

        private static string GetFirstPartOfIdentifier( string characterIdentifier, string separator = CHARACTER_IDENTIFIER_SEPARATOR ) {
            var idSplitIndex = characterIdentifier.LastIndexOf( separator, StringComparison.OrdinalIgnoreCase );

            if( idSplitIndex == -1 ) {
                throw new InvalidDataException( "malformed characterIdentifier: " + characterIdentifier );
            }
            if( idSplitIndex == 0 ) {
                throw new InvalidDataException( "malformed characterIdentifier: " + characterIdentifier );
            }

            return characterIdentifier.Substring( 0, idSplitIndex );
        }


        /// <summary>
        /// Returns everything after the last separator. For "abc:7" it returns "7"; for "abc:" or a
        /// string with no separator it logs and returns an empty string.
        /// </summary>
        public static string GetCustomExtension( string characterIdentifier, string separator = CHARACTER_IDENTIFIER_SEPARATOR ) {
            int careerIndexStartPosition;
            int careerIndexSubstringLength;
            var idSplitIndex = characterIdentifier.LastIndexOf( separator, StringComparison.OrdinalIgnoreCase );

            if( idSplitIndex == -1 ) {
                Logger.Default.Error( "CharacterIdentifierCreator.GetHenchCharacterIdentifierExtension(): malformed characterIdentifier: {0}", characterIdentifier );
                return string.Empty;
            }


            careerIndexStartPosition = idSplitIndex + 1;
            careerIndexSubstringLength = characterIdentifier.Length - careerIndexStartPosition;

            if( careerIndexSubstringLength < 1 ) {
                Logger.Default.Error( "CharacterIdentifierCreator.GetHenchCharacterIdentifierExtension(): malformed characterIdentifier: {0}", characterIdentifier );
                return string.Empty;
            }

            return characterIdentifier.Substring( careerIndexStartPosition, careerIndexSubstringLength );

        }

        /// <summary>
        /// Returns int.MinValue as a sentinel when the extension is empty or not a number, so
        /// callers must check the value instead of expecting an exception. int.Parse uses the
        /// current culture here, while CreateIndexed formats with the invariant culture.
        /// </summary>
        public static int GetIndex( string characterIdentifier ) {
            // try to parse an career index
            var careerIndexExtension = GetCustomExtension( characterIdentifier );

            try {
                return int.Parse( careerIndexExtension );
            }
            catch {
                Logger.Default.Error( "CharacterIdentifierProvider.GetCareerIndex(): wrong career index extension: {0} - could not parse!", careerIndexExtension );
                return int.MinValue;
            }
        }
    }
}
