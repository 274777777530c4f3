/*
 * Adapts the static Countly API to the ICountly interface, so callers can depend on the interface
 * alone. Each method passes its arguments unchanged to the Countly call of the same name. It keeps
 * no state and adds no checks or conversions of its own.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FENREREN
{
	public class FENRERENCountly : FENREREN.Core.Analytics.ICountly
	{
		public FENRERENCountly() :
			base()
		{
		}

		public void Init( string serverUrl, string appKey, string clientId, string accessToken )
		{
			Countly.Init( serverUrl , appKey, clientId, accessToken );
		}
		
		public void UpdateAccessToken( string value )
		{
			Countly.UpdateAccessToken ( value);
		}
		
		public void Start()
		{
			Countly.Start();
		}
		
		public void Stop()
		{
			Countly.Stop();
		}
		
		public void SetUserId( string userId )
		{
			Countly.SetUserId( userId );
		}
			
		public void RecordEvent( string key )
		{
			Countly.RecordEvent( key );
		}
		
		public void RecordEvent( string key, int count )
		{
			Countly.RecordEvent( key, count );
		}
		
		public void RecordEvent( string key, int count, double sum )
		{
			Countly.RecordEvent( key, count, sum );
		}
		
		/// <summary>
		/// In the segmentation overloads, count comes after the dictionary, unlike the key, count,
		/// sum order of the plain overloads.
		/// </summary>
		public void RecordEvent( string key, Dictionary<string, string> segmentation, int count )
		{
			Countly.RecordEvent( key, segmentation, count );
		}
		
		public void RecordEvent( string key, Dictionary<string, string> segmentation, int count, double sum)
		{
			Countly.RecordEvent( key, segmentation, count, sum );
		}
	}
}
