/*
 * Tests a status value against Treshold using the configured Comparison; the fields, including
 * Target, are protobuf-net members 1 to 4.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using ProtoBuf;
using System;


namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
    [Serializable]
    [ProtoContract]
    public class StatusValueTriggerCondition
    {

        [ProtoMember(1)]
        public int StatusValue { get; set; }
        [ProtoMember(2)]
        public int Treshold { get; set; }
        [ProtoMember(3)]
        public StatusValueThresholdComparison Comparison { get; set; }

        [ProtoMember(4)]
        public StatusValueConditionTarget Target  { get; set; }
        [UsedImplicitly]
        public StatusValueTriggerCondition()
        {
        }

        /// <summary>
        /// Evaluates value op Treshold with value on the left; with Treshold 3, GreaterOrEqual
        /// accepts 3 and 4, and Lesser accepts 2.
        /// </summary>
        public bool CompareWith(int value)
        {
            switch (Comparison)
            {
                case StatusValueThresholdComparison.GreaterOrEqual:
                 
                    return value >= Treshold;
                case StatusValueThresholdComparison.Equal:
                   
                    return value == Treshold;
                case StatusValueThresholdComparison.LesserOrEqual:
                  
                    return value <= Treshold;
                case StatusValueThresholdComparison.Greater:
                 
                    return value > Treshold;
                case StatusValueThresholdComparison.Lesser:
                  
                    return value < Treshold;
                case StatusValueThresholdComparison.ModuloIsZero:
                   
                    // Treshold must be nonzero here or % throws DivideByZeroException; with
                    // Treshold 3, values 6 and -6 pass while 7 fails.
                    return value % Treshold == 0;
                default:
                    // Any Comparison value not listed above throws.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
