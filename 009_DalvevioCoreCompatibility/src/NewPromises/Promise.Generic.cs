using System;

namespace Dalvevio.Core.Compatibility.NewPromises
{
	/// <summary>
	/// A promise to a result which is lazily evaluated. 
	/// 
	/// When the operation completes, the successHandler will be called with the resulting data of the operation 
	/// it represents. If the promise failed with an exception, the exceptionHandler will be called with 
	/// an exception instead.
	/// </summary>
	public sealed class Promise<TResult> : Promise
	{
		/// <summary>
		/// Holds default(TResult) until SetResult; Result guards access so the default is never
		/// returned by mistake.
		/// </summary>
		internal TResult InternalResult { private get; set; }

		/// <summary>
		/// <para>The result of the promise.</para>
		/// 
		/// Throws if the promise is not completed yet, or if it failed with an exception.
		/// </summary>
		public TResult Result
		{
			get
			{
				if (!IsCompleted)
					throw new InvalidOperationException( "Cannot access result. Promise is not completed." );

				// Accessing Result on a failed promise wraps the stored exception instead of
				// returning a default value.
				if (Exception != null)
					throw new PromiseFaultedException( "Promise faulted.", Exception );

				return InternalResult;
			}
		}

		/// <summary>
		/// Create a new promise from this promise, which will be resolved after running either 
		/// <param name="successHandlerSetup"></param>, or <param name="errorHandlerSetup"></param>
		/// </summary>
		public Promise<TResult> Chain( Action<ChainingSuccessHandlerSetup> successHandlerSetup, Action<ExceptionHandlerSetup<TResult>> errorHandlerSetup = null )
		{
			// Build never returns null since mHandler starts with a default, so the fallback is
			// only a guard.
			var successHandlerFactory = new ChainingSuccessHandlerSetup().Build( successHandlerSetup ) ?? HandlerFunctions.ChainingSuccessHandler( null );
			var errorHandlerFactory = new ExceptionHandlerSetup<TResult>().Build( errorHandlerSetup );
			return CreatePromiseFromHandlers( successHandlerFactory, errorHandlerFactory );
		}

		/// <summary>
		/// Create a new promise from this promise, which, if successful, will have the same successful result as this one.
		/// </summary>
		public Promise<TResult> Chain( Action<ExceptionHandlerSetup<TResult>> errorHandlerSetup )
		{
			return Chain( null, errorHandlerSetup );
		}

		/// <summary>
		/// Create a new promise from this promise, which will be resolved after running either
		/// <see cref="successHandlerSetup"/> or <see cref="errorHandlerSetup"/> in sequence, 
		/// depending on whether this promise succeeded or not.
		/// </summary>
		public Promise<TChainedResult> Transform<TChainedResult>( Action<TransformingSuccessHandlerSetup<TChainedResult>> successHandlerSetup, Action<ExceptionHandlerSetup<TChainedResult>> errorHandlerSetup = null )
		{
			var successHandlerFactory = new TransformingSuccessHandlerSetup<TChainedResult>().Build( successHandlerSetup );
			// Build returns null when no setup was given; a setup that calls neither Success nor
			// Deferred also yields null here.
			if (successHandlerFactory == null)
				throw new ArgumentNullException( "successHandlerSetup", "Transforming success handler was not set up correctly.");
			// Default error handler propagates the exception to the chained promise unless the
			// setup provides one.
			var errorHandlerFactory = new ExceptionHandlerSetup<TChainedResult>().Build( errorHandlerSetup );
			return CreatePromiseFromHandlers( successHandlerFactory, errorHandlerFactory );
		}

