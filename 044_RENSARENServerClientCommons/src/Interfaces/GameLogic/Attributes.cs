using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic
{
    /// <summary>
    /// The attributes an agent carries, one class each, with the id to look it up by in an
    /// attribute container. They are the Attribute ids of GameLogicIDs.Gameplay.
    /// </summary>
    public static class Attributes
    {
        public static class Movement
        {
            public const ulong ID = GameLogicIDs.Gameplay.AttributeMovementRange;
        }
    }
}
