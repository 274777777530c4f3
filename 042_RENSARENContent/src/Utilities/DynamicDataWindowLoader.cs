/*
 * Test harness for dynamic windows. Start loads static data from JSON resources. It then builds
 * the window and content lookups, an update dispatcher and a UI element factory rooted at Root.
 * Finally it sets both ids from the first field of DynamicWindowIds. Each frame passes the frame
 * times to the dispatcher. Two on-screen buttons create and show a window, or hide it. Show uses
 * the factory, so Start must have run first.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.ResourceLoading;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compability.Time;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons;
using RENSAREN.ServerClientCommons.DynamicWindows;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using static RENSAREN.ServerClientCommons.Interfaces.Gameworld.GameLogicIDs;
using RENSAREN.UnityCommons.Interfaces;
using UnityEngine;

namespace RENSAREN.Content.Utilities
{
	public class DynamicDataWindowLoader : MonoBehaviour, ICoroutineService
	{

		public ulong WindowId;
		public ulong ContentId;

		public UIRoot Root;
		
		private IDynamicWindowScene mDynamicWindow;
		private DynamicWindowTestSceneUserInterfaceElementFactory mUserInterfaceElementFactory;
		private UpdateDispatcher mUpdateDispatcher;

		private Core.Compability.Interfaces.Trigger.ITriggerableElement mTutorialTriggerController;

		private void Start ()
		{
			var staticDataInstance = StaticDataInstance.Load(StaticDataLoader.CreateForClient(new JsonCompositeResourceAdapter("staticData")));

			var dynamicWindowLookup = new DynamicWindowLookup();
			var dynamicContentLookup = new DynamicContentLookup(staticDataInstance.StaticData.Globals.DynamicWindowDataCollection);

			var uiConfiguration = new UiConfiguration();
			var uiRoot = Root;
			mUpdateDispatcher = new UpdateDispatcher();
			mTutorialTriggerController = new NullTriggerable();
			mUserInterfaceElementFactory = new DynamicWindowTestSceneUserInterfaceElementFactory(dynamicWindowLookup, dynamicContentLookup, mUpdateDispatcher, uiConfiguration, new LogicRoot(uiRoot.gameObject, uiRoot.manualHeight, uiRoot.minimumHeight, uiRoot.maximumHeight, uiRoot.scalingStyle));

			// Reads the first public static field of DynamicWindowIds and unboxes it as int, which
			// throws if that field is not an int; it overwrites any ids set in the inspector.
			WindowId = (ulong) (int) typeof(DynamicWindowIds).GetFields()[0].GetValue(null);
			ContentId = (ulong) (int) typeof(DynamicWindowIds).GetFields()[0].GetValue(null);
		}

		private void Update()
		{
			mUpdateDispatcher.Update(new DeltaTime(Time.deltaTime, FixedDeltaTime));
		}

		private static float FixedDeltaTime
		{
			// Divides out the time scale to recover unscaled frame time: timeScale 0.5 with
			// deltaTime 0.01 gives 0.02. A timeScale of zero yields 0, which avoids a division by
			// zero.
			get { return Time.timeScale > 0 ? Time.deltaTime/Time.timeScale : 0; }
		}

		private void OnGUI()
		{
			if (GUI.Button(new Rect(10, 10, 100, 20), "Show")) Show();
			if (GUI.Button(new Rect(10, 35, 100, 20), "Hide")) Hide();
		}

		private void Hide()
		{
			if(mDynamicWindow != null) mDynamicWindow.Hide();
		}

		private void Show()
		{
			// Disposes any earlier window before creating its replacement, so at most one window
			// is alive.
			if(mDynamicWindow != null) mDynamicWindow.Dispose();

			mDynamicWindow = mUserInterfaceElementFactory.CreateDynamicWindow(WindowId, ContentId, new NullTriggerable()).Value;
			mDynamicWindow.Show();
		}

		/// <summary>
		/// Explicit interface member that forwards to MonoBehaviour.StartCoroutine, so coroutines
		/// requested through the service run on this component.
		/// </summary>
		Coroutine ICoroutineService.StartCoroutine(System.Collections.IEnumerator a) { return base.StartCoroutine(a); }
	}
}
