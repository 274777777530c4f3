/*
 * Builds a two-panel rating scene: a black screen panel anchored at the screen center and a
 * rate-the-game dialog anchored at the bottom, each attached to its own anchor through the logic
 * root. Panels and Anchors yield these in the same fixed order, black screen first. Callers
 * configure the scene only through SetData, which forwards to the dialog and makes the dialog's
 * finish callback also dispose the scene.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;
using AssetBundle = UnityEngine.AssetBundle;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.RateTheGameDialogPanel;
namespace RENSAREN.Client.UserInterface.RateTheGameScene
{
    public class RateTheGameSceneLogic: ABaseUserInterfaceScene , RENSAREN.Client.Interfaces.UserInterface.RateTheGameScene.IRateTheGameScene
    {
        public IAnchorWrapper Anchor_BlackScreen0{get;private set;}
        public IAnchorWrapper Anchor_RateTheGameDialog1{get;private set;}
        public IBlackScreenPanel BlackScreenPanel{get;private set;}
        public IRateTheGameDialogPanel RateTheGameDialogPanel{get;private set;}
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return BlackScreenPanel;
                yield return RateTheGameDialogPanel;
            }
        }
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_BlackScreen0;
                yield return Anchor_RateTheGameDialog1;
            }
        }
        /// <summary>
        /// Builds both default panel logic objects itself, passing null to each of their
        /// constructors, and hands them to the full constructor below.
        /// </summary>
        public RateTheGameSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot,new RENSAREN.Client.UserInterface.BlackScreenPanel.BlackScreenPanelLogic(null),new RENSAREN.Client.UserInterface.RateTheGameDialogPanel.RateTheGameDialogPanelLogic(null))
        {

        }
        /// <summary>
        /// For each panel an anchor is created first, the panel is then attached to it, and only
        /// after that is its position adjusted.
        /// </summary>
        public RateTheGameSceneLogic(ILogicRoot logicRoot,IBlackScreenPanel blackscreenpanel,IRateTheGameDialogPanel ratethegamedialogpanel)
            : base(logicRoot)
        {
            Anchor_BlackScreen0=logicRoot.CreateAnchor("Anchor_BlackScreen0",UIAnchor.Side.Center,new Vector2(0.000000f,0.000000f),new Vector2(0.000000f,0.000000f),null,0.000000f);
            BlackScreenPanel=blackscreenpanel;
            logicRoot.AttachPanelToAnchor(BlackScreenPanel,Anchor_BlackScreen0);
            // Keeps the x and y the panel has after attaching and only resets z to 0; the dialog
            // gets the same treatment below.
            BlackScreenPanel.Position=new Vector3(BlackScreenPanel.Position.x,BlackScreenPanel.Position.y,0.000000f);
            Anchor_RateTheGameDialog1=logicRoot.CreateAnchor("Anchor_RateTheGameDialog1",UIAnchor.Side.Bottom,new Vector2(0.000000f,0.000000f),new Vector2(0.000000f,0.000000f),null,0.000000f);
            RateTheGameDialogPanel=ratethegamedialogpanel;
            logicRoot.AttachPanelToAnchor(RateTheGameDialogPanel,Anchor_RateTheGameDialog1);
            RateTheGameDialogPanel.Position=new Vector3(RateTheGameDialogPanel.Position.x,RateTheGameDialogPanel.Position.y,0.000000f);
            InitializeLogic();
        }
        private void InitializeLogic()
        {
        }
        public void SetData(RENSAREN.Core.Compability.Interfaces.Timing.IUpdateDispatcher updateDispatcher,Action onFinishedCallback,Action onRateCallback)
        {
            // Combining the delegates makes the dialog call this scene's Dispose first and then
            // onFinishedCallback; if onFinishedCallback is null, the combination is just Dispose,
            // so the scene still gets disposed.
            RateTheGameDialogPanel.SetData(updateDispatcher,Dispose+onFinishedCallback,onRateCallback);
        }
    }
}
