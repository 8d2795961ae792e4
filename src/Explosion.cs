/*
 * Plays a one-shot particle blast with a growing trigger sphere, then removes itself. Start
 * prepares the shader, emitter, renderer, animator and SphereCollider, picks particle counts by
 * device class, fills any missing keyframe tables and emits one burst. Each frame Update calls
 * RenderBlast while needRendering is set. RenderBlast advances explosionTime and evaluates the
 * keyframe tables against the normalized time explosionTime / effectDuration to drive particle
 * size, velocity, shader attenuation, glow, UV frame and collider radius. Once all particles are
 * gone and the full duration has passed, it destroys the collider and this component, and
 * optionally the whole game object.
 */
using System;
using Random = System.Random;
using UnityEngine;

public class Explosion : UnityBehaviour
{
	public static readonly int NetworkGroupId = 22;

	public int PlayerId { get; set; }
	public int Damage { get { return 500; } }

	public float effectDuration = 2.0f;
	/// <summary>
	/// Half-range of the random size offset given to each particle, so a value of 2 yields offsets
	/// between -2 and 2.
	/// </summary>
	public float sizeVariations;
	/// <summary>
	/// Half-extents of the box from which each particle's random start offset is drawn; the same
	/// offset, with z cleared, also becomes that particle's extra velocity.
	/// </summary>
	public Vector3 ellipsoid;
	public bool destroyAfterExplode;
	public bool testLiteShader;
	public bool playExplosionSound;
	public bool animateUV;
	public OverLifeFloatStruct[] sizeOverLife;
	/// <summary>
	/// Each cur* field is the index of the keyframe that starts the segment currently being
	/// interpolated in its table; it only moves forward, one key per frame at most.
	/// </summary>
	private int curSizeOverLife;

	/// <summary>
	/// Base radius of the collider; each colliderSizeOverLife value multiplies it, and sizeFactor
	/// then scales the result.
	/// </summary>
	public float initialColliderRadius = 10.0f;
	public OverLifeVector3Struct[] velocityOverLife;
	private int curAlphaOverLife;
	public OverLifeFloatStruct[] alphaOverLife;
	private int curGlowOverLife;
	public OverLifeFloatStruct[] glowOverLife;
	private int curVelocityOverLife;
	public OverLifeFloatStruct[] colliderSizeOverLife;
	private int curColliderSizeOverLife;

	/// <summary>
	/// Common scale applied to particle size, keyframe velocity, random start offsets and collider
	/// radius.
	/// </summary>
	public float sizeFactor = 0.25f;
	public float framesPerSecondUV = 25.0f;
	public float animationU = 1.0f;
	public float animationV = 1.0f;
	public Material explosionMaterial;
	public Color usingColor = Color.black;
	/// <summary>
	/// Any negative value means "not set", and Start then chooses a count from the device class.
	/// </summary>
	public int particlesMin = -1;
	public int particlesMax = -1;

	private ParticleEmitter explosionEmitter;
	private ParticleRenderer particleRenderer;
	private ParticleAnimator animator;
	private SphereCollider sphereCollider;
	private float explosionTime;
	private bool needRendering;
	private int currentFrameIndex;
	private float lastUVFameTime;
	private bool liteShader;
	private Vector3[] additionalVelocity;
	private float[] sizeVariationsPerParticle;
	private Particle[] particles;
	

