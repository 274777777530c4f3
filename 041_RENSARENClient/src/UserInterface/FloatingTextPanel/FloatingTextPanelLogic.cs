/*
 * Builds the logic-side wrappers for a floating combat text panel and plays one short animation
 * for each text it shows. The constructor creates every sprite, label and tweener for the panel's
 * asset path and registers each one both in LogicElementList and as a child of the root panel.
 * InitializeLogicClass gathers the three damage path tweeners into an array, and SetData's Damage
 * case indexes that array, so it must have run first. SetData then resets the backgrounds, turns
 * on the ones for the text's style, and builds a tween chain that ends with a fade and Hide.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;

using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

using Dalvevio.Unity.NGUI.DataBinding;

using Attribute = System.Attribute;

using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.FloatingTextPanel;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using RENSAREN.Client.UserInterface.Animations;

#endregion

namespace RENSAREN.Client.UserInterface.FloatingTextPanel
{
	public class FloatingTextPanelLogic : AParsedUserInterfaceBase, IFloatingTextPanel
	{
		#region Properties

		/// <summary>
		/// Holds the three damage path tweeners in selector order. It is filled by
		/// InitializeLogicClass and stays null until then, so a Damage text shown before that call
		/// fails on the indexing.
		/// </summary>
		private ILogicTweener[] mCombatFloatingTextTweens;

		#endregion

		#region Constructors

		/// <summary>
		/// The asset path is fixed here and passed to the base with the optional bundle.
		/// </summary>
		public FloatingTextPanelLogic(UnityEngine.AssetBundle source = null)
			: base("UserInterface/CombatUI/Panels/FloatingTextPanel", source)
		{
			// Runs after the base constructor, so every property below is unset until this
			// returns.
			CreateLogicInstances();
		}

		#endregion

		/// <summary>
		/// Stays null until the first SetData call, which is why Dispose checks it before
		/// disposing.
		/// </summary>
		private AnimationRepository mAnimations;
		/// <summary>
		/// Disposed with the panel in Dispose.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();

		private void CreateLogicInstances()
		{
			// The casts to List below only work because the list is created here as a List.
			LogicElementList =
				new List<ILogicElement>();

		#region Auto Generated Logic Elements
			// The root panel has no parent and is not added to LogicElementList. Only the elements
			// created after it are added.
			FloatingTextPanel = new LogicPanel(
				null,
				"/FloatingTextPanel/FloatingTextPanel"
				);
			// Panel and FloatingTextPanel point to the same object.
			Panel = FloatingTextPanel;
			TweenDamageScale = new LogicTweener(
				FloatingTextPanel,
				"/FloatingTextPanel/TweenDamageScale"
				);
			((List<ILogicElement>)LogicElementList).Add(TweenDamageScale);
			FloatingTextPanel.Children.Add(TweenDamageScale);

			TweenDamagePosition_0 = new LogicTweener(
				FloatingTextPanel,
				"/FloatingTextPanel/TweenDamagePosition_0"
				);
			((List<ILogicElement>)LogicElementList).Add(TweenDamagePosition_0);
			FloatingTextPanel.Children.Add(TweenDamagePosition_0);

			TweenDamagePosition_1 = new LogicTweener(
				FloatingTextPanel,
				"/FloatingTextPanel/TweenDamagePosition_1"
				);
			((List<ILogicElement>)LogicElementList).Add(TweenDamagePosition_1);
			FloatingTextPanel.Children.Add(TweenDamagePosition_1);

			TweenDamagePosition_2 = new LogicTweener(
				FloatingTextPanel,
				"/FloatingTextPanel/TweenDamagePosition_2"
				);
			((List<ILogicElement>)LogicElementList).Add(TweenDamagePosition_2);
			FloatingTextPanel.Children.Add(TweenDamagePosition_2);

			// Every element below is attached directly to the root panel's Children. Nesting such
			// as TextSpriteGroup/AetherBg exists only in the path string.
			TextSpriteGroup = new LogicSprite(
				FloatingTextPanel,
				"/FloatingTextPanel/TextSpriteGroup"
				);
			((List<ILogicElement>)LogicElementList).Add(TextSpriteGroup);
			FloatingTextPanel.Children.Add(TextSpriteGroup);

			AetherBg = new LogicSprite(
				FloatingTextPanel,
				"/FloatingTextPanel/TextSpriteGroup/AetherBg"
				);
			((List<ILogicElement>)LogicElementList).Add(AetherBg);
			FloatingTextPanel.Children.Add(AetherBg);

			DamageBg = new LogicSprite(
				FloatingTextPanel,
				"/FloatingTextPanel/TextSpriteGroup/DamageBg"
				);
			((List<ILogicElement>)LogicElementList).Add(DamageBg);
			FloatingTextPanel.Children.Add(DamageBg);

			DefaultBg = new LogicSprite(
				FloatingTextPanel,
				"/FloatingTextPanel/TextSpriteGroup/DefaultBg"
				);
			((List<ILogicElement>)LogicElementList).Add(DefaultBg);
			FloatingTextPanel.Children.Add(DefaultBg);

			HealBg = new LogicSprite(
				FloatingTextPanel,
				"/FloatingTextPanel/TextSpriteGroup/HealBg"
				);
			((List<ILogicElement>)LogicElementList).Add(HealBg);
			FloatingTextPanel.Children.Add(HealBg);

			Text = new LogicLabel(
				FloatingTextPanel,
				"/FloatingTextPanel/TextSpriteGroup/Text"
				);
			((List<ILogicElement>)LogicElementList).Add(Text);
			FloatingTextPanel.Children.Add(Text);

			DamageTextBg = new LogicSprite(
				FloatingTextPanel,
				"/FloatingTextPanel/TextSpriteGroup/DamageTextBg"
				);
			((List<ILogicElement>)LogicElementList).Add(DamageTextBg);
			FloatingTextPanel.Children.Add(DamageTextBg);

			HealSubBg = new LogicSprite(
				FloatingTextPanel,
				"/FloatingTextPanel/TextSpriteGroup/HealSubBg"
				);
			((List<ILogicElement>)LogicElementList).Add(HealSubBg);
			FloatingTextPanel.Children.Add(HealSubBg);

			TweenOutroAlpha = new LogicTweener(
				FloatingTextPanel,
				"/FloatingTextPanel/TweenOutroAlpha"
				);
			((List<ILogicElement>)LogicElementList).Add(TweenOutroAlpha);
			FloatingTextPanel.Children.Add(TweenOutroAlpha);

			TweenAetherScale = new LogicTweener(
				FloatingTextPanel,
				"/FloatingTextPanel/TweenAetherScale"
				);
			((List<ILogicElement>)LogicElementList).Add(TweenAetherScale);
			FloatingTextPanel.Children.Add(TweenAetherScale);

			TweenAetherPosition = new LogicTweener(
				FloatingTextPanel,
				"/FloatingTextPanel/TweenAetherPosition"
				);
			((List<ILogicElement>)LogicElementList).Add(TweenAetherPosition);
			FloatingTextPanel.Children.Add(TweenAetherPosition);

			TweenSquashScale = new LogicTweener(
				FloatingTextPanel,
				"/FloatingTextPanel/TweenSquashScale"
				);
			((List<ILogicElement>)LogicElementList).Add(TweenSquashScale);
			FloatingTextPanel.Children.Add(TweenSquashScale);

			TweenSquashPosition = new LogicTweener(
				FloatingTextPanel,
				"/FloatingTextPanel/TweenSquashPosition"
				);
			((List<ILogicElement>)LogicElementList).Add(TweenSquashPosition);
			FloatingTextPanel.Children.Add(TweenSquashPosition);

			TweenHatredScale = new LogicTweener(
				FloatingTextPanel,
				"/FloatingTextPanel/TweenHatredScale"
				);
			((List<ILogicElement>)LogicElementList).Add(TweenHatredScale);
			FloatingTextPanel.Children.Add(TweenHatredScale);

			TweenHatredPosition = new LogicTweener(
				FloatingTextPanel,
				"/FloatingTextPanel/TweenHatredPosition"
				);
			((List<ILogicElement>)LogicElementList).Add(TweenHatredPosition);
			FloatingTextPanel.Children.Add(TweenHatredPosition);
		#endregion
		}

		public ILogicPanel FloatingTextPanel
		{ get; private set; }

		public ILogicTweener TweenDamageScale
		{ get; private set; }

		public ILogicTweener TweenDamagePosition_0
		{ get; private set; }

		public ILogicTweener TweenDamagePosition_1
		{ get; private set; }

		public ILogicTweener TweenDamagePosition_2
		{ get; private set; }

		public ILogicSprite TextSpriteGroup
		{ get; private set; }

		public ILogicSprite AetherBg
		{ get; private set; }

		public ILogicSprite DamageBg
		{ get; private set; }

		public ILogicSprite DefaultBg
		{ get; private set; }

		public ILogicSprite HealBg
		{ get; private set; }

		public ILogicLabel Text
		{ get; private set; }

		public ILogicSprite DamageTextBg
		{ get; private set; }

		public ILogicSprite HealSubBg
		{ get; private set; }

		public ILogicTweener TweenOutroAlpha
		{ get; private set; }

		public ILogicTweener TweenAetherScale
		{ get; private set; }

		public ILogicTweener TweenAetherPosition
		{ get; private set; }

		public ILogicTweener TweenSquashScale
		{ get; private set; }

		public ILogicTweener TweenSquashPosition
		{ get; private set; }

		public ILogicTweener TweenHatredScale
		{ get; private set; }

		public ILogicTweener TweenHatredPosition
		{ get; private set; }


		/// <summary>
		/// Shows the text on the background of its style and plays the style's tweens, then fades
		/// out and hides the panel. Damage texts take one of three rising paths by
		/// floatingTextSelector, so texts spawned together don't cover each other; styles with no
		/// tweens of their own only fade out, on the default background.
		/// </summary>
		public void SetData(FloatingTextData data, int floatingTextSelector, IUIContext uiContext)
		{
			// Each call creates a new repository driven by the context's update dispatcher.
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
			Text.Text = data.Text;
			// Clears the backgrounds left by an earlier style first, so a reused panel shows only
			// the current style's sprites.
			DisableBackgrounds();

			// Every step added to this chain below runs in the order it is added.
			var chain = mAnimations.TriggerImmediate();
			switch (data.Style)
			{
				// Heal only swaps backgrounds and adds no tweens, so it goes straight to the fade.
				case FloatingTextStyle.Heal:
					HealBg.Visible = true;
					HealSubBg.Visible = true;
					break;
				case FloatingTextStyle.Damage:
					DamageBg.Visible = true;
					DamageTextBg.Visible = true;
					// The scale tween runs beside one of three path tweens. A selector of 7 gives
					// 7 % 3 = 1, which picks TweenDamagePosition_1. A selector of -4 becomes 4
					// through Math.Abs, so it also picks index 1. Math.Abs throws
					// OverflowException for int.MinValue.
					chain.Parallel(c => c.Tween(TweenDamageScale), c => c.Tween(mCombatFloatingTextTweens[Math.Abs(floatingTextSelector) % mCombatFloatingTextTweens.Length]));
					break;
				// Both aether styles share the same background and the same pair of tweens.
				case FloatingTextStyle.AetherGain:
				case FloatingTextStyle.AetherLoss:
					AetherBg.Visible = true;
					chain.Parallel(c => c.Tween(TweenAetherScale), c => c.Tween(TweenAetherPosition));
					break;
				case FloatingTextStyle.Hatred:
					DefaultBg.Visible = true;
					chain.Parallel(c => c.Tween(TweenHatredScale), c => c.Tween(TweenHatredPosition));
					break;
				case FloatingTextStyle.Squash:
					DefaultBg.Visible = true;
					chain.Parallel(c => c.Tween(TweenSquashScale), c => c.Tween(TweenSquashPosition));
					break;
				// Any other style shows the default background and only fades out.
				default:
					DefaultBg.Visible = true;
					break;
			}
			// The fade starts after the style's parallel tweens finish. For Heal and the default
			// case it is the first step.
			chain.Tween(TweenOutroAlpha);
			// Hiding the panel is the last step, so it happens only after the fade.
			chain.Do(Hide);

			// Called only after the whole chain has been built.
			mAnimations.Initialize();
		}

		public override void Dispose()
		{
			// Skipped when SetData has never run.
			if (mAnimations != null)
				mAnimations.Dispose();
			mBindings.Dispose();
			// The base is disposed last, after this class's repositories.
			base.Dispose();
		}

		protected override void InitializeLogicClass()
		{
			// The array order sets how a selector's remainder maps to a path: remainder 0 picks
			// _0, 1 picks _1 and 2 picks _2. The array's length of 3 is the divisor SetData uses.
			mCombatFloatingTextTweens = new ILogicTweener[3];
			mCombatFloatingTextTweens[0] = TweenDamagePosition_0;
			mCombatFloatingTextTweens[1] = TweenDamagePosition_1;
			mCombatFloatingTextTweens[2] = TweenDamagePosition_2;
		}

		/// <summary>
		/// Turns off all six background sprites. TextSpriteGroup and Text are left as they are.
		/// </summary>
		private void DisableBackgrounds()
		{
			AetherBg.Visible = false;
			DamageBg.Visible = false;
			DamageTextBg.Visible = false;
			DefaultBg.Visible = false;
			HealBg.Visible = false;
			HealSubBg.Visible = false;
		}
	}
}
