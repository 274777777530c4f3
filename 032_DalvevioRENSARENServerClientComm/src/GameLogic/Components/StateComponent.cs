/*
 * Base for state-machine components. It holds an ordered list of state definitions, transitions
 * between state ids and an initial state id, all marked IgnoreInSavegame, plus a current state and
 * runtime components marked IncludeInSavegame. Previous and next navigation and minimum-state
 * checks all rely on positions in States, so its order matters. Subclasses are written by
 * protobuf-net through the ProtoInclude tags.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [ProtoContract]
    [ProtoInclude (102, typeof(InteractiveObjectStateComponent))]
    [ProtoInclude (103, typeof(BattleObjectiveStateComponent))]
    public abstract class StateComponent : IInstantiableComponent, IRuntimeComponentsProvider
    {
        /// <summary>
        /// Links a From state id to a To state id; protobuf-net does not write its activities.
        /// </summary>
        [ProtoContract]
        [ProtoInclude (111, typeof(TriggerScriptTransition))]
        public class Transition
        {
            [ProtoMember (1)]
            public int From { get; set; }

            [ProtoMember (2)]
            public int To { get; set; }

            [ProtoIgnore]
            public List<Activity> TransitionActivities { get; set; } = new List<Activity>();
        }

        public abstract object Instantiate ();

        /// <summary>
        /// A collection of all possible states for the state component.
        /// </summary>
        [IgnoreInSavegame]
        [ProtoMember (1)]
        public List<IStateDefinition> States { get; set; }

        /// <summary>
        /// An array of possible transitions from one state to the other.
        /// </summary>
        [IgnoreInSavegame]
        [ProtoMember (2)]
        public Transition[] Transitions { get; set; }

        /// <summary>
        /// The current state of the component.
        /// </summary>
        [IncludeInSavegame]
        [ProtoIgnore, FullSerializer.fsIgnore]
        public IStateDefinition CurrentState { get; set; }

        /// <summary>
        /// The initial state of the component.
        /// </summary>
        [IgnoreInSavegame]
        [ProtoMember (3)]
        public int InitialStateId { get; set; }

        [IncludeInSavegame]
        [ProtoIgnore, FullSerializer.fsIgnore]
        public List<IInstantiableComponent> RuntimeComponents { get; set; } = new List<IInstantiableComponent>();

        [UsedImplicitly]
        public StateComponent ()
        {
            States = new List<IStateDefinition> ();
        }

        /// <summary>
        /// Copies into new States and Transitions containers holding the same elements, and keeps
        /// null as null; CurrentState and RuntimeComponents are not taken from the template.
        /// </summary>
        protected StateComponent (StateComponent template)
        {
            if (template.States != null)
            {
                States = new List<IStateDefinition> (template.States.ToList ());
            }
            else
            {
                States = null;
            }

            if (template.Transitions != null)
            {
                Transitions = new Transition[template.Transitions.Length];
                for (int i = template.Transitions.Length - 1; i >= 0; i--)
                {
                    Transitions[i] = template.Transitions[i];
                }
            }
            else
            {
                Transitions = null;
            }

            InitialStateId = template.InitialStateId;
        }

        /// <summary>
        /// Returns the first state with the given id, or null when States is null or has no match.
        /// </summary>
        public IStateDefinition GetState (int newStateId)
        {
            if (States != null)
            {
                return States.FirstOrDefault (p => p.Id == newStateId);
            }

            return null;
        }

        /// <summary>
        /// Checks that the current state has a index of at least the one required by 'stateId'
        /// </summary>
        public bool HasMinimumState (int stateId)
        {
            // Compares positions in States. With state ids 5, 7, 9 and current state 7,
            // HasMinimumState(5) checks 1 >= 0 and is true, while HasMinimumState(9) checks 1 >= 2
            // and is false. An id not in States gives -1, which any current state meets.
            // CurrentState must be set.
            int requiredStateIdIndex = GetIndexByState (stateId);
            return GetIndexByState (CurrentState.Id) >= requiredStateIdIndex;
        }

        public int GetIndexByState (int stateId)
        {
            return States.FindIndex (s => s.Id == stateId);
        }

        public IStateDefinition GetPreviousState ()
        {
            return GetStateByIndexMod (-1);
        }

        public IStateDefinition GetNextState ()
        {
            return GetStateByIndexMod (1);
        }

        /// <summary>
        /// With no current state, returns the initial state whatever the modifier. Otherwise it
        /// steps from the current state's position and returns null past either end instead of
        /// wrapping; with three states and the current at index 2, GetNextState reaches index 3 and
        /// returns null.
        /// </summary>
        protected IStateDefinition GetStateByIndexMod (int idxModifier)
        {
            if (CurrentState == null)
            {
                return GetState (InitialStateId);
            }

            // Matches by reference, since == on an interface type compares references; a current
            // state not in the list gives -1.
            int idx = States.FindIndex (s => s == CurrentState);
            idx += idxModifier;

            if (idx < 0 || idx >= States.Count)
            {
                return null;
            }

            return States[idx];
        }
    }
}
