/*
 * Shows the details panel for the agent that the character-selection view model reports as
 * selected. Each change first removes the previous content through Clear. It then spawns the
 * agent's animated head under a portrait root found by name in the scene, fills in the name,
 * description and health bar, and builds one panel per perk. It also builds three shared sections
 * (good, bad, skills) that collect the text lines of every perk. A null selection hides the panel,
 * and Dispose and StopVoiceOver act on the head instance kept in mAnimatedHead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Audio;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LocalizationManager = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager;
using UnityVector2 = UnityEngine.Vector2;
using UnityVector3 = UnityEngine.Vector3;

namespace RENSAREN.Client.UIController.MenuUI
{
	public class CharacterInfoUIController : AnUIController
	{
		private readonly CharacterDetailsView mViewCharacterDetails;
		private readonly LocalResourceLoader mLocalResourceLoader;
		private readonly bool mIsLastMerc;
		private const int ABSOLUTE_MAX_HEALTH = 20;
		private const int MAX_HEALTH_MAX_WIDTH = 140;
		/// <summary>
		/// Scene instance of the current agent's head prefab; it is replaced on every selection
		/// change and destroyed by Clear and Dispose.
		/// </summary>
		private GameObject mAnimatedHead;
		private const string RESOURCE_PATH = "UI/Textures/";
		private const string PLUS_ICON_NAME = "icon_plus";
		private const string MINUS_ICON_NAME = "icon_minus";

		public CharacterInfoUIController(CharacterDetailsView viewCharacterDetails, ICharacterSelectionViewModel characterSelectionViewModel, bool lastMercSelection = false)
			: base(viewCharacterDetails.gameObject)
		{
			mLocalResourceLoader = new LocalResourceLoader();
			mViewCharacterDetails = viewCharacterDetails;
			// Every change of the selected agent rebuilds the whole panel through
			// SelectedCharacterChanged.
			BindingRepository.Bind(characterSelectionViewModel.CurrentSelectedAgent, SelectedCharacterChanged);
			BindingRepository.Initialize();
			mIsLastMerc = lastMercSelection;
		}

		private void SelectedCharacterChanged(ICharacterSelectionAgentViewModel viewModel)
		{
			// Clearing comes first, also for a null selection, so the entries, perk panels and
			// head of the previous agent do not pile up.
			Clear();
			if (viewModel == null)
			{
				mViewCharacterDetails.gameObject.SetActive(false);
				return;
			}
			var selectionScenePortraitRoot = GameObject.Find("PortraitSceneRoot");
			if (selectionScenePortraitRoot != null)
			{
				// The true argument lets the search find a camera whose GameObject is inactive,
				// which is then switched on.
				var camera = selectionScenePortraitRoot.GetComponentInChildren<Camera>(true);
				if (camera != null)
				{
					camera.gameObject.SetActive(true);
				}
				// The head is loaded and spawned only when the portrait scene root exists;
				// otherwise the panel still gets its texts but no head.
				mAnimatedHead = UnityEngine.Object.Instantiate(mLocalResourceLoader.LoadResource<GameObject>(viewModel.AnimatedHeadPath));
				var viewCharacterPortraitPortraitRoot = GameObject.Find("PortraitRoot");
				if (viewCharacterPortraitPortraitRoot != null)
				{
					// Removes whatever sits under the portrait root before the new head is
					// attached, so only one head is shown there.
					DestroyChildElements(viewCharacterPortraitPortraitRoot.transform);
				}
				
				if ((mAnimatedHead != null) && (viewCharacterPortraitPortraitRoot != null))
				{
					// After parenting, local position is reset to zero and local scale to one, so
					// the head sits exactly on the portrait root whatever transform its prefab
					// had.
					mAnimatedHead.transform.parent = viewCharacterPortraitPortraitRoot.transform;
					mAnimatedHead.transform.localPosition = new UnityVector3(0f, 0f, 0f);
					mAnimatedHead.transform.localScale = new UnityVector3(1f, 1f, 1f);

					var voiceOverController = mAnimatedHead.GetComponent<IPlayRandomVoiceOver>();
					var characterSelectionRoot = GameObject.Find("CharacterSelection") ?? GameObject.Find("CharacterSelection(Clone)");
					// The voice line plays only if a character selection root exists under either
					// name; mIsLastMerc is passed through to the voice component.
					if (voiceOverController != null && characterSelectionRoot != null)
					{
						voiceOverController.PlayVoiceOver(mIsLastMerc);
					}
				}
			}

			mViewCharacterDetails.Name.Text = LocalizationManager.Translate(viewModel.LongName);
			mViewCharacterDetails.Description.Text = LocalizationManager.Translate(viewModel.Description);
			mViewCharacterDetails.HealthText.Text = $"{viewModel.Health}";
			SetHealth(viewModel.Health);
			// Three fresh section views are made for each selection, and the loop below fills
			// their lines from every perk.
			var entityGroup = mViewCharacterDetails.EntryGroup.gameObject.transform;
			var boniView = new CharacterSelection_DetailEntryView();
			var maliView = new CharacterSelection_DetailEntryView();
			var skillView = new CharacterSelection_DetailEntryView();

			boniView.TitleText.Text = LocalizationManager.Translate("Misc.TheGood");
			maliView.TitleText.Text = LocalizationManager.Translate("Misc.TheBad");
			skillView.TitleText.Text = LocalizationManager.Translate("Misc.Skills");

			boniView.gameObject.transform.SetParent(entityGroup, false);
			maliView.gameObject.transform.SetParent(entityGroup, false);
			skillView.gameObject.transform.SetParent(entityGroup, false);

			foreach (var p in viewModel.Perks)
			{
				var percsGroup = mViewCharacterDetails.PercsGroup.gameObject.transform;
				var percPanel = new CharacterPerkEntryPanelView();
				percPanel.Icon.sprite = mLocalResourceLoader.LoadResource<Sprite>(p.IconPath);
				percPanel.Name.Text = LocalizationManager.Translate(p.Name);
				// All selectables inside the perk panel are made non-interactable, so the panel
				// only displays the perk.
				percPanel.gameObject
					.GetComponentsInChildren<Selectable>()
					.Apply(s => s.interactable = false);
				percPanel.gameObject.transform.SetParent(percsGroup, false);

				// Lines are appended, so with two perks each section lists the first perk's lines
				// followed by the second's; a null list adds nothing.
				FillEntryGroup(p.BoniText, boniView);
				FillEntryGroup(p.MaliText, maliView);
				FillEntryGroup(p.RageText, skillView);
			}

			mViewCharacterDetails.gameObject.SetActive(true);

			// Layout is rebuilt right after activation, so the entries created in this call are
			// sized immediately rather than at the next canvas update.
			for (int i = 0; i < 10; ++i)
			{
				LayoutRebuilder.ForceRebuildLayoutImmediate(mViewCharacterDetails.PercsGroup.gameObject.GetComponent<RectTransform>());
				LayoutRebuilder.ForceRebuildLayoutImmediate(mViewCharacterDetails.EntryGroup.gameObject.GetComponent<RectTransform>());
			}
		}

		private void FillEntryGroup(List<string> textIds, CharacterSelection_DetailEntryView group)
		{
			if (textIds == null)
			{
				return;
			}

			foreach (var textId in textIds)
			{
				var entry = new CharacterSelection_DetailEntry_EntryView();
				entry.Text.Text = LocalizationManager.Translate(textId);
				entry.gameObject.transform.SetParent(group.SubentryGroup.gameObject.transform, false);
			}
		}

		private void SetHealth(int maxHealth)
		{
			// Width is maxHealth / 20 * 140, capped at 140: health 10 gives 70, health 20 gives
			// 140, and health 25 would give 175 but is clamped to 140.
			var width = Mathf.Min(maxHealth / (float)ABSOLUTE_MAX_HEALTH * MAX_HEALTH_MAX_WIDTH, MAX_HEALTH_MAX_WIDTH);
			mViewCharacterDetails.PersonalHealthMax.rectTransform.sizeDelta = new UnityEngine.Vector2(width, mViewCharacterDetails.PersonalHealthMax.rectTransform.sizeDelta.y);
			// The current-health fill is set to full on every call, so the bar shows current
			// health equal to maximum.
			mViewCharacterDetails.CurrentHealth.fillAmount = 1f;
		}

		/// <summary>
		/// Object.Destroy takes effect at the end of the frame, so the destroyed children still
		/// count in childCount until then.
		/// </summary>
		public void Clear()
		{
			var entityGroup = mViewCharacterDetails.EntryGroup.gameObject.transform;
			DestroyChildElements(entityGroup);

			var percsGroup = mViewCharacterDetails.PercsGroup.gameObject.transform;

			if (mAnimatedHead != null)
			{
				UnityEngine.Object.Destroy(mAnimatedHead);
			}

			DestroyChildElements(percsGroup);
		}

		private void DestroyChildElements(Transform entryGroupTransform)
		{
			for (var i = entryGroupTransform.childCount - 1; i >= 0; i--)
			{
				UnityEngine.Object.Destroy(entryGroupTransform.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// Base cleanup runs first, then the head instance is destroyed; section entries and perk
		/// panels are not touched here.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			if (mAnimatedHead != null)
			{
				UnityEngine.Object.Destroy(mAnimatedHead);
			}
		}

		/// <summary>
		/// Does nothing when no head has been created or when the head has no voice-over component.
		/// </summary>
		public void StopVoiceOver()
		{
			var voiceOverController = mAnimatedHead?.GetComponent<IPlayRandomVoiceOver>();
			voiceOverController?.StopVoiceOver();
		}
	}
}
