/*
 * Builds a panel of input glyphs, one GlyphUiController per binding available for the current
 * input, and keeps it in sync. Reload disposes all controllers and the glyph bind handle, then
 * recreates them from mGlyphBindingEntries; it runs on construction and whenever the active
 * controller type changes. Active-entity changes only refresh visibility, and the public updates
 * do nothing for action ids with no controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.UserInterface;
using Dalvevio.RENSAREN.ServerClientCommons;
using UnityEngine;
using JetBrains.Annotations;

namespace RENSAREN.Client.UIController.BattleUI.Glyphs
{
	public class GlyphBarUiController : IGlyphBarUiController
	{
		private readonly ISelection mSelection;
		private readonly IInputManager mInputManager;

		private readonly List<GlyphBinding> mGlyphBindingEntries;

		private InputActionInfoPanelView mView;
		private readonly Dictionary<int, GlyphUiController> mGlyphController = new Dictionary<int, GlyphUiController>();
		private IDisposable mGlyphCollection;

		public GlyphBarUiController(Transform parent, ISelection selection, IInputManager inputManager, List<GlyphBinding> glyphBindingEntries)
		{
			// The view's ActionEntry is hidden here and handed to every GlyphUiController created
			// later.
			mView = new InputActionInfoPanelView();
			mView.gameObject.transform.SetParent(parent, false);
			mView.ActionEntry.gameObject.SetActive(false);
			mSelection = selection;
			mInputManager = inputManager;
			// Both subscriptions are removed only in Dispose, which must run to detach from the
			// selection and the input manager.
			mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
			mInputManager.ActiveControllerChanged += OnActiveControllerChanged;

			mGlyphBindingEntries = glyphBindingEntries;
			Reload();
		}
		private void OnActiveControllerChanged(InputType type)
		{
			Reload();
		}

		public void SetVisibilityPredicate(int actionId, Func<bool> predicate)
		{
			// The changed binding is passed to the controller for this id, if one is currently
			// bound.
			var binding = mGlyphBindingEntries.FirstOrDefault(p => p.ActionId == actionId);
			binding.VisibilityPredicate = predicate;
			SetBinding(binding);
		}

		public void Show(bool isVisible)
		{
			mView.gameObject.SetActive(isVisible);
		}

		public void UpdateGlyphVisibility(int gameActionId)
		{
			var controller = GetControllerById(gameActionId);
			if (controller != null)
			{
				controller.UpdateVisibility();
			}
		}

		public void UpdateGlyphLocalization(int gameActionId, string locaId)
		{
			var binding = mGlyphBindingEntries.FirstOrDefault(p => p.ActionId == gameActionId);
			binding.LocalizationId = locaId;
			SetBinding(binding);
		}

		public void UpdateGlyph(int gameActionId)
		{
			var controller = GetControllerById(gameActionId);
			if (controller != null)
			{
				var glyph = mInputManager.Glyphs.GetGlyph(gameActionId);
				controller.Update(glyph);
			}
		}

		private GlyphUiController GetControllerById(int gameActionId)
		{
			// Returns null for actions not bound in the last Reload, e.g. ones whose binding was
			// unavailable for the current input.
			return mGlyphController.ContainsKey(gameActionId) ? mGlyphController[gameActionId] : null;
		}

		private void SetBinding(GlyphBinding binding)
		{
			var controller = GetControllerById(binding.ActionId);

			controller?.SetGlyphBinding(binding);
		}

		private void UnbindAllGlyphs()
		{
			// The glyph handle is disposed before the controllers, then the map is emptied so
			// BindGlyphs can add the ids again without duplicate-key errors.
			mGlyphCollection?.Dispose();
			mGlyphCollection = null;
			foreach (var key in mGlyphController.Keys)
			{
				mGlyphController[key].Dispose();
			}

			mGlyphController.Clear();
		}

		private void BindGlyphs(List<GlyphBinding> glyphBindingMap)
		{
			UnbindAllGlyphs();

			var delegates = new List<GlyphBindingDelegate>();
			foreach (var binding in glyphBindingMap)
			{
				// Bindings unavailable for the input manager's current state get no controller, so
				// later updates for their ids are ignored.
				if (!binding.IsAvailable(mInputManager))
				{
					continue;
				}

				var controller = CreateGlyphController(binding);
				if (controller == null)
				{
					continue;
				}

				var @delegate = controller.Init();
				// Dictionary.Add throws if two bindings share an ActionId, so ids in the list must
				// be unique.
				mGlyphController.Add(binding.ActionId, controller);
				delegates.Add(@delegate);
			}

			// All delegates are bound in one call; the returned handle is what UnbindAllGlyphs
			// disposes.
			mGlyphCollection = mInputManager.Glyphs.Bind(delegates.ToArray());
		}

		private GlyphUiController CreateGlyphController(GlyphBinding binding)
		{
			if (mView == null)
			{
				return null;
			}

			var controller = new GlyphUiController(mView.ActionEntry, binding, mInputManager);
			return controller;
		}

		private void OnActiveEntityChanged(object sender, EventArgs e)
		{
			UpdateVisibility();
		}

		private void UpdateVisibility()
		{
			foreach (var pair in mGlyphController)
			{
				pair.Value.UpdateVisibility();
			}
		}

		public void Dispose()
		{
			mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
			mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
			UnbindAllGlyphs();
			
			// Destroying the view removes the panel; with mView null, CreateGlyphController
			// returns null afterwards.
			if (mView != null)
			{
				UnityEngine.Object.Destroy(mView.gameObject);
				mView = null;
			}
		}

		private void Reload()
		{
			BindGlyphs(mGlyphBindingEntries);
		}
	}
}
