/*
 * Declares a factory that builds an account system session from a session hash.
 */
using System;

namespace Dalvevio.AccountSystem.Client {
	internal interface ISessionFactory {
		IAccountSystemSession Create( Guid sessionHash );
	}
}
