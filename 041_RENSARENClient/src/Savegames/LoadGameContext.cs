/*
 * Wraps the meta-systems context passed to loading code in a single field set once by the
 * constructor.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;

namespace RENSAREN.Client.Savegames
{
    public class LoadGameContext
    {
        public readonly MetaSystemsContext MetaSystemsContext;

        public LoadGameContext(MetaSystemsContext metaSystemsContext)
        {
            this.MetaSystemsContext = metaSystemsContext;
        }
    }
}
