/*
 * Wraps a panel that holds only a scrollbar and an intro/outro tweener pair, built from a resource
 * path inside the given asset bundle. The constructor builds the logic elements right away. Each
 * child is created with the root panel as its parent, added to the base's element list, and added
 * to the root's children. Nothing is made draggable here, so the scrollbar is only exposed for
 * other code to attach. SetData creates and initializes the show/hide animation, and Dispose
 * cleans up whatever exists.
 */
using Dalvevio.Unity.NGUI.DataBinding;

using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using UnityEngine;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.ScrollMainGoalDisplayScrollBarPanel;

using RENSAREN.Client.UserInterface.Animations;

using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.ScrollMainGoalDisplayScrollBarPanel
{
    
    public class ScrollMainGoalDisplayScrollBarPanelLogic : AParsedUserInterfaceBase, IScrollMainGoalDisplayScrollBarPanel
    {
        
        /// <summary>
        /// Null until SetData runs; Dispose checks for this.
        /// </summary>
        private AnimationRepository mAnimations;
        
        /// <summary>
        /// Created along with the instance, so it is always present for SetData to initialize and
        /// for Dispose to release.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        
        private ILogicPanel mScrollMainGoalDisplayScrollBarPanel;
        
        public ILogicPanel ScrollMainGoalDisplayScrollBarPanel
        {
            get
            {
                return this.mScrollMainGoalDisplayScrollBarPanel;
            }
            private set
            {
                this.mScrollMainGoalDisplayScrollBarPanel = value;
            }
        }
        
        private ILogicScrollbar mScrollBar;
        
        public ILogicScrollbar ScrollBar
        {
            get
            {
                return this.mScrollBar;
            }
            private set
            {
                this.mScrollBar = value;
            }
        }
        
        private ILogicTweener mIntroTween;
        
        public ILogicTweener IntroTween
        {
            get
            {
                return this.mIntroTween;
            }
            private set
            {
                this.mIntroTween = value;
            }
        }
        
        private ILogicTweener mOutroTween;
        
        public ILogicTweener OutroTween
        {
            get
            {
                return this.mOutroTween;
            }
            private set
            {
                this.mOutroTween = value;
            }
        }
        
        public ScrollMainGoalDisplayScrollBarPanelLogic(AssetBundle source) : 
                base("UserInterface/MetaUI/Panels/ScrollMainGoalDisplayScrollBarPanel", source)
        {
            this.CreateLogicInstances();
        }
        
        /// <summary>
        /// The root must exist before the scrollbar and tweeners, since each is constructed with it
        /// as parent. The root itself is not put in LogicElementList; the base reaches it through
        /// Panel.
        /// </summary>
        private void CreateLogicInstances()
        {
            base.LogicElementList = new List<ILogicElement>();
            ScrollMainGoalDisplayScrollBarPanel = new LogicPanel(null, "/ScrollMainGoalDisplayScrollBarPanel/ScrollMainGoalDisplayScrollBarPanel");
            // Sets the base-class Panel to this root, so base-class logic works on the same
            // object.
            Panel = this.ScrollMainGoalDisplayScrollBarPanel;
            // Exposed through ScrollBar for use elsewhere, for example as the vertical scrollbar
            // of another panel's draggable area.
            ScrollBar = new LogicScrollbar(this.ScrollMainGoalDisplayScrollBarPanel, "/ScrollMainGoalDisplayScrollBarPanel/ScrollBar");
            base.LogicElementList.Add(this.ScrollBar);
            this.ScrollMainGoalDisplayScrollBarPanel.Children.Add(this.ScrollBar);
            IntroTween = new LogicTweener(this.ScrollMainGoalDisplayScrollBarPanel, "/ScrollMainGoalDisplayScrollBarPanel/IntroTween");
            base.LogicElementList.Add(this.IntroTween);
            this.ScrollMainGoalDisplayScrollBarPanel.Children.Add(this.IntroTween);
            OutroTween = new LogicTweener(this.ScrollMainGoalDisplayScrollBarPanel, "/ScrollMainGoalDisplayScrollBarPanel/OutroTween");
            base.LogicElementList.Add(this.OutroTween);
            this.ScrollMainGoalDisplayScrollBarPanel.Children.Add(this.OutroTween);
        }
        
        /// <summary>
        /// Disposes animations only if SetData created them, then the bindings, then the base.
        /// </summary>
        public override void Dispose()
        {
            if(mAnimations != null)
            	mAnimations.Dispose();
            this.mBindings.Dispose();
            base.Dispose();
        }
        
        /// <summary>
        /// Left empty: unlike a content panel, this panel has no table to make draggable.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }
        
        /// <summary>
        /// Calling this is what makes the intro and outro tweeners run when the panel is shown or
        /// hidden.
        /// </summary>
        public void SetData(IUpdateDispatcher updateDispatcher)
        {
            mAnimations = new AnimationRepository(updateDispatcher);
        	// Both tweeners get a duration of 0.25, with this panel as the animated target.
        	mAnimations.BindBasicShowHideAnimation(IntroTween, 0.25f, OutroTween, 0.25f, this);
            
            // Bindings are initialized first, then animations.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
