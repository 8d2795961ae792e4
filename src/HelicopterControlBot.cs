/*
 * Flies an AI helicopter with a three-state machine of Find, Attack and Death, whose handlers only
 * set four control axes. Update then feeds those axes through the same damped, clamped force model
 * as the player controller and tilts the body. In Find, the bot flies to random waypoints that
 * updateTarget picks inside a fixed box, and switches to Attack when the enemy is close and ahead.
 * In Attack, it steers at the enemy, checks line of sight with a raycast and arms guns and rockets
 * when roughly aimed. Non-lethal damage from another team forces Attack, and lethal damage enters
 * Death with a smoke effect. A layer-4 collision destroys a dying bot or gives a live one a new
 * waypoint.
 */
using UnityEngine;

public class HelicopterControlBot : PlayerGameObject {
	private const float fireSpray = 0.005f;
	/// <summary>
	/// Must be assigned: both updateControl and updateAttack read enemy.position every frame.
	/// </summary>
	public Transform enemy;
	/// <summary>
	/// Current goal: a random waypoint in Find, or the enemy position in Attack.
	/// </summary>
	public Vector3 pointTarget;
	/// <summary>
	/// Written by the state handlers and read by Update; each handler rewrites the forward and
	/// rotation axes every frame, so the squaring in Update never compounds.
	/// </summary>
	private float axisForward;
	private float axisHorizontal;
	private float axisRotation;
	private float axisVertical;
	private Transform body;
	private Quaternion bodyRotation;
	private Vector3 bodyRotationCurrent;
	private HelicopterBotState botState;
	private EffFire effFireLeft;
	private EffFire effFireRight;
	private EffRocketStart effRocketLeft;
	private EffRocketStart effRocketRight;
	private bool fireLeft;
	private int fireQueue;
	private float fireTimeout;
	private Vector3 force;
	private Vector3 forceLimits;
	private bool isFire;
	private bool isRocket;
	/// <summary>
	/// Last enemy position seen with a clear line of sight; it becomes the waypoint when an attack
	/// breaks off.
	/// </summary>
	private Vector3 lastEnemyPos;
	private bool lastEnemyPosSetted;
	private Transform model;
	private Vector3 modelRotationCurrent;
	private bool rocketLeft;
	private float rocketTimeout;
	private float rotation;
	private GameObject smokeDeath;

	/// <summary>
	/// The Death check keeps further hits from spawning a second smoke. On a non-lethal hit, owner
	/// is dereferenced, so it must be non-null.
	/// </summary>
	public override void makeDamage(float damage, PlayerGameObject owner) {
		health -= damage;
		
		if(health <= 0) {
			if(botState != HelicopterBotState.Death) {
				botState = HelicopterBotState.Death;
				smokeDeath = (GameObject)Instantiate(Resources.Load("Prefabs/heli_smoke"));
				smokeDeath.transform.parent = transform;
				smokeDeath.transform.localPosition = Vector3.zero;
			}
		}else if(owner.getTeam() != team) {
			botState = HelicopterBotState.Attack;
		}
	}

