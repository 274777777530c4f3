using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The level-wide unique id of an interactive or world object placed in the level, by which
    /// the object is found again and not spawned twice.
    /// </summary>
    public class UniqueIdComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        public string Id { get; set; }

        [UsedImplicitly]
        public UniqueIdComponent() {}

        public object Instantiate()
        {
            return new UniqueIdComponent
            {
                Id = Id
            };
        }
    }
}
