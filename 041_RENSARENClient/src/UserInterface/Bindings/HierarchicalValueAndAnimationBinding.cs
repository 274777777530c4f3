/*
 * Rebuilds a group of child bindings and animations whenever an observable value changes.
 * Initialize subscribes to the value and runs the setup once for the current value. Each later
 * change disposes the previous children, converts the new value, and lets the setup callback
 * refill the same two repositories, initializing bindings before animations. The single-type
 * subclass uses an identity converter.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.Bindings
{
    public class HierarchicalValueAndAnimationBinding<TInput, TOutput> : IBinding
    {
        private readonly IObservableValue<TInput> mValue;
        private readonly Func<TInput, TOutput> mConverter;
        private readonly Action<TOutput, BindingRepository, AnimationRepository> mBindingSetup;
        private readonly AnimationRepository mAnimations;

        private readonly BindingRepository mBindings = new BindingRepository();

        public HierarchicalValueAndAnimationBinding(IObservableValue<TInput> value, Func<TInput, TOutput> converter,
            Action<TOutput, BindingRepository, AnimationRepository> bindingSetup, IUpdateDispatcher dispatcher)
        {
            mAnimations = new AnimationRepository(dispatcher);
            mValue = value;
            mConverter = converter;
            mBindingSetup = bindingSetup;
        }

        private void OnValueChanged(TInput value)
        {
            // Teardown comes first: if the value goes from A to B, everything the callback set up
            // for A is released before B's setup runs, so A's bindings do not stay live.
            mAnimations.Dispose();
            mBindings.Dispose();
            mBindingSetup(mConverter(value), mBindings, mAnimations);
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        public void Dispose()
        {
            // Unsubscribing first stops a late change from rebuilding children after teardown.
            mValue.ValueChanged -= OnValueChanged;
            mBindings.Dispose();
            mAnimations.Dispose();
        }

        public void Initialize()
        {
            mValue.ValueChanged += OnValueChanged;
            // Runs the setup immediately, so the children reflect the current value without
            // waiting for a change.
            OnValueChanged(mValue.Value);
        }
    }

    public class HierarchicalValueAndAnimationBinding<T> : HierarchicalValueAndAnimationBinding<T, T>
    {
        public HierarchicalValueAndAnimationBinding(IObservableValue<T> value, Action<T, BindingRepository, AnimationRepository> bindingSetup, 
            IUpdateDispatcher dispatcher) :
            base(value, v => v, bindingSetup, dispatcher)
        {
        }
    }
}
