/*
 * Holds one settable Action<T> slot, with no change notification.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ObservableAction<T> : IObservableAction<T>
    {
        #region Properties

        public Action<T> Value { get; set; }

        #endregion
    }
}
