/*
 * Adds key/value entries to a LogContextBuilder, prefixing each key with as many tabs as the
 * current indentation depth, and GetLog returns the accumulated text.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP {
	using JetBrains.Annotations;
	using global::RENSAREN.Core.Compatibility.Logging;

	public class AIAgentLogContextWrapper
	{
		#region Fields

		private readonly LogContextBuilder mLogContextBuilder;

		private int mTabs;

		#endregion

		#region Constructors

		public AIAgentLogContextWrapper()
		{
			mLogContextBuilder = new LogContextBuilder();
		}

		#endregion

		#region Methods

		public void IncreaseIndentation()
		{
			mTabs++;
		}

		public void DecreaseIndentation()
		{
			// The depth never drops below zero, so extra decrease calls are harmless.
			mTabs = System.Math.Max(0, mTabs - 1);
		}

		public void ResetIndentation()
		{
			mTabs = 0;
		}

		public void Log([NotNull] string key, [NotNull] string value)
		{
			string indentation = "";
			// Builds the prefix again on every call, so a change in depth applies to the very next
			// entry.
			for (int i = 0; i < mTabs; i++) {
				indentation = $"{indentation}\t";
			}
			if (mLogContextBuilder == null) {
				global::RENSAREN.Core.Compatibility.Logging.Logger.Debug.Warning($"{nameof(AIAgentLogContextWrapper)}.{nameof(this.Log)}(): Trying to Log into non-started Log Context!");
				return;
			}
			mLogContextBuilder.Append($"{indentation}{key}", value);
		}

		public string GetLog()
		{
			return mLogContextBuilder.ToString();
		}

		#endregion
	}
}
