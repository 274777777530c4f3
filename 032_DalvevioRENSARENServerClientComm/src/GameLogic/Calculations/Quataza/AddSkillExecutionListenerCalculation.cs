/*
 * Gives each processed entity its own copy of the configured Listener. The copy is wrapped in an
 * AddSkillExecutionListenerCalculationResult, which binds and starts it when applied.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class AddSkillExecutionListenerCalculation : ASharedEntityCalculation
    {
		[UsedImplicitly]
		public AddSkillExecutionListenerCalculation()
        {
            
        }

        public ISkillExecutionListener Listener { get; set; }

	    protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
	    {
		    // A copy of the configured Listener per entity, so targets never share and rebind one
		    // listener object.
		    var serializer = new fsSerializer();
		    fsData data;
		    // A round trip through FullSerializer makes the copy, so only state that
		    // FullSerializer serializes carries over. AssertSuccess checks that each direction
		    // succeeded before the copy is used.
		    serializer.TrySerialize(Listener, out data).AssertSuccess();
		    ISkillExecutionListener listener = null;
		    serializer.TryDeserialize(data, ref listener).AssertSuccess();
		    return new AddSkillExecutionListenerCalculationResult(entity, listener);
        }

    }
}
