/*
 * Drives a pre-match loading screen in which two door halves show the local player and the
 * opponent with name, level, avatar and, in ranked matches, a league progression panel each. The
 * constructor loads the panel from the asset bundle and maps every logic element to its path in
 * that prefab. SetData must run before the panel is shown. It stores the callbacks and context,
 * builds the animation repository on the context's update dispatcher, binds player data, and
 * creates the optional progression panels. It then defines the timed show sequence and initializes
 * bindings and animations. Dispose tears down animations, then bindings, then the base panel.
 */
namespace RENSAREN.Client.UserInterface.LoadingImagePanel
{
    using Dalvevio.Unity;
    using Dalvevio.Unity.Audio;
    using Dalvevio.Unity.AudioController;
    using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.LocalizationManagment;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Dalvevio.Unity.Interfaces.Wrapper;
    
    using System;
    using System.Collections.Generic;
    
    using UnityEngine;
    using RENSAREN.Client.UserInterface.Animations;
    using RENSAREN.Client.UserInterface.Utilities;
    using RENSAREN.Client.Interfaces.Mission.Player;
    using RENSAREN.Client.Interfaces;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.LoadingImagePanel;
    using RENSAREN.Client.Interfaces.UserInterface.LeagueProgressionPanel;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
    using ServerClientCommons.Interfaces.Metagameplay;

    /// <summary>
    /// Logic counterpart of the loading image prefab; every element property is assigned exactly
    /// once in CreateLogicInstances and is read-only from outside.
    /// </summary>
    public class LoadingImagePanelLogic : AParsedUserInterfaceBase, ILoadingImagePanel
    {
        public ILogicPanel LoadingImagePanel { get; private set; }
        public ILogicTweener DoorRightIntroTween { get; private set; }
        public ILogicTweener DoorRightOutroTween { get; private set; }
        public ILogicGameObject DoorRight { get; private set; }
        public ILogicSimpleTexture AvatarIconOpponent { get; private set; }
        public ILogicLabel NameOpponent { get; private set; }
        public ILogicSprite NameOpponentBackground { get; private set; }
        public ILogicLabel OpponentLevel { get; private set; }
        public ILogicGameObject Anchor_OpponentLeagueProgression { get; private set; }
        public ILogicTweener DoorLeftIntroTween { get; private set; }
        public ILogicTweener DoorLeftOutroTween { get; private set; }
        public ILogicGameObject DoorLeft { get; private set; }
        public ILogicSimpleTexture AvatarIconOwn { get; private set; }
        public ILogicLabel NameOwn { get; private set; }
        public ILogicSprite NameOwnBackground { get; private set; }
        public ILogicLabel OwnLevel { get; private set; }
        public ILogicGameObject Anchor_OwnLeagueProgression { get; private set; }
        public ILogicTweener IntroTweenOwnPlayer { get; private set; }
        public ILogicTweener IntroTweenOwnRank { get; private set; }
        public ILogicTweener IntroTweenOpponentPlayer { get; private set; }
        public ILogicTweener IntroTweenOpponentRank { get; private set; }

        /// <summary>
        /// Created with the instance, so Dispose can always release it; bindings registered in
        /// SetData only take effect after mBindings.Initialize.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Stays null until SetData creates it, which is why Dispose checks it before disposing.
        /// </summary>
        private AnimationRepository mAnimations;
        /// <summary>
        /// Invoked by the animation sequences; the delegate value is read when a sequence is built,
        /// so it must be assigned before any `.Do(mOnDoorsClosed)` call.
        /// </summary>
        private Action mOnDoorsClosed = null;
        /// <summary>
        /// Kept so CreateLeagueProgressionPanel can hand the same UI context to the child panels.
        /// </summary>
        private IUIContext mUiContext;

        /// <summary>
        /// The base receives the prefab path and the bundle it is loaded from; the logic elements
        /// are then created against paths inside that prefab.
        /// </summary>
        public LoadingImagePanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/LoadingImagePanel", source)
        {
            this.CreateLogicInstances();
        }

        /// <summary>
        /// Replaces LogicElementList with a fresh list and registers each element twice: in that
        /// list and as a child of the root panel, in declaration order.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            // The root has no parent; it is also assigned to the base Panel property so the base
            // class operates on it.
            LoadingImagePanel = new LogicPanel(null, "/LoadingImagePanel/LoadingImagePanel");
            Panel = LoadingImagePanel;

            DoorRightIntroTween = new LogicTweener(LoadingImagePanel, "/LoadingImagePanel/DoorRightIntroTween");
            LogicElementList.Add(DoorRightIntroTween);
            LoadingImagePanel.Children.Add(DoorRightIntroTween);

