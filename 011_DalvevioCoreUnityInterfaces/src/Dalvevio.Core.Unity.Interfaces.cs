/*
 * Defines data carriers for store payloads, a bridge from coroutines to promises, and interfaces
 * that put Unity engine features behind contracts. CoroutineServiceBase.ToPromise creates an
 * unsettled Promise, starts a coroutine through the subclass's StartCoroutine, waits on the
 * operation's YieldInstruction, then settles the promise with either Error or Result. The TStore
 * types form one JSON tree read through JsonFx JsonName attributes: TStoreResponse holds a
 * TStoreResult, which holds TStoreProductData entries, each with a TStoreStatus. The StoreKit and
 * Steam data objects reach callers as event arguments or handler parameters of IStoreKitFacade and
 * IDalvevioSteamworks.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using JsonFx.Json;
using Dalvevio.Core.Compatibility.Diagnostic;

#region #### File #### AppleTransactionData.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	/// ------------------------------------------------------------------------
	public class AppleTransactionData
	{
		/// <summary>
		/// Settable bag with no checks: it arrives wrapped in StoreKitTransactionArgs on
		/// PurchaseSuccessful and in bulk from GetAllSavedTransactions, and any field left unset
		/// stays null, or zero for Quantity.
		/// </summary>
		public String ProductIdentifier { get; set; }
		
		/// <summary>
		/// Held only as a string; nothing in this code decodes or checks the receipt.
		/// </summary>
		public String Base64EncodedTransactionReceipt { get; set; }
		
		public String TransactionIdentifier { get; set; }
		
		public Int32 Quantity { get; set; }
	}
}

#endregion

#region #### File #### GoogleNegotiationResult.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	/// ------------------------------------------------------------------------
	[DataOnlyObject]
	public class GoogleNegotiationResult
	{
		/// <summary>
		/// Returned singly by IGoogleIAB.PurchaseProduct and as a list by QueryInventory; Message
		/// and Signature are opaque strings that nothing here parses.
		/// </summary>
		public String Message { get; set; }
		
		public String Signature { get; set; }
		
		public String GoogleProductId { get; set; }
		
		/// <summary>
		/// Defaults to false, so a result whose producer never sets it reads as unsuccessful.
		/// </summary>
		public bool Success { get; set; }
	}
}

#endregion

#region #### File #### AssetBundleDisposedEventArgs.cs

namespace Dalvevio.Core.Unity.Interfaces 
{
    /// <summary>
    /// Carries no data; it is the argument type of AssetBundleDisposedEvent, the delegate behind
    /// IAssetBundle.OnDisposed.
    /// </summary>
    public class AssetBundleDisposedEventArgs : EventArgs
	{
	}
}

#endregion

#region #### File #### CoroutineServiceBase.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	using System.Collections;
	using Dalvevio.Core.Compatibility.Promises;
	using UnityEngine;

	/// ------------------------------------------------------------------------
	public abstract class CoroutineServiceBase : ICoroutineService
	{
		/// --------------------------------------------------------------------
		public abstract Coroutine StartCoroutine(IEnumerator routine);
		
		/// --------------------------------------------------------------------
		public IPromise<T> ToPromise<T> (IAsyncOperation<T> asyncOperation)
		{
			// Passes this so the coroutine runs on this service's own StartCoroutine
			// implementation.
			return ToPromise (this, asyncOperation);
		}

		/// --------------------------------------------------------------------
		public static IPromise<T> ToPromise<T> (ICoroutineService that, IAsyncOperation<T> asyncOperation)
		{
			// The promise exists before the coroutine starts because the coroutine settles it.
			var promise = new Promise<T>();
			// The returned Coroutine is dropped, so the caller follows progress only through the
			// promise and has no handle to stop the routine.
			that.StartCoroutine(GetCoroutine(asyncOperation, promise));
			return promise;
		}
	    
		/// --------------------------------------------------------------------
		private static IEnumerator GetCoroutine<T>(IAsyncOperation<T> asyncOperation, Promise<T> promise)
		{
			// The runner resumes this routine only once the yielded object completes; Error and
			// Result are read after that, never before.
			yield return asyncOperation.YieldInstruction;

			var error = asyncOperation.Error;
			// Error is checked first, so on failure Result is never read and the promise is
			// settled with the exception.
			if (error != null)
			{
				promise.Set(error);
				// Ends the routine so the success branch below cannot settle the promise a second
				// time.
				yield break;
			}

			promise.Set(asyncOperation.Result);
		}
	}
}

#endregion

#region #### File #### InjectedAttribute.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	/// ------------------------------------------------------------------------
	[AttributeUsage (AttributeTargets.Property)]
	public class InjectedAttribute
		: Attribute
	{
	}
}

#endregion

#region #### File #### ElapsedEventArgs.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	/// <summary>
	/// Does not derive from EventArgs; it is the argument of ElapsedEventHandler, which
	/// ITimer.Elapsed uses.
	/// </summary>
	public class ElapsedEventArgs
	{
		public TimeSpan Interval { get; set; }
	}
}

#endregion

#region #### File #### TStoreResponse.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	/// ------------------------------------------------------------------------
	public class TStoreResponse
	{
		/// <summary>
		/// Each JsonName maps a JSON key to the property, so the key "method" fills Method when
		/// JsonFx reads the payload.
		/// </summary>
		[JsonName ("method")]
		public String Method { get; set; }
		
		[JsonName ("identifier")]
		public String Identifier { get; set; }
		
		[JsonName ("api_version")]
		public String ApiVersion { get; set; }
		
		/// <summary>
		/// The nested "result" object is read into a TStoreResult rather than kept as text.
		/// </summary>
		[JsonName ("result")]
		public TStoreResult Result { get; set; }
	}
}

#endregion

#region #### File #### SteamMicroTxnData.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	/// ------------------------------------------------------------------------
	[DataOnlyObject]
    public sealed class SteamMicroTxnAuthorizationResponse
    {
        /// <summary>
        /// Instances reach subscribers of
        /// IDalvevioSteamworks.SubscribeForUserMicroTxnAuthorizationResponse.
        /// </summary>
        public uint AppId { get; set; }

        /// ID ордера
        public ulong OrderId { get; set; }

        /// Get Authorized
        public byte Authorized { get; set; }
    }
}

#endregion

#region #### File #### AppleProduct.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	/// ------------------------------------------------------------------------
	[DataOnlyObject]
	public sealed class AppleProduct : EventArgs
	{
		/// --------------------------------------------------------------------
        public String ProductIdentifier { get; set; }
		
		/// --------------------------------------------------------------------
        public String Title { get; set; }
		
		/// --------------------------------------------------------------------
        public String Description { get; set; }
		
		/// --------------------------------------------------------------------
        public String Price { get; set; }
		
		/// --------------------------------------------------------------------
        public String CurrencySymbol { get; set; }
		
		/// --------------------------------------------------------------------
        public String CurrencyCode { get; set; }
		
		/// --------------------------------------------------------------------
        public String FormattedPrice { get; set; }
		
		/// --------------------------------------------------------------------
        public String CountryCode { get; set; }
	}
}

#endregion

#region #### File #### StoreKitProductArgs.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	using System.Collections.Generic;

	/// ------------------------------------------------------------------------
	[DataOnlyObject]
    public sealed class StoreKitProductArgs : EventArgs
	{
		/// <summary>
		/// Left null unless the producer assigns a list; handlers of ProductListReceived read it.
		/// </summary>
		public List<AppleProduct> Products { get; set; }
	}
}

#endregion

#region #### File #### StoreKitPurchaseArgs.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	/// --------------------------------------------------------------------
	[DataOnlyObject]
	public class StoreKitPurchaseArgs : EventArgs
	{
		/// <summary>
		/// The same argument type serves both PurchaseFailed and PurchaseCanceled, so Message is
		/// the only data either event carries.
		/// </summary>
		public String Message { get; set; }
	}
}

#endregion

#region #### File #### StoreKitTransactionArgs.cs

// ReSharper disable once CheckNamespace
namespace Dalvevio.Core.Unity.Interfaces
{
	/// --------------------------------------------------------------------
	[DataOnlyObject]
	public sealed class StoreKitTransactionArgs : EventArgs
	{
		/// <summary>
		/// Wraps one transaction for the PurchaseSuccessful event.
		/// </summary>
		public AppleTransactionData AppleTransactionData { get; set; }
	}
}

#endregion

#region #### File #### TStoreProductData.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	using System;
	using System.Globalization;
	using JsonFx.Json;

	/// ------------------------------------------------------------------------
	public class TStoreProductData
	{
		/// <summary>
		/// Fourteen digits, no separators: four-digit year, then two digits each for month, day,
		/// 24-hour hour, minute and second.
		/// </summary>
		private const String TSTORE_DATETIME_FORMAT = "yyyyMMddHHmmss";

		/// --------------------------------------------------------------------
		[JsonName ("appid")]
		public String AppId { get; set; }
		
		/// --------------------------------------------------------------------
		[JsonName ("id")]
		public String ProductId { get; set; }
		
		/// --------------------------------------------------------------------
		[JsonName ("price")]
		public Double Price { get; set; }		
		
		/// --------------------------------------------------------------------
		[JsonName ("name")]
		public String Name { get; set; }
		
		/// --------------------------------------------------------------------
		[JsonName ("type")]
		public String Type { get; set; }
		
		/// --------------------------------------------------------------------
		[JsonName ("kind")]
		public String Kind { get; set; }
		
		/// --------------------------------------------------------------------
		[JsonName ("validity")]
		public Int32 Validity { get; set; }

		/// --------------------------------------------------------------------
		[JsonName ("status")]
		public TStoreStatus Status { get; set; }
		
		/// --------------------------------------------------------------------
		[JsonName ("startDate")]
		public String StartDateEncoded
		{
			// Only the encoded form carries a JsonName; StartDate is JsonIgnore, so JSON reaches
			// it only through this property.
			get
			{
				// Returns an empty string when StartDate has no value, so the property still
				// yields a string.
				return StartDate == null
					? String.Empty
					: StartDate.Value.ToString(TSTORE_DATETIME_FORMAT);
			}
			set
			{
				DateTime date;
				// Parsing uses the invariant culture and DateTimeStyles.None, so the text must
				// match the fourteen-digit pattern exactly, with no surrounding spaces. Null,
				// empty or malformed input clears StartDate instead of throwing, and reading the
				// property back then gives an empty string.
				StartDate = DateTime.TryParseExact(value, TSTORE_DATETIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
					? date
					: null;
			}
		}

		/// --------------------------------------------------------------------
		[JsonName ("endDate")]
		public String EndDateEncoded { get; set; }
		
		/// --------------------------------------------------------------------
		[JsonName ("purchasability")]
		public Boolean? Purchasability { get; set; }
		
		/// --------------------------------------------------------------------
		[JsonIgnore]
		public DateTime? StartDate { get; set; }
		
		/// --------------------------------------------------------------------
		[JsonIgnore]
		public DateTime? EndDate { get; set; }
	}
}

#endregion

#region #### File #### TStoreResult.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	using JsonFx.Json;

	/// ------------------------------------------------------------------------
	public sealed class TStoreResult
	{
		/// <summary>
		/// Keys here match the JSON object found under "result" in TStoreResponse.
		/// </summary>
		[JsonName ("code")]
		public String Code { get; set; }
		
		[JsonName ("message")]
		public String Message { get; set; }
		
		/// <summary>
		/// Read as a string, exactly as the payload gives it.
		/// </summary>
		[JsonName ("count")]
		public String Count { get; set; }
		
		[JsonName ("txid")]
		public String TransactionId { get; set; }
		
		[JsonName ("receipt")]
		public String Receipt { get; set; }
		
		/// <summary>
		/// The JSON key is singular, "product", yet it holds an array of TStoreProductData entries.
		/// </summary>
		[JsonName ("product")]
		public TStoreProductData[] Products { get; set; }
	}
}

#endregion

#region #### File #### TStoreStatus.cs

namespace Dalvevio.Core.Unity.Interfaces
{
	using JsonFx.Json;

	public sealed class TStoreStatus
	{
		/// <summary>
		/// The JSON key "type" fills Code, so writing this object out emits "type", not "code".
		/// </summary>
		[JsonName ("type")]
		public String Code { get; set; }
		
		[JsonName ("message")]
		public String Message { get; set; }
	}
}

#endregion

namespace Dalvevio.Core.Unity.Interfaces
{
	using System.Collections.Generic;
	using global::RENSAREN.Core.Compatibility.Math;
	using Core.Compatibility.Promises;

	// ------------------------------------------------------------------------
	public delegate void AssetBundleDisposedEvent (Object sender, AssetBundleDisposedEventArgs args);
	
	/// ------------------------------------------------------------------------
	public delegate void ElapsedEventHandler (Object sender, ElapsedEventArgs args);

	/// ------------------------------------------------------------------------
	public interface IApplicationCloser
	{
		/// <summary>
		/// Takes an exit code, unlike IApplicationStatics.Quit, which takes none.
		/// </summary>
		void Close (Int32 exitCode);
	}
	
	/// ------------------------------------------------------------------------
	public interface IApplicationStatics
	{
		/// <summary>
		/// Completion is reported through the callback rather than a return value.
		/// </summary>
		void LoadLevelAsync (String levelName, Action callback);

		void Quit ();
	}
	
	/// ------------------------------------------------------------------------
	public interface IAssetBundle : IDisposable
	{
		/// <summary>
		/// Raised with an AssetBundleDisposedEventArgs, which holds no data.
		/// </summary>
		event AssetBundleDisposedEvent OnDisposed;
		
		T GetAsset<T> (String name);
	}
	
	/// ------------------------------------------------------------------------
	public interface IAssetBundleStatics
	{
		/// <summary>
		/// Gives a promise, so the bundle becomes usable only once the promise is settled.
		/// </summary>
		IPromise<IAssetBundle> CreateFromMemory (Byte[] bytes);
	}

	/// ------------------------------------------------------------------------
	public interface IAsyncOperation<out T>
	{
		/// <summary>
		/// CoroutineServiceBase yields this object from its coroutine and reads Error and Result
		/// only after the runner resumes.
		/// </summary>
		Object YieldInstruction { get; }
		
		/// <summary>
		/// A non-null value makes the bridge reject the promise and skip Result.
		/// </summary>
		Exception Error { get; }
		
		/// <summary>
		/// Because T is declared out, an operation producing a derived type can be used where a
		/// base-type operation is expected.
		/// </summary>
		T Result { get; }
	}

    public interface IAudioClip
	{
		bool IsReadyToPlay { get; }
	    /// <summary>
	    /// Exposes the engine clip for code that must call Unity directly.
	    /// </summary>
	    UnityEngine.AudioClip EngineObject { get; }
	}

	/// ------------------------------------------------------------------------
	public interface IAudioSource
	{
		Single Volume { get; set; }
		Boolean Loop { get; set; }
		Single PanLevel { get; set; }
		Single MinDistance { get; set; }
		Single MaxDistance { get; set; }
		Single DopplerLevel { get; set; }

		/// <summary>
		/// Takes the wrapper type, so callers stay on this interface while EngineObject reaches the
		/// engine object.
		/// </summary>
		IAudioClip AudioClip { get; set; }

		UnityEngine.AudioSource EngineObject { get; }
		
		Boolean IsPlaying { get; }
		
		Boolean IsFinished { get; }

		Boolean IsReadyToPlay { get; }

		Int32 GetInstanceId ();
		
		void Play ();

		void Stop ();

		/// <summary>
		/// Separate from Stop, which only halts playback.
		/// </summary>
		void DestroyUnityObject ();
	}

	/// ------------------------------------------------------------------------
	public interface ICamera
	{
		Boolean IsEnabled { get; set; }

		/// <summary>
		/// Vector3D comes from the RENSAREN compatibility math namespace rather than UnityEngine.
		/// </summary>
		Vector3D WorldPosition { get; set; }
	}

	/// ------------------------------------------------------------------------
	public interface ICameraStatics
	{
		ICamera Main { get; }
	}

	/// ------------------------------------------------------------------------
	public interface IDalvevioSteamworks
	{
		String AuthTicket { get; }

		String SteamId { get; }

		/// <summary>
		/// The subscription is handed back as an IDisposable the caller keeps.
		/// </summary>
		IDisposable SubscribeForUserMicroTxnAuthorizationResponse(Action<SteamMicroTxnAuthorizationResponse> handler);
	}

	/// ------------------------------------------------------------------------
	public interface IComponentInfo
	{
		String Source { get; set; }

		String Info { get; set; }
	}
	
	/// ------------------------------------------------------------------------
	public interface ICoroutineService
	{
		/// <summary>
		/// CoroutineServiceBase leaves this abstract and builds ToPromise on top of it.
		/// </summary>
		UnityEngine.Coroutine StartCoroutine (System.Collections.IEnumerator routine);

		Core.Compatibility.Promises.IPromise<T> ToPromise<T> (IAsyncOperation<T> asyncOperation);
	}
	
	/// ------------------------------------------------------------------------
	public interface IGameObject
	{
		UnityEngine.GameObject EngineObject { get; }
		
		Boolean IsActive { get; set; }
		
		String Name { get; set; }
		
		Vector3D WorldPosition { get; set; }

		/// <summary>
		/// Returns the IComponentInfo pair of Source and Info strings.
		/// </summary>
		IComponentInfo GetComponentInfo ();
	}

	/// ------------------------------------------------------------------------
	public interface IGameObjectStatics
	{
		IGameObject Find (String name);
	}

	/// ------------------------------------------------------------------------
	public interface IGoogleIAB
	{
		/// <summary>
		/// Settles with one GoogleNegotiationResult.
		/// </summary>
		IPromise<GoogleNegotiationResult> PurchaseProduct (String googleProductId);
		
		/// <summary>
		/// Takes a list of product ids and settles with a list of results.
		/// </summary>
		IPromise<List<GoogleNegotiationResult>> QueryInventory (List<String> googleProductIds);

		IPromise<List<IGoogleInAppProduct>> QueryAvailableProducts (List<String> googleProductIds);

		/// <summary>
		/// Returns void, so the caller gets no completion signal from this call.
		/// </summary>
		void ConsumeProduct (String googleProductId);

		void Initialize (String publisherKey);
	}

	/// ------------------------------------------------------------------------
	public interface IGoogleInAppProduct
	{
		String Title { get; }

		String Price { get; }

		String FormattedPrice { get; }

		String CurrencyCode { get; }

		String Type { get; }

		String Description { get; }

		String ProductId { get; }
	}

	/// ------------------------------------------------------------------------
	public interface IResources
	{
		/// <summary>
		/// The class constraint limits T to reference types.
		/// </summary>
		T Load<T> (Uri assetPath) where T : class;
	}

    public interface IStoreKitFacade
    {
        void FinishPendingTransactions();
        IEnumerable<AppleTransactionData> GetAllSavedTransactions();
        /// <summary>
        /// Results arrive through ProductListReceived, not as a return value.
        /// </summary>
        void RequestProductData(List<String> productIds);
        event EventHandler<StoreKitProductArgs> ProductListReceived;
        /// <summary>
        /// The outcome arrives through PurchaseSuccessful, PurchaseFailed or PurchaseCanceled, not
        /// as a return value.
        /// </summary>
        void PurchaseProduct(String productIdentifier, Int32 quantity);
        event EventHandler<StoreKitTransactionArgs> PurchaseSuccessful;
        event EventHandler<StoreKitPurchaseArgs> PurchaseFailed;
        event EventHandler<StoreKitPurchaseArgs> PurchaseCanceled;
    }

	/// ------------------------------------------------------------------------
	public interface ITimer
	{
		/// <summary>
		/// Handlers receive an ElapsedEventArgs carrying an Interval.
		/// </summary>
		event ElapsedEventHandler Elapsed;
		
		TimeSpan Interval { get; set; }

		Boolean AutoReset { get; set; }
		
		/// <summary>
		/// Read-only; Start and Stop change it.
		/// </summary>
		Boolean IsEnabled { get; }

		void Start ();

		void Stop ();
	}

	/// ------------------------------------------------------------------------
	[PublicAPI]
	public interface ITstoreClient : IDisposable
	{
		/// <summary>
		/// Each call settles with the whole TStoreResponse tree, so callers read Result for code,
		/// message and products.
		/// </summary>
		IPromise<TStoreResponse> QueryPurchaseHistory ();

		IPromise<TStoreResponse> QueryProductInfo ();

		/// <summary>
		/// Takes four strings, all passed as given.
		/// </summary>
		IPromise<TStoreResponse> RequestPayment (String productName, String productId, String transactionId, String payload);
	}

	/// ------------------------------------------------------------------------
	public interface IUnityObject
	{
		/// <summary>
		/// Exposes the raw engine object behind the wrapper.
		/// </summary>
		UnityEngine.Object Wrapped { get; }

		String Name { get; }
	}

	/// ------------------------------------------------------------------------
	public interface IUnityObjectStatics
	{
		/// <summary>
		/// Takes a runtime Type and returns wrappers rather than engine objects.
		/// </summary>
		IUnityObject[] FindSceneObjectsOfType (Type type);
	}

	/// ------------------------------------------------------------------------
	public interface IUnityStatics
	{
		/// <summary>
		/// Groups the statics interfaces so one object reaches application, game object, camera and
		/// logger services.
		/// </summary>
		IApplicationStatics Application { get; }

		IGameObjectStatics GameObject { get; }

		ICameraStatics Camera { get; }

		ILogger Logger { get; }
	}

	/// ------------------------------------------------------------------------
	public interface IUpdatable
	{
		/// <summary>
		/// Receives the frame's duration as a TimeSpan, not as seconds in a float.
		/// </summary>
		void Update (TimeSpan frameDuration);
	}

	/// ------------------------------------------------------------------------
	public interface IUpdatableManager
	{
		/// <summary>
		/// Register and Unregister change the set that UpdateAll visits.
		/// </summary>
		void Register (IUpdatable updatable);
		
		void Unregister (IUpdatable updatable);

		/// <summary>
		/// Passes the given frame duration to each registered IUpdatable.
		/// </summary>
		void UpdateAll (TimeSpan frameDuration);
	}

	/// ------------------------------------------------------------------------
	public interface IUpdateProxy
	{
		/// <summary>
		/// Settable, so the IUpdatable it holds can be replaced at run time.
		/// </summary>
		IUpdatable Updatable { get; set; }
	}
}