	protected override void Start() {
		// The shader is loaded first; the lite branch below replaces it with a built-in mobile
		// shader on low-end mobile or when testing.
		explosionMaterial.shader = Resources.Load("Shaders/ExplodeShader", typeof(Shader)) as Shader;
		if ((Version.IsMobileOs && !Version.IsHdCapable) || testLiteShader) {
			explosionMaterial.shader = Shader.Find ("Mobile/Particles/Alpha Blended");
			liteShader = true;
		}
		if (testLiteShader || (Version.IsMobileOs && !Version.IsHdCapable)) {
			liteShader = true;
		} 
		// The tint is set after the shader is chosen, because assigning a shader can reset the
		// material's properties.
		explosionMaterial.SetColor("_MainColor", usingColor);
		needRendering = false;
		
		// Find ParticleEmitter
		explosionEmitter = (ParticleEmitter)this.gameObject.GetComponent(typeof(ParticleEmitter));
		
		// If no ParticleEmitter create one
		if (explosionEmitter == null){
			explosionEmitter = (ParticleEmitter)this.gameObject.AddComponent("EllipsoidParticleEmitter");
			if (explosionEmitter == null){
				Debug.Log("cannot create emitter");
				return;
			}	
			explosionEmitter.rndAngularVelocity = 5.0F;
			explosionEmitter.rndRotation = true;
		}	
		// Min and max energy are equal, so every particle lives exactly effectDuration seconds,
		// which is what lets RenderBlast use particleCount reaching zero as its end signal.
		explosionEmitter.minEnergy = 1.0f*effectDuration;
		explosionEmitter.maxEnergy = 1.0f*effectDuration;
	
		// Find ParticleRenderer
		particleRenderer = (ParticleRenderer)this.gameObject.GetComponent(typeof(ParticleRenderer));
				
		// If no ParticleRenderer create one
		if (particleRenderer == null){
			particleRenderer =(ParticleRenderer) this.gameObject.AddComponent("ParticleRenderer");
			if (particleRenderer == null){
				Debug.Log("cannot create renderer ");
				return;
			}
		}
		particleRenderer.material = this.explosionMaterial;
		particleRenderer.particleRenderMode = ParticleRenderMode.Billboard;
		
		// Find ParticleAnimator
		animator = (ParticleAnimator)this.gameObject.GetComponent(typeof(ParticleAnimator));
		
		// If no ParticleAnimator create one
		if (animator == null){
			animator = (ParticleAnimator)this.gameObject.AddComponent("ParticleAnimator");
			if (animator == null){
				Debug.Log("cannot create animator");
				return;
			}
		}
		// A grow value of 1 leaves size changes to ApplyFuntionsToParticles, which writes particle
		// sizes itself.
		animator.sizeGrow = 1.0f;
		
		sphereCollider = this.gameObject.GetComponent<SphereCollider>();
		if(sphereCollider == null) {
			sphereCollider = this.gameObject.AddComponent(typeof(SphereCollider)) as SphereCollider;
		}
		
		// This is only the starting radius; ApplyFuntionsToComponents overwrites it every frame
		// from colliderSizeOverLife.
		sphereCollider.radius = this.initialColliderRadius;
		// Component.name renames the owning game object, so the explosion's object itself becomes
		// "ExplosionWave".
		sphereCollider.name = "ExplosionWave";
		sphereCollider.enabled = true;
		
		// The full shader reads the UV grid and frame from material floats; the lite shader path
		// uses the renderer's own tiling, cast to int.
		if(!liteShader) {
			if(animateUV) {
				particleRenderer.material.SetFloat("_AnimationU", this.animationU);
				particleRenderer.material.SetFloat("_AnimationV", this.animationV);
				particleRenderer.material.SetFloat("_AnimationFrame", 0.0f);
			}
			else {
				particleRenderer.material.SetFloat("_AnimationFrame", 0.0f);
				particleRenderer.material.SetFloat("_AnimationU", 1.0f);
				particleRenderer.material.SetFloat("_AnimationV", 1.0f);
			}
		}
		else {
			if(animateUV) {
				particleRenderer.uvAnimationXTile = (int)animationU;
				particleRenderer.uvAnimationYTile = (int)animationV;
			}
		}
			
		// Must run before the first Update, because RenderBlast indexes these tables without null
		// checks.
		InitOverLifeFunctions();

		// Low-end or test builds default to 2 particles, HD devices to 3, others to between 3 and
		// 5; values already set in the inspector are kept.
		if((Version.IsMobileOs && !Version.IsHdCapable) || testLiteShader) {
			if(particlesMin < 0) {
				particlesMin = 2;
			}
			if(particlesMax < 0) {
				particlesMax = 2;
			}
			particleRenderer.maxParticleSize = 2.0f;
			explosionEmitter.angularVelocity = 0.0f;
			animator.doesAnimateColor = true;
		}
		else if(Version.IsHdCapable) {
			particleRenderer.maxParticleSize = 1.0f;
			if(particlesMin < 0) {
				particlesMin = 3;
			}
			if(particlesMax < 0) {
				particlesMax = 3;
			}
		}
		else {
			particleRenderer.maxParticleSize = 1.0f;
			if(particlesMin < 0) {
				particlesMin = 3;
			}
			if(particlesMax < 0) {
				particlesMax = 5;
			}
		}
		explosionEmitter.minEmission = (float)particlesMin;
		explosionEmitter.maxEmission = (float)particlesMax;
		explosionEmitter.emit = true;
		explosionEmitter.enabled = true;
		// Emits the initial burst from minEmission/maxEmission; Update clears emit after the first
		// RenderBlast, so no particles follow.
		explosionEmitter.Emit();
		
		// An early return above skips this line, so needRendering stays false and Update then
		// never touches the missing components.
		needRendering = true;
		explosionTime = 0.0f;

		if (playExplosionSound) {
			AudioManager.Play(AudioEvent.ExplosionObject, Transform.position);
		}

		// Reads the spawner's X rotation as an id, rounding to nearest: 6.7 degrees gives (int)7.2
		// = 7.
		PlayerId = (int)(transform.rotation.eulerAngles.x + 0.5);
	}
	
	
	
