#if !OPENSRO_API_CLIENT
using RENSAREN.Core.Compatibility.Coverage;
#endif

using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
    [Serializable]
#if !OPENSRO_API_CLIENT
    [IgnoreForCoverage]
#endif
    public class GraphNodeContext
    {
        public string BattleLevelName;

        public string DisplayName;

        public GraphNodeContext Copy()
        {
            return new GraphNodeContext {
                BattleLevelName = BattleLevelName,
                DisplayName     = DisplayName,
            };
        }
    }
}
