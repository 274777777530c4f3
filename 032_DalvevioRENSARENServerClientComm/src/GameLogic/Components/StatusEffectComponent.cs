using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// A timed effect on an entity. The trigger system ticks it once in each pass of its turn
    /// phase: OnTick runs every Intervall-th tick, and the effect is removed once it has been
    /// ticked Duration times. The status effect system adds its components and modifiers while it
    /// is on the entity.
    /// </summary>
    public class StatusEffectComponent : IStatusEffectComponent, IRuntimeComponentsProvider
    {
        [IgnoreInSavegame]
        public int Id { get; set; }
        [IgnoreInSavegame]
        public int Intervall { get; set; }
        [IgnoreInSavegame]
        public int Duration { get; set; }
        [IgnoreInSavegame]
        public bool RemoveAfterBattle { get; set; }

        [IgnoreInSavegame]
        public string Name { get; set; } = "";
        [IgnoreInSavegame]
        public string IconPath { get; set; } = "";
        [IgnoreInSavegame]
        public string Description { get; set; } = "";
        [IgnoreInSavegame]
        public bool VisibleInUI { get; set; } = true;
        [IgnoreInSavegame]
        public bool IsBad { get; set; } = true;
        [IgnoreInSavegame]
        public TurnPhase TurnPhase { get; set; }

        [IgnoreInSavegame]
        public Activity OnEnter { get; set; }
        [IgnoreInSavegame]
        public Activity[] OnTick { get; set; }
        [IgnoreInSavegame]
        public Activity OnExit { get; set; }

        [IgnoreInSavegame]
        public List<IInstantiableComponent> Components { get; set; } = new List<IInstantiableComponent>();
        [IgnoreInSavegame]
        public StatusValueModifier[] Modifiers { get; set; }

        /// <summary>
        /// The instances of Components that were added to the entity for this effect, so removing
        /// the effect removes exactly these.
        /// </summary>
        [fsIgnore]
        [IncludeInSavegame]
        public List<IInstantiableComponent> RuntimeComponents { get; set; } = new List<IInstantiableComponent>();

        [fsIgnore]
        [IncludeInSavegame]
        public int CurrentTickCount { get; set; }

        /// <summary>
        /// Ticks since the effect was added (or last reset); the effect expires when it reaches
        /// Duration.
        /// </summary>
        [fsIgnore]
        [IncludeInSavegame]
        public int CurrentDurationCount { get; set; }

        [UsedImplicitly]
        public StatusEffectComponent() {}

        /// <summary>
        /// The counts start at 0 in the new instance and it gets its own runtime component list;
        /// activities, components and modifiers are shared with the template.
        /// </summary>
        public object Instantiate()
        {
            return new StatusEffectComponent
            {
                Id = Id,
                Intervall = Intervall,
                Duration = Duration,
                RemoveAfterBattle = RemoveAfterBattle,
                Name = Name,
                IconPath = IconPath,
                Description = Description,
                VisibleInUI = VisibleInUI,
                IsBad = IsBad,
                TurnPhase = TurnPhase,
                OnEnter = OnEnter,
                OnTick = OnTick,
                OnExit = OnExit,
                Components = Components?.ToList(),
                Modifiers = Modifiers
            };
        }

        /// <summary>
        /// Counts one pass of the effect's turn phase. Returns true on every Intervall-th call and
        /// restarts that count; an interval of 0 or 1 fires on every call.
        /// </summary>
        public bool Tick()
        {
            ++CurrentDurationCount;
            ++CurrentTickCount;
            if (CurrentTickCount >= Intervall)
            {
                CurrentTickCount = 0;
                return true;
            }
            return false;
        }

        public bool IsStatusEffectExpired()
        {
            return CurrentDurationCount >= Duration;
        }
    }
}