	/// <summary>
	/// Replaces every table with fewer than two keys by a default curve, because interpolation
	/// needs a pair of keys; then rewinds all cursors to the first segment.
	/// </summary>
	private void InitOverLifeFunctions() {
		bool needInit = false;;
		if(sizeOverLife == null) {
			needInit = true;
		}
		else if(sizeOverLife.Length < 2) {
			needInit = true;
		}
		if(needInit) {
			sizeOverLife = new OverLifeFloatStruct[3];
			sizeOverLife[0] = new OverLifeFloatStruct();
			sizeOverLife[1] = new OverLifeFloatStruct();
			sizeOverLife[2] = new OverLifeFloatStruct();
			
			sizeOverLife[0].time = 0.0f;
			sizeOverLife[0].value = 10.0f;
			
			sizeOverLife[1].time = 0.1f;
			sizeOverLife[1].value = 250.0f;
			
			// Times are fractions of effectDuration, so this last key lies far beyond the effect's
			// life and the size keeps interpolating toward it until the end.
			sizeOverLife[2].time = 800.0f;
			sizeOverLife[2].value = 1.0f;
		}
		
		
		
		needInit = false;
		
		if(alphaOverLife == null) {
			needInit = true;
		}
		else if(alphaOverLife.Length < 2) {
			needInit = true;
		}
		if(needInit) {
			alphaOverLife = new OverLifeFloatStruct[4];
			alphaOverLife[0] = new OverLifeFloatStruct();
			alphaOverLife[1] = new OverLifeFloatStruct();
			alphaOverLife[2] = new OverLifeFloatStruct();
			alphaOverLife[3] = new OverLifeFloatStruct();
			
			
			alphaOverLife[0].time = 0.0f;
			alphaOverLife[0].value = 1.0f;
			
			alphaOverLife[1].time = 0.15f;
			alphaOverLife[1].value = 0.9f;
			
			alphaOverLife[2].time = 0.3f;
			alphaOverLife[2].value = 0.7f;
			
			alphaOverLife[3].time = 1.0f;
			alphaOverLife[3].value = 0.0f;
		}
		
		
		needInit = false;
		if(glowOverLife == null) {
			needInit = true;
		}
		else if(glowOverLife.Length < 2) {
			needInit = true;
		}
		if(needInit) {
			glowOverLife = new OverLifeFloatStruct[4];
			glowOverLife[0] = new OverLifeFloatStruct();
			glowOverLife[1] = new OverLifeFloatStruct();
			glowOverLife[2] = new OverLifeFloatStruct();
			glowOverLife[3] = new OverLifeFloatStruct();
			
			
			glowOverLife[0].time = 0.0f;
			glowOverLife[0].value = 5.0f;
			
			glowOverLife[1].time = 0.15f;
			glowOverLife[1].value = 1.0f;
			
			glowOverLife[2].time = 0.4f;
			glowOverLife[2].value = 0.0f;
			
			glowOverLife[3].time = 1.0f;
			glowOverLife[3].value = 0.0f;
		}
		
		
		needInit = false;
		if(velocityOverLife == null) {
			needInit = true;
		}
		else if(velocityOverLife.Length < 2) {
			needInit = true;
		}
		if(needInit) {
			velocityOverLife = new OverLifeVector3Struct[3];
			velocityOverLife[0] = new OverLifeVector3Struct();
			velocityOverLife[1] = new OverLifeVector3Struct();
			velocityOverLife[2] = new OverLifeVector3Struct();
			
			velocityOverLife[0].time = 0.0f;
			velocityOverLife[0].value = new Vector3(0.0f, 80.0f, 0.0f);
			
			velocityOverLife[1].time = 0.08f;
			velocityOverLife[1].value = new Vector3(0.0f, 40.0f, 0.0f);
			
			velocityOverLife[2].time = 0.8f;
			velocityOverLife[2].value = new Vector3(0.0f, -20.0f, 0.0f);
		}

		needInit = false;
		if(colliderSizeOverLife == null) {
			needInit = true;
		}
		else if(colliderSizeOverLife.Length < 2) {
			needInit = true;
		}
		if(needInit) {
			colliderSizeOverLife = new OverLifeFloatStruct[4];
			colliderSizeOverLife[0] = new OverLifeFloatStruct();
			colliderSizeOverLife[1] = new OverLifeFloatStruct();
			colliderSizeOverLife[2] = new OverLifeFloatStruct();
			colliderSizeOverLife[3] = new OverLifeFloatStruct();
			
			colliderSizeOverLife[0].time = 0.0f;
			colliderSizeOverLife[0].value = 1.0f;
			
			colliderSizeOverLife[1].time = 0.1f;
			colliderSizeOverLife[1].value = 15.0f;
			
			colliderSizeOverLife[2].time = 0.5f;
			colliderSizeOverLife[2].value = 3.0f;
			
			colliderSizeOverLife[3].time = 1.0f;
			colliderSizeOverLife[3].value = 1.0f;
		}
		
		needInit = false;
		curSizeOverLife = 0;
		curAlphaOverLife = 0;
		curGlowOverLife = 0;
		curColliderSizeOverLife = 0;
		curVelocityOverLife = 0;
	}
	
	
	/// <summary>
	/// Exceptions are logged and dropped, so one failing frame does not stop later frames from
	/// rendering.
	/// </summary>
	protected override void Update() {
	    try {
	        if (needRendering) {
	            RenderBlast();
	            // Clearing emit after the first RenderBlast call means the random per-particle
	            // setup inside ApplyFuntionsToParticles runs for the initial burst only.
	            explosionEmitter.emit = false;
	        }
	    } catch ( System.Exception e ) {
	        Debug.Log( e.Message );
	    }
	}
	
