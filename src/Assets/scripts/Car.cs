using UnityEngine;

[System.Serializable]
public class Car : MonoBehaviour
{
	//Public///////////////////////////////
	
	public bool		Enabled = true;					//will not update if false
	
	public bool		PlayerCar;						//check/insert this script is for player
	public GameControl	GCtrl;

	public float	throttle			= 0f;		// The car's throttle. Used for cars
    public float    real_throttle       = 0f;        // final answer  set it
	public float 	steer				= 0f;		// The car's turning. Used for cars
	public bool 	handbrake			= false;	// The car's handbrake status
	public bool		stop				= true;		// The car's desire to reverse
	public bool		reset 				= false;	// For resetting the car after flipping it.
	
	public int		Drivetype			= 0;		// Type of drive 0 = RWD, 1 = FWD, 2 = AWD (experimental)
	
	public float	TopSpeed			= 20f;		// The fastest the car can go
	public float	Acceleration		= 400f;		// How quickly the car accelerates
	
	public float	SpeedMultiply		= 1f;		// Overall speed threshold multiply
	public float	BrakeTorque			= 100;		// Value for Braking
	public float	TireFriction		= 1f;		// The friction/grip of the tires
	public float	wheelRadius 		= 0.4f;		// Radius of the Tire
	public float	suspensionRange 	= 0.1f;		// Range of Suspension
	public float	suspensionLower 	= 0.05f;	// Lower value for adjusting Wheel center
	public float	suspensionDamper	= 50;		// Amount of Damper
	public float	suspensionSpringFront = 18500;	// Strength of Spring Front
	public float	suspensionSpringRear = 9000;	// Strength of Spring Rear
	public float	maxsteer			= 30;		// Maximum Steering angle

	public Vector3	relativeVelocity	= new Vector3(0,0,0);		// The RELATIVE velocity of the car
	public Vector3	rigidbody_pos		= new Vector3(0,0,0);		// used to assist car sound when in MP
	public Vector3	rigidbody_vel		= new Vector3(0,0,0);		// used to assist car sound when in MP
	public int		kmh						= 0;		// The car's speed in KM/H. (int);
	
	public Vector3	dragMultiplier		= new Vector3(2f, 5f, 1f);	// Variables for Drag based on speed of car.
	public Transform centerOfMass;						// Center Of Mass Object to adjust
	
	public Transform[] frontWheels;						// Wheel Transforms.
	public Transform[] rearWheels;
	private Wheel[] wheels;
	public Transform brakelight;
	public Transform carbody;
	private WheelFrictionCurve	wfc;					// Used in to modify front/rear/sideways friction.
	private bool	reverse				= false;		// If true then reverse gears
	private float	currentsteer		= 0f;			// used to lerp the steering angle.
	private float	torq;								// Used to determine torque for wheels
	public bool		airborne			= false;		// will be true if no wheel is grounded
	private float	avgrpm;								// for sound only
	private float	avgslipS;							// for sound only
	private float	avgvelo;							// for sound only
	public int		surf_i					= 0;		// last surface we drove on
	
	//SOUNDS/VFX///////////////////////////
	private float	pitch				= 0.3f;		// Engine initial pitch.
	private float	resetTime			= 5;		// Time before flipped car will reset
	private float	resetTimer			= 0;		// since flipped time
    public AudioClip LowEngineClip;				// Engine Sound (Load)
    public float LVolume = 1.0f;						// Engine Sound1 volume
    public float LPitch = 2.0f;							// Engine Sound1 pitch
    private AudioSource LAudio;					// AudioSource that hold low engine sound

    public AudioClip HighEngineClip;				// Engine Sound (High)
    public float HVolume = 1.0f;						// Engine Sound1 volume
    public float HPitch = 0.7f;							// Engine Sound1 pitch
    private AudioSource HAudio;					// AudioSorce that hold high engine sound

    public AudioClip CrashClip;					// Sound Clip when collide
    private AudioSource CAudio;					// AudioSource that hold crash sound

    public float SVolume = 1f;					// Volume of sound when drift
    private AudioSource SAudio;					// AudioSource that hold 'S' sound

    public float GVolume = 1f;					// Volume of sound when run on ground
    private AudioSource GAudio;					// AudioSource that hold 'G' sound
    public ParticleSystem pDust;				// play when on dusty road
    public ParticleSystem pSmoke;				// play when drift

