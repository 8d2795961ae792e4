/*
 * Drives an anti-aircraft turret mission object that searches for enemy helicopters, turns its
 * base and weapon toward one, and fires from two alternating barrels; it can also drive around a
 * patrol zone. Update switches on botState. In Find, the base and radar sweep and a search runs
 * every 0.5 s, moving to Attack when a target is found. Attack steers and fires every 0.1 s and
 * falls back to Find when the target is gone or out of range. SetPvoType chooses rockets or
 * bullets and whether to patrol; while patrolling, collisions turn the object by reflecting its
 * heading off the hit surface.
 */
using System.Collections.Generic;
using Irrelevant.Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;

public class PvoRocketObject : MissionObject
{
	private enum PatrollingMovement
	{
		Idle,
		Forward,
		Rotation
	}

	/// <summary>
	/// Child transforms found by name in Start: body/base, and under it the weapon (with its left
	/// and right barrels) and the radar.
	/// </summary>
	private Transform baseTransform;

	/// <summary>
	/// CalculateAxises handles only Attack and Find; any other value leaves the turret still.
	/// </summary>
	private HelicopterBotState botState;

	private EffFire effectBulletStartLeft;

	private EffFire effectBulletStartRight;

	/// <summary>
	/// Seconds since the last shot, counted on every Attack frame and compared with fireTimer, the
	/// minimum gap (2 s for rockets, 0.1 s for bullets).
	/// </summary>
	private float fireBulletTimer;

	private float fireTimer;

	/// <summary>
	/// Which barrel fires next; it flips after each shot.
	/// </summary>
	private bool isLeft;

	private bool isRocketPvo;

	/// <summary>
	/// Attack and search work run at these intervals rather than every frame.
	/// </summary>
	private readonly ActionTimer updateAttackTimer = new ActionTimer(0.1f);

	private readonly ActionTimer updateControlTimer = new ActionTimer(0.5f);

	private bool isPatroling;

	private float visibilityAngle = 90f;

	/// <summary>
	/// Shared by all instances; its mesh supplies the bounce normals in OnCollisionEnter.
	/// </summary>
	private static GameObject patrollingZoneObject = null;

	private Vector3 lastEnemyPos;

	private bool lastEnemyPosSetted;

	private Transform leftWeapon;

	private float visibilityRadius = 500f;

	private float minAttackAngle = 10f;

	private Vector3 pointTarget;

	private Transform radarTransform;

	private Transform rightWeapon;

	private Helicopter targetEnemy;

	private Transform weaponTransform;

	private static MeshCollider patrollingZoneCollider;

	private Vector3 forwardPatrolVector = Vector3.zero;

	/// <summary>
	/// Size of the turn rate while patrolling; rotationFactor carries it with the turning side
	/// chosen at each bounce.
	/// </summary>
	private float rotationSpeed = 1f;

	private float rotationFactor = 1f;

	private Helicopter directionHelicopter;

	/// <summary>
	/// Distance moved per frame in the Forward state; it is not scaled by frame time.
	/// </summary>
	private float speed = 1f;

	/// <summary>
	/// Idle until DetectDirection finds an enemy, Rotation while turning onto forwardPatrolVector,
	/// and Forward while moving.
	/// </summary>
	private PatrollingMovement movement;

	public float VisibilityRadius
	{
		get
		{
			return visibilityRadius;
		}
		set
		{
			visibilityRadius = value;
		}
	}

	public float VisibilityAngle
	{
		get
		{
			return visibilityAngle;
		}
		set
		{
			visibilityAngle = value;
		}
	}

	public float MinAttackAngle
	{
		get
		{
			return minAttackAngle;
		}
		set
		{
			minAttackAngle = value;
		}
	}

