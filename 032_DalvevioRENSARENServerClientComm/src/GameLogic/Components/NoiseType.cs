/*
 * Scope of a noise; Undefined is 0, and so it is the default value.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public enum NoiseType
    {
        Undefined,
        Global,
        Local
    }
}
