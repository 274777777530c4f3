/*
 * Shows the active skill's configured cursor while an aimed skill would succeed at the pointer,
 * and the default cursor otherwise. Update asks SuppressHighlighting whether to show it, then
 * takes the cursor of the skill's current configuration. SetConfiguration loads a texture only
 * when that configuration changes. Dispose restores the default cursor if a custom one was applied
 * and unsubscribes from target changes.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using UnityEngine;
using System;
using RENSAREN.Client.Selection;

namespace RENSAREN.Client.Visualization.Picker
{
	public class MouseCursorHighlightingController : ASkillHighlightingController
	{
		private readonly ISelectedEntity mActiveTarget;
		/// <summary>
		/// The configuration last applied, where null means the default cursor. It is compared by
		/// reference to skip repeated loads.
		/// </summary>
		private CursorConfiguration mPreviousConfig;

		public MouseCursorHighlightingController(IActiveEntity activeEntity, ISelectedEntity activeTarget, IPointerTracker pointerTracker) : base(activeEntity, pointerTracker)
		{
			mActiveTarget = activeTarget;
			mActiveTarget.OnTargetChanged += OnTargetChanged;
		}

		private void OnTargetChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Highlighting shows only under four conditions. The base must allow it, the skill must
		/// target an area or position or the pointer must be over a visual entity, and the last
		/// evaluation must exist and have succeeded; any other case suppresses it.
		/// </summary>
		protected override bool SuppressHighlighting()
		{
			if (!base.SuppressHighlighting())
			{
				if (ActiveEntity.ActiveSkill.IsAoESkill || ActiveEntity.ActiveSkill.IsPositionSkill || LastPosition.VisualEntity != null)
				{
					if (ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult != null)
					{
						var lastResult = ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;
						return !lastResult.SkillWasSuccessful;
					}
				}
			}
			return true;
		}

		protected override void Update()
		{
			IActiveSkill activeSkill = ActiveEntity.ActiveSkill;
			CursorConfiguration config = null;
			if (!SuppressHighlighting())
			{
				if (activeSkill.Skill != null && activeSkill.LastMousePositionEvaluatorResult != null)
				{
					config = activeSkill.Skill.Configurations[activeSkill.SkillConfigurationIndex].Cursor;
				}
			}
			SetConfiguration(config);
		}

		private void SetConfiguration(CursorConfiguration config)
		{
			if (config == mPreviousConfig)
			{
				return;
			}
			mPreviousConfig = config;

			Texture2D cursor = null;
			Vector2 hotspot = Vector2.zero;

			if (config != null && !String.IsNullOrEmpty(config.IconPath))
			{
				cursor = Resources.Load<Texture2D>(config.IconPath);
				if (cursor != null)
				{
					if (config.Hotspot != null)
					{
						// Hotspot values are fractions of the texture size. For a 32 by 32 texture
						// and a hotspot of (0.5, 0.25), the result is (16, 8).
						hotspot = new Vector2(cursor.width * config.Hotspot.X, cursor.height * config.Hotspot.Y);
					}
					else
					{
						hotspot = new Vector2(cursor.width / 2f, cursor.height / 2f);
					}
				}
			}

			// A null texture resets to the system cursor. This happens with no configuration, an
			// empty icon path or a failed load.
			Cursor.SetCursor(cursor, hotspot, CursorMode.Auto);
		}

		public override void Dispose()
		{
			if (mPreviousConfig != null)
			{
				Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
				mPreviousConfig = null;
			}
			mActiveTarget.OnTargetChanged -= OnTargetChanged;
			base.Dispose();
		}
	}
}
