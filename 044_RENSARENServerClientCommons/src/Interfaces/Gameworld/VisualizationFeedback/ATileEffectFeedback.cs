/*
 * Abstract base for feedback about a status effect on a map tile. It holds the effect id, the tile
 * position and a tutorial id, all fixed at construction, and the subclasses shown override the
 * visitor method.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public abstract class ATileEffectFeedback : AnEffectFeedback
    {
        public int StatusEffectId { get; private set; }
        public IntVector2D Position { get; private set; }
        public string TutorialId { get; private set; }

        protected ATileEffectFeedback(int statusEffectId, IntVector2D position,string tutorialId) 
        {
            StatusEffectId = statusEffectId;
            Position = position;
            TutorialId = tutorialId;
        }
    }
}
