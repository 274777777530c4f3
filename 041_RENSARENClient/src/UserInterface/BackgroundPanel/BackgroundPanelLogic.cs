/*
 * Wraps the background panel prefab. The constructor creates a root panel handle and one
 * background sprite, which is registered both in LogicElementList and as the panel's child.
 * SetData sets up a hide sequence: when this panel is hidden, it waits until the given other panel
 * is hidden and then calls HideFinished. The animation repository exists only after SetData, which
 * is why Dispose null-checks it.
 */
using RENSAREN.Client.Interfaces.UserInterface.BackgroundPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Client.UserInterface.Animations;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Core.Compability.Interfaces.Timing;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;

namespace RENSAREN.Client.UserInterface.BackgroundPanel
{
    public class BackgroundPanelLogic : AParsedUserInterfaceBase, IBackgroundPanel
    {
        private AnimationRepository mAnimations;
        public ILogicPanel BackgroundPanel { get; private set; }
        public ILogicSprite Background { get; private set; }

        public BackgroundPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/BackgroundPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            this.BackgroundPanel = new LogicPanel(null, "/BackgroundPanel/BackgroundPanel");
            this.Panel = this.BackgroundPanel;
            Background = new LogicSprite(this.BackgroundPanel, "/BackgroundPanel/Background");
            LogicElementList.Add(Background);
            this.BackgroundPanel.Children.Add(Background);
        }

        public override void Dispose()
        {
            if (mAnimations != null)
            {
                mAnimations.Dispose();
                // Clearing the field makes a second Dispose skip the animation step.
                mAnimations = null;
            }
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {

        }

        public void SetData(IUserInterfaceBase waitForHiddenPanel, IUpdateDispatcher updateDispatcher)
        {
            mAnimations = new AnimationRepository(updateDispatcher);
            // The chain reads in order: it triggers on this panel's hide, waits for
            // waitForHiddenPanel to be hidden, then runs HideFinished.
            mAnimations
                .OnHide(this)
                .WaitForHidden(waitForHiddenPanel)
                .Do(HideFinished);
            // Initialized after the chain is built, so the whole sequence is active at once.
            mAnimations.Initialize();
        }
    }
}
