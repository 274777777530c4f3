/*
 * Builds a small panel with a root, two tweeners, a sprite and a label, then ties them to a daily
 * quest slot. The constructor only creates the element tree. SetData binds the localized title,
 * the show/hide animation and the sprite color to the slot's achievement and a claiming flag, and
 * then initializes the bindings and animations. Dispose releases the animations, then the
 * bindings, then the base.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.DailyQuestEntryTitlePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;
using static RENSAREN.Client.UserInterface.Utilities.Element;
using static RENSAREN.Client.UserInterface.Utilities.Helper;
using static RENSAREN.Client.UserInterface.Utilities.Is<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression.IAchievementViewModel>;

namespace RENSAREN.Client.UserInterface.DailyQuestEntryTitlePanel
{
	/// <summary>
	/// Logic class for the user interface DailyQuestEntryTitlePanel.
	/// </summary>
	public class DailyQuestEntryTitlePanelLogic : AParsedUserInterfaceBase, IDailyQuestEntryTitlePanel
	{
		/// <summary>
		/// Bindings exist from construction, but animations stay null until SetData runs, which is
		/// why Dispose uses a null-conditional call for them.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		private AnimationRepository mAnimations;

		/// <summary>
		/// Root element representing the user interface DailyQuestEntryTitlePanel.
		/// </summary>
		public ILogicPanel DailyQuestEntryTitlePanel { get; private set; }

		/// <summary>
		/// Logic representing the animation "IntroTween".
		/// </summary>
		public ILogicTweener IntroTween { get; private set; }

		/// <summary>
		/// Logic representing the animation "OutroTween".
		/// </summary>
		public ILogicTweener OutroTween { get; private set; }

		/// <summary>
		/// Logic object of type Sprite with name TopElement.
		/// </summary>
		public ILogicSprite TopElement { get; private set; }

		/// <summary>
		/// Represents the Title
		/// </summary>
		public ILogicLabel Title { get; private set; }

		/// <summary>
		/// Initializes a new instance of the DailyQuestEntryTitlePanelLogic class.
		/// </summary>
		public DailyQuestEntryTitlePanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/DailyQuestEntryTitlePanel", source)
		{
			// Construct the logic objects to a tree structure
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();

			// The root has no parent and becomes Panel but is not added to LogicElementList. Each
			// child below gets the root as parent and is added to both the flat list and the
			// root's Children.
			DailyQuestEntryTitlePanel = new LogicPanel(null, "/DailyQuestEntryTitlePanel/DailyQuestEntryTitlePanel");
			Panel = DailyQuestEntryTitlePanel;

			IntroTween = new LogicTweener(DailyQuestEntryTitlePanel, "/DailyQuestEntryTitlePanel/IntroTween");
			LogicElementList.Add(IntroTween);
			DailyQuestEntryTitlePanel.Children.Add(IntroTween);

			OutroTween = new LogicTweener(DailyQuestEntryTitlePanel, "/DailyQuestEntryTitlePanel/OutroTween");
			LogicElementList.Add(OutroTween);
			DailyQuestEntryTitlePanel.Children.Add(OutroTween);

			TopElement = new LogicSprite(DailyQuestEntryTitlePanel, "/DailyQuestEntryTitlePanel/TopElement");
			LogicElementList.Add(TopElement);
			DailyQuestEntryTitlePanel.Children.Add(TopElement);

			Title = new LogicLabel(DailyQuestEntryTitlePanel, "/DailyQuestEntryTitlePanel/Title");
			LogicElementList.Add(Title);
			DailyQuestEntryTitlePanel.Children.Add(Title);
		}

		/// <summary>
		/// Animations and bindings are released before base.Dispose.
		/// </summary>
		public override void Dispose()
		{
			mAnimations?.Dispose();
			mBindings.Dispose();

			base.Dispose();
		}

		protected override void InitializeLogicClass()
		{
			// Empty
		}

		public void SetData(IDailyQuestSlotViewModel slot, IObservableValue<bool> isClaiming, float offset, IUIContext uiContext)
		{
			// Both colors are read from the config on each SetData call and captured by the
			// trigger lambdas below.
			var disabledColor = uiContext.Config.ButtonDisabledColor.ToUnity();
			var enabledColor = uiContext.Config.DailyQuestEntryTitleColor.ToUnity();
			// The animation repository is created here from the context's update dispatcher, so it
			// exists only after SetData.
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

			// The title text is resolved once, with the slot's Index passed to the localized
			// string.
			mBindings.BindLocalizedTextOnce(@"DailyQuestEntryTitlePanel_TitleText", Element.Text(Title), slot.Index);

			// The outro offset is 0.25 larger than the intro offset; for example, an offset of 0.5
			// gives 0.5 for IntroTween and 0.75 for OutroTween.
			mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Window_Head_0000", "Sound/UI/Hide_Window_Head_0000",
				IntroTween, offset, OutroTween, offset + 0.25f, this);
			// This reads the current achievement once, at bind time, and picks between the
			// disabled and enabled colors on whether it is null. Later changes reach the sprite
			// only through the triggers below.
			mBindings.BindOnce(slot.CurrentAchievement.Value == null,
				Element.Color(TopElement).Alternate(disabledColor, enabledColor));

			// When isClaiming becomes true, the panel waits 0.25, plays the outro, and switches
			// the sprite to the disabled color while hidden. It then waits another 0.25 and plays
			// the intro again.
			mAnimations.TriggerOn(isClaiming, c => c)
				.Wait(0.25f)
				.Tween(OutroTween)
				.Do(() => TopElement.Color = disabledColor)
				.Wait(0.25f)
				.Tween(IntroTween);

			// The same hide, recolor and show sequence runs when the slot's achievement becomes
			// non-null, this time restoring the enabled color.
			mAnimations.TriggerOn(slot.CurrentAchievement, NotNullPredicate)
				.Wait(0.25f)
				.Tween(OutroTween)
				.Do(() => TopElement.Color = enabledColor)
				.Wait(0.25f)
				.Tween(IntroTween);

			// Both repositories are initialized only after all bindings and triggers have been
			// registered on them.
			mBindings.Initialize();
			mAnimations.Initialize();
		}
	}
}
