/*
 * Mirrors a content button panel from an asset bundle as logic elements and fills it from one
 * master-image content view model. The constructor builds each element from its path in the
 * panel's hierarchy, adding each one both to LogicElementList and to the root panel's Children.
 * SetData then adds click, texture, text, saturation, price and achievement-lock bindings to one
 * BindingRepository and initializes it. Dispose releases that repository before the base class's
 * own cleanup. SetData depends on the constructor having run first, because every binding targets
 * one of the elements it creates.
 */
using System.Collections.Generic;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.Interfaces.UserInterface.ContentButtonPanel;
using RENSAREN.Client.Interfaces.UserInterface;
using Dalvevio.Unity;
using Dalvevio.Unity.LocalizationManagment;

namespace RENSAREN.Client.UserInterface.ContentButtonPanel
{
	/// <summary>
	/// The element properties have private setters and are assigned in CreateLogicInstances, which
	/// the constructor calls, so none is null once construction returns.
	/// </summary>
	public class ContentButtonPanelLogic : AParsedUserInterfaceBase, IContentButtonPanel, IUserInterfaceBase, IValidProvider
	{
		/// <summary>
		/// Root of the logic tree. CreateLogicInstances also assigns it to the base class's Panel
		/// property, and every other element is created with it as parent.
		/// </summary>
		public ILogicPanel ContentButtonPanel { get; private set; }
		public ILogicGameObject ScaleGroup { get; private set; }
		public ILogicLabel Text { get; private set; }
		public ILogicLabel Title { get; private set; }
		public ILogicGameObject PriceGroup { get; private set; }
		public ILogicGameObject BadgeGroup { get; private set; }
		public ILogicLabel BadgeLabel { get; private set; }
		public ILogicSimpleTexture BadgeIcon { get; private set; }
		public ILogicGameObject NewPriceGroup { get; private set; }
		public ILogicSprite NewPriceCurrencyIcon { get; private set; }
		public ILogicLabel NewPriceLabel { get; private set; }
		public ILogicSprite NewPriceFrame { get; private set; }
		public ILogicSprite NewPriceBackground { get; private set; }
		public ILogicGameObject OldPriceGroup { get; private set; }
		public ILogicLabel OldPriceLabel { get; private set; }
		public ILogicSprite OldPriceStrikeThrough { get; private set; }
		public ILogicSprite OldPriceFrame { get; private set; }
		public ILogicSprite OldPriceBackground { get; private set; }
		public ILogicCheckbox ToggleButton { get; private set; }
		public ILogicSimpleTexture Icon { get; private set; }
		public ILogicGameObject AchievementLockGroup { get; private set; }
		public ILogicSimpleTexture AchievementLockIcon { get; private set; }
		public ILogicLabel AchievementLockText { get; private set; }

