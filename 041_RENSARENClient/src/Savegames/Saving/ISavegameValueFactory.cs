/*
 * Creates saved value nodes: objects, arrays, primitives, strings, null, references, structured
 * data and debug info.
 */
using RENSAREN.Client.Savegames.Debugging;

namespace RENSAREN.Client.Savegames.Saving
{
    public interface ISavegameValueFactory
    {
        SavedObject CreateObject();
        SavedObject CreateObject<T>( T value ) where T : class;
        SavedInt CreateInt( int value );
        SavedFloat CreateFloat( float value );
        SavedArray CreateArray();
        ISavedValue CreateReference<T>( T value ) where T : class;
        SavedString CreateString( string value );
        SavedBool CreateBool( bool value );
        SavedNull CreateNull();
        /// <summary>
        /// Debug info and structured data types need public parameterless constructors.
        /// </summary>
        SavedDebugInfo CreateDebugInfo<T>( T debugInfo ) where T : SavegameDebugInfo, new();
        SavedStructuredData CreateStructureData<T>( T data ) where T : class, new();
    }
}