	void OnCollisionEnter(Collision collisionInfo) {
		// A dying bot spawns an explosion at its body and detaches the smoke before
		// self-destruction, so the smoke outlives it and only stops emitting.
		if(collisionInfo.gameObject.layer == 4) {
			if(botState == HelicopterBotState.Death) {
				GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/rocket_kill"));
				go.transform.position = body.position;
				smokeDeath.transform.parent = null;
				smokeDeath.particleEmitter.emit = false;
				Destroy(gameObject);
			}else {
				botState = HelicopterBotState.Find;
				updateTarget();
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		init(100, 100, 1);
		initBullet(1, 1000, 1000);
		initRocket(20, 10, 10);
		
		model = transform.FindChild("model");
		body = model.FindChild("bodyObject");
		bodyRotation = body.localRotation;
		modelRotationCurrent = Vector3.zero;
		bodyRotationCurrent = Vector3.zero;
		
		// create effects
		Transform trans = body.FindChild("body").FindChild("fire_left");
		GameObject ef = (GameObject)Instantiate(Resources.Load("Prefabs/eff bullet_start"));
		ef.transform.parent = trans;
		ef.transform.localPosition = Vector3.zero;
		effFireLeft = ef.GetComponent<EffFire>();
		
		trans = body.FindChild("body").FindChild("fire_right");
		ef = (GameObject)Instantiate(Resources.Load("Prefabs/eff bullet_start"));
		ef.transform.parent = trans;
		ef.transform.localPosition = Vector3.zero;
		effFireRight = ef.GetComponent<EffFire>();
		
		trans = body.FindChild("body").FindChild("rocket_start_left");
		ef = (GameObject)Instantiate(Resources.Load("Prefabs/eff rocket_start"));
		ef.transform.parent = trans;
		ef.transform.localPosition = Vector3.zero;
		effRocketLeft = ef.GetComponent<EffRocketStart>();
		
		trans = body.FindChild("body").FindChild("rocket_start_right");
		ef = (GameObject)Instantiate(Resources.Load("Prefabs/eff rocket_start"));
		ef.transform.parent = trans;
		ef.transform.localPosition = Vector3.zero;
		effRocketRight = ef.GetComponent<EffRocketStart>();
		
		rotation = 0;
		force = Vector3.zero;
		// Lower caps than the player: climb speed 1.5, forward speed 0.5.
		forceLimits = new Vector3(0.005f, 1.5f, 0.5f);
		fireTimeout = 0;
		rocketTimeout = 0;
		
		// Starting at its own position puts the bot within 0.75 of its target, so the first
		// updateControl call picks a random waypoint at once.
		pointTarget = transform.position;
		isFire = false;
		isRocket = false;
		lastEnemyPosSetted = false;
		botState = HelicopterBotState.Find;
	}
	
	// Update is called once per frame
	void Update () {
		// The motion below runs in every state, so a dying bot keeps falling and spinning until it
		// hits a layer-4 object.
		switch(botState) {
		case HelicopterBotState.Find:
			updateControl();
			break;
			
		case HelicopterBotState.Attack:
			updateAttack();
			break;
			
		case HelicopterBotState.Death:
			updateDeath();
			break;
		}
		
		// Death's rotation axis of 5 is at least 1 and stays linear, giving 150 degrees per
		// second; a forward axis of 0.5 becomes 0.25.
		if(Mathf.Abs(axisForward) < 1)
			axisForward = axisForward*axisForward*Mathf.Sign(axisForward);
		if(Mathf.Abs(axisRotation) < 1)
			axisRotation = axisRotation*axisRotation*Mathf.Sign(axisRotation);
		
		force.x = 0.5f*axisHorizontal*Time.deltaTime;
		force.y += 0.75f*axisVertical*Time.deltaTime;
		force.z += 1.5f*axisForward*Time.deltaTime;
		rotation = 30*axisRotation*Time.deltaTime;
		force.y = force.y*(1 - 2*Time.deltaTime); // friction
		force.z = force.z*(1 - 0.5f*Time.deltaTime); // friction
		if(Mathf.Abs(force.y) > forceLimits.y)
			force.y = Mathf.Sign(force.y)*forceLimits.y;
		if(Mathf.Abs(force.z) > forceLimits.z)
			force.z = Mathf.Sign(force.z)*forceLimits.z;
		Vector3 move = new Vector3(force.x, force.y*Time.deltaTime, force.z*Time.deltaTime);
		transform.Translate(move);
		
		transform.Rotate(Vector3.up, rotation);
		
		// Only the body tilts; the bot drives no camera.
		body.localRotation = bodyRotation;
		modelRotationCurrent.z += (15*(force.z/forceLimits.z) - modelRotationCurrent.z) * 2*Time.deltaTime;
		modelRotationCurrent.x += (25*axisHorizontal - modelRotationCurrent.x) * 4*Time.deltaTime;
		modelRotationCurrent.y += (axisRotation - modelRotationCurrent.y) * 4*Time.deltaTime;
		bodyRotationCurrent.z += (15*(force.z/forceLimits.z) - bodyRotationCurrent.z) * 0.5f*Time.deltaTime;
		bodyRotationCurrent.x += (25*axisHorizontal - bodyRotationCurrent.x) * 1*Time.deltaTime;
		bodyRotationCurrent.y += (axisRotation - bodyRotationCurrent.y) * 1*Time.deltaTime;
		body.Rotate(Vector3.right, bodyRotationCurrent.z);
		body.Rotate(Vector3.forward, -bodyRotationCurrent.x);
		body.Rotate(Vector3.up, 10*bodyRotationCurrent.y);
		body.Rotate(Vector3.forward, -20*bodyRotationCurrent.y);
		
		// Weapons act only in Attack; if updateAttack broke off this frame, nothing fires.
		if(botState == HelicopterBotState.Attack) {
			fireTimeout += Time.deltaTime;
			if(fireTimeout >= 0.1f) {
				// control
				if(isFire && fireQueue < 3)
					fireQueue = 3;
			
				if(fireQueue > 0) {
					fireQueue -= 1;
					fireTimeout = 0;
				
					effFireLeft.Shoot();
					effFireRight.Shoot();
					GameObject bullet;
					if(fireLeft) {
						bullet = (GameObject)Instantiate(Resources.Load("Prefabs/bullet"));
						bullet.transform.position = effFireLeft.transform.position;
						// Aims from each muzzle at a point 0.1 below the enemy, whatever the bot's
						// facing.
						bullet.transform.forward = (enemy.position - Vector3.up*0.1f - effFireLeft.transform.position).normalized;
						bullet.rigidbody.velocity = ((enemy.position - Vector3.up*0.1f - effFireLeft.transform.position).normalized + Random.onUnitSphere*fireSpray)*10;
						bullet.GetComponent<BulletWeapon>().init(this, damageBullet);
						bullet.constantForce.force = Vector3.down*0.4f;
					}
					else {
						bullet = (GameObject)Instantiate(Resources.Load("Prefabs/bullet"));
						bullet.transform.position = effFireRight.transform.position;
						bullet.transform.forward = (enemy.position - Vector3.up*0.1f - effFireRight.transform.position).normalized;
						bullet.rigidbody.velocity = ((enemy.position - Vector3.up*0.1f - effFireRight.transform.position).normalized + Random.onUnitSphere*fireSpray)*10;
						bullet.GetComponent<BulletWeapon>().init(this, damageBullet);
						bullet.constantForce.force = Vector3.down*0.4f;
					}
					fireLeft = !fireLeft;
				}
			}
			
			rocketTimeout += Time.deltaTime;
			// Rockets fire at most every 2.5 s, alternating sides, aimed like the bullets.
			if(rocketTimeout >= 2.5f && isRocket)
			{
				rocketTimeout = 0;
				
				if(rocketLeft) {
					effRocketLeft.Shoot();
					GameObject rocket = (GameObject)Instantiate(Resources.Load("Prefabs/rocket_smoke"));
					rocket.transform.position = effRocketLeft.transform.position;
					rocket.transform.forward = (enemy.position - Vector3.up*0.1f - effRocketLeft.transform.position).normalized;
					rocket.rigidbody.velocity = (enemy.position - Vector3.up*0.1f - effRocketLeft.transform.position).normalized*6;
					rocket.GetComponent<RocketWeapon>().init(this, damageRocket);
				}
				else {
					effRocketRight.Shoot();
					GameObject rocket = (GameObject)Instantiate(Resources.Load("Prefabs/rocket_smoke"));
					rocket.transform.position = effRocketRight.transform.position;
					rocket.transform.forward = (enemy.position - Vector3.up*0.1f - effRocketRight.transform.position).normalized;
					rocket.rigidbody.velocity = (enemy.position - Vector3.up*0.1f - effRocketRight.transform.position).normalized*6;
					rocket.GetComponent<RocketWeapon>().init(this, damageRocket);
				}
				rocketLeft = !rocketLeft;
			}
		}
	}
	
	/// <summary>
	/// Steers toward the live enemy position, then breaks off to Find if the enemy is too far,
	/// behind or blocked.
	/// </summary>
	private void updateAttack() {
		pointTarget = enemy.position;
		
		Vector3 currentPos = transform.position;
		Vector3 forwardLocal = transform.forward.normalized;
		Vector3 rightLocal = transform.right.normalized;
		Vector3 targetVector = pointTarget - currentPos;
		
		if(pointTarget.y > currentPos.y)
		{
			axisVertical = 0.3f;
		}
		else
		{
			axisVertical = -0.3f;
		}

		// Dropping y makes both angles horizontal, in the range 0 to 180 degrees.
		forwardLocal.y = 0;
		rightLocal.y = 0;
		targetVector.y = 0;
		float forwardAngle = Vector3.Angle(forwardLocal, targetVector);
		float rightAngle = Vector3.Angle(rightLocal, targetVector);
		
		if((pointTarget - currentPos).magnitude > 3)
		{
			// Facing the enemy (0°) gives 0.5, side-on (90°) gives 0 and behind (180°) gives -0.5;
			// within 3 units (full 3D distance) the sign flips so the bot backs off.
			axisForward = (1f - forwardAngle/90)*0.5f;
		}
		else
		{
			axisForward = -(1f - forwardAngle/90)*0.5f;
		}
		
		// An angle to the right axis above 90 puts the target on the left, so the turn is
		// negative; 45° off gives a magnitude of 1.
		if(rightAngle > 90)
		{
			axisRotation = -4*forwardAngle/180;
		}
		else
		{
			axisRotation = 4*forwardAngle/180;
		}
		
		// The strafe direction comes from which side of the enemy the bot is on. Its size shrinks
		// as the facing error grows, with 0.3 at 0°.
		float rightHeliSideAngle = Vector3.Angle(enemy.right, -targetVector);
		if(rightHeliSideAngle > 90)
		{
			axisHorizontal = (1f - forwardAngle/90)*0.3f;
		}
		else
		{
			axisHorizontal = -(1f - forwardAngle/90)*0.3f;
		}
		
		//for check angle of forward
		
		float MaxMoveAngle = 170;
		
		//for check distance
		float MaxMoveDistance = 10.0f;
		
		Vector3 targetLocal= pointTarget - transform.position;
		
		// Breaks off beyond 10 units or when the target is more than 170° from forward.
		if (targetLocal.magnitude > MaxMoveDistance || Vector3.Angle(targetLocal, transform.forward) > MaxMoveAngle)
		{			
			if(lastEnemyPosSetted)
			{
				pointTarget = lastEnemyPos;
			}
			
			botState = HelicopterBotState.Find;
			
			isFire = false;
			isRocket = false;
		}
		
		//for check collide
		
		Vector3 fromFireObjectToEnemy = pointTarget - body.position;
		Ray TargetRay = new Ray(body.position, fromFireObjectToEnemy);
		// Any hit on the ray up to 0.5 short of the target (ray length at least 0.5) counts as
		// blocked; if the break-off above already ran, the ray aims at lastEnemyPos.
		if (Physics.Raycast(TargetRay, Mathf.Max(0.5f, fromFireObjectToEnemy.magnitude -0.5f)))
		{
			if(lastEnemyPosSetted)
			{
				pointTarget = lastEnemyPos;
			}
			
			botState = HelicopterBotState.Find;
			
			isFire = false;
			isRocket = false;
		}
		else
		{
			// The sight line is clear: the position is stored, and both weapons are armed only
			// within 15° of 3D facing.
			lastEnemyPos = pointTarget;
			lastEnemyPosSetted = true;
			
			forwardAngle = Vector3.Angle(transform.forward.normalized, ((Vector3)(pointTarget - transform.position)).normalized);
			if(forwardAngle < 15f) {
				isFire = true;
				isRocket = true;
			}
			else {
				isFire = false;
				isRocket = false;
			}
		}
			
	}

	private void updateControl() {
		// Within 0.75 of the waypoint counts as arrived and picks a new one.
		if((pointTarget - transform.position).magnitude < 0.75f) {
			updateTarget();
		}
		
		Vector3 currentPos = transform.position;
		Vector3 forwardLocal = transform.forward.normalized;
		Vector3 rightLocal = transform.right.normalized;
		Vector3 targetVector = pointTarget - currentPos;
		
		if(pointTarget.y > currentPos.y)
		{
			axisVertical = 0.3f;
		}
		else
		{
			axisVertical = -0.3f;
		}

		forwardLocal.y = 0;
		rightLocal.y = 0;
		targetVector.y = 0;
		float forwardAngle = Vector3.Angle(forwardLocal, targetVector);
		float rightAngle = Vector3.Angle(rightLocal, targetVector);
		
		// Unlike Attack, there is no reversing here, and the turn gain is 5 instead of 4.
		axisForward = (1f - forwardAngle/90)*0.5f;
		
		if(rightAngle > 90)
		{
			axisRotation = -5*forwardAngle/180;
		}
		else
		{
			axisRotation = 5*forwardAngle/180;
		}
		
		Vector3 toTargetVector = pointTarget - body.position;
		Ray ray = new Ray(body.position, toTargetVector);
		RaycastHit hit;
		// A layer-4 hit within 0.5 along the path picks a new waypoint.
		if (Physics.Raycast(ray, out hit, 0.5f)) {
			if(hit.transform.gameObject.layer == 4) {
				updateTarget();
			}
		}
		
		axisHorizontal = 0;
		float MaxMoveAngle = 90;
		
		float MaxMoveDistance = 5.0f;

		// The assignment reuses toTargetVector: an enemy within 5 units and less than 90° from
		// forward starts Attack.
		if ((toTargetVector = enemy.position - transform.position).magnitude < MaxMoveDistance && Vector3.Angle(toTargetVector, transform.forward) < MaxMoveAngle)
		{
			botState = HelicopterBotState.Attack;
		}
	}
	
	/// <summary>
	/// The vertical axis skips the squaring in Update, so force.y builds toward its clamp of -1.5
	/// while the bot spins.
	/// </summary>
	private void updateDeath() {
		axisForward = 0;
		axisHorizontal = 0;
		axisVertical = -1.5f;
		axisRotation = 5;
	}

	/// <summary>
	/// Draws random points in the box x from -2 to 10, z from -12 to 8 and y from 0.5 to 2. A point
	/// is rejected if a 0.3-radius sphere cast hits layer 4 within min(distance, 3).
	/// </summary>
	void updateTarget() {
		Vector3 toTargetVector;
		Ray ray;
		int i = 0;
		RaycastHit hit;
		bool success = false;
		do {
			pointTarget.x = Random.Range(-2f, 10f);
			pointTarget.z = Random.Range(-12f, 8f);
			pointTarget.y = Random.Range(0.5f, 2f);
			toTargetVector = pointTarget - body.position;
			ray = new Ray(body.position, toTargetVector);
			i += 1;
			// After 1000 draws it gives up and keeps the last point, which has not been checked.
			if(i > 1000) {
				break;
			}
			success = true;
			if(Physics.SphereCast(ray, 0.3f, out hit, Mathf.Min(toTargetVector.magnitude, 3)))
			{
				if(hit.transform.gameObject.layer == 4) {
					success = false;
				}
			}
		}while(!success);
		
	}
}
