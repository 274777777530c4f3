/*
 * Shows one marker prefab on a hovered grid tile when a subclass decides the tile needs it.
 * TileHighlighterSetup pairs a prefab resource path with a tooltip, and the static setups cover
 * walk, sprint, invalid, area-of-effect and active-entity tiles. Highlight asks the abstract
 * IsHighlightingRequired first. Only on true does it destroy the previous marker and create a new
 * one at the cell, so a false result leaves an existing marker in place. AoESkillWasSuccessful is
 * a helper for subclasses that also stores the skill's target radius, which Highlight then applies
 * to an AoESphere child.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Camera;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
    public class TileHighlighterSetup
    {
        public string Prefab { get; private set; }
        public string Tooltip { get; private set; }

        public TileHighlighterSetup(string prefab, string tooltip)
        {
            Tooltip = tooltip;
            Prefab = prefab;
        }
    }

    [IgnoreForCoverage]
    public abstract class PrefabTileHighlighter : ITileHighlighter
    {
        /// <summary>
        /// Walk and sprint use the same prefab and differ only in tooltip. Each tooltip is
        /// translated once, when the static fields are initialised.
        /// </summary>
        public static readonly TileHighlighterSetup WalkableTilePrefab = new TileHighlighterSetup("GUI/Missiongameplay/GridWalkablePos", Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager.Translate("ToolTipTexts.WalkHere"));
        public static readonly TileHighlighterSetup SprintableTilePrefab = new TileHighlighterSetup("GUI/Missiongameplay/GridWalkablePos", Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager.Translate("ToolTipTexts.SprintHere"));
        public static readonly TileHighlighterSetup InvalidTilePrefab = new TileHighlighterSetup("GUI/Missiongameplay/GridNonWalkablePos", Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager.Translate("ToolTipTexts.InvalidMove"));

        public static readonly TileHighlighterSetup AoETilePrefab = new TileHighlighterSetup("GUI/Missiongameplay/AoETile", string.Empty);

        public static readonly TileHighlighterSetup ActiveEntityTilePrefab = new TileHighlighterSetup("GUI/Missiongameplay/ActiveEntityPosition", string.Empty);

        private readonly ICameraWrapper mCameraWrapper;
        private readonly IGridCoordinateMapper mCoordinateMapper;
        private readonly IPrefabFactory mPrefabFactory;
        private readonly List<GameObject> mCreatedPrefabs = new List<GameObject>();
        private readonly TileHighlighterSetup mTileHighlighterSetup;
        /// <summary>
        /// Starts at 1 and changes only in AoESkillWasSuccessful, so a radius from an earlier
        /// evaluation persists until the next one.
        /// </summary>
        private float mRadius = 1.0f;

        protected PrefabTileHighlighter(TileHighlighterSetup tileHighlighterSetup, IPrefabFactory prefabFactory, IGridCoordinateMapper coordinateMapper, ICameraWrapper cameraWrapper)
        {
            mTileHighlighterSetup = tileHighlighterSetup;
            mPrefabFactory = prefabFactory;
            mCoordinateMapper = coordinateMapper;
            mCameraWrapper = cameraWrapper;
        }

        public void Highlight(IRuntimeGridCell cell, IActiveEntity activeEntity)
        {
            if (!IsHighlightingRequired(cell.Position, activeEntity))
            {
                return;
            }

            Clear();
            GameObject walkablePositionPrefab = mPrefabFactory.CreateGameObjectFromPrefab(mTileHighlighterSetup.Prefab);
            // The grid position is mapped to world space, then Y is overwritten with the cell
            // height.
            Vector3 jumpPosition = mCoordinateMapper.MapToWorldCoordinates(cell.Position).ToVector3();
            jumpPosition.y = cell.Height;
            walkablePositionPrefab.transform.position = jumpPosition;

            // Only prefabs with a child named AoESphere are scaled; other prefabs keep their size.
            Transform aoeSphere = walkablePositionPrefab.transform.FindChild(@"AoESphere");
            if (aoeSphere != null)
            {
                aoeSphere.transform.localScale = new Vector3(mRadius, mRadius, mRadius);
            }

            mCreatedPrefabs.Add(walkablePositionPrefab);
        }

        public abstract bool IsHighlightingRequired(IntVector2D tileCoordinate, IActiveEntity activeEntity);

        public void Clear()
        {
            foreach (GameObject go in mCreatedPrefabs)
            {
                go.SetActive(false);
                UnityEngine.Object.Destroy(go);
            }

            mCreatedPrefabs.Clear();
        }

        protected bool AoESkillWasSuccessful(IntVector2D tileCoordinate, IActiveEntity activeEntity)
        {
            // Skills that are neither area-of-effect nor position skills return false without
            // touching mRadius.
            if (!activeEntity.ActiveSkill.IsAoESkill && !activeEntity.ActiveSkill.IsPositionSkill)
            {
                return false;
            }

            // Prefers the skill's stored last-mouse-position result, and evaluates this tile only
            // when that result is null.
            var skillEvaluationResult = activeEntity.ActiveSkill.LastMousePositionEvaluatorResult
                                        ?? activeEntity.ActiveSkill.EvaluateTargetPosition(tileCoordinate, null);
            // The radius is recorded even when the evaluation was not successful.
            mRadius = skillEvaluationResult.TargetArea.Radius;

            return skillEvaluationResult.SkillWasSuccessful;
        }
    }
}
