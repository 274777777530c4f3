using System;
using System.Diagnostics;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;


namespace RENSAREN.Content.Effects
{
	/// <summary>
	/// Plays each listed particle object and finishes once a cleanup callback has arrived for every
	/// present object.
	/// </summary>
	public class RunParticles : MonoBehaviour, IVisualEffect
	{
		public GameObject[] Particles;

		private ITimeline mOwningTimeline;
		private int mParticleCount;

		[Conditional( "VERBOSE" )]
		[StringFormatMethod( "message" )]
		static void LogWarning( string message, params object[] parameters )
		{
			Logger.Warning( string.Format( "RunParticles.cs:{0}", message ), parameters );
		}

		// Allow running of specific particle systems
		public void Execute( ITimeline owningTimeline, object programmingEnvironment )
		{
			mOwningTimeline = owningTimeline;
			// Only entries that are present are counted, since null or destroyed entries never call back.
			mParticleCount = Particles.Count( p => p != null );
			if( mParticleCount == 0 )
			{
				mOwningTimeline.EffectFinished( this );
				return;
			}

			foreach( GameObject particleObject in Particles.Where( p => p != null ) )
			{
				ParticleSystem particleSystem = particleObject.GetComponentsInChildren<ParticleSystem>( true ).FirstOrDefaultAotCompatible();
				particleObject.SetActive( true );
				particleSystem.Play();
				// The cleanup component destroys the particle object when it dies, so each object
				// can only run once.
				CleanupParticles cleanupParticles = particleObject.AddComponent<CleanupParticles>();
				cleanupParticles.Callback = new Action( End );
			}
		}

		private void End()
		{
			mParticleCount--;
			if( mParticleCount > 0 )
				return;

			mOwningTimeline.EffectFinished( this );
		}

		public void ResetAndDeactivate()
		{
			foreach( GameObject particle in Particles )
			{
				if( particle != null )
					particle.SetActive( false );
			}
		}
	}
}
