/*
 * Drives a generated achievement popup panel: the constructor builds logic elements for an icon, a
 * button, two labels and eight tweeners, and hangs each of them under one root panel. SetData must
 * then be called with a view model, an update dispatcher and a close callback. It creates the
 * animation repository, binds the title and icon once, and for meta achievements also wires the
 * button and show/hide animation sequences. Both repositories are initialized only at the end of
 * SetData. Dispose releases the animations (if SetData ran) and the bindings before the base
 * class.
 */
#pragma warning disable
namespace RENSAREN.Client.UserInterface.MetaAchievementWindowPanel
{
	using Animations;
	using Dalvevio.Unity.AudioController;
	using Dalvevio.Unity.Audio;
	using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
	using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
	using Dalvevio.Unity.LocalizationManagment;
	using Dalvevio.Unity.NGUI.DataBinding;
	using RENSAREN.Client.Interfaces.UserInterface.MetaAchievementWindowPanel;
	using RENSAREN.Client.Interfaces.ViewModels;
	using RENSAREN.Client.UserInterface.Utilities;
	using RENSAREN.Core.Compability.Interfaces.Timing;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

/// <summary>
/// LogicClass for generated user interface
/// </summary>
	public partial class MetaAchievementWindowPanelLogic : AParsedUserInterfaceBase, IMetaAchievementWindowPanel
	{
		/// <summary>
		/// Holds the one-shot bindings and click handlers registered in SetData; it is created
		/// eagerly, so Dispose can always call it.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// Stays null until SetData, because it needs the update dispatcher passed there; Dispose
		/// checks for null for that reason.
		/// </summary>
		private AnimationRepository mAnimations;

		/// <summary>
		/// Root panel of the window; it has no parent and is also handed to the base class as
		/// Panel.
		/// </summary>
		private ILogicPanel _MetaAchievementWindowPanel;

		public ILogicPanel MetaAchievementWindowPanel
		{
			get => _MetaAchievementWindowPanel; 
			private set { _MetaAchievementWindowPanel = value; }
		} 

		private ILogicSimpleTexture _AchievementIcon;

		public ILogicSimpleTexture AchievementIcon
		{
			get => _AchievementIcon; 
			private set { _AchievementIcon = value; }
		} 

		private ILogicImageButton _Button;

		public ILogicImageButton Button
		{
			get => _Button; 
			private set { _Button = value; }
		} 

		private ILogicLabel _Title;

		public ILogicLabel Title
		{
			get => _Title; 
			private set { _Title = value; }
		} 

		private ILogicLabel _Name;

		public ILogicLabel Name
		{
			get => _Name; 
			private set { _Name = value; }
		} 

		/// <summary>
		/// The tweeners come in intro/outro pairs for the icon, background, rays and content; the
		/// intros run together on show and the outros on hide, but only for meta achievements.
		/// </summary>
		private ILogicTweener _AchievementIconIntroTween;

		public ILogicTweener AchievementIconIntroTween
		{
			get => _AchievementIconIntroTween; 
			private set { _AchievementIconIntroTween = value; }
		} 

		private ILogicTweener _AchievementIconOutroTween;

		public ILogicTweener AchievementIconOutroTween
		{
			get => _AchievementIconOutroTween; 
			private set { _AchievementIconOutroTween = value; }
		} 

		private ILogicTweener _BackgroundIntroTween;

		public ILogicTweener BackgroundIntroTween
		{
			get => _BackgroundIntroTween; 
			private set { _BackgroundIntroTween = value; }
		} 

		private ILogicTweener _BackgroundOutroTween;

		public ILogicTweener BackgroundOutroTween
		{
			get => _BackgroundOutroTween; 
			private set { _BackgroundOutroTween = value; }
		} 

		private ILogicTweener _RaysIntroTween;

		public ILogicTweener RaysIntroTween
		{
			get => _RaysIntroTween; 
			private set { _RaysIntroTween = value; }
		} 

		private ILogicTweener _RaysOutroTween;

		public ILogicTweener RaysOutroTween
		{
			get => _RaysOutroTween; 
			private set { _RaysOutroTween = value; }
		} 

		private ILogicTweener _ContentIntroTween;

		public ILogicTweener ContentIntroTween
		{
			get => _ContentIntroTween; 
			private set { _ContentIntroTween = value; }
		} 

