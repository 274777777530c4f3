/*
 * Dialog entry with text, an audio file name and an int id; both strings start empty rather than
 * null.
 */
using System;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld
{
	public class DialogData : IIdentifiable
	{
		public string Text { 
			get;
			set;
		}

		public string AudioFile {
			get;
			set;
		}

		public DialogData ()
		{
			Text = String.Empty;
			AudioFile = String.Empty;
		}

		public int Id {
			get;
			set;
		}
		/// <summary>
		/// In an unchecked context, a negative Id such as -1 becomes 18446744073709551615 through
		/// this cast.
		/// </summary>
		ulong IIdentifiable.Id { get { return (ulong)Id; } }
	}
}
