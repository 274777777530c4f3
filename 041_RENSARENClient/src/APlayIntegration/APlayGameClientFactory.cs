/*
 * APlayGameClientFactory keeps the four dependencies it is given and passes them unchanged to a
 * new APlayGameClient on each Create. Every client it makes therefore shares the same containment,
 * logger, static data and instrumentation instances.
 */
using RENSAREN.Client.Interfaces.APlayIntegration;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using TormeTo.Logging;

namespace RENSAREN.Client.APlayIntegration
{
	public class APlayGameClientFactory : IAPlayGameClientFactory
	{
		private readonly IAPlayContainment			mAPlayContainment;
		private readonly IExternLogger				mLogger;
		private readonly IStaticData				mStaticData;
		private readonly IInstrumentation			mInstrumentation;

		public APlayGameClientFactory(IAPlayContainment aPlayContainment, IExternLogger logger, IStaticData staticData,
			IInstrumentation instrumentation)
		{
			mAPlayContainment = aPlayContainment;
			mLogger = logger;
			mStaticData = staticData;
			mInstrumentation = instrumentation;
		}

		public IAPlayGameClient Create()
		{
			// A new client is built on every call. Each one installs its own factory and logger in
			// its constructor.
			return new APlayGameClient(mAPlayContainment, mLogger, mStaticData, mInstrumentation);
		}
	}
}