		/// <summary>
		/// Create a new promise that, if successful, will have the same result as, and if this promise succeeds, will execute
		/// <see cref="successHandlerSetup"/>. If this promise fails, <see cref="errorHandlerSetup"/> will execute instead.
		/// </summary>
		public Promise Observe( Action<ObservingSuccessHandlerSetup> successHandlerSetup, Action<ObservingExceptionHandlerSetup> errorHandlerSetup = null )
		{
			// Observe returns a non-generic promise; the result of this promise is not carried on,
			// despite the summary.
			return CreateNonGenericPromiseFromHandlers( new ObservingSuccessHandlerSetup().Build( successHandlerSetup ), new ObservingExceptionHandlerSetup().Build( errorHandlerSetup ) );
		}

		private Promise CreateNonGenericPromiseFromHandlers( Func<PromiseCompletionSource, Action<TResult>> successHandlerFactory, Func<PromiseCompletionSource, Action<Exception>> errorHandlerFactory )
		{
			var promiseCompletionSource = Factory.CreateSource();

			// The success action is built eagerly, so it binds to the source before any handler is
			// attached.
			var successHandler = successHandlerFactory( promiseCompletionSource );
			// Result is read inside the lambda, at run time, when this promise is completed and
			// successful.
			CallOrAddSuccessHandler( () => successHandler( Result ) );
			CallOrAddExceptionHander( errorHandlerFactory( promiseCompletionSource ) );
			return promiseCompletionSource.Promise;
		}

		private Promise<TChainedResult> CreatePromiseFromHandlers<TChainedResult>( Func<PromiseCompletionSource<TChainedResult>, Action<TResult>> successHandler, Func<PromiseCompletionSource<TChainedResult>, Action<Exception>> exceptionHandler )
		{
			var chainedCompletionSource = Factory.CreateSource<TChainedResult>();
			// Unlike CreateNonGenericPromiseFromHandlers, the success action is built from the
			// factory only when success fires.
			CallOrAddSuccessHandler( () => successHandler( chainedCompletionSource )( Result ) );
			CallOrAddExceptionHander( exceptionHandler( chainedCompletionSource ) );

			return chainedCompletionSource.Promise;
		}

		/// <summary>
		/// Contains methods for creating handler factory functions in tiny chunks.
		/// The structure of these function calls are somewhat similar to the Task API's continuation context model.
		/// </summary>
		private static class HandlerFunctions
		{
			public static Func<PromiseCompletionSource, Action<TResult>> ObservingSuccessHandler( Action<TResult> successHandler )
			{
				return pcs =>
				       ( (r) =>
				         {
					         try
					         {
						         if (successHandler != null)
							         successHandler( r );

						         pcs.SetSuccessful();
					         }
					         catch (Exception e)
					         {
						         pcs.SetException( e );
					         }
				         } );
			}

			public static Func<PromiseCompletionSource, Action<TResult>> DeferredObservingSuccessHandler( Func<TResult, Promise> deferredObservingSuccessHandler )
			{
				return pcs =>
				       ( (r) =>
				         {
					         if (deferredObservingSuccessHandler == null)
						         pcs.SetSuccessful();
					         else
					         {
						         try
						         {
							         var deferredPromise = deferredObservingSuccessHandler( r );

							         // A null returned promise counts as plain success rather than
							         // an error, unlike the transforming variant.
							         if (deferredPromise == null)
								         pcs.SetSuccessful();
							         else
								         pcs.UnwrapPromise( deferredPromise );
						         }
						         catch (Exception e)
						         {
							         pcs.SetException( e );
						         }
					         }
				         } );
			}

			public static Func<PromiseCompletionSource, Action<Exception>> ObservingExceptionHandler( Action<Exception> exceptionHandler )
			{
				return pcs =>
				       ( (e) =>
				         {
					         try
					         {
						         if (exceptionHandler != null)
							         exceptionHandler( e );

						         // Observing does not resolve the failure: after the handler runs,
						         // the same exception is still passed on.
						         pcs.SetException( e );
					         }
					         catch (Exception ex)
					         {
						         pcs.SetException( ex );
					         }
				         } );
			}

