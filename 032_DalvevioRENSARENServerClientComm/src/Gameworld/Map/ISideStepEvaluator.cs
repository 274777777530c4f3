/*
 * Lists the possible side steps from a start position, either towards an end position or without
 * one, using the source's SideSteppingComponent. It also lists the wall directions around a start
 * position.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface ISideStepEvaluator
    {
        IEnumerable<SideStepResult> GetSideSteps(IntVector2D startPosition, IntVector2D endPosition, SideSteppingComponent sourceSideSteppingComponent);

        IEnumerable<SideStepResult> GetSideSteps(IntVector2D startPosition, SideSteppingComponent sourceSideSteppingComponent);

        List<DirectionType> EvaluateWalls(IntVector2D startPosition);
    }
}
