/*
 * APlayGameClient builds on ClientSkeleton. Its constructor installs a DefaultAPlayFactory made
 * from the containment, static data and instrumentation, and it sets an external logger when one
 * is given. Each overridden callback forwards to its matching public event through a null-checked
 * private delegate. The connect, failure and rejection callbacks also close the
 * "GameClient.Connect" instrumentation scope. Connect and rejection also pass their data to the
 * containment's ClientCommunication before subscribers run. Update ignores its delta and only
 * calls the inherited FireEvent. SoftDisconnect stops the client and raises the disconnect event
 * itself.
 */
using System;

using JalroRix;
using JalroRix.Networking;
using JalroRix.Networking.Polling;
using TormeTo.Logging;

using RENSAREN.Client.Interfaces.APlayIntegration;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client.APlayIntegration
{
	/// <summary>
	/// Connects JalroRix callbacks to C# events and keeps the containment informed about the
	/// current connection.
	/// </summary>
	public class APlayGameClient : ClientSkeleton, IAPlayGameClient
	{
		private readonly IAPlayContainment						mAPlayContainment;
		private readonly IInstrumentation						mInstrumentation;

		private Action<IGameClientConnection>					mOnConnectedDelegate = null;
		private Action<IGameClientConnection>					mOnConnectionSwitchedDelegate = null;
		private Action											mOnReconnectedDelegate = null;
		private Action											mOnDisconnectedDelegate = null;
		private Action											mOnConnectionFailedDelegate = null;
		private Action<string>									mOnConnectionRejectedDelegate = null;

		/// <summary>
		/// This is static, so it sets the reconnect time and disables polling for every client in
		/// the process, not just one instance.
		/// </summary>
		public static void InitializeReconnect(uint timeout)
		{
			APClient.ReconnectTimeInMs = timeout;
			PollingConnection.Enabled = false;
		}

		public APlayGameClient(IAPlayContainment aPlayContainment, IExternLogger externLogger,
			IStaticData staticData, IInstrumentation instrumentation)
		{
			mAPlayContainment = aPlayContainment;
			mInstrumentation = instrumentation;
			SetFactory(new DefaultAPlayFactory(aPlayContainment, staticData, instrumentation));
			// When the logger is null, the skeleton keeps whatever logger it already had.
			if(externLogger != null) SetExternLogger(externLogger);
		}
		
		public override void onConnect(IGameClientConnection clientObject)
		{
			mInstrumentation.StopTimeScope ("GameClient.Connect");

			// The containment receives the connection before OnConnected handlers run, so a
			// handler can already use ClientCommunication.
			mAPlayContainment.ClientCommunication.SetGameClientConnection(clientObject);

			if (mOnConnectedDelegate != null) mOnConnectedDelegate(clientObject);
		}

		public override void onConnectionSwitch(IGameClientConnection clientObject)
		{
		}

		public override void onDisconnect()
		{
			if (mOnDisconnectedDelegate != null) mOnDisconnectedDelegate();
		}

		public override void onConnectionFailed()
		{
			mInstrumentation.StopTimeScope("GameClient.Connect");
			Logger.Info("APlayGameClient.onConnectionFailed(): ");

			if (mOnConnectionFailedDelegate != null) mOnConnectionFailedDelegate();
		}

		public override void onConnectionRejected(string reason)
		{
			mInstrumentation.StopTimeScope("GameClient.Connect");
			Logger.Info("APlayGameClient.onConnectionRejected(): {0}", reason);

			// The containment learns of the rejection before OnConnectionRejected subscribers are
			// told.
			mAPlayContainment.ClientCommunication.ConnectRejected(reason);

			if (mOnConnectionRejectedDelegate != null) mOnConnectionRejectedDelegate(reason);
		}

		public override void onReconnect()
		{
			if (mOnReconnectedDelegate != null) mOnReconnectedDelegate();
		}

		public void Update(RENSAREN.Core.Compability.Interfaces.Time.IDeltaTime delta)
		{
			// The delta is not used. Each call just forwards to the inherited FireEvent.
			FireEvent();
		}

		/// <summary>
		/// Each event's add and remove combine into the private delegate that the matching
		/// on-callback invokes after a null check.
		/// </summary>
		public event Action<IGameClientConnection> OnConnected { add { mOnConnectedDelegate += value; } remove { mOnConnectedDelegate -= value; } }
		public event Action<IGameClientConnection> OnConnectionSwitched { add { mOnConnectionSwitchedDelegate += value; } remove { mOnConnectionSwitchedDelegate -= value; } }
		public event Action OnReconnected { add { mOnReconnectedDelegate += value; } remove { mOnReconnectedDelegate -= value; } }
		public event Action OnDisconnected { add { mOnDisconnectedDelegate += value; } remove { mOnDisconnectedDelegate -= value; } }
		public event Action OnConnectionFailed { add { mOnConnectionFailedDelegate += value; } remove { mOnConnectionFailedDelegate -= value; } }
		public event Action<string> OnConnectionRejected { add { mOnConnectionRejectedDelegate += value; } remove { mOnConnectionRejectedDelegate -= value; } }

		public void SoftDisconnect()
		{
			// onDisconnect is called directly after Stop, so OnDisconnected subscribers run
			// synchronously inside this call.
			Stop ();
			onDisconnect ();
		}

		public void HardDisconnect()
		{
		}

		public void Reconnected()
		{
		}
	}
}