			public static Func<PromiseCompletionSource<TResult>, Action<TResult>> ChainingSuccessHandler( Func<TResult, TResult> chainingSuccessHandler )
			{
				return pcs =>
				       ( (r) =>
				         {
					         // Null handler copies the result unchanged to the chained promise.
					         if (chainingSuccessHandler == null)
					         {
						         pcs.SetResult( r );
						         return;
					         }

					         try
					         {
						         pcs.SetResult( chainingSuccessHandler( r ));
					         }
					         catch (Exception e)
					         {
						         pcs.SetException( e );
					         }
				         } );
			}

			public static Func<PromiseCompletionSource<TResult>, Action<TResult>> DeferredChainingSuccessHandler( Func<TResult, Promise<TResult>> deferredSuccessHandler )
			{
				return pcs =>
				       ( (r) =>
				         {
					         if (deferredSuccessHandler == null)
						         pcs.SetResult( r );
					         else
					         {
						         try
						         {
							         var deferredPromise = deferredSuccessHandler( r );
							         // A null returned promise keeps the original result instead
							         // of failing.
							         if (deferredPromise == null)
								         pcs.SetResult( r );
							         else
								         pcs.UnwrapPromise( deferredPromise );
						         }
						         catch (Exception e)
						         {
							         pcs.SetException( e );
						         }
					         }
				         } );
			}

			public static Func<PromiseCompletionSource<TChainedResult>, Action<TResult>> TransformingSuccessHandler<TChainedResult>( Func<TResult, TChainedResult> transformingSuccessHandler )
			{
				return pcs =>
				       ( (r) =>
				         {
					         try
					         {
						         pcs.SetResult( transformingSuccessHandler( r ));
					         }
					         catch (Exception e)
					         {
						         pcs.SetException( e );
					         }
				         } );
			}

			public static Func<PromiseCompletionSource<TChainedResult>, Action<TResult>> DeferredTransformingSuccessHandler<TChainedResult>( Func<TResult, Promise<TChainedResult>> deferredTransformingSuccessHandler )
			{
				// Checked when setup runs, so a null handler fails at the Deferred call rather
				// than when the promise completes.
				if (deferredTransformingSuccessHandler == null)
					throw new ArgumentNullException( "deferredTransformingSuccessHandler", "Transforming success handler may not be null!" );
				return pcs =>
				       ( (r) =>
				         {
					         try
					         {
						         var deferredPromise = deferredTransformingSuccessHandler( r );
						         // A transform has no fallback value of the new type, so a null
						         // promise fails the chained promise.
						         if (deferredPromise == null)
						         {
							         pcs.SetException( new InvalidOperationException( "Promise returned by deferred transforming success handler was null!" ));
							         return;
						         }
						         pcs.UnwrapPromise( deferredPromise );
					         }
					         catch (Exception e)
					         {
						         pcs.SetException( e );
					         }
				         } );
			}

			public static Func<PromiseCompletionSource<TChainedResult>, Action<Exception>> TransformingExceptionHandler<TChainedResult>( Func<Exception, TChainedResult> exceptionHandler )
			{
				return pcs =>
				       ( (e) =>
				         {
					         if (exceptionHandler == null)
					         {
						         pcs.SetException( e );
						         return;
					         }

					         try
					         {
						         pcs.SetResult( exceptionHandler( e ));
					         }
					         catch (Exception ex)
					         {
						         pcs.SetException( ex );
					         }
				         } );
			}

			public static Func<PromiseCompletionSource<TChainedResult>, Action<Exception>> DeferredTransformingExceptionHandler<TChainedResult>( Func<Exception, Promise<TChainedResult>> deferredExceptionHandler )
			{
				return pcs =>
				       ( (e) =>
				         {
					         if (deferredExceptionHandler == null)
					         {
						         pcs.SetException( e );
						         return;
					         }

					         try
					         {
						         var exceptionPromise = deferredExceptionHandler( e );
						         // A null returned promise re-propagates the original exception.
						         if (exceptionPromise == null)
						         {
							         pcs.SetException( e );
							         return;
						         }
						         pcs.UnwrapPromise( exceptionPromise );
					         }
					         catch (Exception ex)
					         {
						         pcs.SetException( ex );
					         }
				         } );
			}
		}