            DoorRightOutroTween = new LogicTweener(LoadingImagePanel, "/LoadingImagePanel/DoorRightOutroTween");
            LogicElementList.Add(DoorRightOutroTween);
            LoadingImagePanel.Children.Add(DoorRightOutroTween);

            DoorRight = new LogicGameObject(LoadingImagePanel, "/LoadingImagePanel/DoorRight");
            LogicElementList.Add(DoorRight);
            LoadingImagePanel.Children.Add(DoorRight);

            // Opponent widgets sit under DoorRight and own widgets under DoorLeft in the prefab,
            // so each group moves with its door.
            AvatarIconOpponent = new LogicSimpleTexture(LoadingImagePanel, "/LoadingImagePanel/DoorRight/OpponentGroup/AvatarIconOpponent");
            LogicElementList.Add(AvatarIconOpponent);
            LoadingImagePanel.Children.Add(AvatarIconOpponent);

            NameOpponent = new LogicLabel(LoadingImagePanel, "/LoadingImagePanel/DoorRight/OpponentGroup/NameOpponent");
            LogicElementList.Add(NameOpponent);
            LoadingImagePanel.Children.Add(NameOpponent);

            NameOpponentBackground = new LogicSprite(LoadingImagePanel, "/LoadingImagePanel/DoorRight/OpponentGroup/NameOpponentBackground");
            LogicElementList.Add(NameOpponentBackground);
            LoadingImagePanel.Children.Add(NameOpponentBackground);

            OpponentLevel = new LogicLabel(LoadingImagePanel, "/LoadingImagePanel/DoorRight/OpponentGroup/OpponentLevel");
            LogicElementList.Add(OpponentLevel);
            LoadingImagePanel.Children.Add(OpponentLevel);

            // Empty anchor object whose game object becomes the parent of the opponent's league
            // progression panel.
            Anchor_OpponentLeagueProgression = new LogicGameObject(LoadingImagePanel, "/LoadingImagePanel/DoorRight/OpponentRank/ScaleParent/Anchor_OpponentLeagueProgression");
            LogicElementList.Add(Anchor_OpponentLeagueProgression);
            LoadingImagePanel.Children.Add(Anchor_OpponentLeagueProgression);

            DoorLeftIntroTween = new LogicTweener(LoadingImagePanel, "/LoadingImagePanel/DoorLeftIntroTween");
            LogicElementList.Add(DoorLeftIntroTween);
            LoadingImagePanel.Children.Add(DoorLeftIntroTween);

            DoorLeftOutroTween = new LogicTweener(LoadingImagePanel, "/LoadingImagePanel/DoorLeftOutroTween");
            LogicElementList.Add(DoorLeftOutroTween);
            LoadingImagePanel.Children.Add(DoorLeftOutroTween);

            DoorLeft = new LogicGameObject(LoadingImagePanel, "/LoadingImagePanel/DoorLeft");
            LogicElementList.Add(DoorLeft);
            LoadingImagePanel.Children.Add(DoorLeft);

            AvatarIconOwn = new LogicSimpleTexture(LoadingImagePanel, "/LoadingImagePanel/DoorLeft/OwnGroup/AvatarIconOwn");
            LogicElementList.Add(AvatarIconOwn);
            LoadingImagePanel.Children.Add(AvatarIconOwn);

            NameOwn = new LogicLabel(LoadingImagePanel, "/LoadingImagePanel/DoorLeft/OwnGroup/NameOwn");
            LogicElementList.Add(NameOwn);
            LoadingImagePanel.Children.Add(NameOwn);

            NameOwnBackground = new LogicSprite(LoadingImagePanel, "/LoadingImagePanel/DoorLeft/OwnGroup/NameOwnBackground");
            LogicElementList.Add(NameOwnBackground);
            LoadingImagePanel.Children.Add(NameOwnBackground);

            OwnLevel = new LogicLabel(LoadingImagePanel, "/LoadingImagePanel/DoorLeft/OwnGroup/OwnLevel");
            LogicElementList.Add(OwnLevel);
            LoadingImagePanel.Children.Add(OwnLevel);

            Anchor_OwnLeagueProgression = new LogicGameObject(LoadingImagePanel, "/LoadingImagePanel/DoorLeft/OwnRank/ScaleParent/Anchor_OwnLeagueProgression");
            LogicElementList.Add(Anchor_OwnLeagueProgression);
            LoadingImagePanel.Children.Add(Anchor_OwnLeagueProgression);

