/*
 * Holds a Relationship, null unless one is given, and raises ValueChanged with the new value only
 * when the setter stores one not equal to the old.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Bindings
{
  public class ObservableRelationship : IObservableVariable<Relationship>, IObservableValue<Relationship>
  {
    private Relationship mValue;
    private Action<Relationship> mValueChanged;

    public ObservableRelationship(Relationship initialValue) => this.mValue = initialValue;

    public ObservableRelationship() => this.mValue = null;

    public Relationship Value
    {
      get => this.mValue;
      set
      {
        // object.Equals counts two nulls as equal, so setting null again raises nothing, while
        // going from null to a value does raise.
        if (object.Equals(this.mValue, value))
          return;
        this.mValue = value;
        if (this.mValueChanged == null)
          return;
        this.mValueChanged(value);
      }
    }

    public event Action<Relationship> ValueChanged
    {
      add => this.mValueChanged += value;
      remove => this.mValueChanged -= value;
    }
  }
}
