/*
 * Builds a panel that shows one localized name on a clickable button, with an intro tween for
 * showing and an outro tween for hiding. The constructor creates each element from its path in the
 * panel's prefab. Each element is added both to the flat LogicElementList and as a child of the
 * root panel. Nothing is bound until SetData runs. SetData creates the animation repository,
 * connects the click and the text, registers the show and hide sequences, and then initializes
 * both repositories. Dispose releases them again.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ChampionNamePanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ChampionNamePanel {
    public class ChampionNamePanelLogic : AParsedUserInterfaceBase, IChampionNamePanel {

        public ILogicPanel ChampionNamePanel { get; private set; }
        public ILogicButton Button { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }
        public ILogicLabel Name { get; private set; }

        /// <summary>
        /// Created once with the object and kept for its whole life, so SetData adds to it and
        /// Dispose releases it.
        /// </summary>
        readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Stays null until SetData runs, which is why Dispose checks it before disposing.
        /// </summary>
        private AnimationRepository mAnimations = null;

        public ChampionNamePanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/ChampionNamePanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            ChampionNamePanel = new LogicPanel(null, "/ChampionNamePanel/ChampionNamePanel");
            // Exposes the root panel through the base class's Panel member, so the base works with
            // the same object that owns the children below.
            Panel = ChampionNamePanel;

            Button = new LogicButton(ChampionNamePanel, "/ChampionNamePanel/Button");
            LogicElementList.Add(Button);
            ChampionNamePanel.Children.Add(Button);
            IntroTween = new LogicTweener(ChampionNamePanel, "/ChampionNamePanel/IntroTween");
            LogicElementList.Add(IntroTween);
            ChampionNamePanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(ChampionNamePanel, "/ChampionNamePanel/OutroTween");
            LogicElementList.Add(OutroTween);
            ChampionNamePanel.Children.Add(OutroTween);
            Name = new LogicLabel(ChampionNamePanel, "/ChampionNamePanel/NameGroup/Name");
            LogicElementList.Add(Name);
            ChampionNamePanel.Children.Add(Name);
        }

        public override void Dispose()
        {

            if (mAnimations != null)
                mAnimations.Dispose();

            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(ChampionNameData data, RENSAREN.Core.Compability.Interfaces.Trigger.ITriggerableElement triggerableElement, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // The delegate captures data and triggerableElement, so each click fires the
            // TriggerCallback that was passed to this SetData call.
            mBindings.Click(Button, delegate
            {
                triggerableElement.Fire(data.TriggerCallback);
            });

            // When DisplayedText is null or empty, the label gets no text and no show or hide
            // sequence is registered, but the click binding above still applies.
            if (!string.IsNullOrEmpty(data.DisplayedText))
            {
                mBindings.BindLocalizedTextOnce(data.DisplayedText, Name.Text());

                // On show, IntroTween plays first and ShowFinished runs after it; the hide path
                // below does the same with OutroTween and HideFinished.
                mAnimations.OnShow(this)
                    .Tween(IntroTween)
                    .Do(ShowFinished);

                mAnimations.OnHide(this)
                    .Tween(OutroTween)
                    .Do(HideFinished);

            }

            // Initialization comes last so that every binding and animation registered above is in
            // place first.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
