/*
 * Builds a scene with one centered anchor that holds a single champion name panel, and passes the
 * scene's data on to that panel. The constructor creates the anchor, attaches the panel to it and
 * sets the panel's z position to zero. SetData casts the untyped content and hands it to the panel
 * together with the trigger target and UI context.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ChampionNamePanel;
using RENSAREN.Client.Interfaces.UserInterface.ChampionNameScene;
using RENSAREN.Client.UserInterface.ChampionNamePanel;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ChampionNameScene {
    public class ChampionNameSceneLogic : ABaseUserInterfaceScene, IChampionNameScene
    {

        public IAnchorWrapper Anchor_Center0 { get; private set; }
        public IChampionNamePanel ChampionNamePanel { get; private set; }


        /// <summary>
        /// Each of these properties yields exactly one item, because the scene owns only this panel
        /// and this anchor.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels { get { yield return ChampionNamePanel; } }
        public override IEnumerable<IAnchorWrapper> Anchors { get { yield return Anchor_Center0; } }


        /// <summary>
        /// The convenience constructor builds the real panel with a null asset bundle. The other
        /// constructor accepts any IChampionNamePanel instead.
        /// </summary>
        public ChampionNameSceneLogic(ILogicRoot logicRoot) : this(logicRoot, new ChampionNamePanelLogic(null)) {
        }
        public ChampionNameSceneLogic(ILogicRoot logicRoot, IChampionNamePanel championnamepanel) : base(logicRoot)
        {
            Anchor_Center0 = logicRoot.CreateAnchor("Anchor_Center0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
            ChampionNamePanel = championnamepanel;
            logicRoot.AttachPanelToAnchor(ChampionNamePanel, Anchor_Center0);
            // Keeps the x and y the panel has after it is attached and only sets z to 0.
            ChampionNamePanel.Position = new UnityEngine.Vector3(ChampionNamePanel.Position.x, ChampionNamePanel.Position.y, 0.0f);
            InitializeLogic();
        }


        private void InitializeLogic()
        {
        }

        public void SetData(RENSAREN.Core.Compability.Interfaces.Trigger.ITriggerableElement triggerableElement, object content, IUIContext uiContext) {
            // A non-null content of any other type throws an InvalidCastException here.
            ChampionNameData uicontent = (ChampionNameData)content;

            ChampionNamePanel.SetData(uicontent, triggerableElement, uiContext);
        }
    }
}
