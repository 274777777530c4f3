using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Limits how far away a unit can detect the owner: only units within Range cells of one of
    /// the owner's tiles detect it.
    /// </summary>
    public class LimitSourceDetectionRangeComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public int Range { get; set; }

        [UsedImplicitly]
        public LimitSourceDetectionRangeComponent() {}

        public object Instantiate()
        {
            return new LimitSourceDetectionRangeComponent
            {
                Range = Range
            };
        }
    }
}
