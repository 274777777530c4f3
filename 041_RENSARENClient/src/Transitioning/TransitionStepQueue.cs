/*
 * Runs transition steps one after another, in the order they were added, with all of them sharing
 * the context captured at Start. Preload starts the preload of every queued step together and
 * joins them into one promise. Start then dequeues the first step, and each step's finished
 * callback disposes that step and starts the next. Dispose on the queue disposes only the step
 * that is currently running, not the steps still waiting.
 */
namespace RENSAREN.Client.Transitioning {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Dalvevio.Core.Compatibility.Promises;

	using RENSAREN.Client.Interfaces.Instrumentations;
	using RENSAREN.Client.Interfaces.Transitioning;
	using RENSAREN.Core.Compability.Logging;
	using RENSAREN.Core.Compability.Utilities;

	public class TransitionStepQueue<TContext> : ITransitionStepQueue<TContext> where TContext : class {
		private readonly Queue<ITransitionStep<TContext>> mSteps = new Queue<ITransitionStep<TContext>>();

		private readonly IInstrumentation mInstrumentation;

		private ITransitionStep<TContext> mCurrentStep;

		private TContext mContext;

		public TransitionStepQueue(IInstrumentation instrumentation) {
			this.mInstrumentation = instrumentation;
		}

		public void Add(ITransitionStep<TContext> step) {
			this.mSteps.Enqueue(step);
		}

		public void Start(TContext context) {
			Logger.Info($"Start Main Menu Queue.");

			this.mContext = context;
			this.Next();
		}

		public void Next() {
			this.DisposeCurrentStep();

			if (HasFinished) {
				return;
			}

			// Dequeue removes the step, so HasFinished is already true while the last step is
			// still executing.
			mCurrentStep = this.mSteps.Dequeue();
			Logger.Info("EXECUTING NEXT STEP: {0}", this.mCurrentStep.GetType().Name);
			// If a step calls finished synchronously, Next runs again inside this Execute call, so
			// a chain of instant steps nests calls on the stack.
			this.mCurrentStep.Execute(this.mContext, () => {
				Logger.Info("FINISHED EXECUTING STEP: {0}", this.mCurrentStep.GetType().Name);
				Next();
			});
		}

		public IPromise<Nothing> Preload(TContext context) {
			// Covers only steps still queued at call time, so it belongs before Start; the joined
			// results are discarded and replaced with a single Nothing value.
			return new JoinPromise<Nothing, Nothing>(results => new Nothing(), this.mSteps.Select(s => s.Preload(context)).ToArray());
		}

		private void DisposeCurrentStep() {
			if (this.mCurrentStep != null) {
				this.mCurrentStep.Dispose();
				this.mCurrentStep = null;
			}
		}

		public bool HasFinished => this.mSteps.Count == 0;

		public void Dispose() {
			this.DisposeCurrentStep();
		}
	}
}
