/*
 * Exposes a disposable hover flag for an entity that is written through SetIsHovered.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.ViewModels
{
    public interface IEntityViewModel : IDisposable
    {
        IObservableValue<bool> IsHovered { get; }

        void SetIsHovered(bool isHovered);
    }
}