	private void RenderBlast()
	{
	    // Cleanup waits until all particles are gone and the full duration has passed; time keeps
	    // advancing until then, also when the particles die a frame before the duration ends.
	    if ( explosionEmitter.particleCount == 0 )
        {
            // Comparing against the full duration keeps the object alive until its time runs out,
            // even if the particles disappear early.
            if ( explosionTime >= ( 1.0 * effectDuration ) )
            {
                if ( this.destroyAfterExplode )
                {
                    Destroy( this.gameObject );
                    Destroy( this.explosionEmitter );
                    Destroy( this.particleRenderer );
                    Destroy( this.animator );
                }
                // Destroy takes effect at the end of the frame, so these lines still run on live
                // components.
                explosionEmitter.enabled = false;
                needRendering = false;

                Destroy( this.sphereCollider );
                Destroy( this );
                return;
            }
            explosionTime += Time.deltaTime;
        }
        else
        {
            explosionTime += Time.deltaTime;
            this.ApplyFuntionsToParticles();
            this.ApplyFuntionsToComponents();
        }
	}
	
	/// <summary>
	/// Each curve block reads its segment's keys, steps to the next segment once the normalized
	/// time passes the segment's end, and interpolates. With effectDuration 2 and explosionTime
	/// 0.1, t is 0.05; in the default size table that lies halfway between 10 and 250, giving 130 *
	/// 0.25 = 32.5.
	/// </summary>
	private void ApplyFuntionsToParticles()
	{
		// Works on a copy of the particle array, and the assignment at the end of the method
		// writes it back.
		particles = this.explosionEmitter.particles;
		float tmpStateVariable = explosionTime / this.effectDuration;
		
		if(curSizeOverLife + 1 < sizeOverLife.Length) {
			float valA = sizeOverLife[curSizeOverLife].value;
			float timeA = sizeOverLife[curSizeOverLife].time;
			float valB = sizeOverLife[curSizeOverLife + 1].value;
			float timeB = sizeOverLife[curSizeOverLife + 1].time;
			if(tmpStateVariable > timeB) {
				++curSizeOverLife;
				// On the last key the inner test fails and the old segment is kept, so Mathf.Lerp
				// clamps to its end value; from the next frame on the outer test fails and sizes
				// are no longer written here.
				if(curSizeOverLife + 1 < sizeOverLife.Length) {
					valA = valB;
					timeA = timeB;
					valB = sizeOverLife[curSizeOverLife + 1].value;
					timeB = sizeOverLife[curSizeOverLife + 1].time;
				}
			}
			float timeAC = (float)((tmpStateVariable - timeA) / (timeB - timeA));
		
			for(int i = 0; i < this.explosionEmitter.particleCount; ++i) {
				particles[i].size = Mathf.Lerp(valA, valB, timeAC) * this.sizeFactor;

				// This array is created only at the end of the first pass, so the first frame
				// shows sizes without the per-particle variation.
				if (this.sizeVariationsPerParticle != null && i<this.sizeVariationsPerParticle.Length) {
					particles[i].size += this.sizeVariationsPerParticle[i];
				}
			}
		}
		
		// Alpha and glow go to shader properties, so they are skipped under the lite shader, which
		// does not use them.
		if(!liteShader && curAlphaOverLife + 1 < alphaOverLife.Length) {
			float valA = alphaOverLife[curAlphaOverLife].value;
			float timeA = alphaOverLife[curAlphaOverLife].time;
			float valB = alphaOverLife[curAlphaOverLife + 1].value;
			float timeB = alphaOverLife[curAlphaOverLife + 1].time;
			if(tmpStateVariable > timeB) {
				++curAlphaOverLife;
				if(curAlphaOverLife + 1 < alphaOverLife.Length) {
					timeA = timeB;
					valA = valB;
					valB = alphaOverLife[curAlphaOverLife + 1].value;
					timeB = alphaOverLife[curAlphaOverLife + 1].time;
				}
			}
			float timeAC = (float)((tmpStateVariable - timeA) / (timeB - timeA));
		     
			particleRenderer.material.SetFloat("_Attenuation", Mathf.Lerp(valA, valB, timeAC));
		}
		
		if(!liteShader && curGlowOverLife + 1 < glowOverLife.Length) {
			float valA = glowOverLife[curGlowOverLife].value;
			float timeA = glowOverLife[curGlowOverLife].time;
			float valB = glowOverLife[curGlowOverLife + 1].value;
			float timeB = glowOverLife[curGlowOverLife + 1].time;
			if(tmpStateVariable > timeB) {
				++curGlowOverLife;
				if(curGlowOverLife + 1 < glowOverLife.Length) {
					timeA = timeB;
					valA = valB;
					valB = glowOverLife[curGlowOverLife + 1].value;
					timeB = glowOverLife[curGlowOverLife + 1].time;
				}
			}
			float timeAC = (float)(tmpStateVariable - timeA) / (timeB - timeA);
			particleRenderer.material.SetFloat("_Factor", Mathf.Lerp(valA, valB, timeAC));
		}
		
		
		if(curVelocityOverLife + 1 < velocityOverLife.Length) {
			float valAx = velocityOverLife[curVelocityOverLife].value.x;
			float valAy = velocityOverLife[curVelocityOverLife].value.y;
			float valAz = velocityOverLife[curVelocityOverLife].value.z;
			float timeA = velocityOverLife[curVelocityOverLife].time;
			float valBx = velocityOverLife[curVelocityOverLife + 1].value.x;
			float valBy = velocityOverLife[curVelocityOverLife + 1].value.y;
			float valBz = velocityOverLife[curVelocityOverLife + 1].value.z;
			float timeB = velocityOverLife[curVelocityOverLife + 1].time;
			if(tmpStateVariable > timeB) {
				++curVelocityOverLife;
				if(curVelocityOverLife + 1 < velocityOverLife.Length) {
					valAx = valBx;
					valAy = valBy;
					valAz = valBz;
					timeA = timeB;
					valBx = velocityOverLife[curVelocityOverLife + 1].value.x;
					valBy = velocityOverLife[curVelocityOverLife + 1].value.y;
					valBz = velocityOverLife[curVelocityOverLife + 1].value.z;
					timeB = velocityOverLife[curVelocityOverLife + 1].time;
				}
			}
			// Unlike Mathf.Lerp, the manual blend below does not clamp timeAC, so past the final
			// key it extrapolates for that one frame.
			float timeAC = (float)(tmpStateVariable - timeA) / (timeB - timeA);
		     
			for(int i = 0; i < this.explosionEmitter.particleCount; ++i) {
				// The velocity is replaced each frame rather than added to, so only the curve plus
				// each particle's fixed extra velocity moves it.
				particles[i].velocity = new Vector3(valAx * (1.0f - timeAC) + valBx * timeAC, valAy * (1.0f - timeAC) + valBy * timeAC, valAz * (1.0f - timeAC) + valBz * timeAC) * this.sizeFactor;
				if(this.additionalVelocity != null && i < this.additionalVelocity.Length) {
					particles[i].velocity += this.additionalVelocity[i];
				}
			}
		}
		
		if(!liteShader && animateUV) {
			float lastTime = Time.time;
			if(lastTime - lastUVFameTime > 1.0f / this.framesPerSecondUV) {
				// The frame advances by the whole frames elapsed: after 0.1 s at 25 fps it steps 2
				// frames, and it wraps at animationU * animationV, e.g. 16 for a 4x4 sheet.
				this.currentFrameIndex += (int)((lastTime - lastUVFameTime) * this.framesPerSecondUV);
				this.lastUVFameTime = lastTime;
				currentFrameIndex = currentFrameIndex % (int)(animationU * animationV);
			}
			particleRenderer.material.SetFloat("_AnimationFrame", (float)this.currentFrameIndex);
		}
		
		
		if(explosionEmitter.emit) {
			// Seeded from the current millisecond, so two explosions spawned in the same
			// millisecond share one random sequence.
			Random rnd = new Random(System.DateTime.Now.Millisecond);
			this.additionalVelocity = new Vector3[explosionEmitter.particleCount];
		    this.sizeVariationsPerParticle = new float[explosionEmitter.particleCount];
		    for(int i = 0; i < explosionEmitter.particleCount; ++i) {
				// Each axis is drawn uniformly from -1 to 1, times the ellipsoid half-extent and
				// sizeFactor: ellipsoid x 4 with a draw of 0.5 gives 4 * 0.5 * 0.25 = 0.5.
				Vector3 tmpVec = new Vector3(ellipsoid.x * ((float)rnd.NextDouble() * 2.0f - 1.0f), ellipsoid.y * ((float)rnd.NextDouble() * 2.0f - 1.0f), ellipsoid.z * ((float)rnd.NextDouble() * 2.0f - 1.0f)) * this.sizeFactor;          
				particles[i].position += tmpVec;
				this.additionalVelocity[i] = tmpVec;
				this.additionalVelocity[i].z = 0.0f;
				sizeVariationsPerParticle[i] = this.sizeVariations * ((float)rnd.NextDouble() * 2.0f - 1.0f);
				if(explosionEmitter.rndRotation) {
					// Adds up to plus or minus 10 degrees of starting rotation when the emitter
					// rotates randomly.
					particles[i].rotation += ((float)rnd.NextDouble() * 2.0f - 1.0f) * 10.0f;
				}
		    }
		}
		
		explosionEmitter.particles = particles;
	}
	
