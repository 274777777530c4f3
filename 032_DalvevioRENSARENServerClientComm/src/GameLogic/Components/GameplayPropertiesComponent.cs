using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class GameplayPropertiesComponent : IInstantiableComponent
    {
        /// <summary>
        /// Opaque yellow used as the hint color of targetable objects.
        /// </summary>
        private static readonly Color sTargetableObject = Color.CreateFromFloat(1, 1, 0, 1);

        [IncludeInSavegame]
        public bool IgnoredInTargetSelection { get; set; }

        [IncludeInSavegame]
        public bool IsActivatable { get; set; }

        [IgnoreInSavegame]
        public string SpecialHint { get; set; } = "";

        [IgnoreInSavegame]
        public Color HintColor { get; set; }

        [IncludeInSavegame]
        public string UniqueGameObjectIdentifier { get; set; }

        [IncludeInSavegame]
        public string CharacterId { get; set; }

        /// <summary>
        /// Indicates the etc file to be used for the interaction banter. Ignored during savegame serialization (even if processed).
        /// </summary>
        [IgnoreInSavegame]
        public string Voiceset { get; set; }

        /// <summary>
        /// If true the unit will enter the dying state without completing CritcalDeath sequence.
        /// Ignored during savegame serialization (even if processed).
        /// </summary>
        [IgnoreInSavegame]
        public bool IgnoreCriticalDeath { get; set; }

        /// <summary>
        /// If given this timeline prefab will be used instead of default critical (or stealth) death 
        /// timeline whenever the Entity with this component becomes the executed target.
        /// Ignored during savegame serialization (even if processed).
        /// </summary>
        [IgnoreInSavegame]
        public string DeathTimelinePrefabPathOverride { get; set; }

        [UsedImplicitly]
        public GameplayPropertiesComponent()
        { }

        public object Instantiate()
        {
            return new GameplayPropertiesComponent
            {
                IgnoredInTargetSelection = IgnoredInTargetSelection,
                IsActivatable = IsActivatable,
                SpecialHint = SpecialHint,
                HintColor = HintColor,
                UniqueGameObjectIdentifier = UniqueGameObjectIdentifier,
                CharacterId = CharacterId,
                Voiceset = Voiceset,
                IgnoreCriticalDeath = IgnoreCriticalDeath,
                DeathTimelinePrefabPathOverride = DeathTimelinePrefabPathOverride,
            };
        }

        /// <summary>
        /// Lets generic property updates toggle target selection by numeric id.
        /// </summary>
        public void ChangeProperty(int id, bool value)
        {
            // Only this property id is handled; any other id leaves the component unchanged.
            if (id == GameLogicIDs.GameplayPropertyIdentifiers.IgnoredInTargetSelection)
            {
                IgnoredInTargetSelection = value;
            }
        }

        /// <returns>The hint color for the player or null if this obstacle does not show a hint.</returns>
        public Color GetColor()
        {
            // Returns null for objects excluded from target selection, so no hint is shown.
            return IgnoredInTargetSelection ? null : sTargetableObject;
        }

        public bool IsTargetableWithActiveSkill()
        {
            return !IgnoredInTargetSelection;
        }
    }
}
