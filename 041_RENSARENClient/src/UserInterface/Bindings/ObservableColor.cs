/*
 * Holds a Color and raises ValueChanged with the new value whenever the setter stores a different
 * one. InvokeValueChanged raises the current value again without any change.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility;

namespace RENSAREN.Client.UserInterface.Bindings
{
  [IgnoreForCoverage]
  public class ObservableColor : 
    IObservableVariable<Color>,
    IObservableValue<Color>
  {
    private Color mValue;
    private Action<Color> mValueChanged;

    public ObservableColor(Color initialValue) => this.mValue = initialValue;

    public ObservableColor()
      : this(new Color())
    {
    }

    public Color Value
    {
      get => this.mValue;
      set
      {
        // object.Equals treats an equal value as no change, so assigning the same color raises
        // nothing. The field is updated before handlers run, so they read the new Value.
        if (object.Equals(this.mValue, value))
          return;
        this.mValue = value;
        if (this.mValueChanged == null)
          return;
        this.mValueChanged(value);
      }
    }

    public event Action<Color> ValueChanged
    {
      add => this.mValueChanged += value;
      remove => this.mValueChanged -= value;
    }

    public void InvokeValueChanged()
    {
      if (this.mValueChanged == null)
        return;
      this.mValueChanged(this.mValue);
    }
  }
}