	/// <summary>
	/// Interpolates the collider radius by the same segment-stepping rule as the particle curves.
	/// With explosionTime 0.1 and effectDuration 2, t is 0.05, halfway between the default keys 1
	/// and 15, so the radius is Lerp(10, 150, 0.5) * 0.25 = 20.
	/// </summary>
	void ApplyFuntionsToComponents() {
		float tmpStateVariable = explosionTime / this.effectDuration;
		// Because the collider is destroyed at cleanup, this null check guards any frame that runs
		// after that.
		if(curColliderSizeOverLife + 1 < colliderSizeOverLife.Length && sphereCollider != null) {
			float valA = colliderSizeOverLife[curColliderSizeOverLife].value;
			float timeA = colliderSizeOverLife[curColliderSizeOverLife].time;
			float valB = colliderSizeOverLife[curColliderSizeOverLife + 1].value;
			float timeB = colliderSizeOverLife[curColliderSizeOverLife + 1].time;
			if(tmpStateVariable > timeB) {
				++curColliderSizeOverLife;
				if(curColliderSizeOverLife + 1 < colliderSizeOverLife.Length) {
					valA = valB;
					timeA = timeB;
					valB = colliderSizeOverLife[curColliderSizeOverLife + 1].value;
					timeB = colliderSizeOverLife[curColliderSizeOverLife + 1].time;
				}
			}
		    sphereCollider.radius = Mathf.Lerp(initialColliderRadius * valA, initialColliderRadius * valB, (tmpStateVariable - timeA) / (timeB - timeA)) * this.sizeFactor;
		}
		
	}
	
}
