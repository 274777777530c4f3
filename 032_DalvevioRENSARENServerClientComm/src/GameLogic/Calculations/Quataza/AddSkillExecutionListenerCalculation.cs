using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Attaches the configured skill execution listener to each targeted entity.
    /// </summary>
    public class AddSkillExecutionListenerCalculation : ASharedEntityCalculation
    {
		[UsedImplicitly]
		public AddSkillExecutionListenerCalculation()
        {
            
        }

        public ISkillExecutionListener Listener { get; set; }

	    protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
	    {
		    // The same Listener instance is passed for every entity, so each result rebinds that
		    // one object.
		    return new AddSkillExecutionListenerCalculationResult(entity, Listener);
        }

    }
}
