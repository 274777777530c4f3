/*
 * Combines resolve and load utilities with the steps that restore a component: type lookup by
 * name, applying properties and the deactivated attribute from a LoadedObject, and running late
 * actions. ComponentsWithoutTemplates maps integer keys to components saved without templates.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Components;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Savegames.Loading
{
    public interface ISavegameLoaderFunctions : ISavegameResolveUtilities, ISavegameLoadUtilities
    {
        Dictionary<int, SavegameLoaderFunctions.ComponentWithoutTemplateInformation> ComponentsWithoutTemplates { get; }

        Type LookupComponentType( string componentTypeName );
        
        void ApplyProperties(Entity entity, IComponent instance, LoadedObject loadedObject);
        void ApplyDeactivatedComponentAttribute(Entity entity, IComponent instance, LoadedObject loadedObject);
        void ApplyLateActions(bool ignoreNotFound);
    }
}
