/*
 * Keeps a stack of UI states in which only the top one is active, and publishes that top through
 * an observable so views can react when it changes. PushState, ChangeState and PopState move
 * states on and off the stack, calling OnDisable on the state that loses the top and OnEnable on
 * the one that gains it. ChangeState replaces the top, while PushState stacks over it. A lock
 * state can be placed over the stack: while IsLocked, stack moves still happen but the enable and
 * disable calls are skipped, and unlocking re-enables whichever state is on top at that point.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Timing;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UIController.StateMachine
{  
    [UsedImplicitly]
    public class UIStateMachine : IUIStateMachine
    {
        #region Fields

        /// <summary>
        /// States reached by Init and Dispose. Membership is checked only for logging, so the stack
        /// can hold states that are missing from this set.
        /// </summary>
        readonly HashSet<IUserInterfaceState> mRegisteredStates = new HashSet<IUserInterfaceState>();
        /// <summary>
        /// The top of this stack is the current state, and an empty stack means there is no current
        /// state.
        /// </summary>
        readonly Stack<IUserInterfaceState> mStates = new Stack<IUserInterfaceState>();

        #endregion
        
        #region Properties

        public string Name
        {
            get; 
            set;
        }

        public bool IsLocked
        {
            get;
            private set;
        }

        IUserInterfaceState mLockState;
        public IUserInterfaceState LockState
        {
            get { return mLockState; }
        }

        public Stack<IUserInterfaceState> StateStack
        {
            get { return mStates; }
        }

        #endregion

        public UIStateMachine(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Disposes every registered state, whether or not it is on the stack. The stack itself is
        /// left as it is.
        /// </summary>
        public void Dispose()
        {
            foreach(var state in this.mRegisteredStates)
            {
                state.Dispose();
            }
        }

        /// <summary>
        /// Disables the top state and enables the lock state without touching the stack. Pushes and
        /// pops made while locked change the stack without any enable or disable calls until
        /// UnlockStateMachine runs.
        /// </summary>
        public void SetLockStateMachine(IUserInterfaceState lockState, string debugInfo = "")
        {
            this.IsLocked = true;
            mLockState = lockState;
            this.mCurrentInternalState?.OnDisable();
            this.mLockState?.OnEnable();
        }

        /// <summary>
        /// Disables the lock state and enables whatever state is on top now, which may differ from
        /// the top at lock time. It then drops the lock reference.
        /// </summary>
        public void UnlockStateMachine(string debugInfo = "")
        {
            this.IsLocked = false;
            this.mLockState?.OnDisable();
            this.mCurrentInternalState?.OnEnable();
            mLockState = null;
        }


        /// <summary>
        /// Holds the last published top. UpdateCurrentState writes it only when the top has
        /// changed, so pushing the state that is already on top publishes nothing.
        /// </summary>
        private ObservableVariable<IUserInterfaceState> mCurrentStateObservable = new ObservableVariable<IUserInterfaceState>(null);

        public IObservableValue<IUserInterfaceState> CurrentState
        {
            get
            {
                return mCurrentStateObservable;
            }
        }

        /// <summary>
        /// Reads the top without removing it, and returns null on an empty stack so callers can
        /// test for a missing state.
        /// </summary>
        IUserInterfaceState mCurrentInternalState
        {
            get
            {
                if (mStates.Count <= 0)
                {
                    return null;
                }
                return mStates.Peek();
            }
        }

        #region IUserInterfaceStateMachine

        /// <summary>
        /// Swaps the top for newState instead of stacking it: with A over B, ChangeState(C) leaves
        /// C over B. A null state, or the state already on top, is ignored. OnPushedOnStack runs
        /// only when the machine is unlocked.
        /// </summary>
        public void ChangeState(IUserInterfaceState newState, string additionalInfo = "")
        {
            if (newState == null)
            {
                return;
            }

            if (mCurrentInternalState == newState)
            {
                return;
            }

            VerifyStateIsRegistered(newState);

            if (mCurrentInternalState != null)
            {
                var oldState = mStates.Pop();
                if (!IsLocked)
                {
                    oldState.OnDisable();
                }
            }
            mStates.Push(newState);
            if (!IsLocked)
            {
                newState.OnEnable();
                newState.OnPushedOnStack();
            }
            UpdateCurrentState();
        }

        void UpdateCurrentState()
        {
            if (mCurrentInternalState != mCurrentStateObservable.Value)
            {
                this.mCurrentStateObservable.Value = mCurrentInternalState;
            }
        }

        /// <summary>
        /// Stacks newState over the current top, which is disabled but kept for a later PopState.
        /// Unlike ChangeState there is no same-state check, so pushing the top again stores it
        /// twice and calls OnDisable and then OnEnable on it.
        /// </summary>
        public void PushState(IUserInterfaceState newState, string additionalInfo = "")
        {
            if (newState == null)
            {
                return;
            }

            VerifyStateIsRegistered(newState);

            if (mCurrentInternalState != null)
            {
                if (!IsLocked)
                {
                    mCurrentInternalState.OnDisable();
                }
            }
            mStates.Push(newState);
            if (!IsLocked)
            {
                newState.OnEnable();
                newState.OnPushedOnStack();
            }
            UpdateCurrentState();
        }

        /// <summary>
        /// Removes and returns the top, then re-enables the state beneath it without repeating
        /// OnPushedOnStack for that state. Returns null on an empty stack.
        /// </summary>
        public IUserInterfaceState PopState(string additionalInfo = "")
        {
            if (mCurrentInternalState == null)
            {
                return null;
            }

            var oldState = mStates.Pop();
            if (!IsLocked)
            {
                oldState.OnDisable();
            }
            if (!IsLocked && mCurrentInternalState != null)
            {
                mCurrentInternalState.OnEnable();
            }
            UpdateCurrentState();
            return oldState;
        }

        /// <summary>
        /// A duplicate registration logs an error, and HashSet.Add then leaves the set unchanged.
        /// </summary>
        public void Register(IUserInterfaceState state)
        {
            if (mRegisteredStates.Contains(state))
            {
                Logger.Debug.Error($"UIStateMachine: state {state} already registered");
            }

            mRegisteredStates.Add(state);
        }

        public void Unregister(IUserInterfaceState state)
        {
            if (mRegisteredStates.Contains(state))
            {
                mRegisteredStates.Remove(state);
            }
            else
            {
                Logger.Debug.Error($"UIStateMachine: cannot unregister state {state}");
            }
        }

        #endregion

        /// <summary>
        /// Only logs an error, so an unregistered state is still placed on the stack.
        /// </summary>
        void VerifyStateIsRegistered(IUserInterfaceState newState)
        {
            if (!mRegisteredStates.Contains(newState))
            {
                Logger.Debug.Error($"{nameof(UIStateMachine)}.{nameof(ChangeState)}(state: {newState}): State not registered");
            }
        }

        /// <summary>
        /// Calls Init on each state registered so far. States registered afterwards are not
        /// initialized here.
        /// </summary>
        public void Init()
        {
            foreach (var state in mRegisteredStates)
            {
                state.Init();
            }
        }
    }
}
