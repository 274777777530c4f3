/*
 * Highlights skill targets on the world map. Highlight always begins with Clear, then highlights
 * the active entity. For each target, it colours meta agents by faction relationship and sets
 * world-map nodes to hovered, recording each in mHighlightedWorldMapEntities. Clear walks that
 * record to undo each highlight by type. Targets of other types are neither highlighted nor
 * recorded.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker.MetaGameplay
{
	public class WorldMapTargetEntityHighlighter : ATargetEntityHighlighter
	{
		/// <summary>
		/// Entities highlighted by the last Highlight call, stored as fresh wrappers around each
		/// target so Clear can revert exactly those.
		/// </summary>
		private readonly List<HighlightedEntity> mHighlightedWorldMapEntities;

		public WorldMapTargetEntityHighlighter(IVisualEntityRegistry visualEntityRegistry, IActiveEntity activeEntity, Color enemyEntityColor, Color activeEntityColor, Color friendEntityColor, Color interactiveObjectColor)
			: base(visualEntityRegistry, activeEntity, enemyEntityColor, activeEntityColor, friendEntityColor, interactiveObjectColor)
		{
			mHighlightedWorldMapEntities = new List<HighlightedEntity>();
		}

		public override void Clear()
		{
			// Each recorded entity is reverted according to its type; the list is emptied
			// afterwards, so a second Clear does nothing.
			foreach (HighlightedEntity mHighlightedWorldMapEntity in mHighlightedWorldMapEntities)
			{
				if (mHighlightedWorldMapEntity.Target is IVisualMetaAgentEntity)
				{
					UnhighlightAgent((IVisualMetaAgentEntity)mHighlightedWorldMapEntity.Target);
				}
				else if (mHighlightedWorldMapEntity.Target is IVisualWorldMapNodeEntity)
				{
					UnghighlightNode((IVisualWorldMapNodeEntity)mHighlightedWorldMapEntity.Target);
				}
			}
			mHighlightedWorldMapEntities.Clear();
		}

		public override void Highlight(params HighlightedEntity[] highlightedEntities)
		{
			Clear();
			HighlightActiveEntity();
			foreach (HighlightedEntity highlightedEntity in highlightedEntities)
			{
				if (highlightedEntity.Target is IVisualMetaAgentEntity)
				{
					IVisualMetaAgentEntity visualMetaAgentEntity = (IVisualMetaAgentEntity)highlightedEntity.Target;
					HighlightAgent(visualMetaAgentEntity, GetColor(visualMetaAgentEntity));
					mHighlightedWorldMapEntities.Add(new HighlightedEntity(visualMetaAgentEntity));
				}
				else if (highlightedEntity.Target is IVisualWorldMapNodeEntity)
				{
					IVisualWorldMapNodeEntity visualWorldMapNodeEntity = (IVisualWorldMapNodeEntity)highlightedEntity.Target;
					HighlightNode(visualWorldMapNodeEntity);
					mHighlightedWorldMapEntities.Add(new HighlightedEntity(visualWorldMapNodeEntity));
				}
			}
		}

		/// <summary>
		/// Ally maps to the friend colour, Enemy to the enemy colour and Neutral to the interactive
		/// object colour. When either side lacks a FactionMemberComponent, or for any other
		/// relationship, the friend colour is used.
		/// </summary>
		private Color GetColor(IVisualMetaAgentEntity visualMetaAgent)
		{
			if (ActiveEntity.Entity.TryGetComponent<FactionMemberComponent>(out var activeFactionMember) && visualMetaAgent.Entity.TryGetComponent<FactionMemberComponent>(out var targetFactionMember))
			{
				switch (activeFactionMember.Faction.GetRelationshipTo(targetFactionMember.Faction))
				{
				case FactionRelationship.Ally:
					return FriendEntityColor;
				case FactionRelationship.Enemy:
					return EnemyEntityColor;
				case FactionRelationship.Neutral:
					return InteractiveObjectColor;
				}
			}
			return FriendEntityColor;
		}

		private void HighlightAgent(IVisualMetaAgentEntity visualEntity, Color color)
		{
		}

		private void UnhighlightAgent(IVisualMetaAgentEntity visualEntity)
		{
		}

		private void HighlightNode(IVisualWorldMapNodeEntity visualEntity)
		{
			visualEntity.SetHovered(hovered: true);
		}

		private void UnghighlightNode(IVisualWorldMapNodeEntity visualEntity)
		{
			visualEntity.SetHovered(hovered: false);
		}

		/// <summary>
		/// Swapping the active entity drops all target highlights and highlights only the new
		/// active entity.
		/// </summary>
		protected override void OnActiveEntityChanged(object sender, EventArgs e)
		{
			Clear();
			HighlightActiveEntity();
		}

		private void HighlightActiveEntity()
		{
			// The cast with as passes null when the active visual entity is not a meta agent.
			if (ShouldActiveEntityBeHighlighed())
			{
				HighlightAgent(ActiveEntity.VisualEntity as IVisualMetaAgentEntity, ActiveEntityColor);
			}
		}
	}
}