            // The four intro tweeners below are the ones played by the SetData show sequence; the
            // door intro/outro tweeners are only used in BindAnimations.
            IntroTweenOwnPlayer = new LogicTweener(LoadingImagePanel, "/LoadingImagePanel/IntroTweenOwnPlayer");
            LogicElementList.Add(IntroTweenOwnPlayer);
            LoadingImagePanel.Children.Add(IntroTweenOwnPlayer);

            IntroTweenOwnRank = new LogicTweener(LoadingImagePanel, "/LoadingImagePanel/IntroTweenOwnRank");
            LogicElementList.Add(IntroTweenOwnRank);
            LoadingImagePanel.Children.Add(IntroTweenOwnRank);

            IntroTweenOpponentPlayer = new LogicTweener(LoadingImagePanel, "/LoadingImagePanel/IntroTweenOpponentPlayer");
            LogicElementList.Add(IntroTweenOpponentPlayer);
            LoadingImagePanel.Children.Add(IntroTweenOpponentPlayer);

            IntroTweenOpponentRank = new LogicTweener(LoadingImagePanel, "/LoadingImagePanel/IntroTweenOpponentRank");
            LogicElementList.Add(IntroTweenOpponentRank);
            LoadingImagePanel.Children.Add(IntroTweenOpponentRank);
        }

        /// <summary>
        /// Animations are released before bindings and the base; mAnimations is null when SetData
        /// was never called.
        /// </summary>
        public override void Dispose()
        {
            if(mAnimations != null)mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }


