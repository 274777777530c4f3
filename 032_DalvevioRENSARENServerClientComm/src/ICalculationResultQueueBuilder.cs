/*
 * Fluent builder for a calculation result queue. The three Add methods each return the builder so
 * calls can be chained before Build.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
  public interface ICalculationResultQueueBuilder
  {
    ICalculationResultQueue Build();
    ICalculationResultQueueBuilder AddSourceResult(ICalculationResult calculationResult);
    
    /// <summary>
    /// Unlike the source variants, this one ties the result to a specific entity.
    /// </summary>
    ICalculationResultQueueBuilder AddEntityResult(Entity entity, ICalculationResult calculationResult);
    
    ICalculationResultQueueBuilder AddSourceCostResult(ICalculationResult calculationResult);
  }
}
