using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback
{
    /// <summary>
    /// Broadcasts all calls to all contained instances. Used for example for wet and dry play modes.
    /// </summary>
    public class CompositeGameworldPresentationSystem : ICompositeGameworldPresentationSystem
    {
        /// <summary>
        /// Systems are called in insertion order; the order Add is called decides which
        /// presentation sees each event first.
        /// </summary>
        private readonly List<IGameworldPresentationSystem> mInnerPresentationSystems = new List<IGameworldPresentationSystem>();

        /// <summary>
        /// Adds another IGameworldPresentationSystem implementation to this composite. This instance must be constructed manually
        /// and not via SystemFactory, as we cannot have only one implementation added by the SystemFactory.
        /// </summary>
        /// <param name="gameworldPresentationSystem">IGameworldPresentationSystem</param>
        public void Add(IGameworldPresentationSystem gameworldPresentationSystem)
        {
            mInnerPresentationSystems.Add(gameworldPresentationSystem);
        }

        /// <inheritDocs/>
        public void StartGameworld()
        {
            // Indexed loop reads Count each pass, so a system added during a call is also invoked
            // in that same call.
            for (int i = 0; i < mInnerPresentationSystems.Count; i++)
            {
                mInnerPresentationSystems[i].StartGameworld();
            }
        }

        /// <inheritDocs/>
        public void VisualizeSkillResult(VisualizationUnit visualizationUnit)
        {
            for (int i = 0; i < mInnerPresentationSystems.Count; i++)
            {
                mInnerPresentationSystems[i].VisualizeSkillResult(visualizationUnit);
            }
        }

        /// <inheritDocs/>
        public void PrepareStartTurn(StartTurnEvent @event)
        {
            for (int i = 0; i < mInnerPresentationSystems.Count; i++)
            {
                mInnerPresentationSystems[i].PrepareStartTurn(@event);
            }
        }

        /// <inheritDocs/>
        public void StartTurn(StartTurnEvent @event)
        {
            for (int i = 0; i < mInnerPresentationSystems.Count; i++)
            {
                mInnerPresentationSystems[i].StartTurn(@event);
            }
        }

        /// <inheritDocs/>
        public void ContinueTurn(ContinueTurnEvent @event)
        {
            for (int i = 0; i < mInnerPresentationSystems.Count; i++)
            {
                mInnerPresentationSystems[i].ContinueTurn(@event);
            }
        }

        /// <inheritDocs/>
        public void EndTurn(EndTurnEvent @event)
        {
            for (int i = 0; i < mInnerPresentationSystems.Count; i++)
            {
                mInnerPresentationSystems[i].EndTurn(@event);
            }
        }
    }
}
