/*
 * Builds the logic side of a console button prefab loaded from the given asset bundle: one panel
 * with a single button child, whose clicks are passed on to subscribers of OnToggleConsole. The
 * constructor creates the panel and button wrappers and registers the button in both the element
 * list and the panel's children. InitializeLogicClass connects the button's click to HandleClick,
 * which calls the stored delegate with the original sender and mouse arguments.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ConsoleButtonUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using UnityEngine;
namespace RENSAREN.Client.UserInterface.ConsoleButtonUI
{
	/// <summary>
	/// <para>Generated Logic Code for GUI\Prefabs\ConsoleButton.prefab!ConsoleButton (Prefab)</para>
	/// <para>All methods and properties of this class will be overriden by the logic generator.</para>
	/// </summary>
	public class ConsoleButtonUILogic : AParsedUserInterfaceBase, IConsoleButtonUI, Interfaces.UserInterface.IConsoleInputMapping
	{
		public ILogicPanel ConsoleButtonUI { get; private set; }
		public ILogicButton Button0 { get; private set; }
		#region Sub Panel Logic

		#endregion
		#region Specific Logic for Panel

		/// <summary>
		/// Backing store for OnToggleConsole; it stays null until a handler is added.
		/// </summary>
		private EventHandler mOnToggleConsoleDelegate;
		#endregion

		public ConsoleButtonUILogic(AssetBundle source) : base("GUI/Prefabs/ConsoleButton", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// Paths start at the prefab's top object "/ConsoleButtonUI". The panel has a null
			// parent and becomes the base Panel, while Button0 goes into both LogicElementList and
			// the panel's Children.
			LogicElementList = new List<ILogicElement>();
			ConsoleButtonUI = new LogicPanel(null, "/ConsoleButtonUI/ConsoleButtonUI");
            Panel = ConsoleButtonUI;
			Button0 = new LogicButton(ConsoleButtonUI, "/ConsoleButtonUI/Button0");
			LogicElementList.Add(Button0);
			ConsoleButtonUI.Children.Add(Button0);
		}

        #region Specific Logic for Panel

        /// <summary>
        /// The custom accessors only combine or remove handlers on mOnToggleConsoleDelegate, so
        /// adding the same handler twice makes it run twice per click.
        /// </summary>
        public event EventHandler OnToggleConsole
        {
            add
            {
                mOnToggleConsoleDelegate += value;
            }

            remove
            {
                mOnToggleConsoleDelegate -= value;
            }
        }
        #endregion

		#region Auto generated logic code
		protected override void InitializeLogicClass()
		{
			// Sends every Button0 click to HandleClick, which is the only place OnToggleConsole is
			// raised.
			Button0.OnClick += HandleClick;
		}
		#endregion
		#region Logic for Connect Status

		private void HandleClick(ILogicElement logicelement, MouseActionEventArgs mouseactioneventargs)
		{
			// The stored delegate is called directly, so at least one OnToggleConsole handler must
			// be attached before Button0 is clicked.
			mOnToggleConsoleDelegate(logicelement, mouseactioneventargs);
		}
		#endregion
	}
}
