/*
 * Per-type template entry holding the type, a Predicate over data items, and a callback that
 * builds an IUserInterfaceBase from one item. A third callback disposes such an interface.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace Dalvevio.Unity.NGUI.DataBinding
{
  public interface ITemplateTypeEntry<TData>
  {
    Type Type { get; }
    Action<IUserInterfaceBase> DisposeCallback { get; }
    Func<TData, IUserInterfaceBase> CreateCallback { get; }
    Predicate<TData> Filter { get; }
  }
}
