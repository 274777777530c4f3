/*
 * Wraps a meta UI background panel with no interactive elements. The constructor loads it from the
 * given asset bundle and builds a single panel logic element, exposed both as
 * Comic01BackgroundPanel and as the base Panel. LogicElementList stays empty, and
 * InitializeLogicClass does nothing.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.Comic01BackgroundPanel;

namespace RENSAREN.Client.UserInterface.Comic01BackgroundPanel {
    
    
    public class Comic01BackgroundPanelLogic : AParsedUserInterfaceBase, IComic01BackgroundPanel{
        
        public ILogicPanel Comic01BackgroundPanel {get; private set;}
        
        public Comic01BackgroundPanelLogic(UnityEngine.AssetBundle source) : 
                base("UserInterface/MetaUI/Panels/Comic01BackgroundPanel", source) {
            CreateLogicInstances();
        }

        private void CreateLogicInstances() {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            // The null parent makes this panel the root of the element tree.
            Comic01BackgroundPanel = new LogicPanel(null, "/Comic01BackgroundPanel/Comic01BackgroundPanel");
            Panel = Comic01BackgroundPanel;
        }
        
        protected override void InitializeLogicClass() {
        }
    }
}
