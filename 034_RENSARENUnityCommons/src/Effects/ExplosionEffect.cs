/*
 * Drives a mesh explosion shader, plus an optional light and particle burst. Start clones the
 * material, sizes its vector arrays and rolls a random UV offset. It then uploads the displacement
 * settings and raycasts around the effect, so the shader knows how far the mesh may expand in each
 * direction before it meets geometry that blocks line of sight. Each Update advances elapsed time
 * and pushes time, colour weights, fade, expansion curves, scale and light range. When elapsed
 * passes EffectDuration it wraps to zero and either keeps looping, or hides the mesh and disables
 * itself until RestartEffect.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	public class ExplosionEffect : MonoBehaviour {
		/// <summary>
		/// Parallel lists read by index. SetShaderParameter reads positions and area power for
		/// every index of DirectionalDisplacementParameters, so both lists need at least that many
		/// entries. ExpansionCurves reads parameters for every curve, so parameters need at least
		/// as many entries as the curves.
		/// </summary>
		public List<Vector3> DirectionalDisplacementPositions   = new List<Vector3>();
		public List<float> DirectionalAreaPower = new List<float>();
		/// <summary>
		/// Per direction, y is the start time of its expansion curve, and w is overwritten each
		/// frame with that curve's value. All four components go to the shader.
		/// </summary>
		public List<Vector4> DirectionalDisplacementParameters = new List<Vector4>();
		public List<AnimationCurve> DirectionalExpansionCurves = new List<AnimationCurve>();
		public Vector4         UVRandomizer = Vector4.zero;
		public float                 ScaleFactor  = 1f;
		public AnimationCurve        XZScaleCurve = new AnimationCurve();
		public AnimationCurve        YScaleCurve = new AnimationCurve();
		public AnimationCurve        FadeoutCurve = new AnimationCurve();

		/// <summary>
		/// Raycast results: xyz is a unit direction and w is the distance to the nearest blocking
		/// hit minus ExpansionMargin. Entries with w = -1 are added before upload.
		/// </summary>
		private readonly List<Vector4> mHitDirections = new List<Vector4>();

		public float LightRangeModifier = 1f;
		public AnimationCurve LightRangeCurve = new AnimationCurve();

		public float RaycastDistance = 10f;
		
		private float mElapsedTime;
		private MeshRenderer mMeshRenderer;
		private bool mParticleEmitted;
		private Material mMaterialInstance;
		private int mExpansionDistanceCount = 1023;


		public ParticleSystem ParticleSys;
		public float PlayParticleAtTime;
		public float ExpansionMargin;
		public float EffectDuration;
		public float ScaleDuration;
		public Light Light;
		public bool ShowExpansionBound;
		public bool LoopEffect;

		private bool mIsFnished;

		public LayerMask GeometryLayer;
		
		
		private void Start() {
			mMeshRenderer = this.GetComponent<MeshRenderer>();
			// Clones the shared material so per-instance parameters don't change other renderers
			// that use the same asset; OnDestroy destroys this clone.
			this.mMaterialInstance = new Material(this.mMeshRenderer.sharedMaterial);
			this.mMeshRenderer.sharedMaterial = this.mMaterialInstance;

			// Unity fixes a material array property's length the first time it is set, so the
			// arrays are set at their full sizes (32, 32 and 1023) before any real data goes in.
			this.mMeshRenderer.sharedMaterial.SetVectorArray("_DirectionalDisplacementDirections",new Vector4[32]);
			this.mMeshRenderer.sharedMaterial.SetVectorArray("_DirectionalDisplacementParameters", new Vector4[32]);
			this.mMeshRenderer.sharedMaterial.SetVectorArray("_ExpansionDistances",new Vector4[mExpansionDistanceCount]);

			// x and y fall in 0..UVRandomizer.x/y, and z and w fall in 1..1 + UVRandomizer.z/w,
			// since Random.value is in 0..1.
			Vector4 randomUVOffset = new Vector4((Random.value * this.UVRandomizer.x), (Random.value * this.UVRandomizer.y), Random.value * this.UVRandomizer.z + 1, Random.value * this.UVRandomizer.w + 1);
			this.mMeshRenderer.sharedMaterial.SetVector("_UVOffset",randomUVOffset);

			this.SetShaderParameter();
			this.CheckSurrounding();
		}


		private void OnDestroy() {
			if (this.mMaterialInstance != null) {
				Destroy(this.mMaterialInstance);
			}
		}


		[ContextMenu("CheckSurroundings")]
		public void CheckSurrounding() {
			this.mHitDirections.Clear();

			//check every layer and slot of 32x32 for rays and add the distance of the intersection to the shader array
			int layerCount = 32;
			int slotCount = 32;

			float angleX = (2f * Mathf.PI) / layerCount;
			float angleY = (2f * Mathf.PI) / slotCount;

			for (var i = 0; i < layerCount; i++) {
				for (var j = 0; j < slotCount; j++) {
					// Heading comes from slot j around the vertical axis and elevation from tan of
					// layer i's angle. For example, i = 4 gives π/4 and tan 1, so the ray rises at
					// 45°; i = 0 gives horizontal rays.
					CheckDirection(new Vector3(Mathf.Sin(j * angleY), Mathf.Tan(i * angleX), Mathf.Cos(j * angleY)).normalized);
				}

			}

			//also raycast down and up
			CheckDirection(Vector3.down);
			CheckDirection(Vector3.up);


			if (this.mMeshRenderer != null) {
				this.mMeshRenderer.sharedMaterial.SetFloat("_ExpansionDistancesCount",this.mHitDirections.Count);

				// The rest is filled with w = -1 entries so the upload matches the 1023 length.
				// The real count goes separately in _ExpansionDistancesCount.
				if (this.mHitDirections.Count <= this.mExpansionDistanceCount) {
					for (int i = this.mHitDirections.Count; i < this.mExpansionDistanceCount; i++) {
						this.mHitDirections.Add(new Vector4(0, 0, 0, -1)); //nothing to hit, still in the array though
					}
				}
				this.mMeshRenderer.sharedMaterial.SetVectorArray("_ExpansionDistances", this.mHitDirections);
			}
		}


		private void CheckDirection(Vector3 direction)  {
	    				Ray ray = new Ray(this.transform.position, direction);
						RaycastHit[] result;
						float distance = RaycastDistance; 
            
			
			// Casts against the LayerMask's value as a mask and keeps every hit along the ray.
			result = Physics.RaycastAll(ray,distance,this.GeometryLayer.value, QueryTriggerInteraction.Ignore);
       
			// Starts negative so the first blocking hit always replaces it. If no hit blocks, it
			// stays negative and the direction is dropped below.
			float minDistance = -distance;
			
            
			foreach (RaycastHit hit in result) {
				if (hit.transform == null) {
					continue;
				}

				GameLogicParametersHolder glp = hit.transform.GetComponent<GameLogicParametersHolder>();
				// Only colliders with a GameLogicParametersHolder whose LineOfSight is not
				// IsNotBlocking limit the expansion.
				if (glp == null || glp.LineOfSight == CellLoSBlockingType.IsNotBlocking) {
					continue;
				}
				
	            if (hit.distance < minDistance || minDistance < 0f) {
	                minDistance = hit.distance;
	            }
				

			}
			
			// For example, a nearest blocking hit at 4 with ExpansionMargin 0.5 stores w = 3.5.
			Vector4 directionNormalized = new Vector4(direction.x, direction.y, direction.z, minDistance-this.ExpansionMargin);
			
			if (minDistance > 0f) {
                this.mHitDirections.Add(directionNormalized);
            }
		}


		private void Update() {
			// A finished effect that does not loop stays idle until RestartEffect. A looping one
			// keeps running after each wrap even though mIsFnished is set.
			if (this.mIsFnished && !this.LoopEffect) {
				return;
			}
			
			this.mElapsedTime += Time.deltaTime;

			this.mMeshRenderer.sharedMaterial.SetFloat("_ElapsedEffectTime", this.mElapsedTime);
			this.mMeshRenderer.sharedMaterial.SetFloat("_LoopDuration", this.EffectDuration);
			this.mMeshRenderer.sharedMaterial.SetFloat("_ScaleDuration", this.ScaleDuration);

			this.ChannelFactor();

			this.FadeOut();
			this.ExpansionCurves();

			float xzScaleFactor = this.XZScaleCurve.Evaluate(this.mElapsedTime / this.ScaleDuration) * this.ScaleFactor;
			float yScaleFactor = this.YScaleCurve.Evaluate(this.mElapsedTime / this.ScaleDuration) * this.ScaleFactor;
			Vector3 scale = new Vector3(xzScaleFactor, yScaleFactor, xzScaleFactor);
			this.transform.localScale = scale;

			if (this.Light != null) {
				this.Light.range = this.LightRangeCurve.Evaluate(this.mElapsedTime / this.EffectDuration) * this.LightRangeModifier; 
			} 

			
			// On wrap, elapsed resets and a new UV offset is rolled. The mesh and this component
			// stay enabled only when LoopEffect is set.
			if (this.mElapsedTime > this.EffectDuration) {
				this.mElapsedTime = 0;
				this.mParticleEmitted = false;
				this.mIsFnished = true;

				this.mMeshRenderer.enabled = (!this.mIsFnished || this.LoopEffect);
				this.enabled = (!this.mIsFnished || this.LoopEffect);

				Vector4 randomUVOffset = new Vector4((Random.value * this.UVRandomizer.x), (Random.value * this.UVRandomizer.y), Random.value * this.UVRandomizer.z + 1, Random.value * this.UVRandomizer.w + 1);
				this.mMeshRenderer.sharedMaterial.SetVector("_UVOffset",randomUVOffset);
			}


			// This is checked after the wrap, so each loop emits one burst of 50 particles once
			// elapsed passes PlayParticleAtTime.
			if (this.ParticleSys != null && this.mElapsedTime > this.PlayParticleAtTime && !this.mParticleEmitted) {
				this.ParticleSys.Emit(50);
				this.mParticleEmitted = true;
			}

		}

		[ContextMenu("Restart Effect")]
		public void RestartEffect() {
			if (this.mMeshRenderer == null) {
				return;	
			}
			
			this.mElapsedTime = 0;
			this.mParticleEmitted = false;
			this.mIsFnished = false;

			this.mMeshRenderer.enabled = true;
			this.enabled = true;
			
			Vector4 randomUVOffset = new Vector4((Random.value * this.UVRandomizer.x), (Random.value * this.UVRandomizer.y), Random.value * this.UVRandomizer.z + 1, Random.value * this.UVRandomizer.w + 1);
			this.mMeshRenderer.sharedMaterial.SetVector("_UVOffset",randomUVOffset);
		}


		private void FixedUpdate() {

			// Recasts every physics step while the bounds are shown, so the green gizmo lines
			// follow the effect as it moves.
			if (this.ShowExpansionBound) {
				this.CheckSurrounding();
			}
		}

		private void ExpansionCurves() {
		
			for (int i = 0; i < this.DirectionalExpansionCurves.Count; i++) {
				Vector4 parameter = this.DirectionalDisplacementParameters[i];
				// Curve i runs from its start time parameter.y to EffectDuration; for example, y =
				// 1, EffectDuration 3 and elapsed 2 evaluate at 0.5. The result is written back
				// into the public list and uploaded below.
				float expansion = this.DirectionalExpansionCurves[i].Evaluate((this.mElapsedTime - parameter.y) / (this.EffectDuration - parameter.y));
				parameter.w = expansion;
				this.DirectionalDisplacementParameters[i] = parameter;
			}

			List<Vector4> parameters = new List<Vector4>();
			
			for (var i = 0; i < this.DirectionalDisplacementParameters.Count; i++) {
				Vector4 directionNormalized = this.DirectionalDisplacementParameters[i];
				parameters.Add(new Vector4(directionNormalized.x, directionNormalized.y, directionNormalized.z, directionNormalized.w));
			}

			if (parameters.Count <= 32) {
				for (int i = parameters.Count; i < 32; i++) {
					parameters.Add(new Vector4(0, 0, 0, 0));
				}
			}

			this.mMeshRenderer.sharedMaterial.SetVectorArray("_DirectionalDisplacementParameters", parameters.ToArray());
		}

		private void FadeOut() {
			float fadeoutTime = this.mElapsedTime - this.ScaleDuration;
			// The fade runs over the span after ScaleDuration. For example, ScaleDuration 1,
			// EffectDuration 3 and elapsed 2 give 0.5; any time before ScaleDuration clamps to 0.
			float fadeoutTimeNormalized = Mathf.Max(0, fadeoutTime / (this.EffectDuration - this.ScaleDuration));

			float fadeout = this.FadeoutCurve.Evaluate(fadeoutTimeNormalized);

			this.mMeshRenderer.sharedMaterial.SetFloat("_Fadeout", fadeout);
		}

		private void ChannelFactor() {
			// Three sine waves a third of a period apart, with a period of EffectDuration seconds
			// of global time. Their sum is always 0.75, so each is scaled by 4/3. At time 0, r =
			// 0.25, g ≈ 0.683 and b ≈ -0.183 become ≈ 0.333, 0.911 and -0.244.
			float r = (Mathf.Sin(Time.time / this.EffectDuration * (Mathf.PI * 2))) * 0.5f + 0.25f;
			float g = (Mathf.Sin(((Time.time / this.EffectDuration) + 1f / 3f) * 2 * Mathf.PI)) * 0.5f + 0.25f;
			float b = (Mathf.Sin(((Time.time / this.EffectDuration) + 2f / 3f) * 2 * Mathf.PI)) * 0.5f + 0.25f;
			float factor = 1f / (r + g + b);
			r = r * factor;
			g = g * factor;
			b = b * factor;
			this.mMeshRenderer.sharedMaterial.SetVector("_ChannelFactor", new Vector4(r, g, b, 0f));		
		}

		[ContextMenu("SetShaderParameter")]
		public void SetShaderParameter() {
			if (this.mMeshRenderer != null) {
				
				this.mMeshRenderer.sharedMaterial.SetFloat("_DirectionalDisplacementParameterCount",this.DirectionalDisplacementParameters.Count);

				List<Vector4> directions = new List<Vector4>();
				
				for (var i = 0; i < this.DirectionalDisplacementParameters.Count; i++) {
					Vector3 pos = this.DirectionalDisplacementPositions[i];
					Vector3 posNormalized =  pos.normalized;
					directions.Add(new Vector4(posNormalized.x, posNormalized.y, posNormalized.z, this.DirectionalAreaPower[i]));
				}

				if (directions.Count <= 32) {
					for (int i = directions.Count; i < 32; i++) {
						directions.Add(new Vector4(0, 0, 0, 0));
					}
				}
				
				this.mMeshRenderer.sharedMaterial.SetVectorArray("_DirectionalDisplacementDirections", directions.ToArray());

				List<Vector4> parameters = new List<Vector4>();
			
				for (var i = 0; i < this.DirectionalDisplacementParameters.Count; i++) {
					Vector4 directionNormalized = this.DirectionalDisplacementParameters[i];
					parameters.Add(new Vector4(directionNormalized.x, directionNormalized.y, directionNormalized.z, directionNormalized.w));
				}

				if (parameters.Count <= 32) {
					for (int i = parameters.Count; i < 32; i++) {
						parameters.Add(new Vector4(0, 0, 0, 0));
					}
				}
                
				this.mMeshRenderer.sharedMaterial.SetVectorArray("_DirectionalDisplacementParameters", parameters.ToArray());	
			}

		}
		
		private void OnDrawGizmosSelected() {
            
			for (int i = 0; i < this.DirectionalDisplacementPositions.Count; i++) {
				Vector3 pos = this.transform.position + this.DirectionalDisplacementPositions[i];
				Gizmos.color = Color.red;
				Gizmos.DrawLine(this.transform.position, pos);
			}

			if (this.ShowExpansionBound) {
				for (int i = 0; i < this.mHitDirections.Count; i++) {
					Vector3 directions = new Vector3(this.mHitDirections[i].x, this.mHitDirections[i].y, this.mHitDirections[i].z);
					// Padding entries have a zero direction, so only real hits draw visible lines,
					// each of length |w|.
					Vector3 pos = this.transform.position + (directions * Mathf.Abs(this.mHitDirections[i].w));
					Gizmos.color = Color.green;
					Gizmos.DrawLine(this.transform.position, pos);
				}	
			}
			
		}
	}
}
