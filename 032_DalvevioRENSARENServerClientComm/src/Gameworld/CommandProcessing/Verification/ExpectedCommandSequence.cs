/*
 * A numbered, ordered list of expected commands; enumerating it walks Commands in list order.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
	public class ExpectedCommandSequence : IIdentifiable, IEnumerable<ExpectedCommand>
	{
		public int Id { get; set; }
		/// <summary>
		/// The int Id is cast to ulong for IIdentifiable. In an unchecked context a negative Id
		/// such as -1 becomes 18446744073709551615.
		/// </summary>
		ulong IIdentifiable.Id { get { return (ulong)Id; } }
		public List<ExpectedCommand> Commands { get; set; } = new List<ExpectedCommand>();
		public IEnumerator<ExpectedCommand> GetEnumerator() { return Commands.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
