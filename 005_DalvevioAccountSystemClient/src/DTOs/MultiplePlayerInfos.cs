/*
 * Data-only holder of player infos, plus exceptions each paired with a Guid.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.AccountSystem.Interfaces.DTOs;

namespace Dalvevio.AccountSystem.Client.DTOs
{
	[DataOnlyObject]
	public sealed class MultiplePlayerInfos
	{
		public IEnumerable<PlayerInfo> PlayerInfos
		{
			get;
			set;
		}
		public IEnumerable<KeyValuePair<Guid, Exception>> Errors
		{
			get;
			set;
		}
	}
}