        /// <summary>
        /// Nothing to do here: element creation happens in the constructor and data setup in
        /// SetData.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// Order matters: context and callback are stored first, bindings and child panels are set
        /// up next, and the show sequence is built after them. Initialize runs last so that every
        /// binding and animation step is registered before activation.
        /// </summary>
        public void SetData(
            IClientPlayerInfo me
            , IClientMasterImageViewModel clientMasterImageViewModel
            , IClientPlayerInfo opponent
            , Action onDoorsClosed
            , IUIContext uiContext
            , Func<IAnchorWrapper, ILeagueProgressionPanel> createLeagueProgressionPanel
            , ISeasonScoreService scoreService
            , Action<IUserInterfaceBase, IAnchorWrapper> addPanel
            , Action<IUserInterfaceBase> removeAndDisposePanel
            , ILeagueTierCalculator leagueTierCalculator)
        {
            mUiContext = uiContext;
            // Human opponents show their own name; for non-human opponents the Name value is
            // passed through the localization manager and the translated text is shown.
            var opponentName = opponent.IsHumanPlayer ? opponent.Name : LocalizationManager.Instance.TranslateText(opponent.Name);
            mOnDoorsClosed = onDoorsClosed;
            // The repository is driven by the context's update dispatcher.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // Level is written once, formatted by Utilities.Number.ToString.
            mBindings.BindOnce(me.AccountMetagameplayData.Level, OwnLevel.Text(), Utilities.Number.ToString);
            // Only human opponents get a level; otherwise the label is hidden rather than left
            // with stale text.
            if (opponent.IsHumanPlayer)
                mBindings.BindOnce(opponent.AccountMetagameplayData.Level, OpponentLevel.Text(), Utilities.Number.ToString);
            else
                OpponentLevel.Visible = false;

            // Names are shown upper-cased and bound once, so later name changes are not reflected.
            mBindings.BindOnce(me.Name.ToUpper(), NameOwn.Text());
            mBindings.BindOnce(opponentName.ToUpper(), NameOpponent.Text());
            // Own avatar uses Bind instead of BindOnce, so it follows later changes of
            // MasterImagePath; the opponent avatar is set once.
            mBindings.Bind(clientMasterImageViewModel.MasterImagePath, AvatarIconOwn.Texture());
            mBindings.BindOnce(opponent.AvatarIcon, AvatarIconOpponent.Texture());

            // The boolean selects the friendly (true) or foe (false) colour scheme from the
            // context config for each name background.
            Utilities.Helper.BindFriendFoeColors(mBindings, true, NameOwnBackground, uiContext.Config);
            Utilities.Helper.BindFriendFoeColors(mBindings, false, NameOpponentBackground, uiContext.Config);

            // The local player's match type alone decides this; the same flag also chooses which
            // animation set plays below.
            bool showLeagueProgression = ShouldShowLeagueProgression(me);
            if (showLeagueProgression)
            {
                // Both panels are created with the same service, callbacks and tier calculator,
                // differing only in anchor and player.
                CreateLeagueProgressionPanel(createLeagueProgressionPanel, Anchor_OwnLeagueProgression, me, scoreService, addPanel, removeAndDisposePanel, leagueTierCalculator);
                CreateLeagueProgressionPanel(createLeagueProgressionPanel, Anchor_OpponentLeagueProgression, opponent, scoreService, addPanel, removeAndDisposePanel, leagueTierCalculator);
            }

            // Sequence on show: wait 0.5 s, call onDoorsClosed, then run the player intro tweens
            // and a sound in parallel. Ranked matches also run both rank tweens plus a second
            // sound delayed by 0.25 s. ShowFinished is called after that.
            mAnimations.OnShow(this)
                .Wait(0.5f)
                .Do(mOnDoorsClosed)
                .Parallel(

                showLeagueProgression

                ?


                    new Func<IAnimationChain, IAnimationBinding>[]
                {
                    c => c.Tween(IntroTweenOwnPlayer),
                    c => c.Tween(IntroTweenOpponentPlayer),
                    c => c.Do(() => SoundManager.PlaySound("Sound/UI/Deselect_Item_0000", AudioChannel.ChannelType.UserInterface)),
                    c => c.Tween(IntroTweenOwnRank),
                    c => c.Tween(IntroTweenOpponentRank),
                    c => c.Wait(0.25f).Do(() => SoundManager.PlaySound("Sound/UI/Hide_Items_0000", AudioChannel.ChannelType.UserInterface))
                }

                :

                    new Func<IAnimationChain, IAnimationBinding>[]
                {
                    c => c.Tween(IntroTweenOwnPlayer),
                    c => c.Tween(IntroTweenOpponentPlayer),
                    c => c.Do(() => SoundManager.PlaySound("Sound/UI/Deselect_Item_0000", AudioChannel.ChannelType.UserInterface)),
                }

                )

                .Do(ShowFinished);




            // Bindings are activated before animations so the labels and textures hold their
            // values when the show sequence starts.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// True only for MatchType.Ranked; every other match type hides league progression.
        /// </summary>
        private static bool ShouldShowLeagueProgression(IClientPlayerInfo me)
        {
            return me.MatchType == MatchType.Ranked;
        }

        /// <summary>
        /// Wraps the anchor's game object in a DynamicAnchorWrapper and passes it to the factory,
        /// so the child panel is parented under that anchor. It then hands the player data to the
        /// new panel.
        /// </summary>
        void CreateLeagueProgressionPanel(
            Func<IAnchorWrapper, ILeagueProgressionPanel> createLeagueProgressionPanel
            , ILogicGameObject anchorOwnLeagueProgression
            , IClientPlayerInfo playerInfo
            , ISeasonScoreService scoreService
            , Action<IUserInterfaceBase, IAnchorWrapper> addPanel
            , Action<IUserInterfaceBase> removeAndDisposePanel
            , ILeagueTierCalculator leagueTierCalculator
            )
        {
            var leagueProgressionPanel =
                createLeagueProgressionPanel.Invoke(
                    new DynamicAnchorWrapper(anchorOwnLeagueProgression.ConnectorComponent.GameObject));

            // mUiContext is valid here because SetData assigns it before calling this method.
            leagueProgressionPanel.SetData(playerInfo, scoreService, addPanel, removeAndDisposePanel, mUiContext, leagueTierCalculator);
        }

        /// <summary>
        /// Alternative door flow: on show, both door intro tweens run together, then onDoorsClosed
        /// and ShowFinished. On hide, the outro tweens run with a gate sound, both doors are
        /// hidden, and the intro tweens replay with a second sound before HideFinished.
        /// </summary>
        private void BindAnimations()
        {
            var showFlow = mAnimations.OnShow(this)
                .Parallel(
                    c => c.Tween(DoorLeftIntroTween),
                    c => c.Tween(DoorRightIntroTween)
                )
                .Do(mOnDoorsClosed)
                .Do(ShowFinished);



            // The door objects are made invisible only after both outro tweens and the sound step
            // have finished.
            var hideFlow = mAnimations.OnHide(this)
                .Parallel(
                    c => c.Tween(DoorLeftOutroTween),
                    c => c.Tween(DoorRightOutroTween),
                    c => c.Do(() => SoundManager.PlaySound("Sound/UI/Open_Gates_0000", AudioChannel.ChannelType.UserInterface))
                )

                .Do(() => DoorLeft.Visible = false)
                .Do(() => DoorRight.Visible = false);

            // Appends to the same hide chain, so these steps start only after the doors have been
            // hidden.
            hideFlow
                .Parallel(
                    c => c.Tween(DoorLeftIntroTween),
                    c => c.Tween(DoorRightIntroTween),
                    c => c.Do(() => SoundManager.PlaySound("Sound/UI/Hide_Dialogue_0000", AudioChannel.ChannelType.UserInterface))
                )
                .Do(HideFinished);


            // Activates the show and hide flows registered above on the shared repository.
            mAnimations.Initialize();
        }



    }
}
