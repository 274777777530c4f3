/*
 * Plain settings object for the account client: an app key, the server URL that REST clients are
 * rooted at, and a heartbeat time span.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.AccountSystem.Client
{
    [DataOnlyObject]
    public sealed class AccountSystemConfiguration
    {
        public Guid      AppKey        {get;set;}
        public Uri       Url           {get;set;}
        public TimeSpan  HeartbeatRate {get;set;} 
    }
}
