/*
 * Wraps the "GUI/Prefabs/Decoration" prefab from an asset bundle. It exposes the prefab's panel
 * and its Background and BackgroundSelection sprites as logic elements. The class adds no
 * behaviour of its own: it only builds these wrappers, and its initialization hook is empty.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.AgentSpawnSelectionDecoration
{
    public class AgentSpawnSelectionDecorationLogic : AParsedUserInterfaceBase, RENSAREN.Client.Interfaces.UserInterface.AgentSpawnSelectionDecoration.IAgentSpawnSelectionDecoration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AgentSpawnSelectionDecorationLogic"/> class.
        /// </summary>
        public AgentSpawnSelectionDecorationLogic(AssetBundle source) : base("GUI/Prefabs/Decoration", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Registers the panel in LogicElementList. Each sprite gets the panel as parent and is
        /// added to both the list and the panel's Children.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            AgentSpawnSelectionDecoration = new LogicPanel(null, "/AgentSpawnSelectionDecoration");
            LogicElementList.Add(AgentSpawnSelectionDecoration);
            Background = new LogicSprite(AgentSpawnSelectionDecoration, "/AgentSpawnSelectionDecoration/Background");
            LogicElementList.Add(Background);
            AgentSpawnSelectionDecoration.Children.Add(Background);
            BackgroundSelection = new LogicSprite(AgentSpawnSelectionDecoration, "/AgentSpawnSelectionDecoration/BackgroundSelection");
            LogicElementList.Add(BackgroundSelection);
            AgentSpawnSelectionDecoration.Children.Add(BackgroundSelection);
        }
        #region Logic Element Properties

        /// <inheritdoc cref="IAgentSpawnSelectionDecoration.AgentSpawnSelectionDecoration" />
        public ILogicPanel AgentSpawnSelectionDecoration { get; private set; }

        public ILogicSprite Background { get; private set; }

        public ILogicSprite BackgroundSelection { get; private set; }

        #endregion

        /// <summary>
        /// Left empty because this decoration has no events or state to wire up.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }
    }
}
