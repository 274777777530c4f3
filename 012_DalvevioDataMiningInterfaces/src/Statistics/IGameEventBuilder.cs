/*
 * Builds a GameEvent from build options and optional parameters, which default to null.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System.Collections.Generic;

    internal interface IGameEventBuilder
    {
        GameEvent Build(GameEventBuildOptions options, Dictionary<string, object> parameters = null);
    }
}
