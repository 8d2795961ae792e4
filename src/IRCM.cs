/*
 * Makes a decoy drift away from a helicopter and fall until it destroys itself. Init places it,
 * fixes a sideways direction from the helicopter's axes, subscribes IRCMManager to its destroy
 * event and makes a double-size first step. Update moves it each frame until MaxLifeTime passes. A
 * timeout or Hit raises OnIRCMDestroy before the GameObject is destroyed. Drifting more than 50
 * units from the parent helicopter hands it to IRCMManager.RemoveIRCM.
 */
using UnityEngine;

public class IRCM : UnityBehaviour
{
	private const float MaxLifeTime = 10f;
	
	public float dirSpeed = 0.12f;
	public float downSpeed = 1f;
	public float randomDirFactor = 0.1f;
	private float lifeTime;
	private Vector3 directionForward;
	private Transform goTransform;
	private Transform trailTransform;
	private Transform heliTransform;
	private bool died;
	private Vector3 randTrail;
	
	private int parentId = -1;
	
	private Vector3 direction; 
	private bool isInited;
	
	public int UniqueId { get; private set; }
	
	public int ParentId
	{
		get{ return parentId; }
	}
	
	public Vector3 Position
	{
		get{ return goTransform.position; }
	}
	
	public delegate void DestroyDelegate(IRCM id);
	public event DestroyDelegate OnIRCMDestroy;
	
	public void Init(int helicopterId, Vector3 position, Vector3 vectorUp, Vector3 heliForward, float heliSpeed, int uid, bool right = false)
	{
		// Spawns 8 units below the position passed in.
		position.y -= 8;
		
		//randomness
		dirSpeed += Random.value *randomDirFactor;
		downSpeed += Random.value *randomDirFactor;
		
		UniqueId = uid;
		
		parentId = helicopterId;
		
		directionForward = heliForward;

		goTransform = gameObject.transform;
		
		goTransform.position = position;
		
		trailTransform = goTransform.GetChild(0).transform;

		heliTransform = PlayerFactory.GetHelicopter(parentId).Transform; 
		
		// The two cross-product orders give opposite sideways directions; the result is then
		// pushed back by half the speed along forward and lifted by a random amount.
		if(!right)
		{
			direction = Vector3.Cross(vectorUp, directionForward).normalized;
		}
		else
		{
			direction = Vector3.Cross(directionForward, vectorUp).normalized;
		}
		
		direction -= heliForward.normalized*heliSpeed/2;
		
		direction += vectorUp.normalized*Random.value;
		
		OnIRCMDestroy += new DestroyDelegate(IRCMManager.OnIRCMDestroy);
		
		Move(2f);
		
		isInited = true;
	}
	
	protected override void Update()
	{
		if(!isInited)
			return;
		
		Move();
		
		lifeTime += Time.deltaTime;
		
		if(lifeTime > MaxLifeTime)
			DestroyThis();
	}
	
	private void Move(float power = 1)
	{
		if(died)
		return;
		
		// Steps are per frame, not scaled by deltaTime: sideways speed shrinks with the life
		// remaining while the fall grows with lifeTime.
		goTransform.position += ((direction)*(MaxLifeTime - lifeTime)*dirSpeed + Vector3.down*lifeTime*downSpeed)*power;
		randTrail.x = Random.value;
		randTrail.z = Random.value;
		trailTransform.position = goTransform.position + randTrail*lifeTime;

		
		if(heliTransform != null)
		{
			// Compares squared distance with 50*50, so no square root is needed.
			if(GetSquaredDistanceTo(heliTransform.position) > 50*50)
			{
				IRCMManager.RemoveIRCM(this);	
			}
		}
	}
	
	public void Hit()
	{
		DestroyThis();
	}
	
	private void Die()
	{
		died = true;
	}
	
	private void DestroyThis()
	{
		if(OnIRCMDestroy != null)
			OnIRCMDestroy(this);
		
		Destroy(gameObject);
	}
	
	public float GetSquaredDistanceTo(Vector3 point)
	{
		return (goTransform.position - point).sqrMagnitude; 
	}
}
