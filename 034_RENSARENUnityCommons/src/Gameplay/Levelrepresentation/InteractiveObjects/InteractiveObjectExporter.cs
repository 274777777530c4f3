/*
 * Builds serializable definitions for the interactive objects in the loaded scene. Each
 * InteractiveObjectRoot becomes one InteractiveObjectDefinition. Its states come from
 * InteractiveObjectState children and its transitions from InteractiveObjectTransition children.
 * Per-cell occupation and interaction tiles come from the grid sampling hits that belong to that
 * root. The steps must run in order: per-cell setup looks states up by id, so states must exist
 * first, and diagonal interaction links are derived from the straight links that per-cell setup
 * has just added. Extra components come from IAdditionalComponentProvider components on the root
 * and on the state objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;
using RENSAREN.UnityCommons.Data;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects
{
    /// <summary>
    /// Holds no fields and every helper is static, so the only thing passed between steps is the
    /// InteractiveObjectStateComponent being filled for the current root.
    /// </summary>
    [IgnoreForCoverage]
    public class InteractiveObjectExporter : IInteractiveObjectExporter
    {
        /// <summary>
        /// Returns one entry per root, in the order FindObjectsOfType yields them; by default that
        /// call skips inactive objects, so disabled roots are not exported. A root without a
        /// UniqueGameObjectIdentifier makes the private overload return null, and that null is
        /// added to the array as is.
        /// </summary>
        public InteractiveObjectDefinition[] Export(GridViewModel gridViewModel)
        {
            var interactiveObjectDefinitions = new List<InteractiveObjectDefinition>();
            var interactiveObjectRoots = GameObject.FindObjectsOfType<InteractiveObjectRoot>();

            for (var i = 0; i < interactiveObjectRoots.Length; i++)
            {
                var interactiveObjectRoot = interactiveObjectRoots[i];
                // Each root gets only the hits whose Root is that same object. FindAll scans the
                // whole hit list once per root, so the cost grows with roots times hits.
                interactiveObjectDefinitions.Add(Export(interactiveObjectRoot, gridViewModel.InteractiveObjectHits.FindAll(h =>
                {
                    return h.Root == interactiveObjectRoot;
                })));
            }

            return interactiveObjectDefinitions.ToArray();
        }

        /// <summary>
        /// Builds one definition. When the root's GameObject has no UniqueGameObjectIdentifier, it
        /// logs an error and returns null before any other work, because the definition's id is
        /// taken from that component.
        /// </summary>
        private static InteractiveObjectDefinition Export(InteractiveObjectRoot interactiveObjectRoot, List<GridSampling.InteractiveObjectHit> interactiveObjectHits)
        {
            var uniqueGameObjectIdentifier = interactiveObjectRoot.gameObject.GetComponent<UniqueGameObjectIdentifier>();

            if (uniqueGameObjectIdentifier == null)
            {
                Debug.LogError("InteractiveObjectExporter: Unique Game Object Identifier missing for interactive object");
                return null;
            }

            var rootPosition = interactiveObjectRoot.transform.position;
            // Only x and z are kept and y is dropped; the int cast truncates toward zero, so x =
            // 3.7 gives 3 and x = -0.5 gives 0. SetupPerCellDefinitions subtracts this same value
            // from hit positions, so all tile positions are relative to this cell.
            var rootPosition2D = new IntVector2D((int)rootPosition.x, (int)rootPosition.z);

            EntityTemplate template;
            // The boolean result is not checked. If template ends up null, SetupStatesDefinitions
            // treats it as having neither tile component and gives every state both.
            StaticDataRepository.Instance.StaticData.GameData.EntityDefinitions.TryGetTemplate(interactiveObjectRoot.Template, out template);

            var interactiveObjectStateComponent = new InteractiveObjectStateComponent();
            // Passing true includes inactive children. This matters because normally only one
            // state object is active, yet every state must be exported, and activity decides the
            // initial state.
            SetupStatesDefinitions(template, interactiveObjectStateComponent, interactiveObjectRoot.gameObject.GetComponentsInChildren<InteractiveObjectState>(true));
            SetupStateTransitions(interactiveObjectStateComponent, interactiveObjectRoot.GetComponentsInChildren<InteractiveObjectTransition>(true));
            // Each hit is matched to a state by id, so this step must come after
            // SetupStatesDefinitions. SetupDiagonalLinks must come after this step because it
            // reads the straight links added here.
            SetupPerCellDefinitions(interactiveObjectStateComponent, interactiveObjectHits, rootPosition2D);
            SetupDiagonalLinks(interactiveObjectStateComponent);

            // AdditionalComponents uses providers on the root GameObject only; providers on and
            // below each state object are gathered per state instead.
            var interactiveObjectDefinition = new InteractiveObjectDefinition
            {
                Position = rootPosition2D,
                TemplateId = interactiveObjectRoot.Template,
                InteractiveObjectStateComponent = interactiveObjectStateComponent,
                AdditionalComponents = GatherAdditionalComponents(interactiveObjectRoot.gameObject, false),
                UnqiueId = uniqueGameObjectIdentifier.Id
            };

            return interactiveObjectDefinition;
        }

        /// <summary>
        /// Calls CreateComponent once on each IAdditionalComponentProvider found. With
        /// includeChildObjects false it looks only on owner. With true it also looks at all
        /// descendants, inactive ones included. When nothing is found, the result is an empty list.
        /// </summary>
        private static ExtendedList<IInstantiableComponent> GatherAdditionalComponents(GameObject owner, bool includeChildObjects = false)
        {
            var additionalComponents = new ExtendedList<IInstantiableComponent>();
            IAdditionalComponentProvider[] additionalComponentProviders;

            if (includeChildObjects)
            {
                additionalComponentProviders = owner.GetComponentsInChildren<IAdditionalComponentProvider>(true);
            }
            else
            {
                additionalComponentProviders = owner.GetComponents<IAdditionalComponentProvider>();
            }

            additionalComponents.AddRange(additionalComponentProviders.Select(p => p.CreateComponent()));
            return additionalComponents;
        }

        /// <summary>
        /// For each state, only the first TileInteractionComponent is used, and states without one
        /// are skipped. Every interaction tile is tested against all four diagonals, and a diagonal
        /// link is added only when CheckDiagonalInteractionTileLink finds a supporting pair of
        /// straight links.
        /// </summary>
        private static void SetupDiagonalLinks(InteractiveObjectStateComponent interactiveObjectStateComponent)
        {
            foreach (var interactiveObjectState in interactiveObjectStateComponent.States)
            {
                var interactionComponent = interactiveObjectState.Components.OfType<TileInteractionComponent>()
                    .FirstOrDefault();

                if (interactionComponent != null)
                {
                    foreach (var interactionTile in interactionComponent.Interactions)
                    {
                        CheckDiagonalInteractionTileLink(interactionTile, interactionComponent, DirectionType.NorthWest);
                        CheckDiagonalInteractionTileLink(interactionTile, interactionComponent, DirectionType.NorthEast);
                        CheckDiagonalInteractionTileLink(interactionTile, interactionComponent, DirectionType.SouthWest);
                        CheckDiagonalInteractionTileLink(interactionTile, interactionComponent, DirectionType.SouthEast);
                    }
                }
            }
        }

        /// <summary>
        /// Each hit updates the occupation tile and, where relevant, the interaction tile of its
        /// state at the hit's root-relative cell. Precondition: every hit's state id matches a
        /// state in States. Otherwise Find returns null and reading its Components throws a
        /// NullReferenceException.
        /// </summary>
        private static void SetupPerCellDefinitions(InteractiveObjectStateComponent interactiveObjectStateComponent,
            List<GridSampling.InteractiveObjectHit> interactiveObjectHits, IntVector2D rootPosition2D)
        {
            foreach (var hit in interactiveObjectHits)
            {
                var state = interactiveObjectStateComponent.States.Find(p => p.Id == hit.State.Id);

                var occupationComponent =
                    state.Components.Find(p => p is TileOccupationComponent) as TileOccupationComponent;
                // Example: a root at (10, 4) and a hit at grid (12, 3) give the relative position
                // (2, -1).
                var relativePosition = hit.GridPosition.ToIntVector2D() - rootPosition2D;

                // An existing tile at the same relative position is reused, so a cell's center hit
                // and directional hits build up one tile together. If the state has no
                // TileOccupationComponent, a new tile is still built but is never added.
                var occupationTile = occupationComponent?.Occupations.Find(p => p.RelativePositionInt2D == relativePosition);
                var occupationTileAlreadyAdded = false;

                if (occupationTile == null)
                {
                    occupationTile = new OccupationTile
                    {
                        RelativePosition = relativePosition,
                        Links = new OccupationLinkChangeCollection()
                    };
                }
                else
                {
                    occupationTileAlreadyAdded = true;
                }

                // For a reused tile, each hit with a Blockade overwrites BlocksPosition, so the
                // last such hit for the cell decides it.
                if (hit.Blockade != null)
                {
                    occupationTile.BlocksPosition = hit.Blockade.IsBlocking;
                }


                var interactionComponent =
                    state.Components.Find(p => p is TileInteractionComponent) as TileInteractionComponent;
                // A center hit gives the cell its skills and targetability. A non-center hit
                // describes the cell's edge toward hit.Direction.
                if (hit.IsCenter)
                {
                    if (hit.Skills != null && interactionComponent != null)
                    {
                        var interactionTile = interactionComponent.Interactions.FirstOrDefault(tile =>
                        {
                            return tile.RelativePosition == relativePosition;
                        });

                        if (interactionTile == null)
                        {
                            interactionTile = new InteractionTile();
                            interactionTile.RelativePosition = relativePosition;
                            interactionComponent.WithInteraction(interactionTile);
                        }

                        // Skill ids are appended as is, so two center hits for the same cell and
                        // state add their lists one after the other.
                        interactionTile.SkillIds.AddRange(hit.Skills.Skills);
                    }

                    if (hit.GameLogicParameters != null)
                    {
                        // Any game logic parameters on the center make the cell targetable,
                        // whatever their values.
                        occupationTile.Targetable = true;
                    }
                }
                else
                {
                    // Only straight directions create interaction links here; diagonal links are
                    // derived afterwards from these in SetupDiagonalLinks.
                    if (hit.ValidLink != null && interactionComponent != null &&
                        hit.Direction.IsStraight())
                    {
                        var interactionTile = interactionComponent.Interactions.FirstOrDefault(tile =>
                        {
                            return tile.RelativePosition == relativePosition;
                        });

                        if (interactionTile == null)
                        {
                            interactionTile = new InteractionTile {RelativePosition = relativePosition};
                            interactionComponent.WithInteraction(interactionTile);
                        }

                        interactionTile.Links.Add(new InteractionTileLink {DirectionType = hit.Direction, IsValidInteractionLink = true});
                    }
                }

                if (hit.GameLogicParameters != null)
                {
                    if (hit.IsCenter)
                    {
                        // A not-walkable center leaves the tile's height unchanged, so such a cell
                        // is added later only if something else marks it.
                        if (hit.GameLogicParameters.Walkability != CellWalkableType.NotWalkable)
                        {
                            occupationTile.Height = hit.TopDownHeight;
                        }
                    }
                    else
                    {
                        // When no link exists for this direction, a new one is created and added
                        // before its fields are set. A later hit in the same direction overwrites
                        // the parameters of the same link.
                        var link = occupationTile.Links[hit.Direction];
                        if (link == null)
                        {
                            link = new OccupationLink();
                            occupationTile.Links.Add(link);
                        }
                        link.Direction = hit.Direction;
                        link.ConcealmentType = hit.GameLogicParameters.Concealment;
                        link.CoverType = hit.GameLogicParameters.Cover;
                        link.CutCornerType = hit.GameLogicParameters.CutCorner;
                        link.HeightConquer = hit.GameLogicParameters.HeightConquer;
                        link.WalkableType = hit.GameLogicParameters.Walkability;
                        if (hit.GameLogicParameters.LineOfSight == CellLoSBlockingType.IsBlocking)
                        {
                            // Each blocking hit adds one entry with its top-down and bottom-up
                            // heights; non-blocking hits add nothing.
                            link.LineOfSightHeightData.Add(CellLoSBlockingType.IsBlocking, hit.TopDownHeight, hit.BottomUpHeight);
                        }
                        // Link height only ever rises, keeping the largest top-down height among
                        // walkable hits for that direction. For example, hits at 0.5 and then 0.3
                        // leave 0.5.
                        if (hit.GameLogicParameters.Walkability != CellWalkableType.NotWalkable && hit.TopDownHeight > link.Height)
                        {
                            link.Height = hit.TopDownHeight;
                        }
                    }
                }

                // A reused tile is already in the list. A new tile is added only if it carries
                // data: blocking, any link, positive height or targetable. Cells without any of
                // these are left out.
                if (occupationComponent != null && !occupationTileAlreadyAdded)
                {
                    if (occupationTile.BlocksPosition || occupationTile.Links.Length > 0 || occupationTile.Height > 0 ||
                        occupationTile.Targetable)
                    {
                        occupationComponent.Add(occupationTile);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces Transitions with a new array. A transition with no From, a To of 0, or no
        /// activities is skipped. Every other transition yields one TriggerScriptTransition per
        /// From id. For example, From {1, 2} with To 3 gives 1→3 and 2→3, and each gets its own
        /// converted activity list.
        /// </summary>
        private static void SetupStateTransitions(InteractiveObjectStateComponent interactiveObjectStateComponent,
            InteractiveObjectTransition[] transitions)
        {
            var stateComponentTransitions = new List<StateComponent.Transition>();

            foreach (var interactiveObjectTransition in transitions)
            {
                if (interactiveObjectTransition.From.Length == 0 || interactiveObjectTransition.To == 0 ||
                    interactiveObjectTransition.OnTransitionActivities.Count == 0)
                {
                    continue;
                }

                foreach (var from in interactiveObjectTransition.From)
                {
                    var scriptTransition = new TriggerScriptTransition
                    {
                        From = from,
                        To = interactiveObjectTransition.To,
                        OnTransitionTriggerScriptActivities = RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export.DefaultLevelFactory.ConvertToActivityRefs(interactiveObjectTransition.OnTransitionActivities)
                    };

                    stateComponentTransitions.Add(scriptTransition);
                }
            }

            interactiveObjectStateComponent.Transitions = stateComponentTransitions.ToArray();
        }

        /// <summary>
        /// When the template already has a tile component, that component is not added to the
        /// states here. SetupPerCellDefinitions then finds one only if a provider supplied it, and
        /// otherwise skips that part for the state's cells.
        /// </summary>
        private static void SetupStatesDefinitions(EntityTemplate template, InteractiveObjectStateComponent interactiveObjectStateComponent,
            InteractiveObjectState[] interactiveObjectStates)
        {
            var templateIsInteractive = template?.HasComponent<TileInteractionComponent>() ?? false;
            var templateIsOccupying = template?.HasComponent<TileOccupationComponent>() ?? false;

            foreach (var interactiveObjectState in interactiveObjectStates)
            {
                var state = new TriggerScriptStateDefinition
                {
                    Id = interactiveObjectState.Id,
                    OnEnterTriggerScriptActivities = RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export.DefaultLevelFactory.ConvertToActivityRefs(interactiveObjectState.OnEnterActivities),
                    OnExitTriggerScriptActivities = RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export.DefaultLevelFactory.ConvertToActivityRefs(interactiveObjectState.OnExitActivities),
                    Components = GatherAdditionalComponents(interactiveObjectState.gameObject, true)
                };

                // The state is added before its component list is completed; it is the same
                // object, so the components added below still appear in States.
                interactiveObjectStateComponent.States.Add(state);

                if (!templateIsOccupying)
                {
                    state.Components.Add(new TileOccupationComponent());
                }

                if (!templateIsInteractive)
                {
                    state.Components.Add(new TileInteractionComponent());
                }

                // Any descendant whose name contains "anchor_", ignoring case, becomes an anchor. Its position is
                // in world space.
                var anchors = interactiveObjectState.gameObject
                    .GetComponentsInChildren<Transform>(true)
                    .Where(c => c.name.ToLower().Contains("anchor_"));

                var anchorsComponent = new InteractiveObjectAnchorsComponent();

                foreach (var anchor in anchors)
                {
                    var newAnchor = new InteractiveObjectAnchorsComponent.Anchor();
                    newAnchor.Position = new SerializableVector3(anchor.position.x, anchor.position.y, anchor.position.z);
                    var anchorName = anchor.name.ToLower();
                    // The name is already lowercase, so the ordinal search matches the ToLower
                    // filter above. LastIndexOf keeps only the text after the last marker:
                    // "door_anchor_left" gives "left" and "anchor_a_anchor_b" gives "b".
                    int anchorStringIndex = anchorName.LastIndexOf("anchor_", StringComparison.Ordinal);
                    var formattedAnchorName = anchorName.Remove(0, anchorStringIndex + "anchor_".Length).ToLower();
                    newAnchor.Name = formattedAnchorName;
                    anchorsComponent.Anchors.Add(newAnchor);
                }

                // The anchors component is added even when no anchors were found, so every state
                // has one.
                state.Components.Add(anchorsComponent);

                // If several states are active, the last one in GetComponentsInChildren order
                // wins. If none is active, InitialStateId keeps the value it was constructed with.
                if (interactiveObjectState.gameObject.activeInHierarchy)
                {
                    interactiveObjectStateComponent.InitialStateId = state.Id;
                }
            }
        }

        /// <summary>
        /// Splits the diagonal with SeparateAxis and throws ArgumentException unless that gives
        /// exactly two directions. It tests both orderings of the pair and skips the second when
        /// the first succeeds. Either success adds one valid link in the diagonal direction.
        /// </summary>
        private static void CheckDiagonalInteractionTileLink(InteractionTile interactionTile,
            TileInteractionComponent interactionComponent, DirectionType diagonal)
        {
            var links = diagonal.SeparateAxis();

            if (links.Length != 2)
            {
                throw new ArgumentException($"{diagonal} doesn't contain two sperate axis");
            }

            var link0 = links[0];
            var link1 = links[1];

            var is2LinkActiveForLink1 = false;
            var is2LinkActiveForLink2 = ValidateInteractionTileLink(interactionTile, interactionComponent, link0, link1, diagonal);

            if (!is2LinkActiveForLink2)
            {
                is2LinkActiveForLink1 = ValidateInteractionTileLink(interactionTile, interactionComponent, link1, link0, diagonal);
            }

            if (is2LinkActiveForLink2 || is2LinkActiveForLink1)
            {
                interactionTile.Links.Add(new InteractionTileLink { DirectionType = diagonal, IsValidInteractionLink = true });
            }
        }

        /// <summary>
        /// If the tile already has a valid link toward firstLinkDirection, secondLink stays null
        /// and the result is false. Otherwise it looks for a tile one step toward
        /// firstLinkDirection. If that tile exists, success needs a valid link toward
        /// secondLinkDirection on it. If that tile is missing, it looks at the diagonal neighbour,
        /// and success needs a valid link toward the inverse of secondLinkDirection. For NorthEast
        /// split into North and East: a tile with no valid north link whose north neighbour has a
        /// valid east link succeeds.
        /// </summary>
        private static bool ValidateInteractionTileLink(InteractionTile interactionTile,
            TileInteractionComponent interactionComponent, DirectionType firstLinkDirection, DirectionType secondLinkDirection, DirectionType diagonalDirection)
        {
            var checkSuccessful = false;
            var firstLink = interactionTile.Links.FirstOrDefault(l => l.DirectionType == firstLinkDirection);

            InteractionTileLink secondLink = null;

            if(firstLink == null || !firstLink.IsValidInteractionLink)
            {
                var relativePostion = interactionTile.RelativePosition + firstLinkDirection.ToVector();

                var firstIntereactionTile = interactionComponent.Interactions.FirstOrDefault(t => t.RelativePosition == relativePostion);

                if (firstIntereactionTile == null)
                {
                    relativePostion = interactionTile.RelativePosition + diagonalDirection.ToVector();

                    firstIntereactionTile =
                        interactionComponent.Interactions.FirstOrDefault(t => t.RelativePosition == relativePostion);

                    if (firstIntereactionTile != null)
                    {
                        secondLink = firstIntereactionTile.Links.FirstOrDefault(l =>
                            l.DirectionType == secondLinkDirection.Inverse());
                    }
                }
                else
                {
                    secondLink = firstIntereactionTile.Links.FirstOrDefault(l =>
                        l.DirectionType == secondLinkDirection);
                }
            }

            if (secondLink != null && secondLink.IsValidInteractionLink)
            {
                checkSuccessful = true;
            }

            return checkSuccessful;
        }
    }
}
