/*
 * Sets up a scene that places one leaderboard button panel on a top-side anchor and can route its
 * showing and hiding through a show/hide manager. Construction creates the anchor, attaches the
 * panel and zeroes its depth. SetData must then be called to pass view models to the panel and
 * create the animation repository. When a manager is present, SetData also binds the manager's
 * open state, so changes to that state drive the actual show and hide. Show and Hide forward to
 * the manager when one exists and otherwise act directly.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LeaderboardButtonPanel;
using RENSAREN.Client.Interfaces.UserInterface.LeaderboardButtonScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.LeaderboardButtonPanel;
using UnityEngine;


namespace RENSAREN.Client.UserInterface.LeaderboardButtonScene
{
    public class LeaderboardButtonSceneLogic : ABaseUserInterfaceScene, ILeaderboardButtonScene
    {
        /// <summary>
        /// Null unless the constructor taking a show/hide manager was used; whether it is set
        /// decides the path taken by Show, Hide and SetData.
        /// </summary>
        private readonly IShowHideManager mShowHideManager;
        /// <summary>
        /// Created only together with the manager, so it is null with the other constructors, which
        /// is why Dispose checks it.
        /// </summary>
        private readonly BindingRepository mBindings;

        /// <summary>
        /// Created in SetData, so it stays null until then and Dispose has to check it.
        /// </summary>
        private AnimationRepository mAnimations;


        public IAnchorWrapper _Anchor_LeaderboardButton0 { get; private set; }

        public ILeaderboardButtonPanel LeaderboardButtonPanel { get; private set; }

        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return LeaderboardButtonPanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return _Anchor_LeaderboardButton0;
            }
        }


        /// <summary>
        /// Falls back to a panel built with a null asset source.
        /// </summary>
        public LeaderboardButtonSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new LeaderboardButtonPanelLogic(null))
        {
        }

        public LeaderboardButtonSceneLogic(ILogicRoot logicRoot, ILeaderboardButtonPanel leaderboardbuttonpanel)
            : base(logicRoot)
        {
            _Anchor_LeaderboardButton0 = logicRoot.CreateAnchor("_Anchor_LeaderboardButton0", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, 0f));
            LeaderboardButtonPanel = leaderboardbuttonpanel;
            logicRoot.AttachPanelToAnchor(LeaderboardButtonPanel, _Anchor_LeaderboardButton0);

            // Keeps the panel's x and y after attaching but forces z to 0.
            LeaderboardButtonPanel.Position = new Vector3(LeaderboardButtonPanel.Position.x,
                LeaderboardButtonPanel.Position.y, 0.0f);
            InitializeLogic();
        }

        /// <summary>
        /// Chains to the one-argument constructor, so the anchor and panel setup has already run
        /// before the manager and bindings are stored.
        /// </summary>
        public LeaderboardButtonSceneLogic(ILogicRoot logicRoot, IShowHideManager showHideManager) : this(logicRoot)
        {
            mShowHideManager = showHideManager;
            mBindings = new BindingRepository();
        }

        public void SetData(IMainMenuViewModel mainMenuViewModel, IPlayerViewModel playerViewModel, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            LeaderboardButtonPanel.SetData(mainMenuViewModel, playerViewModel, uiContext);

            if (mShowHideManager != null)
            {
                // The bound callback sets the real visibility whenever the manager's open state
                // changes.
                mBindings.Bind(mShowHideManager.IsCurrentlyOpen, OnIsOpenChanged);
                mBindings.Initialize();
            }
            mAnimations.Initialize();
        }

        private void OnIsOpenChanged(bool shouldShow)
        {
            // Calls the base methods, not the overrides, because the overrides would forward back
            // to the manager and loop.
            if (shouldShow)
                base.Show();
            else base.Hide();
        }

        private void InitializeLogic()
        {
        }

        public override void Show()
        {
            if (mShowHideManager == null)
            {
                base.Show();
                return;
            }
            mShowHideManager.OnShow();
        }

        public override void Hide()
        {
            if (mShowHideManager == null)
            {
                base.Hide();
                return;
            }
            mShowHideManager.OnHide();
        }

        public override void Dispose()
        {
            if (mAnimations != null)
                mAnimations.Dispose();

            if (mBindings != null)
                mBindings.Dispose();
            base.Dispose();
        }
    }
}