		public class ChainingSuccessHandlerSetup
		{
			/// <summary>
			/// Default copies this promise's result into the chained promise.
			/// </summary>
			private Func<PromiseCompletionSource<TResult>, Action<TResult>> mHandler = HandlerFunctions.ChainingSuccessHandler( null );

			internal Func<PromiseCompletionSource<TResult>, Action<TResult>> Build( Action<ChainingSuccessHandlerSetup> setup )
			{
				if (setup != null)
					setup( this );

				return mHandler;
			}

			/// <summary>
			/// Create a new promise, which will copy the result of this promise, unless
			/// <param name="chainingSuccessHandler"></param> is supplied. Then the new promise will get the result of
			/// the <param name="chainingSuccessHandler"></param> when this promise succeeds.
			/// </summary>
			public void Success( Func<TResult, TResult> chainingSuccessHandler )
			{
				mHandler = HandlerFunctions.ChainingSuccessHandler( chainingSuccessHandler );
			}

			/// <summary>
			/// Create a new promise, which, if successful, will receive the result of this promise, unless
			/// <param name="deferredChainingSuccessHandler"></param> is supplied. If this promise succeeds, the
			/// <param name="deferredChainingSuccessHandler"></param> will get called, and the promise returned from it,
			/// if it's not null, replaces the promise returned from the <see cref="Chain(Action{ChainingSuccessHandlerSetup},Action{ExceptionHandlerSetup{TResult}})"/> method.
			/// </summary>
			public void Deferred( Func<TResult, Promise<TResult>> deferredChainingSuccessHandler )
			{
				mHandler = HandlerFunctions.DeferredChainingSuccessHandler( deferredChainingSuccessHandler );
			}
		}

		/// <summary>
		/// Contains methods for building a function to call when a promise is successfully resolved. 
		/// </summary>
		public class TransformingSuccessHandlerSetup<TChainedResult>
		{
			/// <summary>
			/// Null until Success or Deferred is called; Build returns it as-is, so an empty setup
			/// also yields null.
			/// </summary>
			private Func<PromiseCompletionSource<TChainedResult>, Action<TResult>> mHandler;

			internal Func<PromiseCompletionSource<TChainedResult>, Action<TResult>> Build( Action<TransformingSuccessHandlerSetup<TChainedResult>> setup )
			{
				// Returning null lets Transform report the missing setup with its own
				// ArgumentNullException.
				if (setup == null) return null;

				setup( this );
				return mHandler;
			}

			/// <summary>
			/// Create a new promise, which, when this promise succeeds, gets the result of the <see cref="transformingSuccessHandler"/>.
			/// </summary>
			public void Success( Func<TResult, TChainedResult> transformingSuccessHandler )
			{
				if (transformingSuccessHandler == null)
					throw new ArgumentNullException( "transformingSuccessHandler", "Transforming success handler was not set up correctly." );
				mHandler = HandlerFunctions.TransformingSuccessHandler( transformingSuccessHandler );
			}

			/// <summary>
			/// Create a new promise, which, when this promise succeeds, calls <see cref="deferredTransformingSuccessHandler"/> with the result
			/// of this promise. The promise returned from this method will get the result of the new promise that <see cref="deferredTransformingSuccessHandler"/>
			/// will return.
			/// </summary>
			public void Deferred( Func<TResult, Promise<TChainedResult>> deferredTransformingSuccessHandler )
			{
				mHandler = HandlerFunctions.DeferredTransformingSuccessHandler( deferredTransformingSuccessHandler );
			}
		}

