/*
 * Holds an AIAgentGoal and raises ValueChanged with the new goal whenever Value is set to
 * something unequal to the current one, so that binding code can react to goal changes. The
 * event's add and remove accessors write to the single delegate field that the setter reads.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;
using System.Runtime.CompilerServices;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public class ObservableAgentGoal : IObservableVariable<AIAgentGoal>
    {
        private AIAgentGoal mValue;
        public AIAgentGoal Value
        {
            get { return mValue; }
            set
            {
                // Static object.Equals handles null on either side, and reassigning an equal goal
                // stores nothing and notifies no one.
                if (!Equals(mValue, value))
                {
                    mValue = value;
                    if (mValueChanged != null)
                        mValueChanged(value);
                }
            }
        }

        private Action<AIAgentGoal> mValueChanged;
        public event Action<AIAgentGoal> ValueChanged
        {
            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // do not interfere.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mValueChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mValueChanged -= value; }
        }
    }
}
