/*
 * Bridges Dialogue System events to delegates that other code assigns: dialogue start, dialogue
 * end and the response menu are each forwarded to a settable Action, and the remaining interface
 * events do nothing here. In this document, UnityDialogueManager locates this component in the
 * scene and assigns the delegates. Each forwarder checks its delegate for null, so an event that
 * arrives before any assignment is dropped.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using PixelCrushers.DialogueSystem;
using System;
using UnityEngine;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Dialogue
{
	[IgnoreForCoverage]
	public class DialogueEventCallbacks : MonoBehaviour, IDialogueCallbacks
	{
		Action<ActiveConversationRecord> mOnDialogueEndCallback;
		Action<ActiveConversationRecord> mOnDialogueStartCallback;
		Action<Response[]> mOnConversationResponseMenuCallback;

		/// <summary>
		/// Assigning replaces any earlier handler rather than adding to it, so only the most recent
		/// assignment is called.
		/// </summary>
		public Action<ActiveConversationRecord> OnDialogueStartCallback
		{
			get { return mOnDialogueStartCallback; }
			set { mOnDialogueStartCallback = value; }
		}

		public Action<ActiveConversationRecord> OnDialogueEndCallback
		{
			get { return mOnDialogueEndCallback; }
			set { mOnDialogueEndCallback = value; }
		}

		public Action<Response[]> OnConversationResponseMenuCallback
		{
			get { return mOnConversationResponseMenuCallback; }
			set { mOnConversationResponseMenuCallback = value; }
		}

		/// <summary>
		/// The record from the Dialogue System is passed through unchanged; nothing happens while
		/// no handler is set.
		/// </summary>
		public void OnDialogueStart(ActiveConversationRecord record)
		{
			if (mOnDialogueStartCallback != null)
				mOnDialogueStartCallback(record);
		}

		public void OnDialogueEnd(ActiveConversationRecord record)
		{
			if (mOnDialogueEndCallback != null)
				mOnDialogueEndCallback(record);
		}

		public void OnConversationStart()
		{
		}

		public void OnConversationEnd()
		{
		}

		public void OnBarkLine()
		{
		}

		public void OnBarkStart()
		{
		}

		public void OnBarkEnd()
		{
		}

		public void OnConversationCancelled()
		{
		}

		/// <summary>
		/// The responses array goes straight to the handler, so whatever the handler does with it
		/// affects the menu data the Dialogue System holds.
		/// </summary>
		public void OnConversationResponseMenu(Response[] responses)
		{
			if (mOnConversationResponseMenuCallback != null)
				mOnConversationResponseMenuCallback(responses);
		}
	}
}
