using System;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
	/// <summary>
	/// Default implementation of the <see cref="ITurnbasedActionStorage"/> interface.
	/// </summary>
	public class TurnbasedActionStorage : ITurnbasedActionStorage
	{
		private readonly int mBaseNumberOfActions;
		private int mCount;
		private GameworldActionType mActionType;

		/// <summary>
		/// Initialises a new instance of the <see cref="TurnbasedActionStorage"/> class.
		/// </summary>
		/// <param name="baseNumberOfActions">The base amount of actions that the storage is filled with.</param>
		/// <param name="actionType">The type of action that this storage contains.</param>
		public TurnbasedActionStorage(int baseNumberOfActions, GameworldActionType actionType)
		{
			mBaseNumberOfActions = baseNumberOfActions;
			ActionType = actionType;
			// A new storage starts full.
			Fill();
		}

		/// <summary>
		/// Gets the number of actions stored.
		/// </summary>
		/// <value>The count.</value>
		public int Count
		{
			get { return mCount; }
			private set { mCount = value; }
		}

		/// <summary>
		/// Gets the type of action that this storage contains.
		/// </summary>
		/// <value>The type of the action.</value>
		public GameworldActionType ActionType
		{
			get { return mActionType; }
			private set { mActionType = value; }
		}

		/// <summary>
		/// Gets a value indicating whether there is an action available.
		/// </summary>
		/// <value><c>true</c> if this instance is action available; otherwise, <c>false</c>.</value>
		public bool IsActionAvailable
		{
			get { return Count > 0; }
		}

		/// <summary>
		/// Consumes an action.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">if there is no action left to consume.</exception>
		public void Consume()
		{
			int newValue = Count - 1;
			// Count is only written after this check, so a refused Consume leaves it unchanged: at
			// 0, newValue is -1, the call throws and Count stays 0.
			if (newValue < 0)
				throw new InvalidOperationException(string.Format("No action of type '{0}' available", ActionType));
			Count = newValue;
		}

		/// <summary>
		/// Fills up the storage with the base amount of actions.
		/// </summary>
		public void Fill()
		{
			// Fill replaces the count rather than adding to it, so unused actions do not carry
			// over: with a base of 2 and one action used, Fill gives 2, not 3.
			Count = mBaseNumberOfActions;
		}
	}
}
