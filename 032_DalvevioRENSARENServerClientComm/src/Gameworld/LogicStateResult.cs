/*
 * Pairs a control-flow verdict with calculation results collected along the way. The list is
 * created on the first Add or AddQueued call, and both calls append to it.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{    
    using System.Collections.Generic;


    public struct LogicStateResult
    {
        public static readonly LogicStateResult
        Continue = new LogicStateResult { Result = ControlFlowResult.Continue },
        Break = new LogicStateResult { Result = ControlFlowResult.Break };

        public ControlFlowResult Result;
        public List<ICalculationResult> QueuedResults { get; set; }

        /// <summary>
        /// Because LogicStateResult is a struct, the list created here belongs to the copy being
        /// changed. Calling this on the readonly Continue or Break fields changes only a temporary
        /// copy.
        /// </summary>
        public void AddQueued(ICalculationResult result)
        {
            if (QueuedResults == null)            
                QueuedResults = new List<ICalculationResult>();            

            QueuedResults.Add(result);
        }

        public void Add(ICalculationResult result)
        {
            AddQueued(result);
        }
    }
}
