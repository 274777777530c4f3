/*
 * Data-only pairing of an identity hash with a list of game-specific info entries.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.AccountSystem.Interfaces.DTOs;

namespace Dalvevio.AccountSystem.Client.DTOs
{
	[DataOnlyObject]
	public sealed class PlayerInfo
	{
		public Guid IdentityHash
		{
			get;
			set;
		}
		public List<PlayerInfoData> GameSpecificInfo
		{
			get;
			set;
		}
	}
}