		/// <summary>
		/// Contains methods for building a function to call when a promise is successfully resolved. 
		/// </summary>
		public class ObservingSuccessHandlerSetup
		{
			// Defaults to just passing the success on, if no handler is supplied.
			private Func<PromiseCompletionSource, Action<TResult>> mHandler = HandlerFunctions.ObservingSuccessHandler( null );

			internal Func<PromiseCompletionSource, Action<TResult>> Build( Action<ObservingSuccessHandlerSetup> setup )
			{
				if (setup != null)
					setup( this );

				return mHandler;
			}

			/// <summary>
			/// A function that'll be invoked when this promise succeeds. The promise returned from the <see cref="Observe"/> method
			/// will have the same result as this promise, and if the <see cref="observingSuccessHandler"/> fails with an exception, it will fail
			/// with the same exception.
			/// </summary>
			public void Success( Action<TResult> observingSuccessHandler )
			{
				mHandler = HandlerFunctions.ObservingSuccessHandler( observingSuccessHandler );
			}


			/// <summary>
			/// A function that'll be invoked when this promise succeeds. The promise returned from the <see cref="Observe"/> method
			/// will copy the promise returned by the <see cref="deferredObservingSuccessHandler"/>, and if the <see cref="deferredObservingSuccessHandler"/> fails with an exception, it will fail
			/// with the same exception.
			/// </summary>
			public void Deferred( Func<TResult, Promise> deferredObservingSuccessHandler )
			{
				mHandler = HandlerFunctions.DeferredObservingSuccessHandler( deferredObservingSuccessHandler );
			}
		}

		/// <summary>
		/// Contains methods for building a function to call when a promise has failed. 
		/// </summary>
		public class ObservingExceptionHandlerSetup
		{
			// Defaults to just letting the error pass through, if no handler is supplied
			private Func<PromiseCompletionSource, Action<Exception>> mHandler = HandlerFunctions.ObservingExceptionHandler( null );

			internal Func<PromiseCompletionSource, Action<Exception>> Build( Action<ObservingExceptionHandlerSetup> errorHandlerSetup )
			{
				if (errorHandlerSetup != null)
					errorHandlerSetup( this );

				return mHandler;
			}

			/// <summary>
			/// Declares an exception handler that, after it completes, will pass on the exception to the promise returned from the <see cref="Observe"/> method.
			/// </summary>
			public void Catch( Action<Exception> observingExceptionHandler )
			{
				mHandler = HandlerFunctions.ObservingExceptionHandler( observingExceptionHandler );
			}
		}

		/// <summary>
		/// Contains methods for building a function to call when a promise has failed.
		/// </summary>
		public class ExceptionHandlerSetup<TChainedResult>
		{
			// Defaults to just letting the error pass through, if no handler is supplied
			private Func<PromiseCompletionSource<TChainedResult>, Action<Exception>> mHandler = HandlerFunctions.TransformingExceptionHandler<TChainedResult>( null );

			internal Func<PromiseCompletionSource<TChainedResult>, Action<Exception>> Build( Action<ExceptionHandlerSetup<TChainedResult>> setup )
			{
				if (setup != null)
					setup( this );

				return mHandler;
			}

			/// <summary>
			/// The handler's return value becomes the successful result of the chained promise, so
			/// the failure is recovered.
			/// </summary>
			public void ExceptionHandler( Func<Exception, TChainedResult> transformingExceptionHandler )
			{
				mHandler = HandlerFunctions.TransformingExceptionHandler( transformingExceptionHandler );
			}

			/// <summary>
			/// The chained promise follows the returned promise; returning null re-propagates the
			/// original exception.
			/// </summary>
			public void DeferredExceptionHandler( Func<Exception, Promise<TChainedResult>> deferredExceptionHandler )
			{
				mHandler = HandlerFunctions.DeferredTransformingExceptionHandler( deferredExceptionHandler );
			}
		}
	}
}
