/*
 * Central lookup for savegame code: per-type encode and decode functions, delta encoders,
 * supported-member checks and a summary of all component types, on top of template provider
 * storage.
 */
using System;
using System.Reflection;
using RENSAREN.Client.Savegames.Encoders;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;

namespace RENSAREN.Client.Savegames
{
    public interface ISavegameHelpers : ITemplateProviderStorage
    {
        DeltaEncoderSupportedMemberResult IsSupportedMember( MemberInfo memberInfo, Type memberType );

        SavegameHelpers.EncodeFunction GetEncodeFunction( Type type );
        SavegameHelpers.DecodeFunction GetDecodeFunction( Type type );
        IComponentDeltaEncoder GetEncoder( Type type );

        AllComponentTypesSummary AllComponentTypes();
    }
}
