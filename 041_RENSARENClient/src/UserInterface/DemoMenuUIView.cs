/*
 * Gives typed access to the demo menu scene. The CodeAccess components under the scene's root
 * objects are gathered into a dictionary keyed by name, and the build revision view and demo
 * button view are built from their entries. Both views wrap the CodeAccess of their object and
 * fetch their text and button by name on each read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using RENSAREN.Client.UserInterface;
using Dalvevio.Unity.UnityUI;
using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
	public class DemoMenuUIView : Codify.ICodifiedScene
	{
		private BuildRevisionView mBuildRevision;
		private DemoButtonView mDemoButton;

		public DemoMenuUIView(Scene scene)
		{
			// Pools CodeAccess components from all root objects. Names must be unique across the
			// whole scene, or Add throws ArgumentException.
			var codeAccesses = new Dictionary<string, Codify.CodeAccess>();
			var tmpComponents = new List<Codify.CodeAccess>();
			foreach (var go in scene.GetRootGameObjects())
			{
				// Clearing per root keeps the previous root's components from being added again as
				// duplicate keys.
				tmpComponents.Clear();
				Codify.Utilities.FindImmediateCodeAccessComponents(go.transform, tmpComponents);
				foreach (var component in tmpComponents)
				{
					codeAccesses.Add(component.name, component);
				}
			}

			// These lookups use exact names and throw KeyNotFoundException if the scene has no
			// BuildRevision or DemoButton. Any other CodeAccess entries are ignored.
			mBuildRevision = new BuildRevisionView(codeAccesses["BuildRevision"].gameObject);
			mDemoButton = new DemoButtonView(codeAccesses["DemoButton"].gameObject);
		}

		public BuildRevisionView BuildRevision {
			get { return mBuildRevision; }
		}

		public DemoButtonView DemoButton {
			get { return mDemoButton; }
		}

		#region Complex Types

		public class BuildRevisionView : Codify.ICodifiedGameObject
		{
			private Codify.CodeAccess mCodeAccess;
			public BuildRevisionView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
			}

			public GameObject gameObject { get {
				return mCodeAccess.gameObject;
			}}

			public ITextMeshProUGUIAccess Text { get {
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
			}}

		}

		/// <summary>
		/// Button and Text are separate named entries read through the same CodeAccess.
		/// </summary>
		public class DemoButtonView : Codify.ICodifiedGameObject
		{
			private Codify.CodeAccess mCodeAccess;
			public DemoButtonView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
			}

			public GameObject gameObject { get {
				return mCodeAccess.gameObject;
			}}

			public Button Button { get {
				return mCodeAccess.GetComponent<Button>("Button");
			}}

			public ITextMeshProUGUIAccess Text { get {
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
			}}

		}
		#endregion
	}
}
