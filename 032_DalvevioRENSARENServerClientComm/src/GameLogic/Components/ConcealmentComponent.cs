using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Lets a unit hide in concealing cover. HasConcealmentAbilityChange holds a change of the
    /// ability that the concealment system applies at its next update, unless the ability is
    /// temporarily disabled.
    /// </summary>
    public class ConcealmentComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        public bool HasConcealmentAbility { get; set; }

        [IncludeInSavegame]
        public bool? HasConcealmentAbilityChange { get; set; }

        [IncludeInSavegame]
        public bool IsInStealthMode { get; set; }

        [IncludeInSavegame]
        public bool TemporarilyDisabled { get; set; }

        [UsedImplicitly]
        public ConcealmentComponent() {}

        public object Instantiate()
        {
            return new ConcealmentComponent
            {
                HasConcealmentAbility = HasConcealmentAbility,
                HasConcealmentAbilityChange = HasConcealmentAbilityChange,
                IsInStealthMode = IsInStealthMode,
                TemporarilyDisabled = TemporarilyDisabled
            };
        }
    }
}
