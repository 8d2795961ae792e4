/*
 * Drives a player-controlled helicopter each frame from an on-screen joystick and device tilt, and
 * fires guns and rockets that alternate between left and right mounts. Start finds the model, body
 * and camera child transforms, records their rest rotations and a tilt baseline, and spawns effect
 * prefabs under four named mount points. Update runs only while EnableUserInput is true. It turns
 * a damped, clamped force into a local translation and yaw, then rebuilds the body and camera
 * rotations from their rest poses plus smoothed tilt angles. Firing is paced by two frame timers
 * and a three-shot burst queue.
 */
using UnityEngine;

public class HelicopterControl : PlayerGameObject
{
	/// <summary>
	/// When false, Update does nothing: no movement, no firing and no FPS display.
	/// </summary>
	public bool EnableUserInput { get; set; }
	
	/// <summary>
	/// Scale of the random unit-sphere offset added to a bullet's unit direction, so each shot
	/// deviates only slightly.
	/// </summary>
	private const float fireSpray = 0.005f;

	/// <summary>
	/// x is a per-frame strafe step that is recomputed each frame; y and z are velocities that
	/// accumulate and are damped and clamped in Update.
	/// </summary>
	private Vector3 force;
	private Vector3 forceLimits;
	private float rotation;
	private Transform model;
	public Transform body;
	private Transform cameraTransform;
	/// <summary>
	/// Rest local rotations from Start; Update restores them every frame before applying tilt, so
	/// Rotate calls never pile up across frames.
	/// </summary>
	private Quaternion bodyRotation;
	private Quaternion cameraRotation;
	/// <summary>
	/// Smoothed tilt angles: the camera set follows its target faster than the body set.
	/// </summary>
	private Vector3 modelRotationCurrent;
	private Vector3 bodyRotationCurrent;
	private EffRocketStart effRocketLeft;
	private EffRocketStart effRocketRight;
	private EffFire effFireLeft;
	private EffFire effFireRight;
	public Joystick joy;
	public GameButton btnFire;
	public GameButton btnRocket;
	public GUIHealth guiHealth;
	/// <summary>
	/// Accelerometer reading taken at Start and subtracted later, so the device's starting
	/// orientation counts as zero tilt.
	/// </summary>
	private Vector3 calibration;

	/// <summary>
	/// May run before Start, so cameraTransform is resolved lazily; it needs the child path
	/// model/cameraObject/camera with a Camera component.
	/// </summary>
	public void DisableCamera() {
		if (cameraTransform == null) {
			cameraTransform = transform.FindChild("model").FindChild("cameraObject");
		}

		cameraTransform.FindChild("camera").GetComponent<Camera>().enabled = false;
	}
	
	// Use this for initialization
	void Start () {
		EnableUserInput = true;

		init(100, 100, 0);
		initBullet(1, 1000, 1000);
		initRocket(20, 10, 10);
		calibration = Input.acceleration;
		guiHealth.text.text = ((int)health).ToString();
		model = transform.FindChild("model");
		body = model.FindChild("bodyObject");
		cameraTransform = model.FindChild("cameraObject");
		bodyRotation = body.localRotation;
		cameraRotation = cameraTransform.localRotation;
		modelRotationCurrent = Vector3.zero;
		bodyRotationCurrent = Vector3.zero;

		// create effects
		Transform trans = body.FindChild("body").FindChild("fire_left");
		// Each effect instance is parented to its mount and zeroed so it sits exactly on it; the
		// kept component gives both the Shoot call and the bullet spawn pose.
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
		forceLimits = new Vector3(0.01f, 2.5f, 2);
		fireTimeout = 0;
		rocketTimeout = 0;
	}

	/// <summary>
	/// Shots left in the current burst; refilled to 3 whenever fire is held at a firing tick.
	/// </summary>
	private int fireQueue;
	private bool fireLeft;
	private float fireTimeout;
	private float rocketTimeout;
	private bool rocketLeft;
	
