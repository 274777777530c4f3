using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Lets the owner count as concealed where the cover is too low, when it stands at least
    /// HeightDiffToTarget above the observer's cell.
    /// </summary>
    public class ConcealmentTargetHeightDiffComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public float HeightDiffToTarget { get; set; }

        [UsedImplicitly]
        public ConcealmentTargetHeightDiffComponent() {}

        public object Instantiate()
        {
            return new ConcealmentTargetHeightDiffComponent
            {
                HeightDiffToTarget = HeightDiffToTarget
            };
        }
    }
}
