/*
 * Concrete activities component whose Instantiate produces a new instance carrying the same
 * activity references.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System.Collections.Generic;

    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
    using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    [SavegameRuntimeAddedComponent]
    public class DeathActivitiesComponent : ActivitiesComponent
    {
        [UsedImplicitly]
        public DeathActivitiesComponent()
        {
        }

        public DeathActivitiesComponent(IEnumerable<ActivityRef> onDeactivatedActivities)
            : base(onDeactivatedActivities)
        {
        }

        public override object Instantiate()
        {
            // Passing the array through the base constructor copies it, so the new instance does
            // not share this one's array.
            return new DeathActivitiesComponent(this.Activities);
        }
    }
}