	/// <summary>
	/// Parents each muzzle effect to the barrel transforms found in Start, at the barrel's origin.
	/// Rocket effects are EffRocketStart components stored in the EffFire fields, so that type must
	/// derive from EffFire.
	/// </summary>
	public void SetPvoType(bool isRocket, bool isPatroling)
	{
		isRocketPvo = isRocket;
		this.isPatroling = isPatroling;
		if (isRocketPvo)
		{
			GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load("Prefabs/eff rocket_start"));
			gameObject.transform.parent = leftWeapon;
			gameObject.transform.localPosition = Vector3.zero;
			effectBulletStartLeft = gameObject.GetComponent<EffRocketStart>();
			gameObject = (GameObject)Object.Instantiate(Resources.Load("Prefabs/eff rocket_start"));
			gameObject.transform.parent = rightWeapon;
			gameObject.transform.localPosition = Vector3.zero;
			effectBulletStartRight = gameObject.GetComponent<EffRocketStart>();
			fireTimer = 2f;
		}
		else
		{
			GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load("Prefabs/eff bullet_start"));
			gameObject.transform.parent = leftWeapon;
			gameObject.transform.localPosition = Vector3.zero;
			effectBulletStartLeft = gameObject.GetComponent<EffFire>();
			gameObject = (GameObject)Object.Instantiate(Resources.Load("Prefabs/eff bullet_start"));
			gameObject.transform.parent = rightWeapon;
			gameObject.transform.localPosition = Vector3.zero;
			effectBulletStartRight = gameObject.GetComponent<EffFire>();
			fireTimer = 0.1f;
		}
	}

	protected override void Start()
	{
		baseTransform = Transform.FindChild("body").FindChild("base");
		weaponTransform = baseTransform.FindChild("weapon");
		radarTransform = baseTransform.FindChild("radar");
		leftWeapon = weaponTransform.FindChild("left");
		rightWeapon = weaponTransform.FindChild("right");
		// The zone is searched for by name only while none is cached; if the scene has none, each
		// later Start searches again.
		if (patrollingZoneObject == null)
		{
			patrollingZoneObject = GameObject.Find("PVOPatrollingZone");
			if (patrollingZoneObject != null)
			{
				patrollingZoneCollider = patrollingZoneObject.GetComponent<MeshCollider>();
			}
		}
	}

	protected override void Update()
	{
		CalculateAxises();
	}

	private void CalculateAxises()
	{
		switch (botState)
		{
		case HelicopterBotState.Attack:
			UpdateAttack();
			break;
		case HelicopterBotState.Find:
			UpdateControl();
			// Patrolling moves the object only while searching; in Attack it holds its position.
			if (isPatroling)
			{
				Patrol();
			}
			break;
		}
	}

	private void DoFire(Vector3 startPosition)
	{
		if (isRocketPvo)
		{
			// The rocket's damage and speed come from the target's HelicopterInfo, and the
			// target's UserId is passed for the auto aiming.
			ProjectileFactory.FireRocketWithAutoAiming(ProjectileType.RocketWithAutoAiming, startPosition, (targetEnemy.Model.Body.position - startPosition).normalized, base.UserId, targetEnemy.HelicopterInfo.AutoAimingRocketDamage, targetEnemy.HelicopterInfo.RocketSpeed, targetEnemy.UserId);
		}
		else
		{
			// Bullets get a random spread of up to 0.04 added to the unit direction.
			ProjectileFactory.FireBullet(startPosition, (targetEnemy.Model.Body.position - startPosition).normalized + Random.insideUnitSphere * 0.04f, base.UserId, 2, targetEnemy.HelicopterInfo.BulletSpeed);
		}
	}

	private Helicopter SearchNearestTarget()
	{
		// Picks the enemy closest in angle to the base's forward axis, not the closest in
		// distance. Candidates are active helicopters of another team within VisibilityRadius and
		// VisibilityAngle. Targets at 30 and 50 degrees, both in range, give the 30 degree one;
		// the result is null when none qualify.
		Helicopter result = null;
		List<Helicopter> helicoptersList = PlayerFactory.GetHelicoptersList(null, true);
		float minAngle = float.MaxValue;
		foreach (Helicopter item in helicoptersList)
		{
			if (!(item.HelicopterInfo == null) && item.IsActive && item.PlayerTeam != base.PlayerTeam)
			{
				Vector3 vector = item.Transform.position - Transform.position;
				float angle = Vector3.Angle(vector, baseTransform.forward);
				if (!(vector.magnitude >= VisibilityRadius) && !(angle >= VisibilityAngle) && !(angle >= minAngle))
				{
					minAngle = angle;
					result = item;
				}
			}
		}
		return result;
	}

	private void UpdateAttack()
	{
		// Counted every frame, so a shot fires on the first tick after fireTimer has passed.
		fireBulletTimer += Time.deltaTime;
		if (targetEnemy != null)
		{
			if (updateAttackTimer.Tick(Time.deltaTime))
			{
				// Turn amounts are scaled by the timer's Interval, giving per-second rates of 20
				// degrees for the base, 120 for the radar and 30 for the weapon.
				radarTransform.Rotate(Vector3.forward, -120f * updateAttackTimer.Interval);
				float angleToBaseRight = Vector3.Angle(baseTransform.right, targetEnemy.Model.Body.position - baseTransform.position);
				float angleToBaseUp = Vector3.Angle(baseTransform.up, targetEnemy.Model.Body.position - baseTransform.position);
				float angleToWeaponForward = Vector3.Angle(weaponTransform.forward, targetEnemy.Model.Body.position - weaponTransform.position);
				float angleToWeaponRight = Vector3.Angle(weaponTransform.right, targetEnemy.Model.Body.position - weaponTransform.position);
				// The base turns about its own forward axis toward the side where the target lies
				// relative to base.up.
				if (angleToBaseUp < 90f)
				{
					baseTransform.Rotate(Vector3.forward, 20f * updateAttackTimer.Interval);
				}
				else
				{
					baseTransform.Rotate(Vector3.forward, -20f * updateAttackTimer.Interval);
				}
				// The weapon tilts only while the target is within 60 degrees of base.right, and
				// the angle between weapon.right and world up is kept roughly between 20 and 80
				// degrees.
				if (angleToBaseRight < 60f)
				{
					if (angleToWeaponForward < 90f)
					{
						if (Vector3.Angle(weaponTransform.right, Vector3.up) > 20f)
						{
							weaponTransform.Rotate(Vector3.up, -30f * updateAttackTimer.Interval);
						}
					}
					else if (Vector3.Angle(weaponTransform.right, Vector3.up) < 80f)
					{
						weaponTransform.Rotate(Vector3.up, 30f * updateAttackTimer.Interval);
					}
				}
				// weapon.right is the aim axis: a shot goes out when it points within
				// MinAttackAngle of the target and the gap since the last shot exceeds fireTimer.
				// With bullets, the 0.1 s gap and the 0.1 s tick allow at most one shot per tick.
				if (angleToWeaponRight < MinAttackAngle && fireBulletTimer > fireTimer)
				{
					fireBulletTimer = 0f;
					if (isLeft)
					{
						effectBulletStartLeft.Shoot();
						DoFire(leftWeapon.position);
					}
					else
					{
						effectBulletStartRight.Shoot();
						DoFire(rightWeapon.position);
					}
					isLeft = !isLeft;
				}
				// Leaving range returns to Find but keeps targetEnemy until the next search
				// replaces it.
				if ((targetEnemy.Model.Body.position - baseTransform.position).magnitude > VisibilityRadius)
				{
					botState = HelicopterBotState.Find;
				}
				updateAttackTimer.ResetTimer();
			}
		}
		else
		{
			botState = HelicopterBotState.Find;
		}
	}

	private void UpdateControl()
	{
		// In Find, the base sweeps at 20 degrees per second and the radar at 120 the other way, so
		// the visibility cone scans around.
		baseTransform.Rotate(Vector3.forward, 20f * Time.deltaTime);
		radarTransform.Rotate(Vector3.forward, -120f * Time.deltaTime);
		if (updateControlTimer.Tick(Time.deltaTime))
		{
			targetEnemy = SearchNearestTarget();
			if (targetEnemy != null)
			{
				botState = HelicopterBotState.Attack;
			}
			updateControlTimer.ResetTimer();
		}
	}

	private void Patrol()
	{
		// directionHelicopter is only ever set, so the first heading toward the nearest enemy is
		// picked once; until an enemy exists, the search repeats each frame while Idle.
		if (directionHelicopter == null && movement == PatrollingMovement.Idle)
		{
			forwardPatrolVector = DetectDirection();
		}
		switch (movement)
		{
		case PatrollingMovement.Forward:
			base.transform.position += forwardPatrolVector * speed;
			break;
		case PatrollingMovement.Rotation:
			// Turns by rotationFactor per second until forward is within 2 degrees of
			// forwardPatrolVector, then moves straight.
			base.transform.RotateAround(Vector3.up, rotationFactor * Time.deltaTime);
			if (Vector3.Angle(forwardPatrolVector, base.transform.forward) < 2f)
			{
				movement = PatrollingMovement.Forward;
			}
			break;
		}
	}

	protected override void OnCollisionEnter(Collision collision)
	{
		// Contacts during a turn are ignored so that one bump does not reflect the heading twice;
		// only objects on layer 4 count.
		if (movement == PatrollingMovement.Rotation || collision.collider.gameObject.layer != 4)
		{
			return;
		}
		Vector3 vector = Vector3.zero;
		Vector3 vector2 = Vector3.zero;
		foreach (ContactPoint contact in collision.contacts)
		{
			// A contact with an exactly horizontal normal is used directly; otherwise the normal
			// comes from the zone mesh below.
			if (contact.normal.y == 0f)
			{
				vector = contact.normal;
				vector2 = contact.point;
				break;
			}
		}
		if (vector == Vector3.zero)
		{
			vector2 = collision.contacts[0].point;
			float num = float.MaxValue;
			int num2 = -1;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			Vector3 vector3 = Vector3.zero;
			// Finds the triangle whose centroid, offset by the collider's position only, lies
			// closest to the first contact point, comparing squared distances.
			for (int i = 0; i < patrollingZoneCollider.sharedMesh.triangles.Length; i += 3)
			{
				num3 = patrollingZoneCollider.sharedMesh.triangles[i];
				num4 = patrollingZoneCollider.sharedMesh.triangles[i + 1];
				num5 = patrollingZoneCollider.sharedMesh.triangles[i + 2];
				vector3 = patrollingZoneCollider.transform.position + (patrollingZoneCollider.sharedMesh.vertices[num3] + patrollingZoneCollider.sharedMesh.vertices[num4] + patrollingZoneCollider.sharedMesh.vertices[num5]) / 3f;
				float sqrMagnitude = (vector3 - vector2).sqrMagnitude;
				if (sqrMagnitude < num)
				{
					num = sqrMagnitude;
					num2 = i;
				}
			}
			if (num2 >= 0 && num2 < patrollingZoneCollider.sharedMesh.triangles.Length)
			{
				num3 = patrollingZoneCollider.sharedMesh.triangles[num2];
				num4 = patrollingZoneCollider.sharedMesh.triangles[num2 + 1];
				num5 = patrollingZoneCollider.sharedMesh.triangles[num2 + 2];
				// The averaged vertex normals of that triangle stand in for the surface normal.
				vector = (patrollingZoneCollider.sharedMesh.normals[num3] + patrollingZoneCollider.sharedMesh.normals[num4] + patrollingZoneCollider.sharedMesh.normals[num5]) / 3f;
				forwardPatrolVector = Vector3.Reflect(forwardPatrolVector, vector);
				forwardPatrolVector.Normalize();
				rotationFactor = rotationSpeed;
				// (f + n)² < (f - n)² holds exactly when f and n point apart, and then the heading
				// is flipped to the side the normal faces. For f = (1,0,0) into a wall with n =
				// (-1,0,0), the reflection is (-1,0,0); 4 < 0 is false, so it is kept.
				if ((forwardPatrolVector + vector).sqrMagnitude < (forwardPatrolVector - vector).sqrMagnitude)
				{
					forwardPatrolVector = -forwardPatrolVector;
				}
				// The sign of this product picks which way to turn toward the new heading.
				if (Vector3.Dot(Vector3.Cross(forwardPatrolVector, Vector3.up), vector) > 0f)
				{
					rotationFactor = 0f - rotationSpeed;
				}
				Debug.DrawLine(vector2, vector2 + vector * 10f, Color.cyan, 10f);
				Debug.DrawLine(vector2, vector2 + forwardPatrolVector * 10f, Color.red, 10f);
			}
			else
			{
				// With no triangle found, the heading is simply reversed.
				forwardPatrolVector = -forwardPatrolVector;
			}
		}
		else
		{
			forwardPatrolVector = Vector3.Reflect(forwardPatrolVector, vector);
			forwardPatrolVector.Normalize();
			rotationFactor = rotationSpeed;
			if ((forwardPatrolVector + vector).sqrMagnitude < (forwardPatrolVector - vector).sqrMagnitude)
			{
				forwardPatrolVector = -forwardPatrolVector;
			}
			if (Vector3.Dot(Vector3.Cross(forwardPatrolVector, Vector3.up), vector) > 0f)
			{
				rotationFactor = 0f - rotationSpeed;
			}
		}
		// Every handled contact ends in a turn, and Patrol switches back to Forward once aligned.
		movement = PatrollingMovement.Rotation;
	}

	private Vector3 DetectDirection()
	{
		// Returns the horizontal part of the unit direction to the enemy with the smallest squared
		// distance and sets Rotation. When no enemy qualifies, it returns zero and leaves movement
		// unchanged.
		Vector3 result = Vector3.zero;
		float num = float.MaxValue;
		List<Helicopter> helicoptersList = PlayerFactory.GetHelicoptersList(null, true);
		foreach (Helicopter item in helicoptersList)
		{
			if (!(item.HelicopterInfo == null) && item.IsActive && item.PlayerTeam != base.PlayerTeam)
			{
				Vector3 vector = item.transform.position - base.transform.position;
				float sqrMagnitude = vector.sqrMagnitude;
				if (sqrMagnitude < num)
				{
					num = sqrMagnitude;
					result = vector.normalized;
					result.y = 0f;
					directionHelicopter = item;
					movement = PatrollingMovement.Rotation;
				}
			}
		}
		return result;
	}
}
