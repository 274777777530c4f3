/*
 * Abstract effect base that passes its id straight to AnEffect and adds no members or behavior of
 * its own; subclasses supply the id and the effect logic.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Effects;
using Dalvevio.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    public abstract class AGameworldEffect : AnEffect
    {
        protected AGameworldEffect(ulong id)
            : base(id)
        {
        }
    }
}
