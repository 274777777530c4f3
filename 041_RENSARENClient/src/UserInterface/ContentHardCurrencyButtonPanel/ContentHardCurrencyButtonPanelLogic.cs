/*
 * Builds and fills a panel with a single button for one hard-currency package. The constructor
 * loads the panel layout from the asset bundle and creates typed logic elements for its widgets.
 * InitializeLogicClass hides the optional cost title and bonus group. SetData then binds the
 * package's price, gained amount, icon, colours and bonus text into those widgets, wires the
 * button to the package's Buy action and calls Initialize on the bindings. The bindings live in
 * one repository, which Dispose releases before the base class tears down the panel.
 */
using System;

using RENSAREN.Client.Interfaces.UserInterface.ContentHardCurrencyButtonPanel;
using RENSAREN.Client.UserInterface.Utilities;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.LocalizationManagment;

using UnityEngine;

using Color = RENSAREN.Client.UserInterface.Utilities.ColorExtensions;

namespace RENSAREN.Client.UserInterface.ContentHardCurrencyButtonPanel
{
    public class ContentHardCurrencyButtonPanelLogic : AParsedUserInterfaceBase, IContentHardCurrencyButtonPanel
    {
        #region Constructor

        /// <summary>
        /// The string passed to the base constructor is the layout's resource path inside the given
        /// asset bundle. CreateLogicInstances runs after the base constructor, so every element
        /// property exists before anything else on this object can use it.
        /// </summary>
        public ContentHardCurrencyButtonPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ContentHardCurrencyButtonPanel", source)
        {
            CreateLogicInstances();
        }

        #endregion

        #region Logic Element Instances

        public ILogicPanel ContentHardCurrencyButtonPanel { get; private set; }
        public ILogicSprite Background { get; private set; }
        public ILogicLabel Cost { get; private set; }
        public ILogicLabel CostTitle { get; private set; }
        public ILogicSprite CostTitleBackground { get; private set; }
        public ILogicButton Button { get; private set; }
        public ILogicSimpleTexture Icon { get; private set; }
        public ILogicGameObject BonusGroup { get; private set; }
        public ILogicLabel Bonus { get; private set; }
        public ILogicSimpleTexture BonusTexture { get; private set; }




        #endregion

        #region Auto generated CreateLogicInstances

        /// <summary>
        /// The root panel has a null parent and is stored in the base Panel property. Every other
        /// element is created with the root as its parent, added to LogicElementList and added to
        /// the root's Children. Children stays a flat list even where the widget path is nested, as
        /// with CostTitleBackground under CostTitle or Icon under Button.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            ContentHardCurrencyButtonPanel = new LogicPanel(null, "/ContentHardCurrencyButtonPanel/ContentHardCurrencyButtonPanel");
            Panel = ContentHardCurrencyButtonPanel;

            Background = new LogicSprite(ContentHardCurrencyButtonPanel, "/ContentHardCurrencyButtonPanel/CostGroup/Background");
            LogicElementList.Add(Background);
            ContentHardCurrencyButtonPanel.Children.Add(Background);

            Cost = new LogicLabel(ContentHardCurrencyButtonPanel, "/ContentHardCurrencyButtonPanel/CostGroup/Cost");
            LogicElementList.Add(Cost);
            ContentHardCurrencyButtonPanel.Children.Add(Cost);

            CostTitle = new LogicLabel(ContentHardCurrencyButtonPanel, "/ContentHardCurrencyButtonPanel/CostGroup/CostTitle");
            LogicElementList.Add(CostTitle);
            ContentHardCurrencyButtonPanel.Children.Add(CostTitle);

            CostTitleBackground = new LogicSprite(ContentHardCurrencyButtonPanel, "/ContentHardCurrencyButtonPanel/CostGroup/CostTitle/CostTitleBackground");
            LogicElementList.Add(CostTitleBackground);
            ContentHardCurrencyButtonPanel.Children.Add(CostTitleBackground);

            Button = new LogicButton(ContentHardCurrencyButtonPanel, "/ContentHardCurrencyButtonPanel/ButtonGroup/ScaleGroup/Button");
            LogicElementList.Add(Button);
            ContentHardCurrencyButtonPanel.Children.Add(Button);

