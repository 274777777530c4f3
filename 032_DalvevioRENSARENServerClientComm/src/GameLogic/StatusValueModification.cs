/*
 * Record of one change to a StatusValue: the value before and after, the requested and the actual
 * delta, and for modifier changes the modifier and the operation. The constructor and setters are
 * private, so instances come only from the factory methods.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class StatusValueModification
    {
        public int ID { get; private set; }

        public float OriginalValue { get; private set; }

        public float Value { get; private set; }

        public float OriginalDelta { get; private set; }

        public float Delta { get; private set; }

        /// <summary>
        /// The operation that caused this modification.
        /// </summary>
        public StatusValueModificationOperation Operation { get; private set; }

        public StatusValueModifier Modifier { get; private set; }

        StatusValueModification()
        {
        }

        /// <summary>
        /// Value and Delta are read from the StatusValue itself, so this must be called after the
        /// change has been applied. Operation stays at its default and Modifier stays null.
        /// </summary>
        internal static StatusValueModification CreateForValueSet(StatusValue statusValue, float originalValue, float originalDelta)
        {
            return new StatusValueModification
            {
                ID = statusValue.Id,
                OriginalValue = originalValue,
                OriginalDelta = originalDelta,
                Value = statusValue.Value,
                Delta = statusValue.Value - originalValue
            };
        }

        /// <summary>
        /// Also reads the current Value, so callers must add or remove the modifier and clamp
        /// first.
        /// </summary>
        internal static StatusValueModification CreateForModifierChange(StatusValue statusValue, float originalValue, StatusValueModifier modifier, StatusValueModificationOperation operation)
        {
            var value = statusValue.Value;
            return Create(statusValue.Id, originalValue, value, modifier, operation);
        }

        /// <summary>
        /// Here OriginalDelta and Delta are both value minus originalValue, so no requested delta
        /// is kept apart from the actual one. Example: 10 to 7 gives -3 for both.
        /// </summary>
        public static StatusValueModification Create(int id, float originalValue, float value, StatusValueModifier modifier = null, StatusValueModificationOperation operation = StatusValueModificationOperation.None)
        {
            return new StatusValueModification
            {
                ID = id,
                OriginalValue = originalValue,
                OriginalDelta = value - originalValue,
                Delta = value - originalValue,
                Value = value,
                Modifier = modifier,
                Operation = operation,
            };
        }

        public override string ToString()
        {
            return $"{GameLogicIDs.GetPropertyName(ID)}, OriginalValue: {OriginalValue}, Value: {Value}, OriginalDelta: {OriginalDelta}, Delta: {Delta}, operation: {Operation}, modifier: {Modifier}";
        }
    }
}
