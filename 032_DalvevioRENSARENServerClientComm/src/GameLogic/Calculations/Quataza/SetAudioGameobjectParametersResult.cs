/*
 * Sends a configured list of audio parameters to the visual side for the entity the base class
 * passes in. The calculation holds the list and gives it to each result it builds. The result
 * overrides only CreateVisualizationItem, pairing its Target with that list, so no logic state is
 * touched.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using FullSerializer;
using Dalvevio.Audio.Parameters;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class SetAudioGameobjectParameters : ASharedEntityCalculation {
    /// <summary>
    /// fsProperty tells FullSerializer to include this field, so its contents come from serialized
    /// data. It starts as an empty list, not null.
    /// </summary>
    [fsProperty]
    public AudioParameterList AudioParameters = new AudioParameterList();

    protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,Entity entity) {
      return new SetAudioGameobjectParametersResult(entity, AudioParameters);
    }
  }

  public class SetAudioGameobjectParametersResult : ACalculationResult {
    private readonly AudioParameterList mAudioParameters;

    public SetAudioGameobjectParametersResult(Entity entity, AudioParameterList audioParameters) : base(entity) {
      // The list is stored as received from the calculation and handed unchanged to the factory.
      mAudioParameters = audioParameters;
    }

    public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
      return visualizationItemFactory.CreateSetAudioGameObjectParametersVisualization(Target, mAudioParameters);
    }
  }
}
