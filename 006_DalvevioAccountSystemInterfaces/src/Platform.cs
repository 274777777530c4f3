namespace Dalvevio.AccountSystem.Interfaces {

	/// <summary>
	/// The store whose products the back end lists. It goes out by name in the product request.
	/// </summary>
	public enum Platform {

		Google,
		Steam,
		TStore,
		AppleIos

	}

}
