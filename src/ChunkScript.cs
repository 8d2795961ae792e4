/*
 * Moves a debris chunk each frame, blending its launch velocity (fading as elapsedTime nears
 * realLifeTime) with a growing downward pull, and keeps its "theSpark" child facing the main
 * camera. Awake caches the child transforms and thins the smoke trail when Version.IsHdCapable is
 * false.
 */
using System;
using UnityEngine;

public class ChunkScript : MonoBehaviour
{
	[HideInInspector]
	public Vector3 velocity;
	[HideInInspector]
	public float realLifeTime;
	
	public float gravityFactor;
	public float forwardFactor;
	public float speedFactor;
	
	private Vector3 gravity = Vector3.down;
	private Transform trans;
	private Transform theSparkTrans;
	private Vector3 translationVector;
	private float elapsedTime;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		trans = gameObject.transform;
		theSparkTrans = trans.FindChild("theSpark").transform;
		
		ParticleEmitter emitter = trans.FindChild("SmokeTrail").GetComponent<ParticleEmitter>();
		
		if(!Version.IsHdCapable)
		{
			emitter.maxEmission /= 4;
			emitter.minSize *= 2;
			emitter.maxSize *= 1.5f;
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		theSparkTrans.LookAt (Camera.main.transform.position);
		
		// Only the direction is used: it is normalized, so each frame moves exactly speedFactor
		// units. Once elapsedTime reaches realLifeTime, the forward term is zero and the chunk
		// heads straight down.
		translationVector = velocity*(realLifeTime-elapsedTime)*forwardFactor + gravity*elapsedTime*gravityFactor;
		trans.Translate(translationVector.normalized*speedFactor);
		elapsedTime += Time.deltaTime;
	}
}