    // cam
    public Vector3	HoodCam				= Vector3.up;	// cam location when hood
	public Vector3	ThirdCam			= new Vector3(0, 1.2f, 5);	// cam location when third

	public bool		shadow_show			= false;		// shadow show or not. used in CarShadow
	public virtual void Awake()
    {
        if (!Enabled) { return; }
    }

    // Use this for initialization
    public virtual void 	Start()
    {
        if (!Enabled) { return; }

        // Requires child objects named "dust" and "smoke".
        pDust = (ParticleSystem)transform.Find("dust").GetComponent(typeof(ParticleSystem));
        pSmoke = (ParticleSystem)transform.Find("smoke").GetComponent(typeof(ParticleSystem));

        pDust.renderer.material.mainTexture = GCtrl.mytrack.DustTex;
        pDust.enableEmission = false;
        pSmoke.enableEmission = false;

        SetupWheelColliders();
        SetupCenterOfMass();

        HAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        HAudio.rolloffMode = AudioRolloffMode.Linear;
        HAudio.maxDistance = 60;
        HAudio.loop = true;
        HAudio.playOnAwake = false;
        HAudio.clip = HighEngineClip;
        HAudio.volume = 0;
        HAudio.Play();

        // LAudio, CAudio, SAudio and GAudio exist only on the player car, so every use of them is
        // guarded by PlayerCar.
        if (PlayerCar)
        {
            CAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
            CAudio.rolloffMode = AudioRolloffMode.Linear;
            CAudio.maxDistance = 60;
            CAudio.loop = false;
            CAudio.playOnAwake = false;
            CAudio.clip = CrashClip;
            CAudio.volume = 0;

            LAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
            LAudio.rolloffMode = AudioRolloffMode.Linear;
            LAudio.maxDistance = 60;
            LAudio.loop = true;
            LAudio.playOnAwake = false;
            LAudio.clip = LowEngineClip;
            LAudio.volume = 0;

            SAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
            SAudio.rolloffMode = AudioRolloffMode.Linear;
            SAudio.maxDistance = 60;
            SAudio.loop = true;
            SAudio.playOnAwake = false;
            SAudio.clip = GCtrl.Surf[0].S;
            SAudio.volume = 0;

            GAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
            GAudio.rolloffMode = AudioRolloffMode.Linear;
            GAudio.maxDistance = 60;
            GAudio.loop = true;
            GAudio.playOnAwake = false;
            GAudio.clip = GCtrl.Surf[0].G;
            GAudio.volume = 0;

            LAudio.Play();
            SAudio.Play();
            GAudio.Play();

            pDust.Play(true);
            pSmoke.Play(true);
        }
        else
        {
            pDust.Stop(true);
            pSmoke.Stop(true);
        }
        return;
    }
	
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		float		volume;
		
		// Only the player car has CAudio, so other cars must return here.
		if ((!PlayerCar) || (collision.contacts.Length == 0)) { return; }
		
		// Impact speed along the contact normal times 0.2. Hits slower than 0.5 m/s make no sound.
		volume = (Vector3.Dot(collision.contacts[0].normal, collision.relativeVelocity) * 0.2f);
		if (volume <= 0.1f) { return; }
		
		// A crash sound is never restarted while one is still playing.
		if (CAudio.isPlaying) { return; }