            Icon = new LogicSimpleTexture(ContentHardCurrencyButtonPanel, "/ContentHardCurrencyButtonPanel/ButtonGroup/ScaleGroup/Button/Icon");
            LogicElementList.Add(Icon);
            ContentHardCurrencyButtonPanel.Children.Add(Icon);

            BonusGroup = new LogicGameObject(ContentHardCurrencyButtonPanel, "/ContentHardCurrencyButtonPanel/BonusGroup");
            LogicElementList.Add(BonusGroup);
            ContentHardCurrencyButtonPanel.Children.Add(BonusGroup);

            Bonus = new LogicLabel(ContentHardCurrencyButtonPanel, "/ContentHardCurrencyButtonPanel/BonusGroup/Bonus");
            LogicElementList.Add(Bonus);
            ContentHardCurrencyButtonPanel.Children.Add(Bonus);

            BonusTexture = new LogicSimpleTexture(ContentHardCurrencyButtonPanel, "/ContentHardCurrencyButtonPanel/BonusGroup/BonusTexture");
            LogicElementList.Add(BonusTexture);
            ContentHardCurrencyButtonPanel.Children.Add(BonusTexture);

        }
        #endregion

        /// <summary>
        /// Holds every binding made in SetData, so a single Dispose call releases all of them.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        #region IDisposable

        public override void Dispose()
        {
            // Bindings are released before base.Dispose tears down the elements they write to.
            mBindings.Dispose();
            base.Dispose();
        }

        #endregion

        protected override void InitializeLogicClass()
        {
            // Both start hidden. SetData shows the cost title only when the package has a price
            // display string, and binds the bonus group's visibility to the bonus text.
            BonusGroup.Visible = false;
            CostTitle.Visible = false;
        }

        public void SetData(Interfaces.ViewModels.MetaUI.HardCurrency.IHardCurrencyPackageViewModel package)
        {
            // The button stays disabled until all bindings and the Buy click handler are
            // registered and initialized. It is enabled again at the end of this method.
            Button.IsEnabled = false;

            // When the string is null or empty, CostTitle keeps the hidden state set in
            // InitializeLogicClass.
            if (!string.IsNullOrEmpty(package.PriceDisplayString))
            {
                RENSAREN.Core.Compability.Logging.Logger.Info("package.PriceDisplayString: {0}", package.PriceDisplayString);

                mBindings.BindOnce(
                    LocalizationManager.Instance.TranslateText(package.PriceDisplayString),
					CostTitle.Text());
				CostTitle.Visible = true;
			}

			mBindings.BindOnce(package.Price, Cost.Text());

			// The gained amount is passed as a format argument to a localization key, not shown as
			// a raw number.
			mBindings.BindOnce(package.GainedHardCurrency,
                               Button.Text(),
                               (int g) => LocalizationManager.Instance.TranslateText("ContentHardCurrencyButtonPanel_HardCurrency", g));

            mBindings.BindOnce(package.Icon, Icon.Texture());

            // The same colour goes to the normal, hover and pressed states, so the button keeps
            // one colour while the pointer is over it or pressing it.
            mBindings.BindOnce(package.ButtonColor.ToUnity(), Button.NormalColor());
            mBindings.BindOnce(package.ButtonColor.ToUnity(), Button.HoverColor());
            mBindings.BindOnce(package.ButtonColor.ToUnity(), Button.PressedColor());

            // The cost background and the cost title background share the package's label colour.
            mBindings.BindOnce(package.LabelColor.ToUnity(), Background.Color());
            mBindings.BindOnce(package.LabelColor.ToUnity(), CostTitleBackground.Color());

            mBindings.BindOnce(package.BonusValueString,
                               Bonus.Text(),
                               (string b) => LocalizationManager.Instance.TranslateText("ContentHardCurrencyButtonPanel_BonusValue", b));

            // The bonus group is visible only when the bonus text is non-empty. For example, an
            // empty string hides the group, while any other value shows it with the translated
            // bonus label.
            mBindings.BindOnce(package.BonusValueString,
                               BonusGroup.Visible(),
                               (string b) => !String.IsNullOrEmpty(b));

			mBindings.Click(Button, package.Buy);

            // Called once, after every binding and the click handler are registered.
            mBindings.Initialize();

            Button.IsEnabled = true;
            // Called after the icon texture binding has been initialized.
            Icon.MakePixelPerfect();

        }
    }
}
