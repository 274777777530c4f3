/*
 * Saves and loads one component type against a template. Save builds a SavedObject from an
 * instance and its template; Load applies a LoadedObject onto an instance. The non-generic base
 * only answers whether a reflected member of a given type is supported.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Core.Compatibility.Components;
using System;
using System.Reflection;

namespace RENSAREN.Client.Savegames.Encoders
{
    public interface IComponentDeltaEncoder
    {
        DeltaEncoderSupportedMemberResult IsSupportedMember( ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType );
    }

    public interface IComponentDeltaEncoder<T> : IComponentDeltaEncoder
        where T : class, IComponent
    {
        SavedObject Save(Entity entity, ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, T instance, T template);
        void Load(MetaSystemsContext metaSystemsContext, Entity entity, ISavegameLoadUtilities utilities, T instance, LoadedObject loadedObject);
    }
}
