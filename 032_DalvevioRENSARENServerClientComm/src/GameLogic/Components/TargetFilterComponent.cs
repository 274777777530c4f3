using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The target filters the owner falls under; a skill whose filters name none of them can't
    /// target it. Comes from definitions and is copied as it is.
    /// </summary>
    public class TargetFilterComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public TargetFilter[] AppliesFor { get; set; }

        public object Instantiate()
        {
            return new TargetFilterComponent { AppliesFor = AppliesFor };
        }
    }
}
