using System;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.Transitioning;

namespace RENSAREN.Client.Transitioning {
	/// <summary>
	/// Use this base class when dealing with steps which have either no loading to do or have no task which can be cancelled
	/// </summary>
	/// <typeparam name="TContext">The specific context in which the step operates</typeparam>
	public abstract class ANonLoadingTransitioningStep<TContext> : ITransitionStep<TContext>, IDisposable where TContext : class {
		/// <summary>
		/// Just preload without any request for blocking.
		/// </summary>
		public IPromise<Nothing> Preload(TContext context) {
			// Returns an already resolved promise, so callers never wait on preloading.
			return new Promise<Nothing>().Set(new Nothing()) ;
		}

		/// <summary>
		/// Execute your own function
		/// </summary>
		public abstract void Execute(TContext context, Action finished);

		/// <summary>
		/// No resources are held by default; subclasses override this to release their own.
		/// </summary>
		public virtual void Dispose() {
		}
	}
}
