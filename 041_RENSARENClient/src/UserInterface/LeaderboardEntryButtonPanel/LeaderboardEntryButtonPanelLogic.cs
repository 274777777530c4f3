namespace RENSAREN.Client.UserInterface.LeaderboardEntryButtonPanel
{
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.LeaderboardEntryButtonPanel;
    using RENSAREN.Client.UserInterface.Animations;
    using System;
    using UnityEngine;

    /// <summary>
    /// A leaderboard paging button. It shows either the next arrow or the previous arrow and runs
    /// the given action when clicked.
    /// </summary>
    public class LeaderboardEntryButtonPanelLogic : AParsedUserInterfaceBase, ILeaderboardEntryButtonPanel
    {
        /// <summary>
        /// Gets or sets the LeaderboardEntryButtonPanel
        /// </summary>
        public ILogicPanel LeaderboardEntryButtonPanel { get; private set; }

        /// <summary>
        /// Gets or sets the ScaleGroup
        /// </summary>
        public ILogicGameObject ScaleGroup { get; private set; }

        /// <summary>
        /// Gets or sets the IconNext
        /// </summary>
        public ILogicSprite IconNext { get; private set; }

        /// <summary>
        /// Gets or sets the IconPrevious
        /// </summary>
        public ILogicSprite IconPrevious { get; private set; }

        /// <summary>
        /// Gets or sets the Button
        /// </summary>
        public ILogicButton Button { get; private set; }

        /// <summary>
        /// Additional bindings
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Initializes a new instance of the <see cref="LeaderboardEntryButtonPanelLogic" /> class.
        /// </summary>
        /// <param name="source">the source AssetBundle</param>
        public LeaderboardEntryButtonPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/LeaderboardEntryButtonPanel", source)
        {
            // Both constructors run this one, so the element tree is the same whichever
            // constructor is used.
            this.CreateLogicInstances();
        }

        /// <summary>
        /// Creates all needed local fields and generate the logic element structure
        /// </summary>
        private void CreateLogicInstances()
        {
            this.LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            // The root panel has no parent. Every other element is a child of it, including the
            // icons that sit deeper in the prefab path.
            this.LeaderboardEntryButtonPanel = new LogicPanel(null, "/LeaderboardEntryButtonPanel/LeaderboardEntryButtonPanel");
            this.Panel = this.LeaderboardEntryButtonPanel;
            ScaleGroup = new LogicGameObject(this.LeaderboardEntryButtonPanel, "/LeaderboardEntryButtonPanel/ScaleGroup");
            this.LogicElementList.Add(ScaleGroup);
            this.LeaderboardEntryButtonPanel.Children.Add(ScaleGroup);
            IconNext = new LogicSprite(this.LeaderboardEntryButtonPanel, "/LeaderboardEntryButtonPanel/ScaleGroup/Anchor_Icons/IconNext");
            this.LogicElementList.Add(IconNext);
            this.LeaderboardEntryButtonPanel.Children.Add(IconNext);
            IconPrevious = new LogicSprite(this.LeaderboardEntryButtonPanel, "/LeaderboardEntryButtonPanel/ScaleGroup/Anchor_Icons/IconPrevious");
            this.LogicElementList.Add(IconPrevious);
            this.LeaderboardEntryButtonPanel.Children.Add(IconPrevious);
            Button = new LogicButton(this.LeaderboardEntryButtonPanel, "/LeaderboardEntryButtonPanel/ScaleGroup/Button");
            this.LogicElementList.Add(Button);
            this.LeaderboardEntryButtonPanel.Children.Add(Button);
        }

        /// <summary>
        /// Dispose of object
        /// </summary>
        public override void Dispose()
        {
            // The animations and bindings are released before the base disposes the elements they
            // refer to.
            if (this.mAnimations != null)
            {
                this.mAnimations.Dispose();
            }
            this.mBindings.Dispose();

            base.Dispose();
        }

        /// <summary>
        /// The Animation bindings
        /// </summary>
        private readonly AnimationRepository mAnimations;

        /// <summary>
        /// Initializes a new instance of the <see cref="LeaderboardEntryButtonPanelLogic" /> class.
        /// </summary>
        /// <param name="source">the source AssetBundle</param>
        /// <param name="uiContext">the ui context</param>
        public LeaderboardEntryButtonPanelLogic(AssetBundle source, IUIContext uiContext)
            : this(source)
        {
            // Only this constructor creates the animation repository.
            this.mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
        }

        /// <summary>
        /// Initializes the ui
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }
        
        public void SetData(Direction direction, Action onClick)
        {
           // Up shows the previous arrow and Down shows the next arrow. Any other Direction value
           // leaves both icons as they were.
           switch (direction)
           {
               case Direction.Up:
                   IconNext.Visible = false;
                   IconPrevious.Visible = true;
                   break;
               case Direction.Down:
                   IconNext.Visible = true;
                   IconPrevious.Visible = false;
                   break;
           }   
            
            // Each call to SetData registers onClick in the same repository, so the click binding
            // must be set before Initialize runs.
            mBindings.Click(Button, onClick);
            mBindings.Initialize();
            // The animations are started after the bindings, once the icon visibility for this
            // call has been set.
            if (mAnimations != null)
            {
                mAnimations.Initialize();
            }
        }
    }
}
