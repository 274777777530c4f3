using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;

namespace RENSAREN.Content.Utilities
{
	/// <summary>
	/// Test scene: builds dynamic windows the way the client's user interface factory does, on the
	/// scene's own logic root and with a UI context of its own.
	/// </summary>
	public class DynamicWindowTestSceneUserInterfaceElementFactory
	{
		private readonly IDynamicWindowLookup mDynamicWindowLookup;
		private readonly IDynamicContentLookup mDynamicContentLookup;
		private readonly ILogicRoot mLogicRoot;
		private readonly IUIContext mUiContext;

		public DynamicWindowTestSceneUserInterfaceElementFactory(IDynamicWindowLookup dynamicWindowLookup, IDynamicContentLookup dynamicContentLookup,
			IUpdateDispatcher updateDispatcher, IUiConfiguration uiConfiguration, ILogicRoot logicRoot)
		{
			mDynamicWindowLookup = dynamicWindowLookup;
			mDynamicContentLookup = dynamicContentLookup;
			mLogicRoot = logicRoot;

			// Errors are shown on the scene's own root; the input history starts empty.
			mUiContext = new UiContext(updateDispatcher, uiConfiguration, new ErrorView(logicRoot), new UserInputHistory());
		}

		/// <summary>
		/// The content is looked up by id and the window filled at once, so the returned promise is
		/// already resolved.
		/// </summary>
		public IPromise<IDynamicWindowScene> CreateDynamicWindow(ulong windowId, ulong contentId, ITriggerableElement triggerableElement)
		{
			IDynamicWindowScene window = mDynamicWindowLookup.Get(windowId, mLogicRoot);
			window.SetData(triggerableElement, mDynamicContentLookup.Get(contentId), mUiContext);
			return new Promise<IDynamicWindowScene>().Set(window);
		}
	}
}
