/*
 * Turns the left, right and confirm buttons of a spawn selection control into three plain events.
 * Each event is raised with the control as sender and EventArgs.Empty, and the mouse details are
 * dropped. One constructor loads the buttons from the "GUI/Prefabs/Controlls" prefab in an asset
 * bundle. The other takes existing buttons and wires their clicks at once through
 * InitializeLogicClass. Subscribers attach through the event accessors, which store handlers in
 * private delegates that the click handlers invoke.
 */
using System;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.AgentSpawnSelectionControls
{
    public class AgentSpawnSelectionControlsLogic : AParsedUserInterfaceBase, RENSAREN.Client.Interfaces.UserInterface.AgentSpawnSelectionControls.IAgentSpawnSelectionControls
    {
        #region Properties

        public ILogicPanel AgentSpawnSelectionControls { get; private set; }
        public ILogicButton ConformationButton { get; private set; }
        public ILogicButton RightButton { get; private set; }
        public ILogicButton LeftButton { get; private set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Builds the wrappers from the prefab. Here the panel itself is also added to
        /// LogicElementList, next to its three buttons.
        /// </summary>
        public AgentSpawnSelectionControlsLogic(AssetBundle source) : base("GUI/Prefabs/Controlls", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Each button gets the panel as parent and is added to both LogicElementList and the
        /// panel's Children.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            AgentSpawnSelectionControls = new LogicPanel(null, "/AgentSpawnSelectionControls");
            LogicElementList.Add(AgentSpawnSelectionControls);
            ConformationButton = new LogicButton(AgentSpawnSelectionControls, "/AgentSpawnSelectionControls/ConformationButton");
            LogicElementList.Add(ConformationButton);
            AgentSpawnSelectionControls.Children.Add(ConformationButton);
            RightButton = new LogicButton(AgentSpawnSelectionControls, "/AgentSpawnSelectionControls/RightButton");
            LogicElementList.Add(RightButton);
            AgentSpawnSelectionControls.Children.Add(RightButton);
            LeftButton = new LogicButton(AgentSpawnSelectionControls, "/AgentSpawnSelectionControls/LeftButton");
            LogicElementList.Add(LeftButton);
            AgentSpawnSelectionControls.Children.Add(LeftButton);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Takes buttons that already exist and passes the base a path of "invalid" with no asset
        /// bundle. No panel is created here, so AgentSpawnSelectionControls stays null. Calling
        /// InitializeLogicClass directly means clicks are forwarded as soon as construction ends.
        /// </summary>
        public AgentSpawnSelectionControlsLogic(ILogicButton left, ILogicButton right, ILogicButton confirm) : base("invalid", null)
        {
            LeftButton = left;
            RightButton = right;
            ConformationButton = confirm;
            InitializeLogicClass();
        }
        #endregion


        #region Events
        /// <summary>
        /// The explicit accessors keep handlers in mOnMoveLeftDelegate, so InvokeMoveLeft can raise
        /// the event from inside the class.
        /// </summary>
        public event EventHandler<EventArgs> OnMoveLeft
        {
            add { mOnMoveLeftDelegate += value; }
            remove { mOnMoveLeftDelegate -= value; }
        }
        public event EventHandler<EventArgs> OnMoveRight
        {
            add { mOnMoveRightDelegate += value; }
            remove { mOnMoveRightDelegate -= value; }
        }
        public event EventHandler<EventArgs> OnConfirm
        {
            add { mOnConfirmDelegate += value; }
            remove { mOnConfirmDelegate -= value; }
        }
        private EventHandler<EventArgs> mOnMoveLeftDelegate;
        private EventHandler<EventArgs> mOnMoveRightDelegate;
        private EventHandler<EventArgs> mOnConfirmDelegate;
        #endregion


        /// <summary>
        /// Maps each button's OnClick to exactly one of the three forwarding methods.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            LeftButton.OnClick += InvokeMoveLeft;
            RightButton.OnClick += InvokeMoveRight;
            ConformationButton.OnClick += InvokeConfirmation;
        }

        private void InvokeConfirmation(ILogicElement logicelement, MouseActionEventArgs mouseactioneventargs)
        {
            // With no subscribers the delegate is null and the click is ignored.
            mOnConfirmDelegate?.Invoke(this, EventArgs.Empty);
        }

        private void InvokeMoveLeft(ILogicElement logicelement, MouseActionEventArgs mouseactioneventargs)
        {
            mOnMoveLeftDelegate?.Invoke(this, EventArgs.Empty);
        }

        private void InvokeMoveRight(ILogicElement logicelement, MouseActionEventArgs mouseactioneventargs)
        {
            mOnMoveRightDelegate?.Invoke(this, EventArgs.Empty);
        }
    }
}
