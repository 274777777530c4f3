/*
 * Drives one loadout slot panel: it shows the item in the slot and, when a matching item is
 * selected elsewhere, reveals a button that puts that item into the slot. The constructor builds
 * the element tree, InitializeLogicClass hides the button group and records the panel depth, and
 * SetData binds the slot and the shared selection to the elements and then initializes everything.
 * Each selection change decides the button's visibility and the panel depth from three inputs:
 * availability, loadout membership and skin ownership. Skin ownership is kept in a shared
 * observable flag. A click writes the selection into the slot, clears the selection and reports
 * the change to the loadout service.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutSlotPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LoadoutSlotPanel
{
	public class LoadoutSlotPanelLogic : AParsedUserInterfaceBase, ILoadoutSlotPanel
	{
		/// <summary>
		///   Initializes a new instance of the <see cref="LoadoutSlotPanelLogic" /> class.
		/// </summary>
		/// <param name="source"> The source. </param>
		public LoadoutSlotPanelLogic(AssetBundle source)
			:
				base("UserInterface/MetaUI/Panels/LoadoutSlotPanel", source)
		{
			CreateLogicInstances();
		}

		/// <summary>
		/// Created in SetData, so it stays null if SetData is never called; Dispose checks for
		/// that.
		/// </summary>
		private AnimationRepository mAnimations;

		private ILoadoutManagmentService mLoadoutManagment;
		/// <summary>
		/// Depth the panel is raised to while the button is offered; mOriginalDepth is restored
		/// when it is not.
		/// </summary>
		private int mTargetDepth;


		private int mOriginalDepth;

		/// <summary>
		///   Gets the logic element:  /LoadoutSlotPanel/LoadoutSlotPanel
		/// </summary>
		public ILogicPanel LoadoutSlotPanel { get; private set; }

		/// <summary>
		///   Gets the logic element:  /LoadoutSlotPanel/ScaleGroup/ContentGroup
		/// </summary>
		public ILogicGameObject ContentGroup { get; private set; }

		/// <summary>
		///   Gets the logic element:  /LoadoutSlotPanel/ScaleGroup/ContentGroup/Icon
		/// </summary>
		public ILogicSimpleTexture Icon { get; private set; }

		/// <summary>
		///   Gets the logic element:  /LoadoutSlotPanel/ScaleGroup/ContentGroup/Name
		/// </summary>
		public ILogicLabel Name { get; private set; }

		/// <summary>
		///   Gets the logic element:  /LoadoutSlotPanel/ScaleGroup/EnabledGroup
		/// </summary>
		public ILogicGameObject EnabledGroup { get; private set; }

		/// <summary>
		///   Gets the logic element:  /LoadoutSlotPanel/ScaleGroup/EnabledGroup/Button
		/// </summary>
		public ILogicButton Button { get; private set; }

		/// <summary>
		///   Gets the logic element:  /LoadoutSlotPanel/IntroTween
		/// </summary>
		public ILogicTweener IntroTween { get; private set; }

		/// <summary>
		///   Gets the logic element:  /LoadoutSlotPanel/OutroTween
		/// </summary>
		public ILogicTweener OutroTween { get; private set; }


		/// <summary>
		/// Starts true so items without skins count as owned; OnCurrentSkinChanged and
		/// OnSelectedContentChanged overwrite it, and both multi-bindings in
		/// OnSelectedContentChanged read it.
		/// </summary>
		private readonly IObservableVariable<bool> mIsSkinOwned = new ObservableBool(true);
		/// <summary>
		/// Holds every binding made in SetData; nothing reacts until Initialize is called, and
		/// Dispose releases them all.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();

		/// <summary>
		///   Creates the logic instances.
		/// </summary>
		private void CreateLogicInstances()
		{
			// Each element is both listed in LogicElementList and added as a child of the root
			// panel, which is assigned to Panel instead of being listed.
			LogicElementList = new List<ILogicElement>();
			LoadoutSlotPanel = new LogicPanel(null, "/LoadoutSlotPanel/LoadoutSlotPanel");
			Panel = LoadoutSlotPanel;

			ContentGroup = new LogicGameObject(LoadoutSlotPanel, "/LoadoutSlotPanel/ScaleGroup/ContentGroup");
			LogicElementList.Add(ContentGroup);
			LoadoutSlotPanel.Children.Add(ContentGroup);
			Icon = new LogicSimpleTexture(LoadoutSlotPanel, "/LoadoutSlotPanel/ScaleGroup/ContentGroup/Icon");
			LogicElementList.Add(Icon);
			LoadoutSlotPanel.Children.Add(Icon);
			Name = new LogicLabel(LoadoutSlotPanel, "/LoadoutSlotPanel/ScaleGroup/ContentGroup/Name");
			LogicElementList.Add(Name);
			LoadoutSlotPanel.Children.Add(Name);
			EnabledGroup = new LogicGameObject(LoadoutSlotPanel, "/LoadoutSlotPanel/ScaleGroup/EnabledGroup");
			LogicElementList.Add(EnabledGroup);
			LoadoutSlotPanel.Children.Add(EnabledGroup);
			Button = new LogicButton(LoadoutSlotPanel,
			                         "/LoadoutSlotPanel/ScaleGroup/EnabledGroup/Button");
			LogicElementList.Add(Button);
			LoadoutSlotPanel.Children.Add(Button);

			IntroTween = new LogicTweener(LoadoutSlotPanel, "/LoadoutSlotPanel/IntroTween");
			LogicElementList.Add(IntroTween);
			LoadoutSlotPanel.Children.Add(IntroTween);
			OutroTween = new LogicTweener(LoadoutSlotPanel, "/LoadoutSlotPanel/OutroTween");
			LogicElementList.Add(OutroTween);
			LoadoutSlotPanel.Children.Add(OutroTween);
		}

		public override void Dispose()
		{
			if (mAnimations != null)
				mAnimations.Dispose();
			mBindings.Dispose();

			base.Dispose();
		}

		/// <summary>
		///   Creates and initializes the logic class for each logic element.
		/// </summary>
		protected override void InitializeLogicClass()
		{
			// The button group starts hidden and only shows once OnSelectedContentChanged finds a
			// fitting selection; the panel depth at this point is stored as the value to return
			// to.
			Icon.Transparency = true;
			EnabledGroup.Visible = false;
			mOriginalDepth = Panel.Depth;
			mTargetDepth = 925;
		}

		public void SetData(ILoadoutManagmentService loadoutManagment,
		                    ILoadoutSlotViewModel<IContentViewModel> slot,
		                    IObservableVariable<IContentViewModel> selectedContent,
		                    System.Type filterType,
		                    IUIContext uiContext)
		{
			mLoadoutManagment = loadoutManagment;
			// The animations run on the context's update dispatcher.
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

			// The content group is visible only while the slot holds an entry.
			mBindings.Bind(slot.Entry, Element.Visible(ContentGroup), Is<IContentViewModel>.NotNull);
			mBindings.BindHierarchicalNotNull(slot.Entry, OnContentEntryChanged);
			// filterType is captured here so only selections of the slot's type can offer the
			// button.
			mBindings.BindHierarchical(selectedContent, (c, b) => OnSelectedContentChanged(c, b, filterType));
			mBindings.Click(Button, () => OnAddToLoadout(slot, selectedContent));
			mAnimations.BindBasicShowHideAnimation(IntroTween, 0, OutroTween, .35f, this);

			// Bindings and animations are initialized only after all of them have been registered.
			mBindings.Initialize();
			mAnimations.Initialize();
		}

		private void OnSelectedContentChanged(IContentViewModel content, BindingRepository bindings, System.Type filterType)
		{
			// A null selection, or one that is not of filterType, takes the else branch, which
			// hides the button and restores the depth.
			if (content != null && filterType.IsInstanceOfType(content))
			{
				var skinnableContent = content as ISkinnableContentViewModel;
				// A skinnable item whose current skin is null counts as owned, the same as an item
				// without skins, until a skin is chosen.
				if (skinnableContent != null)
				{
					bindings.BindHierarchical(skinnableContent.CurrentSkin, OnCurrentSkinChanged);
				}
				else
				{
					mIsSkinOwned.Value = true;
				}
				// Both multi-bindings use the same condition. For example, if the item is
				// available, not all of it is in the loadout and its skin is owned, the button
				// shows and the depth becomes 925. If all of it is already in the loadout, the
				// button hides and the depth returns to mOriginalDepth.
				bindings.MultiBind(content.IsAvailableForLoadout, content.AllInLoadout, mIsSkinOwned, Element.Visible(EnabledGroup),
				                   (available, inLoadout, skinOwned) => available && !inLoadout && skinOwned);
				bindings.MultiBind(content.IsAvailableForLoadout, content.AllInLoadout, mIsSkinOwned, Element.Depth(LoadoutSlotPanel),
				                   (available, inLoadout, skinOwned) => available && !inLoadout && skinOwned ? mTargetDepth : mOriginalDepth);
			}
			else
			{
				EnabledGroup.Visible = false;
				LoadoutSlotPanel.Depth = mOriginalDepth;
			}
		}

		private void OnCurrentSkinChanged(ISkinContentViewModel skin, BindingRepository bindings)
		{
			// While a skin is chosen, the shared flag follows that skin's ownership, so an unowned
			// skin hides the button.
			if (skin != null)
				bindings.Bind(skin.IsOwned, Observable.SetValue(mIsSkinOwned));
			else
				mIsSkinOwned.Value = true;
		}

		private void OnContentEntryChanged(IContentViewModel content, BindingRepository bindings)
		{
			// Skinnable entries follow LoadoutSkin, so the icon and name update whenever the
			// slot's skin changes; other entries read their icon and name once.
			var skinnableContent = content as ISkinnableContentViewModel;
			if (skinnableContent != null)
			{
				bindings.Bind(skinnableContent.LoadoutSkin, Image.Texture(Icon),
				              (ISkinContentViewModel skin) => IconPathes.Button(skin.Icon));
				bindings.Bind(skinnableContent.LoadoutSkin, Element.Text(Name),
				              (ISkinContentViewModel skin) => LocalizationManager.Instance.TranslateText(skin.Name));
			}
			else
			{
				bindings.BindOnce(content.Icon, Image.Texture(Icon), IconPathes.Button);
				bindings.BindOnce(content.Name, Element.Text(Name), t => LocalizationManager.Instance.TranslateText(t));
			}
		}


		private void OnAddToLoadout(ILoadoutSlotViewModel<IContentViewModel> contentSlot, IObservableVariable<IContentViewModel> selectedContent)
		{
			// Both values are read before the slot and the selection are overwritten, because the
			// service calls below need the old and new ids.
			var oldContent = contentSlot.Entry.Value;
			var addedContent = selectedContent.Value;
			// addedContent is dereferenced below without a check; this relies on the button being
			// reachable only while OnSelectedContentChanged shows it for a non-null selection.
			contentSlot.Entry.Value = addedContent;
			selectedContent.Value = null;
			// When the slot held an entry, the service replaces it by id; an empty slot is filled
			// instead.
			if (oldContent != null)
				mLoadoutManagment.ReplaceItemInLoadout(oldContent.GameLogicId, addedContent.GameLogicId);
			else
				mLoadoutManagment.SetItemInLoadout(addedContent.GameLogicId);

			var skinnableContent = addedContent as ISkinnableContentViewModel;
			// The skin is sent after the item, so the item is already in the loadout when its skin
			// is set. A skinnable item without a current skin sends no skin.
			if (skinnableContent != null && skinnableContent.CurrentSkin.Value != null)
				mLoadoutManagment.SetSkinForItem(addedContent.GameLogicId, skinnableContent.CurrentSkin.Value.GameLogicId);

			// Putting an unseen item into a loadout marks it as seen.
			if (!addedContent.HasBeenSeen.Value)
				addedContent.MarkAsSeen();
		}
	}
}
