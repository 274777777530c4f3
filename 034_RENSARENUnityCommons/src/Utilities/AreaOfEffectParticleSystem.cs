/*
 * Builds one dynamic mesh of flat squares, one per tracked tile effect, and uses it as the
 * emission shape of every listed particle system, so particles spawn over the affected tiles.
 * GenerateCustomMeshEmitter creates the mesh on first use and appends squares for an area's tiles,
 * SpreadEffect appends one more tile, and RemovePartOfEffectArea cuts one square out again. The
 * tile effect list and the mesh stay in step: the effect at list index i owns vertices 4i to 4i+3
 * and triangle indices 6i to 6i+5. After each change the emission rate is recomputed from the tile
 * count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using JetBrains.Annotations;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;
using Random = UnityEngine.Random;

#pragma warning disable 1591

namespace RENSAREN.UnityCommons.Utilities
{
    using TileEffect = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TileEffect;

    /// <summary>
    /// Particle system configuration for <see cref="SkillAreaEffect.Type"/> = <see cref="SkillSpreadType.Area"/>.
    /// </summary>
    public class AreaOfEffectParticleSystem : MonoBehaviour
    {
        /// <summary>
        /// Position in this list is the square's slot in the mesh; entries are only appended or
        /// removed together with their mesh data.
        /// </summary>
        private readonly List<TileEffect> mTileEffects = new List<TileEffect>();
        private Mesh mMesh;
        private MeshFilter mMeshFilter;

        /// <summary>
        /// Position offset to be applied to particle system
        /// </summary>
        public Vector3 PositionOffset = Vector3.zero;

        /// <summary>
        /// x-axis represents the number of affected grid tiles devided by 10. Y-axis is multiplied by 100
        /// </summary>
        [Tooltip("x-axis represents the number of affected grid tiles devided by 10. Y-axis is multiplied by 100")]
        public AnimationCurve ParticleRateOverTime = new AnimationCurve();

        /// <summary>
        /// The particle systems to apply the mesh configuration.
        /// </summary>
        [UsedImplicitly]
        public List<ParticleSystem> ParticleSystems = new List<ParticleSystem>();

        public void GenerateCustomMeshEmitter(IGameworldInstance gameworldInstance, AreaOfEffectComponent areaOfEffectComponent, IntVector2D tileEffectOrigin)
        {
            // The first call adds the MeshFilter and hands the same mesh to every particle
            // system's shape; later calls reuse it, so squares added afterwards show up in all
            // systems.
            if (mMesh == null)
            {
                mMeshFilter = gameObject.AddComponent<MeshFilter>();
                mMesh = new Mesh();
                mMesh.MarkDynamic();

                foreach (var particleSystem in ParticleSystems)
                {
                    var particleSystemShape = particleSystem.shape;
                    particleSystemShape.mesh = mMesh;
                }

                mMeshFilter.mesh = mMesh;
            }

            // New squares start after the existing ones, so squares from earlier calls keep their
            // slots.
            int subMeshIndex = mTileEffects.Count;
            var origin = gameworldInstance.RuntimeGrid.MapToWorldCoordinates(tileEffectOrigin);
            var activeEffects = areaOfEffectComponent.ActiveEffectTiles;
            foreach (var tileEffect in activeEffects)
            {
                // Only tiles whose CurrentLifeTime has reached LifeTime get a square here.
                if (tileEffect.Value.CurrentLifeTime < tileEffect.Value.LifeTime)
                {
                    continue;
                }
                var worldCoordinates = gameworldInstance.RuntimeGrid.MapToWorldCoordinates(tileEffect.Key);
                // Offsets are relative to the origin tile: map X and Y become Unity x and z, and y
                // is the height difference between the tile and the origin plus the component's
                // Height.
                var position = new Vector3(worldCoordinates.X - origin.X,
                    gameworldInstance.RuntimeGrid[tileEffect.Key].Height - gameworldInstance.RuntimeGrid[tileEffectOrigin].Height +
                    areaOfEffectComponent.Height, worldCoordinates.Y - origin.Y);
                AddCubeMeshData(position, subMeshIndex);

                subMeshIndex++;
                mTileEffects.Add(tileEffect.Value);
            }

            AdjustParticleSystemValues();
        }

        private void AdjustParticleSystemValues()
        {
            foreach (var particleSystem in ParticleSystems)
            {
                var emission = particleSystem.emission;
                // Curve input is tiles/10 and output is scaled by 100 and truncated; with 25 tiles
                // the rate is (int)(Evaluate(2.5)*100).
                emission.rateOverTimeMultiplier = (int) (ParticleRateOverTime.Evaluate(mTileEffects.Count/10f)*100);
            }
        }

        /// <summary>
        /// Adds the four bottom corners of a unit cube centred on position plus PositionOffset,
        /// i.e. a 1×1 square 0.5 below that point. The whole vertex and index arrays are read,
        /// extended and written back on each call.
        /// </summary>
        private void AddCubeMeshData(Vector3 position, int subMeshIndex)
        {
            var vertex1 = new Vector3(-0.5f, -0.5f, -0.5f) + position + PositionOffset;
            var vertex2 = new Vector3(0.5f, -0.5f, -0.5f) + position + PositionOffset;
            var vertex3 = new Vector3(-0.5f, -0.5f, 0.5f) + position + PositionOffset;
            var vertex4 = new Vector3(0.5f, -0.5f, 0.5f) + position + PositionOffset;
            var verticesToAdd = new List<Vector3> {vertex1, vertex2, vertex3, vertex4};

            var vertices = mMesh.vertices.ToList();
            vertices.AddRange(verticesToAdd);

            // This holds only while the mesh has exactly four vertices per tracked tile effect.
            var vertexIndex = subMeshIndex*4;

            // Two triangles, (0,2,1) and (1,2,3) relative to the slot, cover the square.
            var newIndicesToAdd = new List<int> {vertexIndex, 2 + vertexIndex, 1 + vertexIndex, 1 + vertexIndex, 2 + vertexIndex, 3 + vertexIndex};
            var newIndices = new List<int>();
            mMesh.GetIndices(newIndices, 0);
            newIndices.AddRange(newIndicesToAdd);

            // Vertices go in before indices so the new indices never point past the vertex array.
            mMesh.SetVertices(vertices);
            mMesh.SetIndices(newIndices.ToArray(), MeshTopology.Triangles, 0);
        }

        public void SpreadEffect(IGameworldInstance gameworldInstance, AreaOfEffectComponent areaOfEffectComponent, IntVector2D position, IntVector2D tileEffectOrigin)
        {
            // The slot is taken before the add, so it equals the new effect's list index.
            var subMesh = mTileEffects.Count;
            var tileEffect = areaOfEffectComponent.ActiveEffectTiles[position];
            mTileEffects.Add(tileEffect);

            var origin = gameworldInstance.RuntimeGrid.MapToWorldCoordinates(tileEffectOrigin);
            var worldCoordinates = gameworldInstance.RuntimeGrid.MapToWorldCoordinates(position);
            var localPosition = new Vector3(worldCoordinates.X - origin.X, gameworldInstance.RuntimeGrid[position].Height - gameworldInstance.RuntimeGrid[tileEffectOrigin].Height + areaOfEffectComponent.Height,
                worldCoordinates.Y - origin.Y);

            AddCubeMeshData(localPosition, subMesh);

            AdjustParticleSystemValues();
        }

        public void RemovePartOfEffectArea(TileEffect tileEffect)
        {
            // If the effect isn't tracked, the mesh and the emission rate stay unchanged.
            var subMeshIndex = mTileEffects.IndexOf(tileEffect);
            if (subMeshIndex == -1)
            {
                return;
            }

            mTileEffects.Remove(tileEffect);
            var vertexIndex = subMeshIndex*4;

            var vertices = mMesh.vertices.ToList();
            vertices.RemoveRange(vertexIndex, 4);

            var indicesIndex = subMeshIndex*6;

            var newIndices = new List<int>();
            mMesh.GetIndices(newIndices, 0);
            // Removing slot 1 of 3 drops vertices 4–7 and indices 6–11; the last square's indices
            // 8–11 then shift down to 4–7. Indices below vertexIndex belong to earlier squares and
            // stay.
            newIndices.RemoveRange(indicesIndex, 6);
            for (int i = 0; i < newIndices.Count; i++)
            {
                if (newIndices[i] > vertexIndex)
                {
                    newIndices[i] -= 4;
                }
            }

            // Clearing first drops the old index buffer, so setting the shorter vertex array
            // doesn't clash with indices that still point at the removed vertices.
            mMesh.Clear();
            mMesh.SetVertices(vertices);

            mMesh.SetIndices(newIndices.ToArray(), MeshTopology.Triangles, 0);

            AdjustParticleSystemValues();
        }
    }
}