	// Update is called once per frame
	void Update () {
		if(EnableUserInput)
		{
			ShowFps();
		
			float ax = joy.position.x;
			float az = joy.position.y;
			// Tilt is measured against calibration: x tilt drives forward thrust and y tilt drives
			// yaw.
			float ar = (Input.acceleration - calibration).x*2;
			float ad = -(Input.acceleration - calibration).y*2.5f;
		
			// Below magnitude 1 the input is squared with its sign kept, softening small tilts
			// (0.5 gives 0.25, -0.2 gives -0.04); larger values stay linear.
			if(Mathf.Abs(ar) < 1)
				ar = ar*ar*Mathf.Sign(ar);
			if(Mathf.Abs(ad) < 1)
				ad = ad*ad*Mathf.Sign(ad);
		
			force.x = 0.5f*ax*Time.deltaTime;
			force.y += 0.75f*az*Time.deltaTime;
			force.z += 1.5f*ar*Time.deltaTime;
			rotation = 30*ad*Time.deltaTime;
			// Damping runs before the clamp; at 60 fps y keeps about 0.967 and z about 0.992 of
			// its value each frame.
			force.y = force.y*(1 - 2*Time.deltaTime); // friction
			force.z = force.z*(1 - 0.5f*Time.deltaTime); // friction
			if(Mathf.Abs(force.y) > forceLimits.y)
				force.y = Mathf.Sign(force.y)*forceLimits.y;
			if(Mathf.Abs(force.z) > forceLimits.z)
				force.z = Mathf.Sign(force.z)*forceLimits.z;
			// y and z are velocities, so they are scaled by deltaTime here; x already was.
			// Translate moves in local space.
			Vector3 move = new Vector3(force.x, force.y*Time.deltaTime, force.z*Time.deltaTime);
			transform.Translate(move);
		
			// At ad = 1 this yaws 30 degrees per second.
			transform.Rotate(Vector3.up, rotation);
		
			body.localRotation = bodyRotation;
			cameraTransform.localRotation = cameraRotation;
			// Each frame closes 2*dt of the gap to the target; the target roll is 15 degrees at
			// full forward speed, e.g. force.z = 1 gives 7.5.
			modelRotationCurrent.z += (15*(force.z/forceLimits.z) - modelRotationCurrent.z) * 2*Time.deltaTime;
			modelRotationCurrent.x += (25*ax - modelRotationCurrent.x) * 4*Time.deltaTime;
			modelRotationCurrent.y += (ad - modelRotationCurrent.y) * 4*Time.deltaTime;
			bodyRotationCurrent.z += (15*(force.z/forceLimits.z) - bodyRotationCurrent.z) * 0.75f*Time.deltaTime;
			bodyRotationCurrent.x += (25*ax - bodyRotationCurrent.x) * 1.5f*Time.deltaTime;
			bodyRotationCurrent.y += (ad - bodyRotationCurrent.y) * 1.5f*Time.deltaTime;
			// Each Rotate is relative to the previous result, so the order of these calls changes
			// the final pose.
			body.Rotate(Vector3.right, bodyRotationCurrent.z);
			body.Rotate(Vector3.forward, -bodyRotationCurrent.x);
			body.Rotate(Vector3.up, 10*bodyRotationCurrent.y);
			body.Rotate(Vector3.forward, -20*bodyRotationCurrent.y);
			cameraTransform.Rotate(Vector3.right, modelRotationCurrent.z);
			cameraTransform.Rotate(Vector3.forward, -modelRotationCurrent.x);
			cameraTransform.Rotate(Vector3.up, -10*modelRotationCurrent.y);
			cameraTransform.Rotate(Vector3.forward, -20*modelRotationCurrent.y);
		
			// The timer keeps growing while idle, so the first shot after a pause fires at once;
			// within a burst shots are at least 0.05 s apart.
			fireTimeout += Time.deltaTime;
			if(fireTimeout >= 0.05f) {
				// control
				if(btnFire.isTouch && fireQueue < 3)
					fireQueue = 3;
				if(Application.isEditor && Input.GetAxis("Fire1") > 0 && fireQueue < 3)
					fireQueue = 3;
			
				if(fireQueue > 0) {
					fireQueue -= 1;
					fireTimeout = 0;
				
					// Both muzzle flashes play, but the bullet comes from one side, chosen by
					// fireLeft.
					effFireLeft.Shoot();
					effFireRight.Shoot();
					GameObject bullet = (GameObject)Instantiate(Resources.Load("Prefabs/eff bullet"));
					if(fireLeft) {
						bullet.transform.position = effFireLeft.transform.position;
						bullet.transform.forward = effFireLeft.transform.forward;
						// A unit direction plus an offset of at most 0.005, times 10, gives a
						// speed of about 10.
						bullet.rigidbody.velocity = (effFireLeft.transform.forward + Random.onUnitSphere*fireSpray)*10;
					}
					else {
						bullet.transform.position = effFireRight.transform.position;
						bullet.transform.forward = effFireRight.transform.forward;
						bullet.rigidbody.velocity = (effFireRight.transform.forward + Random.onUnitSphere*fireSpray)*10;
					}
					bullet.GetComponent<BulletWeapon>().init(this, damageBullet);
					// Needs Rigidbody and ConstantForce on the prefab; this adds a steady downward
					// pull.
					bullet.constantForce.force = Vector3.down*0.4f;
					fireLeft = !fireLeft;
				}
			}
			
			rocketTimeout += Time.deltaTime;
			// Rockets fire only while the button is held, at most every 0.5 s, alternating sides,
			// and launch along the mount's right axis at speed 6.
			if(rocketTimeout >= 0.5f && btnRocket.isTouch)
			{
				rocketTimeout = 0;
				
				if(rocketLeft) {
					effRocketLeft.Shoot();
					GameObject rocket = (GameObject)Instantiate(Resources.Load("Prefabs/eff rocket"));
					rocket.transform.position = effRocketLeft.transform.position;
					rocket.transform.forward = effRocketLeft.transform.right;
					rocket.rigidbody.velocity = effRocketLeft.transform.right*6;
					rocket.GetComponent<RocketWeapon>().init(this, damageRocket);
				}
				else {
					effRocketRight.Shoot();
					GameObject rocket = (GameObject)Instantiate(Resources.Load("Prefabs/eff rocket"));
					rocket.transform.position = effRocketRight.transform.position;
					rocket.transform.forward = effRocketRight.transform.right;
					rocket.rigidbody.velocity = effRocketRight.transform.right*6;
					rocket.GetComponent<RocketWeapon>().init(this, damageRocket);
				}
				rocketLeft = !rocketLeft;
			}
		}
	}
	
	float fpsTimer;
	void ShowFps()
	{
		// fpsTimer starts at 0, so the first call writes at once. After that it writes every 0.5
		// s, truncated: smoothDeltaTime 0.016 shows 62.
		fpsTimer -= Time.deltaTime;
		
		if(fpsTimer < 0)
		{
			fpsTimer = 0.5f;
			guiHealth.text.text = ((int)(1.0f / Time.smoothDeltaTime)).ToString();
		}
	}
	

	void OnGUI() {
	}

	/// <summary>
	/// When health reaches zero or below, the whole helicopter GameObject is destroyed.
	/// </summary>
	public override void makeDamage(float damage, PlayerGameObject owner) {
		health -= damage;

		if(health <= 0) {
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// The GameObject of any collider entering the trigger is destroyed.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		Destroy(other.gameObject);
	}
}
