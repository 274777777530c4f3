/*
 * Rebuilds a set of child bindings whenever an observed value changes. Initialize subscribes and
 * runs the rebuild once for the current value. Each rebuild converts the value, disposes the
 * repository, lets the setup callback register bindings for the converted value, and initializes
 * the repository. The single-type variant passes the value through unchanged.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class HierarchicalValueBinding<TInput, TOutput> : IBinding
    {
        private readonly IObservableValue<TInput> mValue;
        private readonly Func<TInput, TOutput> mConverter;
        private readonly Action<TOutput, BindingRepository> mBindingSetup;

        private readonly BindingRepository mBindings = new BindingRepository();

        public HierarchicalValueBinding(IObservableValue<TInput> value, Func<TInput, TOutput> converter, Action<TOutput, BindingRepository> bindingSetup)
        {
            mValue = value;
            mConverter = converter;
            mBindingSetup = bindingSetup;
        }

        private void OnValueChanged(TInput value)
        {
            // Dispose comes before the setup and Initialize after it, so the bindings registered
            // for the new value are the ones that get started.
            mBindings.Dispose();
            mBindingSetup(mConverter(value), mBindings);
            mBindings.Initialize();
        }

        public void Dispose()
        {
            mValue.ValueChanged -= OnValueChanged;
            mBindings.Dispose();
        }

        public void Initialize()
        {
            mValue.ValueChanged += OnValueChanged;
            OnValueChanged(mValue.Value);
        }
    }

    public class HierarchicalValueBinding<T> : HierarchicalValueBinding<T, T>
    {
        public HierarchicalValueBinding(IObservableValue<T> value, Action<T, BindingRepository> bindingSetup) : base(value, v => v, bindingSetup)
        {

        }
    }

}
