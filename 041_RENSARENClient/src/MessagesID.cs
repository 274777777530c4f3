using Dalvevio.Multiplayer;

namespace RENSAREN.Client
{
    /// <summary>
    /// The campaign game's own multiplayer messages. They are numbered after the platform's
    /// message types (MultiplayerMsgType), so no handler of the one takes a message of the other.
    /// </summary>
    public enum MessagesID : short
    {
        StartNewCampaign = MultiplayerMsgType.HIGHEST + 1,
        LoadSavegame,
        GameworldDialogueAnswer,
        RequestSkillMessage,
        ActivateSkillMessage,
        EntitySnapshot,
        RequestStartCompositing
    }
}
