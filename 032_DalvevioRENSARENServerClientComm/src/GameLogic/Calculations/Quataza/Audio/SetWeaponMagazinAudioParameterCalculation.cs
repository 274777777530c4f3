/*
 * Sets the weapon-magazine audio parameter on the target entity's audio game object, using an int
 * expression evaluated against the current calculation parameters.
 */
using Dalvevio.Audio.Parameters;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using FullSerializer;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Audio
{
    public class SetWeaponMagazinAudioParameterCalculation : ASharedEntityCalculation
    {
        public ACalculationExpression<int, ICalculationParameters> Amount { get; set; }

        [UsedImplicitly] // Used by XML serialization
        public SetWeaponMagazinAudioParameterCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {

            // Amount is evaluated anew on every call, so it can depend on context or workspace
            // state.
            int amount = Amount.Evaluate(calculationParameters);
            AudioParameterList audioParameterList = new AudioParameterList();
            // The int is cast to the magazine enum. C# permits this for any int, so a value
            // without a named member passes through as is.
            audioParameterList.Add<VisualGameworld.AudioParameters.WeaponMagazin>(VisualGameworld.AudioParameters.weaponmagazine,
                (VisualGameworld.AudioParameters.WeaponMagazin)amount);
            return new SetAudioGameobjectParametersResult(entity, audioParameterList);
        }
    }
}
