/*
 * Base for components that hold a list of activity references and can produce fresh instances of
 * themselves through Instantiate, which each subclass implements.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
    using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    public abstract class ActivitiesComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public ActivitiesComponent()
        {
        }

        protected ActivitiesComponent(IEnumerable<ActivityRef> activities)
        {
            // A null source stays null. Any other sequence is copied into a new array, so the
            // component is unaffected by later changes to the caller's collection.
            this.Activities = activities == null ? null : activities.ToArray();
        }

        [IncludeInSavegame]
        public ActivityRef[] Activities { get; set; }

        #region Interface implementations

        public abstract object Instantiate();

        #endregion
    }
}
