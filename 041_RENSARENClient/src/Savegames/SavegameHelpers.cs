/*
 * Registry that lets saving and loading find the encoder for any component type, with untyped save
 * and load delegates wrapping it, and the template provider for a type. Lookups scan the
 * registrations for the first key the requested type is assignable to. Encoder results are cached
 * per concrete type. IsSupportedMember checks a member's savegame attributes before deferring to
 * the encoder of its declaring type. AllComponentTypes builds name lookups of every concrete
 * component type in the loaded assemblies.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Client.Savegames.Encoders;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Core.Compatibility.Components;


namespace RENSAREN.Client.Savegames
{
    public class SavegameHelpers : ISavegameHelpers, ITemplateProviderStorage
    {
        /// <summary>
        /// Untyped save delegate built by AddEncoder. It receives the live component and its
        /// template and returns the encoder's SavedObject.
        /// </summary>
        public delegate SavedObject EncodeFunction(
            Entity entity,
            ISavegameValueFactory factory,
            ISavegameSaveUtilities utilities,
            IComponent instance,
            IComponent template);

        /// <summary>
        /// Untyped load delegate built by AddEncoder. It passes the component instance and the
        /// loaded object to the encoder's Load.
        /// </summary>
        public delegate void DecodeFunction(
            MetaSystemsContext metaSystems,
            Entity entity,
            ISavegameLoadUtilities utilities,
            IComponent instance,
            LoadedObject loadedObject);

        /// <summary>
        /// Keyed by the component type each encoder was registered for, which may be an interface
        /// or base type. Each type can be registered only once, because Dictionary.Add throws on
        /// duplicates.
        /// </summary>
        private readonly Dictionary<Type, Encoding> mDeltaEncoders = new Dictionary<Type, Encoding>();
        /// <summary>
        /// Shared by GetEncodeFunction, GetDecodeFunction and GetEncoder and keyed by the exact
        /// requested type. Only hits are stored, so a type with no match is rescanned on every
        /// call.
        /// </summary>
        private readonly Dictionary<Type, Encoding> mDeltaEncodersCache = new Dictionary<Type, Encoding>();
        /// <summary>
        /// Keyed by the type each provider was registered for. These lookups are never cached, so
        /// every query scans all entries.
        /// </summary>
        private readonly Dictionary<Type, ITemplateProvider> mTemplateProviders = new Dictionary<Type, ITemplateProvider>();

        /// <summary>
        /// IComponent is assignable from every component type, so the fallback encoder registered
        /// last matches anything. Specific encoders must therefore come before it in the
        /// dictionary's enumeration order for their types to resolve to them.
        /// </summary>
        public SavegameHelpers(IStaticData staticData)
        {
            // template providers
            AddTemplateProvider(new EntityTemplateProvider(staticData));
            AddTemplateProvider(new AfflictionStateComponentTemplateProvider(staticData));
            AddTemplateProvider(new StatusEffectComponentTemplateProvider(staticData));
            AddTemplateProvider(new SkillDefinitionTemplateProvider(staticData));


            // encoders
            AddEncoder(new AiWorldMapHinRuntimeComponentDeltaEncoder());
            AddEncoder(new AISquadRuntimeDataComponentEncoder());
            AddEncoder(new PatrolRouteRuntimeDataComponentEncoder());
            AddEncoder(new AnAIMapCommanderRuntimeDataComponentEncoder());
            AddEncoder(new SpawnGroupComponentEncoder());
            AddEncoder(new ActivitiesComponentEncoder());
            AddEncoder(new AIBehaviourConfigurationComponentEncoder());

            AddEncoder(new ItemEquippedComponentDeltaEncoder());
            AddEncoder(new OverwatchComponentDeltaEncoder());
            AddEncoder(new TileVisibilityComponentDeltaEncoder());
            AddEncoder(new TeamComponentDeltaEncoder());
            AddEncoder(new StartItemsDeltaEncoder());
            AddEncoder(new TeamInfoComponentDeltaEncoder());
            AddEncoder(new StatusValueContainerDeltaEncoder());
            AddEncoder(new BreadCrumbComponentDeltaEncoder());
            AddEncoder(new AIAgentRuntimeEventDataComponentDeltaEncoder());
            AddEncoder(new SlotsComponentDeltaEncoder());
            AddEncoder(new CooldownComponentDeltaEncoder());
            AddEncoder(new StateComponentDeltaEncoder());
            AddEncoder(new StatusValueModifierComponentDeltaEncoder());
            AddEncoder(new AreaOfEffectComponentDeltaEncoder());
            AddEncoder(new AITeamPointsOfInterestDataComponentEncoder());
            AddEncoder(new DetectionComponentDeltaEncoder());
            AddEncoder(new AITeamRuntimeDataComponentEncoder());

            // fallback encoder
            AddEncoder(new DefaultComponentDeltaEncoder<IComponent>());
        }

        /// <summary>
        /// A member is supported only if it carries exactly one of the three savegame attributes.
        /// Ignored members succeed without an encoder; any other member needs an encoder for its
        /// declaring type, which makes the final decision.
        /// </summary>
        public DeltaEncoderSupportedMemberResult IsSupportedMember(MemberInfo memberInfo, Type memberType)
        {
            bool isIgnoreInSavegame = memberInfo.IsDefined(typeof(IgnoreInSavegameAttribute), true);
            bool isIncludeInSavegame = memberInfo.IsDefined(typeof(IncludeInSavegameAttribute), true);
            bool isComponentId = memberInfo.IsDefined(typeof(SavegameComponentIdAttribute), true);

            // For example, a member marked both IncludeInSavegame and SavegameComponentId gives a
            // count of 2 and is rejected.
            int attributeCount = (isIgnoreInSavegame ? 1 : 0) + (isIncludeInSavegame ? 1 : 0) + (isComponentId ? 1 : 0);
            
            if (attributeCount <= 0)
            {
                return new DeltaEncoderSupportedMemberResult("No savegame attribute");
            }

            if (attributeCount > 1)
            {
                return new DeltaEncoderSupportedMemberResult("Has more than one savegame attribute");
            }

            if (isIgnoreInSavegame)
            {
                return DeltaEncoderSupportedMemberResult.Success;
            }

            // The lookup uses the declaring type, so a member inherited from a base class is
            // judged by the encoder matching that base.
            IComponentDeltaEncoder encoder = GetEncoder(memberInfo.DeclaringType);
            if (encoder == null)
            {

                return new DeltaEncoderSupportedMemberResult($"No encoder for {memberInfo.DeclaringType?.Name}.{memberInfo.Name}");
            }

            return encoder.IsSupportedMember(this, memberInfo, memberType);
        }

        /// <summary>
        /// Returns the typed encoder's Save wrapped as an EncodeFunction, or null when no
        /// registered key is assignable from type. A hit is cached under type, so later calls skip
        /// the scan.
        /// </summary>
        public EncodeFunction GetEncodeFunction(Type type)
        {
            Encoding encoding;
            if (mDeltaEncodersCache.TryGetValue(type, out encoding))
            {
                return encoding.EncodeFunction;
            }
            else
            {
                // The first key in enumeration order that type can be assigned to wins. That entry
                // is cached for all three getters, not just this one.
                foreach (var encoder in mDeltaEncoders)
                {
                    if (encoder.Key.IsAssignableFrom(type))
                    {
                        mDeltaEncodersCache[type] = encoder.Value;
                        return encoder.Value.EncodeFunction;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same lookup and shared cache as GetEncodeFunction but returns the Load wrapper.
        /// </summary>
        public DecodeFunction GetDecodeFunction(Type type)
        {
            Encoding encoding;
            if (mDeltaEncodersCache.TryGetValue(type, out encoding))
            {
                return encoding.DecodeFunction;
            }
            else
            {
                foreach (var encoder in mDeltaEncoders)
                {
                    if (encoder.Key.IsAssignableFrom(type))
                    {
                        mDeltaEncodersCache[type] = encoder.Value;
                        return encoder.Value.DecodeFunction;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same lookup and shared cache but returns the encoder itself. IsSupportedMember
        /// treats a null result as unsupported.
        /// </summary>
        public IComponentDeltaEncoder GetEncoder(Type type)
        {
            Encoding encoding;
            if (mDeltaEncodersCache.TryGetValue(type, out encoding))
            {
                return encoding.Encoder;
            }
            else
            {
                foreach (var encoder in mDeltaEncoders)
                {
                    if (encoder.Key.IsAssignableFrom(type))
                    {
                        mDeltaEncodersCache[type] = encoder.Value;
                        return encoder.Value.Encoder;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same first-assignable-key test as GetTemplateProvider(Type). Every registered
        /// provider is non-null, so this is true exactly when that method returns a provider.
        /// </summary>
        public bool HasTemplateProvider(Type type)
        {
            foreach (var templateProvider in mTemplateProviders)
            {
                if (templateProvider.Key.IsAssignableFrom(type))
                {
                    return true;
                }
            }

            return false;
        }

        public ITemplateProvider GetTemplateProvider(Type componentType)
        {
            foreach (var templateProvider in mTemplateProviders)
            {
                if (templateProvider.Key.IsAssignableFrom(componentType))
                {
                    return templateProvider.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches registered keys against typeof(T) and casts the provider with as. A provider
        /// registered for a base type of T that does not implement ITemplateProvider&lt;T&gt;
        /// therefore yields null.
        /// </summary>
        public ITemplateProvider<T> GetTemplateProvider<T>() where T : class
        {
            var type = typeof(T);
            foreach (var templateProvider in mTemplateProviders)
            {
                if (templateProvider.Key.IsAssignableFrom(type))
                {
                    return (templateProvider.Value as ITemplateProvider<T>);
                }
            }

            return null;
        }

        /// <summary>
        /// Reflects over the assemblies loaded in the current AppDomain at call time, so assemblies
        /// loaded later are missed. A type that cannot be loaded makes GetTypes throw.
        /// </summary>
        public AllComponentTypesSummary AllComponentTypes()
        {
            AllComponentTypesSummary result = new AllComponentTypesSummary(new Dictionary<string, Type>(), new Dictionary<string, Type>(), new HashSet<AssemblyName>());

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type type in assembly.GetTypes())
                {
                    // Interfaces count as abstract, so only concrete classes and structs
                    // implementing IComponent are recorded. Add throws if two assemblies define
                    // types with the same full name.
                    if (typeof(IComponent).IsAssignableFrom(type) && !type.IsAbstract)
                    {
                        result.FullNameLookup.Add(type.FullName, type);
                        result.AssemblyQualifiedLookup.Add(type.AssemblyQualifiedName, type);
                        result.AssemblyNames.Add(type.Assembly.GetName());
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Wraps the typed encoder in untyped delegates that cast instance and template to TValue.
        /// A component of another type throws InvalidCastException when the delegate runs, while a
        /// null template passes the cast.
        /// </summary>
        private void AddEncoder<TValue>(IComponentDeltaEncoder<TValue> encoder) where TValue : class, IComponent
        {
            mDeltaEncoders.Add(typeof(TValue), new Encoding(encoder,
                                                             (entity, valueFactory, utilities, instance, template) =>
                                                                    encoder.Save(entity, valueFactory, utilities, (TValue)instance,
                                                                        (TValue)template),
                                                             (metaSystemsContext, entity, utilities, instance, loadedObject) => encoder.Load(metaSystemsContext, entity, utilities, (TValue)instance, loadedObject)));
        }

        private void AddTemplateProvider<T>(ITemplateProvider<T> templateProvider) where T : class
        {
            mTemplateProviders.Add(typeof(T), templateProvider);
        }

        /// <summary>
        /// Keeps an encoder together with its two wrappers so that one cache entry serves all three
        /// getters.
        /// </summary>
        private struct Encoding
        {
            public readonly IComponentDeltaEncoder Encoder;
            public readonly EncodeFunction EncodeFunction;
            public readonly DecodeFunction DecodeFunction;

            public Encoding(IComponentDeltaEncoder encoder, EncodeFunction encodeFunction, DecodeFunction decodeFunction)
            {
                Encoder = encoder;
                EncodeFunction = encodeFunction;
                DecodeFunction = decodeFunction;
            }
        }
    }
}
