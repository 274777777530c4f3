/*
 * Saves and loads the cooldowns held by a CooldownComponent, which Save enumerates as key/value
 * pairs. They are stored as an array of objects, each pairing an int id with that cooldown's
 * Current value. Load reads the array back and applies each pair through ModifyCooldown. It throws
 * LoadGameException when the array, an element or either field is missing or has the wrong type.
 * IsSupportedMember links this encoder to the component's private mCooldowns field and to
 * Cooldown.Current, the only per-cooldown value written.
 */
using System;
using System.Reflection;

using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.TemplateProviders;

namespace RENSAREN.Client.Savegames.Encoders
{
    /// <summary>
    /// Implements methods to encode cooldown component
    /// </summary>
    public class CooldownComponentDeltaEncoder : AComponentDeltaEncoder<CooldownComponent>
    {
        private const string COOLDOWNS_FIELD = "Cooldowns";
        private const string COOLDOWN_ID_FIELD = "id";
        /// <summary>
        /// COOLDOWN_ID_FIELD is only a storage key, while COOLDOWN_CURRENT_FIELD also names the
        /// Cooldown member checked in IsSupportedMember.
        /// </summary>
        private const string COOLDOWN_CURRENT_FIELD = "Current";

        public override SavedObject Save(Entity entity, ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, CooldownComponent instance, CooldownComponent template)
        {
            var savedObject = valueFactory.CreateObject<CooldownComponent>(instance);

            var jsonCooldowns = valueFactory.CreateArray();

            // Iterating the component yields each id with its Cooldown, and only Current is
            // written per cooldown; id 4 with Current 3 saves as an object with id 4 and Current
            // 3.
            foreach (var cooldown in instance)
            {
                var savedCooldown = valueFactory.CreateObject();

                savedCooldown.Store(COOLDOWN_ID_FIELD, valueFactory.CreateInt(cooldown.Key));
                savedCooldown.Store(COOLDOWN_CURRENT_FIELD, valueFactory.CreateInt(cooldown.Value.Current));

                jsonCooldowns.Add(savedCooldown);
            }

            savedObject.Store(COOLDOWNS_FIELD, jsonCooldowns);

            return savedObject;
        }

        public override void Load(MetaSystemsContext metaSystemsContext, Entity entity, ISavegameLoadUtilities utilities, CooldownComponent instance, LoadedObject loadedObject)
        {
            LoadedArray loadedArray;
            // A missing array aborts the load rather than leaving the cooldowns as they are.
            if (!loadedObject.TryGet(COOLDOWNS_FIELD, out loadedArray))
            {
                throw new LoadGameException(string.Format("{0}.{1}: couldn't get field {2}", nameof(CooldownComponentDeltaEncoder), "Load", COOLDOWNS_FIELD));
            }

            foreach (var loadedCooldown in loadedArray)
            {
                LoadedObject jsonCooldown;
                if (!loadedCooldown.TryCast(out jsonCooldown))
                {
                    throw new LoadGameException(string.Format("{0}.{1}: couldn't cast member of {2} to object", nameof(CooldownComponentDeltaEncoder), "Load", COOLDOWNS_FIELD));
                }

                int id;
                if (!jsonCooldown.TryGet(COOLDOWN_ID_FIELD, out id))
                {
                    throw new LoadGameException(string.Format("{0}.{1}: couldn't get member {2}", nameof(CooldownComponentDeltaEncoder), "Load", COOLDOWN_ID_FIELD));
                }

                int current;
                if (!jsonCooldown.TryGet(COOLDOWN_CURRENT_FIELD, out current))
                {
                    throw new LoadGameException(string.Format("{0}.{1}: couldn't get member {2}", nameof(CooldownComponentDeltaEncoder), "Load", COOLDOWN_CURRENT_FIELD));
                }

                // Each pair is applied through ModifyCooldown, so the example above loads as
                // ModifyCooldown(4, 3); this loop does nothing to ids absent from the save.
                instance.ModifyCooldown(id, current);
            }
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, System.Type memberType)
        {
            // The private field is looked up by name with instance and non-public binding, so
            // renaming mCooldowns leaves GetField without a match for this branch.
            if (IsSameMemberInfo(memberInfo, typeof(CooldownComponent).GetField("mCooldowns", BindingFlags.Instance | BindingFlags.NonPublic)))
            {
                return CheckHandledMembers(typeof(CooldownComponent.Cooldown), COOLDOWN_CURRENT_FIELD);
            }

            return CreateNotSupportedMemberResult(memberInfo, memberType);
        }
    }
}