        CAudio.volume = volume * GCtrl.volume_sfx;
		CAudio.Play();
	}

	// Update is called once per frame
	public virtual void 	Update ()
    {
        if (!Enabled) { return; }

        // The isPlaying checks make the pause and resume happen once, when GameState enters or
        // leaves 10.
        if ((GCtrl.GameState == 10) && (HAudio.isPlaying))
        {
            HAudio.Pause();
            if (PlayerCar)
            {
                LAudio.Pause();
                SAudio.Pause();
                GAudio.Pause();
            }
        }
        else if ((GCtrl.GameState != 10) && (!HAudio.isPlaying))
        {
            HAudio.Play();
            if (PlayerCar)
            {
                LAudio.Play();
                SAudio.Play();
                GAudio.Play();
            }
        }

        // On the first frame rigidbody_pos is still zero, so this velocity is measured from the
        // world origin.
        rigidbody_vel = (transform.position - rigidbody_pos) / Time.deltaTime;
        rigidbody_pos = transform.position;

        Check_If_Car_Is_Flipped();
	}

	public virtual void 	FixedUpdate ()
    {
        if (!Enabled) { return; }

		//velocity relative to the car
		relativeVelocity = transform.InverseTransformDirection(rigidbody.velocity);

        // Converts m/s to km/h using all three velocity axes. For example, 10 m/s gives 36.
        kmh = (int)(relativeVelocity.magnitude * 3.6f);

		//setup wheels
		UpdateWheel(relativeVelocity);
		
		//applies air resistance
		UpdateDrag(relativeVelocity);
		
		ApplyThrottle(relativeVelocity);
		
        ApplySteering(relativeVelocity);

        //Anti Rollbars
        rigidbody.AddTorque(-Vector3.Project(rigidbody.angularVelocity, transform.up) * rigidbody.mass * 0.2f * (30 - Mathf.Abs(steer)));

		UpdateSound(relativeVelocity);

		if (PlayerCar)
		{
			if (surf_i == 1)
			{
				if (avgslipS > 8) { pSmoke.enableEmission = true; }
				else { pSmoke.enableEmission = false; }
				pDust.enableEmission = false;
			}
			else if ((surf_i == 2) || (surf_i == 3))
			{
				// Dust shows only while grounded on dirt or grass. Smoke shows only on tarmac with
				// average side slip above 8.
				pDust.enableEmission = !airborne;
				pSmoke.enableEmission = false;
			}
			else
			{
				pDust.enableEmission = false;
				pSmoke.enableEmission = false;
			}
		}
		return;
	}

	public virtual void 	SetupWheelColliders ()
	{
		int			index				= 0;
        foreach (Transform v in frontWheels)
        {
			wheels[index] = SetupWheel(v, true);
			Vector3 center = wheels[index].collider.center;
			center.y = suspensionLower;
			wheels[index].collider.center = center;
            index += 1;
        }
		foreach (Transform v in rearWheels)
        {
			wheels[index] = SetupWheel(v, false);
			Vector3 center = wheels[index].collider.center;
			center.y = suspensionLower;
			wheels[index].collider.center = center;
            index += 1;
        }	
	}
	
	public virtual void 	SetupWheelFrictionCurve ()
	{
		//set the extremumSlip,Value and asymptoteSlip,Value of wheel friction.
		wfc = new WheelFrictionCurve();
		
		wfc.extremumSlip = 1;
		wfc.extremumValue = 4000;
		wfc.asymptoteSlip = 2;
		wfc.asymptoteValue = 4000;
		wfc.stiffness = 1;
	}
	
	//sets up wheels.
	public virtual Wheel 	SetupWheel(Transform wheelTransform, bool isFrontWheel)
	{
		
		//Adding a WheelCollider to wheels.
		GameObject 		wheel			= new GameObject(wheelTransform.name + " Collider"); //Create a collider (sphere)
		wheel.transform.position		= wheelTransform.position; //Place it as the wheel it belongs to
		wheel.transform.parent			= this.transform; //We want the collider to be child of the car object, for organizational purposes. And we want it to be able to turn with the car.
		wheel.transform.rotation		= wheelTransform.rotation; //And just like the wheel object,we want our new collider to start with the same rotation the wheel has.

//This little peace of code is to avoid having a wheelcollider inside the actual wheel. They force the tyres to go off center mesh for some reason.
		if (wheel.transform.localPosition.x < 0)
		{
			Vector3 lp = wheel.transform.localPosition;
			lp.x -= 0.1f;
			wheel.transform.localPosition = lp;
		}
		else if (wheel.transform.localPosition.x > 0)
		{
			Vector3 lp = wheel.transform.localPosition;
			lp.x += 0.1f;
			wheel.transform.localPosition = lp;
		}
// End off peice of code		
	
		//Adding the wheel component
		WheelCollider			wheel_col		= (WheelCollider)wheel.AddComponent(typeof(WheelCollider));
		
		//adds suspension range.
		wheel_col.suspensionDistance = suspensionRange;
		
		//adds suspension spring.
		JointSpring jsret = wheel_col.suspensionSpring;
		if (isFrontWheel)
			jsret.spring = suspensionSpringFront;
		else
			jsret.spring = suspensionSpringRear;

		jsret.damper = suspensionDamper;
		wheel_col.suspensionSpring = jsret;
		
		//set up the Wheel Class
		Wheel w = new Wheel();
		w.collider = wheel_col;

		SetupWheelFrictionCurve();
		
		//adds the wheelFrictionCurve.
		wheel_col.sidewaysFriction = wfc;
		wheel_col.forwardFriction = wfc;
		
		w.brakeGraphic = wheelTransform;
		// GetComponentsInChildren includes the wheel's own transform at index 0, so the wheel
		// needs at least one child.
		w.tireGraphic = (Transform)wheelTransform.GetComponentsInChildren(typeof(Transform))[1]; //quite messy getting wheelgraphic
		w.collider.radius = wheelRadius;
		//Which wheels can be turned, and which wheels get Drive
		//Sidenote: You can have both steering wheels and drive wheels on the same wheel.
		if (isFrontWheel)
		{
			w.steerWheel = true;
			// Drivetype 0 drives only the rear wheels, 1 only the front wheels, and any other
			// value all four.
			if (Drivetype == 0)
				w.driveWheel = false;
			else
				w.driveWheel = true;
		}
		else
		{
			if (Drivetype == 1)
				w.driveWheel = false;
			else
				w.driveWheel = true;
		}
		
		return w;
	}

	public virtual void 	SetupCenterOfMass ()
	{
		//updates the center of mass
		//a small bug, but I couldn't find a good fix to make it better. 
		//center of mass can be lifted too high up if it is more than halfway to the max top suspension position.
		if (centerOfMass != null)
		{
			Vector3 com = centerOfMass.localPosition;
			// Raises the marker by 0.05 on each call; only Start calls this.
			com.y = centerOfMass.localPosition.y + 0.05f;
			centerOfMass.localPosition = com;
		
			rigidbody.centerOfMass = centerOfMass.localPosition;
		}
	}
	
	public virtual void 	Check_If_Car_Is_Flipped()
	{
		//Checks if the car is flipped or not, if it is flipped. Try to flip it over with FlipCar();
		if ((transform.localEulerAngles.z <= 80) || (transform.localEulerAngles.z >= 280))
		{
			resetTimer = 0;
		}
		else
		{
			resetTimer += Time.deltaTime;
		}
		
		if (resetTimer > resetTime) { FlipCar(); }
	}
	
	public virtual void 	FlipCar()
	{
		//rights the car and lifts it a little.
		transform.rotation = Quaternion.LookRotation(transform.forward);
        transform.position += Vector3.up * 0.5f;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;

        resetTimer = 0;
	}
	
	public virtual void 	UpdateWheel(Vector3 relativeVelocity)
	{
		float		avggroundforce		= 0;			// For airborne check.
		//setup wheels. From top to bottom.
		foreach(Wheel myWheel in wheels)
		{
			WheelCollider 	wheelCollider		= myWheel.collider;
			WheelHit 		wheelHit			= new WheelHit();
			
			//adds grounded,groundforce,slip of F/S,for each individual tires.
			if (wheelCollider.GetGroundHit(out wheelHit))
			{
				if (wheelHit.collider.sharedMaterial.name == "Tarmac")
					myWheel.surf = 1;
				else if (wheelHit.collider.sharedMaterial.name == "Dirt")
					myWheel.surf = 2;
				else if (wheelHit.collider.sharedMaterial.name == "Grass")
					myWheel.surf = 3;
				else
					myWheel.surf = 0;
				myWheel.groundforce		= wheelHit.force;
				myWheel.slipF			= Mathf.Abs(wheelHit.forwardSlip);
				myWheel.slipS			= Mathf.Abs(wheelHit.sidewaysSlip);
				myWheel.susPosition		= suspensionLower - myWheel.collider.radius - wheelCollider.transform.InverseTransformPoint(wheelHit.point).y;
			}
			else
			{
				myWheel.groundforce		= 0;
				myWheel.slipF			= 0;
				myWheel.slipS			= 0;
				// With no ground hit the wheel counts as fully extended, so it gets the normal
				// spring below.
				myWheel.susPosition		= suspensionRange;
			}
			
			// The spring becomes 2.5 times stiffer once the suspension is compressed past half its
			// range. For example, front 18500 becomes 46250.
			if (myWheel.susPosition < (suspensionRange * 0.5f))
			{
				if (myWheel.steerWheel)
				{
					JointSpring jsret = myWheel.collider.suspensionSpring;
					jsret.spring = suspensionSpringFront * 2.5f;
					myWheel.collider.suspensionSpring = jsret;
				}
				else
				{
					JointSpring jsret = myWheel.collider.suspensionSpring;
					jsret.spring = suspensionSpringRear * 2.5f;
					myWheel.collider.suspensionSpring = jsret;
				}				
			}
			else
			{
				if (myWheel.steerWheel)
				{
					JointSpring jsret = myWheel.collider.suspensionSpring;
					jsret.spring = suspensionSpringFront;
					myWheel.collider.suspensionSpring = jsret;
				}
				else
				{
					JointSpring jsret = myWheel.collider.suspensionSpring;
					jsret.spring = suspensionSpringRear;
					myWheel.collider.suspensionSpring = jsret;
				}				
			}
			
			//displays brake_graphic based on location of suspensionposition.
			myWheel.brakeGraphic.localPosition = new Vector3(0, suspensionLower - myWheel.susPosition, 0);
			
			//displays and rotates the steer_graphic,base on the steer angle.
			//gets localeulerangle and adjust them accordingly.
			if (myWheel.steerWheel)
			{
				Vector3 rt = myWheel.brakeGraphic.parent.localEulerAngles;
				rt.y = myWheel.collider.steerAngle;
				myWheel.brakeGraphic.parent.localEulerAngles = rt; 
			}
			
			//rotates the tire over x-axis depending on wheel RPM. Visual Only Purposes.
			myWheel.tireGraphic.Rotate(Vector3.right * myWheel.collider.rpm / 60 * Time.fixedDeltaTime * 360);
			
			avggroundforce		= avggroundforce + myWheel.groundforce;
		}
		
		avggroundforce		= avggroundforce / 4;
		
		//airbrone check
		if (avggroundforce == 0)
			airborne = true;
		else
			airborne	= false;

		
		// The surface changes only when all four wheels agree on a new one, so one wheel on grass
		// does not swap the clips. Restarting the clips is needed after changing them.
		if ((wheels[0].surf == wheels[1].surf) && (wheels[0].surf == wheels[2].surf) && (wheels[0].surf == wheels[3].surf) && (surf_i != wheels[0].surf))
		{
			surf_i = wheels[0].surf;
			if (PlayerCar)
			{
				SAudio.clip = GCtrl.Surf[surf_i].S;
				GAudio.clip = GCtrl.Surf[surf_i].G;
				SAudio.Play();
				GAudio.Play();
			}
		}

		//sets wheel friction based on speed.
		//stiffness being the change in wfc.stiffness.
		foreach(Wheel myWheel in wheels)
		{
			//wheel is otherworldly
			if (myWheel.groundforce == 0)
			{
				// WheelFrictionCurve is a struct, so each assignment copies wfc. Reusing the one
				// field for every wheel does not leak values between wheels.
				wfc.stiffness = 0f;
				myWheel.collider.sidewaysFriction = wfc;
				myWheel.collider.forwardFriction = wfc;
			}
			else
			{
				//Adjust for SpeedStart...
				float ratio = Mathf.Clamp((1 - (((relativeVelocity.magnitude - GCtrl.Surf[myWheel.surf].SpeedStart) / (GCtrl.Surf[myWheel.surf].SpeedEnd - GCtrl.Surf[myWheel.surf].SpeedStart)) * (1 - GCtrl.Surf[myWheel.surf].SpeedValue))), GCtrl.Surf[myWheel.surf].SpeedValue, 1.0f);

				// avggroundforce cannot be zero here, because this branch is reached only for a
				// wheel with nonzero groundforce. Wheels carrying between half and 1.2 times the
				// average load scale grip to match; values outside that range are clamped.
				ratio = ratio * TireFriction * Mathf.Clamp(myWheel.groundforce / avggroundforce, 0.5f, 1.2f);
				
				if (!handbrake)
				{
					// Same falloff over slip: at SlipStart or below the factor is 1, and at
					// SlipEnd or above it is SlipValue.
					wfc.stiffness = GCtrl.Surf[myWheel.surf].MultiplyS * ratio * Mathf.Clamp((1 - (((myWheel.slipS - GCtrl.Surf[myWheel.surf].SlipStart) / (GCtrl.Surf[myWheel.surf].SlipEnd - GCtrl.Surf[myWheel.surf].SlipStart)) * (1 - GCtrl.Surf[myWheel.surf].SlipValue))), GCtrl.Surf[myWheel.surf].SlipValue, 1.0f);
					myWheel.collider.sidewaysFriction = wfc;
					
					wfc.stiffness = GCtrl.Surf[myWheel.surf].MultiplyF * ratio * Mathf.Clamp((1 - (((myWheel.slipF - GCtrl.Surf[myWheel.surf].SlipStart) / (GCtrl.Surf[myWheel.surf].SlipEnd - GCtrl.Surf[myWheel.surf].SlipStart)) * (1 - GCtrl.Surf[myWheel.surf].SlipValue))), GCtrl.Surf[myWheel.surf].SlipValue, 1.0f);
					myWheel.collider.forwardFriction = wfc;
				}
				else
				{
					// With the handbrake on, both directions use the mean of MultiplyF and
					// MultiplyS instead of their own multiplier.
					wfc.stiffness = 0.5f * (GCtrl.Surf[myWheel.surf].MultiplyF + GCtrl.Surf[myWheel.surf].MultiplyS) * ratio * Mathf.Clamp((1 - (((myWheel.slipS - GCtrl.Surf[myWheel.surf].SlipStart) / (GCtrl.Surf[myWheel.surf].SlipEnd - GCtrl.Surf[myWheel.surf].SlipStart)) * (1 - GCtrl.Surf[myWheel.surf].SlipValue))), GCtrl.Surf[myWheel.surf].SlipValue, 1.0f);
					myWheel.collider.sidewaysFriction = wfc;
					
					wfc.stiffness = 0.5f * (GCtrl.Surf[myWheel.surf].MultiplyF + GCtrl.Surf[myWheel.surf].MultiplyS) * ratio * Mathf.Clamp((1 - (((myWheel.slipF - GCtrl.Surf[myWheel.surf].SlipStart) / (GCtrl.Surf[myWheel.surf].SlipEnd - GCtrl.Surf[myWheel.surf].SlipStart)) * (1 - GCtrl.Surf[myWheel.surf].SlipValue))), GCtrl.Surf[myWheel.surf].SlipValue, 1.0f);
					myWheel.collider.forwardFriction = wfc;
				}

				// Surface drag pushes against the car's velocity at the ground point under each
				// grounded wheel.
				rigidbody.AddForceAtPosition(-rigidbody.velocity * GCtrl.Surf[myWheel.surf].Brake, myWheel.brakeGraphic.position - (Vector3.up * wheelRadius));
			}
			
		}
	}

    public virtual void UpdateDrag(Vector3 relativeVelocity)
    {
        // Air resistance. This is to prevent the car from bouncing on big hills.
        rigidbody.AddForce((0.3f * transform.forward + transform.up) * relativeVelocity.magnitude * -100);
    }

	public virtual void 	UpdateSound(Vector3 relativeVelocity)
	{
		int			cnt 			= 0;

		avgrpm = 0;
		avgslipS = 0;
		avgvelo = 0;
		
		foreach(Wheel myWheel in wheels)
		{
			avgrpm			= avgrpm + myWheel.collider.rpm;
			avgslipS		= avgslipS + myWheel.slipS;
		}
		
		avgrpm		= Mathf.Abs(avgrpm * 0.25f);
		
		// Scales the rpm down by 0.6 up to five times while it is above 180. For example, 1000 →
		// 600 → 360 → 216 → 129.6.
		for (cnt = 0; cnt < 5; cnt++)
		{
			if (avgrpm > 180)
				avgrpm		= avgrpm * 0.6f;
		}

		avgslipS		= Mathf.Abs(avgslipS * 0.25f);
		
		//Calculates the engine sounds of the car. based on RPM and Acceleration.
		pitch = pitch + 0.2f * (Mathf.Clamp(((avgrpm / 100) + (torq / Acceleration / TopSpeed * 4)), 0.3f, 2.0f) - pitch);

		HAudio.pitch = HPitch * pitch;
		// Volume is 0 at pitch 0.4 or below and reaches 1 at pitch 0.8.
		HAudio.volume = Mathf.Clamp((pitch - 0.4f) * 2.5f, 0, 1);
		
		if (PlayerCar)
		{
			LAudio.pitch = LPitch * pitch;
			LAudio.volume = 1 - HAudio.volume;
			LAudio.volume = LAudio.volume * (LVolume * GCtrl.volume_sfx);
			SAudio.volume = SVolume * GCtrl.volume_sfx * Mathf.Clamp((avgslipS / 10) + ((torq / Acceleration) * 0.3f) - 0.3f, 0, 1);
			GAudio.volume = GVolume * GCtrl.volume_sfx * Mathf.Clamp(relativeVelocity.magnitude / 10, 0 , 1);
		}

		HAudio.volume = HAudio.volume * (HVolume * GCtrl.volume_sfx);
	}
	public virtual void 	ApplyThrottle(Vector3 relativeVelocity)
	{
		// Moves 20% of the remaining gap toward throttle on each physics step.
		real_throttle = real_throttle + 0.2f * (throttle - real_throttle); // hack code. make acceleration a bit smooth

		// calcualtes the torque based on how far the velocity is from topspeed.
		torq		= Mathf.Clamp((TopSpeed - Mathf.Abs(relativeVelocity.z)) * Acceleration / TopSpeed * 3, Acceleration * 0.4f, Acceleration);


		//adds the torque to differential or the wheelcollider. and allocates brake and reverse braking
		foreach(Wheel myWheel in wheels)
		{
            if (real_throttle > 0)  //pressed throttle
            {
                // The base brake torque is 10 whenever throttle is applied. The handbrake branch
                // below overrides it.
                myWheel.collider.brakeTorque = 10;
                if (myWheel.driveWheel)
                    myWheel.collider.motorTorque = real_throttle * torq;
                else
                    myWheel.collider.motorTorque = 0;
            }
			else
				myWheel.collider.motorTorque = 0;
			
			if (handbrake)
			{
				if ((rigidbody.velocity.magnitude < 0.5f) && (!stop))
				{
					reverse = true;
				}
				
				if (reverse)
				{
					if (myWheel.driveWheel)
						myWheel.collider.motorTorque = -0.5f * torq;
					else
						myWheel.collider.motorTorque = 0;
					myWheel.collider.brakeTorque = 10;
					if (brakelight != null)	((MeshRenderer)brakelight.GetComponent(typeof(MeshRenderer))).enabled = false;
				}
				else
				{
					myWheel.collider.motorTorque = 0;
					myWheel.collider.brakeTorque = BrakeTorque + 10;
					// Zeroing torq here also lowers the engine pitch, because UpdateSound runs
					// after this in FixedUpdate.
					torq = 0;
					if (brakelight != null)
						if (shadow_show)
							((MeshRenderer)brakelight.GetComponent(typeof(MeshRenderer))).enabled = true;
				}
			}
			else
			{
				reverse = false;
				myWheel.collider.brakeTorque = 10;
				if (brakelight != null)	((MeshRenderer)brakelight.GetComponent(typeof(MeshRenderer))).enabled = false;
			}
		}
	}
	
	//applies steering.
	public virtual void 	ApplySteering(Vector3 relativeVelocity)
	{
		// A factor of 0.95 makes the steering follow the input almost at once.
		currentsteer = Mathf.Lerp(currentsteer, steer, 0.95f);

        // wheels[0] and wheels[1] are the first two front wheels. The wheel on the inside of the
        // turn gets the larger angle.
        if (currentsteer > 0)
		{
			wheels[0].collider.steerAngle = (currentsteer * 0.95f);
			wheels[1].collider.steerAngle = (currentsteer * 1.10f);
		}
		else
		{
			wheels[0].collider.steerAngle = (currentsteer * 1.10f);
			wheels[1].collider.steerAngle = (currentsteer * 0.95f);
		}
	}

    public virtual void OnGUI()
    {
    }

	public virtual void Main()
	{
		// SetupWheelColliders writes into this array by index, so Main has to run before Start.
		// The array holds front wheels first, then rear wheels.
		wheels = new Wheel[frontWheels.Length + rearWheels.Length];
	}
}
