/*
 * This plain value struct holds an order id, an authorization byte and an app id behind get/set
 * properties. Being a struct, it is copied on assignment, so setting a property on a copy leaves
 * the original unchanged.
 */
using System;

namespace RENSAREN.Client.ExternalServices.InAppBillingSteam
{
	public struct MicroTxnAuthorizationResponseWrapper
	{
		private UInt64	mOrderID;
		private byte	mAuthorized;
		private uint	mAppID;

		public UInt64 OrderID
		{
			get { return mOrderID; }
			set { mOrderID = value; }
		}

		public byte Authorized
		{
			get { return mAuthorized; }
			set { mAuthorized = value; }
		}

		public uint AppID
		{
			get { return mAppID; }
			set { mAppID = value; }
		}
	}
}
