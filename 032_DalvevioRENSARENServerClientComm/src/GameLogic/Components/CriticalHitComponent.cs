using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Lets a weapon deal critical hits: a critical hit rolls on the critical hit table with this
    /// id from the static game data.
    /// </summary>
    public class CriticalHitComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public int CriticalHitTable { get; set; }

        [UsedImplicitly]
        public CriticalHitComponent() {}

        public object Instantiate()
        {
            return new CriticalHitComponent
            {
                CriticalHitTable = CriticalHitTable
            };
        }
    }
}
