/*
 * Client account facade that extends IDisplayNameResolver. It covers email and password, mobile,
 * Steam ticket, session hash and Facebook logins, plus registration, logout, display names,
 * identity, player lookup and search, cliff chips balance and spending, bad-word checks and the
 * in-app purchase service. Apart from Logout and the two properties, every member returns its
 * result as a promise.
 */
using System;
using System.Collections.Generic;

using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

using Dalvevio.AccountSystem.Client;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces
{
    public interface IAccountSystemCommunication : IDisplayNameResolver
    {
        IPromise<bool> Login(string email, string password);
        IPromise<DalvevioRegisterResult> Register(string tag, string password, string email);
        void Logout();
        IPromise<bool> MobileLogin();
        IPromise<bool> AuthenticateAndLoginSteam(string ticket);
        IPromise<string> GetDisplayName();
        IPromise<string> GetDisplayName(Guid identityId);
        IPromise<bool> SetDisplayName(string displayName);
        IPromise<Guid> GetIdentity();
        Guid SessionHash { get; }
        IInAppPurchaseService PurchaseService { get; }
        /// <summary>
        /// An outer promise yields a dictionary of per-identity promises, so each player's info can
        /// resolve separately.
        /// </summary>
        IPromise<Dictionary<Guid, IPromise<PlayerInfo>>> GetPlayerInfos(IEnumerable<Guid> identityIds);
        IPromise<int> GetBalance();
        IPromise<CliffChipsResult> SpendCliffChips(int amount, string comment);
        IPromise<bool> LoginWithSessionHash(Guid sessionHash);
        Promise<Dictionary<Guid, IPromise<PlayerInfo>>> SearchForPlayer(string displayName);
        IPromise<PlayerInfo> GetPlayerInfos(Guid identity);
		IPromise<bool> LoginWithFacebook();
		IPromise<bool> ContainsBadWords(string text);
	}
}
