namespace Dalvevio.GameLogic.Effects
{
    /// <summary>
    /// Reports a change of one status value: the requested delta and the delta actually applied
    /// after capping, with the values before and after.
    /// </summary>
    public class StatusValueChangedFeedback : AnOperationFeedback
    {
        public StatusValueChangedFeedback(ulong statusValueId, float requestedDelta, float actualDelta, float previousValue, float currentValue)
        {
            StatusValueId = statusValueId;
            RequestedDelta = requestedDelta;
            ActualDelta = actualDelta;
            PreviousValue = previousValue;
            CurrentValue = currentValue;
        }

        public ulong StatusValueId { get; private set; }

        public float RequestedDelta { get; private set; }

        public float ActualDelta { get; private set; }

        public float PreviousValue { get; private set; }

        public float CurrentValue { get; private set; }


        public override string ToString()
        {
            return string.Format("StatusValueChangedFeedback: Id {0}, RequestedDelta {1}, ActualDelta {2}, PreviousValue {3}, CurrentValue {4}",
                                 StatusValueId, RequestedDelta, ActualDelta, PreviousValue, CurrentValue);
        }
    }
}
