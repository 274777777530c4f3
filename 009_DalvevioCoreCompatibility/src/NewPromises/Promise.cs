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
	public class Promise
	{
		/// <summary>
		/// Shared single instance, already completed with no exception, so handlers attached to it
		/// run at once on the success path.
		/// </summary>
		private static readonly Promise sCompletedPromise = new Promise { IsCompleted = true};

		/// <summary>
		/// Null until set; null means the promise follows whatever PromiseFactory.Current is at the
		/// time of each access.
		/// </summary>
		private PromiseFactory mFactory;

		/// <summary>
		/// Multicast delegate: every handler attached before completion is combined here and
		/// invoked together when the source completes.
		/// </summary>
		internal Action SuccessHandler { get; private set; }

		internal Action<Exception> ExceptionHandler { get; private set; }

		internal Promise()
		{
		}

		internal Exception InternalException { private get; set; }

		public PromiseFactory Factory
		{
			// Falls back to the current factory on every read, so promises without an explicit
			// factory (such as CompletedPromise) pick up the factory current at chaining time.
			get { return mFactory ?? PromiseFactory.Current; }
			internal set { mFactory = value; }
		}

		/// <summary>
		/// A completed promise
		/// </summary>
		public static Promise CompletedPromise
		{
			get { return sCompletedPromise; }
		}

		/// <summary>
		/// True if Promise has finished executing or faulted. False otherwise.
		/// 
		/// NOTE: Simply because a promise is completed (IsCompleted == true) does not mean it succeeded.
		///       If Exception == null, the promise completed successfully. 
		/// </summary> 
		public bool IsCompleted { get; internal set; }


		public Exception Exception
		{
			get
			{
				// Reading the exception before completion is treated as a usage error rather than
				// returning null, because null means success once completed.
				if (!IsCompleted)
					throw new InvalidOperationException("Cannot access exception. Promise is not completed.");

				return InternalException;
			}
		}

		public static Promise FromException( Exception exception )
		{
			// Uses PromiseFactory.Current rather than an instance factory, since there is no
			// source promise here to inherit one from.
			var completionSource = PromiseFactory.Current.CreateSource();
			completionSource.SetException( exception );
			return completionSource.Promise;
		}

		/// <summary>
		/// Returns a promise which will run <see cref="exceptionSetup"/>, if this never succeeded, and this one failed,
		/// or run successHandler, if this one succeeded.
		/// </summary>
		public Promise Observe( Action<ResolvingExceptionHandlerSetup> exceptionSetup )
		{
			return Observe( null, exceptionSetup );
		}

		/// <summary>
		/// Returns a promise which will run <see cref="successSetup"/>, if this one succeeded, and 
		/// <see cref="exceptionSetup"/> if this one failed. 
		/// </summary>
		public Promise Observe( Action<ObservingSuccessHandlerSetup> successSetup, Action<ResolvingExceptionHandlerSetup> exceptionSetup = null )
		{
			// The new source comes from this promise's factory, so the derived promise posts its
			// handlers through the same synchronization context.
			var promiseCompletionSource = Factory.CreateSource();

			// Both a success and an exception handler are always attached; exactly one of them
			// runs, so the returned promise is always completed exactly once.
			CallOrAddSuccessHandler( new ObservingSuccessHandlerSetup().Build( successSetup )( promiseCompletionSource ));
			CallOrAddExceptionHander( new ResolvingExceptionHandlerSetup().Build( exceptionSetup )( promiseCompletionSource ));

			return promiseCompletionSource.Promise;
		}

		/// <summary>
		/// Returns a promise which will run <see cref="successSetup"/>, if this one succeeded, and 
		/// <see cref="exceptionSetup"/> if this one failed. 
		/// </summary>
		public Promise<TResult> Transform<TResult>( Action<TransformingSuccessHandlerSetup<TResult>> successSetup,
			Action<TransformingExceptionHandlerSetup<TResult>> exceptionSetup = null )
		{
			// The transforming success setup throws if absent or left empty, so a Transform call
			// without a success handler fails here, before anything is attached.
			var promiseCompletionSource = Factory.CreateSource<TResult>();

			CallOrAddSuccessHandler( new TransformingSuccessHandlerSetup<TResult>().Build( successSetup )( promiseCompletionSource ));
			CallOrAddExceptionHander( new TransformingExceptionHandlerSetup<TResult>().Build( exceptionSetup )( promiseCompletionSource ));

			return promiseCompletionSource.Promise;
		}

		/// <summary>
		/// If already completed, the handler runs synchronously on the calling thread, not through
		/// the synchronization context; only handlers attached beforehand are posted.
		/// </summary>
		protected void CallOrAddSuccessHandler( Action onSuccess )
		{
			// Attaching and completing are not locked against each other, so a handler attached
			// from another thread while completion runs may be missed or run twice.
			if (!IsCompleted)
				SuccessHandler += onSuccess;
			else if (Exception == null)
				onSuccess();
		}
		
		/// <summary>
		/// Mirrors CallOrAddSuccessHandler: a completed failed promise calls the handler
		/// immediately with its stored exception.
		/// </summary>
		protected void CallOrAddExceptionHander( Action<Exception> onException )
		{
			if (!IsCompleted)
				ExceptionHandler += onException;
			else if (Exception != null)
				onException( Exception );
		}

		private static class SuccessHandlers
		{
			public static Func<PromiseCompletionSource, Action> ObservingSuccessHandler( Action onSuccess )
			{
				// The outer function binds the handler to a completion source; the inner action is
				// what is attached to this promise.
				return pcs => ( () =>
				                {
					                try
					                {
						                if (onSuccess != null)
							                onSuccess();

						                // Runs only after the user handler returns normally; if it
						                // throws, the catch below fails the derived promise
						                // instead.
						                pcs.SetSuccessful();
					                }
					                catch (Exception e)
					                {
						                pcs.SetException( e );
					                }
				                } );
			}

			public static Func<PromiseCompletionSource, Action> DeferredObservingSuccessHandler( Func<Promise> deferredSuccessHandler )
			{
				return pcs => ( () =>
				                {
					                // With no deferred handler the derived promise simply
					                // succeeds, like a plain observe.
					                if (deferredSuccessHandler == null)
						                pcs.SetSuccessful();
					                else
					                {
						                try
						                {
							                var deferredPromise = deferredSuccessHandler();
							                // The derived promise completes when the returned
							                // promise does; a null return reaches UnwrapPromise
							                // and its resulting exception is caught below.
							                pcs.UnwrapPromise( deferredPromise );
						                }
						                catch (Exception e)
						                {
							                pcs.SetException( e );
						                }
					                }
				                });
			}

			public static Func<PromiseCompletionSource<TResult>, Action> TransformingSuccessHandler<TResult>( Func<TResult> transformingSuccessHandler )
			{
				return pcs => ( () =>
				                {
					                try
					                {
						                // No null check here; TransformingSuccessHandlerSetup
						                // rejects a null handler before this can be built.
						                pcs.SetResult( transformingSuccessHandler() );
					                }
					                catch (Exception e)
					                {
						                pcs.SetException( e );
					                }
				                } );
			}

			public static Func<PromiseCompletionSource<TResult>, Action> DeferredTransformingSuccessHandler<TResult>( Func<Promise<TResult>> deferredTransformingSuccessHandler )
			{
				return pcs => ( () =>
				                {
					                try
					                {
						                var deferredPromise = deferredTransformingSuccessHandler();
						                // A null deferred promise fails the derived promise
						                // explicitly instead of leaving it never completed.
						                if (deferredPromise == null)
						                {
							                pcs.SetException( new InvalidOperationException( "DeferredTransformingSuccessHandler returned null. A transforming handler has to be present in order to be able to transform the promise." ));
						                }
						                else
							                pcs.UnwrapPromise( deferredPromise );
					                }
					                catch (Exception e)
					                {
						                pcs.SetException( e );
					                }
				                } );
			}
		}

		private static class ExceptionHandlers
		{
			public static Func<PromiseCompletionSource, Action<Exception>> ResolvingExceptionHandler( Action<Exception> onException )
			{
				return pcs => ( e =>
				                {
					                try
					                {
						                // A supplied handler resolves the failure: if it returns
						                // normally the derived promise succeeds. Without one the
						                // exception passes through unchanged.
						                if (onException != null)
						                {
							                onException( e );
							                pcs.SetSuccessful();
						                }
						                else
						                {
							                pcs.SetException( e );
						                }
					                }
					                catch (Exception eh)
					                {
						                pcs.SetException( eh );
					                }
				                } );
			}

			public static Func<PromiseCompletionSource, Action<Exception>> ThrowingExceptionHandler()
			{
				// The source is ignored, so the derived promise is never completed; the exception
				// is rethrown inside whatever context runs the handler.
				return pcs => ( e =>
				                {
					                // Rethrowing with "throw e" resets the exception's stack trace
					                // to this point.
					                throw e;
				                } );
			}

			public static Func<PromiseCompletionSource, Action<Exception>> DeferredExceptionHandler( Func<Exception, Promise> deferredExceptionHandler )
			{
				return pcs => ( ex =>
				                {
					                // No handler means the original failure passes through to the
					                // derived promise.
					                if (deferredExceptionHandler == null)
					                {
						                pcs.SetException( ex );
						                return;
					                }

					                try
					                {
						                pcs.UnwrapPromise( deferredExceptionHandler( ex ) );
					                }
					                catch (Exception e)
					                {
						                pcs.SetException( e );
					                }
				                } );
			}

			public static Func<PromiseCompletionSource<TResult>, Action<Exception>> TransformingExceptionHandler<TResult>( Func<Exception, TResult> transformingExceptionHandler )
			{
				return pcs => ( ex =>
				                {
					                // Without a handler the failure propagates; with one, its
					                // return value becomes a successful result.
					                if (transformingExceptionHandler == null)
					                {
										pcs.SetException(ex);
										return;
					                }
					                try
					                {
						                pcs.SetResult( transformingExceptionHandler( ex ));
					                }
					                catch (Exception e)
					                {
						                pcs.SetException( e );
					                }
				                } );
			}
		}

		/// <summary>
		/// Specifies interactions with the promise when the current promise succeeds. 
		/// </summary>
		public sealed class ObservingSuccessHandlerSetup
		{
			/// <summary>
			/// Default observes success without any user code, passing the success straight
			/// through.
			/// </summary>
			private Func<PromiseCompletionSource, Action> mHandler = SuccessHandlers.ObservingSuccessHandler( null );

			/// <summary>
			/// The setup callback may call Success or Deferred several times; only the last call is
			/// kept.
			/// </summary>
			internal Func<PromiseCompletionSource, Action> Build( Action<ObservingSuccessHandlerSetup> successSetup )
			{
				if (successSetup != null)
					successSetup( this );

				return mHandler;
			}

			/// <summary>
			/// </summary>
			/// <param name="successHandler">Handler that will get called after this promise succeeds.</param>
			public void Success( Action successHandler )
			{
				mHandler = SuccessHandlers.ObservingSuccessHandler( successHandler );
			}

			/// <summary>
			/// </summary>
			/// <param name="deferredSuccessHandler">
			/// Handler that will get called after this promise succeeds. This handler returns
			/// a new promise, which, if successful, sets the promise returned from the <see cref="Observe"/> method.
			/// If it fails, the returned promise will also fail.
			/// </param>
			public void Deferred( Func<Promise> deferredSuccessHandler )
			{
				mHandler = SuccessHandlers.DeferredObservingSuccessHandler( deferredSuccessHandler );
			}
		}

		/// <summary>
		/// Specifies interactions with the promise when the current promise throws an exception
		/// </summary>
		public sealed class ResolvingExceptionHandlerSetup
		{
			/// <summary>
			/// Default passes the exception on unchanged, so Observe without a Catch still fails
			/// when this promise fails.
			/// </summary>
			private Func<PromiseCompletionSource, Action<Exception>> mHandler = ExceptionHandlers.ResolvingExceptionHandler( null );

			internal Func<PromiseCompletionSource, Action<Exception>> Build( Action<ResolvingExceptionHandlerSetup> exceptionSetup )
			{
				if (exceptionSetup != null)
					exceptionSetup( this );

				return mHandler;
			}

			/// <summary>
			/// Add an exception handler that will run if this promise fails. If the handler is successful, the returned promise will also succeed.
			/// </summary>
			public void Catch( Action<Exception> resolvingExceptionHandler )
			{
				mHandler = ExceptionHandlers.ResolvingExceptionHandler( resolvingExceptionHandler );
			}

			/// <summary>
			/// If this promise gets an exception, the <see cref="deferredExceptionHandler"/> will get called, with the 
			/// exception as argument. The result from <see cref="deferredExceptionHandler"/> sets the promise returned from the 
			/// <see cref="Observe"/> method.
			/// </summary>
			public void Deferred( Func<Exception, Promise> deferredExceptionHandler )
			{
				mHandler = ExceptionHandlers.DeferredExceptionHandler( deferredExceptionHandler );
			}

			/// <summary>
			/// Unlike the other options, the promise returned from Observe never completes when
			/// this promise fails.
			/// </summary>
			public void Throw()
			{
				mHandler = ExceptionHandlers.ThrowingExceptionHandler();
			}
		}

		/// <summary>
		/// Specifies how the promise is transformed when the current promise succeeds.
		/// </summary>
		public sealed class TransformingSuccessHandlerSetup<TResult>
		{
			/// <summary>
			/// Stays null unless Success or Deferred is called; Build uses this to detect a setup
			/// that configured nothing.
			/// </summary>
			private Func<PromiseCompletionSource<TResult>, Action> mHandler;
			internal Func<PromiseCompletionSource<TResult>, Action> Build( Action<TransformingSuccessHandlerSetup<TResult>> successSetup )
			{
				// A transform needs a value to produce on success, so a missing or empty setup is
				// rejected rather than defaulted.
				if (successSetup == null)
					throw new ArgumentNullException("successSetup", "Transforming success handler has to be set up!");

				successSetup( this );
				if (mHandler == null)
					throw new InvalidOperationException( "Transforming success handler has to be set up!" );

				return mHandler;
			}

			public void Success( Func<TResult> transformingSuccessHandler )
			{
				if (transformingSuccessHandler == null)
					throw new ArgumentNullException( "transformingSuccessHandler", "Transforming success handlers may not be null!" );
				mHandler = SuccessHandlers.TransformingSuccessHandler( transformingSuccessHandler );
			}

			/// <summary>
			/// If this promise succeeds, the <see cref="deferredTransformingSuccessHandler"/> will get called. 
			/// The result from <see cref="deferredTransformingSuccessHandler"/> sets the promise returned from the 
			/// <see cref="Observe"/> method.
			/// </summary>
			public void Deferred( Func<Promise<TResult>> deferredTransformingSuccessHandler )
			{
				if (deferredTransformingSuccessHandler == null)
					throw new ArgumentNullException( "deferredTransformingSuccessHandler", "Transforming success handlers may not be null!" );
				mHandler = SuccessHandlers.DeferredTransformingSuccessHandler( deferredTransformingSuccessHandler );
			}
		}

		/// <summary>
		/// Contains methods that make the exception handler transform the current promise.
		/// </summary>
		public sealed class TransformingExceptionHandlerSetup<TResult>
		{
			/// <summary>
			/// Default propagates the exception; a Catch converts it into a result of type TResult.
			/// </summary>
			private Func<PromiseCompletionSource<TResult>, Action<Exception>> mHandler = ExceptionHandlers.TransformingExceptionHandler<TResult>( null );

			internal Func<PromiseCompletionSource<TResult>, Action<Exception>> Build( Action<TransformingExceptionHandlerSetup<TResult>> exceptionSetup )
			{
				if (exceptionSetup != null)
					exceptionSetup( this );

				return mHandler;
			}

			/// <summary>
			/// If this promise fails with an exception, the TransformingHandler will be called with that exception. The result from the TransformingHandler 
			/// sets the promise returned from the <see cref="Transform{TResult}(Action{TransformingSuccessHandlerSetup{TResult}},Action{TransformingExceptionHandlerSetup{TResult}})"/> method.
			/// </summary>
			public void Catch( Func<Exception, TResult> transformingExceptionHandler )
			{
				mHandler = ExceptionHandlers.TransformingExceptionHandler( transformingExceptionHandler );
			}
		}
	}
}
