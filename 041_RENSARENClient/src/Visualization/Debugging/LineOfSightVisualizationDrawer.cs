/*
 * Builds and shows debug lines of sight between two entities and classifies each one.
 * DrawForEntity collects the source's detection and sight components into a LosDrawerContext.
 * GetResult then picks squad sight, field-of-view sight or plain near detection, and evaluates the
 * line either through that enhanced sight or through the regular side-stepping evaluator.
 * CreateAndShowLine turns the result into a LosLine, derives a description and color, and stores
 * all of it in the SingleLosVisualizationResult, which owns the visuals and disposes them. All
 * lines use one static prefab factory, and constructing a drawer calls Clear on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Color = RENSAREN.Core.Compatibility.Color;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Debugging
{
    /// <summary>
    /// Inputs gathered once per entity pair. The code below treats a null component field as an
    /// absent component.
    /// </summary>
    public class LosDrawerContext
    {
        public DetectionComponent DetectionComponent;
        public SquadSightComponent SquadSight;
        public FieldOfViewSightComponent FieldOfViewSight;
        public Entity Entity;
        public Entity Other;
    }

    /// <summary>
    /// Outcome of GetResult. EnhancedSight stays null when the source has neither squad sight nor
    /// field-of-view sight.
    /// </summary>
    public class LosDrawerResult
    {
        public ILineOfSightResult Result;
        public bool EnhandedSightWorked;
        public bool IsInNearSight;
        public IEnhancedSight EnhancedSight;
    }

    /// <summary>
    /// Is used to visualize the line of sight between two entities
    /// </summary>
    public class LineOfSightVisualizationDrawer
    {
        /// <summary>
        /// Static, so every drawer and every LosLine it creates share this factory.
        /// </summary>
        static readonly IPrefabFactory mPrefabFactory = new PrefabFactory("LineOfSight");
        private readonly IGameworldInstance mGameWorld;
        /// <summary>
        /// When true, ResultToLosLine leaves out the source-side start point and the line keeps
        /// only its end point.
        /// </summary>
        public bool ShowDetail;

        public LineOfSightVisualizationDrawer(IGameworldInstance gameworld)
        {
            mPrefabFactory.Clear();
            mGameWorld = gameworld;
        }

        public void DrawForEntity(Entity entity, Entity other, SingleLosVisualizationResult result)
        {
            LosDrawerContext losDrawerContext = new LosDrawerContext
                                                    {
                                                        Entity = entity,
                                                        Other = other,
                                                        DetectionComponent = entity.GetComponent<DetectionComponent>(),
                                                        SquadSight = entity.GetComponent<SquadSightComponent>(),
                                                        FieldOfViewSight = entity.GetComponent<FieldOfViewSightComponent>()
                                                    };

            GetResultAndShowLine(losDrawerContext, result);
        }

        public void GetResultAndShowLine(LosDrawerContext context, SingleLosVisualizationResult visResult)
        {
            var result = GetResult(context);

            // The raw result is stored before CreateAndShowLine, because that method builds the
            // line from visResult.Result.
            visResult.Result = result.Result;
            CreateAndShowLine(context, visResult, result);
        }

        private LosDrawerResult GetResult(LosDrawerContext context)
        {
            var result = new LosDrawerResult();

            result.EnhancedSight = null;
            result.IsInNearSight = false;
            result.EnhandedSightWorked = false;

            // Squad sight takes precedence over field-of-view sight when an entity has both.
            if (context.SquadSight != null)
            {
                result.EnhancedSight = new EnhancedSightSquadSight(mGameWorld);
                result.IsInNearSight = result.EnhancedSight.IsInNearSight(context.DetectionComponent, context.Other);
            }
            else if (context.FieldOfViewSight != null)
            {
                result.EnhancedSight = new EnhancedSightFieldOfView(mGameWorld);
                result.IsInNearSight = result.EnhancedSight.IsInNearSight(context.DetectionComponent, context.Other);
            }
            else
            {
                // Without enhanced sight, near sight is plain membership in the near-visible set.
                // A missing detection component gives false.
                result.IsInNearSight = context.DetectionComponent != null &&
                    context.DetectionComponent.VisibleAgentsNear.Contains(context.Other);
            }

            // Enhanced sight is consulted only for targets not already in near sight. Otherwise
            // the regular side-stepping evaluator decides.
            if (result.EnhancedSight != null && !result.IsInNearSight)
            {
                result.Result = result.EnhancedSight.GetResult(context.Entity, context.Other);
                // This flag reflects only the enhanced evaluation and stays false on the regular
                // path.
                result.EnhandedSightWorked = result.Result.IsSatisfied;

            }
            else
            {
                result.Result = mGameWorld.LineOfSightEvaluator.EntitySeesEntityWithSideSteppingDetailed(context.Entity, context.Other);
            }

            return result;
        }

        public void CreateAndShowLine(LosDrawerContext context, SingleLosVisualizationResult singleLos, LosDrawerResult drawerResult)
        {
            SingleResultDescription singleResultDescription;
            LineOfSightResultHeight.DebugInfo debugInfo;

            var breakingPosition = Vector3D.InvalidVector;
            // debugInfo stays null when the result has no links, which leaves breakingPosition at
            // the invalid vector.
            LosLine losLine = ResultToLosLine(singleLos.Result, mGameWorld.RuntimeGrid, context.Entity, out debugInfo, ShowDetail);
            if (debugInfo != null)
            {
                breakingPosition = debugInfo.LosBreakingPosition;
            }

            singleResultDescription = DescriptionFromDebugInfo(debugInfo, context.Entity, context.Other, drawerResult.EnhandedSightWorked, drawerResult.IsInNearSight, drawerResult.EnhancedSight);

            // Disposing first destroys any previous line and breaking marker, so reusing a result
            // object leaves no old visuals behind.
            singleLos.Dispose();
            singleLos.Description = singleResultDescription;
            singleLos.Line = losLine;
            singleLos.LosBreakingPosition = breakingPosition;

            if (losLine != null)
            {
                // GetColor reads the Description assigned above, so the description has to be set
                // before this call.
                losLine.Visualizer.SetColor(singleLos.GetColor().ToUnityWithAlpha());
                losLine.Show();
            }
        }

        /// <summary>
        /// Order matters: concealment wins over squad sight, squad sight over near detection, and
        /// near detection over a failed enhanced check. With no debug info or a failed check, the
        /// result is always Broken.
        /// </summary>
        private SingleResultDescription DescriptionFromDebugInfo(LineOfSightResultHeight.DebugInfo debugInfo, Entity source, Entity target,
            bool enhancedSightWorked, bool isInNearSight, IEnhancedSight enhancedSight)
        {
            bool isConcealedFromTarget = mGameWorld.ConcealmentSystem.IsConcealed(target, source);

            if (debugInfo != null && debugInfo.Success)
            {
                if (isConcealedFromTarget)
                {
                    return SingleResultDescription.Concealed;
                }
                if (enhancedSightWorked)
                {
                    return SingleResultDescription.SquadSight;
                }
                if (isInNearSight)
                {
                    return SingleResultDescription.Ok;
                }
                if (enhancedSight != null)
                {
                    return SingleResultDescription.SquadSightNotSpotted;
                }
            }

            // Also reached when debugInfo succeeded but the target is not concealed, enhanced
            // sight did not work, the target is not in near sight and there is no enhanced sight.
            return SingleResultDescription.Broken;
        }

        /// <summary>
        /// Returns null and leaves debugInfo null when the result has no links. Otherwise the path
        /// has at most two points: the first link's FromCell computed relative to the source, which
        /// is skipped when showDetail is true, and the last link's cell at EntityHeight.Zero. For
        /// example, three links without detail give a line from link 0's FromCell to link 2's Cell.
        /// </summary>
        public static LosLine ResultToLosLine(ILineOfSightResult result, IRuntimeGrid grid, Entity source, out LineOfSightResultHeight.DebugInfo debugInfo, bool showDetail)
        {
            LosLine losLine = null;
            debugInfo = null;
            if (result.Links != null && result.Links.Count > 0)
            {
                var worldLinks = new List<LosWorldPosition>();
                debugInfo = result.CreateDebugWorldLinks(ref worldLinks);
                var path = new List<Vector3D>();
                if (!showDetail)
                {
                    var firstPoint = LosWorldPosition.PositionToVector3D(result.Links[0].FromCell.Position, grid, source);
                    path.Add(firstPoint);
                }

                var lastPoint = LosWorldPosition.PositionToVector3D(EntityHeight.Zero, result.Links.Last().Cell.Position, grid);
                path.Add(lastPoint);
                losLine = new LosLine(path, mPrefabFactory);
            }
            return losLine;
        }
    }

    /// <summary>
    /// One line-of-sight outcome for a target. It owns its Unity visuals, the LosLine and the
    /// optional breaking-position sphere, and releases both in Dispose.
    /// </summary>
    public class SingleLosVisualizationResult : ISingleLosVisualizationResult, IDisposable
    {
        public LosLine Line;
        public ILineOfSightResult Result;
        public Entity Target;
        private GameObject mLosBreakingObject;

        public SingleLosVisualizationResult(Entity entity)
        {
            Target = entity;
        }

        public SingleResultDescription Description { get; set; }
        public Vector3D LosBreakingPosition { get; set; }

        /// <summary>
        /// Both references are nulled after release, so a second call finds nothing to destroy.
        /// </summary>
        public void Dispose()
        {
            if (Line != null)
            {
                Line.Dispose();
            }

            Line = null;
            if (mLosBreakingObject != null)
            {
                UnityEngine.Object.Destroy(mLosBreakingObject);
                mLosBreakingObject = null;
            }
        }

        public ILineOfSightResult LineOfSightResult { get { return Result; } }

        /// <summary>
        /// SquadSight and Ok share blue. SquadSightNotSpotted and OutOfRange fall through to
        /// grey.
        /// </summary>
        public Color GetColor()
        {
            UnityEngine.Color uC;

            switch (Description)
            {
                case SingleResultDescription.Broken:
                    uC = UnityEngine.Color.red;
                    break;
                case SingleResultDescription.Concealed:
                    uC = UnityEngine.Color.cyan;
                    break;
                case SingleResultDescription.SquadSight:
                    uC = UnityEngine.Color.blue;
                    break;
                case SingleResultDescription.Ok:
                    uC = UnityEngine.Color.blue;
                    break;
                default:
                    uC = UnityEngine.Color.grey;
                    break;
            }
            // Copies the Unity color channel by channel into the compatibility Color type.
            return new Color
            {
                A = uC.a,
                R = uC.r,
                G = uC.g,
                B = uC.b
            };
        }

        /// <summary>
        /// A sphere marker is only placed for Broken, at half its default scale.
        /// </summary>
        public void ShowLosBreakingPosition()
        {
            if ( Description == SingleResultDescription.Broken )

            {
                mLosBreakingObject = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                mLosBreakingObject.transform.position = LosBreakingPosition.ToVector3();
                mLosBreakingObject.transform.localScale = mLosBreakingObject.transform.localScale * 0.5f;
            }
        }

        /// <summary>
        /// The description name, with ", SideStep" appended when the result used a side step, e.g.
        /// "Broken, SideStep".
        /// </summary>
        public string GetNote()
        {
            var msg = Description.ToString();
            if (Result != null && Result.IsSideStep)
            {
                msg += ", SideStep";
            }
            return msg;
        }
    }

    /// <summary>
    /// A world-space polyline and its renderer. The path is converted to Unity vectors once, at
    /// construction.
    /// </summary>
    public class LosLine : IDisposable
    {
        public IEnumerable<Vector3> Path;
        public DirectLineVisualizer Visualizer;

        public LosLine(IEnumerable<Vector3D> path, IPrefabFactory factory)
        {
            // ToList materializes the converted points, so each Show reuses them instead of
            // re-running the projection over the source enumerable.
            Path = path.Select(p => new Vector3(p.X, p.Y, p.Z)).ToList();
            Visualizer = new DirectLineVisualizer(factory, "Prefabs/Map/LosRenderer");
        }

        /// <summary>
        /// Releases the visualizer and leaves Path as it is.
        /// </summary>
        public void Dispose()
        {
            Visualizer.Dispose();
        }

        public void Show()
        {
            Visualizer.Show(Path);
        }
    }
}