		private ILogicTweener _ContentOutroTween;

		public ILogicTweener ContentOutroTween
		{
			get => _ContentOutroTween; 
			private set { _ContentOutroTween = value; }
		} 

		/// <summary>
		/// Constructor of MetaAchievementWindowPanelLogic
		/// </summary>
		/// <param name="source">Source file as AssetBundle</param>
		public MetaAchievementWindowPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/MetaAchievementWindowPanel", source)
		{
			// The elements are built in the constructor so they exist before SetData binds
			// anything to them.
			CreateLogicInstances();
		}

		/// <summary>
		/// Create all instances of all logic elements
		/// </summary>
		private void CreateLogicInstances()
		{
			// Gets every element created below; the root panel is not added here.
			LogicElementList = new List<ILogicElement>();

			MetaAchievementWindowPanel = new LogicPanel(null, "/MetaAchievementWindowPanel/MetaAchievementWindowPanel");
			// Passes the root panel to the base class through its Panel property.
			Panel = MetaAchievementWindowPanel;

			// Each element below is added both to LogicElementList and to the root panel's
			// Children; a new element needs both lines.
			AchievementIcon = new LogicSimpleTexture(MetaAchievementWindowPanel, "/MetaAchievementWindowPanel/AchievementIcon");
			LogicElementList.Add(AchievementIcon);
			MetaAchievementWindowPanel.Children.Add(AchievementIcon);

			Button = new LogicImageButton(MetaAchievementWindowPanel, "/MetaAchievementWindowPanel/BackGroundGroup/Button");
			LogicElementList.Add(Button);
			MetaAchievementWindowPanel.Children.Add(Button);

			Title = new LogicLabel(MetaAchievementWindowPanel, "/MetaAchievementWindowPanel/ContentGroup/Title");
			LogicElementList.Add(Title);
			MetaAchievementWindowPanel.Children.Add(Title);

			Name = new LogicLabel(MetaAchievementWindowPanel, "/MetaAchievementWindowPanel/ContentGroup/Name");
			LogicElementList.Add(Name);
			MetaAchievementWindowPanel.Children.Add(Name);

			// Tweeners are registered exactly like the visible elements, so the animation
			// sequences can reach them as children of the root panel.
			AchievementIconIntroTween = new LogicTweener(MetaAchievementWindowPanel, "/MetaAchievementWindowPanel/AchievementIconIntroTween");
			LogicElementList.Add(AchievementIconIntroTween);
			MetaAchievementWindowPanel.Children.Add(AchievementIconIntroTween);

			AchievementIconOutroTween = new LogicTweener(MetaAchievementWindowPanel, "/MetaAchievementWindowPanel/AchievementIconOutroTween");
			LogicElementList.Add(AchievementIconOutroTween);
			MetaAchievementWindowPanel.Children.Add(AchievementIconOutroTween);

			BackgroundIntroTween = new LogicTweener(MetaAchievementWindowPanel, "/MetaAchievementWindowPanel/BackgroundIntroTween");
			LogicElementList.Add(BackgroundIntroTween);
			MetaAchievementWindowPanel.Children.Add(BackgroundIntroTween);

			BackgroundOutroTween = new LogicTweener(MetaAchievementWindowPanel, "/MetaAchievementWindowPanel/BackgroundOutroTween");
			LogicElementList.Add(BackgroundOutroTween);
			MetaAchievementWindowPanel.Children.Add(BackgroundOutroTween);

			RaysIntroTween = new LogicTweener(MetaAchievementWindowPanel, "/MetaAchievementWindowPanel/RaysIntroTween");
			LogicElementList.Add(RaysIntroTween);
			MetaAchievementWindowPanel.Children.Add(RaysIntroTween);

			RaysOutroTween = new LogicTweener(MetaAchievementWindowPanel, "/MetaAchievementWindowPanel/RaysOutroTween");
			LogicElementList.Add(RaysOutroTween);
			MetaAchievementWindowPanel.Children.Add(RaysOutroTween);

			ContentIntroTween = new LogicTweener(MetaAchievementWindowPanel, "/MetaAchievementWindowPanel/ContentIntroTween");
			LogicElementList.Add(ContentIntroTween);
			MetaAchievementWindowPanel.Children.Add(ContentIntroTween);

			ContentOutroTween = new LogicTweener(MetaAchievementWindowPanel, "/MetaAchievementWindowPanel/ContentOutroTween");
			LogicElementList.Add(ContentOutroTween);
			MetaAchievementWindowPanel.Children.Add(ContentOutroTween);
		}


