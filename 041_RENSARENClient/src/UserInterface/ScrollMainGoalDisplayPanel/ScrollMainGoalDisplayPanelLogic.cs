/*
 * Wraps a panel loaded from an asset bundle, which holds a draggable content table and a pair of
 * show/hide tweeners. The constructor hands the resource path and bundle to the base class, then
 * builds the logic elements. Each element is addressed by a path string and registered twice: in
 * the base's element list and as a child of the root panel. SetData must run before the show/hide
 * animation exists; it creates the animation repository and then initializes the bindings before
 * the animations. Dispose tolerates SetData never having run.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using UnityEngine;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ScrollMainGoalDisplayPanel;

using RENSAREN.Client.UserInterface.Animations;

using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.ScrollMainGoalDisplayPanel
{
    
    public class ScrollMainGoalDisplayPanelLogic : AParsedUserInterfaceBase, IScrollMainGoalDisplayPanel
    {
        
        /// <summary>
        /// Stays null until SetData creates it, which is why Dispose checks for null before
        /// disposing it.
        /// </summary>
        private AnimationRepository mAnimations;
        
        /// <summary>
        /// Readonly and created with the instance, so Dispose can release it without a null check
        /// even if SetData was never called.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        
        private ILogicPanel mScrollMainGoalDisplayPanel;
        
        public ILogicPanel ScrollMainGoalDisplayPanel
        {
            get
            {
                return this.mScrollMainGoalDisplayPanel;
            }
            private set
            {
                this.mScrollMainGoalDisplayPanel = value;
            }
        }
        
        private ILogicTable mContentTable;
        
        public ILogicTable ContentTable
        {
            get
            {
                return this.mContentTable;
            }
            private set
            {
                this.mContentTable = value;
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
        
        public ScrollMainGoalDisplayPanelLogic(AssetBundle source) : 
                base("UserInterface/MetaUI/Panels/ScrollMainGoalDisplayPanel", source)
        {
            this.CreateLogicInstances();
        }
        
        /// <summary>
        /// The root panel is built first with a null parent, because every other element takes it
        /// as its parent. Only the child elements go into LogicElementList; the root is exposed
        /// through Panel instead.
        /// </summary>
        private void CreateLogicInstances()
        {
            base.LogicElementList = new List<ILogicElement>();
            ScrollMainGoalDisplayPanel = new LogicPanel(null, "/ScrollMainGoalDisplayPanel/ScrollMainGoalDisplayPanel");
            // Points the base class's Panel at the same root object, so InitializeLogicClass and
            // any base logic act on this panel.
            Panel = this.ScrollMainGoalDisplayPanel;
            ContentTable = new LogicTable(this.ScrollMainGoalDisplayPanel, "/ScrollMainGoalDisplayPanel/ContentTable");
            base.LogicElementList.Add(this.ContentTable);
            this.ScrollMainGoalDisplayPanel.Children.Add(this.ContentTable);
            IntroTween = new LogicTweener(this.ScrollMainGoalDisplayPanel, "/ScrollMainGoalDisplayPanel/IntroTween");
            base.LogicElementList.Add(this.IntroTween);
            this.ScrollMainGoalDisplayPanel.Children.Add(this.IntroTween);
            OutroTween = new LogicTweener(this.ScrollMainGoalDisplayPanel, "/ScrollMainGoalDisplayPanel/OutroTween");
            base.LogicElementList.Add(this.OutroTween);
            this.ScrollMainGoalDisplayPanel.Children.Add(this.OutroTween);
        }
        
        /// <summary>
        /// Releases animations, then bindings, then the base. Animations are skipped when SetData
        /// never ran.
        /// </summary>
        public override void Dispose()
        {
            if(mAnimations != null)
            	mAnimations.Dispose();
            this.mBindings.Dispose();
            base.Dispose();
        }
        
        protected override void InitializeLogicClass()
        {
            // Makes the root panel scroll by dragging over the content table; it needs
            // ContentTable, which the constructor has already created.
            this.Panel.InitializeDraggable(this.ContentTable);
        }
        
        public void SetData(IUpdateDispatcher updateDispatcher)
        {
            mAnimations = new AnimationRepository(updateDispatcher);
        	// Intro and outro both get a duration of 0.25, and this panel is passed as the target
        	// whose showing and hiding is animated.
        	mAnimations.BindBasicShowHideAnimation(IntroTween, 0.25f, OutroTween, 0.25f, this);
            
            // The bindings are initialized before the animations.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
