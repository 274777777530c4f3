/*
 * Creates the UI root once, in the constructor, through a LogicFactory set up with an atlas
 * wrapper and the "NGUI" layer. It then returns that same root instance from LogicRoot for the
 * holder's whole life.
 */
using Dalvevio.Unity.Implementations.Adaptions.Factories;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;

namespace RENSAREN.Client.UserInterface
{
	public class UserInterfaceRootHolder : Interfaces.UserInterface.IUserInterfaceRootHolder
	{
		private readonly Dalvevio.Unity.Implementations.Adaptions.Factories.LogicFactory mLogicFactory;
		private readonly ILogicRoot mLogicRoot;

		/// <summary>
		/// Creates a complete UI structure.
		/// </summary>
		public UserInterfaceRootHolder()
		{
			// The layer is looked up by name; Unity's NameToLayer returns -1 when no layer has
			// that name.
			mLogicFactory = new LogicFactory(new AtlasWrapper(null), LayerMask.NameToLayer("NGUI"));
			// Built in the constructor only, so every read of LogicRoot returns this one instance.
			mLogicRoot = mLogicFactory.CreateBasicUI(
				768,
				480,
				4320,
				UIRoot.Scaling.FixedSize
			);
		}

		#region IUserInterfaceRootHolder implementation

		public ILogicRoot LogicRoot
		{
			get
			{
				return mLogicRoot;
			}
		}

		#endregion
	}
}