		/// <summary>
		/// Collects every binding made in SetData so that Dispose can release them together.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// Passes the panel's resource path and the asset bundle to the base class, then builds all
		/// logic elements at once.
		/// </summary>
		public ContentButtonPanelLogic(AssetBundle source) : base( "UserInterface/MetaUI/Panels/ContentButtonPanel",source)
		{
			this.CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// A new list is assigned here, so the list holds only the elements created below, in
			// creation order.
			this.LogicElementList = new List<ILogicElement>();
			// The root has a null parent, and each element path below starts at
			// /ContentButtonPanel.
			ContentButtonPanel = new LogicPanel(null, "/ContentButtonPanel/ContentButtonPanel");
			// Exposes the root through the base class's Panel property.
			this.Panel = this.ContentButtonPanel;
			// Each element follows the same three steps: create it with the root panel as parent,
			// add it to LogicElementList, and add it to the root's Children.
			ScaleGroup = new LogicGameObject(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup");
			LogicElementList.Add(ScaleGroup);
			ContentButtonPanel.Children.Add(ScaleGroup);
			Text = new LogicLabel(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/ContentGroup/Text");
			LogicElementList.Add(Text);
			ContentButtonPanel.Children.Add(Text);
			Title = new LogicLabel(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/ContentGroup/Title");
			LogicElementList.Add(Title);
			ContentButtonPanel.Children.Add(Title);
			PriceGroup = new LogicGameObject(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup");
			LogicElementList.Add(PriceGroup);
			ContentButtonPanel.Children.Add(PriceGroup);
			BadgeGroup = new LogicGameObject(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/BadgeGroup");
			LogicElementList.Add(BadgeGroup);
			ContentButtonPanel.Children.Add(BadgeGroup);
			// The logic parent is the root panel even where the path nests deeper. BadgeLabel, for
			// example, sits under BadgeGroup in its path but is still a direct child of
			// ContentButtonPanel here.
			BadgeLabel = new LogicLabel(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/BadgeGroup/BadgeLabel");
			LogicElementList.Add(BadgeLabel);
			ContentButtonPanel.Children.Add(BadgeLabel);
			BadgeIcon = new LogicSimpleTexture(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/BadgeGroup/BadgeIcon");
			LogicElementList.Add(BadgeIcon);
			ContentButtonPanel.Children.Add(BadgeIcon);
			NewPriceGroup = new LogicGameObject(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/NewPriceGroup");
			LogicElementList.Add(NewPriceGroup);
			ContentButtonPanel.Children.Add(NewPriceGroup);
			NewPriceCurrencyIcon = new LogicSprite(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/NewPriceGroup/Content/NewPriceCurrencyIcon");
			LogicElementList.Add(NewPriceCurrencyIcon);
			ContentButtonPanel.Children.Add(NewPriceCurrencyIcon);
			NewPriceLabel = new LogicLabel(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/NewPriceGroup/Content/NewPriceLabel");
			LogicElementList.Add(NewPriceLabel);
			ContentButtonPanel.Children.Add(NewPriceLabel);
			NewPriceFrame = new LogicSprite(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/NewPriceGroup/NewPriceFrame");
			LogicElementList.Add(NewPriceFrame);
			ContentButtonPanel.Children.Add(NewPriceFrame);
			NewPriceBackground = new LogicSprite(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/NewPriceGroup/NewPriceBackground");
			LogicElementList.Add(NewPriceBackground);
			ContentButtonPanel.Children.Add(NewPriceBackground);
			OldPriceGroup = new LogicGameObject(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/OldPriceGroup");
			LogicElementList.Add(OldPriceGroup);
			ContentButtonPanel.Children.Add(OldPriceGroup);
			OldPriceLabel = new LogicLabel(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/OldPriceGroup/OldPriceLabel");
			LogicElementList.Add(OldPriceLabel);
			ContentButtonPanel.Children.Add(OldPriceLabel);
			OldPriceStrikeThrough = new LogicSprite(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/OldPriceGroup/OldPriceStrikeThrough");
			LogicElementList.Add(OldPriceStrikeThrough);
			ContentButtonPanel.Children.Add(OldPriceStrikeThrough);
			OldPriceFrame = new LogicSprite(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/OldPriceGroup/OldPriceFrame");
			LogicElementList.Add(OldPriceFrame);
			ContentButtonPanel.Children.Add(OldPriceFrame);
			OldPriceBackground = new LogicSprite(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/PriceGroup/OldPriceGroup/OldPriceBackground");
			LogicElementList.Add(OldPriceBackground);
			ContentButtonPanel.Children.Add(OldPriceBackground);
			ToggleButton = new LogicCheckbox(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/ToggleButton");
			LogicElementList.Add(ToggleButton);
			ContentButtonPanel.Children.Add(ToggleButton);
			Icon = new LogicSimpleTexture(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/ToggleButton/Icon");
			LogicElementList.Add(Icon);
			ContentButtonPanel.Children.Add(Icon);
			AchievementLockGroup = new LogicGameObject(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/AchievementLockGroup");
			LogicElementList.Add(AchievementLockGroup);
			ContentButtonPanel.Children.Add(AchievementLockGroup);
			AchievementLockIcon = new LogicSimpleTexture(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/AchievementLockGroup/AchievementLockIcon");
			LogicElementList.Add(AchievementLockIcon);
			ContentButtonPanel.Children.Add(AchievementLockIcon);
			AchievementLockText = new LogicLabel(ContentButtonPanel, "/ContentButtonPanel/OffsetGroup/ScaleGroup/AchievementLockGroup/AchievementLockText");
			LogicElementList.Add(AchievementLockText);
			ContentButtonPanel.Children.Add(AchievementLockText);

		}


		/// <summary>
		/// Releases the bindings first, then runs the base class's disposal.
		/// </summary>
		public override void Dispose()
		{
			mBindings.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// Left empty because the elements are built in the constructor and the data bindings are
		/// set up in SetData.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}

		/// <summary>
		/// Binds one content item to the panel. Clicking ToggleButton writes this view model into
		/// selectedContent, so several panels sharing one observable variable act as a single
		/// selection. uiContext supplies only the config passed to the shop price helpers.
		/// </summary>
		public void SetData(IMasterImageContentViewModel masterImageContentViewModel, IObservableVariable<IContentViewModel> selectedContent, IUIContext uiContext)
		{
			this.mMasterImage = masterImageContentViewModel;

			// toggle
			mBindings.Click(ToggleButton, () => selectedContent.Value = masterImageContentViewModel);
			// The icon texture is bound once and is not tracked for later changes.
			mBindings.BindOnce(masterImageContentViewModel.Icon, Image.Texture(Icon));

			// texts
			mBindings.BindOnce<string,string>(masterImageContentViewModel.Name, Element.Text(Title), (v) => LocalizationManager.Instance.TranslateText(v, new object[0]));
			// Title shows Name and Text shows Description. Both values go through
			// LocalizationManager.TranslateText with an empty argument array, so no format
			// arguments are supplied.
			mBindings.BindOnce<string,string>(masterImageContentViewModel.Description, Element.Text(Text), (v) => LocalizationManager.Instance.TranslateText(v, new object[0]));

			// hide price 
			mBindings.BindOnce(false, Element.Enabled(PriceGroup));

			// state ownership
			if (masterImageContentViewModel.ShopData == null)
				mBindings.Bind(masterImageContentViewModel.IsOwned, Image.SaturationToBool(Icon));
			else
			{
				// Saturation is true when owned and otherwise follows RequirementsFullfilled. For
				// example, owned false with fulfilled false gives false, and owned true gives true
				// whatever the requirements state. Without ShopData, the saturation follows
				// IsOwned alone. PriceGroup was already disabled once above, and only the discount
				// branch below binds it again.
				mBindings.MultiBind(masterImageContentViewModel.IsOwned, masterImageContentViewModel.ShopData.RequirementsFullfilled, Image.SaturationToBool(Icon), (owned, fulFilled) => owned ? true : fulFilled);

				// check for discount
				if (masterImageContentViewModel.ShopData.SoftCurrencyOriginalPrice > 0 || masterImageContentViewModel.ShopData.HardCurrencyOriginalPrice > 0)
				{
					// Entered when either original price is above zero. The price group is shown
					// only while the requirements are fulfilled and the item is not owned; owned
					// true hides it in every case. If both original prices are zero, the price
					// group keeps the disabled state set earlier.
					mBindings.MultiBind(masterImageContentViewModel.IsOwned, masterImageContentViewModel.ShopData.RequirementsFullfilled, Element.Enabled(PriceGroup), (owned, fulFilled) => fulFilled && !owned);

					// check soft currency
					if (masterImageContentViewModel.ShopData.SoftCurrencyOriginalPrice > 0)
						mBindings.BindSoftCurrencyShopInfo(masterImageContentViewModel.ShopData, PriceGroup, NewPriceLabel, NewPriceBackground, NewPriceFrame,
							NewPriceCurrencyIcon, OldPriceGroup, OldPriceLabel, BadgeIcon, BadgeLabel, masterImageContentViewModel.IsOwned, uiContext.Config);

					// check hard currency
					if (masterImageContentViewModel.ShopData.HardCurrencyOriginalPrice > 0)
						mBindings.BindHardCurrencyShopInfo(masterImageContentViewModel.ShopData, PriceGroup, NewPriceLabel, NewPriceBackground, NewPriceFrame,
							NewPriceCurrencyIcon, OldPriceGroup, OldPriceLabel, BadgeIcon, BadgeLabel, masterImageContentViewModel.IsOwned, uiContext.Config);
				}
			}

			// achievement
			mBindings.BindAchievementLockInfo(masterImageContentViewModel, AchievementLockIcon, AchievementLockText, AchievementLockGroup);

			// Runs after every binding has been added, including the achievement-lock ones.
			mBindings.Initialize();
		}


		/// <summary>
		/// Set only in SetData and null until SetData is called.
		/// </summary>
		private IMasterImageContentViewModel mMasterImage;


	}
}
