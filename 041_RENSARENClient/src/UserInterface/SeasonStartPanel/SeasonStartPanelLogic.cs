/*
 * Shows a countdown panel until the next league season starts, driven by an ILeagueViewModel and
 * an IUIContext passed to SetData. SetData hides the panel and binds the view model's
 * IsValidSeason flag. While the season is not valid, the panel is registered with the context's
 * update dispatcher, so Update runs each tick and recomputes the remaining time and the label
 * text. When the flag turns valid, the panel hides and unregisters. Dispose unregisters it and
 * releases the bindings before the base cleanup.
 */
namespace RENSAREN.Client.UserInterface.SeasonStartPanel
{
    using System;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.LocalizationManagment;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Client.Interfaces.UserInterface;
    using Client.Interfaces.ViewModels.MetaUI.Leagues;
    using Client.UserInterface;
    using global::UnityEngine;
    using global::RENSAREN.Core.Compability.Interfaces.Time;
    using global::RENSAREN.Core.Compability.Interfaces.Timing;
    using global::RENSAREN.Core.Compability.Time;
    using global::RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
    using Client.Interfaces.UserInterface.SeasonStartPanel;

    public class SeasonStartPanelLogic : AParsedUserInterfaceBase, ISeasonStartPanel, IUpdatableSystem
    {
        private readonly BindingRepository mBindings = new BindingRepository();

        private IUIContext mUiContext = null;

        private ILeagueViewModel mViewModel = null;

        public ILogicPanel SeasonStartPanel { get; private set; }

        public ILogicSprite Background { get; private set; }

        public ILogicSprite Border { get; private set; }

        public ILogicLabel Text { get; private set; }

        /// <summary>
        /// Element objects are built in the constructor, so the element properties are set as soon
        /// as construction returns.
        /// </summary>
        public SeasonStartPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/SeasonStartPanel", source)
        {
            this.CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            this.LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            // The root panel has no parent, and it is stored in Panel so that the base class's
            // visibility and Show act on it.
            this.SeasonStartPanel = new LogicPanel(null, "/SeasonStartPanel/SeasonStartPanel"); 
            this.Panel = this.SeasonStartPanel;

            this.Background = new LogicSprite(this.SeasonStartPanel, "/SeasonStartPanel/Background");
            this.LogicElementList.Add(this.Background);
            this.SeasonStartPanel.Children.Add(this.Background);

            this.Border = new LogicSprite(this.SeasonStartPanel, "/SeasonStartPanel/Border");
            this.LogicElementList.Add(this.Border);
            this.SeasonStartPanel.Children.Add(this.Border);

            this.Text = new LogicLabel(this.SeasonStartPanel, "/SeasonStartPanel/Text");
            this.LogicElementList.Add(this.Text);
            this.SeasonStartPanel.Children.Add(this.Text);
        }

        public override void Dispose()
        {
            // Guards the case where Dispose runs before SetData has stored a context.
            if(this.mUiContext != null)
            {
                this.mUiContext.UpdateDispatcher.Unregister(this);
            }

            this.mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(ILeagueViewModel viewModel, IUIContext uiContext)
        {
            this.mViewModel = viewModel;
            this.mUiContext = uiContext;

            // Forces the panel hidden once at setup, before the season state decides anything.
            this.mBindings.BindOnce(false, Utilities.Panel.Visible(this));
            // The context is stored above this line because the handler uses its update
            // dispatcher.
            this.mBindings.Bind(this.mViewModel.IsValidSeason, this.OnSeasonValidChanged);
        }

        /// <summary>
        /// A valid season means no countdown is needed, so per-tick updates stop. An invalid season
        /// starts them so that Update can show the wait time.
        /// </summary>
        private void OnSeasonValidChanged(bool valid)
        {
            if(valid)
            {
                this.Visible = false;
                this.mUiContext.UpdateDispatcher.Unregister(this);
            }
            else
            {
                this.mUiContext.UpdateDispatcher.Register(this);
            }
        }

        public void Update(IDeltaTime delta)
        {
            // Hides the panel while a season is running, or when no upcoming season is known.
            if (this.mViewModel.CurrentSeason != null || this.mViewModel.NextSeason == null)
            {
                this.Visible = false;
                return;
            }

            // For example, a start of 10:00:30 UTC read at 10:00:00 gives a delta of 30 seconds.
            var timeDelta = this.mViewModel.NextSeason != null ? this.mViewModel.NextSeason.StartDate - ATimeProvider.Current.UtcNow : TimeSpan.Zero;

            // Anything under one second hides the panel, including a start time already past,
            // which gives a negative delta.
            if (timeDelta.TotalSeconds < 1)
            {
                this.Visible = false;
                return;
            }

            this.Visible = true;

            // The format key receives the translated season name and the remaining TimeSpan as its
            // arguments.
            this.Text.Text = LocalizationManager.Instance.TranslateText("LeagueLauncherScreen_Header_SeasonInactiveDuration", LocalizationManager.Instance.TranslateText(this.mViewModel.NextSeason.Name), timeDelta);
        }

        public override void Show()
        {
            base.Show();
            // Refreshes immediately with a zero delta so the text is right before the first
            // dispatcher tick. This needs SetData to have run, because Update reads the view
            // model.
            this.Update(new DeltaTime(0f, 0f));
        }
    }
}
