/*
 * Gathers bindings between observable values, collections, UI elements and callbacks into one list
 * so that they share a lifecycle. Each public helper wraps its arguments in an IBinding and
 * appends it, often folding a filter, converter, color choice or translation into the setter
 * delegate; no helper calls Initialize on what it adds. Initialize then calls Initialize on every
 * stored binding in the order they were added. Dispose disposes them in that same order and
 * empties the list, after which the repository can be filled and initialized again. The
 * hierarchical helpers hand their setup callbacks a BindingRepository as a parameter.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.Interfaces.Wrapper;
using UnityEngine;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class BindingRepository : IDisposable
    {
        /// <summary>
        /// Insertion order here is the order of Initialize and Dispose calls. Because this is a
        /// List being enumerated, adding a binding to this same repository from a callback that
        /// runs inside Initialize or Dispose makes the loop throw InvalidOperationException.
        /// </summary>
        private readonly ICollection<IBinding> mBindings = new List<IBinding>();

        /// <summary>
        /// The setter runs on Initialize and on every later change, as ValueBinding is given no
        /// filter of its own. The added binding is returned, so a caller can keep it.
        /// </summary>
        public IBinding Bind<T>(IObservableValue<T> observable, Action<T> setter)
        {
            var binding = new ValueBinding<T>(observable, setter);
            // The returned instance is the one held in the list. Disposing it directly does not
            // remove it, so the repository's own Dispose still calls its Dispose again.
            mBindings.Add(binding);
            return binding;
        }

        public void ConditionalBind<T>(IObservableValue<T> observable, Action<T> setter, Predicate<T> filter)
        {
            // The filter sits inside the setter, so a rejected value is simply not passed on and
            // the target keeps what it last received. With filter v => v > 0 and values 3 then -1,
            // the setter sees only 3.
            mBindings.Add(new ValueBinding<T>(observable, (v) =>
                {
                    if (filter(v))
                        setter(v);
                }));
        }

        public void ConditionalBindOnValueChanged<T>(IObservableValue<T> observable, Action<T> setter, Predicate<T> filter)
        {
            // ChangedBinding only subscribes to ValueChanged, so unlike ConditionalBind nothing is
            // set on Initialize. The setter first runs on the next change that passes the filter.
            mBindings.Add(new ChangedBinding<T>(observable, (v) =>
                {
                    if (filter(v))
                        setter(v);
                }));
        }

        public void Bind<TInput, TOutput>(IObservableValue<TInput> observable, Action<TOutput> setter, Func<TInput, TOutput> converter)
        {
            // ConvertedValueBinding subscribes in its constructor, so changes reach the setter
            // from this call on, even before Initialize. Initialize then pushes the converted
            // current value.
            mBindings.Add(new ConvertedValueBinding<TInput, TOutput>(observable, converter, setter));
        }

        public void MultiBind<TInput, TOutput>(Func<IEnumerable<TInput>, TOutput> converter, Action<TOutput> setter, params IObservableValue<TInput>[] observables)
        {
            mBindings.Add(new MultiValueBinding<TInput, TOutput>(observables, converter, setter));
        }

        public void MultiBind<TInput1, TInput2, TOutput>(IObservableValue<TInput1> input1, IObservableValue<TInput2> input2, Action<TOutput> setter, Func<TInput1, TInput2, TOutput> converter)
        {
            // The setter gets converter(current1, current2) on Initialize, and again whenever
            // either input changes. Note that the DualValueBinding constructor takes the converter
            // first.
            mBindings.Add(new DualValueBinding<TInput1, TInput2, TOutput>(converter, setter, input1, input2));
        }

        public void MultiBind<TInput1, TInput2, TInput3, TOutput>(IObservableValue<TInput1> input1, IObservableValue<TInput2> input2, IObservableValue<TInput3> input3, Action<TOutput> setter, Func<TInput1, TInput2, TInput3, TOutput> converter)
        {
            mBindings.Add(new TripleValueBinding<TInput1, TInput2, TInput3, TOutput>(converter, setter, input1, input2, input3));
        }

        public void BindHierarchical<T>(IObservableValue<T> observable, Action<T, BindingRepository> bindingSetup)
        {
            mBindings.Add(new HierarchicalValueBinding<T>(observable, bindingSetup));
        }

        public void BindHierarchicalNotNull<T>(IObservableValue<T> observable, Action<T, BindingRepository> bindingSetup)
        {
            // Comparing with default(T) also catches value-type defaults. For T = int a value of
            // 0, and for bool the value false, skip bindingSetup just as null does.
            mBindings.Add(new HierarchicalValueBinding<T>(observable, (v, b) =>
                {
                    //if value = null, don't setup any sub-router
                    if (!Equals(v, default(T)))
                        bindingSetup(v, b);
                }));
        }

        public void BindHierarchical<TInput, TOutput>(IObservableValue<TInput> observable, Func<TInput, TOutput> transform, Action<TOutput, BindingRepository> bindingSetup)
        {
            mBindings.Add(new HierarchicalValueBinding<TInput>(observable, (input, bindings) =>
                {
                    // No check is made here, so transform is called with every value the
                    // observable gives, null included.
                    bindingSetup(transform(input), bindings);
                }));
        }

        public void BindHierarchicalNotNull<TInput, TOutput>(IObservableValue<TInput> observable, Func<TInput, TOutput> transform, Action<TOutput, BindingRepository> bindingSetup)
        {
            // The check is on the input, not on what transform returns. A non-null input whose
            // transform yields null still reaches bindingSetup.
            mBindings.Add(new HierarchicalValueBinding<TInput>(observable, (input, bindings) =>
                {
                    //if value = null, don't setup any sub-router
                    if (!Equals(input, default(TInput)))
                        bindingSetup(transform(input), bindings);
                }));
        }

        /// <summary>
        /// Each item of the collection gets its own repository, filled by onItemAdded and
        /// disposed when the item leaves.
        /// </summary>
        public void BindHierarchical<T>(IObservableCollection<T> collection, Action<T, BindingRepository> onItemAdded, Action<T> onItemRemoved)
        {
            mBindings.Add(new HierarchicalCollectionBinding<T>(collection, onItemAdded, onItemRemoved));
        }

        /// <summary>
        /// As above; what onItemAdded returns for an item is handed to onItemRemoved with it.
        /// </summary>
        public void BindHierarchical<TValue, TCustomData>(IObservableCollection<TValue> collection, Func<TValue, BindingRepository, TCustomData> onItemAdded, Action<TValue, TCustomData> onItemRemoved)
        {
            mBindings.Add(new HierarchicalCollectionBinding<TValue, TCustomData>(collection, onItemAdded, onItemRemoved));
        }

        public void BindOnce<T>(T value, Action<T> setter)
        {
            // The closure captures value as it is at this call, so reassigning the caller's
            // variable later has no effect. The contents of a referenced object can still change.
            mBindings.Add(new OneTimeBinding(() =>
                {
                    setter(value);
                }));
        }

        public void BindOnce<TInput, TOutput>(TInput value, Action<TOutput> setter, Func<TInput, TOutput> converter)
        {
            mBindings.Add(new OneTimeBinding(() =>
                {
                    setter(converter(value));
                }));
        }

        public void BindLocalizedTextOnce(string value, Action<string> setter, params object[] parameters)
        {
            mBindings.Add(new OneTimeBinding(() =>
                {
                    // TranslateText runs inside the delegate, so the text is translated when the
                    // binding runs rather than here. If the caller passed parameters as an array,
                    // later edits to that array are seen.
                    setter(Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText(value, parameters));
                }));
        }

        public void BindLocalizedText(IObservableValue<string> observable, Action<string> setter, params object[] parameters)
        {
            // Shares ConvertedValueBinding's constructor-time subscription. Every new string is
            // translated with the same parameters before it reaches the setter.
            mBindings.Add(new ConvertedValueBinding<string, string>(observable, s => Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText(s, parameters), setter));
        }

        public void OnDispose(Action onDispose)
        {
            // DisposeActionBinding does nothing on Initialize. onDispose runs when this repository
            // is disposed, at its place in insertion order among the other bindings.
            mBindings.Add(new DisposeActionBinding(onDispose));
        }

        public void BindOnce<TInput1, TInput2, TOutput>(TInput1 value1, TInput2 value2, Action<TOutput> setter, Func<TInput1, TInput2, TOutput> converter)
        {
            mBindings.Add(new OneTimeBinding(() =>
                {
                    setter(converter(value1, value2));
                }));
        }

        public void BindLookup<TInput, TOutput>(IObservableValue<TInput> observable, Action<TOutput> setter, params KeyValuePair<TInput, TOutput>[] lookups)
        {
            mBindings.Add(new ValueLookupBinding<TInput, TOutput>(observable, setter, lookups));
        }

        public void BindColor<T>(IObservableValue<T> observable, Func<T, bool> converter, Action<Color> setter, Color trueColor, Color falseColor)
        {
            mBindings.Add(new ValueBinding<T>(observable, (v) =>
                {
                    // Only the converter's bool decides the color. With converter v => v > 10, a
                    // value of 12 sets trueColor and a value of 4 sets falseColor.
                    setter(converter(v) ? trueColor : falseColor);
                }));
        }

        public void BindColorOnce(bool value, Action<Color> setter, Color trueColor, Color falseColor)
        {
            mBindings.Add(new OneTimeBinding(() =>
            {
                setter(value ? trueColor : falseColor);
            }));
        }
        public void BindColor(IObservableValue<bool> observable, Action<Color> setter, Color trueColor, Color falseColor)
        {
            // An identity converter, so the observable's own bool picks the color.
            BindColor(observable, (v) => v, setter, trueColor, falseColor);
        }

        public void Template<T, TUI, TParameter>(IObservableCollection<T> collection, Func<T, TParameter, TUI> creator,
            Action<TUI> disposer, IEnumerable<TParameter> parameters, IEnumerable<IAnchorWrapper> automaticAnchors, Func<T, float> comparer, bool reorderOnModification)
        where TUI : IUserInterfaceBase
        {
            // comparer and reorderOnModification are handed on unchanged; comparer yields one
            // float per item.
            mBindings.Add(new TemplatedCollectionBinding<T, TUI, TParameter>(collection, creator, disposer, parameters, automaticAnchors, comparer, reorderOnModification));
        }

        public void Template<T, TUI, TParameter>(IObservableCollection<T> collection, Func<T, TParameter, TUI> creator, Action<TUI> disposer, IEnumerable<TParameter> parameters)
            where TUI : IUserInterfaceBase
        {
            mBindings.Add(new TemplatedCollectionBinding<T, TUI, TParameter>(collection, creator, disposer, parameters));
        }


        /// <summary>
        /// For creators that take no parameter: each creator call gets null as its parameter.
        /// </summary>
        public void Template<T, TUI>(IObservableCollection<T> collection, Func<T, object, TUI> creator, Action<TUI> disposer)
            where TUI : IUserInterfaceBase
        {
            // Calls the four-argument overload with object as TParameter and an empty parameter
            // array.
            Template(collection, creator, disposer, new object[0]);
        }

        public void MultiValue<T1, T2>(IObservableValue<T1> value1, IObservableValue<T2> value2, Action<T1, T2> setter)
        {
            mBindings.Add(new MultipleObservablesBinding<T1, T2>(value1, value2, setter));
        }

        public void MultiValue<T1, T2, T3>(IObservableValue<T1> value1, IObservableValue<T2> value2, IObservableValue<T3> value3, Action<T1, T2, T3> setter)
        {
            mBindings.Add(new MultipleObservablesBinding<T1, T2, T3>(value1, value2, value3, setter));
        }

        public void Add(IBinding binding)
        {
            // Lets a binding built elsewhere join this repository's Initialize and Dispose.
            mBindings.Add(binding);
        }

        public void Initialize()
        {
            // Every stored binding is initialized on each call, including bindings an earlier call
            // already initialized. Bindings added after a call wait for the next one.
            foreach (var b in mBindings)
                b.Initialize();
        }

        public void Dispose()
        {
            // Disposes in insertion order. If one binding's Dispose throws, the loop stops there
            // and the list is not cleared.
            foreach (var b in mBindings)
                b.Dispose();

            // With the list empty, a second Dispose does nothing, and new bindings can be added
            // for a fresh Initialize.
            mBindings.Clear();
        }


        /// <summary>
        /// Disposes the bindings added so far and forgets them, so the repository can be filled
        /// again.
        /// </summary>
        public void Clear()
        {
            Dispose();
        }

        public void Click(ILogicElement element, Action action)
        {
            mBindings.Add(new ClickEventBinding(element, action));
        }

        /// <summary>
        /// Unity UI button: the action runs on each click while the binding is initialized.
        /// </summary>
        public void Click(UnityEngine.UI.Button element, Action action)
        {
            mBindings.Add(new ClickUGUIEventBinding(element, action));
        }

        /// <summary>
        /// Unity UI toggle: the action gets each new value of the toggle.
        /// </summary>
        public void Toggle(UnityEngine.UI.Toggle element, Action<bool> action)
        {
            mBindings.Add(new ToggleUGUIEventBinding(element, action));
        }

        /// <summary>
        /// Keeps the toggle and the observable in step both ways.
        /// </summary>
        public void BindToggle(IObservableVariable<bool> isSelected, UnityEngine.UI.Toggle toggle)
        {
            mBindings.Add(new ToggleTwoWayBinding(isSelected, toggle));
        }

        /// <summary>
        /// Makes the action the observable action's handler while the binding is initialized.
        /// </summary>
        public void BindAction<T>(IObservableAction<T> source, Action<T> action)
        {
            mBindings.Add(new ActionBinding<T>(source, action));
        }

        public void ToggleClick(ILogicElement element, Action<bool> action)
        {
            bool toggle = false;
            // toggle lives in the closure, starts false and flips before each call, so successive
            // clicks pass true, false, true and so on. It follows the click count only, not any
            // state of the element.
            mBindings.Add(new ClickEventBinding(element, () => action(toggle = !toggle)));
        }

        public void MouseDown(ILogicElement element, Action action)
        {
            mBindings.Add(new MouseDownEventBinding(element, action));
        }

        public void MouseUp(ILogicElement element, Action action)
        {
            mBindings.Add(new MouseUpEventBinding(element, action));
        }

        public void MouseEnter(ILogicElement element, Action action)
        {
            mBindings.Add(new MouseEnterBinding(element, action));
        }

        public void MouseLeave(ILogicElement element, Action action)
        {
            mBindings.Add(new MouseLeaveBinding(element, action));
        }


        public void CollectionChanged<T>(IObservableCollection<T> collection, Action<IObservableCollection<T>> callback)
        {
            mBindings.Add(new CollectionChangedBinding<T>(collection, callback));
        }

        public void ItemAdded<T>(IObservableCollection<T> collection, Action<T> callback)
        {
            mBindings.Add(new CollectionItemAddedBinding<T>(collection, callback));
        }

        public void ItemRemoved<T>(IObservableCollection<T> collection, Action<T> callback)
        {
            mBindings.Add(new CollectionItemRemovedBinding<T>(collection, callback));
        }


        public void BindSlider(ILogicSlider element, Action<float> action, float initialValue)
        {
            mBindings.Add(new SliderValueChangedBinding(element, action, initialValue));
        }

        public void ValueChanged(ILogicRadioButton element, Action<bool> action)
        {
            mBindings.Add(new RadioButtonValueChangedBinding(element, action));
        }

        public void ValueChanged(ILogicCheckbox element, Action<bool> action)
        {
            mBindings.Add(new CheckboxValueChangedBinding(element, action));
        }

        public void Enabled(ILogicElement element, Action<bool> action)
        {
            mBindings.Add(new ElementEnabledBinding(element, action));
        }

        public void Enabled<T>(ILogicElement element, Action<T> action, Func<bool, T> converter)
        {
            // The converter maps the element's enabled flag before the action runs. For example,
            // converter b => b ? 1f : 0.5f hands the action 1 while the element is enabled.
            mBindings.Add(new ElementEnabledBinding(element, v => action(converter(v))));
        }

        public void TextSubmitted(ILogicInput input, EventHandler<TextSubmittedEventArgs> action)
        {
            mBindings.Add(new TextSubmittedBinding(input, action));
        }

        public void Tooltip(ILogicElement element, Action<bool> action)
        {
            mBindings.Add(new TooltipEventBinding(element, action));
        }
    }
}
