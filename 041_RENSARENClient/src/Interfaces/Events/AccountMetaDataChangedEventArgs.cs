/*
 * Event data carrying an account's metagameplay data before and after a change, both freely
 * settable.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.Events
{
	public class AccountMetaDataChangedEventArgs : EventArgs
	{
		public IAccountMetagameplayData OldAccountMetaGameplayData { get; set; }
		public IAccountMetagameplayData AccountMetagameplayData { get; set; }
	}
}
