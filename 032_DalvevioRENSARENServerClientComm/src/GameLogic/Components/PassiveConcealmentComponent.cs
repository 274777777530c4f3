using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Concealment that a unit has without going into stealth mode. It is kept per observer: once
    /// an observer has seen the unit, the unit stays revealed to that observer even where it would
    /// be concealed again.
    /// </summary>
    public class PassiveConcealmentComponent : IInstantiableComponent
    {
        [fsIgnore]
        [IgnoreInSavegame]
        private readonly HashSet<Entity> mRevealedTo = new HashSet<Entity>();

        [UsedImplicitly]
        public PassiveConcealmentComponent() {}

        /// <summary>
        /// Records whether the unit is concealed from the observer; a unit that is not concealed
        /// is revealed to the observer from now on.
        /// </summary>
        public void SetConcealment(Entity observer, bool concealed)
        {
            if (!concealed)
            {
                mRevealedTo.Add(observer);
            }
        }

        /// <summary>
        /// Concealed only when currently concealed and not yet revealed to the observer.
        /// </summary>
        public bool IsConcealed(Entity observer, bool currentlyConcealed)
        {
            return currentlyConcealed && !mRevealedTo.Contains(observer);
        }

        /// <summary>
        /// Who has seen the unit is runtime state, so a new instance is revealed to nobody.
        /// </summary>
        public object Instantiate()
        {
            return new PassiveConcealmentComponent();
        }
    }
}
