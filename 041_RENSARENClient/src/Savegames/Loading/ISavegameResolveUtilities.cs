/*
 * Gives the current load context, type lookup by name, and finding and restoring components saved
 * without templates.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System;

namespace RENSAREN.Client.Savegames.Loading
{
    public interface ISavegameResolveUtilities
    {
        LoadGameContext CurrentLoadGameContext { get; }

        /// <summary>
        /// Both Try methods return false when nothing is found.
        /// </summary>
        bool TryGetComponentWithoutTemplate(LoadedValue id, out LoadedObject loadedObject);
        bool TryGetType( string typeName, out Type type );
        IInstantiableComponent RestoreComponentWithoutTemplate(Entity entity, LoadedObject actualComponentData, IInstantiableComponent template);
    }
}