		public override void Dispose()
		{
			// The null check covers a window disposed before SetData ever ran, when no animation
			// repository exists.
			mAnimations?.Dispose();
			mBindings.Dispose();

			// The base class is disposed last, after the repositories that refer to this panel's
			// elements.
			base.Dispose();
		}

		/// <summary>
		/// Will get called during initialization.
		/// </summary>
		protected override void InitializeLogicClass()
		{

		}

		/// <summary>
		/// Provides data for this UI
		/// </summary>
		public void SetData(IAchievementPopupViewModel achievementPopupViewModel, IUpdateDispatcher updateDispatcher, Action closeWindow)
		{
			// A new repository is built on each call and tied to the dispatcher passed in, which
			// drives the tweens.
			mAnimations = new AnimationRepository(updateDispatcher);

			// For example, a view model with IsMetaAchievement true gets a clickable close button
			// and animations; one with false only gets its title and icon.
			if (achievementPopupViewModel.IsMetaAchievement)
				MetaAchievementSetData(achievementPopupViewModel, closeWindow);
			else
				AchievementSetData(achievementPopupViewModel);

			// Runs after the branch, so initialization covers every binding and sequence that
			// branch registered, bindings before animations.
			mBindings.Initialize();
			mAnimations.Initialize();
		}

		private void MetaAchievementSetData(IAchievementPopupViewModel achievement, Action closeWindow)
		{
			// The view model's Title is passed through the LocalizationManager translation, and
			// the result becomes the text of the Name label.
			mBindings.BindOnce(achievement.Title, Element.Text(Name), t => LocalizationManager.Instance.TranslateText(t));
			// The icon texture is loaded from the view model's IconTexturePath.
			mBindings.BindOnce(achievement.IconTexturePath, Image.Texture(AchievementIcon));
			// A click on the button invokes the caller's closeWindow action; only this branch
			// wires the button.
			mBindings.Click(Button, closeWindow);

			// The sequences are registered only here, after the bindings, so a plain achievement
			// has no show or hide animation.
			BindAnimations();
		}

		/// <summary>
		/// A plain achievement only shows its title and icon; it gets no close click and no
		/// animations.
		/// </summary>
		private void AchievementSetData(IAchievementPopupViewModel achievement)
		{
			// Same title translation and icon binding as in the meta branch, without the button
			// and animations.
			mBindings.BindOnce(achievement.Title, Element.Text(Name), t => LocalizationManager.Instance.TranslateText(t));
			mBindings.BindOnce(achievement.IconTexturePath, Image.Texture(AchievementIcon));
		}

		/// <summary>
		/// Registers one sequence for showing and one for hiding the panel; each first plays a
		/// sound, then runs four tweens in parallel, then calls back into the base class.
		/// </summary>
		private void BindAnimations()
		{
			// On show, the unlock sound plays on the user interface channel with a ducker on the
			// effects channel. The four intro tweens then run in parallel, and ShowFinished
			// follows.
			mAnimations.OnShow(this)
				.Do(() => SoundManager.PlaySound("Sound/UI/Item_unlocked_0001", new AudioMixer(AudioChannel.ChannelType.UserInterface)
				{
					ChannelDucker = new AudioChannelDucker(AudioChannel.ChannelType.Effects, 0.2f, 0.2f, 0.1f)
				}))
				.Parallel(
					c => c.Tween(AchievementIconIntroTween),
					c => c.Tween(BackgroundIntroTween),
					c => c.Tween(ContentIntroTween),
					c => c.Tween(RaysIntroTween)
				).Do(ShowFinished);

			// On hide, the hide sound plays on the user interface channel with no ducker. The four
			// outro tweens then run in parallel, and HideFinished follows.
			mAnimations.OnHide(this)
				.Do(() => SoundManager.PlaySound("Sound/UI/Hide_Items_0000", AudioChannel.ChannelType.UserInterface))
				.Parallel(
					c => c.Tween(AchievementIconOutroTween),
					c => c.Tween(BackgroundOutroTween),
					c => c.Tween(ContentOutroTween),
					c => c.Tween(RaysOutroTween)
				).Do(HideFinished);
		}
	}
}
#pragma warning restore
