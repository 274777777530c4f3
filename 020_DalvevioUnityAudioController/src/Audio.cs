namespace Dalvevio.Unity.AudioController
{
	// This class serves as a middleman.
	// Delegating responsibility so that AudioController
	// is not THE place to look for dependencies.
	// The factory can be replaced, which means
	// that a user can alter the behaviour of the audio library
	// but still use the static Audio for easy unit testing.
	public static class Audio
	{
		private static IAudioControllerFactory sFactoryInstance = null;
		
		public static IAudioControllerFactory Factory
		{
			get
			{
				// Created lazily on first use, so a factory assigned before that point replaces
				// the default without one ever being built.
				return sFactoryInstance ?? ( sFactoryInstance = new DefaultAudioControllerFactory() );
			}
			
			set
			{
				if ( value == null )
				{
					throw new System.ArgumentNullException( "Cannot set IAudioControllerFactory to null!" );
				}

				sFactoryInstance = value;
			}
		}

		public static IAudioController GetController()
		{
			return Factory.GetController();
		}

		public static void Cleanup()
		{
			// Cleanup with no factory yet built disposes nothing; afterwards the next access
			// creates a fresh default factory.
			if ( sFactoryInstance != null )
			{
				sFactoryInstance.Dispose();
			}
			sFactoryInstance = null;
		}
	}
}
