/*
 * Builds the logic tree for a panel of nine labels, three sizes each paired with three suffixes,
 * all direct children of one root panel. The constructor passes the asset path and bundle to the
 * base and then creates the elements. InitializeLogicClass is empty, so nothing is bound and no
 * handlers are attached. Each label is recorded twice: in the flat LogicElementList and in the
 * root panel's Children.
 */
using RENSAREN.Client.Interfaces.UserInterface.TEST_FontSizes;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TEST_FontSizes
{
	public class TEST_FontSizesLogic : Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase, ITEST_FontSizes
	{
		#region Properties

		/// <summary>
		/// All these properties are assigned only during construction, and their private setters
		/// keep them fixed from then on.
		/// </summary>
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel TEST_FontSizes { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel LabelLarge_AGPB { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel LabelLarge_MCN { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel LabelMedium_DCN { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel LabelMedium_AGPB { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel LabelSmall_DCN { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel LabelMedium_MCN { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel LabelLarge_DCN { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel LabelSmall_AGPB { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel LabelSmall_MCN { get; private set; }

		#endregion
		#region Constructors
		
		/// <summary>
		/// The bundle parameter has no default value, so every caller passes one explicitly. The
		/// asset path starts with Assets/, unlike the paths in the other panels.
		/// </summary>
		public TEST_FontSizesLogic(AssetBundle source)
			:base("Assets/Production/GUI/CombatUI/Panels/TEST_FontSizes", source)
		{
			CreateLogicInstances();
		}

		void CreateLogicInstances()
		{
			// The list is replaced rather than appended to, so anything it held before is dropped.
			LogicElementList = new System.Collections.Generic.List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
		
			// The root panel has a null parent and is added to the flat list itself. The list
			// therefore ends with ten entries: the panel plus nine labels.
			TEST_FontSizes = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/TEST_FontSizes");
				LogicElementList.Add(TEST_FontSizes);
			// Each child path extends the root path with the element name. Each label gets the
			// root as its parent in its constructor and is also added to the root's Children.
			LabelLarge_AGPB = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(TEST_FontSizes, "/TEST_FontSizes/LabelLarge_AGPB");
                LogicElementList.Add(LabelLarge_AGPB);
                TEST_FontSizes.Children.Add(LabelLarge_AGPB);
			LabelLarge_MCN = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(TEST_FontSizes, "/TEST_FontSizes/LabelLarge_MCN");
                LogicElementList.Add(LabelLarge_MCN);
                TEST_FontSizes.Children.Add(LabelLarge_MCN);
			LabelMedium_DCN = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(TEST_FontSizes, "/TEST_FontSizes/LabelMedium_DCN");
                LogicElementList.Add(LabelMedium_DCN);
                TEST_FontSizes.Children.Add(LabelMedium_DCN);
			LabelMedium_AGPB = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(TEST_FontSizes, "/TEST_FontSizes/LabelMedium_AGPB");
                LogicElementList.Add(LabelMedium_AGPB);
                TEST_FontSizes.Children.Add(LabelMedium_AGPB);
			// The same three steps repeat for every label: construction with the root as parent, a
			// list entry, and a Children entry.
			LabelSmall_DCN = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(TEST_FontSizes, "/TEST_FontSizes/LabelSmall_DCN");
                LogicElementList.Add(LabelSmall_DCN);
                TEST_FontSizes.Children.Add(LabelSmall_DCN);
			LabelMedium_MCN = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(TEST_FontSizes, "/TEST_FontSizes/LabelMedium_MCN");
                LogicElementList.Add(LabelMedium_MCN);
                TEST_FontSizes.Children.Add(LabelMedium_MCN);
			// Creation order, not size, decides the order in the list and in Children.
			// LabelLarge_DCN is the seventh label and the eighth list entry after the panel.
			LabelLarge_DCN = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(TEST_FontSizes, "/TEST_FontSizes/LabelLarge_DCN");
                LogicElementList.Add(LabelLarge_DCN);
                TEST_FontSizes.Children.Add(LabelLarge_DCN);
			LabelSmall_AGPB = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(TEST_FontSizes, "/TEST_FontSizes/LabelSmall_AGPB");
                LogicElementList.Add(LabelSmall_AGPB);
                TEST_FontSizes.Children.Add(LabelSmall_AGPB);
			// The last label closes the set. A new label would need the same construction, list
			// entry and Children entry to be reachable both ways.
			LabelSmall_MCN = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(TEST_FontSizes, "/TEST_FontSizes/LabelSmall_MCN");
                LogicElementList.Add(LabelSmall_MCN);
                TEST_FontSizes.Children.Add(LabelSmall_MCN);
		}

		#endregion
		#region Methods

        /// <summary>
        /// Left empty, so this panel carries no bindings and no event handlers.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }

        #endregion

    }
}
