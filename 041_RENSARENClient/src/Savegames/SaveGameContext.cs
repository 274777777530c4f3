/*
 * Bundles the meta-systems context, mission instance and multiplayer manager as readonly
 * references set once in the constructor. AutoSaveListener passes one such context to every
 * autosave it triggers and to its restart point.
 */
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Savegames
{
    public class SaveGameContext
    {
        public readonly MetaSystemsContext MetaSystemsContext;
        public readonly IMissionInstance MissionInstance;
        public readonly IMultiplayerManager MultiplayerManager;

        public SaveGameContext(MetaSystemsContext metaSystemsContext, IMissionInstance missionInstance, IMultiplayerManager multiplayerManager)
        {
            MetaSystemsContext = metaSystemsContext;
            MissionInstance = missionInstance;
            MultiplayerManager = multiplayerManager;
        }
    }
}
